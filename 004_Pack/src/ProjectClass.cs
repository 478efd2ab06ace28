/*
 * Bindable model of one project entry, holding a name, an integer type, a file type that defaults
 * to "CSV", a parameter count, and start and end times. Each setter stores the value and raises
 * PropertyChanged with the property's name so WPF bindings refresh. Most setters skip the event
 * when the new value equals the old one. The class is marked serializable and keeps its state only
 * in its own private fields.
 */
using System;
using System.ComponentModel;

namespace Pack
{
    [Serializable]
    public class ProjectClass : INotifyPropertyChanged
    {
        public ProjectClass()
        {
            // Assigning through the property instead of the field raises PropertyChanged, though
            // no handler can be attached yet inside the constructor.
            this.FileType = "CSV";
        }
        private string project;

        public string Project
        {
            get { return project; }
            set
            {
                // Strings compare by value, so setting the same text again raises no event.
                if (value != project)
                {
                    project = value;
                    this.NotifyPropertyChanged("Project");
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
        private bool _isSelected = false;

        /// <summary>
        /// Unlike the other properties, this setter raises the event and writes to the console on
        /// every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                _isSelected = value;
                this.NotifyPropertyChanged("IsSelected");
                Console.WriteLine("IsSelected:" + this.IsSelected.ToString());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            // Subscribers are checked first because invoking a null event delegate would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
