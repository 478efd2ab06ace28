/*
 * Serializable row holding a name, a nickname, string and double arrays, and a timestamp, which
 * notifies bindings when a property is replaced. Each setter stores the value and raises
 * PropertyChanged only when it differs from the current one. Clone returns a separate copy.
 */
using System;
using System.ComponentModel;

namespace Pack
{
    [Serializable]
    public class HoleRow2 : INotifyPropertyChanged
    {
        private string name;
        private string nickName;
        private string[] strValue;
        private double[] value1d;
        private DateTime timeStamp;

        public String Name
        {
            get { return name; }
            set
            {
                if (value != name)
                {
                    name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        public String NickName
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

        public String[] StrValue
        {
            get { return strValue; }
            set
            {
                // Arrays are compared by reference, so changing an element of the current array
                // raises nothing. Only assigning another array raises the event.
                if (value != strValue)
                {
                    strValue = value;
                    NotifyPropertyChanged("StrValue");
                }
            }
        }

        public Double[] Value1d
        {
            get { return value1d; }
            set
            {
                if (value != value1d)
                {
                    value1d = value;
                    NotifyPropertyChanged("Value1d");
                }
            }
        }
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                if (value != timeStamp)
                {
                    timeStamp = value;
                    NotifyPropertyChanged("TimeStamp");
                }
            }
        }

        /// <summary>
        /// The event's backing field is excluded from serialization, so subscribers are not
        /// serialized with the row and a deserialized row starts with none.
        /// </summary>
        [field: NonSerialized]//不序列化
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        /// <summary>
        /// Writes the fields directly, so no change events fire and the copy has no subscribers.
        /// Each array gets its own copy, so editing an element in one row does not affect the
        /// other, and null arrays stay null.
        /// </summary>
        public HoleRow2 Clone()
        {
            HoleRow2 copy = new HoleRow2();
            copy.name = name;
            copy.nickName = nickName;
            copy.strValue = strValue == null ? null : (string[])strValue.Clone();
            copy.value1d = value1d == null ? null : (double[])value1d.Clone();
            copy.timeStamp = timeStamp;
            return copy;
        }
    }
}
