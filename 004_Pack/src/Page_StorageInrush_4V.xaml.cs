/*
 * Lists the inrush recordings held by the owner window's dbManager, opens one into a table of
 * channel groups, and plots the selected group's four values as four ZedGraph time charts. Opening
 * a recording fills storageData with its non-empty groups and holeRows with each group's last
 * reading. Selecting a row then calls LoadRecordData, which rebuilds the panes, and
 * DrawLogZedGraph, which refills the shared point lists pData1 to pData4 and rescales the axes.
 * Recordings can also be exported as CSV or Excel, deleted, or all marked selected, all through
 * one click handler that switches on the button name. Curve colours come from the ColorL1 to
 * ColorL4 resources and are reapplied by UpdateUI, which needs the curves to exist first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ZedGraph;

namespace Pack
{
    /// <summary>
    /// Page_StorageInrush_4V.xaml 的交互逻辑
    /// </summary>
    public partial class Page_StorageInrush_4V : BasePage
    {
        /// <summary>
        /// One summary row per channel group of the opened recording, bound to listView1; after
        /// btnLogOpen fills both, a row's position matches its group's index in storageData.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection< HoleRow>();
        /// <summary>
        /// Recordings of the Inrush table, bound to listProject; the open, export and delete
        /// actions all act on the items whose IsSelected flag is set.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        /// <summary>
        /// Window whose dbManager serves every query and delete here, and which owns the message
        /// dialogs.
        /// </summary>
        WinStorage ownerWindow = null;
        /// <summary>
        /// Point lists for the four panes, one per value column (Value1 to Value4). The same list
        /// instances are kept for the page's life: DrawLogZedGraph clears and refills them instead
        /// of replacing them, so curves built on them see the new points.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();
        /// <summary>
        /// Curves currently drawn from pData1 to pData4; ALLZedControlClear replaces them, and
        /// UpdataColor recolours whichever curves these fields hold at the time.
        /// </summary>
        LineItem myCurve1;
        LineItem myCurve2;
        LineItem myCurve3;
        LineItem myCurve4;

        /// <summary>
        /// Cap on the number of groups AddStorageData keeps, and the base of the default 61-second
        /// time range DrawLogZedGraph uses when there are no points.
        /// </summary>
        int storageCount = 60;
        public System.Windows.Controls.ToolTip tootip = new System.Windows.Controls.ToolTip();
        /// <summary>
        /// Groups of rows, one list per channel group; DrawLogZedGraph plots one group chosen by
        /// index.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Set by UpdataColor from the DarkPenColor resource, converted to a System.Drawing colour.
        /// </summary>
        public System.Drawing.Color PenColor;
        public Page_StorageInrush_4V(WinStorage mainWindow)
        {
            InitializeComponent();
            // Zero height hides the headers of the two tab items; the page switches between them
            // in code by setting IsSelected (btnLogOpen and btnReturn).
            tabTrend.Height = 0;
            tabView.Height = 0;
            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            ownerWindow = mainWindow;


            // The font sizes and 50-unit side margins below are set after this shared setup, so
            // they are the values that take effect.
            Common.InitZedGraphInrush(LogZedControl1);
            Common.InitZedGraphInrush(LogZedControl2);
            Common.InitZedGraphInrush(LogZedControl3);
            Common.InitZedGraphInrush(LogZedControl4);

            LogZedControl1.GraphPane.XAxis.IsVisible = true;
            LogZedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            LogZedControl1.GraphPane.SpaceL = 50;
            LogZedControl2.GraphPane.SpaceL = 50;
            LogZedControl3.GraphPane.SpaceL = 50;
            LogZedControl4.GraphPane.SpaceL = 50;

            LogZedControl1.GraphPane.SpaceR = 50;
            LogZedControl2.GraphPane.SpaceR = 50;
            LogZedControl3.GraphPane.SpaceR = 50;
            LogZedControl4.GraphPane.SpaceR = 50;

            // The curves start red; UpdateUI at the end of the constructor recolours them from the
            // ColorL resources.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.XCross);

            // All four panes share one MouseMove handler, so moving over any chart repaints all of
            // them.
            LogZedControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            LogZedControl2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            LogZedControl3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            LogZedControl4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;
            // A failed project query only shows its message; the page still finishes building,
            // with an empty project list.
            try
            {
                LoadInrushProject();
            }
            catch (System.Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            // Must run after the curves above exist, because UpdataColor sets their colours.
            UpdateUI();
        }
        /// <summary>
        /// Keeps storageData as a rolling window of at most storageCount (60) groups. Once full,
        /// the oldest group at index 0 is dropped before the new one is added: with 60 groups held,
        /// the 61st call leaves indexes 0 to 59 holding calls 2 to 61.
        /// </summary>
        public void AddStorageData(List<HoleRow> hole)
        {
            if (storageData.Count < storageCount)
            {
                storageData.Add(hole);
            }                
            else
            {
                storageData.RemoveAt(0);
                storageData.Add(hole);
            }         
        }
        /// <summary>
        /// 畫ZedGraph
        /// </summary>         
        public void DrawLogZedGraph(List<List<HoleRow>> recordData, int index)
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            for (int i = 0; i < recordData[index].Count; i++)
            {
                HoleRow m_lvup = recordData[index][i];
                // XDate holds the timestamp as a double date value, which PointPair takes as X.
                XDate time = new XDate(m_lvup.TimeStamp);                
                pData1.Add(new PointPair(time, double.Parse(m_lvup.Value1)));
                pData2.Add(new PointPair(time, double.Parse(m_lvup.Value2)));
                pData3.Add(new PointPair(time, double.Parse(m_lvup.Value3)));
                pData4.Add(new PointPair(time, double.Parse(m_lvup.Value4)));
            }
            // Each pane's Y limits come from its own points, so every channel is scaled on its
            // own; an empty list keeps that pane's previous Y limits.
            if(pData1.Count!=0)
            {
                LogZedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData1);
                LogZedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData1);
            }                
            if(pData2.Count != 0)
            {
                LogZedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData2);
                LogZedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData2);
            }                
            if(pData3.Count != 0)
            {
                LogZedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData3);
                LogZedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData3);
            }                
            if(pData4.Count != 0)
            {
                LogZedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData4);
                LogZedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData4);
            }
            
            // With no points, the X range runs from now to now plus 61 seconds (storageCount + 1);
            // AddSeconds changes xdtime1 in place.
            XDate xdtime = new XDate(System.DateTime.Now);
            XDate xdtime1 = new XDate(System.DateTime.Now);
            xdtime1.AddSeconds(storageCount+1);
            // Otherwise the range runs from the first to the last point of pData1, so rows are
            // expected in time order. All four panes share this range, so their time axes line up.
            if (pData1.Count != 0)
            {
                xdtime = new XDate(pData1[0].X);
                xdtime1 = new XDate(pData1[pData1.Count - 1].X);
            }
            LogZedControl1.GraphPane.XAxis.Scale.Min = xdtime;
            LogZedControl1.GraphPane.XAxis.Scale.Max = xdtime1;
            LogZedControl2.GraphPane.XAxis.Scale.Min = xdtime;
            LogZedControl2.GraphPane.XAxis.Scale.Max = xdtime1;
            LogZedControl3.GraphPane.XAxis.Scale.Min = xdtime;
            LogZedControl3.GraphPane.XAxis.Scale.Max = xdtime1;
            LogZedControl4.GraphPane.XAxis.Scale.Min = xdtime;
            LogZedControl4.GraphPane.XAxis.Scale.Max = xdtime1;
            // Hands the refilled lists to the first curve of each pane; AxisChange then recomputes
            // the axes from the limits just set, and Refresh repaints.
            LogZedControl1.GraphPane.CurveList[0].Points = pData1;
            LogZedControl2.GraphPane.CurveList[0].Points = pData2;
            LogZedControl3.GraphPane.CurveList[0].Points = pData3;
            LogZedControl4.GraphPane.CurveList[0].Points = pData4;

            LogZedControl1.AxisChange();
            LogZedControl1.Refresh();
            LogZedControl2.AxisChange();
            LogZedControl2.Refresh();
            LogZedControl3.AxisChange();
            LogZedControl3.Refresh();
            LogZedControl4.AxisChange();
            LogZedControl4.Refresh();
        }
        /// <summary>
        /// Replaces the contents of projects with the Inrush recordings from dbManager, keeping the
        /// same collection so the listProject binding sees the change. If the query throws,
        /// projects is left empty and the exception reaches the caller.
        /// </summary>
        private void LoadInrushProject()
        {
            projects.Clear();
            List<StorageProjectClass> queryProjects = ownerWindow.dbManager.QueryProject(TableType.Inrush);
            foreach (StorageProjectClass p in queryProjects)
            {
                projects.Add(p);
            }
        }
        /// <summary>
        /// Rebuilds listView1's columns for a layout of number channels and chooses which pane
        /// shows X scale labels. With 1 there is a name column plus an unbound column, and pane 3
        /// is labelled. With 4 there is a name column plus L1, L2, L3 and N bound to Value1 to
        /// Value4, and only pane 4 is labelled. Any other number leaves the grid with no columns.
        /// </summary>
        private void UpdataListView(int number)
        {
            UpdateUI();            
            // If a row was selected, this raises ListView1_SelectionChanged with -1, which draws
            // nothing.
            listView1.SelectedIndex = -1;
            GridView myGridView = listView1.View as GridView;
            myGridView.Columns.Clear();
            switch (number)
            {
                case 1:
                    GridViewColumn l1first = new GridViewColumn();
                    l1first.Header = "";
                    l1first.Width = 100;
                    l1first.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn l1Collum = new GridViewColumn();                   
                    myGridView.Columns.Add(l1first);
                    myGridView.Columns.Add(l1Collum);
                    LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
   
                    LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.IsVisible = true;

                    LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    break;
                case 4:
                    GridViewColumn l4first = new GridViewColumn()
                    {
                        Header = "",
                        Width = 100,
                        DisplayMemberBinding = new Binding("Name"),                        
                    };

                    // Header styles come from the resources GridViewColumnHeader1 to 4; a resource
                    // that is not a Style gives null through the as cast, leaving the default
                    // header look.
                    GridViewColumn l4Collum1 = new GridViewColumn()
                    {
                        Header = "L1",
                        Width = 100,
                        DisplayMemberBinding = new Binding("Value1"),
                        HeaderContainerStyle = FindResource("GridViewColumnHeader1") as System.Windows.Style
                    };
                    GridViewColumn l4Collum2 = new GridViewColumn()
                    {
                        Header = "L2",
                        Width = 100,
                        DisplayMemberBinding = new Binding("Value2"),
                        HeaderContainerStyle = FindResource("GridViewColumnHeader2") as System.Windows.Style
                    };
                    GridViewColumn l4Collum3 = new GridViewColumn()
                    {
                        Header = "L3",
                        Width = 100,
                        DisplayMemberBinding = new Binding("Value3"),
                        HeaderContainerStyle = FindResource("GridViewColumnHeader3") as System.Windows.Style
                    };
                    GridViewColumn l4Collum4 = new GridViewColumn()
                    {
                        Header = "N",
                        Width = 100,
                        DisplayMemberBinding = new Binding("Value4"),
                        HeaderContainerStyle = FindResource("GridViewColumnHeader4") as System.Windows.Style
                    };

                    myGridView.Columns.Add(l4first);
                    myGridView.Columns.Add(l4Collum1);
                    myGridView.Columns.Add(l4Collum2);
                    myGridView.Columns.Add(l4Collum3);
                    myGridView.Columns.Add(l4Collum4);
                    LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

                    LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.IsVisible = true;

                    LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;

                    LogZedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    break;
                default:
                    break;
            }
            // Panes are re-laid out and repainted in every case, including an unknown number.
            LogZedControl1.AxisChange();
            LogZedControl1.Refresh();
            LogZedControl2.AxisChange();
            LogZedControl2.Refresh();
            LogZedControl3.AxisChange();
            LogZedControl3.Refresh();
            LogZedControl4.AxisChange();
            LogZedControl4.Refresh();
        }

        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Resets the four panes and builds fresh curves in the resource colours ColorL1 to
        /// ColorL4, each with an XCross symbol in the same colour. The point lists are emptied
        /// first and bound to the new curves, so DrawLogZedGraph can refill them afterwards.
        /// myCurve1 to myCurve4 are repointed to the new curves.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            SolidColorBrush l1 = FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush l2 = FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush l3 = FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush ln = FindResource("ColorL4") as SolidColorBrush;
            // WPF colours are copied channel by channel, alpha included, into System.Drawing
            // colours, which ZedGraph takes.
            System.Drawing.Color L1color = System.Drawing.Color.FromArgb(l1.Color.A, l1.Color.R, l1.Color.G, l1.Color.B);
            System.Drawing.Color L2color = System.Drawing.Color.FromArgb(l2.Color.A, l2.Color.R, l2.Color.G, l2.Color.B);
            System.Drawing.Color L3color = System.Drawing.Color.FromArgb(l3.Color.A, l3.Color.R, l3.Color.G, l3.Color.B);
            System.Drawing.Color Lncolor = System.Drawing.Color.FromArgb(ln.Color.A, ln.Color.R, ln.Color.G, ln.Color.B);
            Common.InitZedGraphInrush(LogZedControl1);
            Common.InitZedGraphInrush(LogZedControl2);
            Common.InitZedGraphInrush(LogZedControl3);
            Common.InitZedGraphInrush(LogZedControl4);

            LogZedControl1.GraphPane.XAxis.IsVisible = true;
            LogZedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            LogZedControl1.GraphPane.SpaceL = 50;
            LogZedControl2.GraphPane.SpaceL = 50;
            LogZedControl3.GraphPane.SpaceL = 50;
            LogZedControl4.GraphPane.SpaceL = 50;

            LogZedControl1.GraphPane.SpaceR = 50;
            LogZedControl2.GraphPane.SpaceR = 50;
            LogZedControl3.GraphPane.SpaceR = 50;
            LogZedControl4.GraphPane.SpaceR = 50;

            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, L1color);
            myCurve1.Symbol=new Symbol(SymbolType.XCross, L1color);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, L2color);
            myCurve2.Symbol = new Symbol(SymbolType.XCross, L2color);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, L3color);
            myCurve3.Symbol = new Symbol(SymbolType.XCross, L3color);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, Lncolor);
            myCurve4.Symbol = new Symbol(SymbolType.XCross, Lncolor);

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }
        private void BtnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves several buttons and picks the action from the sender's Name; a
            // name that matches no case does nothing.
            System.Windows.FrameworkElement fe = sender as System.Windows.FrameworkElement;
            switch (fe.Name)
            {
                case "btnLogOpen":
                    // Deferred query: Count() and ElementAt below each walk projects again.
                    var selectFile = from o in projects
                                     where o.IsSelected == true
                                     select o;
                    // Exactly one selected recording is opened; none or several show a message
                    // dialog instead.
                    switch (selectFile.Count())
                    {
                        case 0:
                            string msgNoneFile = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgNoneFileDialog = new MsgOpenFile(msgNoneFile);
                            msgNoneFileDialog.Owner = ownerWindow;
                            msgNoneFileDialog.ShowDialog();
                            break;
                        case 1:
                            // Summary rows copy only the names and four values of each group's
                            // last row; TimeStamp is not copied.
                            holeRows.Clear();                            
                            StorageProjectClass items = selectFile.ElementAt(0);
                            // storageData is replaced by the query result without its empty
                            // groups, so the storageCount cap does not apply to an opened
                            // recording and a list row index is also a storageData index.
                            storageData = ownerWindow.dbManager.QueryRecordData(TableType.Inrush, items).Where(g => g.Count != 0).ToList();
                            foreach(List<HoleRow> listHole in storageData)
                            {
                                if(listHole.Count != 0)
                                {
                                    HoleRow hr = listHole.Last();
                                    holeRows.Add(new HoleRow {
                                        Name = hr.Name,
                                        NickName = hr.NickName,
                                        Value1 = hr.Value1,
                                        Value2 = hr.Value2,
                                        Value3 = hr.Value3,
                                        Value4 = hr.Value4,
                                    });
                                }                               
                            }
                            // Selecting row 0 lets ListView1_SelectionChanged plot the first
                            // group, and then the trend tab is brought forward.
                            listView1.SelectedIndex = 0;
                            tabTrend.IsSelected = true;
                            break;
                        default:
                            string msgOpenFile = FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgOpenFileDialog = new MsgOpenFile(msgOpenFile);
                            msgOpenFileDialog.Owner =ownerWindow;
                            msgOpenFileDialog.ShowDialog();
                            break;
                    }
                    break;
                case "btnSave":
                    var selectCsv = from o in projects
                                    where o.IsSelected == true
                                    select o;
                    switch (selectCsv.Count())
                    {
                        case 0:
                            string msgNoneCsv = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgNoneCsvDialog = new MsgOpenFile(msgNoneCsv);
                            msgNoneCsvDialog.Owner = ownerWindow;
                            msgNoneCsvDialog.ShowDialog();
                            break;
                        case 1:
                            // CSV export writes every row of every group as one flat list, reading
                            // the recording again from dbManager; cancelling the save dialog does
                            // nothing.
                            Microsoft.Win32.SaveFileDialog saveF = new Microsoft.Win32.SaveFileDialog();
                            saveF.Filter = "*.csv|*.csv";
                            bool? resultF = saveF.ShowDialog();
                            if (resultF == true)
                            {
                                var fileName = saveF.FileName;
                                StorageProjectClass items = selectCsv.ElementAt(0);
                                List<List<HoleRow>> item = ownerWindow.dbManager.QueryRecordData(TableType.Inrush, items);
                                ModelHandler<CsvData> help = new ModelHandler<CsvData>();
                                List<CsvData> model = new List<CsvData>();
                                foreach (List<HoleRow> listHole in item)
                                {
                                    foreach(HoleRow hr in listHole)
                                    {
                                        CsvData cd = new CsvData();
                                        cd.Name = hr.Name;
                                        cd.A = hr.Value1;
                                        cd.B = hr.Value2;
                                        cd.C = hr.Value3;
                                        cd.D = hr.Value4;
                                        // Date and time go into separate fields, and the time
                                        // keeps milliseconds, unlike the Excel export.
                                        cd.Data = hr.TimeStamp.ToString("yyyy-MM-dd");
                                        cd.Time = hr.TimeStamp.ToString("HH:mm:ss.fff");
                                        model.Add(cd);
                                    }
                                }
                                // The list goes to ModelHandler.FillDataTable, and the resulting
                                // table goes to CsvHelper.dt2csv with the chosen path.
                                DataTable export = help.FillDataTable(model);
                                CsvHelper.dt2csv(export, fileName);
                                MsgOpenFile msgStoageOpen = new MsgOpenFile("Save succeed!");
                                msgStoageOpen.Owner = ownerWindow;
                                msgStoageOpen.ShowDialog();
                            }
                            break;
                        default:
                            string msgSelectedF = FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgSelectedFList = new MsgOpenFile(msgSelectedF);
                            msgSelectedFList.Owner = ownerWindow;
                            msgSelectedFList.ShowDialog();
                            break;
                    }
                    break;
                case "btnSaveExcel":
                    var selectExcel = from o in projects
                                      where o.IsSelected == true
                                      select o;
                    switch (selectExcel.Count())
                    {
                        case 0:
                            string msgNoneExcel = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgNoneExcelDialog = new MsgOpenFile(msgNoneExcel);
                            msgNoneExcelDialog.Owner = ownerWindow;
                            msgNoneExcelDialog.ShowDialog();
                            break;
                        case 1:
                            Microsoft.Win32.SaveFileDialog saveE = new Microsoft.Win32.SaveFileDialog();
                            saveE.Filter = "*.xlsx|*.xlsx";
                            bool? resultE = saveE.ShowDialog();
                            if (resultE == true)
                            {
                                var fileName = saveE.FileName;                               
                                StorageProjectClass items = selectExcel.ElementAt(0);
                                List<List<HoleRow>> item = ownerWindow.dbManager.QueryRecordData(TableType.Inrush, items);
                                ModelHandler<CsvData> help = new ModelHandler<CsvData>();
                                List<CsvData> model = new List<CsvData>();
                                // rowCount is the number of channel groups. dataCount comes from
                                // group 0, so an empty query result throws here. Cells of groups
                                // with fewer rows stay blank.
                                int rowCount =item.Count();
                                int dataCount = item[0].Count();
                                // First table: a single row with the recording's start and end
                                // dates and times, under headers taken from localised resource
                                // strings.
                                DataTable mergeTable = new DataTable();//第一个表头
                                mergeTable.Columns.Add(FindResource("lblExcelStartDate") as string);
                                mergeTable.Columns.Add(FindResource("lblExcelStartTime") as string);
                                mergeTable.Columns.Add(FindResource("lblExcelEndDate") as string);
                                mergeTable.Columns.Add(FindResource("lblExcelEndTime") as string);
                                DataRow TheDR = mergeTable.NewRow();
                                TheDR[0] = items.StartTime.ToString("yyyy/MM/dd");
                                TheDR[1] = items.StartTime.ToString("HH:mm:ss");
                                TheDR[2] = items.EndTime.ToString("yyyy/MM/dd");
                                TheDR[3] = items.EndTime.ToString("HH:mm:ss");                               
                                mergeTable.Rows.Add(TheDR);

                                // Second table: Date and Time columns, then four columns per group
                                // in group order, suffixed A, B, C and N for Value1 to Value4.
                                DataTable table = new DataTable();//第二个表头 还有内容
                                table.Columns.Add(FindResource("lblExcelDate") as string);
                                table.Columns.Add(FindResource("lblExcelTime") as string);
                                foreach(List<HoleRow> listHole in item)
                                {
                                    if (listHole.Count > 0)
                                    {
                                        table.Columns.Add(listHole[0].Name + " A");
                                        table.Columns.Add(listHole[0].Name + " B");
                                        table.Columns.Add(listHole[0].Name + " C");
                                        table.Columns.Add(listHole[0].Name + " N");
                                    }
                                    else
                                    {
                                        // An empty group has no row to take a name from, so its
                                        // columns are headed by its index, such as "2 A" for group
                                        // 2.
                                        int groupNo = item.IndexOf(listHole);
                                        table.Columns.Add(groupNo + " A");
                                        table.Columns.Add(groupNo + " B");
                                        table.Columns.Add(groupNo + " C");
                                        table.Columns.Add(groupNo + " N");
                                    } 
                                    
                                }

                                // Rows run for the length of group 0 and take their date and time
                                // from group 0. Other groups are matched to them by position, and
                                // rows past group 0's length are not written.
                                for (int i = 0; i < dataCount; i++)
                                {
                                    DataRow dr = table.NewRow();
                                    dr[0] = item[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                    dr[1] = item[0][i].TimeStamp.ToString("HH:mm:ss");                                  
                                    for (int j = 0; j < rowCount; j++)
                                    {
                                        if (i >= item[j].Count) continue;
                                        // Group j's values start at column j*4+2. For example,
                                        // group 1 fills columns 6 to 9, and its Value3 lands in
                                        // column 8, the one headed with its name and C.
                                        dr[j*4 + 2] = item[j][i].Value1;
                                        dr[j * 4 + 1 + 2] = item[j][i].Value2;
                                        dr[j * 4 + 2 + 2] = item[j][i].Value3;
                                        dr[j * 4 + 3 + 2] = item[j][i].Value4;
                                    }                                 
                                    table.Rows.Add(dr);
                                }                                

                                // Both tables go to NPOIHelper.ExportCustomExcel with the chosen
                                // path, and then a fixed English confirmation is shown.
                                NPOIHelper.ExportCustomExcel(mergeTable, table, fileName);
                                MsgOpenFile msgStoageOpen = new MsgOpenFile("Save succeed!");
                                msgStoageOpen.Owner = ownerWindow;
                                msgStoageOpen.ShowDialog();
                            }
                            break;
                        default:
                            string msgSelectedE = FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgSelectedEList = new MsgOpenFile(msgSelectedE);
                            msgSelectedEList.Owner = ownerWindow;
                            msgSelectedEList.ShowDialog();
                            break;
                    }
                    break;
                case "btnLogSelect":
                    // Marks every listed recording selected, so a following delete acts on all of
                    // them, while open and export then show the several-selected message.
                    for(int i=0;i<projects.Count;i++)
                    {
                        projects[i].IsSelected = true;
                    }                     
                    break;
                case "btnDelete":
                    // projects is only reloaded after the loop, so the deferred query runs over
                    // the same list on each pass; Count() and ElementAt(i) evaluate it again every
                    // time.
                    var deleteProject = from o in projects
                                    where o.IsSelected == true
                                    select o;
                    for (int i = 0; i < deleteProject.Count(); i++)
                    {
                        StorageProjectClass item = deleteProject.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(TableType.Inrush, item);
                    }
                    // Reloading makes the deleted recordings leave the list.
                    LoadInrushProject();
                    break;
                case "btnReturn":
                    // Returns to the list tab; storageData and the charts keep the opened
                    // recording.
                    tabView.IsSelected = true;                    
                    break;

            }            
        }
        /// <summary>
        /// Redraws group index of recordData from scratch. ALLZedControlClear rebuilds the panes
        /// and curves. All X axes are then shown, but only the fourth pane labels its time scale,
        /// so the four charts share one labelled time axis. DrawLogZedGraph then fills and scales
        /// them.
        /// </summary>
        public void LoadRecordData(List<List<HoleRow>> recordData, int index)
        {
            ALLZedControlClear();
            LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            LogZedControl1.GraphPane.XAxis.IsVisible = true;
            LogZedControl2.GraphPane.XAxis.IsVisible = true;
            LogZedControl3.GraphPane.XAxis.IsVisible = true;
            LogZedControl4.GraphPane.XAxis.IsVisible = true;

            LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;
            LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            DrawLogZedGraph(recordData, index);
        }
        /// <summary>
        /// Shared by all four panes: repaints every pane, then passes the event to DrawLine with
        /// the pane that raised it as sender.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.LogZedControl1.CreateGraphics().Dispose();
            this.LogZedControl2.CreateGraphics().Dispose();
            this.LogZedControl3.CreateGraphics().Dispose();
            this.LogZedControl4.CreateGraphics().Dispose();

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
            DrawLine(sender, e);
        }
        /// <summary>
        /// Collapsed removes gridMeter from the layout, not only from view; unchecking shows it
        /// again.
        /// </summary>
        private void BtnHide_Checked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Collapsed;
        }
        private void BtnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs the base update, then recolours the curves and the pane styling; myCurve1 to
        /// myCurve4 must already exist.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }
        /// <summary>
        /// Reads ColorL1 to ColorL4 and DarkPenColor as SolidColorBrush resources. FindResource
        /// throws if a key is missing, and a resource of another type makes the cast null, so
        /// reading its Color throws. Curves use the same channel-to-colour pairing as
        /// ALLZedControlClear.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush l1 = FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush l2 = FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush l3 = FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush ln = FindResource("ColorL4") as SolidColorBrush;
            System.Drawing.Color L1color = System.Drawing.Color.FromArgb(l1.Color.A, l1.Color.R, l1.Color.G, l1.Color.B);
            System.Drawing.Color L2color = System.Drawing.Color.FromArgb(l2.Color.A, l2.Color.R, l2.Color.G, l2.Color.B);
            System.Drawing.Color L3color = System.Drawing.Color.FromArgb(l3.Color.A, l3.Color.R, l3.Color.G, l3.Color.B);
            System.Drawing.Color Lncolor = System.Drawing.Color.FromArgb(ln.Color.A, ln.Color.R, ln.Color.G, ln.Color.B);
            myCurve1.Color = L1color;
            myCurve2.Color = L2color;
            myCurve3.Color = L3color;
            myCurve4.Color = Lncolor;
            SolidColorBrush darkPenColor = FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(darkPenColor.Color.A, darkPenColor.Color.R, darkPenColor.Color.G, darkPenColor.Color.B);
        }
        /// <summary>
        /// Applies the shared inrush colour scheme to each pane through
        /// Common.InitZedGraphColorInrush.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(LogZedControl1);
            Common.InitZedGraphColorInrush(LogZedControl2);
            Common.InitZedGraphColorInrush(LogZedControl3);
            Common.InitZedGraphColorInrush(LogZedControl4);
        }

        /// <summary>
        /// Any mouse move over the page closes the shared tooltip.
        /// </summary>
        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }

        /// <summary>
        /// -1 means nothing is selected, as after UpdataListView clears the selection, so nothing
        /// is drawn.
        /// </summary>
        private void ListView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(listView1.SelectedIndex!=-1)
            {
                LoadRecordData(storageData, listView1.SelectedIndex);
            }
            
        }

        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            
        }
    }
}
