/*
 * Drives a WPF page that plots inrush measurements on four live ZedGraph graphs and four log
 * graphs, and records them to the owner window's database. Each accepted packet from UpdateData
 * becomes a list of HoleRow values with spread-out timestamps. That list is pushed into a rolling
 * buffer of the latest 60 packets, written to the database while Start is checked and the chosen
 * duration has not run out, and then replotted by DrawZedGraph. The mode toggle buttons set
 * pageFunctionCode, which decides the summary rows, the list columns, the graph layout and which
 * value column feeds each curve. The log tab lists stored projects, opens one into the log graphs
 * through LoadRecordData, exports it to CSV or deletes it. The myCurve fields, the point lists and
 * StartTime are shared by these paths, so the order of clears and redraws matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using _7760Library;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Media;
using ZedGraph;

namespace Pack
{
    /// <summary>
    /// 交互逻辑#6
    /// </summary>
    public partial class Page_Inrush_4V : BasePage
    {
        /// <summary>
        /// Curve handles used by UpdataColor. ALLZedControlClear points them at the live curves and
        /// ALLLogZedControlClear re-points them at the log curves, so recoloring follows whichever
        /// of the two ran last.
        /// </summary>
        private LineItem myCurve1;
        private LineItem myCurve2;
        private LineItem myCurve3;
        private LineItem myCurve4;
        /// <summary>
        /// Built in btnStart_Checked as "Inrush-" plus a timestamp. Every record row and the
        /// project entry saved on stop are keyed by it.
        /// </summary>
        private string projectName;   //檔案名稱   
        /// <summary>
        /// Point lists bound to the live curves by AddCurve. DrawZedGraph clears and refills them
        /// in place from storageData, so the curves show new data without being re-added.
        /// </summary>
        private PointPairList pData1 = new PointPairList();    //要畫的點   data1
        private PointPairList pData2 = new PointPairList();    //要畫的點   data2
        private PointPairList pData3 = new PointPairList();    //要畫的點   data3
        private PointPairList pData4 = new PointPairList();    //要畫的點   data4
        /// <summary>
        /// Set from the DarkPenColor resource each time UpdataColor runs.
        /// </summary>
        public System.Drawing.Color PenColor;
        /// <summary>
        /// Summary rows shown in listView1. InitData rebuilds them for the current mode, and their
        /// count is stored with the project on stop.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Stored projects listed on the log tab. The list is refilled whenever btnView is checked,
        /// and the buttons read each item's IsSelected.
        /// </summary>
        public ObservableCollection<ProjectClass> projects = new ObservableCollection<ProjectClass>();
        private MainWindow ownerWindow = null;
        /// <summary>
        /// Time of the previous accepted packet. UpdateData spreads the next packet's rows over the
        /// span since this value.
        /// </summary>
        private DateTime preSampleTimer = DateTime.Now;
        /// <summary>
        /// Start of the recording window. It is set one second before the first packet after
        /// IsFirstData is raised, SamplingTimer uses it to end capture, and it is saved with the
        /// project.
        /// </summary>
        private DateTime StartTime = DateTime.Now;
        /// <summary>
        /// Replaced with the stop time in btnStart_Unchecked before the project is saved.
        /// </summary>
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// Counts the packet groups written to the database; it is reset to 0 when recording
        /// starts.
        /// </summary>
        private int groupID = 0;
        /// <summary>
        /// When true, the next UpdateData restarts the timing base. It is raised on start, on a
        /// confirmed stop, and on mode changes made while not recording.
        /// </summary>
        public bool IsFirstData = true;
        private ToolTip tootip = new ToolTip();
        /// <summary>
        /// True while a stored project is open in the log graphs. btnView uses it to choose between
        /// the project list and the log graphs.
        /// </summary>
        public bool IsOpenLog = false;
        private int ignoreDataCount = 0;
        /// <summary>
        /// Capacity of storageData in packet groups. It is also the number of seconds the live X
        /// axis spans while the buffer is still filling.
        /// </summary>
        private int storageCount = 60;
        /// <summary>
        /// Rolling buffer of the latest packets, one list of rows per UpdateData call, oldest
        /// first. It is emptied on every accepted tab or mode change and when recording starts.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();

        public Page_Inrush_4V(MainWindow mainWindow)
        {
            InitializeComponent();
            // Duration choices for the record length. SamplingTimer reads the selection in
            // milliseconds through GetSelectMilliSecond.
            List<timeClass> durations = new List<timeClass>();
            durations.Add(new timeClass() { Time = "3min" });
            durations.Add(new timeClass() { Time = "10min" });
            this.cboDuration.UpdateItems(durations);
            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            pageFunctionCode = FunctionCode.Inrush4V;
            ownerWindow = mainWindow;

            // The four curves are created after the graphs are set up and before UpdateUI, because
            // UpdataColor dereferences myCurve1 to myCurve4.
            InitInrushGraphs(GetLiveControls());
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.None);

            // One MouseMove handler serves all eight graphs, and ZedGraph's own context menu is
            // turned off on each.
            foreach (ZedGraphControl control in GetAllControls())
            {
                control.MouseMove += ZedControl1_MouseMove;
                control.IsShowContextMenu = false;
            }
            UpdateUI();
        }

        /// <summary>
        /// The order is fixed: InitInrushGraphs treats index 3 as the graph that carries the X
        /// axis.
        /// </summary>
        private ZedGraphControl[] GetLiveControls()
        {
            return new ZedGraphControl[] { zedControl1, zedControl2, zedControl3, zedControl4 };
        }

        private ZedGraphControl[] GetLogControls()
        {
            return new ZedGraphControl[] { LogZedControl1, LogZedControl2, LogZedControl3, LogZedControl4 };
        }

        /// <summary>
        /// Live graphs first, then log graphs. Used wherever both sets get the same treatment.
        /// </summary>
        private ZedGraphControl[] GetAllControls()
        {
            return GetLiveControls().Concat(GetLogControls()).ToArray();
        }

        /// <summary>
        /// Applies the shared inrush setup, a smaller Y font and 50-unit left and right margins to
        /// each graph. It then shows the X axis only on the fourth graph, so the array must hold at
        /// least four controls.
        /// </summary>
        private static void InitInrushGraphs(ZedGraphControl[] controls)
        {
            foreach (ZedGraphControl control in controls)
            {
                Common.InitZedGraphInrush(control);
                control.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                control.GraphPane.SpaceL = 50;
                control.GraphPane.SpaceR = 50;
            }
            controls[3].GraphPane.XAxis.IsVisible = true;
            controls[3].GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
        }

        /// <summary>
        /// Converts a WPF SolidColorBrush resource into the System.Drawing color ZedGraph needs,
        /// keeping alpha. FindResource throws if the key is absent.
        /// </summary>
        private System.Drawing.Color GetResourceColor(string key)
        {
            SolidColorBrush brush = FindResource(key) as SolidColorBrush;
            return System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
        }

        /// <summary>
        /// Returns 0 for text that does not parse, such as the "---" placeholder, so missing values
        /// plot as zero. "230.5" gives 230.5 when the current culture uses a dot for decimals.
        /// </summary>
        private static double ParseValue(string text)
        {
            double value = 0d;
            double.TryParse(text, out value);
            return value;
        }

        /// <summary>
        /// With no points, the previous Y range stays in place, so an empty curve does not reset
        /// the axis. Otherwise the Common helpers derive max and min from the points.
        /// </summary>
        private static void SetYScale(ZedGraphControl control, PointPairList points)
        {
            if (points.Count != 0)
            {
                control.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(points);
                control.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(points);
            }
        }

        /// <summary>
        /// Shows a modal message owned by the main window and blocks until it is closed.
        /// </summary>
        private void ShowMessage(string text)
        {
            MsgOpenFile message = new MsgOpenFile(text);
            message.Owner = ownerWindow;
            message.ShowDialog();
        }

        /// <summary>
        /// Called once per accepted packet, after the packet is buffered. Nothing is written unless
        /// Start is checked.
        /// </summary>
        private void SamplingTimer(DateTime sampleTime, List<HoleRow> datas)
        {
            if (btnStart.IsChecked.GetValueOrDefault())
            {
                // Example: with StartTime 10:00:00 and a selection worth 180000 ms, packets before
                // 10:03:00 are written with the current function code, and the first packet after
                // that stops recording.
                if (StartTime.AddMilliseconds(this.cboDuration.GetSelectMilliSecond()) > DateTime.Now)
                {
                    int functionCode = (ushort)pageFunctionCode;
                    foreach (HoleRow row in datas)
                    {
                        ownerWindow.dbManager.AddRecordData(projectName, functionCode, row, row.TimeStamp);
                    }
                    groupID++;
                }
                else
                {
                    // Setting IsChecked to false raises the Unchecked event, so this ends
                    // recording through btnStart_Unchecked and its confirmation dialog. If that
                    // dialog is declined, the button is re-checked and the next packet reaches
                    // this branch again.
                    btnStart.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the summary rows for pageFunctionCode with "---" placeholders. The four-voltage
        /// modes get one Vrms row, the four-current modes one Arms row, the single-line modes both,
        /// and any other code none.
        /// </summary>
        public void InitData()
        {
            holeRows.Clear();
            if (pageFunctionCode == FunctionCode.Inrush4V || pageFunctionCode == FunctionCode.Inrush4V60)
            {
                holeRows.Add(new HoleRow() { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            if (pageFunctionCode == FunctionCode.Inrush4A || pageFunctionCode == FunctionCode.Inrush4A60)
            {
                holeRows.Add(new HoleRow() { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            if (pageFunctionCode == FunctionCode.InrushL1 || pageFunctionCode == FunctionCode.InrushL2
                || pageFunctionCode == FunctionCode.InrushL3 || pageFunctionCode == FunctionCode.InrushN
                || pageFunctionCode == FunctionCode.InrushL160 || pageFunctionCode == FunctionCode.InrushL260
                || pageFunctionCode == FunctionCode.InrushL360 || pageFunctionCode == FunctionCode.InrushN60)
            {
                holeRows.Add(new HoleRow() { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
        }

        /// <summary>
        /// Entry point for measurement packets. Packets for another function code, or arriving
        /// while the log tab is checked, are dropped. Otherwise the summary rows are refreshed and
        /// each model becomes a timestamped HoleRow. The batch then goes through buffering,
        /// recording and redraw, in that order.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            if (pageFunctionCode != code || btnView.IsChecked.GetValueOrDefault())
            {
                return;
            }

            DateTime now = DateTime.Now;
            Console.WriteLine("sampleTime:" + now.ToString("HH:mm:ss.fff"));
            List<DataModel> models = data as List<DataModel>;
            // Common.FindData is handed each summary row together with the packet; a false result
            // is only logged to the console.
            for (int i = 0; i < holeRows.Count; i++)
            {
                if (!Common.FindData(models, holeRows[i]))
                {
                    Console.WriteLine("Not found" + holeRows[i].NickName);
                }
            }

            // lineCount is how many samples of one quantity the packet carries: the number of
            // VRMS1/2 entries, or of ARMS1/2 entries when there are none, as in the current-only
            // modes. The block index below treats the models as consecutive runs of this length.
            int lineCount = models.FindAll(m => m.LineName == "VRMS1/2").Count;
            if (lineCount == 0)
            {
                lineCount = models.FindAll(m => m.LineName == "ARMS1/2").Count;
            }

            if (IsFirstData)
            {
                IsFirstData = false;
                // Treats the previous packet as one second earlier, so the first batch is spread
                // over 1000 ms.
                preSampleTimer = now.AddSeconds(-1);
                // The project starts at the first packet's earliest stamp, so its rows fall in
                // the project's window; the capture duration in SamplingTimer is counted from
                // there, not from the moment Start was pressed.
                StartTime = preSampleTimer;
            }

            // Milliseconds since the previous packet, over which this packet's samples are spread.
            double interval = now.Subtract(preSampleTimer).TotalMilliseconds;
            List<HoleRow> rows = new List<HoleRow>();
            for (int index = 0; index < models.Count; index++)
            {
                // Block is the run a model belongs to: 1 for the first lineCount models, 2 for the
                // next lineCount, and 3 for all the rest.
                int block;
                if (index < lineCount)
                {
                    block = 1;
                }
                else if (index < lineCount * 2)
                {
                    block = 2;
                }
                else
                {
                    block = 3;
                }
                // Each run is spread evenly over the interval, and its last sample lands one step
                // before now. Example: lineCount 10 and interval 1000 ms give a 100 ms step. Index
                // 0 (block 1) is stamped now−1000 ms and index 9 now−100 ms. Index 10 (block 2) is
                // again now−1000 ms, so matching samples of different runs share a timestamp.
                DateTime stamp = now.AddMilliseconds(-(interval / lineCount) * (lineCount * block - index));

                DataModel model = models[index];
                HoleRow row = new HoleRow();
                row.Name = model.LineName;
                row.NickName = model.LineName;
                row.Value1 = model.LAValue;
                row.Value2 = model.LBValue;
                row.Value3 = model.LCValue;
                row.Value4 = model.LNValue;
                row.TimeStamp = new XDate(stamp).DateTime;
                rows.Add(row);
            }

            // Must come after the stamp loop, which measures the interval from the previous value.
            preSampleTimer = now;
            // The batch is buffered first so that DrawZedGraph, which runs last, plots it.
            AddStorageData(rows);
            SamplingTimer(now, rows);
            DrawZedGraph();
        }

        /// <summary>
        /// Keeps at most storageCount groups by dropping the oldest before adding. With 60 groups
        /// held, the next call removes index 0 and the buffer stays at 60.
        /// </summary>
        public void AddStorageData(List<HoleRow> hole)
        {
            if (storageData.Count >= storageCount)
            {
                storageData.RemoveAt(0);
            }
            storageData.Add(hole);
        }

        /// <summary>
        /// Rebuilds the live curves from every buffered group. The four-channel modes plot Value1
        /// to Value4 of each row on graphs 1 to 4. The single-line modes route rows by Name, using
        /// the value column named in each case: VRMS1/2 to graph 1, ARMS1/2 to graph 2 and URMS1/2
        /// to graph 3. Graph 4 stays empty in those modes.
        /// </summary>
        public void DrawZedGraph()
        {
            // Cleared in place because the live curves hold these same list objects.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            foreach (List<HoleRow> group in storageData)
            {
                foreach (HoleRow row in group)
                {
                    double time = new XDate(row.TimeStamp).XLDate;
                    switch (pageFunctionCode)
                    {
                        case FunctionCode.Inrush4V:
                        case FunctionCode.Inrush4V60:
                        case FunctionCode.Inrush4A:
                        case FunctionCode.Inrush4A60:
                            pData1.Add(time, ParseValue(row.Value1));
                            pData2.Add(time, ParseValue(row.Value2));
                            pData3.Add(time, ParseValue(row.Value3));
                            pData4.Add(time, ParseValue(row.Value4));
                            break;
                        case FunctionCode.InrushL1:
                        case FunctionCode.InrushL160:
                            if (row.Name == "VRMS1/2") pData1.Add(time, ParseValue(row.Value1));
                            if (row.Name == "ARMS1/2") pData2.Add(time, ParseValue(row.Value1));
                            if (row.Name == "URMS1/2") pData3.Add(time, ParseValue(row.Value1));
                            break;
                        case FunctionCode.InrushL2:
                        case FunctionCode.InrushL260:
                            if (row.Name == "VRMS1/2") pData1.Add(time, ParseValue(row.Value2));
                            if (row.Name == "ARMS1/2") pData2.Add(time, ParseValue(row.Value2));
                            if (row.Name == "URMS1/2") pData3.Add(time, ParseValue(row.Value2));
                            break;
                        case FunctionCode.InrushL3:
                        case FunctionCode.InrushL360:
                            if (row.Name == "VRMS1/2") pData1.Add(time, ParseValue(row.Value3));
                            if (row.Name == "ARMS1/2") pData2.Add(time, ParseValue(row.Value3));
                            if (row.Name == "URMS1/2") pData3.Add(time, ParseValue(row.Value3));
                            break;
                        case FunctionCode.InrushN:
                        case FunctionCode.InrushN60:
                            if (row.Name == "VRMS1/2") pData1.Add(time, ParseValue(row.Value4));
                            if (row.Name == "ARMS1/2") pData2.Add(time, ParseValue(row.Value4));
                            if (row.Name == "URMS1/2") pData3.Add(time, ParseValue(row.Value1));
                            break;
                    }
                }
            }

            SetYScale(zedControl1, pData1);
            SetYScale(zedControl2, pData2);
            SetYScale(zedControl3, pData3);
            SetYScale(zedControl4, pData4);

            // Default X range when nothing is buffered: from now to now plus storageCount+1
            // seconds.
            XDate startDate = new XDate(DateTime.Now);
            XDate endDate = new XDate(DateTime.Now);
            endDate.AddSeconds(storageCount + 1);
            // The range starts at graph 1's first point. While fewer than storageCount groups are
            // held, the axis is fixed from first−1 s to first+60 s, so the trace grows across it.
            // Example: 20 groups starting 10:00:00 give 09:59:59 to 10:01:00. Once the buffer is
            // full, the axis runs from the first to the last point and scrolls as old groups drop
            // out.
            if (storageData.Count != 0)
            {
                startDate = new XDate(pData1[0].X);
                if (storageData.Count < storageCount)
                {
                    endDate = new XDate(pData1[0].X);
                    endDate.AddSeconds(storageCount);
                    startDate.AddSeconds(-1);
                }
                else
                {
                    endDate = new XDate(pData1[pData1.Count - 1].X);
                }
            }

            // Min and Max are set explicitly. AxisChange then recalculates the rest of each scale,
            // and Refresh repaints.
            foreach (ZedGraphControl control in GetLiveControls())
            {
                control.GraphPane.XAxis.Scale.Min = startDate.XLDate;
                control.GraphPane.XAxis.Scale.Max = endDate.XLDate;
            }
            foreach (ZedGraphControl control in GetLiveControls())
            {
                control.AxisChange();
                control.Refresh();
            }
        }

        /// <summary>
        /// Plots a stored project on the log graphs, routing rows into fresh point lists by
        /// function code as in the per-case switch. The lists then replace each log graph's first
        /// curve.
        /// </summary>
        public void DrawLogZedGraph(FunctionCode code, List<List<HoleRow>> recordData)
        {
            PointPairList points1 = new PointPairList();
            PointPairList points2 = new PointPairList();
            PointPairList points3 = new PointPairList();
            PointPairList points4 = new PointPairList();

            foreach (List<HoleRow> group in recordData)
            {
                foreach (HoleRow row in group)
                {
                    double time = new XDate(row.TimeStamp).XLDate;
                    switch (code)
                    {
                        case FunctionCode.Inrush4V:
                        case FunctionCode.Inrush4V60:
                        case FunctionCode.Inrush4A:
                        case FunctionCode.Inrush4A60:
                            points1.Add(time, ParseValue(row.Value1));
                            points2.Add(time, ParseValue(row.Value2));
                            points3.Add(time, ParseValue(row.Value3));
                            points4.Add(time, ParseValue(row.Value4));
                            break;
                        case FunctionCode.InrushL1:
                        case FunctionCode.InrushL160:
                            if (row.Name == "VRMS1/2") points1.Add(time, ParseValue(row.Value1));
                            if (row.Name == "ARMS1/2") points2.Add(time, ParseValue(row.Value1));
                            if (row.Name == "URMS1/2") points3.Add(time, ParseValue(row.Value1));
                            break;
                        case FunctionCode.InrushL2:
                        case FunctionCode.InrushL260:
                            if (row.Name == "VRMS1/2") points1.Add(time, ParseValue(row.Value2));
                            if (row.Name == "ARMS1/2") points2.Add(time, ParseValue(row.Value2));
                            if (row.Name == "URMS1/2") points3.Add(time, ParseValue(row.Value1));
                            break;
                        case FunctionCode.InrushL3:
                        case FunctionCode.InrushL360:
                            if (row.Name == "VRMS1/2") points1.Add(time, ParseValue(row.Value3));
                            if (row.Name == "ARMS1/2") points2.Add(time, ParseValue(row.Value3));
                            if (row.Name == "URMS1/2") points3.Add(time, ParseValue(row.Value1));
                            break;
                        case FunctionCode.InrushN:
                        case FunctionCode.InrushN60:
                            if (row.Name == "VRMS1/2") points1.Add(time, ParseValue(row.Value4));
                            if (row.Name == "ARMS1/2") points2.Add(time, ParseValue(row.Value4));
                            if (row.Name == "URMS1/2") points3.Add(time, ParseValue(row.Value4));
                            break;
                    }
                }
            }

            SetYScale(LogZedControl1, points1);
            SetYScale(LogZedControl2, points2);
            SetYScale(LogZedControl3, points3);
            SetYScale(LogZedControl4, points4);

            XDate startDate = new XDate(DateTime.Now);
            XDate endDate = new XDate(DateTime.Now);
            endDate.AddSeconds(storageCount + 1);
            // With data, the X axis spans graph 1's first to last point with no padding. Without
            // data, it falls back to now through now plus 61 seconds.
            if (recordData.Count != 0)
            {
                startDate = new XDate(points1[0].X);
                endDate = new XDate(points1[points1.Count - 1].X);
            }

            foreach (ZedGraphControl control in GetLogControls())
            {
                control.GraphPane.XAxis.Scale.Min = startDate.XLDate;
                control.GraphPane.XAxis.Scale.Max = endDate.XLDate;
            }
            // Curve 0 on each log graph is the one ALLLogZedControlClear creates; LoadRecordData
            // runs that just before calling this.
            LogZedControl1.GraphPane.CurveList[0].Points = points1;
            LogZedControl2.GraphPane.CurveList[0].Points = points2;
            LogZedControl3.GraphPane.CurveList[0].Points = points3;
            LogZedControl4.GraphPane.CurveList[0].Points = points4;
            foreach (ZedGraphControl control in GetLogControls())
            {
                control.AxisChange();
                control.Refresh();
            }
        }

        /// <summary>
        /// Shared Checked handler for the tab and mode buttons, chosen by the sender's Name. While
        /// recording, any change is refused: btnTrend is re-checked with this handler detached so
        /// it does not re-enter, and a MsgTask dialog is shown.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            if (IsRunning)
            {
                btnTrend.Checked -= btnScopeV1_Checked;
                btnTrend.IsChecked = true;
                btnTrend.Checked += btnScopeV1_Checked;
                MsgTask msgTask = new MsgTask();
                msgTask.Owner = ownerWindow;
                msgTask.ShowDialog();
                return;
            }

            // Any accepted switch empties the live buffer. InitData at the end then rebuilds the
            // summary rows for the resulting pageFunctionCode.
            FrameworkElement element = sender as FrameworkElement;
            storageData.Clear();
            ignoreDataCount = 2;
            // Any configured frequency other than exactly "50Hz" selects the 60 function codes
            // below.
            bool is50Hz = Common.configFreq == "50Hz";
            switch (element.Name)
            {
                case "btnLoger":
                    gridLogger.Visibility = Visibility.Visible;
                    gridParameter.Visibility = Visibility.Collapsed;
                    gridView.Visibility = Visibility.Collapsed;
                    gridViewLog.Visibility = Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Collapsed;
                    gridButton.Visibility = Visibility.Collapsed;
                    stViewButton.Visibility = Visibility.Collapsed;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    break;
                case "btnParm":
                    gridLogger.Visibility = Visibility.Collapsed;
                    gridParameter.Visibility = Visibility.Visible;
                    gridView.Visibility = Visibility.Collapsed;
                    gridViewLog.Visibility = Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Collapsed;
                    break;
                case "btnView":
                    gridLogger.Visibility = Visibility.Collapsed;
                    gridParameter.Visibility = Visibility.Collapsed;
                    gridButton.Visibility = Visibility.Collapsed;
                    // Goes back to the open log graphs if a project is open, otherwise to the
                    // project list, which is requeried below.
                    gridView.Visibility = IsOpenLog ? Visibility.Collapsed : Visibility.Visible;
                    gridViewLog.Visibility = IsOpenLog ? Visibility.Visible : Visibility.Collapsed;
                    stViewButton.Visibility = IsOpenLog ? Visibility.Collapsed : Visibility.Visible;
                    stViewLogButton.Visibility = IsOpenLog ? Visibility.Visible : Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Collapsed;
                    projects.Clear();
                    // The query is given "Inrush-", the same prefix btnStart_Checked puts on
                    // project names.
                    foreach (ProjectClass project in ownerWindow.dbManager.QueryProject("Inrush-"))
                    {
                        projects.Add(project);
                    }
                    break;
                case "btnTrend":
                    gridLogger.Visibility = Visibility.Collapsed;
                    gridParameter.Visibility = Visibility.Collapsed;
                    gridView.Visibility = Visibility.Collapsed;
                    gridViewLog.Visibility = Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Visible;
                    gridButton.Visibility = Visibility.Visible;
                    stViewButton.Visibility = Visibility.Collapsed;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    lblRecordTitle.Content = FindResource("TitleInrush") as string;
                    break;
                case "btnInrushV1":
                    // IsFirstData is only reset when not recording, so the timing base of a
                    // capture in progress is kept.
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    pageFunctionCode = is50Hz ? FunctionCode.Inrush4V : FunctionCode.Inrush4V60;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV1);
                    // Four-column layout for the all-channel modes; the single-line modes below
                    // pass 1.
                    UpdataListView(4);
                    break;
                case "btnInrushV2":
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    // Recreates the live curves with the resource colors before the mode changes.
                    ALLZedControlClear();
                    pageFunctionCode = is50Hz ? FunctionCode.Inrush4A : FunctionCode.Inrush4A60;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV2);
                    UpdataListView(4);
                    break;
                case "btnInrushV3":
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    ALLZedControlClear();
                    pageFunctionCode = is50Hz ? FunctionCode.InrushL1 : FunctionCode.InrushL160;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV3);
                    UpdataListView(1);
                    break;
                case "btnInrushV4":
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    ALLZedControlClear();
                    pageFunctionCode = is50Hz ? FunctionCode.InrushL2 : FunctionCode.InrushL260;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV4);
                    UpdataListView(1);
                    break;
                case "btnInrushV5":
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    ALLZedControlClear();
                    pageFunctionCode = is50Hz ? FunctionCode.InrushL3 : FunctionCode.InrushL360;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV5);
                    UpdataListView(1);
                    break;
                case "btnInrushV6":
                    if (!btnStart.IsChecked.GetValueOrDefault())
                    {
                        IsFirstData = true;
                    }
                    ALLZedControlClear();
                    pageFunctionCode = is50Hz ? FunctionCode.InrushN : FunctionCode.InrushN60;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnInrushV6);
                    UpdataListView(1);
                    break;
            }
            InitData();
        }

        /// <summary>
        /// Builds a list column bound to path on each row. With a null styleKey the header keeps
        /// its default style.
        /// </summary>
        private GridViewColumn CreateColumn(string header, double width, string path, string styleKey)
        {
            GridViewColumn column = new GridViewColumn();
            column.Header = header;
            column.Width = width;
            column.DisplayMemberBinding = new Binding(path);
            if (styleKey != null)
            {
                column.HeaderContainerStyle = FindResource(styleKey) as Style;
            }
            return column;
        }

        /// <summary>
        /// Re-applies colors through UpdateUI, then rebuilds listView1's columns and the live graph
        /// layout: 1 means one line, 4 means all channels. Any other number leaves the column list
        /// empty and changes no layout.
        /// </summary>
        private void UpdataListView(int number)
        {
            UpdateUI();
            listView1.SelectedIndex = -1;
            GridView columnsView = listView1.View as GridView;
            columnsView.Columns.Clear();
            ZedGraphControl[] controls = GetLiveControls();
            switch (number)
            {
                case 1:
                    {
                        GridViewColumn nameColumn = CreateColumn("", 100, "Name", null);
                        // A later checked button overrides an earlier one. If none of V3 to V6 is
                        // checked, the value column stays blank and unbound.
                        GridViewColumn valueColumn = new GridViewColumn();
                        if (btnInrushV3.IsChecked.GetValueOrDefault())
                        {
                            valueColumn = CreateColumn("L1", 400, "Value1", "GridViewColumnHeader1");
                        }
                        if (btnInrushV4.IsChecked.GetValueOrDefault())
                        {
                            valueColumn = CreateColumn("L2", 400, "Value2", "GridViewColumnHeader2");
                        }
                        if (btnInrushV5.IsChecked.GetValueOrDefault())
                        {
                            valueColumn = CreateColumn("L3", 400, "Value3", "GridViewColumnHeader3");
                        }
                        if (btnInrushV6.IsChecked.GetValueOrDefault())
                        {
                            valueColumn = CreateColumn("N", 400, "Value4", "GridViewColumnHeader4");
                        }
                        columnsView.Columns.Add(nameColumn);
                        columnsView.Columns.Add(valueColumn);
                        foreach (ZedGraphControl control in controls)
                        {
                            control.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                            control.GraphPane.XAxis.IsVisible = true;
                            // Only graph 2 shows time labels, because graphs 3 and 4 are collapsed
                            // to zero height below.
                            control.GraphPane.XAxis.Scale.IsVisible = control == zedControl2;
                        }
                        zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                        GridL1.Height = new GridLength(1, GridUnitType.Star);
                        GridL2.Height = new GridLength(1, GridUnitType.Star);
                        GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);
                        break;
                    }
                case 4:
                    columnsView.Columns.Add(CreateColumn("", 100, "Name", null));
                    columnsView.Columns.Add(CreateColumn("L1", 100, "Value1", "GridViewColumnHeader1"));
                    columnsView.Columns.Add(CreateColumn("L2", 100, "Value2", "GridViewColumnHeader2"));
                    columnsView.Columns.Add(CreateColumn("L3", 100, "Value3", "GridViewColumnHeader3"));
                    columnsView.Columns.Add(CreateColumn("N", 100, "Value4", "GridViewColumnHeader4"));
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    GridL4.Height = new GridLength(1, GridUnitType.Star);
                    foreach (ZedGraphControl control in controls)
                    {
                        control.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                        control.GraphPane.XAxis.IsVisible = true;
                        // Only the fourth graph labels the time axis, matching InitInrushGraphs.
                        control.GraphPane.XAxis.Scale.IsVisible = control == zedControl4;
                        control.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    }
                    break;
            }
            foreach (ZedGraphControl control in controls)
            {
                control.AxisChange();
                control.Refresh();
            }
        }

        /// <summary>
        /// Setting IsChecked raises each button's Checked event, so the page opens in the first
        /// mode on the trend tab.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnInrushV1.IsChecked = true;
            btnTrend.IsChecked = true;
        }

        /// <summary>
        /// Empties the live point lists and recreates the four live curves on them with the
        /// resource colors and no symbols, re-pointing myCurve1 to myCurve4 at them. DrawZedGraph
        /// later refills these same lists.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            System.Drawing.Color color1 = GetResourceColor("ColorL1");
            System.Drawing.Color color2 = GetResourceColor("ColorL2");
            System.Drawing.Color color3 = GetResourceColor("ColorL3");
            System.Drawing.Color color4 = GetResourceColor("ColorL4");

            InitInrushGraphs(GetLiveControls());
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, color1);
            myCurve1.Symbol = new Symbol(SymbolType.None, color1);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, color2);
            myCurve2.Symbol = new Symbol(SymbolType.None, color2);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, color3);
            myCurve3.Symbol = new Symbol(SymbolType.None, color3);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, color4);
            myCurve4.Symbol = new Symbol(SymbolType.None, color4);
            foreach (ZedGraphControl control in GetLiveControls())
            {
                control.Refresh();
            }
        }

        /// <summary>
        /// Re-initialises the log graphs with one empty curve each for DrawLogZedGraph to fill.
        /// myCurve1 to myCurve4 now reference these log curves, so UpdataColor recolors them until
        /// ALLZedControlClear runs again.
        /// </summary>
        private void ALLLogZedControlClear()
        {
            System.Drawing.Color color1 = GetResourceColor("ColorL1");
            System.Drawing.Color color2 = GetResourceColor("ColorL2");
            System.Drawing.Color color3 = GetResourceColor("ColorL3");
            System.Drawing.Color color4 = GetResourceColor("ColorL4");

            InitInrushGraphs(GetLogControls());
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", new PointPairList(), color1);
            myCurve1.Symbol = new Symbol(SymbolType.None, color1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", new PointPairList(), color2);
            myCurve2.Symbol = new Symbol(SymbolType.None, color2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", new PointPairList(), color3);
            myCurve3.Symbol = new Symbol(SymbolType.None, color3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", new PointPairList(), color4);
            myCurve4.Symbol = new Symbol(SymbolType.None, color4);
            foreach (ZedGraphControl control in GetLogControls())
            {
                control.Refresh();
            }
        }

        /// <summary>
        /// Shared Click handler for the log tab buttons, chosen by the sender's Name. Opening and
        /// saving need exactly one selected project: none shows MsgNoneFile, several show
        /// MsgOpenFile.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;
            switch (element.Name)
            {
                case "btnLogOpen":
                    {
                        // selected is a lazy query, evaluated again by Count and by ElementAt.
                        IEnumerable<ProjectClass> selected = projects.Where(p => p.IsSelected);
                        switch (selected.Count())
                        {
                            case 0:
                                ShowMessage(FindResource("MsgNoneFile") as string);
                                break;
                            case 1:
                                IsOpenLog = true;
                                gridView.Visibility = Visibility.Collapsed;
                                gridViewLog.Visibility = Visibility.Visible;
                                gridButton.Visibility = Visibility.Collapsed;
                                stViewButton.Visibility = Visibility.Collapsed;
                                stViewLogButton.Visibility = Visibility.Visible;
                                ProjectClass project = selected.ElementAt(0);
                                List<List<HoleRow>> recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                // The stored Type holds the function code the project was recorded
                                // under, and that code picks the log layout.
                                LoadRecordData((FunctionCode)project.Type, recordData, 0);
                                break;
                            default:
                                ShowMessage(FindResource("MsgOpenFile") as string);
                                break;
                        }
                        break;
                    }
                case "btnSave":
                    {
                        IEnumerable<ProjectClass> selected = projects.Where(p => p.IsSelected);
                        switch (selected.Count())
                        {
                            case 0:
                                ShowMessage(FindResource("MsgNoneFile") as string);
                                break;
                            case 1:
                                // Each stored row becomes one CSV line with its four values, the
                                // date in Data and the time to milliseconds in Time. Groups are
                                // written in the order QueryRecordData returns them.
                                SaveFileDialog dialog = new SaveFileDialog();
                                dialog.Filter = "*.csv|*.csv";
                                if (dialog.ShowDialog().GetValueOrDefault())
                                {
                                    string fileName = dialog.FileName;
                                    ProjectClass project = selected.ElementAt(0);
                                    List<List<HoleRow>> recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                    ModelHandler<CsvData> handler = new ModelHandler<CsvData>();
                                    List<CsvData> csvRows = new List<CsvData>();
                                    foreach (List<HoleRow> group in recordData)
                                    {
                                        foreach (HoleRow row in group)
                                        {
                                            CsvData csvRow = new CsvData();
                                            csvRow.Name = row.Name;
                                            csvRow.A = row.Value1;
                                            csvRow.B = row.Value2;
                                            csvRow.C = row.Value3;
                                            csvRow.D = row.Value4;
                                            csvRow.Data = row.TimeStamp.ToString("yyyy-MM-dd");
                                            csvRow.Time = row.TimeStamp.ToString("HH:mm:ss.fff");
                                            csvRows.Add(csvRow);
                                        }
                                    }
                                    DataTable table = handler.FillDataTable(csvRows);
                                    CsvHelper.dt2csv(table, fileName);
                                    ShowMessage("Save succeed!");
                                }
                                break;
                            default:
                                ShowMessage(FindResource("MsgOpenFile") as string);
                                break;
                        }
                        break;
                    }
                case "btnLogSelect":
                    // Only sets flags, so pressing it again leaves every project selected.
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                case "btnDelete":
                    {
                        IEnumerable<ProjectClass> selected = projects.Where(p => p.IsSelected);
                        // The lazy query is re-run on each Count and ElementAt. Its result stays
                        // stable because projects is not changed until the refresh below.
                        for (int i = 0; i < selected.Count(); i++)
                        {
                            ownerWindow.dbManager.DelectProject(selected.ElementAt(i));
                        }
                        // Re-runs the btnView branch through a throwaway Button to requery the
                        // list. This also clears storageData and rebuilds the summary rows, and it
                        // is refused while recording.
                        btnScopeV1_Checked(new Button() { Name = "btnView" }, new RoutedEventArgs());
                        break;
                    }
                case "btnReturn":
                    // Toggles IsOpenLog rather than clearing it. Returning from an open project
                    // leaves it false, so btnView next shows the list.
                    IsOpenLog = !IsOpenLog;
                    gridView.Visibility = Visibility.Visible;
                    gridViewLog.Visibility = Visibility.Collapsed;
                    stViewButton.Visibility = Visibility.Visible;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Clears and re-lays out the log graphs for the project's function code, titles them, then
        /// plots recordData. Four-channel codes show four graphs titled with the first row's Name.
        /// Single-line codes show two graphs, titled Vrms1/2 and Arms1/2.
        /// </summary>
        public void LoadRecordData(FunctionCode code, List<List<HoleRow>> recordData, int index)
        {
            ALLLogZedControlClear();
            ZedGraphControl[] controls = GetLogControls();
            switch (code)
            {
                case FunctionCode.Inrush4V:
                case FunctionCode.Inrush4V60:
                case FunctionCode.Inrush4A:
                case FunctionCode.Inrush4A60:
                    LogGridL1.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL2.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL3.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL4.Height = new GridLength(1, GridUnitType.Star);
                    foreach (ZedGraphControl control in controls)
                    {
                        control.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                        control.GraphPane.XAxis.IsVisible = true;
                        control.GraphPane.XAxis.Scale.IsVisible = control == LogZedControl4;
                        control.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    }
                    // An empty project gives blank titles; otherwise the title is read from the
                    // first row of the first group.
                    string title = recordData.Count != 0 ? recordData[0][0].Name : "";
                    lblL1.Content = title;
                    lblL2.Content = title;
                    lblL3.Content = title;
                    lblL4.Content = title;
                    lblL1.Visibility = Visibility.Visible;
                    lblL2.Visibility = Visibility.Visible;
                    lblL3.Visibility = Visibility.Visible;
                    lblL4.Visibility = Visibility.Visible;
                    break;
                case FunctionCode.InrushL1:
                case FunctionCode.InrushL160:
                case FunctionCode.InrushL2:
                case FunctionCode.InrushL260:
                case FunctionCode.InrushL3:
                case FunctionCode.InrushL360:
                case FunctionCode.InrushN:
                case FunctionCode.InrushN60:
                    foreach (ZedGraphControl control in controls)
                    {
                        control.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                        control.GraphPane.XAxis.IsVisible = true;
                        // On this path both visible graphs carry time labels.
                        control.GraphPane.XAxis.Scale.IsVisible = control == LogZedControl1 || control == LogZedControl2;
                    }
                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                    LogGridL1.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL2.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL3.Height = new GridLength(0, GridUnitType.Pixel);
                    LogGridL4.Height = new GridLength(0, GridUnitType.Pixel);
                    lblL1.Content = "Vrms1/2";
                    lblL2.Content = "Arms1/2";
                    lblL3.Content = "";
                    lblL4.Content = "";
                    lblL1.Visibility = Visibility.Visible;
                    lblL2.Visibility = Visibility.Visible;
                    lblL3.Visibility = Visibility.Collapsed;
                    lblL4.Visibility = Visibility.Collapsed;
                    break;
            }
            DrawLogZedGraph(code, recordData);
        }

        /// <summary>
        /// Starts a capture: IsRunning blocks tab changes, the project is named, and the buffer and
        /// graphs are cleared. StartTime still holds its previous value here. Raising IsFirstData
        /// makes the next packet move it, so the name and the saved window start can differ.
        /// </summary>
        private void btnStart_Checked(object sender, RoutedEventArgs e)
        {
            IsRunning = true;
            string timeStamp = Common.GetTimeStamp(Common.TimeStampType.T13, StartTime);
            projectName = "Inrush-" + timeStamp;
            groupID = 0;
            btnStart.Content = FindResource("btnHold") as string;
            IsFirstData = true;
            storageData.Clear();
            ALLZedControlClear();
            // The mode buttons stay locked until a stop is confirmed.
            SetModeButtonsEnabled(false);
        }

        private void SetModeButtonsEnabled(bool enabled)
        {
            btnInrushV1.IsEnabled = enabled;
            btnInrushV2.IsEnabled = enabled;
            btnInrushV3.IsEnabled = enabled;
            btnInrushV4.IsEnabled = enabled;
            btnInrushV5.IsEnabled = enabled;
            btnInrushV6.IsEnabled = enabled;
        }

        /// <summary>
        /// Stop path, also reached when SamplingTimer unchecks Start. On confirmation, the project
        /// is saved with the wiring, nominal-voltage and frequency config, the summary-row count
        /// and the time window, and the page is reset for a new run. On refusal, Start is
        /// re-checked with its Checked handler detached, so the project name, buffer and graphs are
        /// kept and recording goes on.
        /// </summary>
        private void btnStart_Unchecked(object sender, RoutedEventArgs e)
        {
            MsgRecord msgRecord = new MsgRecord();
            msgRecord.Owner = ownerWindow;
            bool? result = msgRecord.ShowDialog();
            if (result.GetValueOrDefault())
            {
                IsRunning = false;
                EndTime = DateTime.Now;
                DevConfig config = new DevConfig() { config = Common.configWiring, vnom = Common.configVnom, freq = Common.configFreq };
                ownerWindow.dbManager.AddProject(projectName, (ushort)pageFunctionCode, holeRows.Count, config, StartTime, EndTime);
                MsgCRecord msgCRecord = new MsgCRecord();
                msgCRecord.Owner = ownerWindow;
                if (msgCRecord.ShowDialog().GetValueOrDefault())
                {
                    // Checking btnView raises its Checked event and switches to the project list.
                    btnView.IsChecked = true;
                }
                btnStart.Content = FindResource("btnStart") as string;
                ALLZedControlClear();
                IsFirstData = true;
                SetModeButtonsEnabled(true);
            }
            else
            {
                btnStart.Checked -= btnStart_Checked;
                btnStart.IsChecked = true;
                btnStart.Checked += btnStart_Checked;
            }
        }

        /// <summary>
        /// Shared by all eight graphs. Every graph is repainted before DrawLine receives the graph
        /// under the pointer and the event.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ZedGraphControl[] controls = GetAllControls();
            foreach (ZedGraphControl control in controls)
            {
                control.CreateGraphics().Dispose();
            }
            foreach (ZedGraphControl control in controls)
            {
                control.Refresh();
            }
            DrawLine(sender, e);
        }

        /// <summary>
        /// Hides the meter panel while checked; btnHide_Unchecked shows it again.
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
        /// Re-applies the config label, the curve colors and the graph colors. myCurve1 to myCurve4
        /// must already exist.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// The colors go to whichever curves myCurve1 to myCurve4 reference at the time.
        /// </summary>
        public void UpdataColor()
        {
            myCurve1.Color = GetResourceColor("ColorL1");
            myCurve2.Color = GetResourceColor("ColorL2");
            myCurve3.Color = GetResourceColor("ColorL3");
            myCurve4.Color = GetResourceColor("ColorL4");
            PenColor = GetResourceColor("DarkPenColor");
        }

        /// <summary>
        /// Re-applies the shared inrush color scheme to all eight graphs.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            foreach (ZedGraphControl control in GetAllControls())
            {
                Common.InitZedGraphColorInrush(control);
            }
        }

        /// <summary>
        /// Any mouse move over the page closes the tooltip.
        /// </summary>
        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }
    }
}
