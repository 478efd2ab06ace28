using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Pack
{
    /// <summary>
    /// 写入txt: appends lines to LocalApplicationData\&lt;entry assembly name&gt;\log.txt, the
    /// folder that also holds Config.xml and data.db3.
    /// </summary>
    public class logging
    {
        private static readonly object locker = new object();

        public string strFileName;

        public logging()
        {
            string strCurrentDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string exeName = Path.GetFileName(Assembly.GetEntryAssembly().GetName().Name);
            strFileName = strCurrentDir + @"\" + exeName + @"\" + "log.txt";
        }

        /// <summary>
        /// Appends str as one line; with IsTime the line starts with the current date and time.
        /// Both exception handlers of App write through here, from any thread.
        /// </summary>
        public void WriterLine(string str, bool IsTime)
        {
            string line = IsTime ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + str : str;
            lock (locker)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strFileName));
                File.AppendAllText(strFileName, line + Environment.NewLine, Encoding.UTF8);
            }
        }
    }
}
