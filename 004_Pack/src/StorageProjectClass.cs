/*
 * Bindable model of a stored project, holding a name, type, file type that defaults to "CSV",
 * parameter count, and start and end times. It adds a project ID, start and end timestamp strings,
 * a serial number, a sample rate, and a nominal voltage and frequency. Most property setters raise
 * PropertyChanged only when the value changes, while the timestamp setters and the public fields
 * raise nothing.
 */
using System;
using System.ComponentModel;

namespace Pack
{
    [Serializable]
    public class StorageProjectClass : INotifyPropertyChanged
    {
        public StorageProjectClass()
        {
            // FileType is set through the property, so it starts as "CSV" instead of null.
            this.FileType = "CSV";
        }

        private string project;

        public string Project
        {
            get { return project; }
            set
            {
                // Strings compare by value, so reassigning equal text raises no event.
                if (value != project)
                {
                    project = value;
                    this.NotifyPropertyChanged("Project");
                }
            }
        }
        private int projectId;

        public int ProjectId
        {
            get { return projectId; }
            set
            {
                if (value != projectId)
                {
                    projectId = value;
                    this.NotifyPropertyChanged("ProjectId");
                }
            }
        }
        private int type;

        public int Type
        {
            get { return type; }
            set
            {
                if (value != type)
                {
                    type = value;
                    this.NotifyPropertyChanged("Type");
                }
            }
        }
        private string fileType;

        public string FileType
        {
            get { return fileType; }
            set
            {
                if (value != fileType)
                {
                    fileType = value;
                    this.NotifyPropertyChanged("FileType");
                }
            }
        }

        private int parmCount;

        public int ParmCount
        {
            get { return parmCount; }
            set
            {
                if (value != parmCount)
                {
                    parmCount = value;
                    this.NotifyPropertyChanged("ParmCount");
                }
            }
        }

        private DateTime startTime;

        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                if (value != startTime)
                {
                    startTime = value;
                    this.NotifyPropertyChanged("StartTime");
                }
            }
        }
        //时间戳
        private string startTimeStamp;
        /// <summary>
        /// A changed value is stored silently with no PropertyChanged event, so bound controls only
        /// see a new timestamp if they re-read it for some other reason.
        /// </summary>
        public string StartTimeStamp
        {
            get { return startTimeStamp; }
            set
            {
                if (value != startTimeStamp)
                {
                    startTimeStamp = value;
                }
            }
        }

        private DateTime endTime;

        public DateTime EndTime
        {
            get { return endTime; }
            set
            {
                if (value != endTime)
                {
                    endTime = value;
                    this.NotifyPropertyChanged("EndTime");
                }
            }
        }
        private string endTimeStamp;
        public string EndTimeStamp
        {
            get { return endTimeStamp; }
            set
            {
                if (value != endTimeStamp)
                {
                    endTimeStamp = value;
                }
            }
        }
        /// <summary>
        /// These are public fields, not properties, so they raise no change notifications, and WPF
        /// data binding, which binds to properties, cannot target them.
        /// </summary>
        public string SerialNumber;
        public int SampleRate;
        public double NominalVoltage;
        public double NominalFrequency;
        private bool _isSelected = false;

        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                // Every assignment raises the event and writes to the console, even when the value
                // is unchanged, unlike the other setters.
                _isSelected = value;
                this.NotifyPropertyChanged("IsSelected");
                Console.WriteLine("IsSelected:" + this.IsSelected.ToString());
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // The null check avoids invoking an event that has no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }

}
