/*
 * A page with two parts: a folder list and a thumbnail list of the .jpg files in the selected
 * folder. The selected items can be turned into a PDF report and viewed. Picking a folder does
 * three things: it sets Common.CurrentFilePath, points a FileSystemWatcher at that folder, and
 * requests a refresh through menuDelete_Click with a MenuItem named "menuRefresh". A refresh
 * cancels any running load and starts LoadImg on a background task. LoadImg filters the files
 * there, then rebuilds ImgList and ImageManage.FileList on the UI thread. init must run before any
 * folder is selected, because it creates the watcher that the selection handler uses. CreateReport
 * writes the selected images to a temp PDF and shows it in docViewer on the second tab, where it
 * can be printed, zoomed and saved.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using Microsoft.VisualBasic.FileIO;
using PdfiumViewer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Point = System.Windows.Point;


namespace Pack
{
    public partial class PageMain : System.Windows.Controls.Page
    {
        #region 屬性
            /// <summary>
            /// Path of the PDF last loaded by LoadFile.
            /// </summary>
            public string Path { get; set; }
            /// <summary>
            /// Set to the time of each .jpg watcher event in OnChanged.
            /// </summary>
            private DateTime LastUpdateTime = DateTime.Now;  // 窗体更新时间 
            private MainWindow ownerWindow;
            /// <summary>
            /// PDF shown in docViewer. LoadFile sets it and btnPDFClose_Click disposes it.
            /// </summary>
            private PdfiumViewer.PdfDocument doc;
            public Grid grid;
            public ImageClick ImageEvent;
            /// <summary>
            /// Invoked by a right click on an image with a List&lt;ImageControl&gt; of the selected
            /// items.
            /// </summary>
            public ReportClick ReportEvent;
            /// <summary>
            /// Created in init. Its Path follows the selected folder, and it is enabled only while
            /// a folder is selected.
            /// </summary>
            private FileSystemWatcher watcher;
            /// <summary>
            /// Bound to ImgListView in init. It is only changed inside the delegate that LoadImg
            /// dispatches to the UI thread.
            /// </summary>
            public ObservableCollection<ImageControl> ImgList = new ObservableCollection<ImageControl>();       //影像清單
            /// <summary>
            /// Null until the first refresh, then the most recently started load task.
            /// </summary>
            private Task LoadImgTask = null;                  //載入影像的task
            /// <summary>
            /// Replaced on every refresh after the previous source is cancelled, so at most one
            /// load is not yet cancelled.
            /// </summary>
            private CancellationTokenSource tokenSource = new CancellationTokenSource();
            /// <summary>
            /// Token of the current tokenSource. Each LoadImg run copies it when it starts.
            /// </summary>
            private CancellationToken token;
            /// <summary>
            /// On the first selection the watcher and the load use Common.CurrentFilePath rather
            /// than the selected entry's path.
            /// </summary>
            private bool IsPageMainFirstLoad = true;    //是否為第一次載入報告清單
            /// <summary>
            /// Folder for temp.pdf, set in init. It ends with a backslash so that a file name can
            /// be appended.
            /// </summary>
            string tempPath = "";
        #endregion

        #region 女建構
        /// <summary>
        /// Keeps the owner window for the "no file" dialog in btnStrat_Click. Callers must still
        /// call init.
        /// </summary>
        public PageMain(MainWindow owner)
        {
            InitializeComponent();
            ownerWindow = owner;
        }
        #endregion

        #region init
        /// <summary>
        /// Adds a "Snapshot" entry for Common.CurrentFilePath to the shared ImageManage.LstFoldList
        /// and shows every entry of that list. It then binds ImgList and builds the watcher with
        /// events off. After that it selects the first folder, which starts the first load, and
        /// finally makes the temp folder.
        /// </summary>
        public void init()
        {
            #region 初始化路徑清單

            //添加最初使用快捷路径
            ImageManage.LstFoldList.Add(new IRFold()
            {
                Name = "Snapshot",
                Path = Common.CurrentFilePath
            });

            //添加影像路徑清單并選中
            foreach (IRFold fold in ImageManage.LstFoldList)
            {
                lstFilePath.Items.Add(fold);
            }
            #endregion

            //添加影像清單存放來源
            ImgListView.ItemsSource = ImgList;

            #region 註冊檔案修改事件

            //註冊檔案修改事件
            watcher = new FileSystemWatcher();
            // FileSystemWatcher throws ArgumentException if Path is not an existing directory.
            watcher.Path = Common.CurrentFilePath;
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
            watcher.Filter = "*.jpg";
            // Changed is not subscribed, so only creating, deleting or renaming a .jpg refreshes
            // the list; rewriting one in place does not.
            watcher.Created += OnChanged;
            watcher.Deleted += OnChanged;
            watcher.Renamed += OnChanged;
            // Kept off here; lstFilePath_SelectionChanged turns it on once a folder is selected.
            watcher.EnableRaisingEvents = false;
            #endregion

            //預設選中第一個，在loaded方法已對應，此時會載入檔案，所以註冊檔案事件需要再加載影像之上
            if (lstFilePath.Items.Count > 0)
            {
                // This raises SelectionChanged right away. That handler enables the watcher and
                // starts LoadImg.
                lstFilePath.SelectedIndex = 0;
            }

            //預設標籤頁面高度
            tabList.Height = 0;
            // The two tabs are switched from code through tabPageMain.SelectedIndex (see
            // CreateReport and btnPDFClose_Click).
            tabPDF.Height = 0;

            //建立pdf的temp資料夾路徑            
            tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\temp\";
            // Ensures the folder exists before CreateReport writes temp.pdf into it.
            if (!Directory.Exists(tempPath))
                Directory.CreateDirectory(tempPath);
        }

        /// <summary>
        /// Rebuilds the folder list from ImageManage.LstFoldList and selects the entry whose Path
        /// is exactly equal to path. Clearing the items first deselects, which turns the watcher
        /// off. A match turns it back on and starts a refresh. If no entry matches, nothing is
        /// selected and the list stays as it was. If several match, the last one is selected.
        /// </summary>
        public void test(string path)
        {
            lstFilePath.Items.Clear();

            //添加影像路徑清單并選中
            foreach (IRFold fold in ImageManage.LstFoldList)
            {
                lstFilePath.Items.Add(fold);
            }

            foreach (IRFold irfold in lstFilePath.Items)
            {
                if (irfold.Path == path)
                {
                    lstFilePath.SelectedItem = irfold;
                }
            }
        }
        #endregion

        #region OnChanged
        ///檔案修改事件
        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            // Runs on a watcher thread, so the refresh is sent to the UI thread with BeginInvoke.
            // A burst of N events starts N refreshes, and each one cancels the one before it.
            DateTime now = DateTime.Now;

            //判斷執行重新載入影像事件
            string ext = System.IO.Path.GetExtension(e.FullPath).ToLower();
            // ToLower lets "PHOTO.JPG" match. For a rename, e.FullPath is the new name.
            switch (ext)
            {
                case ".jpg":
                    LastUpdateTime = now;
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        menuDelete_Click(new System.Windows.Controls.MenuItem() { Name = "menuRefresh" }, new System.Windows.RoutedEventArgs());
                    }));
                    break;
            }
        }
        #endregion

        #region LoadImg 繪製單線圖
        //载入影像 //抓取copy檔，建立影像清單
        public void LoadImg(String path)
        {
            // A local copy, so later refreshes that replace the field do not affect this run. Only
            // cancelling the source that made this token stops it.
            CancellationToken token = this.token;
            try
            {
                PhotoList allPhotos = new PhotoList(path);             //檔案清單
                List<ImageFile> fileList = allPhotos.ToList();         //影像清單

                #region 資料處理(濾掉不需要的檔案)
                List<ImageFile> fileListCheck = new List<ImageFile>();
                // If cancelled during filtering, the run returns before touching the UI, so the
                // list keeps whatever was shown before.
                for (int i = 0; i < fileList.Count; i++)
                {
                    if (!token.IsCancellationRequested)
                    {
                        try
                        {
                            string absPath = fileList[i].Path;
                            // Only .jpg files, in any letter case, survive the filter. A file
                            // whose path throws here is logged and skipped.
                            string ext = System.IO.Path.GetExtension(fileList[i].Path).ToLower();

                            #region 判斷檔案
                            switch (ext)
                            {                                
                                case ".jpg":
                                    fileListCheck.Add(fileList[i]);
                                    break;
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Debug.WriteLine(ex.Message);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                #endregion

                #region 原本程式

                // ImgList is bound to a control, so it may only be changed on the UI thread.
                // BeginInvoke queues the rebuild and returns at once, so the background task can
                // finish before the list is filled.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    #region 清除檔案清單，避免出現錯誤
                    /// 刪除檔案、改變選取目錄會觸發檔案更改事件，可能會嘗試刪除影像清單
                    ImgList.Clear();
                    ImageManage.FileList.Clear();
                    #endregion

                    int count = fileListCheck.Count;                 //filelistcheck的檔案數量

                    //#遍歷所有檔案
                    int j = 1;
                    // j stays 1 and count falls by one each pass, so the loop runs
                    // fileListCheck.Count times and takes files from last to first. With [a, b, c]
                    // it adds c, b, a with Index 1, 2, 3.
                    while (!(j > count))
                    {
                        // Cancellation is checked for each item. A cancelled run leaves a partial
                        // list until the next run's delegate clears it.
                        if (!token.IsCancellationRequested)
                        {
                            ImageControl imageControl = new ImageControl();  //影像清單控制項   

                            #region 取得圖片 & 圖片路徑處理
                            string ext = System.IO.Path.GetExtension(fileListCheck[count - 1].Path).ToLower();
                            switch (ext)
                            {
                                case ".jpg":
                                    try
                                    {
                                        // A 100×100 thumbnail. If it cannot be made, the relative
                                        // resource icon is used instead.
                                        imageControl.Ico = Common.makeSmallImage(fileListCheck[count - 1].Path, 100, 100);  //創造小圖片
                                    }
                                    catch
                                    {
                                        imageControl.Ico = new BitmapImage(new Uri(@"Resource\REP.png", UriKind.Relative));
                                    }
                                    break;
                            }
                            #endregion
                            //影像清單控制項屬性
                            imageControl.FileName = System.IO.Path.GetFileName(fileListCheck[count - 1].Path);
                            imageControl.Path = fileListCheck[count - 1].Path;
                            // 1-based position in the order added. It matches the irPhoto.Index
                            // set below, because both are read before the Add.
                            imageControl.Index = ImageManage.FileList.Count + 1;

                            if (ext == ".jpg")
                            {
                                IRImageFile irPhoto = new IRImageFile();
                                irPhoto.Path = fileListCheck[count - 1].Path;
                                irPhoto.Index = ImageManage.FileList.Count + 1;
                                // Links the entry in ImageManage.FileList to its thumbnail
                                // control.
                                irPhoto.ImgControl = imageControl;
                                ImageManage.FileList.Add(irPhoto);                                
                            }

                            ImgList.Add(imageControl);
                            count--;
                        }
                        else
                        {
                            return;
                        }
                    }
                }));
                #endregion
            }
            catch (Exception e)
            {
                // Only catches errors raised while listing and filtering. The queued delegate runs
                // later on the UI thread, so its errors are not caught here.
                System.Windows.MessageBox.Show(e.Message);
            }
        }
        #endregion

        #region img1_MouseRightButtonDown
        /// <summary>
        /// Passes a copy of the selection, so the handler is not affected by later selection
        /// changes. Nothing happens if no handler is attached.
        /// </summary>
        private void img1_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            List<ImageControl> temp = new List<ImageControl>();
            foreach (ImageControl a in ImgListView.SelectedItems)
            {
                temp.Add(a);
            }
            if (ReportEvent != null)
            {
                ReportEvent(temp);
            }
        }
        #endregion

        #region img1_MouseDoubleClick 影像清單_雙擊：執行影像載入
        /// <summary>
        /// sender must be the ImageControl itself. ImgListView_MouseDoubleClick and menuFile_Click
        /// pass the item, with null event args. The file path is given to Process.Start, which
        /// opens the file.
        /// </summary>
        private void img1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ImageControl item = sender as ImageControl;

            Process.Start(item.Path);
        }
        #endregion

        #region 功能按鈕
        #region Page_Loaded//載入時選擇目錄
        /// <summary>
        /// Reselects the entry for Common.CurrentFilePath. If it is already selected, no
        /// SelectionChanged fires and no reload happens.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //載入時，若檔案路徑不為0，則預設選中
            if (lstFilePath.Items.Count != 0)
            {
                for (int x = 0; x < lstFilePath.Items.Count; x++)
                {
                    IRFold f = (IRFold)lstFilePath.Items[x];
                    if (f.Path == Common.CurrentFilePath)
                    {
                        lstFilePath.SelectedItem = lstFilePath.Items[x];
                        break;
                    }
                }
            }
        }
        #endregion
        #region btnFile_Click//加入影像路徑
        private void btnFile_Click(object sender, RoutedEventArgs e)
        {
            // The limit of 15 counts every entry shown, the Snapshot entry included.
            if (lstFilePath.Items.Count < 15)  //檔案路徑數量
            {
                string path = SelectPath();
                if (path != "")
                {
                    IRFold fold = new IRFold();
                    fold.Name = System.IO.Path.GetFileName(path);
                    fold.Path = path;
                    bool IsRepeat = false;

                    //避免資料夾重複
                    for (int i = 0; i < ImageManage.LstFoldList.Count; i++)
                    {
                        // Paths are compared as exact strings, so the same folder written with
                        // different letter case counts as new.
                        if (ImageManage.LstFoldList[i].Path == fold.Path)
                        {
                            IsRepeat = true;
                        }
                    }

                    if (!IsRepeat)
                    {

                        ImageManage.LstFoldList.Add(fold);
                        lstFilePath.Items.Add(fold);
                        // Selecting the new entry raises SelectionChanged, which switches the
                        // current path and the watcher and then reloads.
                        lstFilePath.SelectedItem = fold;

                        string sql = string.Format("insert into Path (Name,Path,Type) values (\"{0}\",\"{1}\",{2})", fold.Name, fold.Path = path, (int)ImgType.IRImg);
                    }
                }

            }
            else
            {
                // Warning text comes from the "lstPathMax" resource.
                string pathmax = this.FindResource("lstPathMax") as string;
                MessageBox.Show(pathmax, "", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        #endregion
        #region SelectPath//選擇目錄(加入目錄)
        //選擇目錄(加入目錄)
        private string SelectPath()
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                // Cancelling returns "", which btnFile_Click ignores.
                return dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialog.SelectedPath : "";
            }
        }
        #endregion
        #region lstFilePath_SelectionChanged//重新載入影像路徑底下檔案
        /// <summary>
        /// Apart from the first call, this updates the shared Common.CurrentFilePath. LoadImg reads
        /// that value, not the selected item.
        /// </summary>
        private void lstFilePath_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {// 切換路徑會觸發檔案更改事件，避免已有檔案時重複註冊事件

            // An event with no added items, such as after Items.Clear in test, turns off file
            // watching.
            if (e.AddedItems.Count > 0)
            {
                //判斷上次目錄路徑
                if (IsPageMainFirstLoad)//如果是第一次載入
                {
                    IsPageMainFirstLoad = false;
                    watcher.Path = Common.CurrentFilePath;
                    watcher.EnableRaisingEvents = true;
                    menuDelete_Click(new System.Windows.Controls.MenuItem() { Name = "menuRefresh" }, new System.Windows.RoutedEventArgs());
                }
                else
                {
                    IRFold fold = e.AddedItems[0] as IRFold;
                    Common.CurrentFilePath = fold.Path;
                    watcher.Path = fold.Path;
                    watcher.EnableRaisingEvents = true;
                    menuDelete_Click(new System.Windows.Controls.MenuItem() { Name = "menuRefresh" }, new System.Windows.RoutedEventArgs());
                }
            }
            else
            {
                watcher.EnableRaisingEvents = false;
            }
        }
        #endregion
        #region Button_Click//創建報表
        //創建報表
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            List<ImageControl> temp = new List<ImageControl>();
            foreach (ImageControl a in ImgListView.SelectedItems)
            {
                string ext = System.IO.Path.GetExtension((a as ImageControl).Path).ToLower();  //判斷檔案類型
                if (ext == ".jpg")
                    temp.Add(a);
            }
        }
        #endregion
        #region ImgListView_MouseDoubleClick 影像清單雙開事件
        /// <summary>
        /// Opens the selected item only for a double click with the left button, and only when its
        /// FileName ends in .jpg.
        /// </summary>
        private void ImgListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                System.Windows.Controls.ListView item = sender as System.Windows.Controls.ListView;
                if (item.SelectedItem != null)
                {
                    object a = item.SelectedItem;
                    string ext = System.IO.Path.GetExtension((a as ImageControl).FileName).ToLower();  //判斷檔案類型
                    switch (ext)
                    {
                        case ".jpg":
                            img1_MouseDoubleClick(a, null);
                            break;
                    }
                }
            }
        }
        #endregion
        #region ImgListView_MouseLeftButtonDown  影像元件 左鍵按下清除選取
        private void ImgListView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Controls.ListView item = sender as System.Windows.Controls.ListView;
            item.SelectedItems.Clear();
        }
        #endregion
        #region menuDelete_Click & 檔案處理
        //刪除檔案& 檔案處理
        public void menuDelete_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;

            bool boolfold = false;
            IRFold fold = lstFilePath.SelectedItem as IRFold;
            switch (menuItem.Name)
            {
                case "menuOpenFolder":
                    try
                    {
                        System.Diagnostics.Process.Start(@"explorer.exe", string.Format(@"/root,""{0}""", fold.Path));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case "menuDelete":
                    break;
                case "menuRefresh":
                    if (lstFilePath.SelectedIndex != -1)
                    {
                        // Both branches start LoadImg the same way; only a later refresh has a
                        // previous task to cancel.
                        if (LoadImgTask == null)
                        {
                            tokenSource = new CancellationTokenSource();
                            token = tokenSource.Token;
                            LoadImgTask = Task.Factory.StartNew(() =>
                            {
                                // The path is read when the task runs, so it uses whatever
                                // Common.CurrentFilePath holds by then.
                                LoadImg(Common.CurrentFilePath);
                            }, token);
                        }
                        else
                        {
                            // Cancelling is cooperative. The old LoadImg keeps running until its
                            // next token check, both in the filter loop and in its queued UI
                            // delegate.
                            tokenSource.Cancel();
                            DateTime b = DateTime.Now;
                            tokenSource = new CancellationTokenSource();
                            token = tokenSource.Token;
                            LoadImgTask = Task.Factory.StartNew(() =>
                            {
                                LoadImg(Common.CurrentFilePath);
                            }, token);
                        }
                    }
                    break;
            }
        }
        #endregion
        #region ImgListView_KeyDown//影像清單
        private void ImgListView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DeleteIRImage();
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends the selected files to the Recycle Bin. Items are not
        /// removed from ImgList here; the watcher's Deleted events trigger the reload that drops
        /// them.
        /// </summary>
        private void DeleteIRImage()
        {
            // A copy of the selection, taken before the dialog and the deletes, so the loop below
            // does not walk the live SelectedItems while a reload may change it.
            List<ImageControl> temp = new List<ImageControl>();
            if (ImgListView.SelectedItems.Count > 0)
            {

                foreach (ImageControl a in ImgListView.SelectedItems)
                {
                    temp.Add(a);
                }
                MainWindow OwnerWindow = this.Parent as MainWindow;

                DependencyObject parent = VisualTreeHelper.GetParent(this);

                // Walks up the visual tree to the hosting MainWindow to own the dialog. If none is
                // found, Owner is null.
                while (!(parent is MainWindow) && parent != null)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                OwnerWindow = parent as MainWindow;

                DelWindow dw = new DelWindow();
                dw.Owner = OwnerWindow;
                dw.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                // With several items the text is "N " followed by the MsgDel3 resource; with one
                // item it is the file name followed by MsgDel2.
                if (ImgListView.SelectedItems.Count > 1)
                {
                    dw.TipText = ImgListView.SelectedItems.Count.ToString() + " " + this.FindResource("MsgDel3").ToString();
                }
                else
                {
                    dw.TipText = System.IO.Path.GetFileName((ImgListView.SelectedItem as ImageControl).Path) + " " + this.FindResource("MsgDel2").ToString();
                }
                bool dialogResult = (bool)dw.ShowDialog();

                if (dialogResult)
                {
                    foreach (ImageControl a in temp)
                    {
                        string f = a.Path;   // ImageControl  Path
                        string ext = System.IO.Path.GetExtension(f);

                        if (File.Exists(f))
                        {
                            //删除文件
                            try
                            {
                                // Deleted to the Recycle Bin, showing only error dialogs. Any
                                // exception is swallowed and the file is left in place.
                                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(f, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);

                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
        }
        #endregion
        #region lstFilePath_KeyDown//影像來源清單
        private void lstFilePath_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
                item.Name = "menuDelete";
                menuDelete_Click(item, new System.Windows.RoutedEventArgs());
            }
        }
        #endregion
        #region menuFile_Click//目錄 功能列
        //目錄功能列
        private void menuFile_Click(object sender, RoutedEventArgs e)
        {
            // Works on ImgListView.SelectedItem, the first selected item. "menuOpenFolder2" opens
            // Explorer with that file highlighted through /select.
            System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
            IRFold fold = lstFilePath.SelectedItem as IRFold;
            object item = ImgListView.SelectedItem;
            switch (menuItem.Name)
            {
                case "menuOpen":
                    string ext = System.IO.Path.GetExtension((item as ImageControl).FileName).ToLower();  //判斷檔案類型
                    switch (ext)
                    {
                        case ".jpg":
                            img1_MouseDoubleClick(item, null);
                            break;
                    }
                    break;
                case "menuOpenFolder2":
                    try
                    {
                        System.Diagnostics.Process.Start(@"explorer.exe", string.Format(@"/select,""{0}""", (item as ImageControl).Path));
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case "menuDelete":
                    // Same confirm-and-recycle path as the Delete key.
                    DeleteIRImage();
                    break;
            }
        }
        #endregion
        #region menurefresh_Click 更新影像清單
        //更新影像清單
        private void menurefresh_Click(object sender, RoutedEventArgs e)
        {
            #region 判斷是否產生新的task
            // Starts a refresh the same way as a folder change: it cancels any running load and
            // starts LoadImg again.
            menuDelete_Click(new System.Windows.Controls.MenuItem() { Name = "menuRefresh" }, new System.Windows.RoutedEventArgs());
            #endregion
        }
        #endregion
        #region CboIndex_SelectionChanged
        private void CboIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        #endregion

        #endregion


        #region delegate EventHandler

        public delegate void ImageClick(object o);
        /// <summary>
        /// ReportEvent receives a List&lt;ImageControl&gt; of the selected items.
        /// </summary>
        public delegate void ReportClick(object o);

        /// <summary>
        /// Loads the PDF at path with Pdfium and shows it in docViewer. CreateReport calls this
        /// once temp.pdf is written.
        /// </summary>
        public void LoadFile(String path)
        {
            this.Path = path;
            doc = PdfiumViewer.PdfDocument.Load(path);
            docViewer.Document = doc;

        }
        #region 按鈕方法
        #region 列印
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            using (var printDialog = new System.Windows.Forms.PrintDialog())
            {
                // The default page range runs from 1 to PageCount, and the viewer's default
                // printer is preselected when it has one.
                var printDocument = docViewer.Document.CreatePrintDocument(docViewer.DefaultPrintMode);
                printDialog.AllowSomePages = true;
                printDialog.Document = printDocument;
                printDialog.UseEXDialog = true;
                printDialog.Document.PrinterSettings.FromPage = 1;
                printDialog.Document.PrinterSettings.ToPage = docViewer.Document.PageCount;
                if (docViewer.DefaultPrinter != null)
                {
                    printDialog.Document.PrinterSettings.PrinterName = docViewer.DefaultPrinter;
                }

                if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        // Prints only if the chosen start page lies inside the document. Print
                        // errors are swallowed.
                        if (printDialog.Document.PrinterSettings.FromPage <= docViewer.Document.PageCount)
                        {
                            printDialog.Document.Print();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }
        #endregion
        #region 縮小
        private void btnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            // Zooming out is allowed only while the current zoom is above 0.5, and zooming in only
            // while it is below 2.5.
            if (docViewer.Renderer.Zoom > 0.5)
                docViewer.Renderer.ZoomOut();
        }
        #endregion
        #region 放大
        private void btnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            if (docViewer.Renderer.Zoom < 2.5)
                docViewer.Renderer.ZoomIn();
        }
        #endregion
        #region 轉換報表
        /// <summary>
        /// Builds temp.pdf with A4 pages and 50-point margins. Each selected image is scaled to fit
        /// 500×500 points, keeping its proportions, and centred, flowing onto new pages as needed.
        /// The method then shows the PDF on tab 1. Any failure is swallowed and the tab stays as it
        /// was.
        /// </summary>
        private void CreateReport()
        {
            string path = tempPath + "temp.pdf";
            try
            {
                iTextSharp.text.Document document = new iTextSharp.text.Document(PageSize.A4, 50, 50, 50, 50);

                float pageWidth = PageSize.A4.Width;
                float pageHeight = PageSize.A4.Height;


                // FileMode.Create overwrites the temp.pdf from the previous report.
                PdfWriter PW = PdfWriter.GetInstance(document, new FileStream(path, FileMode.Create));
                document.Open();

                document.NewPage();
                document.Add(new iTextSharp.text.Paragraph(""));


                //屬性：取得影像--載入影像
                for (int i = 0; i < ImgListView.SelectedItems.Count; i++)
                {
                    ImageControl imgControl = ImgListView.SelectedItems[i] as ImageControl;
                    iTextSharp.text.Image image = iTextSharp.text.Image.GetInstance(imgControl.Path);

                    //等比例放大                
                    image.ScaleToFit(500f, 500f);

                    image.Alignment = Element.ALIGN_CENTER;
                    document.Add(image);
                }

                // iTextSharp throws "The document has no pages" on Close if nothing printable was
                // added, so an empty selection still gets a blank paragraph.
                if (ImgListView.SelectedItems.Count == 0)
                {

                    document.Add(new iTextSharp.text.Paragraph(" "));
                }

                // Close finishes the PDF and, by PdfWriter's default, closes the FileStream. This
                // must happen before LoadFile reads the same file.
                document.Close();
                // Index 1 is the PDF viewer tab.
                tabPageMain.SelectedIndex = 1;
                LoadFile(tempPath + "temp.pdf");

            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 開始報表
        private void btnStrat_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, a MsgOpenFile dialog owned by ownerWindow shows the
            // MsgNoneFile text instead of building a report.
            if (ImgListView.SelectedItems.Count == 0)
            {
                string MsgNoneFile = this.FindResource("MsgNoneFile") as string;
                MsgOpenFile msgIni = new MsgOpenFile(MsgNoneFile);
                msgIni.Owner = ownerWindow;
                msgIni.ShowDialog();
            }
            else
            {
                CreateReport();// button生成报告的按钮
            }
        }
        #endregion

        #region PDF關閉
        private void btnPDFClose_Click(object sender, RoutedEventArgs e)
        {
            // Releases the Pdfium document, then returns to the image list tab at index 0.
            doc.Dispose();
            tabPageMain.SelectedIndex = 0;
        }
        #endregion

        #region 儲存檔案
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            sfd.Filter = "*.pdf|*.pdf";
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string name = sfd.FileName;
                // Writes the document shown in the viewer, normally the last temp.pdf, to the
                // chosen path.
                docViewer.Document.Save(name);
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
