/*
 * Shows flicker results on a WPF page, with two list views bound to collections of HoleRow rows
 * and four ZedGraph charts for L1, L2, L3 and N. The checked flicker toggle decides which rows
 * exist (InitData) and which columns show them (UpdataListView). When a frame arrives for this
 * page's function code and the run toggle is unchecked, UpdateData fills the rows through
 * Common.FindData and DrawZedGraph replots the charts from the same list. The curves hold
 * references to four point lists, so each redraw refills those lists in place instead of adding
 * new curves. Colors come from WPF resources and are applied again on every UpdateUI call.
 */
using _7760Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZedGraph;
using System.Windows.Controls;
using System.Drawing;
using System.Windows.Media;
using static Pack.Page_Scope_4V;
using System.Windows;
using System.Windows.Data;
using System.CodeDom;
using System.Data;
namespace Pack
{
    public partial class Page_Flicker_4V : BasePage
    {


        /// <summary>
        /// Rows shown by listView1. The collection object is never replaced, only cleared and
        /// refilled, so the ItemsSource set in the constructor stays valid.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Rows shown by listView2. Only the V1 view puts a row here (Vrms 1/2); the other views
        /// leave it empty.
        /// </summary>
        public ObservableCollection<HoleRow> hole2Rows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Main window that receives the start notification from btnStart_Click; it is set once, in
        /// the constructor.
        /// </summary>
        MainWindow ownerWindow = null;

        #region Inirush
        /// <summary>
        /// Curve on chart 1, drawn from pData1. Curves 2 to 4 pair with pData2 to pData4 and charts
        /// 2 to 4 in the same way.
        /// </summary>
        private LineItem myCurve1;
        private LineItem myCurve2;

        private LineItem myCurve3;

        private LineItem myCurve4;
        /// <summary>
        /// System.Drawing copy of the DarkPenColor brush, refreshed by UpdataColor.
        /// </summary>
        public System.Drawing.Color PenColor;
        /// <summary>
        /// Point lists the curves read from. DrawZedGraph clears and refills them, so they must
        /// stay the same objects once AddCurve has taken them.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();

        /// <summary>
        /// Closed whenever the mouse moves over the page.
        /// </summary>
        ToolTip tootip = new ToolTip();
        #endregion
        public Page_Flicker_4V(MainWindow mainWindow)
        {
            InitializeComponent();
            // Because these are ObservableCollections, the Clear and Add calls in InitData reach
            // the list views without rebinding.
            listView1.ItemsSource = holeRows;
            listView2.ItemsSource = hole2Rows;
            // Starts at the 50 Hz code. The toggle handler switches it to Flicker60 when the
            // configured frequency is not "50Hz", and UpdateData ignores frames whose code
            // differs.
            this.pageFunctionCode = FunctionCode.Flicker;
            this.ownerWindow = mainWindow;

            #region Inirush
            // Common's shared inrush chart setup runs first, then the page's own axis font and
            // margin settings are applied on top of it.
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);
            // Of the four charts, only chart 4 has its X axis turned on here, with the same font
            // size as the Y scales.
            zedControl4.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;

            zedControl1.GraphPane.SpaceL = 50;
            zedControl2.GraphPane.SpaceL = 50;
            zedControl3.GraphPane.SpaceL = 50;
            zedControl4.GraphPane.SpaceL = 50;
            zedControl1.GraphPane.SpaceR = 50;
            zedControl2.GraphPane.SpaceR = 50;
            zedControl3.GraphPane.SpaceR = 50;
            zedControl4.GraphPane.SpaceR = 50;

            // Each curve is created over its own point list, red with circle symbols, until
            // UpdataColor recolors it.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1",
                    pData1, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2",
                    pData2, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3",
                    pData3, System.Drawing.Color.Red, SymbolType.Circle);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4",
                    pData4, System.Drawing.Color.Red, SymbolType.Circle);

            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;

            #endregion
            // Must come after the AddCurve calls, because UpdateUI reaches UpdataColor, which
            // writes myCurve1 to myCurve4.
            UpdateUI();
        }
        /// <summary>
        /// Rebuilds both row collections from the checked flicker toggles, and every row starts
        /// with "---" in all four value fields until UpdateData fills it. Each toggle is tested on
        /// its own, so if more than one were checked, the rows would be appended in the order V1,
        /// V2, V3 to V5, V6.
        /// </summary>
        public void InitData()
        {
            holeRows.Clear();
            hole2Rows.Clear();

            // V1: the four flicker indices go to listView1 and the half-cycle voltage row to
            // listView2, matching the two tables that UpdataListView(4) builds.
            if (btnFlickerV1.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Pinst", NickName = "Pinst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Pst(1min)", NickName = "Pst(1min)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Pst", NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Plt", NickName = "Plt", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });

                hole2Rows.Add(new HoleRow { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                
            }
            // V2: only the half-cycle current row, shown in listView1's five-column layout.
            if (btnFlickerV2.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            // V3 to V5 each show a single phase in one value column, so all six rows go into
            // listView1 and listView2 stays empty.
            if (btnFlickerV3.IsChecked == true
                || btnFlickerV4.IsChecked == true
                || btnFlickerV5.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Pinst", NickName = "Pinst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Pst(1min)", NickName = "Pst(1min)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Pst", NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "Plt", NickName = "Plt", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });

                holeRows.Add(new HoleRow { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });

                holeRows.Add(new HoleRow { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });

            }
            // V6, the N column, gets only the half-cycle voltage and current rows.
            if (btnFlickerV6.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });

                holeRows.Add(new HoleRow { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
        }

        

        /// <summary>
        /// Acts only on frames whose code equals pageFunctionCode, and only while btnRun is
        /// unchecked; a checked btnRun shows the hold text and freezes the tables and charts. data
        /// is read as a List&lt;DataModel&gt; that must hold at least one model, because the
        /// frequency comes from the first one.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            if (this.pageFunctionCode == code)
            {
                if (btnRun.IsChecked == false)
                {
                    List<DataModel> dms = data as List<DataModel>;
                    // For example, an HZValue of "50.01" is shown as "50.01Hz".
                    TxtFreq.Text = dms[0].HZValue + "Hz";
                    for (int i = 0; i < holeRows.Count; i++)
                    {
                        // Common.FindData returns false when it finds nothing for the row. That
                        // result is only logged with the row's NickName, and the loop goes on to
                        // the next row.
                        bool flag = Common.FindData(dms, holeRows[i]);
                        if (!flag)
                        {
                            Console.WriteLine("Not found" + holeRows[i].NickName);
                        }
                    }
                    for (int i = 0; i < hole2Rows.Count; i++)
                    {
                        bool flag = Common.FindData(dms, hole2Rows[i]);
                        if (!flag)
                        {
                            Console.WriteLine("Not found" + hole2Rows[i].NickName);
                        }
                    }
                    // The charts are drawn from the same list once both tables have been filled.
                    DrawZedGraph(dms);
                }
            }
        }

        /// <summary>
        /// Plots the frame's half-cycle rows, the rows without a name after the named ones, on
        /// charts 1 to 4 (L1, L2, L3, N). They are spread evenly over the second before the frame
        /// arrived, so the time axis spans that second.
        /// </summary>
        public void DrawZedGraph(List<DataModel> dms)
        {
            // Only models whose LineName is exactly "" count as samples, kept in list order.
            List<DataModel> samples = dms.FindAll(m => m.LineName == "");
            // Index 0 to 3 pairs the LA, LB, LC and LN values with charts 1 to 4 below.
            PointPairList[] lists = { pData1, pData2, pData3, pData4 };
            foreach (PointPairList list in lists)
            {
                // Cleared in place rather than replaced, because the curves hold these list
                // objects.
                list.Clear();
            }
            // A single clock reading for the whole frame gives all four charts identical X values.
            DateTime now = DateTime.Now;
            for (int i = 0; i < samples.Count; i++)
            {
                // Sample i of n lies (n - i)/n seconds before now. With n = 4 the offsets are -1,
                // -0.75, -0.5 and -0.25 s, so the last point is 1/n s before the frame time.
                // XLDate is the double that ZedGraph uses for dates.
                double time = new XDate(now.AddSeconds(-(double)(samples.Count - i) / samples.Count)).XLDate;
                string[] values = { samples[i].LAValue, samples[i].LBValue, samples[i].LCValue, samples[i].LNValue };
                for (int line = 0; line < lists.Length; line++)
                {
                    double value = 0d;
                    // A value that does not parse, such as "---", is plotted as 0, since TryParse
                    // sets the out value to 0 on failure; parsing uses the current culture's
                    // number format.
                    double.TryParse(values[line], out value);
                    lists[line].Add(time, value);
                }
            }

            ZedGraphControl[] controls = { zedControl1, zedControl2, zedControl3, zedControl4 };
            for (int line = 0; line < controls.Length; line++)
            {
                // With no samples the axis limits keep their previous values, but the refresh
                // below still shows the now empty curve.
                if (lists[line].Count != 0)
                {
                    // The X range runs exactly from the first sample time to the last, so a single
                    // sample makes Min equal to Max.
                    controls[line].GraphPane.XAxis.Scale.Min = lists[line][0].X;
                    controls[line].GraphPane.XAxis.Scale.Max = lists[line][lists[line].Count - 1].X;
                    controls[line].GraphPane.YAxis.Scale.Max = Common.GetYScalMax(lists[line]);
                    controls[line].GraphPane.YAxis.Scale.Min = Common.GetYScalMin(lists[line]);
                }
                // AxisChange recalculates the scales and Refresh repaints; both run for every
                // chart, including empty ones.
                controls[line].AxisChange();
                controls[line].Refresh();
            }
        }

        /// <summary>
        /// Shared Checked handler for the flicker toggles. It rebuilds the rows first, then picks
        /// the function code from the configured frequency, then the column layout from the
        /// sender's name.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            InitData();

            // Any frequency string other than exactly "50Hz" selects Flicker60.
            if (Common.configFreq == "50Hz")
            {
                pageFunctionCode = FunctionCode.Flicker;
            }
            else
            {
                pageFunctionCode = FunctionCode.Flicker60;
            }
            // The sender must be a FrameworkElement. V1 and V2 get layout 4 and V3 to V6 get
            // layout 1; any other name leaves the columns as they were.
            FrameworkElement me = sender as FrameworkElement;
            switch (me.Name)
            {
                case "btnFlickerV1":
                case "btnFlickerV2":
                    this.UpdataListView(4);
                    return;
                case "btnFlickerV3":
                case "btnFlickerV4":
                case "btnFlickerV5":
                case "btnFlickerV6":
                    this.UpdataListView(1);
                    return;
            }
        }
        /// <summary>
        /// Refreshes colors and the config label, clears the selection, then removes the columns of
        /// both GridViews before adding those of the chosen layout. A view the layout does not fill
        /// is left with no columns: listView2 in layout 1 and under V2. Any number other than 1 or
        /// 4 leaves both views empty, and both views must be GridViews.
        /// </summary>
        private void UpdataListView(int number)
        {
            UpdateUI();
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;
            gridView.Columns.Clear();

            GridView gridView2 = listView2.View as GridView;
            gridView2.Columns.Clear();

            switch (number)
            {
                // Builds one name column plus one 400-wide value column bound to Value1, Value2,
                // Value3 or Value4 for L1, L2, L3 or N. The checks run in order, so a later
                // checked toggle would overwrite the settings of an earlier one.
                case 1:
                    GridViewColumn col1 = new GridViewColumn();
                    col1.Header = "";
                    col1.Width = 100;
                    col1.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn col2 = new GridViewColumn();
                    if (btnFlickerV3.IsChecked == true)
                    {
                        col2.Header = "L1";
                        col2.Width = 400;
                        col2.DisplayMemberBinding = new Binding("Value1");
                        col2.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as System.Windows.Style;
                    }
                    if (btnFlickerV4.IsChecked == true)
                    {
                        col2.Header = "L2";
                        col2.Width = 400;
                        col2.DisplayMemberBinding = new Binding("Value2");
                        col2.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as System.Windows.Style;
                    }
                    if (btnFlickerV5.IsChecked == true)
                    {
                        col2.Header = "L3";
                        col2.Width = 400;
                        col2.DisplayMemberBinding = new Binding("Value3");
                        col2.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as System.Windows.Style;
                    }
                    if (btnFlickerV6.IsChecked == true)
                    {
                        col2.Header = "N";
                        col2.Width = 400;
                        col2.DisplayMemberBinding = new Binding("Value4");
                        col2.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as System.Windows.Style;
                    }
                    gridView.Columns.Add(col1);
                    gridView.Columns.Add(col2);

                    // Both layouts give GridL1 to GridL4 one star each, so they share the height
                    // equally.
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    GridL4.Height = new GridLength(1, GridUnitType.Star);
                    break;
                case 4:
                    // V1: listView1 gets the name column plus L1 to L3 at 133 + 133 + 134 = 400
                    // px. listView2 gets the name column plus L1, L2, L3 and N at 100 px each for
                    // the Vrms row.
                    if (btnFlickerV1.IsChecked == true)
                    {
                        GridViewColumn col3 = new GridViewColumn();
                        col3.Header = "";
                        col3.Width = 100;
                        col3.DisplayMemberBinding = new Binding("Name");

                        GridViewColumn col4 = new GridViewColumn();
                        col4.Header = "L1";
                        col4.Width = 133;
                        col4.DisplayMemberBinding = new Binding("Value1");
                        col4.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as System.Windows.Style;

                        GridViewColumn col5 = new GridViewColumn();
                        col5.Header = "L2";
                        col5.Width = 133;
                        col5.DisplayMemberBinding = new Binding("Value2");
                        col5.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as System.Windows.Style;

                        GridViewColumn col6 = new GridViewColumn();
                        col6.Header = "L3";
                        col6.Width = 134;
                        col6.DisplayMemberBinding = new Binding("Value3");
                        col6.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as System.Windows.Style;

                        gridView.Columns.Add(col3);
                        gridView.Columns.Add(col4);
                        gridView.Columns.Add(col5);
                        gridView.Columns.Add(col6);

                        GridViewColumn col7 = new GridViewColumn();
                        col7.Header = "";
                        col7.Width = 100;
                        col7.DisplayMemberBinding = new Binding("Name");

                        GridViewColumn col8 = new GridViewColumn();
                        col8.Header = "L1";
                        col8.Width = 100;
                        col8.DisplayMemberBinding = new Binding("Value1");
                        col8.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as System.Windows.Style;

                        GridViewColumn col9 = new GridViewColumn();
                        col9.Header = "L2";
                        col9.Width = 100;
                        col9.DisplayMemberBinding = new Binding("Value2");
                        col9.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as System.Windows.Style;

                        GridViewColumn col10 = new GridViewColumn();
                        col10.Header = "L3";
                        col10.Width = 100;
                        col10.DisplayMemberBinding = new Binding("Value3");
                        col10.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as System.Windows.Style;

                        GridViewColumn col11 = new GridViewColumn();
                        col11.Header = "N";
                        col11.Width = 100;
                        col11.DisplayMemberBinding = new Binding("Value4");
                        col11.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as System.Windows.Style;

                        gridView2.Columns.Add(col7);
                        gridView2.Columns.Add(col8);
                        gridView2.Columns.Add(col9);
                        gridView2.Columns.Add(col10);
                        gridView2.Columns.Add(col11);
                    }
                    // V2: the same five-column layout goes into listView1, which holds the Arms
                    // row, and listView2 keeps no columns.
                    if (btnFlickerV2.IsChecked == true)
                    {
                        GridViewColumn col7 = new GridViewColumn();
                        col7.Header = "";
                        col7.Width = 100;
                        col7.DisplayMemberBinding = new Binding("Name");

                        GridViewColumn col8 = new GridViewColumn();
                        col8.Header = "L1";
                        col8.Width = 100;
                        col8.DisplayMemberBinding = new Binding("Value1");
                        col8.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as System.Windows.Style;

                        GridViewColumn col9 = new GridViewColumn();
                        col9.Header = "L2";
                        col9.Width = 100;
                        col9.DisplayMemberBinding = new Binding("Value2");
                        col9.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as System.Windows.Style;

                        GridViewColumn col10 = new GridViewColumn();
                        col10.Header = "L3";
                        col10.Width = 100;
                        col10.DisplayMemberBinding = new Binding("Value3");
                        col10.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as System.Windows.Style;

                        GridViewColumn col11 = new GridViewColumn();
                        col11.Header = "N";
                        col11.Width = 100;
                        col11.DisplayMemberBinding = new Binding("Value4");
                        col11.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as System.Windows.Style;

                        gridView.Columns.Add(col7);
                        gridView.Columns.Add(col8);
                        gridView.Columns.Add(col9);
                        gridView.Columns.Add(col10);
                        gridView.Columns.Add(col11);
                    }

                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    GridL4.Height = new GridLength(1, GridUnitType.Star);
                    break;
            }
        }

        /// <summary>
        /// Makes V1 the default view, since InitData and UpdataListView both branch on which toggle
        /// is checked.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnFlickerV1.IsChecked = true;
        }


        /// <summary>
        /// While checked, the button shows the btnHold text and UpdateData leaves the display
        /// unchanged. Unchecking restores the btnRun text and lets new frames through.
        /// </summary>
        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = FindResource("btnHold") as String;
        }

        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = FindResource("btnRun") as String;
        }
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // Sends btnFlickerStart to the owner window's UpdateStatus; the page itself changes
            // nothing here.
            ownerWindow.UpdateStatus(MainWindow.NotifyType.btnFlickerStart);
        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            // Shows the configured nominal voltage, frequency and wiring separated by single
            // spaces.
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);

            // Line colors go onto the curves before Common's chart color scheme is applied.
            UpdataColor();
            UpdataZedGraphColor();
        }
        public void UpdataZedGraphColor()
        {
            // Only zedControl1 is passed to Common's inrush color setup.
            Common.InitZedGraphColorInrush(zedControl1);                    
        }

        /// <summary>
        /// Copies the A, R, G and B channels of each WPF SolidColorBrush resource into a
        /// System.Drawing color, the type ZedGraph curves use. ColorL1 to ColorL4 go to curves 1 to
        /// 4, and each resource must be a SolidColorBrush for these reads to work.
        /// </summary>
        public void UpdataColor()
        {
            System.Windows.Media.SolidColorBrush colorL1 = FindResource("ColorL1") as SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorL2 = FindResource("ColorL2") as SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorL3 = FindResource("ColorL3") as SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorL4 = FindResource("ColorL4") as SolidColorBrush;
            System.Drawing.Color colorN1 = System.Drawing.Color.FromArgb(colorL1.Color.A, colorL1.Color.R, colorL1.Color.G, colorL1.Color.B);
            System.Drawing.Color colorN2 = System.Drawing.Color.FromArgb(colorL2.Color.A, colorL2.Color.R, colorL2.Color.G, colorL2.Color.B);
            System.Drawing.Color colorN3 = System.Drawing.Color.FromArgb(colorL3.Color.A, colorL3.Color.R, colorL3.Color.G, colorL3.Color.B);
            System.Drawing.Color colorN4 = System.Drawing.Color.FromArgb(colorL4.Color.A, colorL4.Color.R, colorL4.Color.G, colorL4.Color.B);
            myCurve1.Color = colorN1;
            myCurve2.Color = colorN2;
            myCurve3.Color = colorN3;
            myCurve4.Color = colorN4;

            // DarkPenColor is converted the same way and kept in PenColor.
            System.Windows.Media.SolidColorBrush penColor = FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(penColor.Color.A, penColor.Color.R, penColor.Color.G, penColor.Color.B);
        }

        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Any mouse movement over the page closes the tooltip.
            tootip.IsOpen = false;
        }
    }
}
