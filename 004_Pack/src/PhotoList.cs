/*
 * Observable collection of ImageFile items built from the *.jpg files in one folder. Assigning
 * Directory or Path, or constructing with a folder, runs Update. Update clears the list and
 * re-adds the folder's files, sorted by the static OrderType (creation time or name) and
 * OrderType2 (ascending or descending). The static settings are shared by all instances and read
 * only inside Update, so changing them reorders nothing until a list is loaded again.
 */
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;

namespace Pack
{
    public class PhotoList : ObservableCollection<ImageFile>
    {
        /// <summary>
        /// Static, so setting it affects the next Update of every PhotoList instance.
        /// </summary>
        static public OrderType OrderType;
        static public OrderType2 OrderType2;
        private DirectoryInfo _directory;
        public DirectoryInfo Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                // Each assignment loads the folder again. Update clears the list before adding
                // files, so items of the previous load are replaced.
                Update();
            }
        }
        public string Path
        {
            // Throws when no folder was given, as after the parameterless constructor.
            get { return _directory.FullName; }
            set
            {
                _directory = new DirectoryInfo(value);
                Update();
            }
        }
        /// <summary>
        /// Starts empty with no folder; assign Directory or Path to load files.
        /// </summary>
        public PhotoList()
        {

        }
        public PhotoList(DirectoryInfo directory)
        {
            _directory = directory;
            Update();
        }
        public PhotoList(string path)
            : this(new DirectoryInfo(path)) { }
        /// <summary>
        /// 刷新
        /// </summary>
        public void Refresh()
        {
            // Refreshes only the cached folder information; the collection's items are left as
            // they are.
            _directory.Refresh();
        }
        private void Update()
        {
            // Clear raises one Reset notification, then each Add raises its own, so bound views
            // are updated once per file.
            this.Clear();
            this._directory.Refresh();
            // If either setting holds a value that no case below matches, the list stays empty
            // after Clear.
            switch (PhotoList.OrderType2)
            {
                case OrderType2.Order:
                    switch (PhotoList.OrderType)
                    {
                        case OrderType.CreationTime:
                            foreach (var fileInfo in _directory.GetFiles("*.jpg").OrderBy(o => o.CreationTime))
                            {
                                this.Add(new ImageFile(fileInfo.FullName));
                            }
                            break;
                        case OrderType.Name:
                            // Names sort by the default culture-aware string comparison, not
                            // numerically, so img10.jpg comes before img2.jpg.
                            foreach (var fileInfo in _directory.GetFiles("*.jpg").OrderBy(o => o.Name))
                            {
                                this.Add(new ImageFile(fileInfo.FullName));
                            }
                            break;
                    }
                    break;
                case OrderType2.OrderByDescending:
                    switch (PhotoList.OrderType)
                    {
                        case OrderType.CreationTime:
                            foreach (var fileInfo in _directory.GetFiles("*.jpg").OrderByDescending(o => o.CreationTime))
                            {
                                this.Add(new ImageFile(fileInfo.FullName));
                            }
                            break;
                        case OrderType.Name:
                            foreach (var fileInfo in _directory.GetFiles("*.jpg").OrderByDescending(o => o.Name))
                            {
                                this.Add(new ImageFile(fileInfo.FullName));
                            }
                            break;
                    }
                    break;
            }
        }
    }
}
