/*
 * Splits a command-line string into arguments with the shell's CommandLineToArgvW, copies them
 * into managed strings and frees the native array with LocalFree. It also declares the
 * MessageHandler delegate type, which takes a WM value, two IntPtr values and an out Boolean.
 */
using System;



using System.Runtime.InteropServices;

using System.Security;

using System.Windows.Interop;

using System.ComponentModel;

namespace Pack
{
    /// <summary>
    /// Skips the runtime's stack walk for unmanaged-code permission on calls into these imports.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]

    internal static class NativeMethods
    {
        #region shell32.dll

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "CommandLineToArgvW")]

        private static extern IntPtr _CommandLineToArgvW(

            [MarshalAs(UnmanagedType.LPWStr)] String cmdLine,

            out Int32 numArgs);



        // 这个和C/C++经典配合使用，C调用shell32.dll之后C而会将这个指针存储到一个你所分配的指针中，这需要这个部分完成内存释放

        [DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]

        private static extern IntPtr _LocalFree(IntPtr hMem);



        public static String[] CommandLineToArgvW(String cmdLine)
        {

            var argv = IntPtr.Zero;

            try
            {
                var numArgs = 0;

                argv = _CommandLineToArgvW(cmdLine, out numArgs);



                if (argv == IntPtr.Zero)
                {

                    // A zero pointer marks failure of the native call and becomes a
                    // Win32Exception.
                    throw new Win32Exception();

                }



                var result = new String[numArgs];

                for (var i = 0; i < numArgs; i++)
                {

                    // The native result is an array of numArgs string pointers spaced IntPtr.Size
                    // apart; on 64-bit, index 2 is read at offset 16.
                    var currArg = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));

                    result[i] = Marshal.PtrToStringUni(currArg);

                }



                return result;

            }

            finally
            {
                // Runs on both paths. The strings were already copied into managed memory by
                // PtrToStringUni, so freeing the native block here loses nothing.
                var p = _LocalFree(argv);
                // Nothing we can do if this fails.

            }

        }

        #endregion

        public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out Boolean handled);
    }
}
