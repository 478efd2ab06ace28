/*
 * Takes measurement frames and shows them on a WPF page, either as scope waveforms on a ZedGraph
 * control or as a phasor diagram drawn on two canvases. UpdateData is the entry point. While the
 * run/hold button is unchecked, it takes a List<DataModel> frame and fills the readout labels from
 * fixed row indexes. In waveform view it then rescales the sample rows through DrawLine; in phasor
 * view it builds the LAngel list that DrawAngel and DrawArrow paint. The view mode lives in
 * pageFunctionCode, which btnScopeV1_Checked sets from the button the user checked and reports to
 * the owner window; the incoming function code only decides whether a frame is taken at all.
 * Per-channel min, max and peak fields are reset and refilled on each waveform frame before
 * DrawLine reads them.
 */
using _7760Library;
using NorveVio;
using PQ;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using ZedGraph;
using Label = System.Windows.Controls.Label;

namespace Pack
{
    /// <summary>
    /// Page_Scope_4V.xaml 的交互逻辑
    /// </summary>
    public partial class Page_Scope_4V : BasePage
    {
        /// <summary>
        /// Four ZedGraph curves, one per channel. DrawLine reaches them through GraphPane.CurveList
        /// by index 0 to 3, in the order the constructor adds them. UpdataColor recolors them from
        /// the theme resources.
        /// </summary>
        LineItem myCurve1, myCurve2, myCurve3, myCurve4;

        //数据点容器
        private PointPairList pData1 = new PointPairList();
        private PointPairList pData2 = new PointPairList();
        private PointPairList pData3 = new PointPairList();
        private PointPairList pData4 = new PointPairList();

        //测量数据的模型集合
        private List<DataModel> dataModels;

        /// <summary>
        /// Set by UpdataColor from the DarkPenColor resource, converted to a System.Drawing color
        /// with its alpha kept.
        /// </summary>
        public System.Drawing.Color PenColor;

        /// <summary>
        /// Phasors for the diagram. The list is cleared at the top of every accepted frame in both
        /// views, then filled with up to three entries: Angel in degrees and Scale as a fraction of
        /// the longest arrow. DrawAngel draws only entries 0, 1 and 2.
        /// </summary>
        public List<AngelClass> LAngel = new List<AngelClass>();

        //当前窗体的引用
        private MainWindow ownerWindow = null;

        //坐标最大值
        private float maxValue1 = float.MinValue;
        /// <summary>
        /// Per-channel sample extremes for the current frame, here and in the three groups below.
        /// They start inverted, max at float.MinValue and min at float.MaxValue, so the first
        /// parsed sample replaces both. If a frame has no sample rows they keep these starting
        /// values.
        /// </summary>
        private float minValue1 = float.MaxValue;
        /// <summary>
        /// Peak values read from header rows 14 and 15, or rows 16 and 17 for the second channel in
        /// the single-phase views. float.TryParse leaves 0 here when the text does not parse.
        /// </summary>
        private float peakMax1 = 0;
        private float peakMin1 = 0;

        private float maxValue2 = float.MinValue;
        private float minValue2 = float.MaxValue;
        private float peakMax2 = 0;
        private float peakMin2 = 0;

        private float maxValue3 = float.MinValue;
        private float minValue3 = float.MaxValue;
        private float peakMax3 = 0;
        private float peakMin3 = 0;

        private float maxValue4 = float.MinValue;
        private float minValue4 = float.MaxValue;
        private float peakMax4 = 0;
        private float peakMin4 = 0;

        private float MaxAngelV = 0;

        /// <summary>
        /// Closed by BasePage_MouseMove whenever the mouse moves over the page.
        /// </summary>
        private ToolTip tootip = new ToolTip();

        public Page_Scope_4V(MainWindow mainWindow)
        {
            this.InitializeComponent();
            this.ownerWindow = mainWindow;
            // The pane is set up by Common.InitZedGraphScope before any curve is added to it.
            Common.InitZedGraphScope(zedControl1);
            // Curves start red with no symbols. Their real channel colors come from UpdateUI
            // below, which must run after these four AddCurve calls because UpdataColor writes to
            // myCurve1 to myCurve4.
            this.myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.None);
            this.myCurve2 = zedControl1.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.None);
            this.myCurve3 = zedControl1.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.None);
            this.myCurve4 = zedControl1.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.None);
            // ZedGraph is a WinForms control, so this subscribes with a System.Windows.Forms mouse
            // handler, not the WPF one used by BasePage_MouseMove.
            this.zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl1.IsShowContextMenu = false;

            // UpdateUI also writes the header labels and reapplies the graph colors through
            // Common.InitZedGraphColorScope, so it comes before the font sizes are set.
            this.UpdateUI();

            // Tick-label font size for both axes is taken from Common.FontSize1, narrowed from its
            // stored type to float.
            zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
        }

        /// <summary>
        /// Only the seven scope function codes are handled; any other code is ignored. data must be
        /// a List&lt;DataModel&gt;: another type becomes null through the as-cast, and the first
        /// row index then throws. Which rows are read and which curves are drawn depends on
        /// pageFunctionCode, not on code, so a frame of any of these codes is laid out for the
        /// page's current mode.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            // btnRun checked means hold, so the frame is dropped and the screen keeps its last
            // picture. A null IsChecked also fails this test, so only an explicit false lets
            // frames through.
            if (btnRun.IsChecked == false)
            {
                switch (code)
                {
                    case FunctionCode.Scope4V:
                    case FunctionCode.Scope4A:
                    case FunctionCode.Scope3U:
                    case FunctionCode.ScopeL1:
                    case FunctionCode.ScopeL2:
                    case FunctionCode.ScopeL3:
                    case FunctionCode.ScopeN:
                        dataModels = data as List<DataModel>;
                        // Emptied for every accepted frame in both views. In waveform view it
                        // stays empty, so a later DrawAngel call has no arrows until a phasor
                        // frame arrives.
                        LAngel.Clear();
                        // Unchecked btnShowType is the waveform view. Checked, or null, goes to
                        // the phasor branch below.
                        if (btnShowType.IsChecked == false)
                        {
                            // Each frame is drawn from scratch, not appended. The point lists and
                            // curve 0 are emptied, and every channel's min, max and peak return to
                            // their starting values before any row is read.
                            pData1.Clear();
                            pData2.Clear();
                            pData3.Clear();
                            pData4.Clear();
                            zedControl1.GraphPane.CurveList[0].Clear();
                            maxValue1 = float.MinValue;
                            minValue1 = float.MaxValue;
                            peakMax1 = 0;
                            peakMin1 = 0;

                            maxValue2 = float.MinValue;
                            minValue2 = float.MaxValue;
                            peakMax2 = 0;
                            peakMin2 = 0;

                            maxValue3 = float.MinValue;
                            minValue3 = float.MaxValue;
                            peakMax3 = 0;
                            peakMin3 = 0;

                            maxValue4 = float.MinValue;
                            minValue4 = float.MaxValue;
                            peakMax4 = 0;
                            peakMin4 = 0;
                            // The branch follows the page mode. Header rows read under the readout
                            // toggles: 6, 8 and 11 for the V set; 7, 9 and 12 for the A set; 4, 10
                            // and 13 for the U set. Rows 14 and 15 hold peaks, and waveform
                            // samples follow later in the list.
                            switch (pageFunctionCode)
                            {
                                case FunctionCode.Scope4V:
                                case FunctionCode.Scope3U:
                                    // Scope4V and Scope3U share this case. btnScopeV1 picks the
                                    // four-channel V layout and btnScopeV2 the three-channel U
                                    // layout, and the two blocks run in that order. Nothing is
                                    // drawn when neither button is checked.
                                    if (btnScopeV1.IsChecked == true || btnScopeV2.IsChecked == true)
                                    {
                                        if (btnScopeV1.IsChecked == true)
                                        {
                                            // The three readout toggles are tested in turn. When
                                            // more than one is checked, the last one (THD) decides
                                            // the text; when none is checked, the labels keep
                                            // their previous content.
                                            if (btnRMS.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0} V", dataModels[6].LAValue);
                                                lblScopeL2.Content = string.Format("{0} V", dataModels[6].LBValue);
                                                lblScopeL3.Content = string.Format("{0} V", dataModels[6].LCValue);
                                                lblScopeL4.Content = string.Format("{0} V", dataModels[6].LNValue);
                                            }
                                            if (btnCF.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0}", dataModels[8].LAValue);
                                                lblScopeL2.Content = string.Format("{0}", dataModels[8].LBValue);
                                                lblScopeL3.Content = string.Format("{0}", dataModels[8].LCValue);
                                                lblScopeL4.Content = string.Format("{0}", dataModels[8].LNValue);
                                            }
                                            if (btnTHD.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0} %f", dataModels[11].LAValue);
                                                lblScopeL2.Content = string.Format("{0} %f", dataModels[11].LBValue);
                                                lblScopeL3.Content = string.Format("{0} %f", dataModels[11].LCValue);
                                                lblScopeL4.Content = string.Format("{0} %f", dataModels[11].LNValue);
                                            }
                                            // The bottom readouts always show the row 6 values,
                                            // whatever readout toggle is active.
                                            lblValue1.Content = string.Format("V1={0}V", dataModels[6].LAValue);
                                            lblValue2.Content = string.Format("V2={0}V", dataModels[6].LBValue);
                                            lblValue3.Content = string.Format("V3={0}V", dataModels[6].LCValue);
                                            lblValue4.Content = string.Format("VN={0}V", dataModels[6].LNValue);

                                            // All four readout labels show in this layout, undoing
                                            // the collapse done by the three-channel and
                                            // single-phase layouts.
                                            lblScopeL1.Visibility = Visibility.Visible;
                                            lblScopeL2.Visibility = Visibility.Visible;
                                            lblScopeL3.Visibility = Visibility.Visible;
                                            lblScopeL4.Visibility = Visibility.Visible;

                                            // Rows 14 and 15 give each channel's peak max and min.
                                            // DrawLine passes them to ScopeFun together with the
                                            // sample extremes found below.
                                            float.TryParse(dataModels[14].LAValue, out peakMax1);
                                            float.TryParse(dataModels[14].LBValue, out peakMax2);
                                            float.TryParse(dataModels[14].LCValue, out peakMax3);
                                            float.TryParse(dataModels[14].LNValue, out peakMax4);

                                            float.TryParse(dataModels[15].LAValue, out peakMin1);
                                            float.TryParse(dataModels[15].LBValue, out peakMin2);
                                            float.TryParse(dataModels[15].LCValue, out peakMin3);
                                            float.TryParse(dataModels[15].LNValue, out peakMin4);
                                            // Samples begin at the first row at or after 16 whose
                                            // LineName is empty. Example: with 40 rows and row 20
                                            // the first unnamed one, start becomes 20 and rows 20
                                            // to 39 are plotted. If no row from 16 on is unnamed,
                                            // start stays 16 and every row from 16 is taken as a
                                            // sample.
                                            int start = 16;
                                            for (int i = start; i < dataModels.Count; i++)
                                            {
                                                if (dataModels[i].LineName == "")
                                                {
                                                    start = i;
                                                    break;
                                                }
                                            }

                                            // This first pass over the samples finds each
                                            // channel's min and max. It must finish before
                                            // DrawLine, which scales every point against these
                                            // totals. Text that does not parse counts as 0, so it
                                            // can pull the min or max toward zero.
                                            for (int j = start; j < dataModels.Count; j++)
                                            {
                                                float j1 = 0;
                                                float.TryParse(dataModels[j].LAValue, out j1);
                                                float j2 = 0;
                                                float.TryParse(dataModels[j].LBValue, out j2);
                                                float j3 = 0;
                                                float.TryParse(dataModels[j].LCValue, out j3);
                                                float j4 = 0;
                                                float.TryParse(dataModels[j].LNValue, out j4);
                                                maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                                minValue1 = minValue1 < j1 ? minValue1 : j1;
                                                maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                                minValue2 = minValue2 < j2 ? minValue2 : j2;
                                                maxValue3 = maxValue3 > j3 ? maxValue3 : j3;
                                                minValue3 = minValue3 < j3 ? minValue3 : j3;
                                                maxValue4 = maxValue4 > j4 ? maxValue4 : j4;
                                                minValue4 = minValue4 < j4 ? minValue4 : j4;
                                            }

                                            // One call per channel: curves 0 to 3 read LAValue,
                                            // LBValue, LCValue and LNValue of each sample row.
                                            // lineType 0 selects the voltage scaling function in
                                            // DrawLine.
                                            DrawLine(0, 0, dataModels, start, dataModels.Count);
                                            DrawLine(1, 0, dataModels, start, dataModels.Count);
                                            DrawLine(2, 0, dataModels, start, dataModels.Count);
                                            DrawLine(3, 0, dataModels, start, dataModels.Count);
                                        }
                                        if (btnScopeV2.IsChecked == true)
                                        {
                                            // Three-channel U layout. It has no fourth channel, so
                                            // only three peak pairs, three sample columns and
                                            // three curves are used, and the fourth readout is
                                            // collapsed below.
                                            if (btnRMS.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0} V", dataModels[4].LAValue);
                                                lblScopeL2.Content = string.Format("{0} V", dataModels[4].LBValue);
                                                lblScopeL3.Content = string.Format("{0} V", dataModels[4].LCValue);
                                                lblScopeL4.Content = string.Format("{0} V", dataModels[4].LNValue);
                                            }
                                            if (btnCF.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0}", dataModels[10].LAValue);
                                                lblScopeL2.Content = string.Format("{0}", dataModels[10].LBValue);
                                                lblScopeL3.Content = string.Format("{0}", dataModels[10].LCValue);
                                                lblScopeL4.Content = string.Format("{0}", dataModels[10].LNValue);
                                            }
                                            if (btnTHD.IsChecked == true)
                                            {
                                                lblScopeL1.Content = string.Format("{0} %f", dataModels[13].LAValue);
                                                lblScopeL2.Content = string.Format("{0} %f", dataModels[13].LBValue);
                                                lblScopeL3.Content = string.Format("{0} %f", dataModels[13].LCValue);
                                                lblScopeL4.Content = string.Format("{0} %f", dataModels[13].LNValue);
                                            }
                                            // The bottom readouts and the RMS labels above both
                                            // show the U magnitudes of row 4.
                                            lblValue1.Content = string.Format("U1={0}V", dataModels[4].LAValue);
                                            lblValue2.Content = string.Format("U2={0}V", dataModels[4].LBValue);
                                            lblValue3.Content = string.Format("U3={0}V", dataModels[4].LCValue);
                                            // The fourth bottom readout is blanked rather than
                                            // hidden, so its place in the row stays.
                                            lblValue4.Content = "";
                                            lblScopeL1.Visibility = Visibility.Visible;
                                            lblScopeL2.Visibility = Visibility.Visible;
                                            lblScopeL3.Visibility = Visibility.Visible;
                                            lblScopeL4.Visibility = Visibility.Collapsed;

                                            // Peaks come from the same rows 14 and 15 as the V
                                            // layout; only the LA, LB and LC columns are read.
                                            float.TryParse(dataModels[14].LAValue, out peakMax1);
                                            float.TryParse(dataModels[14].LBValue, out peakMax2);
                                            float.TryParse(dataModels[14].LCValue, out peakMax3);
                                            float.TryParse(dataModels[15].LAValue, out peakMin1);
                                            float.TryParse(dataModels[15].LBValue, out peakMin2);
                                            float.TryParse(dataModels[15].LCValue, out peakMin3);
                                            // Same sample-start search as in the V layout: the
                                            // first unnamed row from 16 on, else 16.
                                            int start = 16;
                                            for (int i = start; i < dataModels.Count; i++)
                                            {
                                                if (dataModels[i].LineName == "")
                                                {
                                                    start = i;
                                                    break;
                                                }
                                            }
                                            for (int j = start; j < dataModels.Count; j++)
                                            {
                                                float j1 = 0;
                                                float.TryParse(dataModels[j].LAValue, out j1);
                                                float j2 = 0;
                                                float.TryParse(dataModels[j].LBValue, out j2);
                                                float j3 = 0;
                                                float.TryParse(dataModels[j].LCValue, out j3);
                                                maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                                minValue1 = minValue1 < j1 ? minValue1 : j1;
                                                maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                                minValue2 = minValue2 < j2 ? minValue2 : j2;
                                                maxValue3 = maxValue3 > j3 ? maxValue3 : j3;
                                                minValue3 = minValue3 < j3 ? minValue3 : j3;
                                            }

                                            DrawLine(0, 0, dataModels, start, dataModels.Count);
                                            DrawLine(1, 0, dataModels, start, dataModels.Count);
                                            DrawLine(2, 0, dataModels, start, dataModels.Count);
                                        }
                                    }
                                    break;
                                // Current view. Rows 7, 9 and 12 feed the readouts, row 2 (the
                                // current magnitudes) feeds the bottom labels, and lineType 1 is
                                // passed to DrawLine.
                                case FunctionCode.Scope4A:
                                    // The current layout draws only while btnScopeV3 is checked.
                                    // Otherwise the frame is reset but nothing is plotted.
                                    if (btnScopeV3.IsChecked == true)
                                    {
                                        if (btnRMS.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} A", dataModels[7].LAValue);
                                            lblScopeL2.Content = string.Format("{0} A", dataModels[7].LBValue);
                                            lblScopeL3.Content = string.Format("{0} A", dataModels[7].LCValue);
                                            lblScopeL4.Content = string.Format("{0} A", dataModels[7].LNValue);
                                        }
                                        if (btnCF.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0}", dataModels[9].LAValue);
                                            lblScopeL2.Content = string.Format("{0}", dataModels[9].LBValue);
                                            lblScopeL3.Content = string.Format("{0}", dataModels[9].LCValue);
                                            lblScopeL4.Content = string.Format("{0}", dataModels[9].LNValue);
                                        }
                                        if (btnTHD.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} %f", dataModels[12].LAValue);
                                            lblScopeL2.Content = string.Format("{0} %f", dataModels[12].LBValue);
                                            lblScopeL3.Content = string.Format("{0} %f", dataModels[12].LCValue);
                                            lblScopeL4.Content = string.Format("{0} %f", dataModels[12].LNValue);
                                        }
                                        // The bottom readouts use row 2 while the RMS readout uses
                                        // row 7, so the two rows can show different numbers for
                                        // the same channel.
                                        lblValue1.Content = string.Format("A1={0}A", dataModels[2].LAValue);
                                        lblValue2.Content = string.Format("A2={0}A", dataModels[2].LBValue);
                                        lblValue3.Content = string.Format("A3={0}A", dataModels[2].LCValue);
                                        lblValue4.Content = string.Format("AN={0}A", dataModels[2].LNValue);

                                        lblScopeL1.Visibility = Visibility.Visible;
                                        lblScopeL2.Visibility = Visibility.Visible;
                                        lblScopeL3.Visibility = Visibility.Visible;
                                        lblScopeL4.Visibility = Visibility.Visible;

                                        // Peak rows 14 and 15 are shared with the voltage layouts;
                                        // only the scaling function in DrawLine differs.
                                        float.TryParse(dataModels[14].LAValue, out peakMax1);
                                        float.TryParse(dataModels[14].LBValue, out peakMax2);
                                        float.TryParse(dataModels[14].LCValue, out peakMax3);
                                        float.TryParse(dataModels[14].LNValue, out peakMax4);

                                        float.TryParse(dataModels[15].LAValue, out peakMin1);
                                        float.TryParse(dataModels[15].LBValue, out peakMin2);
                                        float.TryParse(dataModels[15].LCValue, out peakMin3);
                                        float.TryParse(dataModels[15].LNValue, out peakMin4);
                                        int start = 16;
                                        for (int i = start; i < dataModels.Count; i++)
                                        {
                                            if (dataModels[i].LineName == "")
                                            {
                                                start = i;
                                                break;
                                            }
                                        }
                                        for (int j = start; j < dataModels.Count; j++)
                                        {
                                            float j1 = 0;
                                            float.TryParse(dataModels[j].LAValue, out j1);
                                            float j2 = 0;
                                            float.TryParse(dataModels[j].LBValue, out j2);
                                            float j3 = 0;
                                            float.TryParse(dataModels[j].LCValue, out j3);
                                            float j4 = 0;
                                            float.TryParse(dataModels[j].LNValue, out j4);
                                            maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                            minValue1 = minValue1 < j1 ? minValue1 : j1;
                                            maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                            minValue2 = minValue2 < j2 ? minValue2 : j2;
                                            maxValue3 = maxValue3 > j3 ? maxValue3 : j3;
                                            minValue3 = minValue3 < j3 ? minValue3 : j3;
                                            maxValue4 = maxValue4 > j4 ? maxValue4 : j4;
                                            minValue4 = minValue4 < j4 ? minValue4 : j4;
                                        }
                                        // lineType 1 switches DrawLine to
                                        // ScopeFun.getRelAScopeValue for all four current
                                        // channels.
                                        DrawLine(0, 1, dataModels, start, dataModels.Count);
                                        DrawLine(1, 1, dataModels, start, dataModels.Count);
                                        DrawLine(2, 1, dataModels, start, dataModels.Count);
                                        DrawLine(3, 1, dataModels, start, dataModels.Count);
                                    }
                                    break;
                                case FunctionCode.ScopeL1:
                                    // Single-phase L1 layout: voltage and current of phase A, each
                                    // from the LAValue column of the header rows. Voltage goes on
                                    // lblScopeL1 (rows 6, 8, 11) and current on lblScopeL2 (rows
                                    // 7, 9, 12); labels 3 and 4 collapse.
                                    if (btnScopeV4.IsChecked == true)
                                    {
                                        if (btnRMS.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} V", dataModels[6].LAValue);
                                            lblScopeL2.Content = string.Format("{0} A", dataModels[7].LAValue);
                                        }
                                        if (btnCF.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0}", dataModels[8].LAValue);
                                            lblScopeL2.Content = string.Format("{0}", dataModels[9].LAValue);
                                        }
                                        if (btnTHD.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} %f", dataModels[11].LAValue);
                                            lblScopeL2.Content = string.Format("{0} %f", dataModels[12].LAValue);
                                        }
                                        // The bottom row pairs the phase voltage and current from
                                        // rows 6 and 7, and blanks the other two readouts.
                                        lblValue1.Content = string.Format("V1={0}V", dataModels[6].LAValue);
                                        lblValue2.Content = string.Format("A1={0}A", dataModels[7].LAValue);
                                        lblValue3.Content = "";
                                        lblValue4.Content = "";
                                        lblScopeL1.Visibility = Visibility.Visible;
                                        lblScopeL2.Visibility = Visibility.Visible;
                                        lblScopeL3.Visibility = Visibility.Collapsed;
                                        lblScopeL4.Visibility = Visibility.Collapsed;

                                        // Two peak pairs are used: rows 14 and 15 for the first
                                        // curve, 16 and 17 for the second. That is why the sample
                                        // search starts at row 18 instead of 16.
                                        float.TryParse(dataModels[14].LAValue, out peakMax1);
                                        float.TryParse(dataModels[16].LAValue, out peakMax2);

                                        float.TryParse(dataModels[15].LAValue, out peakMin1);
                                        float.TryParse(dataModels[17].LAValue, out peakMin2);
                                        // Example: with rows 18 and 19 named and row 20 the first
                                        // unnamed one, plotting starts at 20. With no unnamed row
                                        // from 18 on, it starts at 18.
                                        int start = 18;
                                        for (int i = start; i < dataModels.Count; i++)
                                        {
                                            if (dataModels[i].LineName == "")
                                            {
                                                start = i;
                                                break;
                                            }
                                        }
                                        // Only channels 1 and 2 are accumulated. They come from
                                        // the LAValue and LBValue columns of the sample rows,
                                        // which are the columns DrawLine reads for curves 0 and 1.
                                        for (int j = start; j < dataModels.Count; j++)
                                        {
                                            float j1 = 0;
                                            float.TryParse(dataModels[j].LAValue, out j1);
                                            float j2 = 0;
                                            float.TryParse(dataModels[j].LBValue, out j2);
                                            float j3 = 0;
                                            float.TryParse(dataModels[j].LCValue, out j3);
                                            float j4 = 0;
                                            float.TryParse(dataModels[j].LNValue, out j4);
                                            maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                            minValue1 = minValue1 < j1 ? minValue1 : j1;
                                            maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                            minValue2 = minValue2 < j2 ? minValue2 : j2;
                                        }
                                        // Both curves use the voltage scaling (lineType 0) in this
                                        // layout.
                                        DrawLine(0, 0, dataModels, start, dataModels.Count);
                                        DrawLine(1, 0, dataModels, start, dataModels.Count);
                                    }
                                    break;
                                // Same layout as ScopeL1, but the header rows are read from the
                                // LBValue column. The sample rows are still read through LAValue
                                // and LBValue for curves 0 and 1.
                                case FunctionCode.ScopeL2:
                                    if (btnScopeV5.IsChecked == true)
                                    {
                                        if (btnRMS.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} V", dataModels[6].LBValue);
                                            lblScopeL2.Content = string.Format("{0} A", dataModels[7].LBValue);
                                        }
                                        if (btnCF.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0}", dataModels[8].LBValue);
                                            lblScopeL2.Content = string.Format("{0}", dataModels[9].LBValue);
                                        }
                                        if (btnTHD.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} %f", dataModels[11].LBValue);
                                            lblScopeL2.Content = string.Format("{0} %f", dataModels[12].LBValue);
                                        }
                                        lblValue1.Content = string.Format("V2={0}V", dataModels[6].LBValue);
                                        lblValue2.Content = string.Format("A2={0}A", dataModels[7].LBValue);
                                        lblValue3.Content = "";
                                        lblValue4.Content = "";
                                        lblScopeL1.Visibility = Visibility.Visible;
                                        lblScopeL2.Visibility = Visibility.Visible;
                                        lblScopeL3.Visibility = Visibility.Collapsed;
                                        lblScopeL4.Visibility = Visibility.Collapsed;

                                        float.TryParse(dataModels[14].LBValue, out peakMax1);
                                        float.TryParse(dataModels[16].LBValue, out peakMax2);

                                        float.TryParse(dataModels[15].LBValue, out peakMin1);
                                        float.TryParse(dataModels[17].LBValue, out peakMin2);
                                        // Sample rows start at the first unnamed row from 18 on,
                                        // as in ScopeL1.
                                        int start = 18;
                                        for (int i = start; i < dataModels.Count; i++)
                                        {
                                            if (dataModels[i].LineName == "")
                                            {
                                                start = i;
                                                break;
                                            }
                                        }
                                        for (int j = start; j < dataModels.Count; j++)
                                        {
                                            float j1 = 0;
                                            float.TryParse(dataModels[j].LAValue, out j1);
                                            float j2 = 0;
                                            float.TryParse(dataModels[j].LBValue, out j2);
                                            maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                            minValue1 = minValue1 < j1 ? minValue1 : j1;
                                            maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                            minValue2 = minValue2 < j2 ? minValue2 : j2;
                                        }
                                        DrawLine(0, 0, dataModels, start, dataModels.Count);
                                        DrawLine(1, 0, dataModels, start, dataModels.Count);
                                    }
                                    break;
                                // Same layout as ScopeL1, with the header rows read from the
                                // LCValue column. Curves 0 and 1 still draw the LAValue and
                                // LBValue columns of the sample rows.
                                case FunctionCode.ScopeL3:
                                    if (btnScopeV6.IsChecked == true)
                                    {
                                        if (btnRMS.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} V", dataModels[6].LCValue);
                                            lblScopeL2.Content = string.Format("{0} A", dataModels[7].LCValue);
                                        }
                                        if (btnCF.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0}", dataModels[8].LCValue);
                                            lblScopeL2.Content = string.Format("{0}", dataModels[9].LCValue);
                                        }
                                        if (btnTHD.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} %f", dataModels[11].LCValue);
                                            lblScopeL2.Content = string.Format("{0} %f", dataModels[12].LCValue);
                                        }
                                        lblValue1.Content = string.Format("V3={0}V", dataModels[6].LCValue);
                                        lblValue2.Content = string.Format("A3={0}A", dataModels[7].LCValue);
                                        lblValue3.Content = "";
                                        lblValue4.Content = "";
                                        lblScopeL1.Visibility = Visibility.Visible;
                                        lblScopeL2.Visibility = Visibility.Visible;
                                        lblScopeL3.Visibility = Visibility.Collapsed;
                                        lblScopeL4.Visibility = Visibility.Collapsed;

                                        float.TryParse(dataModels[14].LCValue, out peakMax1);
                                        float.TryParse(dataModels[16].LCValue, out peakMax2);

                                        float.TryParse(dataModels[15].LCValue, out peakMin1);
                                        float.TryParse(dataModels[17].LCValue, out peakMin2);
                                        // Sample rows start at the first unnamed row from 18 on,
                                        // as in the other single-phase layouts.
                                        int start = 18;
                                        for (int i = start; i < dataModels.Count; i++)
                                        {
                                            if (dataModels[i].LineName == "")
                                            {
                                                start = i;
                                                break;
                                            }
                                        }
                                        for (int j = start; j < dataModels.Count; j++)
                                        {
                                            float j1 = 0;
                                            float.TryParse(dataModels[j].LAValue, out j1);
                                            float j2 = 0;
                                            float.TryParse(dataModels[j].LBValue, out j2);
                                            maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                            minValue1 = minValue1 < j1 ? minValue1 : j1;
                                            maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                            minValue2 = minValue2 < j2 ? minValue2 : j2;
                                        }
                                        DrawLine(0, 0, dataModels, start, dataModels.Count);
                                        DrawLine(1, 0, dataModels, start, dataModels.Count);
                                    }
                                    break;
                                // The neutral layout uses the LNValue column of the header rows.
                                // Unlike the other modes it is not gated by a scope button, so it
                                // draws whenever the page mode is ScopeN.
                                case FunctionCode.ScopeN:
                                    {
                                        if (btnRMS.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} V", dataModels[6].LNValue);
                                            lblScopeL2.Content = string.Format("{0} A", dataModels[7].LNValue);
                                        }
                                        if (btnCF.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0}", dataModels[8].LNValue);
                                            lblScopeL2.Content = string.Format("{0}", dataModels[9].LNValue);
                                        }
                                        if (btnTHD.IsChecked == true)
                                        {
                                            lblScopeL1.Content = string.Format("{0} %f", dataModels[11].LNValue);
                                            lblScopeL2.Content = string.Format("{0} %f", dataModels[12].LNValue);
                                        }
                                        lblValue1.Content = string.Format("VN={0}V", dataModels[6].LNValue);
                                        lblValue2.Content = string.Format("AN={0}A", dataModels[7].LNValue);
                                        lblValue3.Content = "";
                                        lblValue4.Content = "";
                                        lblScopeL1.Visibility = Visibility.Visible;
                                        lblScopeL2.Visibility = Visibility.Visible;
                                        lblScopeL3.Visibility = Visibility.Collapsed;
                                        lblScopeL4.Visibility = Visibility.Collapsed;

                                        float.TryParse(dataModels[14].LNValue, out peakMax1);
                                        float.TryParse(dataModels[16].LNValue, out peakMax2);

                                        float.TryParse(dataModels[15].LNValue, out peakMin1);
                                        float.TryParse(dataModels[17].LNValue, out peakMin2);
                                        // Samples are searched from row 18 because rows 16 and 17
                                        // hold the second curve's peaks here too.
                                        int start = 18;
                                        for (int i = start; i < dataModels.Count; i++)
                                        {
                                            if (dataModels[i].LineName == "")
                                            {
                                                start = i;
                                                break;
                                            }
                                        }
                                        for (int j = start; j < dataModels.Count; j++)
                                        {
                                            float j1 = 0;
                                            float.TryParse(dataModels[j].LAValue, out j1);
                                            float j2 = 0;
                                            float.TryParse(dataModels[j].LBValue, out j2);
                                            maxValue1 = maxValue1 > j1 ? maxValue1 : j1;
                                            minValue1 = minValue1 < j1 ? minValue1 : j1;
                                            maxValue2 = maxValue2 > j2 ? maxValue2 : j2;
                                            minValue2 = minValue2 < j2 ? minValue2 : j2;
                                        }
                                        DrawLine(0, 0, dataModels, start, dataModels.Count);
                                        // Curve 1 alone uses lineType 1 (current scaling); curve 0
                                        // keeps the voltage scaling.
                                        DrawLine(1, 1, dataModels, start, dataModels.Count);
                                        break;
                                    }
                            }
                            // 设置 X 轴范围（自动计算时间范围）

                            var maxValues = new List<double>();
                            // The Y range is built from curves that actually hold points. For each
                            // of the four curves with any points, its largest and smallest Y are
                            // collected; the axis bounds then come from the overall max and min
                            // through Common.GetYScalMax and GetYScalMin.
                            var minValues = new List<double>();
                            for (int i = 0; i < 4; i++)
                            {
                                if (zedControl1.GraphPane.CurveList[i].Points.Count != 0)
                                {
                                    // Points is cast to PointPairList so the LINQ Max and Min over
                                    // Y can run on it.
                                    maxValues.Add(((PointPairList)zedControl1.GraphPane.CurveList[i].Points).Max(o => o.Y));
                                    minValues.Add(((PointPairList)zedControl1.GraphPane.CurveList[i].Points).Min(o => o.Y));
                                }
                            }
                            // When no curve has points, the previous axis scale is left as it was.
                            if (maxValues.Count != 0)
                            {
                                // The X axis ends at the last index of pData1. Example: 200 points
                                // give a maximum of 199.
                                zedControl1.GraphPane.XAxis.Scale.Max = pData1.Count - 1;
                                zedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(maxValues.Max());
                                zedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(minValues.Min());
                            }
                            // AxisChange recalculates the axes after the scale edits, and Refresh
                            // repaints, so the new frame appears.
                            zedControl1.AxisChange();
                            zedControl1.Refresh();
                        }
                        else
                        {
                            // Phasor view. Magnitudes and angles come from rows 0 and 1 (V), 2 and
                            // 3 (A) or 4 and 5 (U), chosen by page mode. Each case fills the value
                            // table and builds LAngel, and DrawAngel runs after the switch.
                            switch (pageFunctionCode)
                            {
                                case FunctionCode.Scope4V:
                                    // Caption labels get only their prefix, because {0} is filled
                                    // with an empty string. The numbers go to the lblV11 to lblA33
                                    // value labels beside them.
                                    lblV1.Content = string.Format("|V1|={0}", "");
                                    lblV2.Content = string.Format("|V2|={0}", "");
                                    lblV3.Content = string.Format("|V3|={0}", "");
                                    lblA1.Content = string.Format("φV1={0}", "");
                                    lblA2.Content = string.Format("φV2={0}", "");
                                    lblA3.Content = string.Format("φV3={0}", "");
                                    // The three magnitudes come from row 0 and the three angles
                                    // from row 1, shown as raw text with units appended.
                                    lblV11.Content = string.Format("{0} V", dataModels[0].LAValue);
                                    lblV22.Content = string.Format("{0} V", dataModels[0].LBValue);
                                    lblV33.Content = string.Format("{0} V", dataModels[0].LCValue);
                                    lblA11.Content = string.Format("{0} °", dataModels[1].LAValue);
                                    lblA22.Content = string.Format("{0} °", dataModels[1].LBValue);
                                    lblA33.Content = string.Format("{0} °", dataModels[1].LCValue);
                                    // These are made visible again because the single-phase cases
                                    // collapse the third row.
                                    lblV3.Visibility = Visibility.Visible;
                                    lblA3.Visibility = Visibility.Visible;
                                    lblV33.Visibility = Visibility.Visible;
                                    lblA33.Visibility = Visibility.Visible;
                                    lblU1.Content = "";
                                    // Angles and magnitudes are parsed as doubles for the arrows;
                                    // text that does not parse becomes 0.
                                    double aaa3 = 0;
                                    double aaa4 = 0;
                                    double aaa5 = 0;
                                    double bbb3 = 0;
                                    double bbb4 = 0;
                                    double bbb5 = 0;
                                    double.TryParse(dataModels[1].LAValue, out aaa3);
                                    double.TryParse(dataModels[1].LBValue, out aaa4);
                                    double.TryParse(dataModels[1].LCValue, out aaa5);
                                    double.TryParse(dataModels[0].LAValue, out bbb3);
                                    double.TryParse(dataModels[0].LBValue, out bbb4);
                                    double.TryParse(dataModels[0].LCValue, out bbb5);
                                    List<double> angels2 = new List<double>() { aaa3, aaa4, aaa5 };
                                    List<double> scales = new List<double>() { bbb3, bbb4, bbb5 };
                                    // Each arrow's length is its magnitude divided by the largest
                                    // of the three. Example: 230, 115 and 0 give Scales 1, 0.5 and
                                    // 0. When the largest is 0, no phasors are added, which also
                                    // avoids dividing by zero, and the diagram shows only the
                                    // grid.
                                    double max1 = scales.Max();
                                    if (max1 != 0)
                                    {
                                        for (int i = 0; i < angels2.Count; i++)
                                        {
                                            AngelClass angel1 = new AngelClass();
                                            angel1.Angel = angels2[i];
                                            angel1.Scale = scales[i] / max1;
                                            LAngel.Add(angel1);
                                        }
                                    }
                                    // lblL1 to lblL4 carry the phase name in Tag and the magnitude
                                    // in Content. The neutral magnitude appears only here and gets
                                    // no arrow.
                                    lblL1.Tag = "L1";
                                    lblL1.Content = string.Format("{0} V", dataModels[0].LAValue);
                                    lblL2.Tag = "L2";
                                    lblL2.Content = string.Format("{0} V", dataModels[0].LBValue);
                                    lblL3.Tag = "L3";
                                    lblL3.Content = string.Format("{0} V", dataModels[0].LCValue);
                                    lblL4.Tag = "N";
                                    lblL4.Content = string.Format("{0} V", dataModels[0].LNValue);
                                    lblL3.Visibility = Visibility.Visible;
                                    lblL4.Visibility = Visibility.Visible;
                                    break;
                                // Same steps as Scope4V, but magnitudes come from row 4 and angles
                                // from row 5.
                                case FunctionCode.Scope3U:
                                    lblV1.Content = string.Format("|V1|={0}", "");
                                    lblV2.Content = string.Format("|V2|={0}", "");
                                    lblV3.Content = string.Format("|V3|={0}", "");
                                    lblA1.Content = string.Format("φV1={0}", "");
                                    lblA2.Content = string.Format("φV2={0}", "");
                                    lblA3.Content = string.Format("φV3={0}", "");
                                    lblV11.Content = string.Format("{0} V", dataModels[4].LAValue);
                                    lblV22.Content = string.Format("{0} V", dataModels[4].LBValue);
                                    lblV33.Content = string.Format("{0} V", dataModels[4].LCValue);
                                    lblA11.Content = string.Format("{0} °", dataModels[5].LAValue);
                                    lblA22.Content = string.Format("{0} °", dataModels[5].LBValue);
                                    lblA33.Content = string.Format("{0} °", dataModels[5].LCValue);
                                    lblV3.Visibility = Visibility.Visible;
                                    lblA3.Visibility = Visibility.Visible;
                                    lblV33.Visibility = Visibility.Visible;
                                    lblA33.Visibility = Visibility.Visible;
                                    lblU1.Content = "";
                                    double aaa6 = 0;
                                    double aaa7 = 0;
                                    double aaa8 = 0;
                                    double bbb6 = 0;
                                    double bbb7 = 0;
                                    double bbb8 = 0;
                                    double.TryParse(dataModels[5].LAValue, out aaa6);
                                    double.TryParse(dataModels[5].LBValue, out aaa7);
                                    double.TryParse(dataModels[5].LCValue, out aaa8);
                                    double.TryParse(dataModels[4].LAValue, out bbb6);
                                    double.TryParse(dataModels[4].LBValue, out bbb7);
                                    double.TryParse(dataModels[4].LCValue, out bbb8);
                                    List<double> angels3 = new List<double>() { aaa6, aaa7, aaa8 };
                                    List<double> scales2 = new List<double>() { bbb6, bbb7, bbb8 };
                                    // Normalized as in Scope4V: the largest of the three U
                                    // magnitudes gets Scale 1, and a largest of 0 leaves LAngel
                                    // empty.
                                    double max2 = scales2.Max();
                                    if (max2 != 0)
                                    {
                                        for (int i = 0; i < angels3.Count; i++)
                                        {
                                            AngelClass angel1 = new AngelClass();
                                            angel1.Angel = angels3[i];
                                            angel1.Scale = scales2[i] / max2;
                                            LAngel.Add(angel1);
                                        }
                                    }
                                    lblL1.Tag = "L1";
                                    lblL1.Content = string.Format("{0} V", dataModels[4].LAValue);
                                    lblL2.Tag = "L2";
                                    lblL2.Content = string.Format("{0} V", dataModels[4].LBValue);
                                    lblL3.Tag = "L3";
                                    lblL3.Content = string.Format("{0} V", dataModels[4].LCValue);
                                    lblL4.Tag = "N";
                                    lblL4.Content = string.Format("{0} V", dataModels[4].LNValue);
                                    lblL3.Visibility = Visibility.Visible;
                                    lblL4.Visibility = Visibility.Visible;
                                    break;
                                // Same steps with the current rows 2 and 3 and the unit A.
                                case FunctionCode.Scope4A:
                                    lblV1.Content = string.Format("|A1|={0}", "");
                                    lblV2.Content = string.Format("|A2|={0}", "");
                                    lblV3.Content = string.Format("|A3|={0}", "");
                                    lblA1.Content = string.Format("φA1={0}", "");
                                    lblA2.Content = string.Format("φA2={0}", "");
                                    lblA3.Content = string.Format("φA3={0}", "");
                                    lblU1.Content = "";
                                    lblV11.Content = string.Format("{0} A", dataModels[2].LAValue);
                                    lblV22.Content = string.Format("{0} A", dataModels[2].LBValue);
                                    lblV33.Content = string.Format("{0} A", dataModels[2].LCValue);
                                    lblA11.Content = string.Format("{0} °", dataModels[3].LAValue);
                                    lblA22.Content = string.Format("{0} °", dataModels[3].LBValue);
                                    lblA33.Content = string.Format("{0} °", dataModels[3].LCValue);
                                    lblV3.Visibility = Visibility.Visible;
                                    lblA3.Visibility = Visibility.Visible;
                                    lblV33.Visibility = Visibility.Visible;
                                    lblA33.Visibility = Visibility.Visible;
                                    lblU1.Content = "";
                                    double aaa9 = 0;
                                    double aaa10 = 0;
                                    double aaa11 = 0;
                                    double bbb9 = 0;
                                    double bbb10 = 0;
                                    double bbb11 = 0;
                                    double.TryParse(dataModels[3].LAValue, out aaa9);
                                    double.TryParse(dataModels[3].LBValue, out aaa10);
                                    double.TryParse(dataModels[3].LCValue, out aaa11);
                                    double.TryParse(dataModels[2].LAValue, out bbb9);
                                    double.TryParse(dataModels[2].LBValue, out bbb10);
                                    double.TryParse(dataModels[2].LCValue, out bbb11);
                                    List<double> angels4 = new List<double>() { aaa9, aaa10, aaa11 };
                                    List<double> scales3 = new List<double>() { bbb9, bbb10, bbb11 };
                                    // Normalized the same way as the voltage phasors: the largest
                                    // current gets Scale 1.
                                    double max3 = scales3.Max();
                                    if (max3 != 0)
                                    {
                                        for (int i = 0; i < angels4.Count; i++)
                                        {
                                            AngelClass angel1 = new AngelClass();
                                            angel1.Angel = angels4[i];
                                            angel1.Scale = scales3[i] / max3;
                                            LAngel.Add(angel1);
                                        }
                                    }
                                    lblL1.Tag = "L1";
                                    lblL1.Content = string.Format("{0} A", dataModels[2].LAValue);
                                    lblL2.Tag = "L2";
                                    lblL2.Content = string.Format("{0} A", dataModels[2].LBValue);
                                    lblL3.Tag = "L3";
                                    lblL3.Content = string.Format("{0} A", dataModels[2].LCValue);
                                    lblL4.Tag = "N";
                                    lblL4.Content = string.Format("{0} A", dataModels[2].LNValue);
                                    lblL3.Visibility = Visibility.Visible;
                                    lblL4.Visibility = Visibility.Visible;
                                    break;
                                // Single-phase phasors: the voltage angle from row 1 and the
                                // current angle from row 3 become two full-length arrows with
                                // Scale 1. The diagram therefore shows the angle between them but
                                // not their ratio. The third table row and lblL3, lblL4 collapse.
                                case FunctionCode.ScopeL1:
                                    lblV1.Content = string.Format("|V1|={0}", "");
                                    lblV2.Content = string.Format("|A1|={0}", "");
                                    lblV11.Content = string.Format("{0} V", dataModels[0].LAValue);
                                    lblV22.Content = string.Format("{0} A", dataModels[2].LAValue);
                                    lblV3.Content = "";
                                    lblV33.Content = "";
                                    lblV3.Visibility = Visibility.Collapsed;
                                    lblV33.Visibility = Visibility.Collapsed;
                                    // The first angle caption names the current-to-voltage angle
                                    // of phase 1 and the second the current angle alone.
                                    lblA1.Content = string.Format("φA1-V1{0}", "");
                                    lblA2.Content = string.Format("φA1={0}", "");
                                    double aaa12 = 0;
                                    double aaa13 = 0;
                                    double.TryParse(dataModels[3].LAValue, out aaa12);
                                    double.TryParse(dataModels[1].LAValue, out aaa13);

                                    // Order sets the color: entry 0 (voltage) is drawn with
                                    // ColorL1 and entry 1 (current) with ColorL2 in DrawAngel.
                                    AngelClass angel2 = new AngelClass();
                                    angel2.Angel = aaa13;
                                    angel2.Scale = 1;
                                    LAngel.Add(angel2);
                                    AngelClass angel3 = new AngelClass();
                                    angel3.Angel = aaa12;
                                    angel3.Scale = 1;
                                    LAngel.Add(angel3);
                                    // The voltage angle is reformatted with one decimal, for
                                    // example 12.34 becomes 12.3°. The current angle on lblA22 is
                                    // the raw row 3 text.
                                    lblA11.Content = string.Format("{0}°", aaa13.ToString("F1"));
                                    lblA22.Content = string.Format("{0}°", dataModels[3].LAValue);
                                    lblA3.Content = "";
                                    lblA33.Content = "";
                                    lblA3.Visibility = Visibility.Collapsed;
                                    lblA33.Visibility = Visibility.Collapsed;
                                    lblU1.Content = "";
                                    lblL1.Tag = "L1";
                                    lblL1.Content = string.Format("{0} V", dataModels[0].LAValue);
                                    // Both value labels carry the same phase Tag because both
                                    // belong to L1.
                                    lblL2.Tag = "L1";
                                    lblL2.Content = string.Format("{0} A", dataModels[2].LAValue);
                                    lblL3.Tag = "";
                                    lblL3.Content = "";
                                    lblL3.Visibility = Visibility.Collapsed;
                                    lblL4.Tag = "";
                                    lblL4.Content = "";
                                    lblL4.Visibility = Visibility.Collapsed;
                                    break;
                                // Same steps as ScopeL1, reading the LBValue column of rows 0 to
                                // 3.
                                case FunctionCode.ScopeL2:
                                    lblV1.Content = string.Format("|V2|={0}", "");
                                    lblV2.Content = string.Format("|A2|={0}", "");
                                    lblV11.Content = string.Format("{0} V", dataModels[0].LBValue);
                                    lblV22.Content = string.Format("{0} A", dataModels[2].LBValue);
                                    lblV3.Content = "";
                                    lblV33.Content = "";
                                    lblV3.Visibility = Visibility.Collapsed;
                                    lblV33.Visibility = Visibility.Collapsed;
                                    lblA1.Content = string.Format("φA2-V2{0}", "");
                                    lblA2.Content = string.Format("φA2={0}", "");
                                    double aaa14 = 0;
                                    double aaa15 = 0;
                                    double.TryParse(dataModels[3].LBValue, out aaa14);
                                    double.TryParse(dataModels[1].LBValue, out aaa15);

                                    // As in ScopeL1: voltage first (ColorL1), then current
                                    // (ColorL2), both at full length.
                                    AngelClass angel4 = new AngelClass();
                                    angel4.Angel = aaa15;
                                    angel4.Scale = 1;
                                    LAngel.Add(angel4);
                                    AngelClass angel5 = new AngelClass();
                                    angel5.Angel = aaa14;
                                    angel5.Scale = 1;
                                    LAngel.Add(angel5);
                                    lblA11.Content = string.Format("{0}°", aaa15.ToString("F1"));
                                    lblA22.Content = string.Format("{0}°", dataModels[3].LBValue);
                                    lblA3.Content = "";
                                    lblA33.Content = "";
                                    lblA3.Visibility = Visibility.Collapsed;
                                    lblA33.Visibility = Visibility.Collapsed;
                                    lblU1.Content = "";
                                    // Both value labels are tagged L2, the phase this view shows.
                                    lblL1.Tag = "L2";
                                    lblL1.Content = string.Format("{0} V", dataModels[0].LBValue);
                                    lblL2.Tag = "L2";
                                    lblL2.Content = string.Format("{0} A", dataModels[2].LBValue);
                                    lblL3.Tag = "";
                                    lblL3.Content = "";
                                    lblL3.Visibility = Visibility.Collapsed;
                                    lblL4.Tag = "";
                                    lblL4.Content = "";
                                    lblL4.Visibility = Visibility.Collapsed;
                                    break;
                                // Same steps as ScopeL1, reading the LCValue column of rows 0 to
                                // 3.
                                case FunctionCode.ScopeL3:
                                    lblV1.Content = string.Format("|V3|={0}", "");
                                    lblV2.Content = string.Format("|A3|={0}", "");
                                    lblV11.Content = string.Format("{0} V", dataModels[0].LCValue);
                                    lblV22.Content = string.Format("{0} A",dataModels[2].LCValue);
                                    lblV3.Content = "";
                                    lblV33.Content = "";
                                    lblV3.Visibility = Visibility.Collapsed;
                                    lblV33.Visibility = Visibility.Collapsed;
                                    lblA1.Content = string.Format("φA3-V3{0}", "");
                                    lblA2.Content = string.Format("φA3={0}", "");
                                    double aaa16 = 0;
                                    double aaa17 = 0;
                                    double.TryParse(dataModels[3].LCValue, out aaa16);
                                    double.TryParse(dataModels[1].LCValue, out aaa17);

                                    AngelClass angel6 = new AngelClass();
                                    angel6.Angel = aaa17;
                                    angel6.Scale = 1;
                                    LAngel.Add(angel6);
                                    AngelClass angel7 = new AngelClass();
                                    angel7.Angel = aaa16;
                                    angel7.Scale = 1;
                                    LAngel.Add(angel7);
                                    // The voltage angle is shown with one decimal; the current
                                    // angle keeps the raw text of row 3.
                                    lblA11.Content = string.Format("{0}°", aaa17.ToString("F1"));
                                    lblA22.Content = string.Format("{0}°", dataModels[3].LCValue);
                                    lblA3.Content = "";
                                    lblA33.Content = "";
                                    lblA3.Visibility = Visibility.Collapsed;
                                    lblA33.Visibility = Visibility.Collapsed;
                                    lblU1.Content = "";
                                    lblL1.Tag = "L3";
                                    lblL1.Content = string.Format("{0} V", dataModels[0].LCValue);
                                    lblL2.Tag = "L3";
                                    lblL2.Content = string.Format("{0} A", dataModels[2].LCValue);
                                    lblL3.Tag = "";
                                    lblL3.Content = "";
                                    lblL3.Visibility = Visibility.Collapsed;
                                    lblL4.Tag = "";
                                    lblL4.Content = "";
                                    lblL4.Visibility = Visibility.Collapsed;
                                    break;
                            }
                            // DrawAngel redraws from LAngel. In ScopeN mode, which has no case
                            // above, LAngel is empty and only the grid is drawn.
                            DrawAngel();
                        }
                    break;
                }
            }
        }

        /// <summary>
        /// Appends rows start to end-1 to curve lineNum. lineNum picks the curve, the column (0
        /// LAValue, 1 LBValue, 2 LCValue, 3 LNValue) and that channel's extremes and peaks.
        /// lineType 0 maps each sample with ScopeFun.getRelScopeValue and any other value with
        /// getRelAScopeValue. A lineNum outside 0 to 3 adds nothing.
        /// </summary>
        private void DrawLine(int lineNum, int lineType, List<DataModel> dataModels, int start, int end)
        {
            switch (lineNum)
            {
                case 0:
                    for (int i = start; i < end; i++)
                    {
                        // Text that does not parse gives 0, and that 0 is passed to the scaling
                        // function like any other sample.
                        double j1 = 0;
                        float k1 = 0;
                        double.TryParse(dataModels[i].LAValue, out j1);
                        if (lineType == 0)
                        {
                            // The extremes and peaks must already hold this frame's values, which
                            // UpdateData sets before calling here.
                            k1 = ScopeFun.getRelScopeValue(maxValue1, minValue1, peakMax1, peakMin1, (float)j1);
                        }
                        else
                        {
                            k1 = ScopeFun.getRelAScopeValue(maxValue1, minValue1, peakMax1, peakMin1, (float)j1);
                        }
                        // X is the curve's point count read just before AddPoint, so points get X
                        // 0, 1, 2 and so on in arrival order.
                        int s1 = zedControl1.GraphPane.CurveList[lineNum].Points.Count;
                        zedControl1.GraphPane.CurveList[lineNum].AddPoint(s1, k1);
                        // The curve is made visible as soon as it receives a point.
                        zedControl1.GraphPane.CurveList[lineNum].IsVisible = true;
                    }
                    break;
                case 1:
                    for (int i = start; i < end; i++)
                    {
                        double j2 = 0;
                        float k2 = 0;
                        double.TryParse(dataModels[i].LBValue, out j2);
                        if (lineType == 0)
                        {
                            k2 = ScopeFun.getRelScopeValue(maxValue2, minValue2, peakMax2, peakMin2, (float)j2);
                        }
                        else
                        {
                            k2 = ScopeFun.getRelAScopeValue(maxValue2, minValue2, peakMax2, peakMin2, (float)j2);
                        }
                        int s2 = zedControl1.GraphPane.CurveList[lineNum].Points.Count;
                        zedControl1.GraphPane.CurveList[lineNum].AddPoint(s2, k2);
                        zedControl1.GraphPane.CurveList[lineNum].IsVisible = true;
                    }
                    break;
                case 2:
                    for (int i = start; i < end; i++)
                    {
                        double j3 = 0;
                        float k3 = 0;
                        double.TryParse(dataModels[i].LCValue, out j3);
                        if (lineType == 0)
                        {
                            k3 = ScopeFun.getRelScopeValue(maxValue3, minValue3, peakMax3, peakMin3, (float)j3);
                        }
                        else
                        {
                            k3 = ScopeFun.getRelAScopeValue(maxValue3, minValue3, peakMax3, peakMin3, (float)j3);
                        }
                        int s3 = zedControl1.GraphPane.CurveList[lineNum].Points.Count;
                        zedControl1.GraphPane.CurveList[lineNum].AddPoint(s3, k3);
                        zedControl1.GraphPane.CurveList[lineNum].IsVisible = true;
                    }
                    break;
                case 3:
                    for (int i = start; i < end; i++)
                    {
                        double j4 = 0;
                        float k4 = 0;
                        double.TryParse(dataModels[i].LNValue, out j4);
                        if (lineType == 0)
                        {
                            k4 = ScopeFun.getRelScopeValue(maxValue4, minValue4, peakMax4, peakMin4, (float)j4);
                        }
                        else
                        {
                            k4 = ScopeFun.getRelAScopeValue(maxValue4, minValue4, peakMax4, peakMin4, (float)j4);
                        }
                        int s4 = zedControl1.GraphPane.CurveList[lineNum].Points.Count;
                        zedControl1.GraphPane.CurveList[lineNum].AddPoint(s4, k4);
                        zedControl1.GraphPane.CurveList[lineNum].IsVisible = true;
                    }
                    break;

            }
        }

        /// <summary>
        /// Switching to phasors. btnUnbalanceV1 selects Scope4V through btnScopeV1_Checked; when
        /// it is still checked from the last visit no Checked event fires, so the handler is
        /// called directly. Unchecking btnRun resumes updates so the diagram fills. The readout
        /// buttons are Hidden rather than Collapsed, so the bottom row keeps its layout space.
        /// </summary>
        private void btnShowType_Checked(object sender, RoutedEventArgs e)
        {
            gridScope.Visibility = Visibility.Collapsed;
            gridAngel.Visibility = Visibility.Visible;
            SPUnbalance.Visibility = Visibility.Visible;
            SPScope.Visibility = Visibility.Collapsed;
            if (btnUnbalanceV1.IsChecked == true) btnScopeV1_Checked(btnUnbalanceV1, e); else btnUnbalanceV1.IsChecked = true;
            btnRun.IsChecked = false;
            // Hidden rather than Collapsed, so the phasor view keeps the button row's layout.
            btnRMS.Visibility = Visibility.Hidden;
            btnCF.Visibility = Visibility.Hidden;
            btnTHD.Visibility = Visibility.Hidden;
            // The grid appears right away, before any phasor frame arrives. If a waveform frame
            // was accepted since the last phasor frame, LAngel is empty and no arrows show yet.
            DrawAngel();
        }

        /// <summary>
        /// Back to waveform view: the scope grid and its button panel return, and the phasor grid
        /// is hidden but keeps its layout space. btnScopeV1 becomes the mode, which sets
        /// pageFunctionCode to Scope4V. BasePage_Loaded calls this with a null sender, which is
        /// never read here.
        /// </summary>
        private void btnShowType_Unchecked(object sender, RoutedEventArgs e)
        {
            gridScope.Visibility = Visibility.Visible;
            gridAngel.Visibility = Visibility.Hidden;
            SPUnbalance.Visibility = Visibility.Collapsed;
            SPScope.Visibility = Visibility.Visible;
            // Releasing hold before the mode switch lets the first frame of the new view through.
            btnRun.IsChecked = false;
            // As above: an already checked btnScopeV1 raises no Checked event.
            if (btnScopeV1.IsChecked == true) btnScopeV1_Checked(btnScopeV1, e); else btnScopeV1.IsChecked = true;
            btnRMS.Visibility = Visibility.Visible;
            btnCF.Visibility = Visibility.Visible;
            btnTHD.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shared Checked handler for the scope and unbalance buttons, dispatched on the element's
        /// Name. Each name maps to one page mode and a status notice to the owner window; an
        /// unbalance button reports the NotifyType of its matching scope button. btnRun is released
        /// so the next frame draws. sender must be a FrameworkElement, and an unknown name only
        /// runs UpdateUI.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            // UpdateUI runs first, so headers and colors are refreshed before the mode changes.
            UpdateUI();
            FrameworkElement element = sender as FrameworkElement;
            switch (element.Name)
            {
                case "btnScopeV1":
                case "btnUnbalanceV1":
                    // btnScopeV1 and btnUnbalanceV1 both select Scope4V, so the two views stay on
                    // the same data set when toggling.
                    this.pageFunctionCode = FunctionCode.Scope4V;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV1);
                    btnRun.IsChecked = false;
                    break;
                case "btnScopeV2":
                    // btnScopeV2 and btnScopeV7 have no unbalance partner; the U and N modes are
                    // reached only from the scope buttons.
                    this.pageFunctionCode = FunctionCode.Scope3U;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV2);
                    btnRun.IsChecked = false;
                    break;
                case "btnUnbalanceV2":
                case "btnScopeV3":
                    this.pageFunctionCode = FunctionCode.Scope4A;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV3);
                    btnRun.IsChecked = false;
                    break;
                case "btnUnbalanceV3":
                case "btnScopeV4":
                    this.pageFunctionCode = FunctionCode.ScopeL1;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV4);
                    btnRun.IsChecked = false;
                    break;
                case "btnUnbalanceV4":
                case "btnScopeV5":
                    this.pageFunctionCode = FunctionCode.ScopeL2;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV5);
                    btnRun.IsChecked = false;
                    break;
                case "btnUnbalanceV5":
                case "btnScopeV6":
                    this.pageFunctionCode = FunctionCode.ScopeL3;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV6);
                    btnRun.IsChecked = false;
                    break;
                case "btnScopeV7":
                    this.pageFunctionCode = FunctionCode.ScopeN;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnScopeV7);
                    btnRun.IsChecked = false;
                    break;
            }
        }

        /// <summary>
        /// Sets the defaults each time the page loads: V scope, RMS readouts, running.
        /// btnShowType_Unchecked is called directly because an already unchecked btnShowType raises
        /// no Unchecked event, and the call forces the waveform layout.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnScopeV1.IsChecked = true;
            btnRMS.IsChecked = true;
            btnRun.IsChecked = false;
            btnShowType_Unchecked(null, new RoutedEventArgs());
        }

        /// <summary>
        /// The phasor geometry uses ActualWidth and ActualHeight, so it is rebuilt after every size
        /// change. DrawAngel does nothing in waveform view.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            DrawAngel();
        }

        /// <summary>
        /// Checked means hold, and the button text switches to the btnHold resource string.
        /// </summary>
        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = this.FindResource("btnHold") as string;
        }

        /// <summary>
        /// Unchecked means running again, and the text returns to the btnRun resource string.
        /// </summary>
        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = this.FindResource("btnRun") as string;
        }

        /// <summary>
        /// Choosing RMS releases hold, so the next frame repaints the readouts in the new style.
        /// </summary>
        private void btnRMS_Checked(object sender, RoutedEventArgs e)
        {
            btnRun.IsChecked = false;
        }

        //更新界面
        public override void UpdateUI()
        {
            base.UpdateUI();
            // The headers show Common's nominal voltage, frequency and wiring settings; the phasor
            // header gets a PHASOR prefix.
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            lblConfig2.Content = string.Format("PHASOR {0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            // Curve colors are set first, then the graph-wide colors through Common.
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Copies the ColorL1 to ColorL4 brushes into the System.Drawing colors ZedGraph curves
        /// use, keeping alpha. Curve i thus matches the color DrawAngel gives arrow i. Each
        /// resource must be a SolidColorBrush, otherwise the as-cast yields null and reading Color
        /// throws.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush colorL1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush colorL2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush colorL3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush colorL4 = this.FindResource("ColorL4") as SolidColorBrush;
            // FromArgb takes alpha first, then red, green and blue, copying the WPF color channel
            // by channel.
            System.Drawing.Color color1 = System.Drawing.Color.FromArgb(colorL1.Color.A, colorL1.Color.R, colorL1.Color.G, colorL1.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb(colorL2.Color.A, colorL2.Color.R, colorL2.Color.G, colorL2.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb(colorL3.Color.A, colorL3.Color.R, colorL3.Color.G, colorL3.Color.B);
            System.Drawing.Color color4 = System.Drawing.Color.FromArgb(colorL4.Color.A, colorL4.Color.R, colorL4.Color.G, colorL4.Color.B);
            myCurve1.Color = color1;
            myCurve2.Color = color2;
            myCurve3.Color = color3;
            myCurve4.Color = color4;

            SolidColorBrush colorPen = this.FindResource("DarkPenColor") as SolidColorBrush;
            this.PenColor = System.Drawing.Color.FromArgb(colorPen.Color.A, colorPen.Color.R, colorPen.Color.G, colorPen.Color.B);
        }

        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorScope(zedControl1);
        }

        /// <summary>
        /// Adds one arrow to borderA. The shaft runs from the center toward +X for radius × Scale −
        /// 10, and two 10 px head strokes fan back from its tip at ±8 px. All three lines are then
        /// rotated by Angel degrees about the center. Example: with borderA at 300×200 the radius
        /// is 100, and Scale 0.5 ends the shaft 40 px from the center. WPF rotates clockwise for
        /// positive angles, so 120° points down and left.
        /// </summary>
        public void DrawArrow(AngelClass angel, SolidColorBrush color)
        {

            // The radius comes from borderA's own size, the canvas the arrows are added to, so it
            // can differ from the grid radius on borderB.
            double radius = Math.Min(borderA.ActualHeight / 2.0, borderA.ActualWidth / 2.0);
            Path pathArrow = new Path();
            pathArrow.Stroke = color;
            pathArrow.StrokeThickness = 2;
            PathGeometry geometryArrow = new PathGeometry();
            LineGeometry lineGeometryM = new LineGeometry(new Point(borderA.ActualWidth / 2, borderA.ActualHeight / 2), new Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10, borderA.ActualHeight / 2), new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2));
            geometryArrow.AddGeometry(lineGeometryM);
            LineGeometry lineGeometryM1 = new LineGeometry(new Point(borderA.ActualWidth / 2 - 10 + radius * angel.Scale, borderA.ActualHeight / 2), new Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10 - 10, borderA.ActualHeight / 2 - 8), new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2));
            geometryArrow.AddGeometry(lineGeometryM1);
            LineGeometry lineGeometryM2 = new LineGeometry(new Point(borderA.ActualWidth / 2 - 10 + radius * angel.Scale, borderA.ActualHeight / 2), new Point(borderA.ActualWidth / 2 + radius * angel.Scale - 10 - 10, borderA.ActualHeight / 2 + 8), new RotateTransform(angel.Angel, borderA.ActualWidth / 2, borderA.ActualHeight / 2));
            geometryArrow.AddGeometry(lineGeometryM2);
            pathArrow.Data = geometryArrow;
            borderA.Children.Add(pathArrow);
        }

        /// <summary>
        /// Redraws the phasor diagram, only while btnShowType is checked. borderB gets the static
        /// grid: twelve dashed spokes 30° apart, a circle 10 px inside the radius, and labels at
        /// 0°, 120° and 240°. borderA is then cleared and gets one arrow per LAngel entry. Both
        /// canvases are cleared on every call, so repeated calls do not stack drawings.
        /// </summary>
        private void DrawAngel()
        {
            if (btnShowType.IsChecked == true)
            {
                borderB.Children.Clear();
                // The radius is half the shorter side so the grid fits: a 300×200 border gives
                // 100, with the circle at radius 90.
                double radius = Math.Min(borderB.ActualHeight / 2.0, borderB.ActualWidth / 2.0);
                Path pathM = new Path();
                pathM.Stroke = this.FindResource("DarkForeground4") as SolidColorBrush;
                pathM.StrokeThickness = 2;
                // Dash lengths are multiples of the stroke thickness, so with thickness 2 the
                // spokes have 8 px dashes and 2 px gaps.
                pathM.StrokeDashArray = new DoubleCollection() { 4, 1 };
                PathGeometry geometryM = new PathGeometry();
                for (int i = 0; i < 12; i++)
                {
                    // Spoke i is the horizontal radius rotated by 30·i degrees about the center,
                    // giving 0° to 330°.
                    LineGeometry lineGeometryM = new LineGeometry(new Point(borderB.ActualWidth / 2, borderB.ActualHeight / 2), new Point(borderB.ActualWidth / 2 + radius, borderB.ActualHeight / 2), new RotateTransform(30 * (double)i, borderB.ActualWidth / 2, borderB.ActualHeight / 2));
                    geometryM.AddGeometry(lineGeometryM);
                }
                pathM.Data = geometryM;

                Path path = new Path();
                RenderOptions.SetBitmapScalingMode(path, BitmapScalingMode.HighQuality);
                path.StrokeThickness = 1;
                path.Stroke = this.FindResource("DarkForeground4") as SolidColorBrush;
                PathGeometry geometry = new PathGeometry();
                // The circle sits 10 px inside the spoke ends, leaving the spoke tips and the
                // labels outside it.
                EllipseGeometry ellipseGeometry = new EllipseGeometry(new Point(borderB.ActualWidth / 2, borderB.ActualHeight / 2), radius - 10, radius - 10);
                geometry.AddGeometry(ellipseGeometry);
                path.Data = geometry;

                Label lbl1 = new Label();
                lbl1.VerticalContentAlignment = VerticalAlignment.Center;
                lbl1.Height = 40;
                lbl1.Content = "0°";
                lbl1.Foreground = this.FindResource("DarkForeground3") as SolidColorBrush;
                borderB.Children.Add(lbl1);
                // The 0° label sits just right of the spoke end. Subtracting half its 40 px height
                // centers it on the axis.
                Canvas.SetLeft(lbl1, borderB.ActualWidth / 2 + radius);
                Canvas.SetTop(lbl1, borderB.ActualHeight / 2 - lbl1.Height / 2);

                Label lbl3 = new Label();
                lbl3.VerticalContentAlignment = VerticalAlignment.Center;
                lbl3.Height = 40;
                lbl3.Content = "120°";
                lbl3.Foreground = this.FindResource("DarkForeground3") as SolidColorBrush;
                // The 120° label is first shifted sin(2π/3)·20 ≈ 17.3 px right and −cos(2π/3)·20 =
                // 10 px down. It is then rotated 120° about a point radius px left of its own
                // origin, which swings it toward the 120° spoke.
                double y = Math.Sin(Math.PI * 2 / 3);
                Canvas.SetLeft(lbl3, borderB.ActualWidth / 2 + radius + y * lbl3.Height / 2);
                Canvas.SetTop(lbl3, borderB.ActualHeight / 2 + (-(Math.Cos(Math.PI * 2 / 3) * (lbl3.Height / 2))));
                RotateTransform rotateTransform6 = new RotateTransform(120, -radius, 0);
                lbl3.RenderTransform = rotateTransform6;
                borderB.Children.Add(lbl3);

                Label lbl5 = new Label();
                lbl5.VerticalContentAlignment = VerticalAlignment.Center;
                lbl5.Height = 40;
                lbl5.Content = "240°";
                lbl5.Foreground = this.FindResource("DarkForeground3") as SolidColorBrush;
                // The 240° label uses the same construction with 4π/3: about −17.3 px across and
                // +10 px down before the 240° rotation.
                Canvas.SetLeft(lbl5, borderB.ActualWidth / 2 + radius + Math.Sin(Math.PI * 4 / 3) * (lbl5.Height / 2));
                Canvas.SetTop(lbl5, borderB.ActualHeight / 2 - (Math.Cos(Math.PI * 4 / 3) * (lbl5.Height / 2)));
                RotateTransform rotateTransform6_5 = new RotateTransform(240, -radius, 0);
                lbl5.RenderTransform = rotateTransform6_5;
                borderB.Children.Add(lbl5);

                // Spokes and circle are added after the labels, so they render above them in
                // canvas order.
                borderB.Children.Add(pathM);
                borderB.Children.Add(path);
                // Arrows go on a separate canvas, which is cleared here so only the current LAngel
                // set is drawn.
                borderA.Children.Clear();

                // Colors follow list position: entry 0 ColorL1, 1 ColorL2, 2 ColorL3. Only these
                // three indexes have a case.
                for (int i = 0; i < LAngel.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            DrawArrow(LAngel[0], this.FindResource("ColorL1") as SolidColorBrush);
                            break;
                        case 1:
                            DrawArrow(LAngel[1], this.FindResource("ColorL2") as SolidColorBrush);
                            break;
                        case 2:
                            DrawArrow(LAngel[2], this.FindResource("ColorL3") as SolidColorBrush);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the graph on every mouse move over the ZedGraph control, then passes the
        /// sender and event to the two-argument DrawLine.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            zedControl1.Refresh();
            DrawLine(sender, e);
        }

        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            // Any mouse move over the page closes the tooltip.
            tootip.IsOpen = false;
        }
    }
}
