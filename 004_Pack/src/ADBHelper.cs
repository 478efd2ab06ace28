using System;
using System.Diagnostics;

namespace Pack
{
    /// <summary>
    /// Runs adb command lines through cmd.exe and hands their output to dataReceived.
    /// </summary>
    public class ADBHelper
    {
        public delegate void DataReceivedHandler(string data);

        /// <summary>
        /// Raised once per command with the whole standard output, before SendCommand returns.
        /// </summary>
        public event DataReceivedHandler dataReceived;

        /// <summary>
        /// Folder of adb.exe with a trailing separator, put in front of "adb" by the callers: the
        /// program's own folder.
        /// </summary>
        public string AdbPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs the whole line with "cmd.exe /c", so pipes such as "| findstr" work, and waits for
        /// it to end.
        /// </summary>
        public void SendCommand(string command)
        {
            // The program folder may hold spaces ("Program Files"), so the adb path is quoted;
            // cmd drops the outer pair of quotes around the whole line.
            if (command.StartsWith(AdbPath + "adb"))
            {
                command = "\"" + AdbPath + "adb\"" + command.Substring(AdbPath.Length + 3);
            }
            ProcessStartInfo info = new ProcessStartInfo("cmd.exe", "/c \"" + command + "\"");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;

            string output;
            using (Process process = Process.Start(info))
            {
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
            }

            if (dataReceived != null)
            {
                dataReceived(output);
            }
        }
    }
}
