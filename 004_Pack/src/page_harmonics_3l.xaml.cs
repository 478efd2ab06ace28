/*
 * Shows harmonic measurements as a table and a ZedGraph bar chart, switching between the S, V and
 * A modes and between all lines or one of L1, L2, L3 and N. Every mode or line toggle lands in
 * btnScopeV1_Checked, which rebuilds the rows through InitData and the table columns through
 * UpdataListView. UpdateData fills those same rows from incoming measurement lists, but only while
 * btnRun is unchecked. It then gathers the H1 to H50 rows and draws one histogram for each checked
 * line toggle. UpdataColor turns brush resources into chart colours; it needs myCurve1 to exist
 * already, so UpdateUI may only run after the curve is added.
 */
using GBLibrary;
using _7760Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using ZedGraph;
using System.Drawing;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;

namespace Pack
{
    /// <summary>
    /// Interaction logic for page_harmonics_3l.xaml
    /// </summary>
    public partial class Page_Harmonics_3L : BasePage
    {
        /// <summary>
        /// Bound to listView1 as its ItemsSource, so the Clear and Add calls in InitData appear in
        /// the table directly; UpdateData reads and fills the same rows.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        MainWindow ownerWindow = null;
        /// <summary>
        /// The single line curve added in the constructor on pData1; UpdataColor keeps its colour
        /// equal to L1.
        /// </summary>
        LineItem myCurve1;

        /// <summary>
        /// pData1 is the point list handed to AddCurve for myCurve1.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();

        /// <summary>
        /// System.Drawing colours for ZedGraph, copied from the ColorL1 to ColorL4 brushes by
        /// UpdataColor; UpdateData passes them to DrawHistograms in the order L1, L2, L3, N.
        /// </summary>
        Color CurveColor1;
        Color CurveColor2;
        Color CurveColor3;
        Color CurveColorN;
        /// <summary>
        /// Copied from the DarkPenColor brush resource each time UpdataColor runs.
        /// </summary>
        public Color PenColor;
        /// <summary>
        /// Matches row names H1(%f) to H50(%f); since the pattern requires digits right after H,
        /// "THD(%f)" and "DC(%f)" are not matched, so only harmonic orders reach the chart.
        /// </summary>
        Regex harmReg = new Regex("H[0-9]{1,2}\\(%f\\)");
        /// <summary>
        /// Finds the first run of one or two digits, for example "12" in "H12(%f)".
        /// </summary>
        Regex harmReg2 = new Regex("[0-9]{1,2}");
        /// <summary>
        /// Harmonic rows collected afresh in every UpdateData call, in table order.
        /// </summary>
        List<HoleRow> listHarm = new List<HoleRow>();
        List<System.Drawing.Color> listColors = new List<System.Drawing.Color>();
        ToolTip tootip = new ToolTip();

        /// <summary>
        /// Builds the chart with X from 0 to 51, so bars for orders 1 to 50 have a margin on both
        /// sides, and Y from 0 to 100.
        /// </summary>
        public Page_Harmonics_3L(MainWindow mainWindow)
        {
            InitializeComponent();

            ownerWindow = mainWindow;

            Common.InitZedGraph(zedControl1);

            zedControl1.GraphPane.XAxis.Scale.Min = 0;
            zedControl1.GraphPane.XAxis.Scale.Max = 51;
            zedControl1.GraphPane.YAxis.Scale.Min = 0;
            zedControl1.GraphPane.YAxis.Scale.Max = 100;

            zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize1;
            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize1;

            // Must be bound before InitData fills the collection so the first rows show without a
            // rebind.
            listView1.ItemsSource = holeRows;


            // Starts in the voltage mode, the same one BasePage_Loaded selects by checking
            // btnHarmonicsV.
            pageFunctionCode = FunctionCode.HarmonicsV;

            Common.InitZedGraph(zedControl1);
            InitData();
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, Color.Red, SymbolType.None);
            zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl1.IsShowContextMenu = false;

            // Has to follow AddCurve: UpdataColor sets myCurve1.Color, and with myCurve1 still
            // null that line would throw a NullReferenceException.
            UpdateUI();

        }

        /// <summary>
        /// Empties holeRows and appends one block of rows for each checked mode and line
        /// combination. An S block has THD, DC and H1 to H50, which makes 52 rows. A V or A block
        /// for L1 to L3 adds RMS, the fundamental and Vd or Ad, which makes 55 rows. The N block
        /// (V5) leaves out Vd or Ad, which makes 54 rows. The ifs are independent, so each checked
        /// combination appends its own block, and with no mode checked the table stays empty.
        /// </summary>
        public void InitData()
        {
            holeRows.Clear();
            // Casting the nullable IsChecked to bool throws InvalidOperationException if a toggle
            // is ever in the indeterminate (null) state; the same holds for every cast like this
            // on this page.
            if ((bool)btnHarmonicsS.IsChecked)
            {
                if ((bool)btnHarmonicsV1.IsChecked)
                {
                    // Every value column starts as "---" and keeps it until measurement data is
                    // found for the row.
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    // The loop runs i from 1 to 50, so it produces H1 to H50, which the X axis
                    // range of 0 to 51 fits.
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
                if ((bool)btnHarmonicsV2.IsChecked || (bool)btnHarmonicsV3.IsChecked || (bool)btnHarmonicsV4.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
            }

            if ((bool)btnHarmonicsV.IsChecked)
            {
                if ((bool)btnHarmonicsV1.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(V≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Vfund", NickName = $"Vfund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Vd", NickName = "Vd", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
                if ((bool)btnHarmonicsV2.IsChecked || (bool)btnHarmonicsV3.IsChecked || (bool)btnHarmonicsV4.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(V≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Vfund", NickName = $"Vfund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Vd", NickName = "Vd", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
                // Only the voltage and current modes have an N block; the S mode hides
                // btnHarmonicsV5.
                if ((bool)btnHarmonicsV5.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(V≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Vfund", NickName = $"Vfund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
            }

            if ((bool)btnHarmonicsA.IsChecked)
            {
                if ((bool)btnHarmonicsV1.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(A≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = $"Afund", NickName = $"Afund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Ad", NickName = "Ad", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
                if ((bool)btnHarmonicsV2.IsChecked || (bool)btnHarmonicsV3.IsChecked || (bool)btnHarmonicsV4.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(A≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = $"Afund", NickName = $"Afund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "Ad", NickName = "Ad", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
                if ((bool)btnHarmonicsV5.IsChecked)
                {
                    holeRows.Add(new HoleRow { Name = "RMS(A≃)", NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = $"Afund", NickName = $"Afund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "THD(%f)", NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "DC(%f)", NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    for (int i = 1; i < 51; i++)
                    {
                        holeRows.Add(new HoleRow { Name = $"H{i}(%f)", NickName = $"H{i}%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                }
            }
        }     

        /// <summary>
        /// Ignores the data while btnRun is checked, so the table and chart freeze on the last
        /// values. For the three harmonic codes it passes each row to Common.FindData and logs the
        /// NickName of any row that finds no data. It collects rows whose Name matches harmReg and
        /// draws them for each checked line toggle, passing index 0 to 4 for L1, L2, L3, N and V5.
        /// Example: in S mode with only L1 checked there are 52 rows, so listHarm gets the 50
        /// harmonic rows and one histogram is drawn with index 0. Other codes change nothing except
        /// clearing listHarm.
        /// </summary>
        public override void UpdateData(FunctionCode code, Object data, string msg = "")
        {
            if ((bool)!btnRun.IsChecked)
            {
                // Cleared on every accepted update so rows from earlier frames do not pile up in
                // the chart.
                listHarm.Clear();
                switch (code)
                {                    
                    case FunctionCode.HarmonicsA:
                    case FunctionCode.HarmonicsS:
                    case FunctionCode.HarmonicsV:                        
                        // The as-cast gives null when data is not a List<DataModel>, and that null
                        // is what FindData then receives.
                        List<DataModel> datas = data as List<DataModel>;
                        for (int i = 0; i < holeRows.Count; i++)
                        {
                            bool ret = Common.FindData(datas, holeRows[i]);
                            if (!ret)
                            {
                                Console.WriteLine("Not found" + holeRows[i].NickName);
                            }
                            if (harmReg.IsMatch(holeRows[i].Name))
                            {
                                // Extracts the order, such as "7" from "H7(%f)".
                                string number = harmReg2.Match(holeRows[i].Name).Value;
                                listHarm.Add(holeRows[i]);
                            }
                        }
                        // Rebuilt on each update so the histograms use the colours set by the
                        // latest UpdataColor call.
                        listColors = new List<System.Drawing.Color> { CurveColor1, CurveColor2, CurveColor3, CurveColorN };
                        if ((bool)btnHarmonicsV1.IsChecked)
                        {
                            Common.DrawHistograms(listHarm, 0, zedControl1, listColors);
                        }
                        if ((bool)btnHarmonicsV2.IsChecked)
                        {
                            Common.DrawHistograms(listHarm, 1, zedControl1, listColors);
                        }
                        if ((bool)btnHarmonicsV3.IsChecked)
                        {
                            Common.DrawHistograms(listHarm, 2, zedControl1, listColors);
                        }
                        if ((bool)btnHarmonicsV4.IsChecked)
                        {
                            Common.DrawHistograms(listHarm, 3, zedControl1, listColors);
                        }
                        if ((bool)btnHarmonicsV5.IsChecked)
                        {
                            Common.DrawHistograms(listHarm, 4, zedControl1, listColors);
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Shared Checked handler for the mode toggles (S, V, A) and the line toggles (V1 to V5),
        /// chosen by the sender's Name. It rebuilds the rows first and releases btnRun so new data
        /// is accepted again. A mode change sets the function code, notifies the main window and
        /// selects the all-lines toggle V1. If V1 was not already checked, that raises V1's Checked
        /// event and comes back here through the btnHarmonicsV1 case. The last step sets the number
        /// of value columns: 3 for S, 4 otherwise, and 1 for a single line.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            InitData();
            // Unchecking btnRun puts back the Run caption and lets UpdateData take data again, so
            // the new rows start filling right away.
            btnRun.IsChecked = false;

            FrameworkElement fe = sender as FrameworkElement;
            switch (fe.Name)
            {
                case "btnHarmonicsV":
                    pageFunctionCode = FunctionCode.HarmonicsV;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnHarmonicsV);
                    btnHarmonicsV1.IsChecked = true;
                    btnHarmonicsV5.Visibility = Visibility.Visible;
                    UpdataListView(4);
                    break;

                case "btnHarmonicsS":
                    pageFunctionCode = FunctionCode.HarmonicsS;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnHarmonicsS);
                    btnHarmonicsV1.IsChecked = true;
                    // The S mode has no N values (its view has three line columns), so the N
                    // toggle is hidden.
                    btnHarmonicsV5.Visibility = Visibility.Hidden;
                    UpdataListView(3);
                    break;

                case "btnHarmonicsA":
                    pageFunctionCode = FunctionCode.HarmonicsA;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnHarmonicsA);
                    btnHarmonicsV1.IsChecked = true;
                    btnHarmonicsV5.Visibility = Visibility.Visible;
                    UpdataListView(4);
                    break;

                // All lines: S mode shows L1 to L3, and the other modes add the N column.
                case "btnHarmonicsV1":
                    if ((bool)btnHarmonicsS.IsChecked)
                    {
                        UpdataListView(3);
                    }
                    else
                    {
                        UpdataListView(4);
                    }
                    break;

                // Each single-line toggle gives a view with one value column; UpdataListView picks
                // which Value property it binds from the toggle states.
                case "btnHarmonicsV2":
                    UpdataListView(1);
                    break;

                case "btnHarmonicsV3":
                    UpdataListView(1);
                    break;

                case "btnHarmonicsV4":
                    UpdataListView(1);
                    break;

                case "btnHarmonicsV5":
                    UpdataListView(1);
                    break;
            }
        }

        /// <summary>
        /// Replaces the GridView columns with a Name column plus 1, 3 or 4 value columns; any other
        /// number leaves the view with no columns. The widths add up to 500 in every layout:
        /// 100+400, 100+133+133+134, or 100+4×100.
        /// </summary>
        void UpdataListView(int number)
        {
            // Runs UpdateUI first so the config label and colours are current whenever the layout
            // changes.
            UpdateUI();
            // Clears the selection, because the selected row may no longer exist once the rows and
            // columns have changed.
            listView1.SelectedIndex = -1;
            GridView grid = (GridView)listView1.View;
            grid.Columns.Clear();

            switch (number)
            {
                case 1:
                    GridViewColumn column1 = new GridViewColumn();
                    column1.Header = "";
                    column1.Width = 100;
                    column1.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column2 = new GridViewColumn();
                    // The ifs run in L1, L2, L3, N order and each overwrites column2, so the last
                    // checked toggle decides the binding. With none checked the column has no
                    // header and no binding.
                    if ((bool)btnHarmonicsV2.IsChecked)
                    {
                        column2.Header = "L1";
                        column2.Width = 400;
                        column2.DisplayMemberBinding = new Binding("Value1");
                        column2.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;
                    }
                    if ((bool)btnHarmonicsV3.IsChecked)
                    {
                        column2.Header = "L2";
                        column2.Width = 400;
                        column2.DisplayMemberBinding = new Binding("Value2");
                        column2.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;
                    }
                    if ((bool)btnHarmonicsV4.IsChecked)
                    {
                        column2.Header = "L3";
                        column2.Width = 400;
                        column2.DisplayMemberBinding = new Binding("Value3");
                        column2.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;
                    }
                    if ((bool)btnHarmonicsV5.IsChecked)
                    {
                        column2.Header = "N";
                        column2.Width = 400;
                        column2.DisplayMemberBinding = new Binding("Value4");
                        column2.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as Style;
                    }

                    grid.Columns.Add(column1);
                    grid.Columns.Add(column2);
                    break;

                // Three line columns for the S mode, bound to Value1 to Value3, with the third
                // made 1 wider so the total stays 500.
                case 3:
                    GridViewColumn column3 = new GridViewColumn();
                    column3.Header = "";
                    column3.Width = 100;
                    column3.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column4 = new GridViewColumn();
                    column4.Header = "L1";
                    column4.Width = 133;
                    column4.DisplayMemberBinding = new Binding("Value1");
                    column4.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn column5 = new GridViewColumn();
                    column5.Header = "L2";
                    column5.Width = 133;
                    column5.DisplayMemberBinding = new Binding("Value2");
                    column5.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn column6 = new GridViewColumn();
                    column6.Header = "L3";
                    column6.Width = 134;
                    column6.DisplayMemberBinding = new Binding("Value3");
                    column6.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                    grid.Columns.Add(column3);
                    grid.Columns.Add(column4);
                    grid.Columns.Add(column5);
                    grid.Columns.Add(column6);
                    break;

                // Four line columns for the V and A modes, with N bound to Value4.
                case 4:
                    GridViewColumn column7 = new GridViewColumn();
                    column7.Header = "";
                    column7.Width = 100;
                    column7.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column8 = new GridViewColumn();
                    column8.Header = "L1";
                    column8.Width = 100;
                    column8.DisplayMemberBinding = new Binding("Value1");
                    column8.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn column9 = new GridViewColumn();
                    column9.Header = "L2";
                    column9.Width = 100;
                    column9.DisplayMemberBinding = new Binding("Value2");
                    column9.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn column10 = new GridViewColumn();
                    column10.Header = "L3";
                    column10.Width = 100;
                    column10.DisplayMemberBinding = new Binding("Value3");
                    column10.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn column11 = new GridViewColumn();
                    column11.Header = "N";
                    column11.Width = 100;
                    column11.DisplayMemberBinding = new Binding("Value4");
                    column11.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as Style;

                    grid.Columns.Add(column7);
                    grid.Columns.Add(column8);
                    grid.Columns.Add(column9);
                    grid.Columns.Add(column10);
                    grid.Columns.Add(column11);
                    break;
            }
        }



        /// <summary>
        /// Checking btnHarmonicsV drives the first setup through the shared Checked handler's
        /// btnHarmonicsV case: voltage mode, all lines and a four-column table.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnHarmonicsV.IsChecked = true;
        }

        /// <summary>
        /// While checked, the button shows the btnHold string resource and UpdateData drops
        /// incoming data.
        /// </summary>
        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = FindResource("btnHold") as string;
        }

        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = FindResource("btnRun") as string;
        }

        /// <summary>
        /// ZedGraph is a Windows Forms control, so this handler takes
        /// System.Windows.Forms.MouseEventArgs, not the WPF MouseEventArgs used by
        /// BasePage_MouseMove.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DrawLine(sender, e);
        }

        /// <summary>
        /// Refreshes the base page, then the configuration label, then the curve colours, and
        /// finally the chart's own colour scheme.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            // Shows nominal voltage, frequency and wiring from Common's configuration fields,
            // separated by spaces.
            lblConfig.Content = $"{Common.configVnom} {Common.configFreq} {Common.configWiring}";

            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Copies the A, R, G and B channels of each WPF brush into a System.Drawing colour for
        /// ZedGraph. If a resource is missing or is not a SolidColorBrush, the as-cast yields null
        /// and reading its Color throws.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush brush = FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush brush1 = FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush brush2 = FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush brush3 = FindResource("ColorL4") as SolidColorBrush;

            CurveColor1 = System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
            CurveColor2 = System.Drawing.Color.FromArgb(brush1.Color.A, brush1.Color.R, brush1.Color.G, brush1.Color.B);
            CurveColor3 = System.Drawing.Color.FromArgb(brush2.Color.A, brush2.Color.R, brush2.Color.G, brush2.Color.B);
            CurveColorN = System.Drawing.Color.FromArgb(brush3.Color.A, brush3.Color.R, brush3.Color.G, brush3.Color.B);

            // The single line curve always takes the L1 colour.
            myCurve1.Color = CurveColor1;

            SolidColorBrush brush4 = FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(brush4.Color.A, brush4.Color.R, brush4.Color.G, brush4.Color.B);
        }

        /// <summary>
        /// Applies Common's colour setup to the chart; UpdateUI calls it after the curve colours
        /// have been set.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColor(zedControl1);
        }


        /// <summary>
        /// Any mouse move over the page closes tootip.
        /// </summary>
        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // The table and the chart share a cell, and the chart's WindowsFormsHost would cover
            // the table, so the toggle shows one of them at a time.
            gridMeter.Visibility = Visibility.Hidden;
            wfHost.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Unchecked brings back the table and hides the chart host, the reverse of
        /// btnHide_Checked.
        /// </summary>
        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
            wfHost.Visibility = Visibility.Hidden;
        }
    }
}
