using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows;

namespace Pack
{
    /// <summary>
    /// Lets one copy of the program run per user. The first copy holds a named mutex and listens
    /// on a named pipe; a later copy sends its command line through the pipe, one argument a
    /// line, and the first copy hands it to its App on the UI thread.
    /// </summary>
    public static class SingleInstance<TApplication>
        where TApplication : Application, ISingleInstanceApp
    {
        private const string Delimiter = ":";
        private const string ChannelNameSuffix = "SingeInstanceIPCChannel";

        private static Mutex singleInstanceMutex;
        private static NamedPipeServerStream pipeServer;

        /// <summary>
        /// True for the first copy started under this key by this user; a later copy signals the
        /// first and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            // Windows splitting of the whole command line; element 0 is the program itself.
            IList<string> commandLineArgs = NativeMethods.CommandLineToArgvW(Environment.CommandLine);

            string applicationIdentifier = uniqueName + Environment.UserName;
            string channelName = string.Concat(applicationIdentifier, Delimiter, ChannelNameSuffix);

            bool firstInstance;
            singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance)
            {
                pipeServer = new NamedPipeServerStream(channelName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                pipeServer.BeginWaitForConnection(OnClientConnected, pipeServer);
            }
            else
            {
                SignalFirstInstance(channelName, commandLineArgs);
            }

            return firstInstance;
        }

        /// <summary>
        /// Stops listening and releases the mutex; call it on the thread that made the first
        /// copy's InitializeAsFirstInstance call.
        /// </summary>
        public static void Cleanup()
        {
            if (pipeServer != null)
            {
                pipeServer.Close();
                pipeServer = null;
            }

            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.ReleaseMutex();
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }

        private static void SignalFirstInstance(string channelName, IList<string> args)
        {
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", channelName, PipeDirection.Out))
            {
                try
                {
                    client.Connect(3000);
                }
                catch (TimeoutException)
                {
                    // The first copy is closing and no longer listens.
                    return;
                }

                using (StreamWriter writer = new StreamWriter(client, Encoding.UTF8))
                {
                    foreach (string arg in args)
                    {
                        writer.WriteLine(arg);
                    }
                }
            }
        }

        private static void OnClientConnected(IAsyncResult result)
        {
            NamedPipeServerStream server = (NamedPipeServerStream)result.AsyncState;
            List<string> args = new List<string>();
            try
            {
                server.EndWaitForConnection(result);
                StreamReader reader = new StreamReader(server, Encoding.UTF8);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    args.Add(line);
                }
                server.Disconnect();
                // Ready for the next copy.
                server.BeginWaitForConnection(OnClientConnected, server);
            }
            catch (Exception e) when (e is ObjectDisposedException || e is IOException)
            {
                // Cleanup closed the pipe while it waited or read.
                return;
            }

            Application app = Application.Current;
            if (app == null)
            {
                return;
            }

            app.Dispatcher.BeginInvoke(new Action(() =>
            {
                ((TApplication)app).SignalExternalCommandLineArgs(args);
            }));
        }
    }
}
