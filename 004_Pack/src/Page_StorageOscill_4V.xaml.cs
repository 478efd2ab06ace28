/*
 * Browses oscillation records kept in the database and shows them on four stacked ZedGraph charts,
 * one curve per chart for the values L1, L2, L3 and N. The constructor loads the project list from
 * the owner window's dbManager and sets up the charts. btnLogOpen_Click then fills storageData for
 * the one chosen project and lists the latest row of each group in listView1. Picking a row there
 * raises SelectionChanged, and LoadRecordData rebuilds the charts and draws that group through
 * DrawLogZedGraph. The same click handler also exports a project to CSV or Excel, selects all
 * projects, deletes the chosen ones and switches tabs.
 */
using Microsoft.Win32;
using OxyPlot.Axes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ZedGraph;

namespace Pack
{
    public partial class Page_StorageOscill_4V : BasePage
    {
        /// <summary>
        /// Bound to listView1 in the constructor. It is cleared and refilled in place rather than
        /// replaced, so the binding stays on this instance.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Bound to listProject, and refilled only by LoadRecordProject. Each entry's IsSelected
        /// flag decides which projects the buttons act on.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        /// <summary>
        /// The single curve on each chart. ALLZedControlClear replaces all four on every load, and
        /// UpdataColor recolors whichever curves are current, so these must be set before UpdateUI
        /// runs.
        /// </summary>
        private LineItem myCurve1;
        private LineItem myCurve2;
        private LineItem myCurve3;
        private LineItem myCurve4;

        /// <summary>
        /// Supplies dbManager for every query and delete, and is the owner of each MsgOpenFile
        /// dialog.
        /// </summary>
        private WinStorage ownerWindow = null;

        /// <summary>
        /// Point lists for charts 1 to 4. DrawLogZedGraph swaps in new lists, so a curve shows them
        /// only after its Points are reassigned.
        /// </summary>
        private PointPairList pData1 = new PointPairList();
        private PointPairList pData2 = new PointPairList();
        private PointPairList pData3 = new PointPairList();
        private PointPairList pData4 = new PointPairList();
        private DateTime preSampleTimer = DateTime.Now;
        private DateTime StartTime = DateTime.Now;
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// Width in seconds of the default X window. With no data the axis runs from now to now
        /// plus storageCount + 1, which is 61 seconds at the value 60.
        /// </summary>
        private int storageCount = 60;
        /// <summary>
        /// Closed whenever the mouse moves over the page, in BasePage_MouseMove.
        /// </summary>
        public System.Windows.Controls.ToolTip tootip = new System.Windows.Controls.ToolTip();

        // 由資料庫撈回值的結構
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();

        /// <summary>
        /// Set to the project opened by btnLogOpen.
        /// </summary>
        private StorageProjectClass CurrentProject = null;

        /// <summary>
        /// Refreshed by UpdataColor from the DarkPenColor resource, converted to a System.Drawing
        /// color.
        /// </summary>
        public System.Drawing.Color PenColor;

        /// <summary>
        /// The order of steps matters here: the charts and curves are built first, then the project
        /// list is loaded, then theme colors are applied to the curves that now exist.
        /// </summary>
        public Page_StorageOscill_4V(WinStorage mainWindow)
        {
            InitializeComponent();

            // The tab headers get zero height, so the pages switch only from code: btnLogOpen
            // selects tabTrend and btnReturn selects tabView.
            tabTrend.Height = 0;
            tabView.Height = 0;
            // 給第二分頁用
            listView1.ItemsSource = holeRows;

            // 給第四分頁用
            listProject.ItemsSource = projects;

            ownerWindow = mainWindow;

            // Each chart gets the same Inrush setup, font size and 50-pixel left and right
            // margins, so the four plot areas line up one above the other.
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
            // Add a curve
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.Circle);

            // One handler serves all four charts. It receives the WinForms mouse arguments of the
            // chart under the pointer.
            LogZedControl1.MouseMove += zedControl1_MouseMove;
            LogZedControl2.MouseMove += zedControl1_MouseMove;
            LogZedControl3.MouseMove += zedControl1_MouseMove;
            LogZedControl4.MouseMove += zedControl1_MouseMove;

            // Turns off the ZedGraph right-click menu on every chart.
            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;
            // A failing project query is reported in a message box instead of stopping page
            // creation. The list is then simply left empty.
            try
            {
                LoadRecordProject();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            // This has to come after the curves are created. UpdataColor recolors myCurve1 to
            // myCurve4 from the theme, and until then they are red.
            UpdateUI();
        }

        /// <summary>
        /// Sets the Y scales and one shared X window for the four charts from pData1 to pData4 and
        /// storageData, then redraws them. The loop over storageData builds an XDate for each row.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            foreach (var list in storageData)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    HoleRow pm = list[i];

                    XDate X_Value = new XDate(pm.TimeStamp);
                }
            }

            // The Y range of a chart is set from its own points through Common.GetYScalMax and
            // GetYScalMin. With no points, the chart keeps the Y range it had before.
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

            // XDate is a value type, and AddSeconds changes it in place. The default window is
            // therefore from now to now plus storageCount + 1 seconds.
            XDate Xmin = new XDate(DateTime.Now);
            XDate Xmax = new XDate(DateTime.Now);
            Xmax.AddSeconds(storageCount + 1);

            // With storageCount at 60 and fewer than 60 groups, the window runs from 1 second
            // before the first point of pData1 to 60 seconds after it, 61 seconds in all. With 60
            // or more groups, it spans the first to the last point of pData1.
            if (storageData.Count != 0)
            {
                if (storageData.Count < storageCount)
                {
                    Xmin = new XDate(pData1[0].X);
                    Xmax = new XDate(pData1[0].X);
                    Xmax.AddSeconds(storageCount);
                    Xmin.AddSeconds(-1);
                }
                else
                {
                    Xmin = new XDate(pData1[0].X);
                    Xmax = new XDate(pData1[pData1.Count - 1].X);
                }
            }

            // All four charts get the same X window, so their time axes line up.
            LogZedControl1.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl1.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl2.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl2.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl3.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl3.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl4.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl4.GraphPane.XAxis.Scale.Max = Xmax;

            // AxisChange recomputes the axis layout from the new scale values, and Refresh
            // repaints the chart.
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
        /// Draws group index of recordData on all four charts, using one point per row. TimeStamp
        /// becomes X, and Value1 to Value4 become Y on charts 1 to 4. An index outside recordData
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void DrawLogZedGraph(List<List<HoleRow>> recordData, int index)
        {
            // New lists are made here instead of clearing the old ones. This is why the curves are
            // pointed at them further down.
            pData1 = new PointPairList();
            pData2 = new PointPairList();
            pData3 = new PointPairList();
            pData4 = new PointPairList();

            // The loop count and the points both come from group index.
            for (int i = 0; i < recordData[index].Count(); i++)
            {
                HoleRow pm = recordData[index][i];

                XDate X_Value = new XDate(pm.TimeStamp);

                // The values are strings. double.Parse throws FormatException on text that is not
                // a number, and that stops the drawing part way through.
                pData1.Add(X_Value, double.Parse(pm.Value1));
                pData2.Add(X_Value, double.Parse(pm.Value2));
                pData3.Add(X_Value, double.Parse(pm.Value3));
                pData4.Add(X_Value, double.Parse(pm.Value4));
            }

            // A group with rows fills all four lists, so either all four Y ranges are updated or,
            // for an empty group, none are.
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

            // The same now-based default as in DrawZedGraph, used only when the group has no rows.
            XDate Xmin = new XDate(DateTime.Now);
            XDate Xmax = new XDate(DateTime.Now);
            Xmax.AddSeconds(storageCount + 1);

            // The axis window runs from the first to the last point of pData1. With no points the
            // fallback window is kept.
            if (pData1.Count != 0)
            {
                Xmin = new XDate(pData1[0].X);
                Xmax = new XDate(pData1[pData1.Count - 1].X);
            }

            LogZedControl1.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl1.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl2.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl2.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl3.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl3.GraphPane.XAxis.Scale.Max = Xmax;
            LogZedControl4.GraphPane.XAxis.Scale.Min = Xmin;
            LogZedControl4.GraphPane.XAxis.Scale.Max = Xmax;

            // Without this step the first curve of each pane would still hold the old list, and
            // the new points would not be shown.
            LogZedControl1.GraphPane.CurveList[0].Points = pData1;
            LogZedControl2.GraphPane.CurveList[0].Points = pData2;
            LogZedControl3.GraphPane.CurveList[0].Points = pData3;
            LogZedControl4.GraphPane.CurveList[0].Points = pData4;

            // The curves and scales are complete at this point, so each chart is laid out again
            // and repainted.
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
        /// Rebuilds projects from the Oscill table. It is called at construction and after a
        /// delete. The same collection is cleared and refilled because listProject is bound to it.
        /// </summary>
        private void LoadRecordProject()
        {
            projects.Clear();
            List<StorageProjectClass> data = ownerWindow.dbManager.QueryProject(TableType.Oscill);

            foreach (var d in data)
            {
                projects.Add(d);
            }
        }

        /// <summary>
        /// Clears the selection and rebuilds the columns of listView1's GridView for layout 1 or 4.
        /// Any other number leaves no columns. It then sets chart fonts and X-scale labels and
        /// redraws.
        /// </summary>
        private void UpdataListView(int number)
        {
            // Clearing the selection before the columns are rebuilt avoids a selection change that
            // would redraw a chart part way through.
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;
            gridView.Columns.Clear();

            switch (number)
            {
                // Layout 1 has a Name column and one blank column. Only chart 3 shows X scale
                // labels in this layout.
                case 1:

                    GridViewColumn gridViewColumn1 = new GridViewColumn();
                    gridViewColumn1.Header = "";
                    gridViewColumn1.Width = 100;
                    gridViewColumn1.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn gridViewColumn2 = new GridViewColumn();

                    gridView.Columns.Add(gridViewColumn1);
                    gridView.Columns.Add(gridViewColumn2);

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

                // Layout 4 has a Name column plus L1, L2, L3 and N columns, bound to Value1 to
                // Value4. The labels on the time axis show only on chart 4, the bottom one.
                case 4:

                    GridViewColumn gridViewColumn41 = new GridViewColumn();
                    gridViewColumn41.Header = "";
                    gridViewColumn41.Width = 100;
                    gridViewColumn41.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn gridViewColumn42 = new GridViewColumn();
                    gridViewColumn42.Header = "L1";
                    gridViewColumn42.Width = 100;
                    gridViewColumn42.DisplayMemberBinding = new Binding("Value1");
                    // Each value column's header takes its style from the resources
                    // GridViewColumnHeader1 to GridViewColumnHeader4. When a resource is not a
                    // Style, the as cast gives null and the header gets no style.
                    gridViewColumn42.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn gridViewColumn43 = new GridViewColumn();
                    gridViewColumn43.Header = "L2";
                    gridViewColumn43.Width = 100;
                    gridViewColumn43.DisplayMemberBinding = new Binding("Value2");
                    gridViewColumn43.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn gridViewColumn44 = new GridViewColumn();
                    gridViewColumn44.Header = "L3";
                    gridViewColumn44.Width = 100;
                    gridViewColumn44.DisplayMemberBinding = new Binding("Value3");
                    gridViewColumn44.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn gridViewColumn45 = new GridViewColumn();
                    gridViewColumn45.Header = "N";
                    gridViewColumn45.Width = 100;
                    gridViewColumn45.DisplayMemberBinding = new Binding("Value4");
                    gridViewColumn45.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as Style;

                    gridView.Columns.Add(gridViewColumn41);
                    gridView.Columns.Add(gridViewColumn42);
                    gridView.Columns.Add(gridViewColumn43);
                    gridView.Columns.Add(gridViewColumn44);
                    gridView.Columns.Add(gridViewColumn45);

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
        /// Empties the point lists, sets up the four charts again and adds a new curve to each,
        /// colored from the theme resources ColorL1 to ColorL4. LoadRecordData calls it before
        /// every draw.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            // FindResource throws when the key is missing. The as cast gives null if the resource
            // is not a SolidColorBrush, and then reading .Color throws.
            System.Windows.Media.SolidColorBrush colorBrush1 = FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush2 = FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush3 = FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush4 = FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;

            // ZedGraph draws with System.Drawing colors, so each WPF color is copied channel by
            // channel, keeping alpha, red, green and blue.
            System.Drawing.Color newColor1 = System.Drawing.Color.FromArgb(colorBrush1.Color.A, colorBrush1.Color.R, colorBrush1.Color.G, colorBrush1.Color.B);
            System.Drawing.Color newColor2 = System.Drawing.Color.FromArgb(colorBrush2.Color.A, colorBrush2.Color.R, colorBrush2.Color.G, colorBrush2.Color.B);
            System.Drawing.Color newColor3 = System.Drawing.Color.FromArgb(colorBrush3.Color.A, colorBrush3.Color.R, colorBrush3.Color.G, colorBrush3.Color.B);
            System.Drawing.Color newColor4 = System.Drawing.Color.FromArgb(colorBrush4.Color.A, colorBrush4.Color.R, colorBrush4.Color.G, colorBrush4.Color.B);

            // The same setup as in the constructor is applied again, so every load starts from the
            // same fonts and margins.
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

            // Each curve's line and its circle markers get the same theme color. myCurve1 to
            // myCurve4 now refer to these new curves, so later UpdataColor calls recolor them.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", pData1, newColor1);
            myCurve1.Symbol = new Symbol(SymbolType.Circle, newColor1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", pData2, newColor2);
            myCurve2.Symbol = new Symbol(SymbolType.Circle, newColor2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", pData3, newColor3);
            myCurve3.Symbol = new Symbol(SymbolType.Circle, newColor3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", pData4, newColor4);
            myCurve4.Symbol = new Symbol(SymbolType.Circle, newColor4);

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }

        /// <summary>
        /// A shared Click handler for several buttons, which picks the action by the sender's Name.
        /// The open, CSV and Excel actions need exactly one project selected. With none selected
        /// they show MsgNoneFile, and with more than one they show MsgOpenFile.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement sd = sender as FrameworkElement;

            // A sender that is not a FrameworkElement gives null here, and reading Name then
            // throws.
            switch (sd.Name)
            {
                case "btnLogOpen":
                    // This is a deferred query. Count and ElementAt each run it again over
                    // projects, so the IsSelected flags must not change between those calls.
                    var selected1 = projects.Where(o => o.IsSelected == true);

                    // The Count decides the case: 0 warns that nothing is chosen, 1 acts on that
                    // project, and 2 or more warns that only one may be opened.
                    switch (selected1.Count())
                    {
                        case 0:
                            string msg = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgOpen = new MsgOpenFile(msg);
                            msgOpen.Owner = ownerWindow;
                            msgOpen.ShowDialog();
                            break;

                        case 1:

                            // The list is cleared before storageData is replaced. This drops the
                            // old rows and their selection, so rows from the previous project
                            // never point into the new data.
                            holeRows.Clear();
                            StorageProjectClass sp = selected1.ElementAt(0);
                            CurrentProject = sp;
                            // storageData is replaced here, without its empty groups, and the
                            // selection handler uses it as its source, so it must be loaded before
                            // the list selection changes.
                            storageData = ownerWindow.dbManager.QueryRecordData(TableType.Oscill, sp).Where(g => g.Count != 0).ToList();
                            foreach (List<HoleRow> datas in storageData)
                            {
                                if (datas.Count != 0)
                                {
                                    HoleRow data = datas.Last();
                                    // Only the latest row of each group is shown. TimeStamp is
                                    // not copied.
                                    holeRows.Add(new HoleRow() { Name = data.Name, NickName = data.NickName, Value1 = data.Value1, Value2 = data.Value2, Value3 = data.Value3, Value4 = data.Value4 });
                                }
                            }

                            // Row i of listView1 matches storageData[i], because both skip the
                            // same empty groups in the same order. Selecting row 0 draws the first
                            // group through listView1_SelectionChanged, and the trend tab is then
                            // shown.
                            listView1.SelectedIndex = 0;
                            tabTrend.IsSelected = true;
                            break;

                        // Two or more projects are selected, which the open action does not
                        // accept.
                        default:
                            string msg1 = FindResource("MsgOpenFile") as string;

                            MsgOpenFile msgOpen1 = new MsgOpenFile(msg1);
                            msgOpen1.Owner = ownerWindow;
                            msgOpen1.ShowDialog();
                            break;
                    }
                    break;

                // Exports every row of the selected project to CSV. Rows go group by group, in the
                // order the query returns them.
                case "btnSave":
                    var selected2 = projects.Where(o => o.IsSelected == true);
                    switch (selected2.Count())
                    {
                        case 0:
                            string msg = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgOpen = new MsgOpenFile(msg);
                            msgOpen.Owner = ownerWindow;
                            msgOpen.ShowDialog();
                            break;

                        case 1:

                            // Cancelling the dialog does nothing and shows no message.
                            SaveFileDialog sFileDialog = new SaveFileDialog();
                            sFileDialog.Filter = "*.csv|*.csv";

                            if (sFileDialog.ShowDialog() == true)
                            {
                                string fileName = sFileDialog.FileName;
                                StorageProjectClass sp = selected2.ElementAt(0);
                                // The data is read again from the database, so this export works
                                // for any selected project, whether or not it has been opened.
                                // Empty groups add no rows.
                                List<List<HoleRow>> recordData2 = ownerWindow.dbManager.QueryRecordData(TableType.Oscill, sp);

                                ModelHandler<CsvData> csvHandler = new ModelHandler<CsvData>();
                                List<CsvData> csvDatas = new List<CsvData>();

                                // Value1 to Value4 go to fields A to D of each CsvData row.
                                foreach (var recordData in recordData2)
                                {
                                    foreach (var pm in recordData)
                                    {
                                        CsvData csvData = new CsvData();
                                        csvData.Name = pm.Name;
                                        csvData.A = pm.Value1;
                                        csvData.B = pm.Value2;
                                        csvData.C = pm.Value3;
                                        csvData.D = pm.Value4;
                                        // The CSV keeps milliseconds in Time, for example
                                        // 14:03:07.250, while the Excel export below cuts them to
                                        // whole seconds.
                                        csvData.Data = pm.TimeStamp.ToString("yyyy-MM-dd");
                                        csvData.Time = pm.TimeStamp.ToString("HH:mm:ss.fff");
                                        csvDatas.Add(csvData);
                                    }
                                }

                                // ModelHandler turns the CsvData list into a DataTable, and
                                // CsvHelper.dt2csv writes it to the chosen path.
                                DataTable dt = csvHandler.FillDataTable(csvDatas);

                                CsvHelper.dt2csv(dt, fileName);

                                MsgOpenFile msgOpen1 = new MsgOpenFile("Save succeed!");
                                msgOpen1.Owner = ownerWindow;
                                msgOpen1.ShowDialog();
                            }
                            break;

                        default:
                            string msg1 = FindResource("MsgOpenFile") as string;

                            MsgOpenFile msgOpen2 = new MsgOpenFile(msg1);
                            msgOpen2.Owner = ownerWindow;
                            msgOpen2.ShowDialog();
                            break;
                    }
                    break;

                // Exports the selected project to an Excel file. It holds a table with the
                // project's start and end, and a wide table with one row per sample and four
                // columns per group.
                case "btnSaveExcel":
                    var selected3 = projects.Where(o => o.IsSelected == true);
                    switch (selected3.Count())
                    {
                        case 0:
                            string msg = FindResource("MsgNoneFile") as string;
                            MsgOpenFile msgOpen = new MsgOpenFile(msg);
                            msgOpen.Owner = ownerWindow;
                            msgOpen.ShowDialog();
                            break;

                        case 1:

                            SaveFileDialog sFileDialog = new SaveFileDialog();
                            sFileDialog.Filter = "*.xlsx|*.xlsx";

                            if (sFileDialog.ShowDialog() == true)
                            {
                                string fileName = sFileDialog.FileName;
                                StorageProjectClass sp = selected3.ElementAt(0);
                                List<List<HoleRow>> recordData2 = ownerWindow.dbManager.QueryRecordData(TableType.Oscill, sp);

                                ModelHandler<CsvData> csvHandler = new ModelHandler<CsvData>();
                                List<CsvData> csvDatas = new List<CsvData>();

                                // L is the number of groups and H is the row count of group 0. The
                                // loop below reads index i from every group that has that row, and
                                // group 0 must exist.
                                int L = recordData2.Count();
                                int H = recordData2[0].Count();

                                // A one-row table holds the project's start and end, split into
                                // date and time. The column headers come from the Excel label
                                // resources.
                                DataTable dtRecordDate = new DataTable();
                                dtRecordDate.Columns.Add(FindResource("lblExcelStartDate") as string);
                                dtRecordDate.Columns.Add(FindResource("lblExcelStartTime") as string);
                                dtRecordDate.Columns.Add(FindResource("lblExcelEndDate") as string);
                                dtRecordDate.Columns.Add(FindResource("lblExcelEndTime") as string);

                                // The date is written as yyyy/MM/dd and the time as HH:mm:ss, with
                                // seconds but no milliseconds.
                                DataRow rowD = dtRecordDate.NewRow();
                                rowD[0] = sp.StartTime.ToString("yyyy/MM/dd");
                                rowD[1] = sp.StartTime.ToString("HH:mm:ss");
                                rowD[2] = sp.EndTime.ToString("yyyy/MM/dd");
                                rowD[3] = sp.EndTime.ToString("HH:mm:ss");

                                dtRecordDate.Rows.Add(rowD); ;

                                // The first two columns hold the date and time of the sample row,
                                // and the four columns per group follow after them.
                                DataTable dtRecordData = new DataTable();
                                dtRecordData.Columns.Add(FindResource("lblExcelDate") as string);
                                dtRecordData.Columns.Add(FindResource("lblExcelTime") as string);

                                // Each group adds four columns named after its first row, such as
                                // "<Name> A" to "<Name> N". An empty group gets A, B, C and N
                                // after its group index, such as "2 A". DataTable column names
                                // must be unique, so a repeated name makes Columns.Add throw
                                // DuplicateNameException.
                                foreach (var recordData in recordData2)
                                {
                                    if (recordData.Count > 0)
                                    {
                                        dtRecordData.Columns.Add(recordData[0].Name + " A");
                                        dtRecordData.Columns.Add(recordData[0].Name + " B");
                                        dtRecordData.Columns.Add(recordData[0].Name + " C");
                                        dtRecordData.Columns.Add(recordData[0].Name + " N");
                                    }
                                    else
                                    {
                                        int groupNo = recordData2.IndexOf(recordData);
                                        dtRecordData.Columns.Add(groupNo + " A");
                                        dtRecordData.Columns.Add(groupNo + " B");
                                        dtRecordData.Columns.Add(groupNo + " C");
                                        dtRecordData.Columns.Add(groupNo + " N");
                                    }
                                }

                                // The rows follow group 0. If another group has more rows than
                                // group 0, its extra rows are not exported.
                                for (int i = 0; i < H; i++)
                                {
                                    DataRow row = dtRecordData.NewRow();
                                    // Every cell's time comes from group 0's row i. Two rows of
                                    // group 0 taken within the same second show the same time,
                                    // because milliseconds are dropped.
                                    row[0] = recordData2[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                    row[1] = recordData2[0][i].TimeStamp.ToString("HH:mm:ss");
                                    // Group j fills columns j*4+2 to j*4+5 of the row. For
                                    // example, group 0 uses columns 2 to 5, group 1 uses 6 to 9
                                    // and group 2 uses 10 to 13.
                                    for (int j = 0; j < L; j++)
                                    {
                                        // A group shorter than group 0 leaves its four cells blank
                                        // in the later rows. For example, if group 0 has 3 rows
                                        // and group 1 has 2, row 2 holds values only for group 0.
                                        if (i >= recordData2[j].Count)
                                        {
                                            continue;
                                        }
                                        row[j * 4 + 2] = recordData2[j][i].Value1;
                                        row[j * 4 + 1 + 2] = recordData2[j][i].Value2;
                                        row[j * 4 + 2 + 2] = recordData2[j][i].Value3;
                                        row[j * 4 + 3 + 2] = recordData2[j][i].Value4;
                                    }

                                    dtRecordData.Rows.Add(row);
                                }

                                // NPOIHelper writes both tables to the chosen .xlsx path.
                                NPOIHelper.ExportCustomExcel(dtRecordDate, dtRecordData, fileName);

                                MsgOpenFile msgOpen1 = new MsgOpenFile("Save succeed!");
                                msgOpen1.Owner = ownerWindow;
                                msgOpen1.ShowDialog();
                            }
                            break;

                        default:
                            string msg1 = FindResource("MsgOpenFile") as string;

                            MsgOpenFile msgOpen2 = new MsgOpenFile(msg1);
                            msgOpen2.Owner = ownerWindow;
                            msgOpen2.ShowDialog();
                            break;
                    }

                    break;

                // Marks every project as selected. The list shows the new flags only if
                // StorageProjectClass raises change notifications.
                case "btnLogSelect":
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;

                // Deletes every selected project from the Oscill table, then reloads the list so
                // that deleted projects disappear.
                case "btnDelete":
                    var selected4 = projects.Where(o => o.IsSelected == true);

                    // The count is taken once. Each ElementAt(i) runs the query again over
                    // projects, which keeps the same items until LoadRecordProject refills it
                    // after the loop.
                    int selectCount = selected4.Count();

                    for (int i = 0; i < selectCount; i++)
                    {
                        StorageProjectClass sp1 = selected4.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(TableType.Oscill, sp1);
                    }

                    // The list is refilled from the database, so it shows only the projects that
                    // are still stored.
                    LoadRecordProject();
                    break;

                // Goes back to the tabView page. The trend tab is reached only by opening a
                // project.
                case "btnReturn":
                    tabView.IsSelected = true;
                    break;
            }
        }

        #region zedcontrol 層級區

        /// <summary>
        /// Rebuilds all four charts and draws group index of recordData. It is called from
        /// listView1_SelectionChanged with storageData and the selected row.
        /// </summary>
        public void LoadRecordData(List<List<HoleRow>> recordData, int index)
        {
            // This has to run first, because it creates the curves whose Points DrawLogZedGraph
            // replaces.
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
            // Only chart 4, the bottom one, shows time labels. The four charts share one X window,
            // so one axis of labels serves all of them.
            LogZedControl1.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl2.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
            LogZedControl4.GraphPane.XAxis.Scale.IsVisible = true;
            LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;

            // Draws the group after the axis setup above. It sets the shared X window from the
            // group's first and last timestamps.
            DrawLogZedGraph(recordData, index);
        }

        /// <summary>
        /// Runs for a mouse move over any of the four charts. All four are repainted, and then
        /// DrawLine gets the chart under the pointer and the mouse position.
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

        #endregion zedcontrol 層級區

        #region 隱藏設定用

        /// <summary>
        /// Checking the toggle collapses gridMeter, which frees its layout space, and unchecking it
        /// shows gridMeter again.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Collapsed;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        #endregion 隱藏設定用

        /// <summary>
        /// Applies the base page's update, then the curve colors, then the chart colors. The
        /// constructor calls it after the curves exist.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Reads the theme brushes, converts them to System.Drawing colors for ZedGraph, and
        /// applies them to the current curves and PenColor. The brush resources must be
        /// SolidColorBrush.
        /// </summary>
        public void UpdataColor()
        {
            System.Windows.Media.SolidColorBrush colorBrush1 = FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush2 = FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush3 = FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrush4 = FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;
            // Each channel is copied, so alpha, red, green and blue match the WPF brush.
            System.Drawing.Color newColor1 = System.Drawing.Color.FromArgb(colorBrush1.Color.A, colorBrush1.Color.R, colorBrush1.Color.G, colorBrush1.Color.B);
            System.Drawing.Color newColor2 = System.Drawing.Color.FromArgb(colorBrush2.Color.A, colorBrush2.Color.R, colorBrush2.Color.G, colorBrush2.Color.B);
            System.Drawing.Color newColor3 = System.Drawing.Color.FromArgb(colorBrush3.Color.A, colorBrush3.Color.R, colorBrush3.Color.G, colorBrush3.Color.B);
            System.Drawing.Color newColor4 = System.Drawing.Color.FromArgb(colorBrush4.Color.A, colorBrush4.Color.R, colorBrush4.Color.G, colorBrush4.Color.B);
            // Only the line color is changed here. The marker colors set in ALLZedControlClear are
            // left as they were.
            myCurve1.Color = newColor1;
            myCurve2.Color = newColor2;
            myCurve3.Color = newColor3;
            myCurve4.Color = newColor4;

            // PenColor is converted from the DarkPenColor brush in the same way.
            System.Windows.Media.SolidColorBrush colorBrushP = FindResource("DarkPenColor") as System.Windows.Media.SolidColorBrush;

            PenColor = System.Drawing.Color.FromArgb(colorBrushP.Color.A, colorBrushP.Color.R, colorBrushP.Color.G, colorBrushP.Color.B);
        }

        /// <summary>
        /// Passes each chart to Common.InitZedGraphColorInrush, which sets its colors.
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
        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }

        /// <summary>
        /// The selected row number is used as the group index into storageData. This relies on
        /// holeRows and storageData both skipping the same empty groups in the same order.
        /// </summary>
        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listView1.SelectedIndex != -1)
            {
                // An index of -1 means no row is selected, for example right after holeRows is
                // cleared, and then nothing is drawn.
                LoadRecordData(storageData, listView1.SelectedIndex);
            }
        }
    }
}
