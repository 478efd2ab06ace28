using System.Collections.Generic;

namespace Pack
{
    /// <summary>
    /// An application that SingleInstance calls when a later copy of the program is started.
    /// </summary>
    public interface ISingleInstanceApp
    {
        /// <summary>
        /// Runs on the first copy's UI thread with the later copy's command line.
        /// </summary>
        bool SignalExternalCommandLineArgs(IList<string> args);
    }
}
