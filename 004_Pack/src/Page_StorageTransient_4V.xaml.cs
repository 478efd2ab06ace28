/*
 * Shows stored transient recording sessions from the owner window's database and plots one meter's
 * samples on four ZedGraph panes, one pane per value channel. The constructor sets up the panes,
 * loads the project list into the bound `projects` collection and applies theme colours. A single
 * click handler dispatches by button name to open, export to CSV or xlsx, select all, delete or
 * return. Opening a session replaces `storageData` and fills `holeRows`, and selecting a row in
 * `listView1` redraws that meter through `LoadRecordData`, `ALLZedControlClear` and
 * `DrawLogZedGraph`. The list view's selected index must match a position in `storageData`,
 * because both are built from the same filtered lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Timers;
using Microsoft.Win32;
using System.Windows.Media;
using ZedGraph;
using System.Data;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Pack
{
    public partial class Page_StorageTransient_4V : BasePage
    {
        #region ZedGraph

        /// <summary>
        /// One curve per pane. The constructor and ALLZedControlClear reassign these, and
        /// UpdataColor sets their colours, so they must exist before UpdateUI runs.
        /// </summary>
        private LineItem myCurve1 = null;
        private LineItem myCurve2 = null;
        private LineItem myCurve3 = null;
        private LineItem myCurve4 = null;
        /// <summary>
        /// Point data behind the curves. DrawZedGraph clears these lists in place, while
        /// DrawLogZedGraph replaces them with new instances and attaches those to the panes itself.
        /// </summary>
        private PointPairList pData1 = new PointPairList();
        private PointPairList pData2 = new PointPairList();
        private PointPairList pData3 = new PointPairList();
        private PointPairList pData4 = new PointPairList();
        /// <summary>
        /// Set by UpdataColor from the DarkPenColor resource, converted to a System.Drawing colour
        /// for use with ZedGraph drawing.
        /// </summary>
        public System.Drawing.Color PenColor;
        #endregion
        #region Parameter

        private DateTime preSampleTimer = DateTime.Now;
        private DateTime StartTime = DateTime.Now;
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// Capacity of the rolling buffer in AddStorageData and, in seconds, the width of the
        /// default time window on the X axis. With 60, the empty window spans 61 seconds.
        /// </summary>
        private int storageCount = 60;

        /// <summary>
        /// Bound to listView1, with one summary row per meter of the opened session.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Bound to listProject. The IsSelected flag on each entry decides which projects the
        /// buttons act on.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();

        private WinStorage ownerWindow = null;
        public ToolTip tootip = new ToolTip();
        #endregion
        /// <summary>
        /// Builds the page for the given storage window, whose dbManager serves every query and
        /// delete made here and which becomes the owner of the message dialogs.
        /// </summary>
        public Page_StorageTransient_4V(WinStorage mainWindow)
        {
            InitializeComponent();

            // With zero height the tab headers are hidden, so the page switches between the
            // project list and the trend view only through code that sets IsSelected.
            tabTrend.Height = 0;
            tabView.Height = 0;

            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;

            ownerWindow = mainWindow;
            // The common setup runs first, and the font and visibility settings below override
            // what it sets, so this order must be kept.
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

            // The curves start red with cross symbols. UpdateUI at the end of the constructor
            // recolours them from the theme.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.XCross);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.XCross);
            // All four panes share one handler, so moving over any pane redraws all of them.
            LogZedControl1.MouseMove += zedControl1_MouseMove;
            LogZedControl2.MouseMove += zedControl1_MouseMove;
            LogZedControl3.MouseMove += zedControl1_MouseMove;
            LogZedControl4.MouseMove += zedControl1_MouseMove;
            // Turns off ZedGraph's built-in right-click menu on every pane.
            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;

            // A failed project load is only reported in a message box. The page still finishes
            // building, and UpdateUI still applies colours.
            try
            {
                LoadTransientProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            UpdateUI();
        }

        /// <summary>
        /// One inner list of HoleRow per entry. AddStorageData appends to it as a bounded buffer,
        /// but opening a session replaces it with one list per meter, and listView1's selected
        /// index then points into it.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Keeps at most storageCount lists and drops the oldest first. With 60 entries stored,
        /// adding one removes index 0 and appends, so the count stays at 60.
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
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            foreach (List<HoleRow> row in storageData)
            {
                for (int i = 0; i < row.Count; i++)
                {
                    HoleRow holeRow = row[i];
                    XDate time1 = new XDate(holeRow.TimeStamp);
                }
            }
            // The Y range is recomputed only for panes that have points. An empty list leaves that
            // pane's previous Y scale in place.
            if (pData1.Count != 0)
            {
                LogZedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData1);
                LogZedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData1);
            }
            if (pData2.Count != 0)
            {
                LogZedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData2);
                LogZedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData2);
            }
            if (pData3.Count != 0)
            {
                LogZedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData3);
                LogZedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData3);
            }
            if (pData4.Count != 0)
            {
                LogZedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData4);
                LogZedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData4);
            }
            // Default window when there are no points: from now to now plus storageCount + 1
            // seconds. XDate.AddSeconds changes the value in place.
            XDate minTime = new XDate(DateTime.Now);
            XDate maxTime = new XDate(DateTime.Now);
            maxTime.AddSeconds(storageCount + 1);
            if (pData1.Count != 0)
            {
                // While the buffer is still filling, the window is fixed around the first point.
                // For example, with the first point at t0 the axis runs from t0 − 1 s to t0 + 60
                // s. Once the buffer is full, the axis spans exactly the first to the last point.
                if (storageData.Count < storageCount)
                {
                    minTime = new XDate(pData1[0].X);
                    maxTime = new XDate(pData1[0].X);
                    maxTime.AddSeconds(storageCount);
                    minTime.AddSeconds(-1);
                }
                else
                {
                    minTime = new XDate(pData1[0].X);
                    maxTime = new XDate(pData1[pData1.Count - 1].X);
                }
            }
            // All four panes get the same X range so their time axes line up.
            LogZedControl1.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl1.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl2.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl2.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl3.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl3.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl4.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl4.GraphPane.XAxis.Scale.Max = maxTime;

            // AxisChange recalculates the axes after the scale changes, and Refresh repaints. Each
            // pane needs both calls before the new scales appear.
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
        /// Plots the samples of the meter at recordData[index], with channel 1 on pane 1 through
        /// channel 4 on pane 4, and fits both axes to the data.
        /// </summary>
        public void DrawLogZedGraph(List<List<HoleRow>> recordData, int index)
        {
            // New lists are created instead of clearing the old ones. The curves keep their
            // previous list until the CurveList[0].Points assignments below attach these.
            pData1 = new PointPairList();
            pData2 = new PointPairList();
            pData3 = new PointPairList();
            pData4 = new PointPairList();

            // The loop length and the values both come from recordData[index], and index must be
            // in range.
            for (int i = 0; i < recordData[index].Count; i++)
            {
                HoleRow holeRow = recordData[index][i];
                // An XDate converts to a double day count, so X values are times in days and the
                // axis scale works in the same unit.
                XDate time1 = new XDate(holeRow.TimeStamp);
                // Values are stored as strings. double.Parse uses the current culture and throws
                // on empty or non-numeric text, which stops the draw partway.
                pData1.Add(new PointPair(time1, double.Parse(holeRow.Value1)));
                pData2.Add(new PointPair(time1, double.Parse(holeRow.Value2)));
                pData3.Add(new PointPair(time1, double.Parse(holeRow.Value3)));
                pData4.Add(new PointPair(time1, double.Parse(holeRow.Value4)));
            }
            if (pData1.Count != 0)
            {
                LogZedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData1);
                LogZedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData1);
            }
            if (pData2.Count != 0)
            {
                LogZedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData2);
                LogZedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData2);
            }
            if (pData3.Count != 0)
            {
                LogZedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData3);
                LogZedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData3);
            }
            if (pData4.Count != 0)
            {
                LogZedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData4);
                LogZedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData4);
            }
            // Window used when the meter has no samples: from now to now plus storageCount + 1
            // seconds.
            XDate minTime = new XDate(DateTime.Now);
            XDate maxTime = new XDate(DateTime.Now);
            maxTime.AddSeconds(storageCount + 1);
            // The axis spans the first to the last sample, which assumes time order. Samples from
            // 10:00:00 to 10:00:30 give a 30-second axis.
            if (pData1.Count != 0)
            {
                minTime = new XDate(pData1[0].X);
                maxTime = new XDate(pData1[pData1.Count - 1].X);
            }
            LogZedControl1.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl1.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl2.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl2.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl3.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl3.GraphPane.XAxis.Scale.Max = maxTime;

            LogZedControl4.GraphPane.XAxis.Scale.Min = minTime;
            LogZedControl4.GraphPane.XAxis.Scale.Max = maxTime;

            // Attaches the new lists to the first curve of each pane. Without this the panes would
            // keep plotting the lists they held before.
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
        /// Clears the bound collection before refilling it from the database, so repeated calls
        /// after a delete show the current set without duplicates.
        /// </summary>
        private void LoadTransientProject()
        {
            projects.Clear();
            var info = ownerWindow.dbManager.QueryProject(TableType.Transient);
            foreach (StorageProjectClass s in info)
            {
                projects.Add(s);
            }
        }

        /// <summary>
        /// Rebuilds listView1's columns for a one-channel or four-channel layout and sets which
        /// panes show X scale labels. Any other number leaves the grid with no columns and only
        /// redraws the panes.
        /// </summary>
        private void UpdataListView(int number)
        {
            // Clearing the selection first makes listView1_SelectionChanged skip drawing while the
            // columns are rebuilt.
            listView1.SelectedIndex = -1;

            GridView gridView = listView1.View as GridView;
            gridView.Columns.Clear();
            switch (number)
            {
                // The one-channel layout has a name column and a second column with no header or
                // binding.
                case 1:
                    GridViewColumn column1 = new GridViewColumn();
                    column1.Header = "";
                    column1.Width = 100;
                    column1.DisplayMemberBinding = new Binding("Name");
                    GridViewColumn column2 = new GridViewColumn();
                    gridView.Columns.Add(column1);
                    gridView.Columns.Add(column2);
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
                // The four-channel layout binds Value1 to Value4 under the headers L1, L2, L3 and
                // N, each with its own header style resource.
                case 4:
                    GridViewColumn column4_1 = new GridViewColumn();
                    column4_1.Header = "";
                    column4_1.Width = 100;
                    column4_1.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column4_2 = new GridViewColumn();
                    column4_2.Header = "L1";
                    column4_2.Width = 100;
                    column4_2.DisplayMemberBinding = new Binding("Value1");
                    column4_2.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn column4_3 = new GridViewColumn();
                    column4_3.Header = "L2";
                    column4_3.Width = 100;
                    column4_3.DisplayMemberBinding = new Binding("Value2");
                    column4_3.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn column4_4 = new GridViewColumn();
                    column4_4.Header = "L3";
                    column4_4.Width = 100;
                    column4_4.DisplayMemberBinding = new Binding("Value3");
                    column4_4.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn column4_5 = new GridViewColumn();
                    column4_5.Header = "N";
                    column4_5.Width = 100;
                    column4_5.DisplayMemberBinding = new Binding("Value4");
                    column4_5.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as Style;

                    gridView.Columns.Add(column4_1);
                    gridView.Columns.Add(column4_2);
                    gridView.Columns.Add(column4_3);
                    gridView.Columns.Add(column4_4);
                    gridView.Columns.Add(column4_5);

                    LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

                    LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.IsVisible = true;
                    // Every pane keeps its X axis, but only pane 4 shows the scale labels.
                    LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    LogZedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    break;
            }
            LogZedControl1.AxisChange();
            LogZedControl1.Refresh();
            LogZedControl2.AxisChange();
            LogZedControl2.Refresh();
            LogZedControl3.AxisChange();
            LogZedControl3.Refresh();
            LogZedControl4.AxisChange();
            LogZedControl4.Refresh();
        }
        
        private void BasePage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            
        }
        /// <summary>
        /// Resets all four panes to the common setup and creates new curves over the cleared point
        /// lists, coloured from ColorL1 to ColorL4. Each of these resources must exist as a
        /// SolidColorBrush, or the conversion below fails.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            var colorl1 = FindResource("ColorL1") as SolidColorBrush;
            var colorl2 = FindResource("ColorL2") as SolidColorBrush;
            var colorl3 = FindResource("ColorL3") as SolidColorBrush;
            var colorl4 = FindResource("ColorL4") as SolidColorBrush;
            // The WPF colours are converted channel by channel, alpha included, because ZedGraph
            // draws with System.Drawing colours.
            var color1 = System.Drawing.Color.FromArgb(colorl1.Color.A, colorl1.Color.R, colorl1.Color.G, colorl1.Color.B);
            var color2 = System.Drawing.Color.FromArgb(colorl2.Color.A, colorl2.Color.R, colorl2.Color.G, colorl2.Color.B);
            var color3 = System.Drawing.Color.FromArgb(colorl3.Color.A, colorl3.Color.R, colorl3.Color.G, colorl3.Color.B);
            var color4 = System.Drawing.Color.FromArgb(colorl4.Color.A, colorl4.Color.R, colorl4.Color.G, colorl4.Color.B);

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

            // Each curve's line and cross symbol share the channel colour. The curves wrap the
            // lists just cleared, until DrawLogZedGraph attaches new ones.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, color1);
            myCurve1.Symbol = new Symbol(SymbolType.XCross, color1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, color2);
            myCurve2.Symbol = new Symbol(SymbolType.XCross, color2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, color3);
            myCurve3.Symbol = new Symbol(SymbolType.XCross, color3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, color4);
            myCurve4.Symbol = new Symbol(SymbolType.XCross, color4);

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }
        /// <summary>
        /// One handler serves several buttons and dispatches on the sender's Name. The sender must
        /// be a FrameworkElement, and any name not listed does nothing.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement c = sender as FrameworkElement;
            switch (c.Name)
            {
                case "btnLogOpen":
                    // Where is deferred, so each Count and ElementAt call reads the current
                    // IsSelected flags.
                    var information = projects.Where(o => o.IsSelected);
                    switch (information.Count())
                    {
                        // Only exactly one selected project opens. With none selected the
                        // MsgNoneFile text is shown, and with several the MsgOpenFile text.
                        case 0:
                            string text0 = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgN01 = new MsgOpenFile(text0);
                            msgN01.Owner = ownerWindow;
                            msgN01.ShowDialog();
                            break;
                        case 1:
                            // Old summary rows are removed first so the list matches only the
                            // newly opened session.
                            holeRows.Clear();
                            StorageProjectClass project = information.ElementAt(0);
                            // The whole buffer is replaced by the session data, one inner list per
                            // meter that has samples, with no storageCount limit. The list view
                            // shows only each meter's last sample.
                            storageData = ownerWindow.dbManager.QueryRecordData(TableType.Transient, project).Where(r => r.Count != 0).ToList();
                            foreach (List<HoleRow> row in storageData)
                            {
                                // Rows are added only for non-empty lists, so the selected list
                                // index matches its index into storageData.
                                if (row.Count != 0)
                                {
                                    // Copies name, nickname and the four values of the latest
                                    // sample into a new row for display. The timestamp is not
                                    // carried over.
                                    HoleRow hole = row.Last();
                                    holeRows.Add(new HoleRow()
                                    {
                                        Name = hole.Name,
                                        NickName = hole.NickName,
                                        Value1 = hole.Value1,
                                        Value2 = hole.Value2,
                                        Value3 = hole.Value3,
                                        Value4 = hole.Value4
                                    });
                                }
                            }
                            // Selecting row 0 fires listView1_SelectionChanged, which draws the
                            // first meter before the trend tab is shown.
                            listView1.SelectedIndex = 0;
                            tabTrend.IsSelected = true;
                            break;
                        default:
                            string text = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgN = new MsgOpenFile(text);
                            msgN.Owner = ownerWindow;
                            msgN.ShowDialog();
                            break;
                    }
                    break;
                // CSV export writes every sample of every meter, meter after meter, as one flat
                // table.
                case "btnSave":
                    var information1 = projects.Where(o => o.IsSelected);
                    switch (information1.Count())
                    {
                        case 0:
                            string text = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgN = new MsgOpenFile(text);
                            msgN.Owner = ownerWindow;
                            msgN.ShowDialog();
                            break;
                        case 1:
                            SaveFileDialog openFileDialog = new SaveFileDialog();
                            openFileDialog.Filter = "*.csv|*.csv";
                            // The cast turns ShowDialog's nullable result into a bool. Cancelling
                            // returns false and writes nothing.
                            if ((bool)openFileDialog.ShowDialog())
                            {
                                string path = openFileDialog.FileName;

                                StorageProjectClass project = information1.ElementAt(0);
                                // Data is read again from the database, so exporting works without
                                // opening the session first.
                                List<List<HoleRow>> transientData = ownerWindow.dbManager.QueryRecordData(TableType.Transient, project);
                                ModelHandler<CsvData> modelHandler = new ModelHandler<CsvData>();

                                List<CsvData> csvDatas = new List<CsvData>();

                                foreach (List<HoleRow> rows in transientData)
                                {
                                    foreach (HoleRow row in rows)
                                    {
                                        CsvData csv = new CsvData();
                                        csv.Name = row.Name;
                                        csv.A = row.Value1;
                                        csv.B = row.Value2;
                                        csv.C = row.Value3;
                                        csv.D = row.Value4;
                                        // Date and time go into separate fields, with the time
                                        // kept to milliseconds, for example 14:05:09.250.
                                        csv.Data = row.TimeStamp.ToString("yyyy-MM-dd");
                                        csv.Time = row.TimeStamp.ToString("HH:mm:ss.fff");
                                        csvDatas.Add(csv);
                                    }
                                }

                                // The CsvData list is turned into a DataTable and written to the
                                // chosen path.
                                DataTable dataTable = modelHandler.FillDataTable(csvDatas);
                                CsvHelper.dt2csv(dataTable, path);

                                MsgOpenFile msgOpenFile = new MsgOpenFile("Save succeed!");
                                msgOpenFile.Owner = ownerWindow;
                                msgOpenFile.ShowDialog();
                            }
                            
                            break;
                        default:
                            string text2 = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgN2 = new MsgOpenFile(text2);
                            msgN2.Owner = ownerWindow;
                            msgN2.ShowDialog();
                            break;
                    }
                    break;
                // The xlsx export writes two tables: a one-row header with the session's start and
                // end, and a wide table with one row per sample index and four columns per meter.
                case "btnSaveExcel":
                    var information2 = projects.Where(o => o.IsSelected);
                    switch (information2.Count())
                    {
                        case 0:
                            string text1 = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgN1 = new MsgOpenFile(text1);
                            msgN1.Owner = ownerWindow;
                            msgN1.ShowDialog();
                            break;
                        case 1:
                            SaveFileDialog openFileDialog1 = new SaveFileDialog();
                            openFileDialog1.Filter = "*.xlsx|*.xlsx";
                            if ((bool)openFileDialog1.ShowDialog())
                            {
                                string path1 = openFileDialog1.FileName;

                                StorageProjectClass project1 = information2.ElementAt(0);
                                List<List<HoleRow>> transientData1 = ownerWindow.dbManager.QueryRecordData(TableType.Transient, project1);
                                ModelHandler<CsvData> modelHandler1 = new ModelHandler<CsvData>();

                                List<CsvData> csvDatas1 = new List<CsvData>();
                                // Row count and timestamps come from the first meter only, and a
                                // meter with fewer samples leaves its cells empty. The session
                                // must also contain at least one meter list, or indexing [0]
                                // throws.
                                int meterCount = transientData1.Count();
                                int recordCount = transientData1[0].Count();
                                // Column titles for both tables come from localized string
                                // resources.
                                DataTable dataRecord = new DataTable();
                                dataRecord.Columns.Add(this.FindResource("lblExcelStartDate") as string);
                                dataRecord.Columns.Add(this.FindResource("lblExcelStartTime") as string);
                                dataRecord.Columns.Add(this.FindResource("lblExcelEndDate") as string);
                                dataRecord.Columns.Add(this.FindResource("lblExcelEndTime") as string);
                                DataRow record = dataRecord.NewRow();
                                record[0] = project1.StartTime.ToString("yyyy/MM/dd");
                                record[1] = project1.StartTime.ToString("HH:mm:ss");
                                record[2] = project1.EndTime.ToString("yyyy/MM/dd");
                                record[3] = project1.EndTime.ToString("HH:mm:ss");
                                dataRecord.Rows.Add(record);
                                DataTable dataTable = new DataTable();
                                dataTable.Columns.Add(this.FindResource("lblExcelDate") as string);
                                dataTable.Columns.Add(this.FindResource("lblExcelTime") as string);
                                // Each meter adds four columns named after its first sample, so
                                // meter M1 gives "M1 A", "M1 B", "M1 C" and "M1 N". A meter
                                // without samples is named by its position instead.
                                foreach (List<HoleRow> rows in transientData1)
                                {
                                    if (rows.Count > 0)
                                    {
                                        dataTable.Columns.Add(rows[0].Name + " A");
                                        dataTable.Columns.Add(rows[0].Name + " B");
                                        dataTable.Columns.Add(rows[0].Name + " C");
                                        dataTable.Columns.Add(rows[0].Name + " N");
                                    }
                                    else
                                    {
                                        // IndexOf compares list references, which gives this empty
                                        // list's position in the session.
                                        int groupNo = transientData1.IndexOf(rows);
                                        dataTable.Columns.Add(groupNo + " A");
                                        dataTable.Columns.Add(groupNo + " B");
                                        dataTable.Columns.Add(groupNo + " C");
                                        dataTable.Columns.Add(groupNo + " N");
                                    }
                                }
                                for (int i = 0; i < recordCount; i++)
                                {
                                    DataRow dr = dataTable.NewRow();

                                    // This export keeps time to whole seconds, unlike the CSV
                                    // export, which keeps milliseconds.
                                    dr[0] = transientData1[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                    dr[1] = transientData1[0][i].TimeStamp.ToString("HH:mm:ss");
                                    for (int j = 0; j < meterCount; j++)
                                    {
                                        if (i >= transientData1[j].Count) continue;
                                        // Meter j takes columns 2 + 4j to 5 + 4j after the two
                                        // date and time columns. For example, meter 1 fills
                                        // columns 6 to 9.
                                        dr[j * 4 + 0 + 2] = transientData1[j][i].Value1;
                                        dr[j * 4 + 1 + 2] = transientData1[j][i].Value2;
                                        dr[j * 4 + 2 + 2] = transientData1[j][i].Value3;
                                        dr[j * 4 + 3 + 2] = transientData1[j][i].Value4;
                                    }
                                    dataTable.Rows.Add(dr);
                                }
                                // Both tables are written to the chosen xlsx path.
                                NPOIHelper.ExportCustomExcel(dataRecord, dataTable, path1);

                                MsgOpenFile msgOpenFile = new MsgOpenFile("Save succeed!");
                                msgOpenFile.Owner = ownerWindow;
                                msgOpenFile.ShowDialog();
                            }
                            break;
                        default:
                            string text3 = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgN3 = new MsgOpenFile(text3);
                            msgN3.Owner = ownerWindow;
                            msgN3.ShowDialog();
                            break;
                    }
                    break;
                // Marks every listed project as selected. This button never clears the flags.
                case "btnLogSelect":
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                // Deletes each selected project from the database and then reloads the list.
                // projects itself does not change during the loop, so the deferred query returns
                // the same entries on each pass.
                case "btnDelete":
                    var information3 = projects.Where(o => o.IsSelected);
                    for (int i = 0; i < information3.Count(); i++)
                    {
                        var p = information3.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(TableType.Transient, p);
                    }
                    LoadTransientProject();
                    break;
                // Goes back to the project list tab.
                case "btnReturn":
                    tabView.IsSelected = true;
                    break;
            }
        }
        /// <summary>
        /// Resets the panes, hides X scale labels on every pane except pane 4, and then plots the
        /// meter at the given index of recordData.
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
        /// Shared mouse-move handler for all four panes. It repaints every pane and then calls
        /// DrawLine with the same sender and event arguments.
        /// </summary>
        private void zedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            LogZedControl1.CreateGraphics().Dispose();
            LogZedControl2.CreateGraphics().Dispose();
            LogZedControl3.CreateGraphics().Dispose();
            LogZedControl4.CreateGraphics().Dispose();
            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
            DrawLine(sender, e);
        }

        /// <summary>
        /// The checked state hides the meter grid. Collapsed also frees its layout space.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Collapsed;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs the base update first, then recolours the curves and the pane colours. It needs the
        /// curves to exist already, which the constructor ensures.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }
        /// <summary>
        /// Reads the theme colours for the four channels and the pen, converts them to
        /// System.Drawing colours and applies them to the current curves.
        /// </summary>
        public void UpdataColor()
        {
            var colorl1 = FindResource("ColorL1") as SolidColorBrush;
            var colorl2 = FindResource("ColorL2") as SolidColorBrush;
            var colorl3 = FindResource("ColorL3") as SolidColorBrush;
            var colorl4 = FindResource("ColorL4") as SolidColorBrush;
            var color1 = System.Drawing.Color.FromArgb(colorl1.Color.A, colorl1.Color.R, colorl1.Color.G, colorl1.Color.B);
            var color2 = System.Drawing.Color.FromArgb(colorl2.Color.A, colorl2.Color.R, colorl2.Color.G, colorl2.Color.B);
            var color3 = System.Drawing.Color.FromArgb(colorl3.Color.A, colorl3.Color.R, colorl3.Color.G, colorl3.Color.B);
            var color4 = System.Drawing.Color.FromArgb(colorl4.Color.A, colorl4.Color.R, colorl4.Color.G, colorl4.Color.B);
            myCurve1.Color = color1;
            myCurve2.Color = color2;
            myCurve3.Color = color3;
            myCurve4.Color = color4;

            var penColor = FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(penColor.Color.A, penColor.Color.R, penColor.Color.G, penColor.Color.B);
        }

        /// <summary>
        /// Applies the common colour scheme to every pane.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(LogZedControl1);
            Common.InitZedGraphColorInrush(LogZedControl2);
            Common.InitZedGraphColorInrush(LogZedControl3);
            Common.InitZedGraphColorInrush(LogZedControl4);
        }

        /// <summary>
        /// Any mouse movement over the page closes the shared tooltip.
        /// </summary>
        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }



        /// <summary>
        /// An index of −1 appears when the selection is cleared and is ignored. Any other index
        /// addresses storageData directly, because one row was added for each non-empty meter list.
        /// </summary>
        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listView1.SelectedIndex != -1)
            {
                LoadRecordData(storageData, listView1.SelectedIndex);
            }
        }
    }
}
