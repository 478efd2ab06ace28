/*
 * Drives a WPF page that shows three-phase unbalance readings in one of two views: tables with
 * four stacked ZedGraph trend charts, or a phasor dial. UpdateData accepts a List<DataModel> only
 * for this page's function code, and ignores it while btnRun is checked. In the table view it
 * fills the HoleRow rows bound to listView1 and listView2, adds a snapshot of the second table to
 * a history of 60 entries, and DrawZedGraph plots the selected row's four values over time. In the
 * dial view it reads magnitudes and angles from fixed positions of the list into LAngel and the
 * labels, and DrawAngel redraws the grid and up to three arrows. btnScopeV1_Checked rebuilds rows
 * and columns through InitData and UpdataListView and empties the history, so stored snapshots
 * keep the current row layout.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using _7760Library;
using NorveVio;
using System.Drawing;
using ZedGraph;
using System.Windows.Forms.Integration;

namespace Pack
{
    /// <summary>
    /// Page_Unbalance_3V.xaml 的互動邏輯
    /// </summary>
    public partial class Page_Unbalance_3V : BasePage
    {
        /// <summary>
        /// ZedGraph curves, one per chart, each created over the matching pData list below.
        /// Refilling a list and refreshing its control redraws the curve, and UpdataColor recolours
        /// all four.
        /// </summary>
        private LineItem myCurve1;
        private LineItem myCurve2;
        private LineItem myCurve3;
        private LineItem myCurve4;
        /// <summary>
        /// holeRows feeds listView1 and hole2Rows feeds listView2, and InitData rebuilds both for
        /// each mode. The order of hole2Rows matters: listView2's selected index is used to pick
        /// the same row out of every stored snapshot.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        public ObservableCollection<HoleRow> hole2Rows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Point lists behind the four curves. DrawZedGraph rebuilds them from storageData, putting
        /// Value1 to Value4 of the selected row into charts 1 to 4.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();
        /// <summary>
        /// Latest list accepted by UpdateData. Fixed positions are read from it: index 0 for the
        /// frequency, and indices 1 to 5 in the dial view.
        /// </summary>
        List<DataModel> dataModels;
        /// <summary>
        /// Arrows for the dial. The list is cleared on every accepted update and refilled only in
        /// the dial view, and DrawAngel draws at most its first three entries.
        /// </summary>
        public List<AngelClass> LAngel = new List<AngelClass>();
        MainWindow ownerWindow = null;
        private ToolTip tootip = new ToolTip();
        /// <summary>
        /// System.Drawing form of the DarkPenColor brush, set channel by channel in UpdataColor.
        /// </summary>
        public System.Drawing.Color PenColor;
        public Page_Unbalance_3V(MainWindow mainWindow)
        {
            InitializeComponent();
            ownerWindow = mainWindow;
            // The observable collections are bound once, so later Clear and Add calls in InitData
            // appear in the lists without rebinding.
            listView1.ItemsSource = holeRows;
            listView2.ItemsSource = hole2Rows;
            // UpdateData acts only on updates whose code equals this value.
            pageFunctionCode = FunctionCode.Unbalance;
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);
            // The four charts share one time range (see DrawZedGraph), so chart 4 carries the
            // visible time axis, and UpdataListView hides the scale numbers on charts 1 to 3.
            zedControl4.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            // Equal left and right margins on all four panes give their plot areas the same
            // horizontal extent over the shared time range.
            zedControl1.GraphPane.SpaceL=50;
            zedControl2.GraphPane.SpaceL=50;
            zedControl3.GraphPane.SpaceL=50;
            zedControl4.GraphPane.SpaceL=50;
            zedControl1.GraphPane.SpaceR=50;
            zedControl2.GraphPane.SpaceR=50;
            zedControl3.GraphPane.SpaceR=50;
            zedControl4.GraphPane.SpaceR=50;
            // Each curve is created over its pData list, so DrawZedGraph only has to refill the
            // list. The red colour given here is replaced when UpdateUI calls UpdataColor.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1,System.Drawing.Color.Red, SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2,System.Drawing.Color.Red, SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3,System.Drawing.Color.Red, SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4,System.Drawing.Color.Red, SymbolType.None);
            // All four charts use one mouse-move handler, which repaints every chart and not only
            // the one under the pointer.
            zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl2.MouseMove += ZedControl1_MouseMove;
            zedControl3.MouseMove += ZedControl1_MouseMove;
            zedControl4.MouseMove += ZedControl1_MouseMove;
            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;
            // This call must follow curve creation: UpdateUI calls UpdataColor, which sets the
            // colours of myCurve1 to myCurve4, and those fields are null before AddCurve.
            UpdateUI();
        }
        /// <summary>
        /// Rebuilds both tables for the checked mode button. V1 gives voltage rows, V2 gives
        /// current rows, and V3 to V6 give voltage and current rows together. Every value starts as
        /// "---" until UpdateData fills it. If no mode button is checked, both tables stay empty.
        /// </summary>
        public void InitData()
        {

            holeRows.Clear();
            hole2Rows.Clear();
            if (btnUnbalanceV1.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Vunbal(%)", NickName = "Unbal(%)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "V fund", NickName = "Vfund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "φV(°)", NickName = "ØV(°)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "RMS(V≃)", NickName = "VRMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            else if (btnUnbalanceV2.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "Aunbal(%)", NickName = "Unbal(%)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "A fund", NickName = "Afund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "φA(°)", NickName = "ØA(°)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "RMS(A≃)", NickName = "ARMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            else if (btnUnbalanceV3.IsChecked == true || btnUnbalanceV4.IsChecked == true || btnUnbalanceV5.IsChecked == true || btnUnbalanceV6.IsChecked == true)
            {
                holeRows.Add(new HoleRow { Name = "unbal(%)", NickName = "Unbal(%)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "V fund", NickName = "Vfund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "φV(°)", NickName = "ØV(°)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "A fund", NickName = "Afund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "φA(°)", NickName = "ØA(°)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "RMS(V≃)", NickName = "VRMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                hole2Rows.Add(new HoleRow { Name = "RMS(A≃)", NickName = "ARMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
        }
        /// <summary>
        /// Handles new readings only when the code matches and btnRun is unchecked. btnShowType
        /// selects the path: unchecked fills the tables and the trend history, checked fills the
        /// dial labels and LAngel. Callers must pass a non-empty List&lt;DataModel&gt;, because the
        /// list is indexed without checks: at index 0 in the table view and up to index 5 in the
        /// dial view.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            if (pageFunctionCode == code)
            {

                // One timestamp for every row of this update, so all values in a snapshot plot at
                // the same x position.
                DateTime oldDay = DateTime.Now;
                // While btnRun is checked, the page keeps its last values and the update is
                // dropped.
                if (btnRun.IsChecked == false)
                {
                    dataModels = data as List<DataModel>;
                    // Cleared on every accepted update, so in the table view the arrow list stays
                    // empty.
                    LAngel.Clear();
                    if (btnShowType.IsChecked == false)
                    {
                        switch (code)
                        {
                            case FunctionCode.Unbalance:
                                foreach (var hole in holeRows)
                                {
                                    // A row that Common.FindData reports as not found is only
                                    // written to the console. It still gets the new timestamp and
                                    // stays in the snapshot.
                                    bool kn = Common.FindData(dataModels, hole);
                                    if (!kn)
                                    {
                                        Console.WriteLine("Not found" + hole.NickName);
                                    }
                                    hole.TimeStamp = oldDay;
                                }
                                foreach (var hole2 in hole2Rows)
                                {
                                    bool kn = Common.FindData(dataModels, hole2);
                                    if (!kn)
                                    {
                                        Console.WriteLine("Not found" + hole2.NickName);
                                    }
                                    hole2.TimeStamp = oldDay;
                                }
                                TxtFreq.Text = dataModels[0].HZValue + "Hz";
                                TxtFreqAngel.Content = dataModels[0].HZValue + "Hz";
                                // The history stores the list returned by Common.CopyList and not
                                // the live hole2Rows collection. The chart is redrawn after
                                // storing, so it includes this update.
                                var hole2Copy = Common.CopyList(hole2Rows.ToList());
                                AddStorageData(hole2Copy);
                                DrawZedGraph();
                                break;
                        }
                    }
                    else
                    {
                        // The frequency comes from entry 0 in both views.
                        TxtFreq.Text = dataModels[0].HZValue + "Hz";
                        TxtFreqAngel.Content = dataModels[0].HZValue + "Hz";
                        // Voltage dial: angles come from entry 3 and magnitudes from entry 2. Each
                        // arrow's length is its magnitude divided by the largest one. For example,
                        // 230, 115 and 230 give scales 1, 0.5 and 1.
                        if (btnUnbalanceV1.IsChecked == true)
                        {
                            double V1L = 0;
                            double V2L = 0;
                            double V3L = 0;
                            double A1L = 0;
                            double A2L = 0;
                            double A3L = 0;
                            double.TryParse(dataModels[3].LAValue, out V1L);
                            double.TryParse(dataModels[3].LBValue, out V2L);
                            double.TryParse(dataModels[3].LCValue, out V3L);
                            double.TryParse(dataModels[2].LAValue, out A1L);
                            double.TryParse(dataModels[2].LBValue, out A2L);
                            double.TryParse(dataModels[2].LCValue, out A3L);
                            List<double> Angellist = new List<double>() { V1L, V2L, V3L };
                            List<double> Scallist = new List<double>() { A1L, A2L, A3L };
                            double ScaleMax = Scallist.Max();
                            // If the largest magnitude is 0, for instance because every value
                            // failed to parse and TryParse left 0, no arrows are added and the
                            // dial shows only its grid.
                            if (ScaleMax != 0)
                            {
                                for (int i = 0; i < Angellist.Count; i++)
                                {
                                    AngelClass kl = new AngelClass();
                                    kl.Angel = Angellist[i];
                                    kl.Scale = Scallist[i] / ScaleMax;
                                    LAngel.Add(kl);
                                }
                            }

                            lblV1.Content = string.Format("|V1|=");
                            lblV2.Content = string.Format("|V2|=");
                            lblV3.Content = string.Format("|V3|=");
                            lblA1.Content = string.Format("φV1=");
                            lblA2.Content = string.Format("φV2=");
                            lblA3.Content = string.Format("φV3=");
                            lblV11.Content = string.Format("{0} V", dataModels[2].LAValue);
                            lblV22.Content = string.Format("{0} V", dataModels[2].LBValue);
                            lblV33.Content = string.Format("{0} V", dataModels[2].LCValue);
                            lblA11.Content = string.Format("{0} °", dataModels[3].LAValue);
                            lblA22.Content = string.Format("{0} °", dataModels[3].LBValue);
                            lblA33.Content = string.Format("{0} °", dataModels[3].LCValue);
                            // The V3 to V5 branches hide the third label pair and lblL3/lblL4, so
                            // the V1 and V2 branches must make them visible again.
                            lblV3.Visibility = Visibility.Visible;
                            lblA3.Visibility = Visibility.Visible;
                            lblV33.Visibility = Visibility.Visible;
                            lblA33.Visibility = Visibility.Visible;
                            lblU1.Content = string.Format("{0}", dataModels[1].LAValue);
                            lblL1.Tag = "L1";
                            lblL1.Content = string.Format("{0} V", dataModels[2].LAValue);
                            lblL2.Tag = "L2";
                            lblL2.Content = string.Format("{0} V", dataModels[2].LBValue);
                            lblL3.Tag = "L3";
                            lblL3.Content = string.Format("{0} V", dataModels[2].LCValue);
                            lblL4.Tag = "N";
                            lblL4.Content = string.Format("{0} V", dataModels[2].LNValue);
                            lblL3.Visibility = Visibility.Visible;
                            lblL4.Visibility = Visibility.Visible;
                        }
                        // This starts a separate if chain. The V3, V4 and V5 branches below are
                        // tested only when V2 is unchecked, independently of the V1 branch above.
                        if (btnUnbalanceV2.IsChecked == true)
                        {
                            double A1L = 0;
                            double A2L = 0;
                            double A3L = 0;
                            double AA1L = 0;
                            double AA2L = 0;
                            double AA3L = 0;
                            // Current dial: angles come from entry 5 and magnitudes from entry 4,
                            // normalised to the largest magnitude in the same way as the voltage
                            // dial.
                            double.TryParse(dataModels[5].LAValue, out A1L);
                            double.TryParse(dataModels[5].LBValue, out A2L);
                            double.TryParse(dataModels[5].LCValue, out A3L);
                            double.TryParse(dataModels[4].LAValue, out AA1L);
                            double.TryParse(dataModels[4].LBValue, out AA2L);
                            double.TryParse(dataModels[4].LCValue, out AA3L);
                            List<double> Angellist = new List<double>() { A1L, A2L, A3L };
                            List<double> Scallist = new List<double>() { AA1L, AA2L, AA3L };
                            double ScaleMax = Scallist.Max();
                            if (ScaleMax != 0)
                            {
                                for (int i = 0; i < Angellist.Count; i++)
                                {
                                    AngelClass kl = new AngelClass();
                                    kl.Angel = Angellist[i];
                                    kl.Scale = Scallist[i] / ScaleMax;
                                    LAngel.Add(kl);
                                }
                            }
                            lblV1.Content = string.Format("|A1|=");
                            lblV2.Content = string.Format("|A2|=");
                            lblV3.Content = string.Format("|A3|=");
                            lblA1.Content = string.Format("φA1=");
                            lblA2.Content = string.Format("φA2=");
                            lblA3.Content = string.Format("φA3=");
                            // lblU1 is cleared here and set again further down from entry 1's LC
                            // value, and that later assignment is what the label shows.
                            lblU1.Content = string.Format("");
                            lblV11.Content = string.Format("{0} A", dataModels[4].LAValue);
                            lblV22.Content = string.Format("{0} A", dataModels[4].LBValue);
                            lblV33.Content = string.Format("{0} A", dataModels[4].LCValue);
                            lblA11.Content = string.Format("{0} °", dataModels[5].LAValue);
                            lblA22.Content = string.Format("{0} °", dataModels[5].LBValue);
                            lblA33.Content = string.Format("{0} °", dataModels[5].LCValue);
                            lblV3.Visibility = Visibility.Visible;
                            lblA3.Visibility = Visibility.Visible;
                            lblV33.Visibility = Visibility.Visible;
                            lblA33.Visibility = Visibility.Visible;
                            lblU1.Content = string.Format("{0}", dataModels[1].LCValue);
                            lblL1.Tag = "L1";
                            lblL1.Content = string.Format("{0} A", dataModels[4].LAValue);
                            lblL2.Tag = "L2";
                            lblL2.Content = string.Format("{0} A", dataModels[4].LBValue);
                            lblL3.Tag = "L3";
                            lblL3.Content = string.Format("{0} A", dataModels[4].LCValue);
                            lblL4.Tag = "N";
                            lblL4.Content = string.Format("{0} A", dataModels[4].LNValue);
                            lblL3.Visibility = Visibility.Visible;
                            lblL4.Visibility = Visibility.Visible;
                        }
                        else if (btnUnbalanceV3.IsChecked == true)
                        {
                            lblV1.Content = string.Format("|V1|=");
                            lblV2.Content = string.Format("|A1|=");
                            lblV11.Content = string.Format("{0} V", dataModels[2].LAValue);
                            lblV22.Content = string.Format("{0} A", dataModels[4].LAValue);
                            lblV3.Content = "";
                            lblV33.Content = "";
                            lblV3.Visibility = Visibility.Hidden;
                            lblV33.Visibility = Visibility.Hidden;
                            lblA1.Content = string.Format("φA1-V1");
                            lblA2.Content = string.Format("φA1=");
                            double V1L = 0;
                            double AA1L = 0;
                            double A11L = 0;
                            double.TryParse(dataModels[5].LAValue, out V1L);
                            double.TryParse(dataModels[3].LAValue, out AA1L);
                            // The difference is not wrapped into any range, so 10 minus 350 gives
                            // −340, and the label shows "-340.0°".
                            A11L = V1L - AA1L;
                            AngelClass kl = new AngelClass();
                            kl.Angel = A11L;
                            kl.Scale = 1;
                            LAngel.Add(kl);
                            AngelClass kl2 = new AngelClass();
                            kl2.Angel = V1L;
                            kl2.Scale = 1;
                            LAngel.Add(kl2);
                            lblA11.Content = string.Format("{0}°", A11L.ToString("F1"));
                            lblA22.Content = string.Format("{0}°", dataModels[5].LAValue);
                            lblA3.Content = "";
                            lblA33.Content = "";
                            lblA3.Visibility = Visibility.Hidden;
                            lblA33.Visibility = Visibility.Hidden;
                            lblU1.Content = string.Format("");
                            // Both tags read L1 because this view pairs the voltage and the
                            // current of the same conductor.
                            lblL1.Tag = "L1";
                            lblL1.Content = string.Format("{0} V", dataModels[2].LAValue);
                            lblL2.Tag = "L1";
                            lblL2.Content = string.Format("{0} A", dataModels[4].LAValue);
                            lblL3.Tag = "";
                            lblL3.Content = string.Format("");
                            // Hidden in the single-phase views and made visible again by the V1
                            // and V2 branches.
                            lblL3.Visibility = Visibility.Hidden;
                            lblL4.Tag = "";
                            lblL4.Content = "";
                            lblL4.Visibility = Visibility.Hidden;
                        }
                        else if (btnUnbalanceV4.IsChecked == true)
                        {
                            lblV1.Content = string.Format("|V2|=");
                            lblV2.Content = string.Format("|A2|=");
                            lblV11.Content = string.Format("{0} V", dataModels[2].LBValue);
                            lblV22.Content = string.Format("{0} A", dataModels[4].LBValue);
                            lblV3.Content = "";
                            lblV33.Content = "";
                            lblV3.Visibility = Visibility.Hidden;
                            lblV33.Visibility = Visibility.Hidden;
                            lblA1.Content = string.Format("φA2-V2");
                            lblA2.Content = string.Format("φA2=");
                            double V1L = 0;
                            double AA1L = 0;
                            double A11L = 0;
                            double.TryParse(dataModels[5].LBValue, out V1L);
                            double.TryParse(dataModels[3].LBValue, out AA1L);
                            A11L = V1L - AA1L;
                            AngelClass kl = new AngelClass();
                            kl.Angel = A11L;
                            kl.Scale = 1;
                            LAngel.Add(kl);
                            AngelClass kl2 = new AngelClass();
                            kl2.Angel = V1L;
                            kl2.Scale = 1;
                            LAngel.Add(kl2);
                            lblA11.Content = string.Format("{0}°", A11L.ToString("F1"));
                            lblA22.Content = string.Format("{0}°", dataModels[5].LBValue);
                            lblA3.Content = "";
                            lblA33.Content = "";
                            lblA3.Visibility = Visibility.Hidden;
                            lblA33.Visibility = Visibility.Hidden;
                            lblU1.Content = string.Format("");
                            lblL1.Tag = "L2";
                            lblL1.Content = string.Format("{0} V", dataModels[2].LBValue);
                            lblL2.Tag = "L2";
                            lblL2.Content = string.Format("{0} A", dataModels[4].LBValue);
                            lblL3.Tag = "";
                            lblL3.Content = string.Format("");
                            lblL3.Visibility = Visibility.Hidden;
                            lblL4.Tag = "";
                            lblL4.Content = "";
                            lblL4.Visibility = Visibility.Hidden;
                        }
                        else if (btnUnbalanceV5.IsChecked == true)
                        {
                            lblV1.Content = string.Format("|V3|=");
                            lblV2.Content = string.Format("|A3|=");
                            lblV11.Content = string.Format("{0} V", dataModels[2].LCValue);
                            lblV22.Content = string.Format("{0} A", dataModels[4].LCValue);
                            lblV3.Content = "";
                            lblV33.Content = "";
                            lblV3.Visibility = Visibility.Hidden;
                            lblV33.Visibility = Visibility.Hidden;
                            lblA1.Content = string.Format("φA3-V3");
                            lblA2.Content = string.Format("φA3=");
                            double V1L = 0;
                            double AA1L = 0;
                            double A11L = 0;
                            double.TryParse(dataModels[5].LCValue, out V1L);
                            double.TryParse(dataModels[3].LCValue, out AA1L);
                            A11L = V1L - AA1L;
                            AngelClass kl = new AngelClass();
                            kl.Angel = A11L;
                            kl.Scale = 1;
                            LAngel.Add(kl);
                            AngelClass kl2 = new AngelClass();
                            kl2.Angel = V1L;
                            kl2.Scale = 1;
                            LAngel.Add(kl2);
                            lblA11.Content = string.Format("{0}°", A11L.ToString("F1"));
                            lblA22.Content = string.Format("{0}°", dataModels[5].LCValue);
                            lblA3.Content = "";
                            lblA33.Content = "";
                            lblA3.Visibility = Visibility.Hidden;
                            lblA33.Visibility = Visibility.Hidden;
                            lblU1.Content = string.Format("");
                            lblL1.Tag = "L3";
                            lblL1.Content = string.Format("{0} V", dataModels[2].LCValue);
                            lblL2.Tag = "L3";
                            lblL2.Content = string.Format("{0} A", dataModels[4].LCValue);
                            lblL3.Tag = "";
                            lblL3.Content = string.Format("");
                            lblL3.Visibility = Visibility.Hidden;
                            lblL4.Tag = "";
                            lblL4.Content = "";
                            lblL4.Visibility = Visibility.Hidden;
                        }
                        // Runs after LAngel and the labels are set. With no V1 to V5 button
                        // checked, LAngel stays empty and only the grid is drawn.
                        DrawAngel();
                    }
                }
            }
        }
        private int ignoreDataCount = 0;
        /// <summary>
        /// History length. AddStorageData keeps the newest 60 snapshots, and DrawZedGraph uses the
        /// same count as the initial width of the time axis in seconds.
        /// </summary>
        private int storageCount = 60;
        /// <summary>
        /// Each entry is one snapshot of hole2Rows. Indexing by listView2's selected row is valid
        /// only while all entries share the current row order, which is why btnScopeV1_Checked
        /// empties this list.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Appends a snapshot and drops the oldest one when full. With 60 stored, the 61st call
        /// removes index 0 first, so the count stays at 60 and the entries stay in arrival order.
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
        /// For each snapshot, takes the row selected in listView2, uses its timestamp as x and
        /// Value1 to Value4 as y for charts 1 to 4, then sets shared x ranges and per-chart y
        /// ranges. With no selection it selects row 0 instead and plots nothing this time.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            if (listView2.SelectedIndex != -1)
            {
                int itemIndex = listView2.SelectedIndex;
                foreach (List<HoleRow> hole in storageData)
                {
                    var item = hole[itemIndex];
                    XDate xValue = new XDate(item.TimeStamp);
                    double yValue = 0;
                    // TryParse sets yValue to 0 on failure, so placeholder text such as "---"
                    // plots as a point at 0 rather than being skipped.
                    double.TryParse(item.Value1, out yValue);
                    pData1.Add(new PointPair(xValue, yValue));
                    double.TryParse(item.Value2, out yValue);
                    pData2.Add(new PointPair(xValue, yValue));
                    double.TryParse(item.Value3, out yValue);
                    pData3.Add(new PointPair(xValue, yValue));
                    double.TryParse(item.Value4, out yValue);
                    pData4.Add(new PointPair(xValue, yValue));
                }
                // Only pData1 is checked because all four lists get exactly one point per
                // snapshot. The y limits come from Common.GetYScalMax and Common.GetYScalMin for
                // each chart.
                if (pData1.Count != 0)
                {
                    zedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData1);
                    zedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData1);
                    zedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData2);
                    zedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData2);
                    zedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData3);
                    zedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData3);
                    zedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData4);
                    zedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData4);
                    zedControl1.GraphPane.CurveList[0].Points = pData1;
                }
                // Default x window for an empty history: from now to 61 seconds later.
                // XDate.AddSeconds changes the value in place.
                XDate xminScale = new XDate(DateTime.Now);
                XDate xmaxScale = new XDate(DateTime.Now);
                xmaxScale.AddSeconds(storageCount + 1);
                if (storageData.Count != 0)
                {
                    // While the history is filling, the window is fixed from 1 second before the
                    // first point to 60 seconds after it, so new points move rightward without
                    // rescaling. For example, a first point at t gives t−1 s to t+60 s. Once 60
                    // snapshots are held, the window spans the first to the last point and scrolls
                    // with each update.
                    if (storageData.Count < storageCount)
                    {
                        xminScale = new XDate(pData1[0].X);
                        xmaxScale = new XDate(pData1[0].X);
                        xmaxScale.AddSeconds(storageCount);
                        xminScale.AddSeconds(-1);
                    }
                    else
                    {
                        xminScale = new XDate(pData1[0].X);
                        xmaxScale = new XDate(pData1[pData1.Count - 1].X);
                    }

                }
                // All four charts get the same x range, so a given time lines up vertically across
                // them.
                zedControl1.GraphPane.XAxis.Scale.Min = xminScale;
                zedControl1.GraphPane.XAxis.Scale.Max = xmaxScale;
                zedControl2.GraphPane.XAxis.Scale.Min = xminScale;
                zedControl2.GraphPane.XAxis.Scale.Max = xmaxScale;
                zedControl3.GraphPane.XAxis.Scale.Min = xminScale;
                zedControl3.GraphPane.XAxis.Scale.Max = xmaxScale;
                zedControl4.GraphPane.XAxis.Scale.Min = xminScale;
                zedControl4.GraphPane.XAxis.Scale.Max = xmaxScale;
                // AxisChange recomputes axis layout after the scale edits, and Refresh repaints
                // with the new points.
                zedControl1.AxisChange();
                zedControl1.Refresh();
                zedControl2.AxisChange();
                zedControl2.Refresh();
                zedControl3.AxisChange();
                zedControl3.Refresh();
                zedControl4.AxisChange();
                zedControl4.Refresh(); 
            }
            else
            {
                // Selecting row 0 gives the next call a row to plot. An empty listView2 leaves the
                // charts cleared.
                if(listView2.Items.Count!=0)
                {
                    listView2.SelectedIndex = 0;
                }
            }
        }
        // Toggle picture button on click and unclick
        private void btnShowType_Checked(object sender, RoutedEventArgs e)
        {
            // Entering the dial view always leaves hold, so updates are accepted again.
            btnRun.IsChecked = false;
            gridScope.Visibility = Visibility.Hidden;
            gridAngel.Visibility = Visibility.Visible;
            // UpdateData has no dial branch for V6, so that button is hidden in this view, along
            // with the frequency box.
            btnUnbalanceV6.Visibility = Visibility.Hidden;
            borderFreq.Visibility = Visibility.Hidden;
            // The dial labels are blanked until the next update fills them for the chosen mode.
            lblV1.Content = string.Format("");
            lblV2.Content = string.Format("");
            lblV3.Content = string.Format("");
            lblA1.Content = string.Format("");
            lblA2.Content = string.Format("");
            lblA3.Content = string.Format("");
            lblU1.Content = "";
            lblV3.Visibility = Visibility.Visible;
            lblA3.Visibility = Visibility.Visible;
            // Emptying the point lists drops the trend data left over from the table view.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            zedControl1.GraphPane.CurveList[0].Clear();
            // Selects V1 so the dial starts in a defined mode. WPF raises Checked only if V1 was
            // not already checked.
            btnUnbalanceV1.IsChecked = true;
        }

        private void btnShowType_Unchecked(object sender, RoutedEventArgs e)
        {
            // Returning to the table view leaves hold, shows the scope grid, V6 and the frequency
            // box, and selects V1 again.
            btnRun.IsChecked = false;
            gridScope.Visibility = Visibility.Visible;
            gridAngel.Visibility = Visibility.Hidden;
            btnUnbalanceV6.Visibility = Visibility.Visible;
            btnUnbalanceV1.IsChecked = true;
            borderFreq.Visibility = Visibility.Visible;
        }

        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            // Rebuilds the rows for the newly checked mode, then resets hold and empties the
            // history. Old snapshots have the previous row layout, and DrawZedGraph indexes every
            // snapshot by listView2's selected row.
            InitData();

            UpdateUI();
            btnRun.IsChecked = false;
            storageData.Clear();
            // Columns are rebuilt after the rows so both follow the same checked button.
            UpdataListView(3);
            // Redraws the dial with whatever LAngel holds now. The next accepted update refills
            // it.
            DrawAngel();
            UpdateUI();
        }
        /// <summary>
        /// Recreates the columns of both list views for the checked mode. In V1/V2 mode, listView1
        /// shows two value columns and listView2 shows L1, L2, L3 and N from Value1 to Value4. In
        /// V3 to V6 mode, listView1 shows four value columns and listView2 shows one wide column
        /// for the chosen conductor. It then resets chart fonts and axis visibility and repaints
        /// the charts.
        /// </summary>
        private void UpdataListView(int number)
        {
            // Clears listView1's selection before its columns are replaced.
            listView1.SelectedIndex = -1;
            GridView gd = listView1.View as GridView;
            gd.Columns.Clear();
            GridView gd2 = listView2.View as GridView;
            gd2.Columns.Clear();
            if (btnUnbalanceV1.IsChecked == true || btnUnbalanceV2.IsChecked == true)
            {
                GridViewColumn gv1 = new GridViewColumn();
                gv1.Header = "";
                gv1.Width = 100;
                gv1.DisplayMemberBinding = new Binding("Name");
                GridViewColumn gv2 = new GridViewColumn();
                gv2.Header = btnUnbalanceV1.IsChecked == true ? "Vneg" : "Aneg";
                gv2.Width = 200;
                // For V2, the columns bind Value3 and Value4, matching the Aneg and Azero headers
                // used in the V3 to V6 layout.
                gv2.DisplayMemberBinding = btnUnbalanceV1.IsChecked == true ? new Binding("Value1") : new Binding("Value3");
                gv2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                GridViewColumn gv3 = new GridViewColumn();
                gv3.Header = btnUnbalanceV1.IsChecked == true ? "Vzero" : "Azero";
                gv3.Width = 200;
                gv3.DisplayMemberBinding = btnUnbalanceV1.IsChecked == true ? new Binding("Value2") : new Binding("Value4");
                gv3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                gd.Columns.Add(gv1);
                gd.Columns.Add(gv2);
                gd.Columns.Add(gv3);
                GridViewColumn gv7 = new GridViewColumn();
                gv7.Header = "";
                gv7.Width = 100;
                gv7.DisplayMemberBinding = new Binding("Name");
                GridViewColumn gv4 = new GridViewColumn();
                gv4.Header = "L1";
                gv4.Width = 100;
                gv4.DisplayMemberBinding = new Binding("Value1");
                gv4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                GridViewColumn gv5 = new GridViewColumn();
                gv5.Header = "L2";
                gv5.Width = 100;
                gv5.DisplayMemberBinding = new Binding("Value2");
                gv5.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                GridViewColumn gv6 = new GridViewColumn();
                gv6.Header = "L3";
                gv6.Width = 100;
                gv6.DisplayMemberBinding = new Binding("Value3");
                gv6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                GridViewColumn gv9 = new GridViewColumn();
                gv9.Header = "N";
                gv9.Width = 100;
                gv9.DisplayMemberBinding = new Binding("Value4");
                gv9.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                gd2.Columns.Add(gv7);
                gd2.Columns.Add(gv4);
                gd2.Columns.Add(gv5);
                gd2.Columns.Add(gv6);
                gd2.Columns.Add(gv9);
                // All four chart rows get an equal star share of the height.
                GridL1.Height = new GridLength(1, GridUnitType.Star);
                GridL2.Height = new GridLength(1, GridUnitType.Star);
                GridL3.Height = new GridLength(1, GridUnitType.Star);
                GridL4.Height = new GridLength(1, GridUnitType.Star);
                zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl1.GraphPane.XAxis.IsVisible = true;
                zedControl2.GraphPane.XAxis.IsVisible = true;
                zedControl3.GraphPane.XAxis.IsVisible = true;
                zedControl4.GraphPane.XAxis.IsVisible = true;
                // Only chart 4 shows x scale numbers. Charts 1 to 3 keep the axis line but hide
                // its labels.
                zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            }
            else if (btnUnbalanceV3.IsChecked == true || btnUnbalanceV4.IsChecked == true || btnUnbalanceV5.IsChecked == true || btnUnbalanceV6.IsChecked == true)
            {
                GridViewColumn gv1 = new GridViewColumn();
                gv1.Header = "";
                gv1.Width = 100;
                gv1.DisplayMemberBinding = new Binding("Name");
                GridViewColumn gv2 = new GridViewColumn();
                gv2.Header = "Vneg";
                gv2.Width = 100;
                gv2.DisplayMemberBinding = new Binding("Value1");
                gv2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                GridViewColumn gv3 = new GridViewColumn();
                gv3.Header = "Vzero";
                gv3.Width = 100;
                gv3.DisplayMemberBinding = new Binding("Value2");
                gv3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                GridViewColumn gv4 = new GridViewColumn();
                gv4.Header = "Aneg";
                gv4.Width = 100;
                gv4.DisplayMemberBinding = new Binding("Value3");
                gv4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                GridViewColumn gv5 = new GridViewColumn();
                gv5.Header = "Azero";
                gv5.Width = 100;
                gv5.DisplayMemberBinding = new Binding("Value4");
                gv5.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                gd.Columns.Add(gv1);
                gd.Columns.Add(gv2);
                gd.Columns.Add(gv3);
                gd.Columns.Add(gv4);
                gd.Columns.Add(gv5);
                GridViewColumn gv7 = new GridViewColumn();
                gv7.Header = "";
                gv7.Width = 100;
                gv7.DisplayMemberBinding = new Binding("Name");
                // Only the checked conductor's column is added, after the shared name column gv7.
                // Each column is 400 wide and bound to Value1, Value2, Value3 or Value4 for L1,
                // L2, L3 or N.
                if (btnUnbalanceV3.IsChecked == true)
                {
                    GridViewColumn gv6 = new GridViewColumn();
                    gv6.Header = "L1";
                    gv6.Width = 400;
                    gv6.DisplayMemberBinding = new Binding("Value1");
                    gv6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    gd2.Columns.Add(gv7);
                    gd2.Columns.Add(gv6);

                }
                if (btnUnbalanceV4.IsChecked == true)
                {
                    GridViewColumn gv6 = new GridViewColumn();
                    gv6.Header = "L2";
                    gv6.Width = 400;
                    gv6.DisplayMemberBinding = new Binding("Value2");
                    gv6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    gd2.Columns.Add(gv7);
                    gd2.Columns.Add(gv6);
                }
                if (btnUnbalanceV5.IsChecked == true)
                {
                    GridViewColumn gv6 = new GridViewColumn();
                    gv6.Header = "L3";
                    gv6.Width = 400;
                    gv6.DisplayMemberBinding = new Binding("Value3");
                    gv6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    gd2.Columns.Add(gv7);
                    gd2.Columns.Add(gv6);
                }
                if (btnUnbalanceV6.IsChecked == true)
                {
                    GridViewColumn gv6 = new GridViewColumn();
                    gv6.Header = "N";
                    gv6.Width = 400;
                    gv6.DisplayMemberBinding = new Binding("Value4");
                    gv6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                    gd2.Columns.Add(gv7);
                    gd2.Columns.Add(gv6);
                }
                GridL1.Height = new GridLength(1, GridUnitType.Star);
                GridL2.Height = new GridLength(1, GridUnitType.Star);
                GridL3.Height = new GridLength(1, GridUnitType.Star);
                GridL4.Height = new GridLength(1, GridUnitType.Star);
                zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl1.GraphPane.XAxis.IsVisible = true;
                zedControl2.GraphPane.XAxis.IsVisible = true;
                zedControl3.GraphPane.XAxis.IsVisible = true;
                zedControl4.GraphPane.XAxis.IsVisible = true;
                zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                zedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
            }
            // Both layouts end by letting every chart recompute its axes and repaint with the new
            // font and axis settings.
            zedControl1.AxisChange();
            zedControl1.Refresh();
            zedControl2.AxisChange();
            zedControl2.Refresh();
            zedControl3.AxisChange();
            zedControl3.Refresh();
            zedControl4.AxisChange();
            zedControl4.Refresh();
        }
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting this raises btnShowType_Checked, if it was not already checked, so the page
            // opens in the dial view.
            btnShowType.IsChecked = true;
        }
        
        /// <summary>
        /// Adds one arrow to borderA. The shaft runs from the centre along +x to radius × Scale −
        /// 10, and two head strokes run from the tip to points 10 px further back and 8 px to
        /// either side, all rotated by Angel degrees about the centre. WPF's y axis points down, so
        /// positive angles turn clockwise on screen. For example, radius 100 and Scale 0.5 put the
        /// tip 40 px from the centre.
        /// </summary>
        public void DrawArrow(AngelClass angel, System.Windows.Media.SolidColorBrush color)
        {
            // 计算半径
            double radius = Math.Min(borderA.ActualHeight / 2, borderA.ActualWidth / 2);

            // 创建箭头路径
            System.Windows.Shapes.Path arrowPath = new System.Windows.Shapes.Path
            {
                Stroke = color,
                StrokeThickness = 2
            };

            // 定义箭头的形状
            PathGeometry arrowGeometry = new PathGeometry();

            //需要旋转與放大
            LineGeometry lg1 = new LineGeometry(new System.Windows.Point(borderA.ActualWidth / 2, borderA.ActualHeight / 2),
           new System.Windows.Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10, borderA.ActualHeight / 2),
           new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2));
            arrowGeometry.AddGeometry(lg1);
            //需要旋转
            RotateTransform rotateUpper = new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2);
            // Each head stroke starts at the shaft's end point and uses the same rotation centre
            // and angle, so the head stays attached at any angle.
            LineGeometry lg2Upper = new LineGeometry(new System.Windows.Point(borderA.ActualWidth / 2 - 10 + radius * angel.Scale, borderA.ActualHeight / 2),
                   new System.Windows.Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10 - 10, borderA.ActualHeight / 2 - 8), rotateUpper);
            arrowGeometry.AddGeometry(lg2Upper);

            RotateTransform rotateLower = new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2);
            LineGeometry lg2Lower = new LineGeometry(new System.Windows.Point(borderA.ActualWidth / 2 - 10 + radius * angel.Scale, borderA.ActualHeight / 2),
                new System.Windows.Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10 - 10, borderA.ActualHeight / 2 + 8), rotateLower);
            arrowGeometry.AddGeometry(lg2Lower);
            // 将箭头几何体设置为路径的数据
            arrowPath.Data = arrowGeometry;

            // 将路径添加到Canvas中
            borderA.Children.Add(arrowPath);
        }
        /// <summary>
        /// The dial geometry is computed from ActualWidth and ActualHeight, so it is rebuilt
        /// whenever the page's rendered size changes.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            DrawAngel();
        }
        /// <summary>
        /// Works only in the dial view. It clears borderB and draws the grid: 12 dashed spokes 30°
        /// apart, a circle 10 px inside the radius, and labels for 0°, 120° and 240°. It then
        /// clears borderA and draws one arrow per LAngel entry. borderA and borderB each take their
        /// radius from their own size.
        /// </summary>
        private void DrawAngel()
        {
            if (btnShowType.IsChecked == true)
            {
                borderB.Children.Clear();
                double radius = Math.Min(borderB.ActualHeight / 2, borderB.ActualWidth / 2);
                // Draw lines from the center to the vertices
                Grid Gr = new Grid();
                System.Windows.Shapes.Path Angel1 = new System.Windows.Shapes.Path();
                Angel1.Stroke = this.FindResource("DarkForeground4") as System.Windows.Media.SolidColorBrush;
                Angel1.StrokeThickness = 2;
                Angel1.StrokeDashArray = new System.Windows.Media.DoubleCollection { 4, 1 };
                PathGeometry joinLinesGeometry = new PathGeometry();
                // Spokes at 0, 30, …, 330 degrees, each a horizontal line from the centre rotated
                // about the centre point.
                for (int i = 0; i < 12; i++)
                {
                    LineGeometry joinLineGeometry = new LineGeometry(new System.Windows.Point(borderB.ActualWidth / 2, borderB.ActualHeight / 2),
                   new System.Windows.Point(borderB.ActualWidth / 2 + radius, borderB.ActualHeight / 2), new RotateTransform(30 * i, borderB.ActualWidth / 2, borderB.ActualHeight / 2));
                    joinLinesGeometry.AddGeometry(joinLineGeometry);
                }
                Angel1.Data = joinLinesGeometry;
                // Draw the circle
                System.Windows.Shapes.Path circl = new System.Windows.Shapes.Path();
                RenderOptions.SetBitmapScalingMode(circl, BitmapScalingMode.HighQuality);
                circl.StrokeThickness = 1;
                circl.Stroke = this.FindResource("DarkForeground4") as System.Windows.Media.SolidColorBrush;
                PathGeometry circleGeometry = new PathGeometry();
                EllipseGeometry ellipseGeometry = new EllipseGeometry(new System.Windows.Point(borderB.ActualWidth / 2, borderB.ActualHeight / 2), radius - 10, radius - 10);
                circleGeometry.AddGeometry(ellipseGeometry);
                circl.Data = circleGeometry;

                System.Windows.Controls.Label lb = new System.Windows.Controls.Label();
                lb.VerticalContentAlignment = VerticalAlignment.Center;
                lb.Height = 40;
                lb.Content = "0°";
                lb.FontSize = 20;
                lb.Foreground = this.FindResource("DarkForeground3") as System.Windows.Media.SolidColorBrush;
                borderB.Children.Add(lb);
                // The 0° label sits just outside the radius on the right, vertically centred on
                // the centre line.
                Canvas.SetLeft(lb, borderB.ActualWidth / 2 + radius);
                Canvas.SetTop(lb, borderB.ActualHeight / 2 - lb.Height / 2);

                System.Windows.Controls.Label lb2 = new System.Windows.Controls.Label();
                lb2.VerticalContentAlignment = VerticalAlignment.Center;
                lb2.Height = 40;
                lb2.Content = "120°";
                lb2.FontSize = 20;
                lb2.Foreground = this.FindResource("DarkForeground3") as System.Windows.Media.SolidColorBrush;
                // lb2 is offset by half its height along the 120° direction. With a height of 40,
                // sin 120° gives about +17.3 px across and cos 120° gives +10 px down. Its
                // RenderTransform then rotates it by 120° about a point radius pixels to its left
                // in its own coordinates, swinging it round the dial.
                double x1 = Math.Sin(120 * Math.PI / 180);
                Canvas.SetLeft(lb2, borderB.ActualWidth / 2 + radius + x1 * lb2.Height / 2);
                Canvas.SetTop(lb2, borderB.ActualHeight / 2 + -(Math.Cos(120 * Math.PI / 180) * (lb2.Height / 2)));
                RotateTransform rotateTransform = new RotateTransform(120, -radius, 0);
                lb2.RenderTransform = rotateTransform;
                borderB.Children.Add(lb2);

                System.Windows.Controls.Label lb3 = new System.Windows.Controls.Label();
                lb3.VerticalContentAlignment = VerticalAlignment.Center;
                lb3.Height = 40;
                lb3.Content = "240°";
                lb3.FontSize = 20;
                lb3.Foreground = this.FindResource("DarkForeground3") as System.Windows.Media.SolidColorBrush;
                // Same placement for 240°: sin gives about −17.3 px across and cos gives +10 px
                // down, and the rotation is by 240° about the same relative point.
                Canvas.SetLeft(lb3, borderB.ActualWidth / 2 + radius + Math.Sin(240 * Math.PI / 180) * (lb3.Height / 2));
                Canvas.SetTop(lb3, borderB.ActualHeight / 2 - Math.Cos(240 * Math.PI / 180) * (lb3.Height / 2));
                RotateTransform rotateTransform2 = new RotateTransform(240, -radius, 0);
                lb3.RenderTransform = rotateTransform2;
                borderB.Children.Add(lb3);

                // Add the path to the canvas
                borderB.Children.Add(Angel1);
                borderB.Children.Add(circl);
                // borderA holds only arrows, so clearing it removes the previous update's arrows
                // before the current ones are drawn.
                borderA.Children.Clear();
                for (int i = 0; i < LAngel.Count; i++)
                {
                    // Colours follow list position: entries 0, 1 and 2 use ColorL1, ColorL2 and
                    // ColorL3, and any later entries get no arrow.
                    if (i == 0)
                        DrawArrow(LAngel[0], this.FindResource("ColorL1") as System.Windows.Media.SolidColorBrush);
                    else if (i == 1)
                        DrawArrow(LAngel[1], this.FindResource("ColorL2") as System.Windows.Media.SolidColorBrush);
                    else if (i == 2)
                        DrawArrow(LAngel[2], this.FindResource("ColorL3") as System.Windows.Media.SolidColorBrush);
                }
            }
        }
        // Toggle picture button on click and unclick
        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            // The button text switches to the btnHold resource string. UpdateData drops incoming
            // data while this button is checked.
            btnRun.Content = this.FindResource("btnHold") as string;
        }

        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking restores the btnRun text, and UpdateData accepts data again.
            btnRun.Content = this.FindResource("btnRun") as string;
        }
        #region ZedControl
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Repaints all four charts, then passes the event to DrawLine with the chart that
            // raised it as the sender.
            zedControl1.CreateGraphics().Dispose();
            zedControl2.CreateGraphics().Dispose();
            zedControl3.CreateGraphics().Dispose();
            zedControl4.CreateGraphics().Dispose();
            zedControl1.Refresh();
            zedControl2.Refresh();
            zedControl3.Refresh();
            zedControl4.Refresh();
            DrawLine(sender, e);
        }
        #endregion

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // Hides or shows gridMeter only. Data handling and charts are unaffected.
            gridMeter.Visibility = Visibility.Hidden;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        private void listView2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing another row in listView2 replots the whole history for that row.
            DrawZedGraph();
        }
        public override void UpdateUI()
        {
            base.UpdateUI();
            // The configuration label is refreshed from Common's nominal voltage, frequency and
            // wiring settings before the colours are reapplied.
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            UpdataColor();
            UpdataZedGraphColor();
        }
        public void UpdataColor()
        {
            // Each of these resources must be a SolidColorBrush, because the result of the as-cast
            // is used without a null check.
            System.Windows.Media.SolidColorBrush brs1 = this.FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush brs2 = this.FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush brs3 = this.FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush brs4 = this.FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;
            // ZedGraph curves take System.Drawing.Color, so each WPF brush colour is copied
            // channel by channel, alpha included.
            System.Drawing.Color L1 = System.Drawing.Color.FromArgb(brs1.Color.A, brs1.Color.R, brs1.Color.G, brs1.Color.B);
            System.Drawing.Color L2 = System.Drawing.Color.FromArgb(brs2.Color.A, brs2.Color.R, brs2.Color.G, brs2.Color.B);
            System.Drawing.Color L3 = System.Drawing.Color.FromArgb(brs3.Color.A, brs3.Color.R, brs3.Color.G, brs3.Color.B);
            System.Drawing.Color L4 = System.Drawing.Color.FromArgb(brs4.Color.A, brs4.Color.R, brs4.Color.G, brs4.Color.B);
            myCurve1.Color = L1;
            myCurve2.Color = L2;
            myCurve3.Color = L3;
            myCurve4.Color = L4;
            System.Windows.Media.SolidColorBrush brs5 = this.FindResource("DarkPenColor") as System.Windows.Media.SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(brs5.Color.A, brs5.Color.R, brs5.Color.G, brs5.Color.B);
        }
        public void UpdataZedGraphColor()
        {
            // Runs after UpdataColor within UpdateUI and applies Common's colour scheme to each
            // chart's pane and axes.
            Common.InitZedGraphColorInrush(zedControl1);
            Common.InitZedGraphColorInrush(zedControl2);
            Common.InitZedGraphColorInrush(zedControl3);
            Common.InitZedGraphColorInrush(zedControl4);
        }

        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse movement over the page closes the tootip popup.
            tootip.IsOpen = false;
        }
    }
}
