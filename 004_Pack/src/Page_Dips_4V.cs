/*
 * Displays and records batches of measured line values on four live ZedGraph panes and a list,
 * either as four channels at once or as one channel with separate voltage and current panes. Each
 * batch goes through UpdateData, which fills the list rows, gives every row a time spread over the
 * interval since the previous batch, keeps the latest 60 batches in storageData and redraws the
 * live panes from that buffer. While the start toggle is on, SamplingTimer also writes every row
 * to the database under a project named "Dips-" plus a timestamp. When the chosen duration runs
 * out, or the user stops, btnStart_Unchecked saves the project. The view screen lists those
 * projects, draws one on a second set of log panes, exports one as CSV or deletes them.
 * pageFunctionCode is set by the channel buttons and the configured frequency, and it decides
 * which list rows are built and which value column feeds which pane.
 */
using _7760Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using ZedGraph;
using static Pack.MainWindow;

namespace Pack
{
    public partial class Page_Dips_4V : BasePage
    {
        /// <summary>
        /// Curves whose colours UpdataColor sets. ALLZedControlClear points these fields at new
        /// curves on the live panes, and ALLLogZedControlClear points them at new curves on the log
        /// panes, so after a log is opened they refer to log curves.
        /// </summary>
        private LineItem? myCurve1, myCurve2, myCurve3, myCurve4;
        /// <summary>
        /// Set by btnStart_Checked to "Dips-" plus a timestamp. SamplingTimer writes rows under
        /// this name and btnStart_Unchecked saves the project with it. The view screen queries
        /// projects by the same "Dips-" prefix.
        /// </summary>
        private string? projectName;
        /// <summary>
        /// Copied from the DarkPenColor resource each time UpdataColor runs.
        /// </summary>
        public System.Drawing.Color PenColor;
        /// <summary>
        /// Rows bound to listView1. InitData rebuilds them for the current pageFunctionCode,
        /// UpdateData fills their values, and their count is saved with each project.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Projects bound to listProject. The view branch of btnScopeV1_Checked refills it from the
        /// database, and btnLogOpen_Click acts on the entries whose IsSelected is true.
        /// </summary>
        public ObservableCollection<ProjectClass> projects = new ObservableCollection<ProjectClass>();
        /// <summary>
        /// Source of dbManager for every database call and the owner of every dialog this page
        /// opens.
        /// </summary>
        MainWindow? ownerWindow = null;
        /// <summary>
        /// Backing lists of the four live curves. AddCurve is given these list objects, so when
        /// DrawZedGraph clears and refills them, the curves show the new points.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();
        /// <summary>
        /// Time of the previous batch. UpdateData spreads each new batch's rows over the span
        /// between this time and now, then moves it forward.
        /// </summary>
        private DateTime preSampleTimer = DateTime.Now;
        /// <summary>
        /// Start of the recording window. The first batch after IsFirstData is set moves it,
        /// SamplingTimer measures the duration limit from it, and it is saved with the project.
        /// </summary>
        private DateTime StartTime = DateTime.Now;
        /// <summary>
        /// Overwritten with the stop time in btnStart_Unchecked before the project is saved.
        /// </summary>
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        private int groupID = 0;
        /// <summary>
        /// When true, the next batch in UpdateData resets preSampleTimer and StartTime instead of
        /// measuring from the previous batch. btnStart_Checked sets it, as do a confirmed stop and
        /// any channel button pressed while not recording.
        /// </summary>
        public bool IsFirstData = true;
        /// <summary>
        /// In this class the tooltip is only ever closed, in BasePage_MouseMove.
        /// </summary>
        private ToolTip tootip = new ToolTip();

        /// <summary>
        /// Tells the view branch of btnScopeV1_Checked whether to show the opened log or the
        /// project list. btnLogOpen_Click sets it on open and flips it on return.
        /// </summary>
        public bool IsOpenLog = false;
        int ignoreDataCount = 0;
        /// <summary>
        /// Largest number of batches kept in storageData. DrawZedGraph also uses it as the width in
        /// seconds of the live X window while the buffer is still filling.
        /// </summary>
        int storageCount = 60;
        /// <summary>
        /// Rolling buffer of the latest batches, each a list of rows that carry their own
        /// timestamps. DrawZedGraph redraws every live curve from this buffer alone.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();

        /// <summary>
        /// Builds the page for mainWindow: duration choices, list bindings, four live panes with
        /// red curves, and one mouse handler on all eight graphs. UpdateUI has to come last,
        /// because UpdataColor dereferences myCurve1 to myCurve4, and those exist only after the
        /// AddCurve calls.
        /// </summary>
        public Page_Dips_4V(MainWindow mainWindow)
        {

            InitializeComponent();
            // Recording lengths offered to the user. SamplingTimer reads the selected choice back
            // in milliseconds through GetSelectMilliSecond.
            var timeItem = new List<timeClass>
            {
                new timeClass { Time = "3min" },
                new timeClass { Time = "10min" },
            };
            cboDuration.UpdateItems(timeItem);

            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;

            // Starts in the four-channel 50 Hz voltage code. On load, BasePage_Loaded checks
            // btnDipsV1, which chooses the 50 or 60 Hz code from the configured frequency.
            pageFunctionCode = FunctionCode.Inrush4V;
            ownerWindow = mainWindow;

            // ALLZedControlClear repeats this pane setup, so a change here should be made there
            // too. In the four-channel layout only pane 4 shows its X axis.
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

            // All four panes get the same left and right spacing, which ALLZedControlClear and
            // ALLLogZedControlClear also apply.
            zedControl1.GraphPane.SpaceL = 50;
            zedControl2.GraphPane.SpaceL = 50;
            zedControl3.GraphPane.SpaceL = 50;
            zedControl4.GraphPane.SpaceL = 50;
            zedControl1.GraphPane.SpaceR = 50;
            zedControl2.GraphPane.SpaceR = 50;
            zedControl3.GraphPane.SpaceR = 50;
            zedControl4.GraphPane.SpaceR = 50;

            // Each curve is handed its pData list directly, so later Clear and Add calls on that
            // list change the plot. The red colour is replaced by the line colours in UpdataColor
            // and ALLZedControlClear.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.None);

            // One handler serves all eight graph controls, live and log, and it tells them apart
            // by sender.
            zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl2.MouseMove += ZedControl1_MouseMove;
            zedControl3.MouseMove += ZedControl1_MouseMove;
            zedControl4.MouseMove += ZedControl1_MouseMove;
            LogZedControl1.MouseMove += ZedControl1_MouseMove;
            LogZedControl2.MouseMove += ZedControl1_MouseMove;
            LogZedControl3.MouseMove += ZedControl1_MouseMove;
            LogZedControl4.MouseMove += ZedControl1_MouseMove;

            // Turns off ZedGraph's built-in right-click menu on every graph.
            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;
            LogZedControl1.IsShowContextMenu = false;
            LogZedControl2.IsShowContextMenu = false;
            LogZedControl3.IsShowContextMenu = false;
            LogZedControl4.IsShowContextMenu = false;
            UpdateUI();

        }
        /// <summary>
        /// Writes one batch to the database while recording. It acts only when btnStart is checked
        /// and StartTime plus the chosen duration still lies in the future. Once that time has
        /// passed, it unchecks btnStart, which starts the stop dialog. Example: with "3min"
        /// selected, a batch arriving 180.5 s after StartTime writes nothing and ends the
        /// recording. Each row is stored with its own TimeStamp from UpdateData.
        /// </summary>
        private void SamplingTimer(DateTime sampleTime, List<HoleRow> datas)
        {
            if (btnStart.IsChecked == true)
            {
                if (StartTime.AddMilliseconds(cboDuration.GetSelectMilliSecond()) > DateTime.Now)
                {
                    DateTime time = DateTime.Now;

                    // The enum goes through ushort, the same width btnStart_Unchecked uses when it
                    // saves the project code.
                    int functioncode = (ushort)pageFunctionCode;

                    foreach (var item in datas)
                    {
                        // projectName is set in btnStart_Checked, which runs when btnStart is
                        // checked and so before any write here.
                        ownerWindow.dbManager.AddRecordData(projectName!, functioncode, item, item.TimeStamp);
                    }

                    groupID++;

                    Console.WriteLine("SamplingTimer_Elapsed");
                }
                else
                {
                    // Setting IsChecked to false raises the Unchecked event, so btnStart_Unchecked
                    // and its dialogs run from inside this call.
                    btnStart.IsChecked = false;
                }

            }

        }

        /// <summary>
        /// Rebuilds the list rows for pageFunctionCode. The four-channel voltage codes get one Vrms
        /// row, the four-channel current codes get one Arms row, the single-channel L1, L2, L3 and
        /// N codes get a Vrms and an Arms row, and any other code leaves the list empty. Values
        /// start as "---" until UpdateData finds data for them. btnScopeV1_Checked calls this after
        /// every button it handles.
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
            if (pageFunctionCode == FunctionCode.InrushL1 || pageFunctionCode == FunctionCode.InrushL2 || pageFunctionCode == FunctionCode.InrushL3 || pageFunctionCode == FunctionCode.InrushN || pageFunctionCode == FunctionCode.InrushL160 || pageFunctionCode == FunctionCode.InrushL260 || pageFunctionCode == FunctionCode.InrushL360 || pageFunctionCode == FunctionCode.InrushN60)
            {
                holeRows.Add(new HoleRow() { Name = "Vrms 1/2", NickName = "VRMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow() { Name = "Arms 1/2", NickName = "ARMS1/2", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
            }


        }
        /// <summary>
        /// Receives each batch pushed for a function code. The batch is ignored if the code is not
        /// this page's, or while btnView is checked. Otherwise the steps run in order: update the
        /// list rows, timestamp every model, add the batch to the rolling buffer, record it if
        /// recording, and redraw. data is expected to be a List&lt;DataModel&gt;.
        /// </summary>
        public override void UpdateData(FunctionCode code, Object data, string msg)
        {
            if (pageFunctionCode == code && btnView.IsChecked != true)
            {

                DateTime timeStampNow = DateTime.Now;
                List<DataModel>? dataModels = data as List<DataModel>;

                // Common.FindData copies matching values into each bound row. A row it cannot
                // match is only reported on the console.
                for (int i = 0; i < holeRows.Count; i++)
                {
                    var isFound =
                   Common.FindData(dataModels!, holeRows[i]);
                    if (isFound == false)
                    {
                        Console.WriteLine("Not found" + holeRows[i].NickName);
                    }

                }

                #region 時間處理

                // baseName counts the models named VRMS1/2, or the models named ARMS1/2 if there
                // are none. It is the size of one block of rows in the timing below, and it has to
                // be above zero for the division there to give usable times.
                var baseName = dataModels!.FindAll(o => o.LineName == "VRMS1/2").Count();
                if (baseName == 0)
                {
                    baseName = dataModels!.FindAll(o => o.LineName == "ARMS1/2").Count();
                }

                if (IsFirstData == true)
                {
                    IsFirstData = false;
                    // Treating the previous batch as one second old gives the first batch a span
                    // of about 1000 ms to spread its rows over.
                    preSampleTimer = timeStampNow.AddSeconds(-1);
                    // The project starts at that earliest stamp, so the first batch's rows fall
                    // in the project's window.
                    StartTime = preSampleTimer;
                }

                // Milliseconds since the previous batch. The rows of this batch are spaced evenly
                // across this span.
                double timeSpan = timeStampNow.Subtract(preSampleTimer).TotalMilliseconds;

                List<HoleRow> datas = new List<HoleRow>();
                for (int i = 0; i < dataModels!.Count; i++)
                {
                    double xAxis = 0;
                    // 當前項目所屬的模組是第?組（0-based）
                    if (i < baseName)
                    {
                        // Example with timeSpan 1000 and baseName 4: row 0 gets now minus 1000 ms,
                        // row 1 now minus 750, row 2 now minus 500 and row 3 now minus 250. The
                        // second block, rows 4 to 7, uses baseName*2 - i and gets the same four
                        // times, and rows from 8 on use baseName*3 - i. Each block of baseName
                        // rows therefore covers the span since the last batch, and rows at the
                        // same position in different blocks share a time.
                        xAxis = new XDate(timeStampNow.AddMilliseconds(-(timeSpan / baseName) * (baseName - i)));
                    }
                    else if (i < baseName * 2)
                    {
                        xAxis = new XDate(timeStampNow.AddMilliseconds(-(timeSpan / baseName) * (baseName * 2 - i)));
                    }
                    else
                    {
                        xAxis = new XDate(timeStampNow.AddMilliseconds(-(timeSpan / baseName) * (baseName * 3 - i)));
                    }

                    HoleRow row = new HoleRow();
                    DataModel model = dataModels[i];
                    // Name and NickName both take LineName. That is the text DrawZedGraph and
                    // DrawLogZedGraph compare against ("VRMS1/2", "ARMS1/2", "URMS1/2"). The four
                    // values stay strings and are parsed only when drawn.
                    row.Name = model.LineName;
                    row.NickName = model.LineName;
                    row.Value1 = model.LAValue;
                    row.Value2 = model.LBValue;
                    row.Value3 = model.LCValue;
                    row.Value4 = model.LNValue;
                    // xAxis holds the XDate as a double, so wrapping it in an XDate again turns it
                    // back into a DateTime.
                    row.TimeStamp = new XDate(xAxis).DateTime;
                    datas.Add(row);
                }
                // This batch's time becomes the start of the next batch's span.
                preSampleTimer = timeStampNow;
                #endregion

                // The batch goes into the buffer before DrawZedGraph runs, because DrawZedGraph
                // reads only storageData; reversing these calls would leave the newest batch off
                // the plot.
                AddStorageData(datas);

                SamplingTimer(timeStampNow, datas);


                DrawZedGraph();


            }
        }

        /// <summary>
        /// Appends a batch and drops the oldest once storageCount (60) batches are held. For
        /// example, the 61st call removes the first batch, so the buffer stays at 60.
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
        /// Rebuilds the four live curves from every buffered batch, then rescales. In the
        /// four-channel codes, each row sends Value1 to Value4 to panes 1 to 4. In the L1, L2, L3
        /// and N codes, VRMS1/2 rows go to pane 1 and ARMS1/2 rows to pane 2, each using Value1,
        /// Value2, Value3 or Value4 respectively, and URMS1/2 rows go to pane 3.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();



            foreach (var item in storageData)
            {
                for (int i = 0; i < item.Count; i++)
                {
                    var lineItem = item[i];
                    XDate xAxis = new XDate(lineItem.TimeStamp);

                    switch (pageFunctionCode)
                    {
                        case FunctionCode.Inrush4V:
                        case FunctionCode.Inrush4V60:
                        case FunctionCode.Inrush4A:
                        case FunctionCode.Inrush4A60:
                            double data = 0;
                            // data is reused across the four parses. Each TryParse overwrites it
                            // and sets it to 0 on failure, so "---" plots as 0 and no value
                            // carries over from the previous column.
                            double.TryParse(lineItem.Value1, out data);
                            pData1.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value2, out data);
                            pData2.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value3, out data);
                            pData3.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value4, out data);
                            pData4.Add(new PointPair(xAxis, data));
                            break;

                        case FunctionCode.InrushL1:
                        case FunctionCode.InrushL160:
                            // Rows are routed by exact name match. A row whose name is none of the
                            // three reaches no pane.
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value1, out data1);
                                pData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value1, out data2);
                                pData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value1, out data3);
                                pData3.Add(new PointPair(xAxis, data3));
                            }
                            break;
                        case FunctionCode.InrushL2:
                        case FunctionCode.InrushL260:
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value2, out data1);
                                pData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value2, out data2);
                                pData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value2, out data3);
                                pData3.Add(new PointPair(xAxis, data3));
                            }
                            break;

                        case FunctionCode.InrushL3:
                        case FunctionCode.InrushL360:
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value3, out data1);
                                pData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value3, out data2);
                                pData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value3, out data3);
                                pData3.Add(new PointPair(xAxis, data3));
                            }
                            break;
                        case FunctionCode.InrushN:
                        case FunctionCode.InrushN60:

                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value4, out data1);
                                pData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value4, out data2);
                                pData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value1, out data3);
                                pData3.Add(new PointPair(xAxis, data3));
                            }
                            break;
                    }



                }
            }

            // The Y range comes from the Common helpers for each non-empty list. An empty list,
            // such as pane 4 in the single-channel codes, keeps that pane's previous Y scale.
            if (pData1.Count != 0)
            {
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


            // Default window when nothing is buffered: now to now plus 61 s. XDate.AddSeconds
            // changes the value in place, which is why its result is not assigned.
            XDate startAxisX = new XDate(DateTime.Now);
            XDate endAxisX = new XDate(DateTime.Now);
            endAxisX.AddSeconds(storageCount + 1);
            if (storageData.Count != 0)
            {
                // While the buffer is filling, the window runs from 1 s before the first point to
                // storageCount (60) s after it, so the trace grows rightward in a fixed frame.
                // Once 60 batches are held, the window spans the first to the last point and
                // scrolls. Example: a first point at 10:00:00 gives 09:59:59 to 10:01:00. Both
                // branches read pData1, so pane 1 needs at least one point whenever the buffer is
                // non-empty.
                if (storageData.Count < storageCount)
                {
                    startAxisX = new XDate(pData1[0].X);
                    endAxisX = new XDate(pData1[0].X);
                    endAxisX.AddSeconds(storageCount);
                    startAxisX.AddSeconds(-1);
                }
                else
                {
                    startAxisX = new XDate(pData1[0].X);
                    endAxisX = new XDate(pData1[pData1.Count - 1].X);

                }
            }
            // All four panes share one X window, so the stacked plots line up in time.
            zedControl1.GraphPane.XAxis.Scale.Min = startAxisX;
            zedControl1.GraphPane.XAxis.Scale.Max = endAxisX;
            zedControl2.GraphPane.XAxis.Scale.Min = startAxisX;
            zedControl2.GraphPane.XAxis.Scale.Max = endAxisX;
            zedControl3.GraphPane.XAxis.Scale.Min = startAxisX;
            zedControl3.GraphPane.XAxis.Scale.Max = endAxisX;
            zedControl4.GraphPane.XAxis.Scale.Min = startAxisX;
            zedControl4.GraphPane.XAxis.Scale.Max = endAxisX;


            // AxisChange recalculates the axes after the scale changes, and Refresh repaints each
            // control.
            zedControl1.AxisChange();
            zedControl1.Refresh();
            zedControl2.AxisChange();
            zedControl2.Refresh();
            zedControl3.AxisChange();
            zedControl3.Refresh();
            zedControl4.AxisChange();
            zedControl4.Refresh();

        }

        /// <summary>
        /// Draws a stored project on the log panes using the code it was recorded with. It builds
        /// new point lists from recordData, routing VRMS1/2 and ARMS1/2 rows by code and row name
        /// as DrawZedGraph does, and leaves the live lists untouched. The X window runs from the
        /// first to the last point of log pane 1. With no records it stays at now to now plus 61 s.
        /// </summary>
        public void DrawLogZedGraph(FunctionCode code, List<List<HoleRow>> recordData)
        {

            PointPairList logData1 = new PointPairList();
            PointPairList logData2 = new PointPairList();
            PointPairList logData3 = new PointPairList();
            PointPairList logData4 = new PointPairList();
            foreach (var item in recordData)
            {
                for (int i = 0; i < item.Count; i++)
                {
                    var lineItem = item[i];
                    XDate xAxis = new XDate(lineItem.TimeStamp);
                    switch (code)
                    {
                        case FunctionCode.Inrush4V:
                        case FunctionCode.Inrush4V60:
                        case FunctionCode.Inrush4A:
                        case FunctionCode.Inrush4A60:
                            // As in DrawZedGraph, a value that fails to parse is plotted as 0.
                            double data = 0;
                            double.TryParse(lineItem.Value1, out data);
                            logData1.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value2, out data);
                            logData2.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value3, out data);
                            logData3.Add(new PointPair(xAxis, data));

                            double.TryParse(lineItem.Value4, out data);
                            logData4.Add(new PointPair(xAxis, data));
                            break;

                        case FunctionCode.InrushL1:
                        case FunctionCode.InrushL160:
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value1, out data1);
                                logData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value1, out data2);
                                logData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value1, out data3);
                                logData3.Add(new PointPair(xAxis, data3));
                            }
                            break;

                        case FunctionCode.InrushL2:
                        case FunctionCode.InrushL260:
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value2, out data1);
                                logData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value2, out data2);
                                logData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value1, out data3);
                                logData3.Add(new PointPair(xAxis, data3));
                            }
                            break;

                        case FunctionCode.InrushL3:
                        case FunctionCode.InrushL360:
                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value3, out data1);
                                logData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value3, out data2);
                                logData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value1, out data3);
                                logData3.Add(new PointPair(xAxis, data3));
                            }
                            break;
                        case FunctionCode.InrushN:
                        case FunctionCode.InrushN60:

                            if (lineItem.Name == "VRMS1/2")
                            {
                                double data1 = 0;
                                double.TryParse(lineItem.Value4, out data1);
                                logData1.Add(new PointPair(xAxis, data1));
                            }
                            if (lineItem.Name == "ARMS1/2")
                            {
                                double data2 = 0;
                                double.TryParse(lineItem.Value4, out data2);
                                logData2.Add(new PointPair(xAxis, data2));
                            }
                            if (lineItem.Name == "URMS1/2")
                            {
                                double data3 = 0;
                                double.TryParse(lineItem.Value4, out data3);
                                logData3.Add(new PointPair(xAxis, data3));
                            }
                            break;
                    }

                }
            }

            if (logData1.Count != 0)
            {
                LogZedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logData1);
                LogZedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logData1);
            }
            if (logData2.Count != 0)
            {
                LogZedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logData2);
                LogZedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logData2);
            }
            if (logData3.Count != 0)
            {
                LogZedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logData3);
                LogZedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logData3);
            }
            if (logData4.Count != 0)
            {
                LogZedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(logData4);
                LogZedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(logData4);
            }

            XDate startAxisX = new XDate(DateTime.Now);
            XDate endAxisX = new XDate(DateTime.Now);
            endAxisX.AddSeconds(storageCount + 1);
            if (recordData.Count != 0)
            {
                startAxisX = new XDate(logData1[0].X);
                endAxisX = new XDate(logData1[logData1.Count - 1].X);
            }
            LogZedControl1.GraphPane.XAxis.Scale.Min = startAxisX;
            LogZedControl1.GraphPane.XAxis.Scale.Max = endAxisX;
            LogZedControl2.GraphPane.XAxis.Scale.Min = startAxisX;
            LogZedControl2.GraphPane.XAxis.Scale.Max = endAxisX;
            LogZedControl3.GraphPane.XAxis.Scale.Min = startAxisX;
            LogZedControl3.GraphPane.XAxis.Scale.Max = endAxisX;
            LogZedControl4.GraphPane.XAxis.Scale.Min = startAxisX;
            LogZedControl4.GraphPane.XAxis.Scale.Max = endAxisX;

            // Replaces the points of the first curve on each log pane. LoadRecordData runs
            // ALLLogZedControlClear first, which adds a curve to every log pane.
            LogZedControl1.GraphPane.CurveList[0].Points = logData1;
            LogZedControl2.GraphPane.CurveList[0].Points = logData2;
            LogZedControl3.GraphPane.CurveList[0].Points = logData3;
            LogZedControl4.GraphPane.CurveList[0].Points = logData4;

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
        /// Shared Checked handler. The sender's Name picks either a screen (logger, parameters,
        /// view, trend) or a channel mode. While recording, changes are refused. Otherwise the live
        /// buffer is emptied, the chosen branch runs, and InitData rebuilds the list rows for
        /// whatever code is now set. btnLogOpen_Click also calls it directly with a new Button
        /// named btnView to refresh the project list.
        /// </summary>
        private void btnScopeV1_Checked(object? sender, RoutedEventArgs e)
        {
            var item = sender as FrameworkElement;
            // During a recording, btnTrend is checked again with this handler detached, so the
            // re-check does not re-enter here. MsgTask is then shown.
            if (IsRunning == true)
            {
                btnTrend.Checked -= btnScopeV1_Checked;
                btnTrend.IsChecked = true;
                btnTrend.Checked += btnScopeV1_Checked;

                MsgTask msgTask = new MsgTask();
                msgTask.Owner = ownerWindow;
                msgTask.ShowDialog();
            }
            else
            {

                // Every screen or mode change starts the live plot from an empty buffer, so older
                // batches are not redrawn under a new mode's routing.
                storageData.Clear();
                ignoreDataCount = 2;

                switch (item!.Name)
                {

                    case "btnLoger":
                        gridLogger.Visibility = Visibility.Visible;
                        gridParameter.Visibility = Visibility.Collapsed;
                        gridView.Visibility = Visibility.Collapsed;
                        gridViewLog.Visibility = Visibility.Collapsed;
                        gridButton.Visibility = Visibility.Collapsed;
                        stViewButton.Visibility = Visibility.Collapsed;
                        stViewLogButton.Visibility = Visibility.Collapsed;
                        gridSampling.Visibility = Visibility.Collapsed;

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
                        // IsOpenLog chooses between the opened log and the project list, with the
                        // matching button bar.
                        if (IsOpenLog == true)
                        {
                            gridView.Visibility = Visibility.Collapsed;
                            gridViewLog.Visibility = Visibility.Visible;
                            stViewButton.Visibility = Visibility.Collapsed;
                            stViewLogButton.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            gridView.Visibility = Visibility.Visible;
                            gridViewLog.Visibility = Visibility.Collapsed;
                            stViewButton.Visibility = Visibility.Visible;
                            stViewLogButton.Visibility = Visibility.Collapsed;
                        }

                        gridSampling.Visibility = Visibility.Collapsed;
                        projects.Clear();
                        // Lists projects queried with the same "Dips-" prefix that
                        // btnStart_Checked puts on project names.
                        var list = ownerWindow.dbManager.QueryProject("Dips-");
                        foreach (var s in list)
                        {
                            projects.Add(s);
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
                        lblRecordTitle.Content = this.FindResource("TitleDips") as string;
                        break;
                    case "btnDipsV1":
                        // The timing restarts only when not recording. The channel buttons are
                        // also disabled during a recording by btnStart_Checked.
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }

                        // Only the exact text "50Hz" selects the 50 Hz code. Any other configured
                        // frequency selects the 60 variant.
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.Inrush4V;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.Inrush4V60;
                        }

                        // Reports the active mode to the main window, then lays out five list
                        // columns and four equal panes.
                        ownerWindow.UpdateStatus(NotifyType.btnInrushV1);
                        UpdataListView(4);
                        break;
                    case "btnDipsV2":
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }
                        // Rebuilds the live panes and curves in the line colours before the mode
                        // changes.
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.Inrush4A;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.Inrush4A60;
                        }

                        ownerWindow.UpdateStatus(NotifyType.btnInrushV2);
                        UpdataListView(4);
                        break;
                    case "btnDipsV3":
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.InrushL1;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.InrushL160;
                        }

                        ownerWindow.UpdateStatus(NotifyType.btnInrushV3);
                        // Single-channel layout: a name column, one value column, and two visible
                        // panes.
                        UpdataListView(1);
                        break;
                    case "btnDipsV4":
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.InrushL2;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.InrushL260;
                        }


                        ownerWindow.UpdateStatus(NotifyType.btnInrushV4);
                        UpdataListView(1);
                        break;
                    case "btnDipsV5":
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.InrushL3;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.InrushL360;
                        }

                        ownerWindow.UpdateStatus(NotifyType.btnInrushV5);
                        UpdataListView(1);
                        break;
                    case "btnDipsV6":
                        if (btnStart.IsChecked != true)
                        {
                            IsFirstData = true;
                        }
                        ALLZedControlClear();
                        if (Common.configFreq == "50Hz")
                        {
                            pageFunctionCode = FunctionCode.InrushN;
                        }
                        else
                        {
                            pageFunctionCode = FunctionCode.InrushN60;
                        }

                        ownerWindow.UpdateStatus(NotifyType.btnInrushV6);
                        UpdataListView(1);
                        break;
                }
                // For screen buttons pageFunctionCode is unchanged, so the rows are only reset to
                // "---". For channel buttons they are rebuilt for the new code.
                InitData();
            }

        }
        /// <summary>
        /// Rebuilds listView1's columns and the live pane layout for number channels, either 1 or
        /// 4. Any other value only clears the columns and refreshes. The single-channel layout
        /// binds one value column to whichever of btnDipsV3 to btnDipsV6 is checked, shows panes 1
        /// and 2, and puts X labels on pane 2. The four-channel layout shows all panes at equal
        /// height with X labels on pane 4 only.
        /// </summary>
        private void UpdataListView(int number)
        {
            // UpdateUI runs first so the config label and curve colours are current before the
            // layout changes.
            UpdateUI();
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;
            gridView.Columns.Clear();

            switch (number)
            {
                case 1:
                    GridViewColumn nameColumn = new GridViewColumn();
                    nameColumn.Header = "";
                    nameColumn.Width = 100;
                    nameColumn.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn lAColumn = new GridViewColumn();
                    // The checked channel button picks the Value column and header style for the
                    // single value column. If none is checked, that column has no binding.
                    if (btnDipsV3.IsChecked == true)
                    {
                        lAColumn.Header = "L1";
                        lAColumn.Width = 400;
                        lAColumn.DisplayMemberBinding = new Binding("Value1");

                        lAColumn.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    }
                    if (btnDipsV4.IsChecked == true)
                    {
                        lAColumn.Header = "L2";
                        lAColumn.Width = 400;
                        lAColumn.DisplayMemberBinding = new Binding("Value2");
                        lAColumn.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    }
                    if (btnDipsV5.IsChecked == true)
                    {
                        lAColumn.Header = "L3";
                        lAColumn.Width = 400;
                        lAColumn.DisplayMemberBinding = new Binding("Value3");
                        lAColumn.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    }
                    if (btnDipsV6.IsChecked == true)
                    {
                        lAColumn.Header = "N";
                        lAColumn.Width = 400;
                        lAColumn.DisplayMemberBinding = new Binding("Value4");
                        lAColumn.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                    }

                    gridView.Columns.Add(nameColumn);
                    gridView.Columns.Add(lAColumn);

                    zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;

                    zedControl1.GraphPane.XAxis.IsVisible = true;
                    zedControl2.GraphPane.XAxis.IsVisible = true;
                    zedControl3.GraphPane.XAxis.IsVisible = true;
                    zedControl4.GraphPane.XAxis.IsVisible = true;

                    // In this layout only pane 2's X labels are shown, since it is the lower of
                    // the two visible panes.
                    zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                    zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl4.GraphPane.XAxis.Scale.IsVisible = false;

                    zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize3;


                    // Panes 1 and 2 share the height, and rows 3 and 4 collapse to zero pixels, so
                    // anything routed to pane 3 is not visible in this layout.
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                    GridL4.Height = new GridLength(0, GridUnitType.Pixel);
                    break;
                case 4:

                    GridViewColumn title = new GridViewColumn();
                    title.Header = "";
                    title.Width = 100;
                    title.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn titleInrush1 = new GridViewColumn();

                    titleInrush1.Header = "L1";
                    titleInrush1.Width = 100;
                    titleInrush1.DisplayMemberBinding = new Binding("Value1");
                    titleInrush1.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn titleInrush2 = new GridViewColumn();

                    titleInrush2.Header = "L2";
                    titleInrush2.Width = 100;
                    titleInrush2.DisplayMemberBinding = new Binding("Value2");
                    titleInrush2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn titleInrush3 = new GridViewColumn();

                    titleInrush3.Header = "L3";
                    titleInrush3.Width = 100;
                    titleInrush3.DisplayMemberBinding = new Binding("Value3");
                    titleInrush3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn titleInrushN = new GridViewColumn();

                    titleInrushN.Header = "N";
                    titleInrushN.Width = 100;
                    titleInrushN.DisplayMemberBinding = new Binding("Value4");
                    titleInrushN.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;

                    gridView.Columns.Add(title);
                    gridView.Columns.Add(titleInrush1);
                    gridView.Columns.Add(titleInrush2);
                    gridView.Columns.Add(titleInrush3);
                    gridView.Columns.Add(titleInrushN);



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
                    break;
            }

            zedControl1.AxisChange();
            zedControl1.Refresh();
            zedControl2.AxisChange();
            zedControl2.Refresh();
            zedControl3.AxisChange();
            zedControl3.Refresh();
            zedControl4.AxisChange();
            zedControl4.Refresh();
        }

        /// <summary>
        /// Checking these buttons raises their Checked events, which select the first channel mode
        /// and the trend screen when the page loads.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {

            btnDipsV1.IsChecked = true;
            btnTrend.IsChecked = true;
        }
        /// <summary>
        /// Clears the live point lists and rebuilds all four live panes, then adds new curves on
        /// the same pData lists in the ColorL1 to ColorL4 resource colours. Each WPF colour is
        /// copied channel by channel into a System.Drawing colour, because ZedGraph draws with
        /// System.Drawing. Afterwards myCurve1 to myCurve4 point at the new live curves.
        /// </summary>
        private void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            System.Windows.Media.SolidColorBrush colorBrushL1 = this.FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL2 = this.FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL3 = this.FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL4 = this.FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;

            // A, R, G and B are copied one by one, so transparency from the resource is kept.
            System.Drawing.Color colorL1 = System.Drawing.Color.FromArgb(colorBrushL1.Color.A, colorBrushL1.Color.R, colorBrushL1.Color.G, colorBrushL1.Color.B);
            System.Drawing.Color colorL2 = System.Drawing.Color.FromArgb(colorBrushL2.Color.A, colorBrushL2.Color.R, colorBrushL2.Color.G, colorBrushL2.Color.B);
            System.Drawing.Color colorL3 = System.Drawing.Color.FromArgb(colorBrushL3.Color.A, colorBrushL3.Color.R, colorBrushL3.Color.G, colorBrushL3.Color.B);
            System.Drawing.Color colorL4 = System.Drawing.Color.FromArgb(colorBrushL4.Color.A, colorBrushL4.Color.R, colorBrushL4.Color.G, colorBrushL4.Color.B);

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

            // SymbolType.None draws each curve as a plain line without point markers.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, colorL1);
            myCurve1.Symbol = new Symbol(SymbolType.None, colorL1);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, colorL2);
            myCurve2.Symbol = new Symbol(SymbolType.None, colorL2);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, colorL3);
            myCurve3.Symbol = new Symbol(SymbolType.None, colorL3);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, colorL4);
            myCurve4.Symbol = new Symbol(SymbolType.None, colorL4);

            // Only Refresh is called, as the lists are empty and there is no new scale to apply.
            zedControl1.Refresh();
            zedControl2.Refresh();
            zedControl3.Refresh();
            zedControl4.Refresh();
        }

        /// <summary>
        /// Log-pane counterpart of ALLZedControlClear. It rebuilds the four log panes with empty
        /// curves in the line colours, which DrawLogZedGraph later fills through CurveList[0]. It
        /// also reassigns myCurve1 to myCurve4 to these log curves, so a later UpdataColor
        /// recolours the log curves.
        /// </summary>
        private void ALLLogZedControlClear()
        {
            System.Windows.Media.SolidColorBrush colorBrushL1 = this.FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL2 = this.FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL3 = this.FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL4 = this.FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;

            System.Drawing.Color colorL1 = System.Drawing.Color.FromArgb(colorBrushL1.Color.A, colorBrushL1.Color.R, colorBrushL1.Color.G, colorBrushL1.Color.B);
            System.Drawing.Color colorL2 = System.Drawing.Color.FromArgb(colorBrushL2.Color.A, colorBrushL2.Color.R, colorBrushL2.Color.G, colorBrushL2.Color.B);
            System.Drawing.Color colorL3 = System.Drawing.Color.FromArgb(colorBrushL3.Color.A, colorBrushL3.Color.R, colorBrushL3.Color.G, colorBrushL3.Color.B);
            System.Drawing.Color colorL4 = System.Drawing.Color.FromArgb(colorBrushL4.Color.A, colorBrushL4.Color.R, colorBrushL4.Color.G, colorBrushL4.Color.B);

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

            myCurve1 = LogZedControl1.GraphPane.AddCurve("My Curve1", new PointPairList(), colorL1);
            myCurve1.Symbol = new Symbol(SymbolType.None, colorL1);
            myCurve2 = LogZedControl2.GraphPane.AddCurve("My Curve2", new PointPairList(), colorL2);
            myCurve2.Symbol = new Symbol(SymbolType.None, colorL2);
            myCurve3 = LogZedControl3.GraphPane.AddCurve("My Curve3", new PointPairList(), colorL3);
            myCurve3.Symbol = new Symbol(SymbolType.None, colorL3);
            myCurve4 = LogZedControl4.GraphPane.AddCurve("My Curve4", new PointPairList(), colorL4);
            myCurve4.Symbol = new Symbol(SymbolType.None, colorL4);

            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();
        }

        /// <summary>
        /// Shared Click handler for the view screen's buttons, dispatched on the sender's Name.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            var item = sender as FrameworkElement;
            switch (item!.Name)
            {
                case "btnLogOpen":
                    {
                        // Opening needs exactly one selected project. With none or several, a
                        // message is shown instead.
                        var selectProjects = projects.Where(o => o.IsSelected);
                        switch (selectProjects.Count())
                        {
                            case 0:
                                MsgOpenFile msgNone = new MsgOpenFile(this.FindResource("MsgNoneFile") as string);
                                msgNone.Owner = ownerWindow;
                                msgNone.ShowDialog();
                                break;
                            case 1:
                                IsOpenLog = true;
                                gridView.Visibility = Visibility.Collapsed;
                                gridViewLog.Visibility = Visibility.Visible;
                                gridButton.Visibility = Visibility.Collapsed;
                                stViewButton.Visibility = Visibility.Collapsed;
                                stViewLogButton.Visibility = Visibility.Visible;
                                ProjectClass project = selectProjects.ElementAt(0);
                                var recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                // The project's stored Type is cast back to FunctionCode, so the
                                // log is laid out and routed by the mode it was recorded in, not
                                // the page's current mode.
                                LoadRecordData((FunctionCode)project.Type, recordData, 0);
                                break;
                            default:
                                MsgOpenFile msgMulti = new MsgOpenFile(this.FindResource("MsgOpenFile") as string);
                                msgMulti.Owner = ownerWindow;
                                msgMulti.ShowDialog();
                                break;
                        }
                        break;
                    }
                case "btnSave":
                    {
                        var selectProjects = projects.Where(o => o.IsSelected);
                        switch (selectProjects.Count())
                        {
                            case 0:
                                MsgOpenFile msgNone = new MsgOpenFile(this.FindResource("MsgNoneFile") as string);
                                msgNone.Owner = ownerWindow;
                                msgNone.ShowDialog();
                                break;
                            case 1:
                                // Export writes one CSV record per stored row: the name, the four
                                // values, the date in Data as yyyy-MM-dd, and the time in Time as
                                // HH:mm:ss.fff. Example: a row stamped 14:05:07.25 gets Time
                                // "14:05:07.250". Nothing is written if the dialog is cancelled.
                                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                saveFileDialog.Filter = "*.csv|*.csv";
                                if (saveFileDialog.ShowDialog() == true)
                                {
                                    string fileName = saveFileDialog.FileName;
                                    ProjectClass project = selectProjects.ElementAt(0);
                                    var recordData = ownerWindow.dbManager.QueryRecordData(project.Project);
                                    ModelHandler<CsvData> modelHandler = new ModelHandler<CsvData>();
                                    List<CsvData> csvDatas = new List<CsvData>();
                                    foreach (var group in recordData)
                                    {
                                        foreach (var row in group)
                                        {
                                            CsvData csvData = new CsvData();
                                            csvData.Name = row.Name;
                                            csvData.A = row.Value1;
                                            csvData.B = row.Value2;
                                            csvData.C = row.Value3;
                                            csvData.D = row.Value4;
                                            csvData.Data = row.TimeStamp.ToString("yyyy-MM-dd");
                                            csvData.Time = row.TimeStamp.ToString("HH:mm:ss.fff");
                                            csvDatas.Add(csvData);
                                        }
                                    }
                                    // ModelHandler turns the CsvData list into a DataTable, and
                                    // CsvHelper writes that table to the chosen file.
                                    DataTable table = modelHandler.FillDataTable(csvDatas);
                                    CsvHelper.dt2csv(table, fileName);
                                    MsgOpenFile msgSave = new MsgOpenFile("Save succeed!");
                                    msgSave.Owner = ownerWindow;
                                    msgSave.ShowDialog();
                                }
                                break;
                            default:
                                MsgOpenFile msgMulti = new MsgOpenFile(this.FindResource("MsgOpenFile") as string);
                                msgMulti.Owner = ownerWindow;
                                msgMulti.ShowDialog();
                                break;
                        }
                        break;
                    }
                case "btnLogSelect":
                    // Marks every listed project as selected. Nothing here clears the selection.
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                case "btnDelete":
                    {
                        // The query runs again on each Count and ElementAt call. Deletion goes to
                        // the database, and the bound list is refreshed only after the loop.
                        var selectProjects = projects.Where(o => o.IsSelected);
                        for (int i = 0; i < selectProjects.Count(); i++)
                        {
                            ProjectClass project = selectProjects.ElementAt(i);
                            ownerWindow.dbManager.DelectProject(project);
                        }
                        // Calling the view branch with a new Button named btnView reloads the
                        // project list from the database. It also empties the live buffer and
                        // resets the list rows, as every branch of that handler does.
                        btnScopeV1_Checked(new Button() { Name = "btnView" }, new RoutedEventArgs());
                        break;
                    }
                case "btnReturn":
                    // Flips IsOpenLog and shows the project list again. The view branch of
                    // btnScopeV1_Checked reads the flag the next time that screen is chosen.
                    IsOpenLog = !IsOpenLog;
                    gridView.Visibility = Visibility.Visible;
                    gridViewLog.Visibility = Visibility.Collapsed;
                    stViewButton.Visibility = Visibility.Visible;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Lays out the log panes for the recorded code, then draws recordData through
        /// DrawLogZedGraph. The four-channel codes show four equal panes, each labelled with the
        /// first stored row's Name. The single-channel codes show two panes labelled Vrms1/2 and
        /// Arms1/2. Any other code changes no layout but is still drawn.
        /// </summary>
        public void LoadRecordData(FunctionCode code, List<List<HoleRow>> recordData, int index)
        {
            ALLLogZedControlClear();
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

                    if (recordData.Count != 0)
                    {
                        // Reading recordData[0][0] needs the first stored group to contain at
                        // least one row.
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
                        lblL1.Content = "";
                        lblL2.Content = "";
                        lblL3.Content = "";
                        lblL4.Content = "";
                        lblL1.Visibility = Visibility.Visible;
                        lblL2.Visibility = Visibility.Visible;
                        lblL3.Visibility = Visibility.Visible;
                        lblL4.Visibility = Visibility.Visible;
                    }
                    break;

                case FunctionCode.InrushL1:
                case FunctionCode.InrushL160:
                case FunctionCode.InrushL2:
                case FunctionCode.InrushL260:
                case FunctionCode.InrushL3:
                case FunctionCode.InrushL360:
                case FunctionCode.InrushN:
                case FunctionCode.InrushN60:
                    LogZedControl1.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl2.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl3.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;
                    LogZedControl4.GraphPane.YAxis.Scale.FontSpec.Size = Common.FontSize3;

                    LogZedControl1.GraphPane.XAxis.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.IsVisible = true;
                    LogZedControl4.GraphPane.XAxis.IsVisible = true;

                    LogZedControl1.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                    LogZedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    LogZedControl4.GraphPane.XAxis.Scale.IsVisible = false;

                    LogZedControl2.GraphPane.XAxis.Scale.FontSpec.Size = Common.FontSize3;

                    // Rows 3 and 4 collapse, matching the two-pane live layout.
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
        /// Starts a recording. IsRunning makes btnScopeV1_Checked refuse screen changes, the
        /// project is named, and the buffer and live graphs are reset. The channel buttons are
        /// disabled so pageFunctionCode stays fixed for the whole project. The name is taken from
        /// StartTime as it stands now. Because IsFirstData is set here, the next batch then moves
        /// StartTime.
        /// </summary>
        private void btnStart_Checked(object sender, RoutedEventArgs e)
        {
            IsRunning = true;
            string timeStamp = Common.GetTimeStamp(Common.TimeStampType.T13, StartTime);
            projectName = "Dips-" + timeStamp;
            groupID = 0;
            btnStart.Content = this.FindResource("btnStop") as string;
            IsFirstData = true;
            storageData.Clear();
            ALLZedControlClear();
            btnDipsV1.IsEnabled = false;
            btnDipsV2.IsEnabled = false;
            btnDipsV3.IsEnabled = false;
            btnDipsV4.IsEnabled = false;
            btnDipsV5.IsEnabled = false;
            btnDipsV6.IsEnabled = false;
        }

        /// <summary>
        /// Handles a stop, whether the user unchecks btnStart or SamplingTimer does when time runs
        /// out. If confirmed, it saves the project with its code, row count, device configuration,
        /// start and end, then offers to switch to the view screen and re-enables the channel
        /// buttons. If refused, btnStart is checked again with btnStart_Checked detached, so
        /// recording goes on with the same project name, StartTime and buffer.
        /// </summary>
        private void btnStart_Unchecked(object sender, RoutedEventArgs e)
        {
            bool? result = false;
            MsgRecord msgRecord = new MsgRecord();
            msgRecord.Owner = ownerWindow;
            result = msgRecord.ShowDialog();
            if (result == true)
            {
                IsRunning = false;
                EndTime = DateTime.Now;
                DevConfig devConfig = new DevConfig() { config = Common.configWiring, vnom = Common.configVnom, freq = Common.configFreq };
                // The saved code is what btnLogOpen_Click later casts back to FunctionCode to draw
                // this project.
                ownerWindow.dbManager.AddProject(projectName, (ushort)pageFunctionCode, holeRows.Count, devConfig, StartTime, EndTime);

                MsgCRecord msgCRecord = new MsgCRecord();
                msgCRecord.Owner = ownerWindow;
                result = msgCRecord.ShowDialog();
                if (result == true)
                {
                    // IsRunning is already false at this point, so a screen change routed through
                    // btnScopeV1_Checked is not refused.
                    btnView.IsChecked = true;
                }
                btnStart.Content = this.FindResource("btnStart") as string;
                ALLZedControlClear();
                IsFirstData = true;
                btnDipsV1.IsEnabled = true;
                btnDipsV2.IsEnabled = true;
                btnDipsV3.IsEnabled = true;
                btnDipsV4.IsEnabled = true;
                btnDipsV5.IsEnabled = true;
                btnDipsV6.IsEnabled = true;
                IsRunning = false;
            }
            else
            {
                btnStart.Checked -= btnStart_Checked;
                btnStart.IsChecked = true;
                btnStart.Checked += btnStart_Checked;
            }
        }

        /// <summary>
        /// Shared MouseMove handler for all eight graphs. It repaints every graph, then calls
        /// DrawLine with the same sender and event, so DrawLine draws on freshly repainted graphs.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            zedControl1.CreateGraphics().Dispose();
            zedControl2.CreateGraphics().Dispose();
            zedControl3.CreateGraphics().Dispose();
            zedControl4.CreateGraphics().Dispose();
            LogZedControl1.CreateGraphics().Dispose();
            LogZedControl2.CreateGraphics().Dispose();
            LogZedControl3.CreateGraphics().Dispose();
            LogZedControl4.CreateGraphics().Dispose();

            zedControl1.Refresh();
            zedControl2.Refresh();
            zedControl3.Refresh();
            zedControl4.Refresh();
            LogZedControl1.Refresh();
            LogZedControl2.Refresh();
            LogZedControl3.Refresh();
            LogZedControl4.Refresh();

            DrawLine(sender, e);
        }

        /// <summary>
        /// Hides the meter panel while the toggle is checked and shows it again when it is
        /// unchecked.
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
        /// Re-reads the configuration and the colours: base update, then a label of nominal
        /// voltage, frequency and wiring from Common, then curve colours, then pane colours.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Needs myCurve1 to myCurve4 to be non-null. The constructor ensures this by creating the
        /// curves before its UpdateUI call. The colours go to whichever curves the fields hold at
        /// the time, live or log.
        /// </summary>
        public void UpdataColor()
        {
            System.Windows.Media.SolidColorBrush colorBrushL1 = this.FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL2 = this.FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL3 = this.FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush colorBrushL4 = this.FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;

            System.Drawing.Color colorL1 = System.Drawing.Color.FromArgb(colorBrushL1.Color.A, colorBrushL1.Color.R, colorBrushL1.Color.G, colorBrushL1.Color.B);
            System.Drawing.Color colorL2 = System.Drawing.Color.FromArgb(colorBrushL2.Color.A, colorBrushL2.Color.R, colorBrushL2.Color.G, colorBrushL2.Color.B);
            System.Drawing.Color colorL3 = System.Drawing.Color.FromArgb(colorBrushL3.Color.A, colorBrushL3.Color.R, colorBrushL3.Color.G, colorBrushL3.Color.B);
            System.Drawing.Color colorL4 = System.Drawing.Color.FromArgb(colorBrushL4.Color.A, colorBrushL4.Color.R, colorBrushL4.Color.G, colorBrushL4.Color.B);

            myCurve1!.Color = colorL1;
            myCurve2!.Color = colorL2;
            myCurve3!.Color = colorL3;
            myCurve4!.Color = colorL4;

            System.Windows.Media.SolidColorBrush penBrush = this.FindResource("DarkPenColor") as System.Windows.Media.SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(penBrush.Color.A, penBrush.Color.R, penBrush.Color.G, penBrush.Color.B);
        }

        /// <summary>
        /// Applies Common's pane colours to all eight graphs, live and log.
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
        /// Any mouse movement over the page closes the tooltip.
        /// </summary>
        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }
    }
}
