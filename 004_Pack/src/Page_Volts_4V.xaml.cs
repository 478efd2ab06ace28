/*
 * Shows live per-line readings for one of seven measurement modes in a list, and plots the history
 * of the selected reading on four stacked ZedGraph panes. Choosing a mode button rebuilds the rows
 * (InitData) and the columns and pane layout (UpdataListView), clears the history and sets
 * pageFunctionCode, which UpdateData then uses to accept only matching samples. Each accepted
 * sample is stamped with one time and stored as a row snapshot in a rolling history of at most
 * storageCount entries. Unless btnRun is checked, the list is also refreshed and DrawZedGraph
 * replots. Selecting a list row replots that row, so every snapshot's row order must match
 * holeRows.
 */
using _7760Library;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OxyPlot.Wpf;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pack
{
    /// <summary>
    /// Page_Volts_4V.xaml 的互動邏輯
    /// </summary>
    public partial class Page_Volts_4V : BasePage
    {
        /// <summary>
        /// Rows shown in listView1, which is bound to this collection. The row order set by
        /// InitData is also the index DrawZedGraph uses to pick a row out of each stored snapshot.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        private MainWindow ownerWindow = null;
        /// <summary>
        /// Point lists backing the four curves, one per value column (Value1 to Value4).
        /// DrawZedGraph clears and refills them on every redraw.
        /// </summary>
        ZedGraph.PointPairList pData1 = new ZedGraph.PointPairList();
        ZedGraph.PointPairList pData2 = new ZedGraph.PointPairList();
        ZedGraph.PointPairList pData3 = new ZedGraph.PointPairList();
        ZedGraph.PointPairList pData4 = new ZedGraph.PointPairList();

        /// <summary>
        /// One curve per pane, created in the constructor. Each starts red and is recoloured by
        /// UpdataColor from the ColorL1 to ColorL4 resources.
        /// </summary>
        ZedGraph.LineItem myCurve1;
        ZedGraph.LineItem myCurve2;
        ZedGraph.LineItem myCurve3;
        ZedGraph.LineItem myCurve4;
        System.Windows.Controls.ToolTip tootip = new System.Windows.Controls.ToolTip();

        /// <summary>
        /// Pen colour converted from the DarkPenColor resource by UpdataColor and exposed publicly;
        /// the code here only assigns it.
        /// </summary>
        public System.Drawing.Color PenColor; 

        /// <summary>
        /// While this is positive, UpdateData drops incoming samples and counts it down. Switching
        /// mode resets it to 0.
        /// </summary>
        private int ignoreDataCount = 0;

        /// <summary>
        /// Maximum number of snapshots kept. It also sets the x-axis span of about 60 seconds that
        /// DrawZedGraph uses before the history is full.
        /// </summary>
        int storageCount = 60;
        /// <summary>
        /// Rolling history, oldest first. Each entry is one sample's list of rows in holeRows
        /// order.
        /// </summary>
        List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        public Page_Volts_4V(MainWindow mainWindow)
        {
            // Builds the page: binds the list, sets the default function code to Volts4V, and
            // gives all four panes the same inrush setup, fonts and left/right margins. Only the
            // bottom pane's x axis is made visible at first. It adds one curve per pane, sends
            // mouse moves from all four panes to a single handler, and turns off their context
            // menus.
            InitializeComponent();
            ownerWindow = mainWindow;

            listView1.ItemsSource = holeRows;

            pageFunctionCode = FunctionCode.Volts4V;

            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);

            // Pane 4 is the bottom pane in the four-pane layout, so it alone shows the x axis at
            // start. UpdataListView changes this later per mode.
            zedControl4.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;

            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            zedControl1.GraphPane.SpaceL = 50;
            zedControl2.GraphPane.SpaceL = 50;
            zedControl3.GraphPane.SpaceL = 50;
            zedControl4.GraphPane.SpaceL = 50;

            zedControl1.GraphPane.SpaceR = 50;
            zedControl2.GraphPane.SpaceR = 50;
            zedControl3.GraphPane.SpaceR = 50;
            zedControl4.GraphPane.SpaceR = 50;

            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, ZedGraph.SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, ZedGraph.SymbolType.None);

            // All four panes share ZedControl1_MouseMove; the handler receives the actual pane as
            // sender.
            zedControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(ZedControl1_MouseMove);
            zedControl2.MouseMove += new System.Windows.Forms.MouseEventHandler(ZedControl1_MouseMove);
            zedControl3.MouseMove += new System.Windows.Forms.MouseEventHandler(ZedControl1_MouseMove);
            zedControl4.MouseMove += new System.Windows.Forms.MouseEventHandler(ZedControl1_MouseMove);

            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;
        }

        /// <summary>
        /// 根據建構的設定，放置不同的量測值
        /// </summary>
        public void InitData()
        {
            // Rebuilds the reading rows for whichever mode button is checked, each row starting
            // with "---" in all four value columns. V1/V2 use volt units, and V3 uses amp units
            // with no DC row. V4 to V6 add FHL and FK, giving 13 rows, while V7 has only 7.
            // NickName is the key UpdateData matches against each sample's LineName. The four
            // blocks are tested independently, so rows from every checked button would be appended
            // in this order.
            holeRows.Clear();

            if (btnVoltsV1.IsChecked == true || btnVoltsV2.IsChecked == true)
            {
                holeRows.Add(new HoleRow() { Name = String.Format("RMS(V≃)"), NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MAX(V≃)"), NickName = "MAX", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MIN(V≃)"), NickName = "MIN", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("DC(V=)"), NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK+(V≃)"), NickName = "Peak+", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK-(V≃)"), NickName = "Peak-", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("CF"), NickName = "CF", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%f)"), NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%r)"), NickName = "THD%r", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PST"), NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PLT"), NickName = "Plt", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            if (btnVoltsV3.IsChecked == true)
            {
                holeRows.Add(new HoleRow() { Name = String.Format("RMS(A≃)"), NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MAX(A≃)"), NickName = "MAX", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MIN(A≃)"), NickName = "MIN", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK+(A≃)"), NickName = "Peak+", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK-(A≃)"), NickName = "Peak-", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("CF"), NickName = "CF", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%f)"), NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%r)"), NickName = "THD%r", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PST"), NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PLT"), NickName = "Plt", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            if (btnVoltsV4.IsChecked == true || btnVoltsV5.IsChecked == true || btnVoltsV6.IsChecked == true)
            {
                holeRows.Add(new HoleRow() { Name = String.Format("RMS"), NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MAX"), NickName = "MAX", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("MIN"), NickName = "MIN", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("DC"), NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK+"), NickName = "Peak+", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK-"), NickName = "Peak-", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("CF"), NickName = "CF", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%f)"), NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%r)"), NickName = "THD%r", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PST"), NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PLT"), NickName = "Plt", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("FHL"), NickName = "FHL", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("FK"), NickName = "FK", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            if (btnVoltsV7.IsChecked == true)
            {
                holeRows.Add(new HoleRow() { Name = String.Format("RMS"), NickName = "RMS", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("DC"), NickName = "DC", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK+"), NickName = "Peak+", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("PEAK-"), NickName = "Peak-", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("CF"), NickName = "CF", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%f)"), NickName = "THD%f", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = String.Format("THD(%r)"), NickName = "THD%r", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
        }

        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            // A sample is dropped while ignoreDataCount is positive or when its code is not the
            // current mode's. The counter is decremented on every dropped sample.
            if (ignoreDataCount > 0 || pageFunctionCode != code)
            {
                ignoreDataCount--;
                return;
            }

            // A single timestamp for the whole sample, so every row and snapshot from one update
            // lines up at the same x position in the plots.
            DateTime addTime = DateTime.Now;
            switch (code)
            {
                // All seven mode codes are handled alike; the guard above already limits this to
                // the current mode's code.
                case FunctionCode.Volts4V:
                case FunctionCode.Volts3U:
                case FunctionCode.Volts4A:
                case FunctionCode.VoltsL1:
                case FunctionCode.VoltsL2:
                case FunctionCode.VoltsL3:
                case FunctionCode.VoltsN:
                    // Unchecked btnRun means live display: the list rows and graphs are updated.
                    // Checked means the display is held, but samples are still recorded into the
                    // history (else branch).
                    if (btnRun.IsChecked == false)
                    {
                        List<DataModel> dataModel = data as List<DataModel>;

                        // The frequency label is taken from the first model of the sample.
                        TxtFreq.Text = dataModel[0].HZValue + "Hz";
                        for (int rowIndex = 0; rowIndex < holeRows.Count; rowIndex++)
                        {
                            // Common.FindData is given each row to match against the sample. Its
                            // boolean result only decides whether a "Not found" line is written to
                            // the console; the row is timestamped either way.
                            bool ret = Common.FindData(dataModel, holeRows[rowIndex]);
                            if(ret == false)
                            {
                                Console.WriteLine("Not found" + holeRows[rowIndex].NickName);

                            }

                            holeRows[rowIndex].TimeStamp = addTime;
                        }
                        // The same holeRows objects are reused for every sample, so the history is
                        // given the list passed through Common.CopyList rather than the live rows.
                        AddStorageData(Common.CopyList(holeRows.ToList()));

                        // Replots right after storing, so the newest snapshot appears on the
                        // graphs.
                        DrawZedGraph();
                    }
                    else
                    {
                        List<DataModel> dataModel = data as List<DataModel>;
                        List<HoleRow> holeRow = new List<HoleRow>();
                        for (int rowIndex = 0; rowIndex < holeRows.Count; rowIndex++)
                        {
                            // Rows are matched by NickName against LineName and kept in holeRows
                            // order. A quantity absent from the sample adds a "---" row, and the
                            // rows stored here carry values and time but no Name.
                            DataModel model = dataModel.Find(o => o.LineName == holeRows[rowIndex].NickName);

                            // The sample's LA, LB, LC and LN values map to Value1 to Value4, the
                            // same columns the list and the four panes use.
                            if (model != null)
                            {
                                {
                                    HoleRow row = new HoleRow();
                                    row.Value1 = model.LAValue;
                                    row.Value2 = model.LBValue;
                                    row.Value3 = model.LCValue;
                                    row.Value4 = model.LNValue;

                                    row.TimeStamp = addTime;
                                    holeRow.Add(row);
                                }
                            }
                            else
                            {
                                holeRow.Add(new HoleRow() { Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---", TimeStamp = addTime });
                            }
                        }
                        // Held samples go into the same rolling history as live ones, so the
                        // graphs catch up when the display is released and redrawn.
                        AddStorageData(Common.CopyList(holeRow.ToList()));
                    }
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// Appends a snapshot as a fixed-size FIFO. Below storageCount (60) it just appends; at 60
        /// it removes the oldest entry first, so the count stays at 60. For example, the 61st
        /// sample drops the 1st.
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
            // Rebuilds all four curves from the history for the row selected in listView1. It also
            // sets each pane's y range and a shared x range, then repaints all four panes.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            // With no selection it selects row 0 if any rows exist and returns. Changing
            // SelectedIndex raises SelectionChanged, whose handler calls this method again with a
            // valid index. With an empty list, the curves are just left cleared.
            if (listView1.SelectedIndex == -1)
            {
                if (listView1.Items.Count != 0)
                {
                    listView1.SelectedIndex = 0;
                }
                return;
            }
            int index = listView1.SelectedIndex;
            foreach (List<HoleRow> item in storageData)
            {
                // The selected index is applied to every stored snapshot. This relies on all
                // snapshots having the same row layout as holeRows, which btnScopeV1_Checked
                // ensures by clearing the history on each mode change.
                HoleRow row = item[index];
                ZedGraph.XDate x = new ZedGraph.XDate(row.TimeStamp);
                double y = 0;

                // double.TryParse leaves y at 0 when parsing fails, so a "---" placeholder is
                // plotted as 0 rather than skipped.
                double.TryParse(row.Value1, out y);
                pData1.Add(new ZedGraph.PointPair((double)x, y));

                double.TryParse(row.Value2, out y);
                pData2.Add(new ZedGraph.PointPair((double)x, y));

                double.TryParse(row.Value3, out y);
                pData3.Add(new ZedGraph.PointPair((double)x, y));

                double.TryParse(row.Value4, out y);
                pData4.Add(new ZedGraph.PointPair((double)x, y));
            }


            // Y ranges are set only when there are points; otherwise each pane keeps its previous
            // y scale.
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

            // Default x range for an empty history: now to now plus storageCount + 1 seconds.
            ZedGraph.XDate min = new ZedGraph.XDate(DateTime.Now);
            ZedGraph.XDate max = new ZedGraph.XDate(DateTime.Now);
            max.AddSeconds(storageCount + 1);
            if (storageData.Count != 0)
            {
                // While the history is filling, the axis stays fixed from 1 second before the
                // first sample to storageCount seconds after it, and new points extend rightward.
                // For example, a first sample at 10:00:00 gives an axis from 09:59:59 to 10:01:00.
                // Once full, the axis spans exactly the oldest to the newest stored sample and
                // scrolls as old snapshots are dropped.
                if (storageData.Count < storageCount)
                {
                    min = new ZedGraph.XDate(pData1[0].X);
                    max = new ZedGraph.XDate(pData1[0].X);
                    max.AddSeconds(storageCount);
                    min.AddSeconds(-1);
                }
                else
                {
                    min = new ZedGraph.XDate(pData1[0].X);
                    max = new ZedGraph.XDate(pData1[pData1.Count - 1].X);
                }
            }
            // All four panes get the same x range so their time positions line up vertically.
            zedControl1.GraphPane.XAxis.Scale.Min = min;
            zedControl1.GraphPane.XAxis.Scale.Max = max;

            zedControl2.GraphPane.XAxis.Scale.Min = min;
            zedControl2.GraphPane.XAxis.Scale.Max = max;

            zedControl3.GraphPane.XAxis.Scale.Min = min;
            zedControl3.GraphPane.XAxis.Scale.Max = max;

            zedControl4.GraphPane.XAxis.Scale.Min = min;
            zedControl4.GraphPane.XAxis.Scale.Max = max;

            // AxisChange recomputes each pane's axis layout after the scale changes; Refresh then
            // repaints it.
            zedControl1.AxisChange();
            zedControl1.Refresh();

            zedControl2.AxisChange();
            zedControl2.Refresh();

            zedControl3.AxisChange();
            zedControl3.Refresh();

            zedControl4.AxisChange();
            zedControl4.Refresh();


        }

        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            // Handles a mode button becoming checked. InitData runs first and reads the buttons'
            // IsChecked, so it builds the rows of the button just checked. Live display is resumed
            // and the history and ignore counter are reset, because the new row layout would not
            // match old snapshots. The switch on the button's Name then sets the mode's function
            // code, reports it to the owner window, and picks 4, 3 or 2 value columns.
            InitData();
            UpdateUI();
            btnRun.IsChecked = false;
            

            storageData.Clear();
            ignoreDataCount = 0;

            FrameworkElement frameworkElement = sender as FrameworkElement;
            switch (frameworkElement.Name)
            {
                case "btnVoltsV1":
                    pageFunctionCode = FunctionCode.Volts4V;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV1);
                    UpdataListView(4);
                    break;
                case "btnVoltsV2":
                    pageFunctionCode = FunctionCode.Volts3U;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV2);
                    UpdataListView(3);
                    break;
                case "btnVoltsV3":
                    pageFunctionCode = FunctionCode.Volts4A;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV3);
                    UpdataListView(4);
                    break;
                case "btnVoltsV4":
                    pageFunctionCode = FunctionCode.VoltsL1;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV4);
                    UpdataListView(2);
                    break;
                case "btnVoltsV5":
                    pageFunctionCode = FunctionCode.VoltsL2;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV5);
                    UpdataListView(2);
                    break;
                case "btnVoltsV6":
                    pageFunctionCode = FunctionCode.VoltsL3;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV6);
                    UpdataListView(2);
                    break;
                case "btnVoltsV7":
                    pageFunctionCode = FunctionCode.VoltsN;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnVoltsV7);
                    UpdataListView(2);
                    break;
                default:
                    break;
            }
        }

        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Checking btnVoltsV1 on load puts the page into its default 4V mode;
            // btnScopeV1_Checked handles this button by name.
            btnVoltsV1.IsChecked = true;
        }

        private void UpdataListView(int number)
        {
            // Rebuilds the list columns and the visible pane layout for 2, 3 or 4 value columns.
            // Any other number clears the columns and adds none. Resetting SelectedIndex to -1
            // makes the next DrawZedGraph select row 0 again.
            UpdateUI();
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;


            gridView.Columns.Clear();

            switch (number)
            {
                // Two columns (VOLTS, CURRENT) and two pane rows. GridL3 and GridL4 get 0 height,
                // so panes 3 and 4 take no space, and only pane 2, the lowest visible one, shows
                // x-scale labels. The value columns total 400 (200 + 200), the same as in the 3-
                // and 4-column layouts.
                case 2:
                    {
                        GridViewColumn gridName = new GridViewColumn();
                        gridName.Header = "";
                        gridName.Width = 100;
                        gridName.DisplayMemberBinding = new System.Windows.Data.Binding("Name");

                        GridViewColumn grid1 = new GridViewColumn();
                        grid1.Header = "VOLTS";
                        grid1.Width = 200;
                        grid1.DisplayMemberBinding = new System.Windows.Data.Binding("Value1");
                        grid1.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                        GridViewColumn grid2 = new GridViewColumn();
                        grid2.Header = "CURRENT";
                        grid2.Width = 200;
                        grid2.DisplayMemberBinding = new System.Windows.Data.Binding("Value2");
                        grid2.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;
                        

                        gridView.Columns.Add(gridName);
                        gridView.Columns.Add(grid1);
                        gridView.Columns.Add(grid2);


                        GridL1.Height = new GridLength(1, GridUnitType.Star);
                        GridL2.Height = new GridLength(1, GridUnitType.Star);
                        GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);
                       

                        zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize2;
                        zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize2;
                        zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize2;
                        zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize2;

                        zedControl1.GraphPane.XAxis.IsVisible = true;
                        zedControl2.GraphPane.XAxis.IsVisible = true;
                        zedControl3.GraphPane.XAxis.IsVisible = true;
                        zedControl4.GraphPane.XAxis.IsVisible = true;

                        zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                        zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize2;
                    }
                    break;
                // Three line-to-line columns and three pane rows. Widths are 133 + 133 + 134 = 400
                // to match the other layouts, and only pane 3 shows x-scale labels while pane 4's
                // axis is hidden.
                case 3:
                    {
                        GridViewColumn gridName = new GridViewColumn();
                        gridName.Header = "";
                        gridName.Width = 100;
                        gridName.DisplayMemberBinding = new System.Windows.Data.Binding("Name");

                        GridViewColumn grid1 = new GridViewColumn();
                        grid1.Header = "L1L2";
                        grid1.Width = 133;
                        grid1.DisplayMemberBinding = new System.Windows.Data.Binding("Value1");
                        grid1.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                        GridViewColumn grid2 = new GridViewColumn();
                        grid2.Header = "L2L3";
                        grid2.Width = 133;
                        grid2.DisplayMemberBinding = new System.Windows.Data.Binding("Value2");
                        grid2.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                        GridViewColumn grid3 = new GridViewColumn();
                        grid3.Header = "L3L1";
                        grid3.Width = 134;
                        grid3.DisplayMemberBinding = new System.Windows.Data.Binding("Value3");
                        grid3.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                        gridView.Columns.Add(gridName);
                        gridView.Columns.Add(grid1);
                        gridView.Columns.Add(grid2);
                        gridView.Columns.Add(grid3);

                        GridL1.Height = new GridLength(1, GridUnitType.Star);
                        GridL2.Height = new GridLength(1, GridUnitType.Star);
                        GridL3.Height = new GridLength(1, GridUnitType.Star);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                        zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                        zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                        zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                        zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;

                        zedControl1.GraphPane.XAxis.IsVisible = true;
                        zedControl2.GraphPane.XAxis.IsVisible = true;
                        zedControl3.GraphPane.XAxis.IsVisible = true;
                        zedControl4.GraphPane.XAxis.IsVisible = false;

                        zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                        zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                        zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize3;
                    }
                    break;
                // Four columns (L1, L2, L3, N) at 100 each, giving 400 for the values. All four
                // pane rows are shown, and only pane 4, the bottom one, shows x-scale labels.
                case 4:
                    {
                        GridViewColumn gridName = new GridViewColumn();
                        gridName.Header = "";
                        gridName.Width = 100;
                        gridName.DisplayMemberBinding = new System.Windows.Data.Binding("Name");

                        GridViewColumn grid1 = new GridViewColumn();
                        grid1.Header = "L1(A)";
                        grid1.Width = 100;
                        grid1.DisplayMemberBinding = new System.Windows.Data.Binding("Value1");
                        grid1.HeaderContainerStyle = FindResource("GridViewColumnHeader1") as Style;

                        GridViewColumn grid2 = new GridViewColumn();
                        grid2.Header = "L2(B)";
                        grid2.Width = 100;
                        grid2.DisplayMemberBinding = new System.Windows.Data.Binding("Value2");
                        grid2.HeaderContainerStyle = FindResource("GridViewColumnHeader2") as Style;

                        GridViewColumn grid3 = new GridViewColumn();
                        grid3.Header = "L3(C)";
                        grid3.Width = 100;
                        grid3.DisplayMemberBinding = new System.Windows.Data.Binding("Value3");
                        grid3.HeaderContainerStyle = FindResource("GridViewColumnHeader3") as Style;

                        GridViewColumn gridn = new GridViewColumn();
                        gridn.Header = "N";
                        gridn.Width = 100;
                        gridn.DisplayMemberBinding = new System.Windows.Data.Binding("Value4");
                        gridn.HeaderContainerStyle = FindResource("GridViewColumnHeader4") as Style;

                        gridView.Columns.Add(gridName);
                        gridView.Columns.Add(grid1);
                        gridView.Columns.Add(grid2);
                        gridView.Columns.Add(grid3);
                        gridView.Columns.Add(gridn);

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
                    break;


            }
        }


        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any change of selected row, including the automatic selection of row 0, replots that
            // row's history.
            DrawZedGraph();
        }

        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            // Only the button label changes here. UpdateData reads btnRun.IsChecked to decide
            // between refreshing the display and storing samples only.
            btnRun.Content = FindResource("btnHold") as string;
        }

        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            btnRun.Content = FindResource("btnRun") as string;
        }

        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Shared handler for all four panes. Control.Refresh repaints each pane synchronously
            // before DrawLine is called with the pane that raised the event.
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


        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // Hidden hides the meter grid but keeps its layout space in WPF, unlike Collapsed.
            gridMeter.Visibility = Visibility.Hidden;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        public override void UpdateUI()
        {
            // Refreshes the configuration label from Common's nominal voltage, frequency and
            // wiring settings. It then reapplies the resource colours to the curves and panes.
            base.UpdateUI();
            lblConfig.Content = Common.configVnom + " " + Common.configFreq + " " + Common.configWiring;

            UpdataColor();
            UpdataZedGraphColor();
        }

        public void UpdataColor()
        {
            // ZedGraph draws with System.Drawing colours, so the WPF brush colours are copied
            // across channel by channel (A, R, G, B). The four line colours map to the four
            // curves.
            SolidColorBrush L1SolidColorBrush = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush L2SolidColorBrush = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush L3SolidColorBrush = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush L4SolidColorBrush = this.FindResource("ColorL4") as SolidColorBrush;

            System.Drawing.Color color1 = System.Drawing.Color.FromArgb(L1SolidColorBrush.Color.A, L1SolidColorBrush.Color.R, L1SolidColorBrush.Color.G, L1SolidColorBrush.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb(L2SolidColorBrush.Color.A, L2SolidColorBrush.Color.R, L2SolidColorBrush.Color.G, L2SolidColorBrush.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb(L3SolidColorBrush.Color.A, L3SolidColorBrush.Color.R, L3SolidColorBrush.Color.G, L3SolidColorBrush.Color.B);
            System.Drawing.Color color4 = System.Drawing.Color.FromArgb(L4SolidColorBrush.Color.A, L4SolidColorBrush.Color.R, L4SolidColorBrush.Color.G, L4SolidColorBrush.Color.B);

            myCurve1.Color = color1;
            myCurve2.Color = color2;
            myCurve3.Color = color3;
            myCurve4.Color = color4;


            SolidColorBrush PenSolidColorBrush = this.FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(PenSolidColorBrush.Color.A, PenSolidColorBrush.Color.R, PenSolidColorBrush.Color.G, PenSolidColorBrush.Color.B);

        }
        public void UpdataZedGraphColor()
        {
            // Applies Common's colour setup to each of the four panes.
            Common.InitZedGraphColorInrush(zedControl1);
            Common.InitZedGraphColorInrush(zedControl2);
            Common.InitZedGraphColorInrush(zedControl3);
            Common.InitZedGraphColorInrush(zedControl4);
        }

        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            // Closes the page's shared tooltip whenever the mouse moves over the page.
            tootip.IsOpen = false;
        }

    }
}
