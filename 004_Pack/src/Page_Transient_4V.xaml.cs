/*
 * Runs a WPF page that shows live transient readings as a table and four ZedGraph trend panes,
 * records them to a database and plays back or exports recorded projects. UpdateData takes each
 * batch of DataModel entries, fills the table rows, gives every entry an estimated timestamp and
 * turns it into a HoleRow. It then adds the batch to a 60-batch rolling buffer that DrawZedGraph
 * replots, and writes it to the database while Start is checked. Toggle buttons share
 * btnScopeV1_Checked, which switches between logger, parameter, view and trend panels or picks the
 * measurement mode. btnStart_Checked and btnStart_Unchecked open and close a recording project,
 * and btnLogOpen_Click opens, exports or deletes saved projects.
 */
using _7760Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Microsoft.Win32;
using ZedGraph;
using DBUtility;
using GBLibrary;

namespace Pack
{
    /// <summary>
    /// Page_Transient_4V.xaml 的互動邏輯
    /// </summary>
    public partial class Page_Transient_4V : BasePage
    {
        /// <summary>
        /// Rows shown in listView1; InitData rebuilds them for the current mode and UpdateData
        /// fills their Value1..Value4 through Common.FindData.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Saved projects listed in listProject; btnScopeV1_Checked refills it from the database
        /// when the view panel opens, and the log buttons act on the entries whose IsSelected is
        /// true.
        /// </summary>
        public ObservableCollection<ProjectClass> projects = new ObservableCollection<ProjectClass>();
        /// <summary>
        /// Main window passed to the constructor; this page uses its dbManager for all project and
        /// record storage and calls UpdateStatus when the mode changes.
        /// </summary>
        MainWindow ownerWindow = null;

        /// <summary>
        /// Public colour taken from the DarkPenColor resource in UpdataColor; nothing else in this
        /// class reads it.
        /// </summary>
        public System.Drawing.Color PenColor;

        #region zedControl

        /// <summary>
        /// Handles to the last set of curves created, whether live (constructor,
        /// ALLZedControlClear) or log (ALLLogZedControlClear); UpdataColor recolours whichever set
        /// was created last.
        /// </summary>
        LineItem myCurve1;
        LineItem myCurve2;
        LineItem myCurve3;
        LineItem myCurve4;

        /// <summary>
        /// Live point lists, one per live pane. The live curves keep references to these same
        /// lists, so DrawZedGraph clears and refills them in place rather than replacing them.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();

        #endregion

        #region Sampling

        /// <summary>
        /// True until the first batch after a reset has been handled; UpdateData then uses it to
        /// seed preSampleTimer and StartTime for the first timestamp spacing.
        /// </summary>
        public bool IsFirstData = true;
        /// <summary>
        /// Time of the previous batch. UpdateData spreads the current batch's entries over the gap
        /// between this and the current batch's time.
        /// </summary>
        private DateTime preSampleTimer = DateTime.Now;
        /// <summary>
        /// Start of the current recording window; SamplingTimer compares it with the chosen
        /// duration, and btnStart_Unchecked stores it with the project.
        /// </summary>
        private DateTime StartTime = DateTime.Now;
        /// <summary>
        /// End time stored with the project; btnStart_Unchecked overwrites it with the moment
        /// recording is confirmed stopped.
        /// </summary>
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        /// <summary>
        /// Count of batches written in the current recording; btnStart_Checked resets it to 0 and
        /// SamplingTimer adds one per batch written.
        /// </summary>
        private int groupID = 0;
        /// <summary>
        /// Database key for the current recording, set in btnStart_Checked as "Transient-" plus a
        /// timestamp; SamplingTimer writes every row under it.
        /// </summary>
        private string projectName;

        #endregion

        /// <summary>
        /// Tooltip instance that BasePage_MouseMove closes on any mouse movement over the page.
        /// </summary>
        private System.Windows.Controls.ToolTip tootip = new System.Windows.Controls.ToolTip();

        /// <summary>
        /// True while the view panel shows a loaded log instead of the project list;
        /// btnScopeV1_Checked reads it to pick which panel and button strip to show.
        /// </summary>
        public bool IsOpenLog = false;
        /// <summary>
        /// Builds the page: duration choices, list bindings, default mode Transient4V, and setup of
        /// the four live panes and their curves. UpdateUI runs last, so the red given to the curves
        /// here is replaced by the resource colours as soon as the page is created.
        /// </summary>
        public Page_Transient_4V(MainWindow mainWindow)
        {
            InitializeComponent();
            // These two texts are the items of the duration combo box; SamplingTimer reads the
            // chosen one back in milliseconds through GetSelectMilliSecond.
            timeClass[] timeClasses = new timeClass[]
            {
                new timeClass(){Time="3min"},
                new timeClass(){Time="10min"}
            };
            // UpdateItems receives a copy of the array as a list, so the array itself is not kept.
            cboDuration.UpdateItems(new List<timeClass>(timeClasses));
            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            // Starting mode; UpdateData ignores every batch whose code differs from this value, so
            // it must match what the main window sends.
            this.pageFunctionCode = FunctionCode.Transient4V;
            ownerWindow = mainWindow;

            // Each live pane gets the shared Common setup first; the font, margin and curve
            // settings below are applied on top of it, so they must come after this call.
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);
            // Only the bottom pane shows its X axis here because the four panes stack and share
            // one time range.
            zedControl4.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;

            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;
            zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize4;

            // Equal 50-unit side margins on all panes keep their plot areas horizontally aligned,
            // so points at the same time line up across the stacked panes.
            zedControl1.GraphPane.SpaceL = 50;
            zedControl2.GraphPane.SpaceL = 50;
            zedControl3.GraphPane.SpaceL = 50;
            zedControl4.GraphPane.SpaceL = 50;
            zedControl1.GraphPane.SpaceR = 50;
            zedControl2.GraphPane.SpaceR = 50;
            zedControl3.GraphPane.SpaceR = 50;
            zedControl4.GraphPane.SpaceR = 50;

            // AddCurve binds each curve to its pData list; the list is later cleared and refilled
            // by DrawZedGraph instead of being rebound.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.HDash);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.HDash);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.HDash);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.HDash);


            // All eight panes, live and log, share one MouseMove handler, which repaints every
            // pane and then calls DrawLine.
            zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl2.MouseMove += ZedControl1_MouseMove;
            zedControl3.MouseMove += ZedControl1_MouseMove;
            zedControl4.MouseMove += ZedControl1_MouseMove;

            LogZedControl1.MouseMove += ZedControl1_MouseMove;
            LogZedControl2.MouseMove += ZedControl1_MouseMove;
            LogZedControl3.MouseMove += ZedControl1_MouseMove;
            LogZedControl4.MouseMove += ZedControl1_MouseMove;

            // Disables ZedGraph's built-in right-click menu on every pane.
            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;

            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;

            // Sets the config label and recolours curves and panes from the current resources,
            // overriding the red set above.
            UpdateUI();
        }

        /// <summary>
        /// Writes one batch of rows to the database while recording is on. Once the chosen duration
        /// has passed since StartTime, it unchecks Start instead, which leads into
        /// btnStart_Unchecked and its stop dialog. The batch that arrives after the limit is not
        /// written.
        /// </summary>
        private void SamplingTimer(DateTime sampleTime, List<HoleRow> datas)
        {
            // Nothing is stored unless Start is checked; batches still reach the charts through
            // UpdateData.
            if (btnStart.IsChecked == true)
            {
                // Example: with 3min chosen and StartTime at 10:00:00, batches are written until
                // 10:03:00; the first batch after that unchecks Start.
                if (StartTime.AddMilliseconds(cboDuration.GetSelectMilliSecond()) > DateTime.Now)
                {
                    DateTime t2 = DateTime.Now;
                    int code = (ushort)pageFunctionCode;
                    // Each row is stored with its own estimated TimeStamp under the current
                    // project name and the mode code as a number.
                    foreach (HoleRow hole in datas)
                    {
                        ownerWindow.dbManager.AddRecordData(projectName, code, hole, hole.TimeStamp);
                    }
                    // Counts batches written; the count is not passed to the database call.
                    groupID++;
                    Console.WriteLine("SamplingTimer_Elapsed");
                }
                else
                {
                    // Unchecking raises the Unchecked event, so the record/stop dialog appears
                    // from here as soon as time runs out.
                    btnStart.IsChecked = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the table rows for the current mode with "---" placeholders until UpdateData
        /// finds matching values.
        /// </summary>
        public void InitData()
        {
            // Clearing first means switching modes never leaves the previous mode's rows behind.
            holeRows.Clear();

            // Four-channel voltage modes (50 and 60 Hz variants) show a single Vrms row with one
            // value per line.
            if (pageFunctionCode == FunctionCode.Transient4V || pageFunctionCode == FunctionCode.Transient4V60)
            {
                holeRows.Add(new HoleRow() { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            // Four-channel current modes show a single Arms row.
            if(pageFunctionCode == FunctionCode.Transient4A || pageFunctionCode == FunctionCode.Transient4A60)
            {
                holeRows.Add(new HoleRow() { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }
            // Single-line modes (L1, L2, L3, N in both frequency variants) show both a Vrms row
            // and an Arms row.
            if (pageFunctionCode == FunctionCode.TransientL1 || pageFunctionCode == FunctionCode.TransientL2 || pageFunctionCode == FunctionCode.TransientL3 || pageFunctionCode == FunctionCode.TransientN
                || pageFunctionCode == FunctionCode.TransientL160 || pageFunctionCode == FunctionCode.TransientL260 || pageFunctionCode == FunctionCode.TransientL360 || pageFunctionCode == FunctionCode.TransientN60)
            {
                holeRows.Add(new HoleRow() { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }

        }

        /// <summary>
        /// Update功能由MainWindow.TimerTick中的功能呼叫
        /// </summary>
        /// <param name="code"></param>
        /// <param name="data"></param>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            // Batches are handled only for the page's current mode and only while the view panel
            // is not checked, so opening a log does not disturb the loaded playback.
            if (pageFunctionCode == code && btnView.IsChecked != true)
            {
                DateTime t1 = DateTime.Now;
                // The payload is expected to be a list of DataModel; entry 0 supplies the
                // frequency text and is not turned into a HoleRow in the loop below.
                List<DataModel> eve = data as List<DataModel>;
                // Shows the frequency from the first entry, e.g. an HZValue of 50.01 becomes
                // "50.01Hz".
                TxtFreq.Text = eve[0].HZValue + "Hz";
                // Each table row is matched against the batch by Common.FindData; rows with no
                // match keep their old values and are logged to the console.
                for (int i = 0; i < holeRows.Count; i++)
                {
                    bool result = Common.FindData(eve, holeRows[i]);
                    if (!result)
                    {
                        Console.WriteLine("Not found" + holeRows[i].NickName);
                    }
                }

                // The number of VRMS1/2 entries sets how many samples the batch holds per block;
                // current-only batches have no VRMS entries, so the ARMS1/2 count is used instead.
                int countPerSecond = eve.FindAll(o => o.LineName == "VRMS1/2").Count();
                if (countPerSecond == 0)
                {
                    countPerSecond = eve.FindAll(o => o.LineName == "ARMS1/2").Count();
                }

                // For the first batch there is no previous time, so preSampleTimer is set one
                // second back, which gives ms = 1000 for the spacing below.
                if (IsFirstData)
                {
                    IsFirstData = false;
                    preSampleTimer = t1.AddSeconds(-1);
                    // StartTime is set from the first batch after IsFirstData is raised, not when
                    // Start is pressed: its earliest stamp, so the batch's rows fall in the
                    // project's window. The duration check in SamplingTimer and the project's
                    // start time both use this value.
                    StartTime = preSampleTimer;
                }

                // Time covered by this batch, used to space its entries evenly back from t1.
                double ms = t1.Subtract(preSampleTimer).TotalMilliseconds;
                List<HoleRow> listhole = new List<HoleRow>();
                // Entries are handled in blocks of countPerSecond. Within each block, the last
                // entry gets t1 and earlier ones step back by ms/countPerSecond. Example:
                // countPerSecond = 10 and ms = 1000 gives a 100 ms step; i = 1 gets t1 − 900 ms, i
                // = 10 gets t1, and i = 11 to 20 repeat the same stamps for the second block.
                for (int i = 1; i < eve.Count; i++)
                {
                    double d = 0;
                    if (i <= countPerSecond)
                    {
                        // The XDate is stored as its double value; it is turned back into a
                        // DateTime when the row's TimeStamp is set.
                        d = new XDate(t1.AddMilliseconds(-(ms / countPerSecond) * (countPerSecond - i))); 
                    }
                    else if (i <= countPerSecond * 2)
                    {
                        // Second block (e.g. i = 11 to 20 for a count of 10) reuses the first
                        // block's stamps, so two quantities sampled together share a time.
                        d = new XDate(t1.AddMilliseconds(-(ms / countPerSecond) * (countPerSecond * 2 - i)));
                    }
                    else
                    {
                        // Any entries past two blocks are stamped as a third block with the same
                        // spacing.
                        d = new XDate(t1.AddMilliseconds(-(ms / countPerSecond) * (countPerSecond * 3 - i)));
                    }

                    // Each entry becomes a new row, so the buffered and stored rows are separate
                    // from the table rows bound to listView1.
                    HoleRow hole1 = new HoleRow();

                    DataModel eve1 = eve[i];
                    hole1.Name = eve1.LineName;
                    hole1.NickName = eve1.LineName;
                    hole1.Value1 = eve1.LAValue;
                    hole1.Value2 = eve1.LBValue;
                    hole1.Value3 = eve1.LCValue;
                    hole1.Value4 = eve1.LNValue;
                    // Converts the double built above back to a DateTime for storage and plotting.
                    hole1.TimeStamp = new XDate(d).DateTime;

                    listhole.Add(hole1);
                }

                // Updated after the spacing is done, so the next batch measures its span from this
                // batch's time.
                preSampleTimer = t1;
                // Order matters: the batch is buffered for the chart, then written if recording,
                // then the chart is redrawn from the buffer.
                AddStorageData(listhole);
                SamplingTimer(t1, listhole);
                DrawZedGraph();
            }
        }

        /// <summary>
        /// 為了畫圖，所以需要保留數值
        /// </summary>
        /// <param name="hole"></param>
        public void AddStorageData(List<HoleRow> hole)
        {
            // Rolling buffer: up to storageCount batches are kept, after which the oldest is
            // dropped for each new one. With storageCount = 60, the 61st batch evicts the first,
            // so the chart always shows at most 60 batches.
            if (storageData.Count < storageCount)
            {
                storageData.Add(hole);
            }
            else
            {
                // Removing index 0 shifts the list, which is acceptable at this size of 60
                // entries.
                storageData.RemoveAt(0);
                storageData.Add(hole);
            }
        }

        int ignoreDataCount = 0;
        /// <summary>
        /// Size of the rolling buffer in batches; DrawZedGraph also uses it to size the X range
        /// while the buffer is filling.
        /// </summary>
        int storageCount = 60;
        /// <summary>
        /// Batches kept for the live chart; cleared when the mode or view changes and when
        /// recording starts.
        /// </summary>
        List<List<HoleRow>> storageData = new List<List<HoleRow>>();

        /// <summary>
        /// Replots all live panes from storageData. For the four-channel modes, each row's
        /// Value1..Value4 go to panes 1 to 4. For single-line modes, rows are routed by Name:
        /// VRMS1/2 to pane 1, ARMS1/2 to pane 2, URMS1/2 to pane 3. The chosen line's value column
        /// is used, except as the branches below show. Values that do not parse, such as "---",
        /// plot as 0.
        /// </summary>
        public void DrawZedGraph()
        {
            // The lists are cleared and rebuilt each call because the curves hold them directly; a
            // full rebuild keeps the plot identical to the current buffer contents.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            for (int i1 = 0; i1 < storageData.Count; i1++)
            {
                List<HoleRow> hole = storageData[i1];
                for (int j = 0; j < hole.Count; j++)
                {
                    HoleRow hole1 = hole[j];
                    XDate xdate = new XDate(hole1.TimeStamp);
                    // The mode is re-read for every row; a mode change clears storageData first,
                    // so buffered rows always belong to the current mode.
                    switch (pageFunctionCode)
                    {
                        case FunctionCode.Transient4V:
                        case FunctionCode.Transient4V60:
                        case FunctionCode.Transient4A:
                        case FunctionCode.Transient4A60:
                            {
                                double val = 0;
                                // TryParse leaves val at 0 on failure, so an unparsable reading
                                // draws a point at zero instead of being skipped.
                                double.TryParse(hole1.Value1, out val);
                                pData1.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value2, out val);
                                pData2.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value3, out val);
                                pData3.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value4, out val);
                                pData4.Add(new PointPair(xdate, val));
                            }
                            break;
                        // L1 modes read Value1, the column for the first line, from each row.
                        case FunctionCode.TransientL1:
                        case FunctionCode.TransientL160:
                            {
                                if(hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    pData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    pData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    pData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        // L2 modes read Value2 for the VRMS and ARMS rows.
                        case FunctionCode.TransientL2:
                        case FunctionCode.TransientL260:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value2, out val);
                                    pData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value2, out val);
                                    pData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value2, out val);
                                    pData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        // L3 modes read Value3 for the VRMS and ARMS rows.
                        case FunctionCode.TransientL3:
                        case FunctionCode.TransientL360:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value3, out val);
                                    pData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value3, out val);
                                    pData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value3, out val);
                                    pData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        // N modes read Value4 for the VRMS and ARMS rows; URMS rows read Value1
                        // here.
                        case FunctionCode.TransientN:
                        case FunctionCode.TransientN60:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value4, out val);
                                    pData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value4, out val);
                                    pData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    pData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                    }

                }
            }

            // The Y range is set only for panes that received points, so an empty pane keeps its
            // previous scale.
            if (pData1.Count != 0)
            {
                // Common.GetYScalMax and GetYScalMin derive the limits from the points in the
                // list.
                zedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData1);
                zedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData1);
            }
            if (pData2.Count != 0)
            {
                zedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData2);
                zedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData2);
            }
            if (pData3.Count != 0)
            {
                zedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData3);
                zedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData3);
            }
            if (pData4.Count != 0)
            {
                zedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(pData4);
                zedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(pData4);
            }

            // Default X range when the buffer is empty: from now to now + 61 seconds.
            XDate t2 = new XDate(DateTime.Now);
            XDate t3 = new XDate(DateTime.Now);
            // XDate.AddSeconds changes the value in place, so t3 itself moves forward.
            t3.AddSeconds(storageCount + 1);
            // pData1[0] is read below, which relies on pane 1 having points whenever the buffer
            // holds batches.
            if (storageData.Count != 0)
            {
                // While filling, the range is pinned to the first point: from one second before it
                // to storageCount seconds after. New points grow rightward. Example: a first point
                // at 10:00:00 gives a range of 09:59:59 to 10:01:00.
                if (storageData.Count < storageCount)
                {
                    t2 = new XDate(pData1[0].X);
                    t3 = new XDate(pData1[0].X);
                    t3.AddSeconds(storageCount);
                    t2.AddSeconds(-1);
                }
                else
                {
                    // Once the buffer is full, the range spans exactly the first to the last
                    // plotted point, so the window scrolls as old batches drop out.
                    t2 = new XDate(pData1[0].X);
                    t3 = new XDate(pData1[pData1.Count - 1].X);
                }
            }
            // All four panes get the same X range so stacked traces align in time.
            zedControl1.GraphPane.XAxis.Scale.Min = t2;
            zedControl1.GraphPane.XAxis.Scale.Max = t3;
            zedControl2.GraphPane.XAxis.Scale.Min = t2;
            zedControl2.GraphPane.XAxis.Scale.Max = t3;
            zedControl3.GraphPane.XAxis.Scale.Min = t2;
            zedControl3.GraphPane.XAxis.Scale.Max = t3;
            zedControl4.GraphPane.XAxis.Scale.Min = t2;
            zedControl4.GraphPane.XAxis.Scale.Max = t3;

            // AxisChange recalculates the axes from the new scales before Refresh repaints each
            // pane.
            zedControl1.AxisChange(); zedControl1.Refresh();
            zedControl2.AxisChange(); zedControl2.Refresh();
            zedControl3.AxisChange(); zedControl3.Refresh();
            zedControl4.AxisChange(); zedControl4.Refresh();
        }

        /// <summary>
        /// Plots a recorded project on the four log panes. The routing matches DrawZedGraph, but
        /// new point lists are built and assigned in place of the first curve's points, and the X
        /// range always spans first to last point. Columns differ in a few branches, as shown.
        /// </summary>
        public void DrawLogZedGraph(FunctionCode code, List<List<HoleRow>> recordData)
        {
            // New lists each call, so opening another project never mixes its points with the
            // previous one's.
            PointPairList logpData1 = new PointPairList();
            PointPairList logpData2 = new PointPairList();
            PointPairList logpData3 = new PointPairList();
            PointPairList logpData4 = new PointPairList();

            // recordData is one list per stored group of rows, as returned by
            // dbManager.QueryRecordData.
            for (int i1 = 0; i1 < recordData.Count; i1++)
            {
                List<HoleRow> hole = recordData[i1];
                for (int j = 0; j < hole.Count; j++)
                {
                    HoleRow hole1 = hole[j];
                    XDate xdate = new XDate(hole1.TimeStamp);
                    // The mode comes from the stored project type, not from the page's current
                    // mode, so a 4A project opened in L1 mode still plots as four channels.
                    switch (code)
                    {
                        case FunctionCode.Transient4V:
                        case FunctionCode.Transient4V60:
                        case FunctionCode.Transient4A:
                        case FunctionCode.Transient4A60:
                            {
                                double val = 0;
                                double.TryParse(hole1.Value1, out val);
                                logpData1.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value2, out val);
                                logpData2.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value3, out val);
                                logpData3.Add(new PointPair(xdate, val));
                                double.TryParse(hole1.Value4, out val);
                                logpData4.Add(new PointPair(xdate, val));
                            }
                            break;
                        case FunctionCode.TransientL1:
                        case FunctionCode.TransientL160:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    logpData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    logpData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    logpData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        case FunctionCode.TransientL2:
                        case FunctionCode.TransientL260:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value2, out val);
                                    logpData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value2, out val);
                                    logpData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    logpData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        case FunctionCode.TransientL3:
                        case FunctionCode.TransientL360:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value3, out val);
                                    logpData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value3, out val);
                                    logpData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value1, out val);
                                    logpData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                        case FunctionCode.TransientN:
                        case FunctionCode.TransientN60:
                            {
                                if (hole1.Name == "VRMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value4, out val);
                                    logpData1.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "ARMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value4, out val);
                                    logpData2.Add(new PointPair(xdate, val));
                                }
                                if (hole1.Name == "URMS1/2")
                                {
                                    double val = 0;
                                    double.TryParse(hole1.Value4, out val);
                                    logpData3.Add(new PointPair(xdate, val));
                                }
                            }
                            break;
                    }
                }
            }

            // As with the live panes, only panes that received points get a new Y range.
            if (logpData1.Count != 0)
            {
                LogZedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logpData1);
                LogZedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logpData1);
            }
            if (logpData2.Count != 0)
            {
                LogZedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logpData2);
                LogZedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logpData2);
            }
            if (logpData3.Count != 0)
            {
                LogZedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logpData3);
                LogZedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logpData3);
            }
            if (logpData4.Count != 0)
            {
                LogZedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logpData4);
                LogZedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logpData4);
            }
            // An empty project falls back to the range now to now + 61 seconds.
            XDate t2 = new XDate(DateTime.Now);
            XDate t3 = new XDate(DateTime.Now);
            t3.AddSeconds(storageCount + 1);
            // With data, the range runs from the first to the last point of pane 1, in stored
            // order.
            if (recordData.Count != 0)
            {
                t2 = new XDate(logpData1[0].X);
                t3 = new XDate(logpData1[logpData1.Count - 1].X); 
            }
            LogZedControl1.GraphPane.XAxis.Scale.Min = t2;
            LogZedControl1.GraphPane.XAxis.Scale.Max = t3;
            LogZedControl2.GraphPane.XAxis.Scale.Min = t2;
            LogZedControl2.GraphPane.XAxis.Scale.Max = t3;
            LogZedControl3.GraphPane.XAxis.Scale.Min = t2;
            LogZedControl3.GraphPane.XAxis.Scale.Max = t3;
            LogZedControl4.GraphPane.XAxis.Scale.Min = t2;
            LogZedControl4.GraphPane.XAxis.Scale.Max = t3;

            // Swaps the data of the first curve on each log pane; LoadRecordData has just rebuilt
            // these panes through ALLLogZedControlClear.
            LogZedControl1.GraphPane.CurveList[0].Points = logpData1;
            LogZedControl2.GraphPane.CurveList[0].Points = logpData2;
            LogZedControl3.GraphPane.CurveList[0].Points = logpData3;
            LogZedControl4.GraphPane.CurveList[0].Points = logpData4;

            // Axes are recalculated after the new points are set, then each pane is repainted.
            LogZedControl1.AxisChange(); LogZedControl1.Refresh();
            LogZedControl2.AxisChange(); LogZedControl2.Refresh();
            LogZedControl3.AxisChange(); LogZedControl3.Refresh();
            LogZedControl4.AxisChange(); LogZedControl4.Refresh();
        }

        /// <summary>
        /// Shared Checked handler for the panel buttons and the mode buttons, dispatched by the
        /// sender's Name. Every call clears the live buffer and ends with InitData for the possibly
        /// new mode. While a recording runs, it refuses any change, puts the trend button back and
        /// shows a message instead.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            // IsRunning is set in btnStart_Checked and cleared in btnStart_Unchecked after a
            // confirmed stop.
            if (IsRunning)
            {
                // The handler is detached while btnTrend is re-checked so this method is not
                // re-entered; it is reattached afterwards.
                btnTrend.Checked -= btnScopeV1_Checked;
                btnTrend.IsChecked = true;
                btnTrend.Checked += btnScopeV1_Checked;

                // Modal notice; return skips the buffer clearing and panel switching below, so the
                // recording's chart continues.
                MsgTask msgTask = new MsgTask();
                msgTask.Owner = ownerWindow;
                msgTask.ShowDialog();
                return;
            }
            // Also called from btnDelete with a new Button named "btnView", which reuses the view
            // branch to refresh the project list.
            FrameworkElement element = sender as FrameworkElement;

            //先做個共通動作
            storageData.Clear();
            ignoreDataCount = 2;

            //根據不同的Name 做不同的動作
            switch (element.Name)
            {
                // Logger panel alone; the sampling grid, buttons and frequency badge are hidden.
                case "btnLoger":
                    {
                        gridLogger.Visibility = Visibility.Visible;
                        gridParameter.Visibility = Visibility.Hidden;
                        gridView.Visibility = Visibility.Hidden;
                        gridViewLog.Visibility = Visibility.Hidden;

                        gridButton.Visibility = Visibility.Hidden;
                        stViewButton.Visibility = Visibility.Hidden;
                        stViewLogButton.Visibility = Visibility.Hidden;

                        gridSampling.Visibility = Visibility.Hidden;
                        bordFreq.Visibility = Visibility.Hidden;
                    }
                    break;
                // Parameter panel; gridButton and the view button strips are left as they were.
                case "btnParm":
                    {
                        gridLogger.Visibility = Visibility.Hidden;
                        gridParameter.Visibility = Visibility.Visible;
                        gridView.Visibility = Visibility.Hidden;
                        gridViewLog.Visibility = Visibility.Hidden;

                        gridSampling.Visibility = Visibility.Hidden;
                        bordFreq.Visibility = Visibility.Hidden;
                    }
                    break;
                // View panel: shows the loaded log if one is open, otherwise the project list, and
                // reloads the project list from the database.
                case "btnView":
                    {
                        gridLogger.Visibility = Visibility.Hidden;
                        gridParameter.Visibility = Visibility.Hidden;
                        gridButton.Visibility = Visibility.Hidden;
                        bordFreq.Visibility = Visibility.Hidden;
                        // IsOpenLog is set when a log is opened and flipped by btnReturn.
                        if (IsOpenLog)
                        {
                            gridView.Visibility = Visibility.Hidden;
                            gridViewLog.Visibility = Visibility.Visible;

                            stViewButton.Visibility = Visibility.Hidden;
                            stViewLogButton.Visibility = Visibility.Visible;

                        }
                        else
                        {
                            gridView.Visibility = Visibility.Visible;
                            gridViewLog.Visibility = Visibility.Hidden;

                            stViewButton.Visibility = Visibility.Visible;
                            stViewLogButton.Visibility = Visibility.Hidden;

                        }
                        gridSampling.Visibility = Visibility.Hidden;

                        // The list is rebuilt from the database so deletions and new recordings
                        // appear.
                        projects.Clear();
                        // Queries with the "Transient-" prefix that btnStart_Checked puts on every
                        // project name from this page.
                        List<ProjectClass> list = ownerWindow.dbManager.QueryProject("Transient-");
                        foreach(ProjectClass project in list)
                        {
                            projects.Add(project);
                        }
                    }
                    break;
                // Live trend panel with the sampling grid, the Start/Hold buttons and the
                // frequency badge.
                case "btnTrend":
                    {
                        gridLogger.Visibility = Visibility.Hidden;
                        gridParameter.Visibility = Visibility.Hidden;
                        gridView.Visibility = Visibility.Hidden;
                        gridViewLog.Visibility = Visibility.Hidden;
                        gridSampling.Visibility = Visibility.Visible;

                        gridButton.Visibility = Visibility.Visible;
                        stViewButton.Visibility = Visibility.Hidden;
                        stViewLogButton.Visibility = Visibility.Hidden;

                        // Title text comes from the page resources; the as-cast yields null if the
                        // resource is not a string.
                        lblRecordTitle.Content = this.FindResource("TitleTransient") as string;
                        bordFreq.Visibility = Visibility.Visible;
                    }
                    break;
                // Mode buttons follow one pattern: re-arm IsFirstData if not recording, pick the
                // 50 Hz or 60 Hz code from Common.configFreq, notify the main window, and lay out
                // the table and panes.
                case "btnTransientV1":
                    {
                        // The empty branch means a running recording keeps its timing state;
                        // otherwise the next batch reseeds the timestamps.
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        // Any configFreq other than exactly "50Hz" selects the 60 Hz code variant.
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.Transient4V;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.Transient4V60;
                        }
                        // Tells the main window which mode is active.
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV1);

                        // Four-channel layout: five table columns and all four panes.
                        UpdataListView(4);
                    }
                    break;
                case "btnTransientV2":
                    {
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        // Recreates the live curves with resource colours on empty lists before
                        // the mode changes.
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.Transient4A;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.Transient4A60;
                        }
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV2);
                        UpdataListView(4);
                    }
                    break;
                case "btnTransientV3":
                    {
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        ALLZedControlClear();

                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.TransientL1;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.TransientL160;
                        }
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV3);
                        // Single-line layout: name column plus the chosen line's column, with two
                        // panes visible.
                        UpdataListView(1);
                    }
                    break;
                case "btnTransientV4":
                    {
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        ALLZedControlClear();

                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.TransientL2;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.TransientL260;
                        }
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV4);
                        UpdataListView(1);
                    }
                    break;
                case "btnTransientV5":
                    {
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.TransientL3;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.TransientL360;
                        }
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV5);
                        UpdataListView(1);
                    }
                    break;
                case "btnTransientV6":
                    {
                        if (btnStart.IsChecked == true)
                        {

                        }
                        else { IsFirstData = true; }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.TransientN;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.TransientN60;
                        }
                        ownerWindow.UpdateStatus(MainWindow.NotifyType.btnTransientV6);
                        UpdataListView(1);
                    }
                    break;
                // Other names only clear the buffer and rebuild rows.
                default:
                    break;
            }
            // Runs after every branch, so the table rows always match pageFunctionCode as just
            // set.
            InitData();
        }

        /// <summary>
        /// Rebuilds the table columns and pane layout for 1 (single line) or 4 (four channels); any
        /// other number only refreshes the UI and panes.
        /// </summary>
        private void UpdataListView(int number)
        {
            // Refreshes the config label and colours before the layout changes.
            UpdateUI();
            // Clears the selection so no row stays highlighted across the column rebuild.
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;

            // Columns are rebuilt from scratch on every call; the row items are untouched.
            gridView.Columns.Clear();

            switch (number)
            {
                // Single-line layout: a 100-wide name column and one 400-wide value column for the
                // checked line.
                case 1:
                    GridViewColumn gvc1 = new GridViewColumn();
                    gvc1.Header = "";
                    gvc1.Width = 100;
                    gvc1.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn gvc2 = new GridViewColumn();
                    // Which line button is checked decides the header, the bound value property
                    // and the header colour style; if none is checked, the column has no header or
                    // binding.
                    if (btnTransientV3.IsChecked == true)
                    {
                        gvc2.Header = "L1";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value1");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    }
                    if (btnTransientV4.IsChecked == true)
                    {
                        gvc2.Header = "L2";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value2");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    }
                    if (btnTransientV5.IsChecked == true)
                    {
                        gvc2.Header = "L3";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value3");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    }
                    if (btnTransientV6.IsChecked == true)
                    {
                        gvc2.Header = "N";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value4");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                    }
                    // The name column is added first so it sits on the left.
                    gridView.Columns.Add(gvc1);
                    gridView.Columns.Add(gvc2);

                    zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;

                    zedControl1.GraphPane.XAxis.IsVisible = true;
                    zedControl2.GraphPane.XAxis.IsVisible = true;
                    zedControl3.GraphPane.XAxis.IsVisible = true;
                    zedControl4.GraphPane.XAxis.IsVisible = true;

                    // Only pane 2 shows time labels because panes 3 and 4 are collapsed below,
                    // making pane 2 the lowest visible pane.
                    zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                    zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl4.GraphPane.XAxis.Scale.IsVisible = false;

                    zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize3;

                    // Star rows split the space between panes 1 and 2; zero-pixel rows hide panes
                    // 3 and 4 without removing them.
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                    GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                    break;
                // Four-channel layout: a name column plus L1, L2, L3 and N, each 100 wide and
                // bound to Value1..Value4.
                case 4:
                    GridViewColumn gvc3 = new GridViewColumn();
                    gvc3.Header = "";
                    gvc3.Width = 100;
                    gvc3.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn gvc4 = new GridViewColumn();
                    gvc4.Header = "L1";
                    gvc4.Width = 100;
                    gvc4.DisplayMemberBinding = new Binding("Value1");
                    gvc4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn gvc5 = new GridViewColumn();
                    gvc5.Header = "L2";
                    gvc5.Width = 100;
                    gvc5.DisplayMemberBinding = new Binding("Value2");
                    gvc5.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn gvc6 = new GridViewColumn();
                    gvc6.Header = "L3";
                    gvc6.Width = 100;
                    gvc6.DisplayMemberBinding = new Binding("Value3");
                    gvc6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn gvc7 = new GridViewColumn();
                    gvc7.Header = "N";
                    gvc7.Width = 100;
                    gvc7.DisplayMemberBinding = new Binding("Value4");
                    gvc7.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                    gridView.Columns.Add(gvc3);
                    gridView.Columns.Add(gvc4);
                    gridView.Columns.Add(gvc5);
                    gridView.Columns.Add(gvc6);
                    gridView.Columns.Add(gvc7);

                    // All four pane rows share the height equally.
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

                    // Time labels appear only on the bottom pane, pane 4.
                    zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl4.GraphPane.XAxis.Scale.IsVisible = true;

                    zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;
                    zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize4;

                    break;
            }

            // Axes are recalculated and repainted after the font and visibility changes.
            zedControl1.AxisChange(); zedControl1.Refresh();
            zedControl2.AxisChange(); zedControl2.Refresh();
            zedControl3.AxisChange(); zedControl3.Refresh();
            zedControl4.AxisChange(); zedControl4.Refresh();
        }

        /// <summary>
        /// Default selection on load: btnTransientV1 first, so the mode is set, then btnTrend for
        /// the live panel.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnTransientV1.IsChecked = true;
            btnTrend.IsChecked = true;
        }

        /// <summary>
        /// Resets the live panes: empties the point lists, reruns the shared pane setup and adds
        /// new curves on the same lists, coloured from ColorL1..ColorL4. The myCurve fields then
        /// point at these live curves.
        /// </summary>
        private void ALLZedControlClear()
        {
            // The lists are emptied rather than replaced because the new curves below reuse them.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            // A missing or non-SolidColorBrush resource gives null here, and the colour conversion
            // below would then fail.
            SolidColorBrush colorbrush3 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush colorbrush4 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush colorbrush5 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush colorbrush6 = this.FindResource("ColorL4") as SolidColorBrush;

            // Converts each WPF colour to a System.Drawing.Color with the same alpha and RGB for
            // ZedGraph.
            System.Drawing.Color color1 = System.Drawing.Color.FromArgb(colorbrush3.Color.A, colorbrush3.Color.R, colorbrush3.Color.G, colorbrush3.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb(colorbrush4.Color.A, colorbrush4.Color.R, colorbrush4.Color.G, colorbrush4.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb(colorbrush5.Color.A, colorbrush5.Color.R, colorbrush5.Color.G, colorbrush5.Color.B);
            System.Drawing.Color color4 = System.Drawing.Color.FromArgb(colorbrush6.Color.A, colorbrush6.Color.R, colorbrush6.Color.G, colorbrush6.Color.B);
            
            // The shared setup runs before the page settings below, which override it.
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);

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

            // The line and its HDash symbol use the same colour, so markers match the trace.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, color1);
            myCurve1.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color1);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, color2);
            myCurve2.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color2);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, color3);
            myCurve3.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color3);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, color4);
            myCurve4.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color4);

            // Repaint only; the axes are recalculated on the next DrawZedGraph.
            zedControl1.Refresh();
            zedControl2.Refresh();
            zedControl3.Refresh();
            zedControl4.Refresh();
        }

        /// <summary>
        /// Resets the four log panes like ALLZedControlClear but with new empty point lists. It
        /// leaves the myCurve fields pointing at the log curves, so a later UpdataColor recolours
        /// these.
        /// </summary>
        private void ALLLogZedControlClear()
        {

            // Same colour resources as the live panes, so line N has the same colour in live and
            // log views.
            SolidColorBrush colorbrush3 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush colorbrush4 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush colorbrush5 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush colorbrush6 = this.FindResource("ColorL4") as SolidColorBrush;

            System.Drawing.Color color1 = System.Drawing.Color.FromArgb(colorbrush3.Color.A, colorbrush3.Color.R, colorbrush3.Color.G, colorbrush3.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb(colorbrush4.Color.A, colorbrush4.Color.R, colorbrush4.Color.G, colorbrush4.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb(colorbrush5.Color.A, colorbrush5.Color.R, colorbrush5.Color.G, colorbrush5.Color.B);
            System.Drawing.Color color4 = System.Drawing.Color.FromArgb(colorbrush6.Color.A, colorbrush6.Color.R, colorbrush6.Color.G, colorbrush6.Color.B);
            Common.InitZedGraphInrush(LogZedControl1);
            Common.InitZedGraphInrush(LogZedControl2);
            Common.InitZedGraphInrush(LogZedControl3);
            Common.InitZedGraphInrush(LogZedControl4);

            LogZedControl4.GraphPane.XAxis.IsVisible = true;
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

            // Empty lists here; DrawLogZedGraph assigns the real points afterwards.
            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", new PointPairList(), color1);
            myCurve1.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", new PointPairList(), color2);
            myCurve2.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", new PointPairList(), color3);
            myCurve3.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", new PointPairList(), color4);
            myCurve4.Symbol = new ZedGraph.Symbol(SymbolType.HDash, color4);

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }

        #region Log

        /// <summary>
        /// Shared Click handler for the log buttons, dispatched by the sender's Name.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)//限制Project只能選取一個，否則Pop-up報錯
        {
            // The sender must be a FrameworkElement with one of the names below; other names do
            // nothing.
            FrameworkElement element = sender as FrameworkElement;

            //根據不同的Name 做不同的動作
            switch (element.Name)
            {
                // Open requires exactly one selected project; 0 and more than 1 each show their
                // own message.
                case "btnLogOpen":
                    {
                        // Deferred query: Count and ElementAt re-run it over projects each time.
                        var projects2 = projects.Where(o => o.IsSelected == true);

                        switch (projects2.Count())
                        {
                            // No selection: shows the MsgNoneFile text.
                            case 0:
                                {
                                    string str1 = this.FindResource("MsgNoneFile") as string;
                                    MsgOpenFile msgOpenFile = new MsgOpenFile(str1);
                                    msgOpenFile.Owner = ownerWindow;
                                    msgOpenFile.ShowDialog();
                                }
                                break;
                            // One selection: switches to the log panel, loads the project's rows
                            // and plots them.
                            case 1:
                                {
                                    // Set before the panels change so a later view switch shows
                                    // the log panel again.
                                    IsOpenLog = true;
                                    gridView.Visibility = Visibility.Hidden;
                                    gridViewLog.Visibility = Visibility.Visible;
                                    gridButton.Visibility = Visibility.Hidden;
                                    stViewButton.Visibility = Visibility.Hidden;
                                    stViewLogButton.Visibility = Visibility.Visible;

                                    ProjectClass project = projects2.ElementAt(0);
                                    List<List<HoleRow>> recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                    // The stored type is the mode code saved by btnStart_Unchecked
                                    // as a ushort, cast back to FunctionCode to choose the layout.
                                    LoadRecordData((FunctionCode)(ushort)project.Type, recordData, 0);
                                }
                                break;
                            // Two or more selected: shows the MsgOpenFile text.
                            default:
                                {
                                    string str2 = this.FindResource("MsgOpenFile") as string;
                                    MsgOpenFile msgOpenFile = new MsgOpenFile(str2);
                                    msgOpenFile.Owner = ownerWindow;
                                    msgOpenFile.ShowDialog();
                                }
                                break;
                        }
                    }
                    break;
                // Save uses the same one-selection rule and writes the selected project's rows as
                // CSV.
                case "btnSave":
                    {
                        var projects2 = projects.Where(o => o.IsSelected == true);

                        switch (projects2.Count())
                        {
                            case 0:
                                {
                                    string str1 = this.FindResource("MsgNoneFile") as string;
                                    MsgOpenFile msgOpenFile = new MsgOpenFile(str1);
                                    msgOpenFile.Owner = ownerWindow;
                                    msgOpenFile.ShowDialog();
                                }
                                break;
                            case 1:
                                {
                                    // Nothing is written if the dialog is cancelled.
                                    SaveFileDialog sfd = new SaveFileDialog();
                                    // The filter offers only .csv files.
                                    sfd.Filter = "*.csv|*.csv";
                                    bool? result = sfd.ShowDialog();
                                    if (result == true)
                                    {
                                        string filename = sfd.FileName;
                                        ProjectClass project = projects2.ElementAt(0);

                                        // Rows are read back from the database, not taken from the
                                        // current charts.
                                        List<List<HoleRow>> recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                        //將Data轉換成dataTable
                                        ModelHandler<CsvData> modelHandler = new ModelHandler<CsvData>();
                                        // One CSV line per row: Name, the four values as A to D,
                                        // then date and time.
                                        List<CsvData> csvDatas = new List<CsvData>();
                                        foreach (List<HoleRow> data in recordData)
                                        {
                                            foreach (HoleRow holeRow in data)
                                            {
                                                CsvData csvData = new CsvData();
                                                csvData.Name = holeRow.Name;
                                                csvData.A = holeRow.Value1;
                                                csvData.B = holeRow.Value2;
                                                csvData.C = holeRow.Value3;
                                                csvData.D = holeRow.Value4;
                                                // Date and time go in separate columns, e.g. 2.5 s
                                                // past 14:03:05 gives Time "14:03:07.500".
                                                csvData.Data = holeRow.TimeStamp.ToString("yyyy-MM-dd");
                                                csvData.Time = holeRow.TimeStamp.ToString("HH:mm:ss.fff");
                                                csvDatas.Add(csvData);
                                            }
                                        }
                                        // ModelHandler builds the DataTable from CsvData's
                                        // properties, and CsvHelper.dt2csv writes it to the chosen
                                        // path.
                                        DataTable dt = modelHandler.FillDataTable(csvDatas);
                                        CsvHelper.dt2csv(dt, filename);
                                        MsgOpenFile file = new MsgOpenFile("Save succeed!");
                                        file.Owner = ownerWindow;
                                        file.ShowDialog();
                                    }
                                }
                                break;
                            default:
                                {
                                    string str2 = this.FindResource("MsgOpenFile") as string;
                                    MsgOpenFile msgOpenFile = new MsgOpenFile(str2);
                                    msgOpenFile.Owner = ownerWindow;
                                    msgOpenFile.ShowDialog();
                                }
                                break;
                        }
                    }
                    break;
                // Selects every listed project; no deselect is done here.
                case "btnLogSelect":
                    {
                        for (int i = 0; i < projects.Count; i++)
                        {
                            projects[i].IsSelected = true;
                        }
                    }
                    break;
                // Deletes every selected project from the database, then refreshes the list.
                case "btnDelete":
                    {
                        var projects2 = projects.Where(o => o.IsSelected == true);
                        // ElementAt(i) re-runs the filter; nothing in this loop changes projects,
                        // so the order stays fixed until the refresh below.
                        for (int i = 0; i < projects2.Count(); i++)
                        {
                            ProjectClass project = projects2.ElementAt(i);
                            ownerWindow.dbManager.DelectProject(project);
                        }

                        // Reuses the view branch of btnScopeV1_Checked to clear and reload
                        // projects from the database.
                        btnScopeV1_Checked(new Button() { Name = "btnView" }, new RoutedEventArgs());
                    }
                    break;
                case "btnReturn":
                    {
                        // Flips the flag; then shows the project list and hides the log panel.
                        IsOpenLog = !IsOpenLog;
                      
                        gridView.Visibility = Visibility.Visible;
                        gridViewLog.Visibility = Visibility.Hidden;
                        stViewButton.Visibility = Visibility.Visible;
                        stViewLogButton.Visibility = Visibility.Hidden;
                    }
                    break;
            }
        }

        /// <summary>
        /// Prepares the log panes for a recorded project's mode, then plots it. Four-channel
        /// projects get four panes labelled with the first row's name; single-line projects get two
        /// panes labelled Vrms1/2 and Arms1/2. The index argument is not read.
        /// </summary>
        public void LoadRecordData(FunctionCode code, List<List<HoleRow>> recordData, int index)
        {
            // Rebuilds the log curves first so DrawLogZedGraph has a first curve on each pane to
            // fill.
            ALLLogZedControlClear();
            // Codes not listed leave the layout unchanged but are still plotted below.
            switch (code)
            {
                case FunctionCode.Transient4V:
                case FunctionCode.Transient4V60:
                case FunctionCode.Transient4A:
                case FunctionCode.Transient4A60:
                    LogGridL1.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL2.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL3.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL4.Height = new GridLength(1, GridUnitType.Star);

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

                    // An empty project clears the labels but keeps them visible.
                    if (recordData.Count != 0)
                    {
                        // All four labels show the same text, the name of the first row of the
                        // first group.
                        lblL1.Content = recordData[0][0].Name;
                        lblL2.Content = recordData[0][0].Name;
                        lblL3.Content = recordData[0][0].Name;
                        lblL4.Content = recordData[0][0].Name;


                        lblL1.Visibility = Visibility.Visible;
                        lblL2.Visibility = Visibility.Visible;
                        lblL3.Visibility = Visibility.Visible;
                        lblL4.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        lblL1.Content ="";
                        lblL2.Content = "";
                        lblL3.Content = "";
                        lblL4.Content = "";

                        lblL1.Visibility = Visibility.Visible;
                        lblL2.Visibility = Visibility.Visible;
                        lblL3.Visibility = Visibility.Visible;
                        lblL4.Visibility = Visibility.Visible;
                    }



                    break;
                // Single-line projects of any line share this layout.
                case FunctionCode.TransientL1:
                case FunctionCode.TransientL160:
                case FunctionCode.TransientL2:
                case FunctionCode.TransientL260:
                case FunctionCode.TransientL3:
                case FunctionCode.TransientL360:
                case FunctionCode.TransientN:
                case FunctionCode.TransientN60:

                    LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;

                    LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.IsVisible = true;

                    // Panes 1 and 2 show time labels, and pane 2's label font is set to FontSize3.
                    LogZedControl1.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize3;

                    // Panes 3 and 4 are collapsed to zero height.
                    LogGridL1.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL2.Height = new GridLength(1, GridUnitType.Star);
                    LogGridL3.Height = new GridLength(0, GridUnitType.Pixel);
                    LogGridL4.Height = new GridLength(0, GridUnitType.Pixel);

                    // Labels for the two visible panes; the other two are hidden.
                    lblL1.Content = "Vrms1/2";
                    lblL2.Content = "Arms1/2";
                    lblL3.Content = "";
                    lblL4.Content = "";

                    lblL1.Visibility = Visibility.Visible;
                    lblL2.Visibility = Visibility.Visible;
                    lblL3.Visibility = Visibility.Hidden;
                    lblL4.Visibility = Visibility.Hidden;

                    break;
            }

            // Plots using the stored code, so routing matches the layout chosen above.
            DrawLogZedGraph(code, recordData);

        }

        #endregion

        #region Hand

        /// <summary>
        /// Starts a recording: marks the page as running, names the project, clears the live chart
        /// and locks the mode buttons so pageFunctionCode cannot change mid-recording.
        /// </summary>
        private void btnStart_Checked(object sender, RoutedEventArgs e)
        {
            // While true, btnScopeV1_Checked blocks panel and mode changes.
            IsRunning = true;
            // The name uses StartTime as held at this moment; UpdateData reassigns StartTime from
            // the first batch after IsFirstData is raised below.
            string timeStamp = Common.GetTimeStamp(Common.TimeStampType.T13, StartTime);
            // The "Transient-" prefix is what the view branch queries on to list this page's
            // projects.
            projectName = "Transient-" + timeStamp;
            // Restarts the batch count for the new project.
            groupID = 0;
            btnStart.Content = this.FindResource("btnHold") as string;

            // Makes the next batch reseed preSampleTimer and StartTime, so the duration check
            // counts from the first data of this recording.
            IsFirstData = true; 
            storageData.Clear();
            // Clearing after storageData.Clear gives a chart that starts empty with fresh curves.
            ALLZedControlClear();

            // Disabled until btnStart_Unchecked finishes a confirmed stop.
            btnTransientV1.IsEnabled = false;
            btnTransientV2.IsEnabled = false;
            btnTransientV3.IsEnabled = false;
            btnTransientV4.IsEnabled = false;
            btnTransientV5.IsEnabled = false;
            btnTransientV6.IsEnabled = false;

        }

        /// <summary>
        /// Reached when the user unchecks Start or when SamplingTimer runs out of time. A confirmed
        /// stop saves the project and unlocks the page. A declined dialog re-checks Start without
        /// re-running btnStart_Checked, so the recording keeps its name and data.
        /// </summary>
        private void btnStart_Unchecked(object sender, RoutedEventArgs e)
        {
            bool? result = false;
            // MsgRecord asks whether to stop; only a true result counts as confirmation.
            MsgRecord msgRecord = new MsgRecord();
            msgRecord.Owner = ownerWindow;
            result = msgRecord.ShowDialog();//pop-up錄制視窗
            // Confirmed: the project's metadata is saved; its rows were already written batch by
            // batch in SamplingTimer.
            if (result == true)
            {
                IsRunning = false;
                // EndTime is the time of confirmation, which can be later than the last written
                // batch.
                EndTime = DateTime.Now;
                //儲存
                DevConfig devConfig = new DevConfig() { config = Common.configWiring, vnom = Common.configVnom, freq = Common.configFreq };
                // Stores the mode code as a ushort, which btnLogOpen_Click casts back to
                // FunctionCode to plot the project, plus the current wiring, nominal voltage and
                // frequency settings.
                ownerWindow.dbManager.AddProject(projectName, (ushort)pageFunctionCode, holeRows.Count, devConfig, StartTime, EndTime);

                MsgCRecord msgCRecord = new MsgCRecord();
                msgCRecord.Owner = ownerWindow;
                result = msgCRecord.ShowDialog();//pop-up完成視窗
                // A true result from the completion dialog checks btnView, which switches to the
                // project list.
                if (result == true)
                {
                    btnView.IsChecked = true;
                }
                // The Start label comes back from the resources, and the live chart is reset for
                // the next run.
                btnStart.Content = this.FindResource("btnStart") as string;
                ALLZedControlClear();
                IsFirstData = true;
                btnTransientV1.IsEnabled = true;
                btnTransientV2.IsEnabled = true;
                btnTransientV3.IsEnabled = true;
                btnTransientV4.IsEnabled = true;
                btnTransientV5.IsEnabled = true;
                btnTransientV6.IsEnabled = true;
            }
            else
            {
                // Declined: the Checked handler is detached while Start is re-checked, so the
                // project name, counters and chart are not reset.
                btnStart.Checked -= btnStart_Checked;
                btnStart.IsChecked = true;
                btnStart.Checked += btnStart_Checked;
            }
        }

        #endregion
        #region mouse over==========================
        /// <summary>
        /// Shared by all eight panes: every pane is repainted on each mouse move, then DrawLine
        /// receives the same sender and arguments, so its drawing goes onto freshly painted panes.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            zedControl1.CreateGraphics().Dispose(); zedControl2.CreateGraphics().Dispose(); zedControl3.CreateGraphics().Dispose(); zedControl4.CreateGraphics().Dispose(); LogZedControl1.CreateGraphics().Dispose();
            LogZedControl2.CreateGraphics().Dispose();
            LogZedControl3.CreateGraphics().Dispose();
            LogZedControl4.CreateGraphics().Dispose();
            // Repainting every pane, not just the sender, wipes anything DrawLine drew earlier on
            // another pane.
            zedControl1.Refresh(); zedControl2.Refresh(); zedControl3.Refresh(); zedControl4.Refresh(); LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
            // The sender identifies which pane the mouse is over.
            DrawLine(sender, e);

        }

        /// <summary>
        /// Hides the meter table so the charts have the page to themselves.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the meter table again.
        /// </summary>
        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Refreshes the page after settings change: the base update, the configuration label,
        /// curve colours and pane colours, in that order.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            // Example: Vnom 230, 50Hz and wiring 3P4W read "230 50Hz 3P4W".
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            // Recolours the curves in the myCurve fields, which are the live or log set created
            // last.
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Applies the shared Common colour setup to all eight panes, live and log.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(zedControl1);
            Common.InitZedGraphColorInrush(zedControl2);
            Common.InitZedGraphColorInrush(zedControl3);
            Common.InitZedGraphColorInrush(zedControl4);

            Common.InitZedGraphColorInrush(LogZedControl1);
            Common.InitZedGraphColorInrush(LogZedControl2);
            Common.InitZedGraphColorInrush(LogZedControl3);
            Common.InitZedGraphColorInrush(LogZedControl4);
        }

        /// <summary>
        /// Reads the four line colours and the dark pen colour from resources and applies them to
        /// the current myCurve curves and PenColor.
        /// </summary>
        public void UpdataColor()
        {
            //定義波形的顏色  
            SolidColorBrush colorbrush3 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush colorbrush4 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush colorbrush5 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush colorbrush6 = this.FindResource("ColorL4") as SolidColorBrush;

            System.Drawing.Color color1 = System.Drawing.Color.FromArgb(colorbrush3.Color.A, colorbrush3.Color.R, colorbrush3.Color.G, colorbrush3.Color.B);
            System.Drawing.Color color2 = System.Drawing.Color.FromArgb(colorbrush4.Color.A, colorbrush4.Color.R, colorbrush4.Color.G, colorbrush4.Color.B);
            System.Drawing.Color color3 = System.Drawing.Color.FromArgb(colorbrush5.Color.A, colorbrush5.Color.R, colorbrush5.Color.G, colorbrush5.Color.B);
            System.Drawing.Color color4 = System.Drawing.Color.FromArgb(colorbrush6.Color.A, colorbrush6.Color.R, colorbrush6.Color.G, colorbrush6.Color.B);

            // These fields hold whichever curves were created last, live or log, so only that set
            // is recoloured.
            myCurve1.Color = color1;
            myCurve2.Color = color2;
            myCurve3.Color = color3;
            myCurve4.Color = color4;
            // PenColor comes from the DarkPenColor resource, converted with the same ARGB copy.
            SolidColorBrush colorbrush = this.FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(colorbrush.Color.A, colorbrush.Color.R, colorbrush.Color.G, colorbrush.Color.B);
        }
        #endregion


        /// <summary>
        /// Any mouse movement over the page closes the tooltip.
        /// </summary>
        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }
    }
}
