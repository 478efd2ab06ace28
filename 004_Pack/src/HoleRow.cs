/*
 * Row model for a data grid with change notification: each setter stores the value and raises
 * PropertyChanged with the property name only when the new value differs. Text and double forms of
 * the values are held in separate fields, and no setter updates any field but its own. Clone gives
 * a copy with no subscribers. DataGraphConfig is a plain settings object that raises no
 * notifications; it defaults to the graph hidden and all four channels shown.
 */
using System;
using System.ComponentModel;

namespace Pack
{
    [Serializable]
    public class HoleRow : INotifyPropertyChanged
    {
        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                // String != compares contents ordinally, so assigning an equal string raises
                // nothing.
                if (value != name)
                {
                    name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }
        private string nickName;
        public string NickName
        {
            get { return nickName; }
            set
            {
                if (value != nickName)
                {
                    nickName = value;
                    NotifyPropertyChanged("NickName");
                }
            }
        }
        private string value1;
        public string Value1
        {
            get { return value1; }
            set
            {
                if (value != value1)
                {
                    value1 = value;
                    NotifyPropertyChanged("Value1");
                }
            }
        }
        private double value1d;
        public double Value1d
        {
            get { return value1d; }
            set
            {
                // NaN != NaN is true, so assigning NaN while the value is already NaN raises
                // PropertyChanged every time.
                if (value != value1d)
                {
                    value1d = value;
                    NotifyPropertyChanged("Value1d");
                }
            }
        }
         private double value2d;
        public double Value2d
        {
            get { return value2d; }
            set
            {
                if (value != value2d)
                {
                    value2d = value;
                    NotifyPropertyChanged("Value2d");
                }
            }
        }
         private double value3d;
        public double Value3d
        {
            get { return value3d; }
            set
            {
                if (value != value3d)
                {
                    value3d = value;
                    NotifyPropertyChanged("Value3d");
                }
            }
        }
         private double value4d;
        public double Value4d
        {
            get { return value4d; }
            set
            {
                if (value != value4d)
                {
                    value4d = value;
                    NotifyPropertyChanged("Value4d");
                }
            }
        }
        private double valueTotald;
        public double ValueTotald
        {
            get { return valueTotald; }
            set
            {
                if (value != valueTotald)
                {
                    valueTotald = value;
                    NotifyPropertyChanged("ValueTotald");
                }
            }
        }
        private string value2;
        public string Value2
        {
            get { return value2; }
            set
            {
                if (value != value2)
                {
                    value2 = value;
                    NotifyPropertyChanged("Value2");
                }
            }
        }
        private string value3;
        public string Value3
        {
            get { return value3; }
            set
            {
                if (value != value3)
                {
                    value3 = value;
                    NotifyPropertyChanged("Value3");
                }
            }
        }
        private string value4;
        public string Value4
        {
            get { return value4; }
            set
            {
                if (value != value4)
                {
                    value4 = value;
                    NotifyPropertyChanged("Value4");
                }
            }
        }
        private string valueTotal;
        public string ValueTotal
        {
            get { return valueTotal; }
            set
            {
                if (value != valueTotal)
                {
                    valueTotal = value;
                    NotifyPropertyChanged("ValueTotal");
                }
            }
        }
        private DateTime timeStamp;
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                // DateTime inequality compares ticks only, so a change of Kind alone raises no
                // notification.
                if (value != timeStamp)
                {
                    timeStamp = value;
                    NotifyPropertyChanged("TimeStamp");
                }
            }
        }
        /// <summary>
        /// Keeps subscribers, such as bound views, out of the serialized data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // The name passed must match the property name exactly, or bindings on that
                // property will not refresh.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        public HoleRow Clone()
        {
            //字段均为不可变类型，逐字段复制即为深拷贝
            HoleRow clone = (HoleRow)this.MemberwiseClone();
            // MemberwiseClone copies the event's delegate field too; clearing it keeps the copy
            // from notifying the original's subscribers, while the original keeps its own.
            clone.PropertyChanged = null;
            return clone;
        }
    }


    public class DataGraphConfig
    {
        /// <summary>
        /// A new instance has IsShowGraph false, all four channel flags true, and Name null.
        /// </summary>
        public DataGraphConfig()
        {
            this.IsShowGraph = false;
            this.IsShowChn1 = true;
            this.IsShowChn2 = true;
            this.IsShowChn3 = true;
            this.IsShowChn4 = true;
        }
        public string Name
        {
            get;
            set;
        }
        public bool IsShowGraph
        {
            get;
            set;
        }
        public bool IsShowChn1
        {
            get;
            set;
        }
        public bool IsShowChn2
        {
            get;
            set;
        }
        public bool IsShowChn3
        {
            get;
            set;
        }
        public bool IsShowChn4
        {
            get;
            set;
        }
    }
}
