/*
 * Shows the contents of one database file in a window with its own title bar. The constructor
 * opens ADBManager on the path and probes it with a query; only if that succeeds are the four
 * graph pages created and the title set from the file name. Checked toggle buttons swap the page
 * shown in rootFrame, and Window_Loaded checks Inrush first. The window opens at work-area size,
 * and btnMax toggles between that size and the saved normal bounds.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using ZedGraph;

#endregion

namespace Pack
{
    /// <summary>
    ///     WinStorage.xaml 的交互逻辑
    /// </summary>
    public partial class WinStorage : Window
    {
        /// <summary>
        /// Public so the graph pages, which receive this window, can query the same database.
        /// </summary>
        public ADBManager dbManager;
        private readonly Page_StorageAllGraph page_Dips;
        private readonly Page_StorageAllGraph page_Inrush;
        private readonly Page_StorageAllGraph page_Oscill;
        private readonly Page_StorageAllGraph page_Record;
        private readonly Page_StorageAllGraph page_Transient;

        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        private readonly List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();

        private readonly PointPairList pData1 = new PointPairList();
        private readonly PointPairList pData2 = new PointPairList();
        private readonly PointPairList pData3 = new PointPairList();
        private readonly PointPairList pData4 = new PointPairList();
        /// <summary>
        /// True while the window is at its normal bounds, so the next btnMax click maximizes it.
        /// </summary>
        private bool flag = true;
        public bool IsDbFile = false;

        /// <summary>
        /// Bounds saved just before maximizing and restored on the next btnMax click.
        /// </summary>
        private Rect rcnormal;

        public WinStorage(string DbPath)
        {
            InitializeComponent();
            dbManager = new ADBManager(DbPath);


            // When the probe fails, the pages stay null and the title is not set, so selecting a
            // tab leaves rootFrame showing nothing.
            IsDbFile = IsDBFile();
            if (IsDbFile)
            {
                page_Inrush = new Page_StorageAllGraph(this, TableType.Inrush);
                page_Dips = new Page_StorageAllGraph(this, TableType.Dips);
                page_Transient = new Page_StorageAllGraph(this, TableType.Transient);
                page_Record = new Page_StorageAllGraph(this, TableType.Record);

                lblTitle.Text = "Data-" + System.IO.Path.GetFileName(DbPath);
                Title = lblTitle.Text;
            }

            // Calling the maximize handler directly opens the window filling the work area and
            // leaves flag false.
            btnMax_Click_1(null, new RoutedEventArgs());
        }

        /// <summary>
        /// Treats the file as a valid database if querying the Inrush table succeeds; the query
        /// result is discarded and any exception yields false.
        /// </summary>
        public bool IsDBFile()
        {
            var flag = false;
            try
            {
                dbManager.QueryProject(TableType.Inrush);
                flag = true;
            }
            catch (Exception)
            {
                flag = false;
            }

            return flag;
        }

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // Collapsed mode narrows each tab button to 48 and the button column to 68;
            // btnHide_Unchecked restores 160 and 180.
            btnInrush.Width = 48;
            btnTransient.Width = 48;
            btnDips.Width = 48;
            btnRecord.Width = 48;
            GridBtn.Width = 68;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            btnInrush.Width = 160;
            btnTransient.Width = 160;
            btnDips.Width = 160;
            btnRecord.Width = 160;
            GridBtn.Width = 180;
        }

        private void btnClose_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnMax_Click_1(object sender, RoutedEventArgs e)
        {
            if (flag)
            {
                rcnormal = new Rect(Left, Top, Width, Height);
                Top = 0;
                Left = 0;
                // WorkArea is the desktop area not covered by the taskbar, so the window fills the
                // screen without hiding it.
                Width = SystemParameters.WorkArea.Width;
                Height = SystemParameters.WorkArea.Height;
                // A resource reference lets the button style follow the current theme dictionary
                // after UpdateSkin.
                btnMax.SetResourceReference(StyleProperty, "maxButton");
                flag = false;
            }
            else
            {
                Left = rcnormal.Left;
                Top = rcnormal.Top;
                Width = rcnormal.Width;
                Height = rcnormal.Height;
                btnMax.SetResourceReference(StyleProperty, "normalButton");
                flag = true;
            }
        }

        private void btnMin_Click_1(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is held, which holds inside this
            // MouseLeftButtonDown handler.
            DragMove();
        }

        private void btnScope_Checked(object sender, RoutedEventArgs e)
        {
            var temp = sender as FrameworkElement;
            // Selects the page by the sender's Name; a name not listed here and "btnAll" leave the
            // frame unchanged.
            switch (temp.Name)
            {
                case "btnInrush":
                    rootFrame.Content = page_Inrush;
                    break;
                case "btnDips":
                    rootFrame.Content = page_Dips;
                    break;
                case "btnTransient":
                    rootFrame.Content = page_Transient;
                    break;
                case "btnRecord":
                    rootFrame.Content = page_Record;
                    break;
                case "btnOscill":
                    rootFrame.Content = page_Oscill;
                    break;
                case "btnAll":
                    break;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked raises btnScope_Checked, so the Inrush page is shown as soon as
            // the window loads.
            btnInrush.IsChecked = true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }
    }
}
