/*
 * Browses recordings stored in the database, plots one chosen series of a recording as four time
 * charts, and exports a recording as CSV, Excel or a harmonic PDF report. The constructor sets up
 * four ZedGraph panes with one curve each, loads the project list and applies the theme colors.
 * Opening a project in btnLogOpen_Click fills storageData and adds one summary row per series to
 * listView1. Selecting a row runs LoadRecordData, which resets the charts and lets DrawLogZedGraph
 * plot that series. The PDF report reads the storageData and CurrentProject left by the last open
 * rather than querying the database again.
 */
using GBLibrary;
using PQ;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ZedGraph;

namespace Pack
{
    /// <summary>
    /// Page_StorageRecord_4V.xaml 的交互逻辑
    /// </summary>
    public partial class Page_StorageRecord_4V : BasePage
    {
        /// <summary>
        /// Holds one summary row per non-empty series of the opened recording and is bound to
        /// listView1. It is cleared and rebuilt on each open, and its row positions match the
        /// positions in storageData.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Holds the projects of the Record table and is bound to listProject. The open, export and
        /// delete actions act only on entries whose IsSelected is true.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        WinStorage ownerWindow = null;
        /// <summary>
        /// These curve handles are kept so UpdataColor can recolor the curves. ALLZedControlClear
        /// replaces them each time it adds fresh curves.
        /// </summary>
        LineItem myCurve1;
        LineItem myCurve2;
        LineItem myCurve3;
        LineItem myCurve4;
        /// <summary>
        /// These lists hold the points for charts 1 to 4, Value1 to Value4 of the shown series
        /// against its timestamps. DrawLogZedGraph swaps in new instances rather than clearing
        /// them, so a list's identity changes on every draw.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();
        DateTime preSampleTimer = DateTime.Now;
        DateTime StartTime = DateTime.Now;
        DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// This is the time-axis window in seconds. DrawZedGraph spans 60 s after the first point
        /// when there is little data, and both draw methods use 60 + 1 s for the range they fall
        /// back to when there are no points.
        /// </summary>
        private int storageCount = 60;
        public ToolTip tootip = new ToolTip();
        /// <summary>
        /// Holds the series of the opened recording, one inner list per recorded quantity, with
        /// rows in the order the database query returns them. It is set only when a project is
        /// opened, and the chart, list and PDF code all index into it.
        /// </summary>
        List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        public System.Drawing.Color PenColor;
        /// <summary>
        /// This is the project opened last. The PDF case reads its Type to choose between voltage
        /// and current handling.
        /// </summary>
        private StorageProjectClass CurrentProject = null;
        /// <summary>
        /// One writer is reused for every report. Its text fields are overwritten from the report
        /// dialog before each PDF is written.
        /// </summary>
        PDFWriter pdfWrite = new PDFWriter();
        /// <summary>
        /// The order of steps matters here: the curves must exist before UpdateUI runs at the end,
        /// because UpdataColor sets their colors directly through the myCurve fields.
        /// </summary>
        public Page_StorageRecord_4V(WinStorage mainWindow)
        {
            InitializeComponent();
            // A height of zero hides the tab headers. The page switches tabs in code through
            // IsSelected instead, in the open and btnReturn cases of btnLogOpen_Click.
            this.tabTrend.Height = 0;
            this.tabView.Height = 0;
            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            this.ownerWindow = mainWindow;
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
            // All four panes get the same fixed left and right margins, so their plot areas use
            // matching horizontal spacing.
            LogZedControl1.GraphPane.SpaceL = 50;
            LogZedControl2.GraphPane.SpaceL = 50;
            LogZedControl3.GraphPane.SpaceL = 50;
            LogZedControl4.GraphPane.SpaceL = 50;
            LogZedControl1.GraphPane.SpaceR = 50;
            LogZedControl2.GraphPane.SpaceR = 50;
            LogZedControl3.GraphPane.SpaceR = 50;
            LogZedControl4.GraphPane.SpaceR = 50;
            
            // The curves start red, and UpdateUI at the end of the constructor recolors them from
            // the theme. Each curve is bound to the pData list passed here.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.TriangleDown);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.TriangleDown);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.TriangleDown);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.TriangleDown);

            // One handler serves all four charts. The sender is passed on to DrawLine, so it knows
            // which chart raised the move.
            LogZedControl1.MouseMove += zedControl1_MouseMove;
            LogZedControl2.MouseMove += zedControl1_MouseMove;
            LogZedControl3.MouseMove += zedControl1_MouseMove;
            LogZedControl4.MouseMove += zedControl1_MouseMove;

            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;
            // If the project query fails, its message is shown instead of aborting construction.
            // The page then still opens, with an empty project list.
            try
            {
                LoadRecordProject();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            UpdateUI();
        }
        /// <summary>
        /// Redraws the charts from storageData into the shared pData lists and sets the axis
        /// ranges. It first empties all four point lists. The y limits are recalculated only for
        /// lists that are not empty, so an empty list leaves its pane with the previous y scale.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            foreach (var storagedatalist in storageData)
            {
                for (int index = 0; index < storagedatalist.Count; index++)
                {
                    HoleRow holeRow = storagedatalist[index];
                    XDate dt = new XDate(holeRow.TimeStamp);
                }
            }
            // The y limits come from the Common helpers applied to the points of the list.
            // Skipping empty lists avoids computing limits from no data.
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

            // The default window runs from now to now + 61 s (storageCount + 1) and is used when
            // storageData is empty. XDate is a value type, and AddSeconds changes this local copy
            // in place.
            XDate xDate1 = new XDate(DateTime.Now);
            XDate xDate2 = new XDate(DateTime.Now);

            xDate2.AddSeconds(storageCount + 1);

            if (storageData.Count != 0)
            {
                // This branch compares the number of series, not points, with storageCount. When
                // there are fewer than 60, the axis runs from 1 s before the first point to 60 s
                // after it; for example, a first point at 10:00:00 gives 09:59:59 to 10:01:00.
                // Otherwise the axis runs from the first to the last point of pData1.
                if (storageData.Count < storageCount)
                {
                    xDate1 = new XDate(pData1[0].X);
                    xDate2 = new XDate(pData1[0].X);
                    xDate2.AddSeconds(storageCount);
                    xDate1.AddSeconds(-1);
                }
                else
                {
                    xDate1 = new XDate(pData1[0].X);
                    xDate2 = new XDate(pData1[pData1.Count - 1].X);
                }
            }
            // All four panes share one x range, so their time axes match.
            LogZedControl1.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl1.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl2.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl2.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl3.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl3.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl4.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl4.GraphPane.XAxis.Scale.Max = xDate2;


            // AxisChange recalculates the scale layout after the limits change, and Refresh
            // repaints the control. Each pane needs both calls.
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
        /// Plots the series at index in recordData. Value1 goes to chart 1, Value2 to chart 2, and
        /// so on, each point placed at its row's timestamp. The index must be a valid position in
        /// recordData, otherwise the indexer throws before anything is drawn.
        /// </summary>
        public void DrawLogZedGraph(List<List<HoleRow>> recordData, int index)
        {
            // New lists are created instead of clearing the old ones, so curves still bound to the
            // old lists are not touched. Further down, the new lists are attached to each pane's
            // first curve.
            pData1 = new PointPairList();
            pData2 = new PointPairList();
            pData3 = new PointPairList();
            pData4 = new PointPairList();
            // The loop length comes from the selected series.
            for (int i = 0; i < recordData[index].Count; i++)
            {
                HoleRow holeRow = recordData[index][i];
                XDate dt = new XDate(holeRow.TimeStamp);
                // double.Parse uses the current culture and throws FormatException on a value that
                // is not a number. One bad cell therefore stops the whole draw for this series.
                pData1.Add(dt, double.Parse(holeRow.Value1));
                pData2.Add(dt, double.Parse(holeRow.Value2));
                pData3.Add(dt, double.Parse(holeRow.Value3));
                pData4.Add(dt, double.Parse(holeRow.Value4));
            }

            // Y limits are set only for non-empty lists. This only happens for an empty series,
            // since all four lists grow together.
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

            // This fallback spans now to now + 61 s (storageCount 60 + 1). Whenever there are
            // points it is replaced by the first and last timestamps, which assumes the rows are
            // in time order.
            XDate xDate1 = new XDate(DateTime.Now);
            XDate xDate2 = new XDate(DateTime.Now);

            xDate2.AddSeconds(storageCount + 1);

            if (pData1.Count != 0)
            {
                xDate1 = new XDate(pData1[0].X);
                xDate2 = new XDate(pData1[pData1.Count - 1].X);
            }
            LogZedControl1.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl1.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl2.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl2.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl3.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl3.GraphPane.XAxis.Scale.Max = xDate2;

            LogZedControl4.GraphPane.XAxis.Scale.Min = xDate1;
            LogZedControl4.GraphPane.XAxis.Scale.Max = xDate2;


            // This attaches the new lists to the first curve of each pane. Without it, the panes
            // would keep drawing the lists their curves were created with.
            LogZedControl1.GraphPane.CurveList[0].Points = pData1;
            LogZedControl2.GraphPane.CurveList[0].Points = pData2;
            LogZedControl3.GraphPane.CurveList[0].Points = pData3;
            LogZedControl4.GraphPane.CurveList[0].Points = pData4;

            // The axes are recalculated and each pane is repainted after the ranges and points are
            // replaced.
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
        /// Rebuilds projects from the Record table. Clearing first means repeated calls, for
        /// example after a delete, add no duplicates. Each Add notifies listProject.
        /// </summary>
        void LoadRecordProject()
        {
            projects.Clear();
            List<StorageProjectClass> projectNames = ownerWindow.dbManager.QueryProject(TableType.Record);
            foreach (var projectname in projectNames)
            {
                projects.Add(projectname);
            }
        }
        /// <summary>
        /// Rebuilds the listView1 columns for a layout code. Code 4 gives a name column plus L1,
        /// L2, L3 and N columns bound to Value1 to Value4, and shows time labels only on chart 4.
        /// Code 1 gives a name column and one extra column, and shows time labels only on chart 3.
        /// Any other code leaves the grid without columns.
        /// </summary>
        void UpdataListView(int number)
        {
            this.listView1.SelectedIndex = -1;
            GridView gv = this.listView1.View as GridView;
            gv.Columns.Clear();
            switch (number)
            {
                
                case 1://一表2表
                    GridViewColumn nameColumn = new GridViewColumn();
                    nameColumn.Header = "";
                    nameColumn.Width = 100;
                    nameColumn.DisplayMemberBinding = new Binding("Name");
                    GridViewColumn valueColumn = new GridViewColumn();
                    gv.Columns.Add(nameColumn);
                    gv.Columns.Add(valueColumn);

                    this.LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl4.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                    this.LogZedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    break;
                case 4://三相四表
                    GridViewColumn AllnameColumn = new GridViewColumn();
                    AllnameColumn.Header = "";
                    AllnameColumn.Width = 100;
                    AllnameColumn.DisplayMemberBinding = new Binding("Name");
                    GridViewColumn ValueColumn1 = new GridViewColumn();
                    ValueColumn1.Header = "L1";
                    ValueColumn1.Width = 100;
                    ValueColumn1.DisplayMemberBinding = new Binding("Value1");
                    // FindResource throws if the style key cannot be found. The `as` cast gives
                    // null for a resource of another type, which leaves the default header look.
                    ValueColumn1.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    GridViewColumn ValueColumn2 = new GridViewColumn();
                    ValueColumn2.Header = "L2";
                    ValueColumn2.Width = 100;
                    ValueColumn2.DisplayMemberBinding = new Binding("Value2");
                    ValueColumn2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    GridViewColumn ValueColumn3 = new GridViewColumn();
                    ValueColumn3.Header = "L3";
                    ValueColumn3.Width = 100;
                    ValueColumn3.DisplayMemberBinding = new Binding("Value3");
                    ValueColumn3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    GridViewColumn ValueColumn4 = new GridViewColumn();
                    ValueColumn4.Header = "N";
                    ValueColumn4.Width = 100;
                    ValueColumn4.DisplayMemberBinding = new Binding("Value4");
                    ValueColumn4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                    gv.Columns.Add(AllnameColumn);
                    gv.Columns.Add(ValueColumn1);
                    gv.Columns.Add(ValueColumn2);
                    gv.Columns.Add(ValueColumn3);
                    gv.Columns.Add(ValueColumn4);

                    this.LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl4.GraphPane.XAxis.IsVisible = true;
                    this.LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    this.LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                    this.LogZedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    this.LogZedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    break;
            }

            // After any layout change, all four panes are recalculated and repainted, including
            // when no case matched.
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
        /// Resets all four panes and adds a new curve to each, in the theme color of its phase with
        /// a matching triangle symbol. The point lists are emptied first. The new curves are bound
        /// to these emptied lists until DrawLogZedGraph attaches fresh ones.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            // The theme brushes are WPF colors, but ZedGraph draws with System.Drawing colors, so
            // each brush is copied channel by channel (A, R, G, B). These resources must be
            // SolidColorBrush: any other type becomes null here, and the conversion lines then
            // throw.
            SolidColorBrush L1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush L2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush L3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush L4 = this.FindResource("ColorL4") as SolidColorBrush;
            System.Drawing.Color L1Color = System.Drawing.Color.FromArgb(L1.Color.A, L1.Color.R, L1.Color.G, L1.Color.B);
            System.Drawing.Color L2Color = System.Drawing.Color.FromArgb(L2.Color.A, L2.Color.R, L2.Color.G, L2.Color.B);
            System.Drawing.Color L3Color = System.Drawing.Color.FromArgb(L3.Color.A, L3.Color.R, L3.Color.G, L3.Color.B);
            System.Drawing.Color L4Color = System.Drawing.Color.FromArgb(L4.Color.A, L4.Color.R, L4.Color.G, L4.Color.B);
            
            // The panes get the same initialization, fonts and margins as in the constructor, so a
            // reset pane matches a freshly built one.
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

            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, L1Color);
            myCurve1.Symbol = new Symbol(SymbolType.TriangleDown, L1Color);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, L2Color);
            myCurve2.Symbol = new Symbol(SymbolType.TriangleDown, L2Color);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, L3Color);
            myCurve3.Symbol = new Symbol(SymbolType.TriangleDown, L3Color);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, L4Color);
            myCurve4.Symbol = new Symbol(SymbolType.TriangleDown, L4Color);

            // Refresh alone is used here. The axis recalculation follows later in DrawLogZedGraph.
            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }
        /// <summary>
        /// A single click handler serves every page button and dispatches on the sender's Name; a
        /// name with no case does nothing. The open, CSV and Excel actions need exactly one
        /// selected project. With none selected, MsgNoneFile is shown; with more than one,
        /// MsgOpenFile is shown; both appear as dialogs owned by ownerWindow.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            switch (element.Name)
            {
                case "btnLogOpen":
                    // The query is deferred, so each Count() call below walks projects again.
                    var logproject = from o in projects where o.IsSelected == true select o;
                    if (logproject.Count() == 0)
                    {
                        string msg = (string)this.FindResource("MsgNoneFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    else if (logproject.Count() == 1)
                    {
                        holeRows.Clear();
                        StorageProjectClass project = logproject.ElementAt(0);
                        CurrentProject = project;
                        // The query always uses TableType.Record, whatever the project's Type is.
                        // Filtering out empty series here is what lets later code read the first
                        // row of every series.
                        storageData = ownerWindow.dbManager.QueryRecordData(TableType.Record, project).Where(r => r.Count != 0).ToList();
                        foreach (var storagedatalist in storageData)
                        {
                            // Each series adds its last row as a summary line. Empty series were
                            // left out above, so listView1 indices are also storageData indices.
                            if (storagedatalist.Count != 0)
                            {
                                HoleRow lastRow = storagedatalist.Last();
                                holeRows.Add(new HoleRow()
                                {
                                    Name = lastRow.Name,
                                    NickName = lastRow.NickName,
                                    Value1 = lastRow.Value1,
                                    Value2 = lastRow.Value2,
                                    Value3 = lastRow.Value3,
                                    Value4 = lastRow.Value4
                                });
                            }
                        }
                        // Setting index 0 raises listView1_SelectionChanged, which plots the first
                        // series. The trend tab is then brought to the front.
                        this.listView1.SelectedIndex = 0;
                        this.tabTrend.IsSelected = true;
                        // Only Record and Oscill projects get the PDF button, matching the two
                        // types the PDF case fills data for.
                        switch (project.Type)
                        {
                            case (int)TableType.Record:
                            case (int)TableType.Oscill:
                                btnPDF.Visibility = Visibility.Visible;
                                break;
                            default:
                                btnPDF.Visibility = Visibility.Hidden;
                                break;
                        }
                    }
                    else
                    {
                        string msg = (string)this.FindResource("MsgOpenFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    break;
                case "btnSave":
                    var savelogproject = from o in projects where o.IsSelected == true select o;
                    if (savelogproject.Count() == 0)
                    {
                        string msg = (string)this.FindResource("MsgNoneFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    else if (savelogproject.Count() == 1)
                    {
                        // ShowDialog returns bool?. The cast treats true as OK and false as
                        // cancel, and nothing is written on cancel.
                        Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                        saveFile.Filter = "*.csv|*.csv";
                        if ((bool)saveFile.ShowDialog())
                        {
                            string fullname = saveFile.FileName;
                            StorageProjectClass project = savelogproject.ElementAt(0);
                            // The CSV export queries the database again and keeps every series;
                            // empty series simply add no rows. Each row of each series becomes one
                            // CSV line, series after series. Date and time go in separate fields,
                            // the time keeps milliseconds, and the fourth value goes to column D.
                            List<List<HoleRow>> saveData = ownerWindow.dbManager.QueryRecordData(TableType.Record, project);
                            ModelHandler<CsvData> te = new ModelHandler<CsvData>();
                            List<CsvData> csvDatas = new List<CsvData>();
                            foreach (var datalist in saveData)
                            {
                                foreach (var data in datalist)
                                {
                                    CsvData csvdata = new CsvData();
                                    csvdata.Name = data.Name;
                                    csvdata.A = data.Value1;
                                    csvdata.B = data.Value2;
                                    csvdata.C = data.Value3;
                                    csvdata.D = data.Value4;
                                    csvdata.Data = data.TimeStamp.ToString("yyyy-MM-dd");
                                    csvdata.Time = data.TimeStamp.ToString("HH:mm:ss.fff");
                                    csvDatas.Add(csvdata);
                                }
                            }
                            // ModelHandler turns the CsvData list into a DataTable, which
                            // CsvHelper writes to the chosen path. The success dialog follows only
                            // if both steps return without throwing.
                            DataTable dt = te.FillDataTable(csvDatas);
                            CsvHelper.dt2csv(dt, fullname);
                            MsgOpenFile dlg = new MsgOpenFile("Save succeed!");
                            dlg.Owner = ownerWindow;
                            dlg.ShowDialog();
                        }
                    }
                    else
                    {
                        string msg = (string)this.FindResource("MsgOpenFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    break;
                case "btnSaveExcel":
                    var saveExcelproject = from o in projects where o.IsSelected == true select o;
                    if (saveExcelproject.Count() == 0)
                    {
                        string msg = (string)this.FindResource("MsgNoneFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    else if (saveExcelproject.Count() == 1)
                    {
                        Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                        saveFile.Filter = "*.xlsx|*.xlsx";
                        if ((bool)saveFile.ShowDialog())
                        {
                            string fullname = saveFile.FileName;
                            StorageProjectClass project = saveExcelproject.ElementAt(0);
                            // The Excel export builds two tables: sequenceTable, with one row of
                            // the project's start and end dates and times, and headerTable, laid
                            // out wide with one row per time step and four columns per series.
                            List<List<HoleRow>> saveData = ownerWindow.dbManager.QueryRecordData(TableType.Record, project);
                            ModelHandler<CsvData> te = new ModelHandler<CsvData>();
                            List<CsvData> csvDatas = new List<CsvData>();
                            int roundCount = saveData.Count();
                            // The row count and the row timestamps come from the first series, so
                            // saveData must contain at least one series. Series longer than series
                            // 0 are cut to its length.
                            int dataCount = saveData[0].Count();
                            DataTable sequenceTable = new DataTable();
                            // The column titles come from string resources, so they follow the
                            // current language resources.
                            sequenceTable.Columns.Add((string)this.FindResource("lblExcelStartDate"));     //表格开始时间
                            sequenceTable.Columns.Add((string)this.FindResource("lblExcelStartTime"));
                            sequenceTable.Columns.Add((string)this.FindResource("lblExcelEndDate"));
                            sequenceTable.Columns.Add((string)this.FindResource("lblExcelEndTime"));

                            DataRow sequenceRow = sequenceTable.NewRow();
                            sequenceRow[0] = project.StartTime.ToString("yyyy/MM/dd");//表格开始时间
                            sequenceRow[1] = project.StartTime.ToString("HH:mm:ss");
                            sequenceRow[2] = project.EndTime.ToString("yyyy/MM/dd");
                            sequenceRow[3] = project.EndTime.ToString("HH:mm:ss");

                            sequenceTable.Rows.Add(sequenceRow);
                            DataTable headerTable = new DataTable();
                            headerTable.Columns.Add((string)this.FindResource("lblExcelDate")); //添加日期和时间
                            headerTable.Columns.Add((string)this.FindResource("lblExcelTime"));

                            foreach (var datalist in saveData)
                            {
                                if (datalist.Count > 0)
                                {
                                    // Each series adds four columns named after its first row, for
                                    // example "Vfund A" to "Vfund N". An empty series is named by
                                    // its position instead, such as "2 A".
                                    headerTable.Columns.Add(datalist[0].Name + " A");
                                    headerTable.Columns.Add(datalist[0].Name + " B");
                                    headerTable.Columns.Add(datalist[0].Name + " C");
                                    headerTable.Columns.Add(datalist[0].Name + " N");
                                }
                                else
                                {
                                    // IndexOf finds the position of this list in saveData, and
                                    // that position becomes the column prefix.
                                    int groupNo = saveData.IndexOf(datalist);
                                    headerTable.Columns.Add(groupNo + " A");
                                    headerTable.Columns.Add(groupNo + " B");
                                    headerTable.Columns.Add(groupNo + " C");
                                    headerTable.Columns.Add(groupNo + " N");
                                }
                            }
                            // Each row is stamped with the date and time of series 0 at the same
                            // index. The values of the other series are assumed to line up by
                            // position, not by their own timestamps.
                            for (int index = 0; index < dataCount; index++)
                            {
                                DataRow headerRow = headerTable.NewRow();
                                headerRow[0] = saveData[0][index].TimeStamp.ToString("yyyy/MM/dd");//添加日期和时间
                                headerRow[1] = saveData[0][index].TimeStamp.ToString("HH:mm:ss");
                                // Series r fills columns r*4+2 to r*4+5, after the date and time
                                // columns; for example, series 1 writes A, B, C and N into columns
                                // 6, 7, 8 and 9. A series shorter than the current row leaves its
                                // four cells empty.
                                for (int roundindex = 0; roundindex < roundCount; roundindex++)
                                {
                                    if (index >= saveData[roundindex].Count) continue;
                                    headerRow[roundindex * 4 + 2] = saveData[roundindex][index].Value1;
                                    headerRow[roundindex * 4 + 1 + 2] = saveData[roundindex][index].Value2;
                                    headerRow[roundindex * 4 + 2 + 2] = saveData[roundindex][index].Value3;
                                    headerRow[roundindex * 4 + 3 + 2] = saveData[roundindex][index].Value4;
                                }
                                headerTable.Rows.Add(headerRow);
                            }

                            // NPOIHelper writes both tables into one workbook at the chosen path.
                            NPOIHelper.ExportCustomExcel(sequenceTable, headerTable, fullname);
                            MsgOpenFile dlg = new MsgOpenFile("Save succeed!");
                            dlg.Owner = ownerWindow;
                            dlg.ShowDialog();
                        }
                    }
                    else
                    {
                        string msg = (string)this.FindResource("MsgOpenFile");
                        MsgOpenFile dlg = new MsgOpenFile(msg);
                        dlg.Owner = ownerWindow;
                        dlg.ShowDialog();
                    }
                    break;
                // Builds harmonic tables per phase from the storageData of the last opened
                // recording and writes a voltage or current report. Any exception from the
                // dialogs, the data lookup or the writer is caught and shown in a message box.
                case "btnPDF":
                    try
                    {
                        Harmonic harmonic = new Harmonic();
                        Dictionary<int, List<double>> harmInOrderA = new Dictionary<int, List<double>>();
                        Dictionary<int, List<double>> harmInOrderB = new Dictionary<int, List<double>>();
                        Dictionary<int, List<double>> harmInOrderC = new Dictionary<int, List<double>>();

                        // The keys run from -1 to 25, 27 entries per phase. Key -1 holds THD, key
                        // 0 holds the fundamental, and keys 2 to 25 hold the harmonic orders; key
                        // 1 is never filled. Each list gets one value per row of the matching
                        // series.
                        for (int orderindex = -1; orderindex < 26; orderindex++)
                        {
                            harmInOrderA.Add(orderindex, new List<double>());
                            harmInOrderB.Add(orderindex, new List<double>());
                            harmInOrderC.Add(orderindex, new List<double>());
                        }

                        WinHarmReport winHarm = new WinHarmReport();

                        winHarm.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        // Nothing is written unless both the report dialog and the save dialog
                        // return true. The suggested file name carries the current date and time,
                        // with dashes instead of colons.
                        if ((bool)winHarm.ShowDialog())
                        {
                            Microsoft.Win32.SaveFileDialog saveFile = new Microsoft.Win32.SaveFileDialog();
                            saveFile.Filter = "*.pdf|*.pdf";
                            saveFile.FileName = string.Format("Report {0}.pdf", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
                            if ((bool)saveFile.ShowDialog())
                            {
                                // The cast relies on cboVolt listing its items in the same order
                                // as the Utility_Grid_V values; selected item 2 becomes enum value
                                // 2.
                                Utility_Grid_V ratingVoltage = (Utility_Grid_V)winHarm.cboVolt.SelectedIndex;
                                GBLibrary.ValueType valueType = GBLibrary.ValueType.Voltage;
                                pdfWrite.strWorkMode = winHarm.txtWorkMode.Text;
                                pdfWrite.strPosition = winHarm.txtPosition.Text;
                                pdfWrite.strTime = winHarm.txtTime.Text;
                                pdfWrite.strMinCapacity = winHarm.txtMinCapacity.Text;
                                pdfWrite.strBaseCapacity = winHarm.txtBaseCapacity.Text;
                                pdfWrite.strProtocolCapacity = winHarm.txtProtocolCapacity.Text;
                                pdfWrite.strDeviceCapacity = winHarm.txtDeviceCapacity.Text;
                                pdfWrite.strCT = winHarm.txtCT.Text;
                                pdfWrite.strPT = winHarm.txtPT.Text;
                                pdfWrite.strLine = winHarm.txtLine.Text;
                                // SelectedItem must be a ComboBoxItem. With no selection or
                                // another item type this line throws, and the catch reports it.
                                pdfWrite.strVolt = (winHarm.cboVolt.SelectedItem as ComboBoxItem).Content.ToString();

                                // Only the Record and Oscill types fill the tables. For any other
                                // type, all lists stay empty and valueType stays Voltage.
                                switch (CurrentProject.Type)
                                {
                                    case (int)TableType.Record:
                                        valueType = GBLibrary.ValueType.Voltage;
                                        for (int roundindex = 0; roundindex < storageData.Count; roundindex++)
                                        {
                                            // Series are matched by the Name of their first row;
                                            // empty series were left out when the recording was
                                            // opened. Series with other names are ignored.
                                            switch (storageData[roundindex][0].Name)
                                            {
                                                case "Vfund":
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        // Value1d, Value2d and Value3d feed phases A, B and
                                                        // C. The fourth value of each row is not used in the
                                                        // report.
                                                        harmInOrderA[0].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[0].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[0].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                                case "Volt THD%r":
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        harmInOrderA[-1].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[-1].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[-1].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                                case "Volt H2":
                                                case "Volt H3":
                                                case "Volt H4":
                                                case "Volt H5":
                                                case "Volt H6":
                                                case "Volt H7":
                                                case "Volt H8":
                                                case "Volt H9":
                                                case "Volt H10":
                                                case "Volt H11":
                                                case "Volt H12":
                                                case "Volt H13":
                                                case "Volt H14":
                                                case "Volt H15":
                                                case "Volt H16":
                                                case "Volt H17":
                                                case "Volt H18":
                                                case "Volt H19":
                                                case "Volt H20":
                                                case "Volt H21":
                                                case "Volt H22":
                                                case "Volt H23":
                                                case "Volt H24":
                                                case "Volt H25":
                                                    // Removing the 6-character prefix "Volt H" leaves
                                                    // the order number; for example, "Volt H13" gives
                                                    // 13, so its rows go under key 13.
                                                    int order = int.Parse(storageData[roundindex][0].Name.Remove(0, 6));
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        harmInOrderA[order].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[order].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[order].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case (int)TableType.Oscill:
                                        valueType = GBLibrary.ValueType.Current;
                                        // This works the same way as the voltage branch, but
                                        // matches current series names and uses the current value
                                        // type.
                                        for (int roundindex = 0; roundindex < storageData.Count; roundindex++)
                                        {
                                            switch (storageData[roundindex][0].Name)
                                            {
                                                case "Afund":
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        harmInOrderA[0].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[0].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[0].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                                case "Amp THD%r":
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        harmInOrderA[-1].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[-1].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[-1].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                                case "Amp H2":
                                                case "Amp H3":
                                                case "Amp H4":
                                                case "Amp H5":
                                                case "Amp H6":
                                                case "Amp H7":
                                                case "Amp H8":
                                                case "Amp H9":
                                                case "Amp H10":
                                                case "Amp H11":
                                                case "Amp H12":
                                                case "Amp H13":
                                                case "Amp H14":
                                                case "Amp H15":
                                                case "Amp H16":
                                                case "Amp H17":
                                                case "Amp H18":
                                                case "Amp H19":
                                                case "Amp H20":
                                                case "Amp H21":
                                                case "Amp H22":
                                                case "Amp H23":
                                                case "Amp H24":
                                                case "Amp H25":
                                                    // Here the prefix "Amp H" is 5 characters; for
                                                    // example, "Amp H7" gives key 7.
                                                    int order = int.Parse(storageData[roundindex][0].Name.Remove(0, 5));
                                                    for (int dataindex = 0; dataindex < storageData[roundindex].Count; dataindex++)
                                                    {
                                                        harmInOrderA[order].Add(storageData[roundindex][dataindex].Value1d);
                                                        harmInOrderB[order].Add(storageData[roundindex][dataindex].Value2d);
                                                        harmInOrderC[order].Add(storageData[roundindex][dataindex].Value3d);
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                }

                                // Harmonic.GetReport builds one report per phase from that phase's
                                // table, the rated voltage and the value type.
                                AVHarmReport A = harmonic.GetReport(ratingVoltage, valueType, PhaseType.APhase, harmInOrderA);
                                AVHarmReport B = harmonic.GetReport(ratingVoltage, valueType, PhaseType.BPhase, harmInOrderB);
                                AVHarmReport C = harmonic.GetReport(ratingVoltage, valueType, PhaseType.CPhase, harmInOrderC);

                                // Voltage projects go to CreatVoltPDF and current projects to
                                // CreatCurrentPDF, both at the path chosen in the save dialog.
                                if (valueType == GBLibrary.ValueType.Voltage)
                                {
                                    this.pdfWrite.CreatVoltPDF(saveFile.FileName, A, B, C);
                                }
                                else
                                {
                                    this.pdfWrite.CreatCurrentPDF(saveFile.FileName, A, B, C);
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;


                // Marks every project as selected; this button never deselects.
                case "btnLogSelect":
                    for (int index = 0; index < projects.Count; index++)
                    {
                        projects[index].IsSelected = true;
                    }
                    break;
                case "btnDelete":
                    // Deletes each selected project from the Record table, then reloads the list
                    // from the database. The deferred query reads projects again on every Count()
                    // and ElementAt call. Because projects is not changed inside the loop, the
                    // indices stay valid until the reload.
                    var deletelogproject = from o in projects where o.IsSelected == true select o;
                    for (int index = 0; index < deletelogproject.Count(); index++)
                    {
                        StorageProjectClass project = deletelogproject.ElementAt(index);
                        ownerWindow.dbManager.DelectProject(TableType.Record, project);
                    }
                    LoadRecordProject();
                    break;
                // Brings the project-list tab back to the front. The charts and storageData keep
                // their content.
                case "btnReturn":
                    this.tabView.IsSelected = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Shows the series at index in recordData. It resets the panes, sets fonts and axis
        /// visibility, then draws. All four x axes stay visible, but only chart 4 shows its time
        /// labels.
        /// </summary>
        public void LoadRecordData(List<List<HoleRow>> recordData, int index)
        {
            ALLZedControlClear();

            this.LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl1.GraphPane.XAxis.IsVisible = true;
            this.LogZedControl2.GraphPane.XAxis.IsVisible = true;
            this.LogZedControl3.GraphPane.XAxis.IsVisible = true;
            this.LogZedControl4.GraphPane.XAxis.IsVisible = true;
            this.LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            this.LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
            this.LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
            this.LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
            this.LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;
            this.LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;

            DrawLogZedGraph(recordData, index);
        }
        /// <summary>
        /// Repaints all four charts on every mouse move over any of them, then hands the same event
        /// to DrawLine.
        /// </summary>
        void zedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.LogZedControl1.CreateGraphics().Dispose();
            this.LogZedControl2.CreateGraphics().Dispose();
            this.LogZedControl3.CreateGraphics().Dispose();
            this.LogZedControl4.CreateGraphics().Dispose();
            this.LogZedControl1.Refresh();
            this.LogZedControl2.Refresh();
            this.LogZedControl3.Refresh();
            this.LogZedControl4.Refresh();
            DrawLine(sender, e);
        }

        /// <summary>
        /// Hidden keeps the space gridMeter takes in the layout. Unchecking shows it again.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            this.gridMeter.Visibility = Visibility.Hidden;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            this.gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Runs the base refresh first, then reapplies the curve colors and pane colors from the
        /// current resources. It needs the curves created in the constructor to exist.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }
        /// <summary>
        /// Copies the four phase brushes onto the current curves and sets PenColor from
        /// DarkPenColor, all converted to System.Drawing colors. Curves added later by
        /// ALLZedControlClear take their colors there, not here.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush L1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush L2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush L3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush L4 = this.FindResource("ColorL4") as SolidColorBrush;
            System.Drawing.Color L1Color = System.Drawing.Color.FromArgb(L1.Color.A, L1.Color.R, L1.Color.G, L1.Color.B);
            System.Drawing.Color L2Color = System.Drawing.Color.FromArgb(L2.Color.A, L2.Color.R, L2.Color.G, L2.Color.B);
            System.Drawing.Color L3Color = System.Drawing.Color.FromArgb(L3.Color.A, L3.Color.R, L3.Color.G, L3.Color.B);
            System.Drawing.Color L4Color = System.Drawing.Color.FromArgb(L4.Color.A, L4.Color.R, L4.Color.G, L4.Color.B);
            myCurve1.Color = L1Color;
            myCurve2.Color = L2Color;
            myCurve3.Color = L3Color;
            myCurve4.Color = L4Color;
            SolidColorBrush DarkPenColor = this.FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(DarkPenColor.Color.A, DarkPenColor.Color.R, DarkPenColor.Color.G, DarkPenColor.Color.B);
        }
        /// <summary>
        /// Pane colors are applied by a Common helper, the same one for each of the four charts.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(LogZedControl1);
            Common.InitZedGraphColorInrush(LogZedControl2);
            Common.InitZedGraphColorInrush(LogZedControl3);
            Common.InitZedGraphColorInrush(LogZedControl4);
        }
        /// <summary>
        /// Any mouse move over the page closes tootip.
        /// </summary>
        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }

        /// <summary>
        /// SelectedIndex becomes -1 when holeRows is cleared on open or when UpdataListView resets
        /// it. Without this check, that index would be passed on and fail as out of range for
        /// storageData.
        /// </summary>
        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.listView1.SelectedIndex != -1)
            {
                LoadRecordData(storageData, this.listView1.SelectedIndex);
            }
        }

    }
}
