/*
 * Lists the projects stored in the Dips table, opens one to show its recordings with the last
 * sample of each, plots a chosen recording's four value series on four ZedGraph panes against
 * time, and exports a project to CSV or an Excel workbook. The shared state is storageData, which
 * holds the open recordings; holeRows rows and listView1 indices line up with it. The four pData
 * lists are what the curves draw. Opening a project sets the list selection, and the selection
 * handler calls LoadRecordData, which resets the panes before drawing. Tabs are switched only from
 * code.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ZedGraph;
using Forms = System.Windows.Forms;

namespace Pack
{
    /// <summary>
    /// Page_StorageDips_4V.xaml 的互動邏輯
    /// </summary>
    public partial class Page_StorageDips_4V : BasePage
    {
        #region 初始化變數
        /// <summary>
        /// One row per opened recording, bound to listView1. A row's position matches its
        /// recording's index in storageData, and the selection handler relies on that.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Projects from the database, bound to listProject. The button handler acts on those whose
        /// IsSelected is set, and LoadDipsProject refills this collection.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        /// <summary>
        /// Window passed to the constructor. It supplies dbManager for every query and delete, and
        /// it owns each message dialog shown here.
        /// </summary>
        private WinStorage ownerWindow = null;
        /// <summary>
        /// One curve per pane, recreated by ALLZedControlClear. UpdataColor writes their colors, so
        /// they must exist before UpdateUI runs.
        /// </summary>
        private LineItem myCurve1, myCurve2, myCurve3, myCurve4;
        /// <summary>
        /// Point lists the curves draw. DrawZedGraph fills these in place, while DrawLogZedGraph
        /// replaces them with new lists and rebinds the first curve of each pane.
        /// </summary>
        private PointPairList pData1 = new PointPairList();
        private PointPairList pData2 = new PointPairList();
        private PointPairList pData3 = new PointPairList();
        private PointPairList pData4 = new PointPairList();
        /// <summary>
        /// System.Drawing copy of the DarkPenColor theme brush, refreshed by UpdataColor.
        /// </summary>
        public System.Drawing.Color PenColor;

        private DateTime preSampleTimer = DateTime.Now;
        private DateTime StartTime = DateTime.Now;
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// Cap on the rolling buffer in AddStorageData, and the width in seconds of the live time
        /// window in DrawZedGraph.
        /// </summary>
        private int storageCount = 60;
        /// <summary>
        /// Shared tooltip, closed on every mouse move over the page by BasePage_MouseMove.
        /// </summary>
        public ToolTip tootip = new ToolTip();
        /// <summary>
        /// UpdateUI is called last because UpdataColor writes to the curves created here.
        /// </summary>
        public Page_StorageDips_4V(WinStorage mainWindow)
        {
            InitializeComponent();

            // Zero-height tab items hide the tab headers, so the page moves between the list and
            // the trend only by setting IsSelected in code.
            tabTrend.Height = 0;
            tabView.Height = 0;

            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            ownerWindow = mainWindow;

            // Each pane gets the shared base setup first; the font, margin and curve settings
            // after it are applied on top of that setup.
            Common.InitZedGraphInrush(LogZedControl1);
            Common.InitZedGraphInrush(LogZedControl2);
            Common.InitZedGraphInrush(LogZedControl3);
            Common.InitZedGraphInrush(LogZedControl4);

            // Only the first pane's X axis is made visible here; LoadRecordData later sets X axis
            // visibility for all four.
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

            // Each curve is bound to its pData list, so later changes to that list appear after
            // AxisChange and Refresh without adding the curve again. The red set here is replaced
            // by theme colors in UpdateUI.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.Circle);

            // All four panes share one handler, which receives the raising pane as sender.
            LogZedControl1.MouseMove += new Forms.MouseEventHandler(this.zedControl1_MouseMove);
            LogZedControl2.MouseMove += new Forms.MouseEventHandler(this.zedControl1_MouseMove);
            LogZedControl3.MouseMove += new Forms.MouseEventHandler(this.zedControl1_MouseMove);
            LogZedControl4.MouseMove += new Forms.MouseEventHandler(this.zedControl1_MouseMove);

            // ZedGraph's built-in right-click menu is turned off on every pane.
            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;

            // A failing project query shows its message instead of aborting construction, leaving
            // the project list empty because LoadDipsProject clears it first.
            try
            {
                LoadDipsProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            UpdateUI();
        }
        #endregion
        #region 歷史資料區
        /// <summary>
        /// Recordings being shown: a rolling buffer fed by AddStorageData or, after a project is
        /// opened, every non-empty recording of that project, which replaces the buffer.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Appends one recording, dropping the oldest first once storageCount entries are held.
        /// With 60 held, adding one removes index 0 and the count stays 60. If opening a project
        /// left more than 60, each call swaps one for one and the size does not shrink.
        /// </summary>
        public void AddStorageData(List<HoleRow> hole)
        {
            if(storageData.Count < storageCount)
            {
                storageData.Add(hole);
            }
            else
            {
                storageData.RemoveAt(0);
                storageData.Add(hole);
            }
        }
        #endregion
        /// <summary>
        /// Plots every sample of every buffered recording on the shared point lists, fits each Y
        /// axis to its own series, and gives all four panes the same time range. Each value string
        /// goes through double.Parse under the current culture, and a non-numeric string throws
        /// FormatException.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            XDate aXDate, bXDate;
            // Recordings are concatenated in buffer order, so each pane shows one continuous
            // series across all of them.
            foreach (List<HoleRow> holes in storageData)
            {
                int i = 0;
                while (i < holes.Count)
                {
                    HoleRow tempHole = holes[i];

                    // One timestamp is shared by the four points of a sample, so the panes stay
                    // aligned in time.
                    XDate xd = new XDate(tempHole.TimeStamp);
                    pData1.Add(new PointPair(xd, double.Parse(tempHole.Value1)));
                    pData2.Add(new PointPair(xd, double.Parse(tempHole.Value2)));
                    pData3.Add(new PointPair(xd, double.Parse(tempHole.Value3)));
                    pData4.Add(new PointPair(xd, double.Parse(tempHole.Value4)));

                    i++;
                }
            }
            // An empty series leaves the pane's previous Y range in place.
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

            // Default window when nothing is buffered: from now to storageCount + 1 = 61 seconds
            // later.
            aXDate = new XDate(DateTime.Now);
            bXDate = new XDate(DateTime.Now);
            bXDate.AddSeconds(storageCount + 1);

            if (storageData.Count != 0)
            {
                // While the buffer is filling, the window is pinned to the first sample. With the
                // first sample at time t, the axis runs from t − 1 s to t + 60 s, so new points
                // move right without the axis rescaling. Every buffered recording must hold a
                // sample, because pData1[0] is read.
                if (storageData.Count < storageCount)
                {
                    aXDate = new XDate(pData1[0].X);
                    bXDate = new XDate(pData1[0].X);
                    bXDate.AddSeconds(storageCount);
                    aXDate.AddSeconds(-1);
                }
                else
                {
                    // Once the buffer is full, the axis spans the first to the last sample, so it
                    // scrolls as AddStorageData drops the oldest recording.
                    aXDate = new XDate(pData1[0].X);
                    bXDate = new XDate(pData1[pData1.Count - 1].X);
                }
            }

            // Every pane gets the same limits, so the four time axes match.
            LogZedControl1.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl1.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl2.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl2.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl3.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl3.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl4.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl4.GraphPane.XAxis.Scale.Max = bXDate;

            // AxisChange recomputes the scales from the new limits before Refresh repaints.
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
        /// Plots only recording index of recordData, one value column per pane, with each Y axis
        /// fitted to its series and the time axis spanning that recording's first to last sample.
        /// The recording must hold at least one sample because pData1[0] is read; btnLogOpen leaves
        /// empty recordings out of storageData.
        /// </summary>
        public void DrawLogZedGraph(List<List<HoleRow>> recordData, int index)
        {
            // New lists are created rather than cleared, so any curve built earlier keeps its old
            // list until the Points reassignment further down.
            pData1 = new PointPairList();
            pData2 = new PointPairList();
            pData3 = new PointPairList();
            pData4 = new PointPairList();

            XDate aXDate, bXDate;
            for (int i = 0; i < recordData[index].Count; i++)
            {
                HoleRow tempHole = recordData[index][i];

                XDate xd = new XDate(tempHole.TimeStamp);
                pData1.Add(new PointPair(xd, double.Parse(tempHole.Value1)));
                pData2.Add(new PointPair(xd, double.Parse(tempHole.Value2)));
                pData3.Add(new PointPair(xd, double.Parse(tempHole.Value3)));
                pData4.Add(new PointPair(xd, double.Parse(tempHole.Value4)));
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

            // This default is overwritten whenever recordData has entries, which is the only case
            // in which the loop above can run.
            aXDate = new XDate(DateTime.Now);
            bXDate = new XDate(DateTime.Now);
            bXDate.AddSeconds(storageCount + 1);

            if (recordData.Count != 0)
            {
                aXDate = new XDate(pData1[0].X);
                bXDate = new XDate(pData1[pData1.Count - 1].X);
            }

            LogZedControl1.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl1.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl2.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl2.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl3.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl3.GraphPane.XAxis.Scale.Max = bXDate;

            LogZedControl4.GraphPane.XAxis.Scale.Min = aXDate;
            LogZedControl4.GraphPane.XAxis.Scale.Max = bXDate;
            // Rebinds the first curve of each pane to the lists just built.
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

        #region 資料夾資料區
        /// <summary>
        /// Replaces the contents of projects with the projects stored in the Dips table. Clearing
        /// first means repeated calls, such as after a delete, do not duplicate rows.
        /// </summary>
        private void LoadDipsProject()
        {
            projects.Clear();

            List<StorageProjectClass> sqlProjects = ownerWindow.dbManager.QueryProject(TableType.Dips);

            foreach (StorageProjectClass project in sqlProjects)
            {
                projects.Add(project);
            }
        }
        /// <summary>
        /// Rebuilds listView1's columns for a layout number and sets which pane shows X-axis
        /// labels. Layout 1 gives a name column and a blank column, with labels on pane 3. Layout 4
        /// gives the name plus L1, L2, L3 and N bound to Value1 through Value4, with labels on pane
        /// 4. Layout 0 or any other number leaves no columns, and every case ends by redrawing the
        /// panes.
        /// </summary>
        private void UpdataListView(int number)
        {
            // Any SelectionChanged raised by resetting the selection carries index -1, which
            // listView1_SelectionChanged ignores, so no recording is reloaded.
            listView1.SelectedIndex = -1;
            GridView gv1 = listView1.View as GridView;
            gv1.Columns.Clear();
            switch (number)
            {
                case 0:
                    break;
                case 1:
                    GridViewColumn gc1_1 = new GridViewColumn();
                    gc1_1.Header = "";
                    gc1_1.Width = 100;
                    gc1_1.DisplayMemberBinding = new System.Windows.Data.Binding("Name");
                    GridViewColumn gc1_2 = new GridViewColumn();

                    gv1.Columns.Add(gc1_1);
                    gv1.Columns.Add(gc1_2);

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
                    GridViewColumn gc4_1 = new GridViewColumn();
                    gc4_1.Header = "";
                    gc4_1.Width = 100;
                    gc4_1.DisplayMemberBinding = new System.Windows.Data.Binding("Name");
                    GridViewColumn gc4_2 = new GridViewColumn();
                    gc4_2.Header = "L1";
                    gc4_2.Width = 100;
                    gc4_2.DisplayMemberBinding = new System.Windows.Data.Binding("Value1");
                    // Header styles come from page resources. The as-cast gives null if the
                    // resource is not a Style, and then the default header look is used.
                    gc4_2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    GridViewColumn gc4_3 = new GridViewColumn();
                    gc4_3.Header = "L2";
                    gc4_3.Width = 100;
                    gc4_3.DisplayMemberBinding = new System.Windows.Data.Binding("Value2");
                    gc4_3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    GridViewColumn gc4_4 = new GridViewColumn();
                    gc4_4.Header = "L3";
                    gc4_4.Width = 100;
                    gc4_4.DisplayMemberBinding = new System.Windows.Data.Binding("Value3");
                    gc4_4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    GridViewColumn gc4_5 = new GridViewColumn();
                    gc4_5.Header = "N";
                    gc4_5.Width = 100;
                    gc4_5.DisplayMemberBinding = new System.Windows.Data.Binding("Value4");
                    gc4_5.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;

                    gv1.Columns.Add(gc4_1);
                    gv1.Columns.Add(gc4_2);
                    gv1.Columns.Add(gc4_3);
                    gv1.Columns.Add(gc4_4);
                    gv1.Columns.Add(gc4_5);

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

        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Resets the four panes to their base setup and adds a fresh curve per pane. Each curve is
        /// colored from the ColorL1 to ColorL4 theme brushes, has matching circle symbols, and is
        /// bound to the current pData lists after they are cleared. Each resource must be a
        /// SolidColorBrush, or the as-cast gives null and reading its Color throws.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            SolidColorBrush templ1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush templ2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush templ3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush templn = this.FindResource("ColorL4") as SolidColorBrush;

            // WPF colors are copied channel by channel into System.Drawing colors, which ZedGraph
            // draws with.
            System.Drawing.Color color1 = System.Drawing.Color.FromArgb((int)templ1.Color.A, (int)templ1.Color.R, (int)templ1.Color.G, (int)templ1.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb((int)templ2.Color.A, (int)templ2.Color.R, (int)templ2.Color.G, (int)templ2.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb((int)templ3.Color.A, (int)templ3.Color.R, (int)templ3.Color.G, (int)templ3.Color.B);
            System.Drawing.Color colorn = System.Drawing.Color.FromArgb((int)templn.Color.A, (int)templn.Color.R, (int)templn.Color.G, (int)templn.Color.B);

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

            // Curves are added after the base setup, and each symbol takes the same color as its
            // line.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, color1);
            myCurve1.Symbol = new Symbol(SymbolType.Circle, color1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, color2);
            myCurve2.Symbol = new Symbol(SymbolType.Circle, color2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, color3);
            myCurve3.Symbol = new Symbol(SymbolType.Circle, color3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, colorn);
            myCurve4.Symbol = new Symbol(SymbolType.Circle, colorn);
            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }
        #endregion
        /// <summary>
        /// One Click handler for every button on the page, dispatched on the sender's Name. A name
        /// not listed here does nothing.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            switch (fe.Name)
            {
                case "btnLogOpen":
                    // The query is deferred: Count() and ElementAt each walk projects again and
                    // read IsSelected at that moment.
                    var tempProjectsOpen = from c in projects where c.IsSelected select c;
                    // Open needs exactly one selected project. None shows MsgNoneFile, and two or
                    // more show MsgOpenFile.
                    switch (tempProjectsOpen.Count())
                    {
                        case 0:
                            string tempString = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile obj = new MsgOpenFile(tempString);
                            obj.Owner = ownerWindow;
                            obj.ShowDialog();
                            break;

                        case 1:
                            holeRows.Clear();
                            // ElementAt(0) re-runs the query and takes the single selected
                            // project.
                            StorageProjectClass projectOpen = tempProjectsOpen.ElementAt(0);
                            // storageData is replaced, so whatever AddStorageData had buffered is
                            // discarded.
                            storageData = ownerWindow.dbManager.QueryRecordData(TableType.Dips, projectOpen).Where(r => r.Count != 0).ToList();

                            // Empty recordings are left out, so a listView1 index is also a
                            // storageData index. Each row copies only the name and values of the
                            // last sample, not its timestamp.
                            foreach (List<HoleRow> holes in storageData)
                            {
                                if (holes.Count != 0)
                                {
                                    HoleRow hole = holes.Last();
                                    holeRows.Add(new HoleRow() { 
                                        Name = hole.Name, NickName = hole.NickName, Value1 = hole.Value1, Value2 = hole.Value2, Value3 = hole.Value3, Value4 = hole.Value4
                                    });
                                }
                            }

                            // Selecting row 0 raises SelectionChanged, which draws the first
                            // recording through LoadRecordData; the trend tab is then brought
                            // forward.
                            listView1.SelectedIndex = 0;
                            tabTrend.IsSelected = true;

                            break;

                        default:
                            string tempString1 = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile obj1 = new MsgOpenFile(tempString1);
                            obj1.Owner = ownerWindow;
                            obj1.ShowDialog();
                            break;
                    }
                    break;

                case "btnSave":
                    var tempProjectSave = from c in projects where c.IsSelected select c;
                    switch (tempProjectSave.Count())
                    {
                        case 0:
                            string tempString = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile obj = new MsgOpenFile(tempString);
                            obj.Owner = ownerWindow;
                            obj.ShowDialog();
                            break;

                        case 1:
                            // Cancelling the dialog writes nothing.
                            var saveFileDialog = new SaveFileDialog();
                            saveFileDialog.Filter = "*.csv|*.csv";
                            bool? result = saveFileDialog.ShowDialog();
                            if (result == true)
                            {
                                string name = saveFileDialog.FileName;
                                StorageProjectClass projectSave = tempProjectSave.ElementAt(0);
                                // All recordings are read here, empty ones included, though those
                                // add no rows.
                                List<List<HoleRow>> sqlProjects = ownerWindow.dbManager.QueryRecordData(TableType.Dips, projectSave);

                                var modelHandler = new ModelHandler<CsvData>();
                                var resData = new List<CsvData>();

                                // Writes one CSV row per sample, recording after recording, with
                                // the timestamp split into a date and a time with milliseconds.
                                foreach (List<HoleRow> holes in sqlProjects)
                                {
                                    foreach (HoleRow hole in holes)
                                    {
                                        var data = new CsvData();
                                        data.Name = hole.Name;
                                        data.A = hole.Value1;
                                        data.B = hole.Value2;
                                        data.C = hole.Value3;
                                        data.D = hole.Value4;
                                        data.Data = hole.TimeStamp.ToString("yyyy-MM-dd");
                                        data.Time = hole.TimeStamp.ToString("HH:mm:ss.fff");
                                        
                                        resData.Add(data);
                                    }
                                }

                                var dt = modelHandler.FillDataTable(resData);
                                CsvHelper.dt2csv(dt, name);

                                MsgOpenFile objSaved = new MsgOpenFile("Save succeed!");
                                objSaved.Owner = ownerWindow;
                                objSaved.ShowDialog();
                            }
                            break;

                        default:
                            string tempString1 = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile obj1 = new MsgOpenFile(tempString1);
                            obj1.Owner = ownerWindow;
                            obj1.ShowDialog();
                            break;
                    }
                    break;

                case "btnSaveExcel":
                    var tempProjectSaveExcel = from c in projects where c.IsSelected select c;
                    switch (tempProjectSaveExcel.Count())
                    {
                        case 0:
                            string tempString = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile obj = new MsgOpenFile(tempString);
                            obj.Owner = ownerWindow;
                            obj.ShowDialog();
                            break;

                        case 1:
                            var saveFileDialog = new SaveFileDialog();
                            saveFileDialog.Filter = "*.xlsx|*.xlsx";
                            bool? result = saveFileDialog.ShowDialog();
                            if (result == true)
                            {
                                string name = saveFileDialog.FileName;
                                StorageProjectClass projectSaveExcel = tempProjectSaveExcel.ElementAt(0);
                                List<List<HoleRow>> sqlProjects = ownerWindow.dbManager.QueryRecordData(TableType.Dips, projectSaveExcel);

                                var modelHandler = new ModelHandler<CsvData>();
                                var resData = new List<CsvData>();

                                // count is the number of recordings, so the data sheet has 2 + 4 ×
                                // count columns.
                                int count = sqlProjects.Count();//header count

                                // Rows follow the first recording, so the query must return at
                                // least one recording or this index throws.
                                int count1 = sqlProjects[0].Count();//row count

                                // A one-row summary table holds the project's start and end, each
                                // split into date and time, and is passed to the exporter next to
                                // the data table.
                                DataTable projectExcel = new DataTable();

                                projectExcel.Columns.Add(this.FindResource("lblExcelStartDate") as string);
                                projectExcel.Columns.Add(this.FindResource("lblExcelStartTime") as string);
                                projectExcel.Columns.Add(this.FindResource("lblExcelEndDate") as string);
                                projectExcel.Columns.Add(this.FindResource("lblExcelEndTime") as string);

                                DataRow dr1 = projectExcel.NewRow();
                                dr1[0] = projectSaveExcel.StartTime.ToString("yyyy/MM/dd");
                                dr1[1] = projectSaveExcel.StartTime.ToString("HH:mm:ss");
                                dr1[2] = projectSaveExcel.EndTime.ToString("yyyy/MM/dd");
                                dr1[3] = projectSaveExcel.EndTime.ToString("HH:mm:ss");
                                projectExcel.Rows.Add(dr1);

                                DataTable dt = new DataTable();


                                // The data table starts with a date column and a time column; the
                                // value columns for recording j begin at index 2 + 4 × j.
                                dt.Columns.Add(this.FindResource("lblExcelDate") as string);
                                dt.Columns.Add(this.FindResource("lblExcelTime") as string);

                                // Column names in a DataTable must be unique. Two recordings with
                                // the same Name make Columns.Add throw. An empty recording's
                                // columns carry its index, such as "2 A".
                                foreach (List<HoleRow> holes in sqlProjects)
                                {
                                    if(holes.Count > 0)
                                    {
                                        // The column prefix is the Name of the recording's first
                                        // sample.
                                        dt.Columns.Add(holes[0].Name + " A");
                                        dt.Columns.Add(holes[0].Name + " B");
                                        dt.Columns.Add(holes[0].Name + " C");
                                        dt.Columns.Add(holes[0].Name + " N");
                                    }
                                    else
                                    {
                                        int groupNo = sqlProjects.IndexOf(holes);
                                        dt.Columns.Add(groupNo + " A");
                                        dt.Columns.Add(groupNo + " B");
                                        dt.Columns.Add(groupNo + " C");
                                        dt.Columns.Add(groupNo + " N");
                                    }
                                }

                                // The row count and every timestamp come from the first recording,
                                // so the recordings are read as if sample i were taken at the same
                                // moment in each. A recording with fewer than count1 samples
                                // leaves its later cells empty.
                                for(int i = 0; i < count1; i++)
                                {
                                    
                                    DataRow dr2 = dt.NewRow();
                                    // Times in the workbook drop the milliseconds that the CSV
                                    // export keeps.
                                    dr2[0] = sqlProjects[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                    dr2[1] = sqlProjects[0][i].TimeStamp.ToString("HH:mm:ss");
                                    for (int j = 0; j < count; j++)
                                    {
                                        if (i >= sqlProjects[j].Count) continue;
                                        // Recording j's four values land in columns 2 + 4j to 5 +
                                        // 4j; for j = 1 that is columns 6 to 9, after the date,
                                        // time and recording 0's four.
                                        dr2[0 + j * 4 + 2] = sqlProjects[j][i].Value1;
                                        dr2[1 + j * 4 + 2] = sqlProjects[j][i].Value2;
                                        dr2[2 + j * 4 + 2] = sqlProjects[j][i].Value3;
                                        dr2[3 + j * 4 + 2] = sqlProjects[j][i].Value4;

                                    }
                                    dt.Rows.Add(dr2);
                                }

                                // Both tables go to NPOIHelper.ExportCustomExcel with the chosen
                                // path.
                                NPOIHelper.ExportCustomExcel(projectExcel, dt, name);
                                MsgOpenFile objSaved = new MsgOpenFile("Save succeed!");
                                objSaved.Owner = ownerWindow;
                                objSaved.ShowDialog();
                            }
                            break;

                        default:
                            string tempString1 = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile obj1 = new MsgOpenFile(tempString1);
                            obj1.Owner = ownerWindow;
                            obj1.ShowDialog();
                            break;
                    }
                    break;

                // Marks every project in the list as selected.
                case "btnLogSelect":
                    for(int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;

                case "btnDelete":
                    var tempProjectsDelete = from c in projects where c.IsSelected select c;
                    // Count() re-runs the query on each pass. projects itself is only reloaded
                    // after the loop, so the indices refer to the same collection throughout.
                    for (int i = 0; i < tempProjectsDelete.Count(); i++)
                    {
                        StorageProjectClass projectDelete = tempProjectsDelete.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(TableType.Dips, projectDelete);
                        
                    }
                    // Reloads so the deleted projects drop out of listProject.
                    LoadDipsProject();
                    break;
                case "btnReturn":
                    // Returns to the project list tab.
                    tabView.IsSelected = true;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the panes, sets a shared layout in which only pane 4 shows X-axis labels, then
        /// plots recording index of recordData. The reset comes first because it rebuilds the
        /// curves whose point lists DrawLogZedGraph then replaces.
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
        /// Repaints all four panes, then calls DrawLine with the raising pane and the mouse event.
        /// Anything drawn on a previous move is therefore painted over first.
        /// </summary>
        private void zedControl1_MouseMove(object sender, Forms.MouseEventArgs e)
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

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // Collapses gridMeter while the toggle is checked; unchecking shows it again.
            gridMeter.Visibility = Visibility.Collapsed;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs the base page update, then pushes theme colors to the curves and the panes. It
        /// reads myCurve1 to myCurve4, so it may only run after the constructor has created them.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }
        /// <summary>
        /// Copies the ColorL1 to ColorL4 brushes onto the current four curves and DarkPenColor into
        /// PenColor. Curves made later by ALLZedControlClear take their colors there, not from this
        /// method.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush templ1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush templ2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush templ3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush templn = this.FindResource("ColorL4") as SolidColorBrush;

            System.Drawing.Color color1 = System.Drawing.Color.FromArgb((int)templ1.Color.A, (int)templ1.Color.R, (int)templ1.Color.G, (int)templ1.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb((int)templ2.Color.A, (int)templ2.Color.R, (int)templ2.Color.G, (int)templ2.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb((int)templ3.Color.A, (int)templ3.Color.R, (int)templ3.Color.G, (int)templ3.Color.B);
            System.Drawing.Color colorn = System.Drawing.Color.FromArgb((int)templn.Color.A, (int)templn.Color.R, (int)templn.Color.G, (int)templn.Color.B);


            myCurve1.Color = color1;
            myCurve2.Color = color2;
            myCurve3.Color = color3;
            myCurve4.Color = colorn;

            SolidColorBrush tempPen = this.FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb((int)tempPen.Color.A, (int)tempPen.Color.R, (int)tempPen.Color.G, (int)tempPen.Color.B);
        }

        /// <summary>
        /// Reapplies Common's shared pane colors to all four panes.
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
        /// Index -1 comes from a cleared list or a reset selection and draws nothing. Any other
        /// index is also a storageData index, because btnLogOpen builds both from the same
        /// non-empty recordings.
        /// </summary>
        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if(listView1.SelectedIndex != -1)
            {
                LoadRecordData(storageData, listView1.SelectedIndex);
            }
        }
    }
}
