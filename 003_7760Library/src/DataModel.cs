/*
 * Carries one line of readings as plain text: a hardware version, a line number and name, and the
 * strings behind LAValue, LBValue, LCValue, LNValue and HZValue. Every property reads and writes
 * its backing field directly with no checks, so unset strings stay null and LineNum stays 0.
 */
namespace _7760Library
{
    public class DataModel
    {
        private string hardVersion;

        private int lineNum;

        private string lineName;

        private string hZValue;
        private string lAValue;
        private string lBValue;
        private string lCValue;
        private string lNValue;

        public string HardVersion { get => hardVersion; set => hardVersion = value; }
        public string LineName { get => lineName; set => lineName = value; }
        public string LAValue { get => lAValue; set => lAValue = value; }
        public string LBValue { get => lBValue; set => lBValue = value; }
        public string LCValue { get => lCValue; set => lCValue = value; }
        public string LNValue { get => lNValue; set => lNValue = value; }
        public string HZValue { get => hZValue; set => hZValue = value; }
        public int LineNum { get => lineNum; set => lineNum = value; }
    }
}
