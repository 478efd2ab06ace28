/*
 * Plain data holder of seven read-write string auto-properties, with no validation or change
 * notification; each property is null until assigned.
 */
namespace Pack
{
    public class CsvData
    {
        public string Name
        {
            get;
            set;
        }
        public string A
        {
            get;
            set;
        }
        public string B
        {
            get;
            set;
        }
        public string C
        {
            get;
            set;
        }
        public string D
        {
            get;
            set;
        }
        public string Data
        {
            get;
            set;
        }
        public string Time
        {
            get;
            set;
        }
    }
}
