/*
 * Drives a recording page where the user picks a measurement category and its parameters, records
 * live readings into the database for a chosen duration, and later browses, charts, exports or
 * deletes saved recordings. Category buttons fill listParmObs, and InitData turns the selected
 * parameters into holeRows. UpdateData fills those rows from each incoming data list, writes them
 * through SamplingTimer, and keeps recent snapshots in storageData for DrawZedGraph, which plots
 * four values of the row picked in listView1 over time. btnStart_Checked must run before data is
 * accepted, since it resets the totals, builds the rows and sets StartTime and projectName;
 * btnStart_Unchecked then stores the project header. Opening a saved project replaces storageData
 * with the whole stored recording and reuses the same table and chart path.
 */
using _7760Library;
using Microsoft.Win32;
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
using ZedGraph;
using Rectangle = System.Drawing.Rectangle;
using Color = System.Drawing.Color;

namespace Pack
{
    /// <summary>
    /// Page_Record.xaml 的互動邏輯
    /// </summary>
    public partial class Page_Record : BasePage
    {
        /// <summary>
        /// Rows shown in listView1, one per selected parameter. Each carries the display Name, the
        /// NickName matched against incoming LineName values, four string values with their double
        /// twins, and a timestamp. UpdateData overwrites these same objects on every update, so any
        /// history has to be built from snapshots of them.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Saved recordings read from the database for the view page. btnLogOpen_Click acts on the
        /// entries whose IsSelected is set, and btnScopeV1_Checked rebuilds this list each time the
        /// view page is shown.
        /// </summary>
        public ObservableCollection<ProjectClass> projects = new ObservableCollection<ProjectClass>();
        /// <summary>
        /// Parameters offered for the current category, bound to listParm. Every category button
        /// rebuilds this list from scratch, and InitData and HasSelectParm read it through
        /// IsSelected.
        /// </summary>
        public ObservableCollection<ProjectClass> listParmObs = new ObservableCollection<ProjectClass>();

        public List<List<HoleRow>> queryHoleRows = new List<List<HoleRow>>();

        /// <summary>
        /// Owning window, used for dbManager access and for the status update when a recording
        /// starts.
        /// </summary>
        MainWindow ownerWindow = null;

        //zed graph helper
        LineItem myCurve1;
        LineItem myCurve2;
        LineItem myCurve3;
        LineItem myCurve4;


        /// <summary>
        /// Point lists behind the four charts, one per value column of the selected row.
        /// DrawZedGraph empties and refills them on every redraw, and ALLZedControlClear empties
        /// them before it builds new curves over them.
        /// </summary>
        PointPairList pData1 = new PointPairList();
        PointPairList pData2 = new PointPairList();
        PointPairList pData3 = new PointPairList();
        PointPairList pData4 = new PointPairList();

        enum Record_Page_Type
        {
            Parameter = 0x00,
            Logger,
            View,
            Sampling,
            None
        }

        /// <summary>
        /// Measurement category of the page. AddProject stores it as an int and btnLogOpen_Click
        /// casts the stored number back, so the member order is part of the saved data: VoltAmp is
        /// 0 and Energy is 7. Inserting or reordering members would change how LoadHoleRow lays out
        /// recordings that were saved earlier.
        /// </summary>
        public enum Record_Data_Type
        {
            VoltAmp = 0x00,
            Flicker,
            Frequency,
            VoltHarm,
            AmpHarm,
            Unbalance,
            Power,
            Energy,
            None
        }

        Record_Page_Type current_Page_Type = Record_Page_Type.None;
        /// <summary>
        /// Category used by InitData and saved with each project. Only the category cases of
        /// btnScopeV1_Checked change it.
        /// </summary>
        Record_Data_Type current_Data_Type = Record_Data_Type.VoltAmp;

        bool IsSampling = false;
        /// <summary>
        /// Set when recording starts. SamplingTimer compares the current time against StartTime
        /// plus the chosen duration, and AddProject stores StartTime together with EndTime.
        /// </summary>
        DateTime StartTime = new DateTime();
        DateTime EndTime = new DateTime();

        /// <summary>
        /// Database key for the current recording, built in btnStart_Checked as Record- plus a
        /// timestamp. Every AddRecordData call and the closing AddProject call use it.
        /// </summary>
        string projectName;
        /// <summary>
        /// Counts the snapshots written during the current recording; it is reset to 0 when a
        /// recording starts.
        /// </summary>
        int groupID = 0;


        //energy
        double totalKWL1 = 0;
        /// <summary>
        /// These are the running sums for Energy, one per phase and quantity. They are reset when
        /// a recording starts.
        /// </summary>
        double totalKVAL1 = 0;
        double totalKVARL1 = 0;
        double totalKWL2 = 0;
        double totalKVAL2 = 0;
        double totalKVARL2 = 0;
        double totalKWL3 = 0;
        double totalKVAL3 = 0;
        double totalKVARL3 = 0;


        /// <summary>
        /// Set from the DarkPenColor resource by UpdataColor each time UpdateUI runs.
        /// </summary>
        public Color PenColor;
        /// <summary>
        /// Closed on every page mouse move by BasePage_MouseMove.
        /// </summary>
        ToolTip tootip = new ToolTip();

        /// <summary>
        /// Builds the page: fills the duration choices, binds the three lists, sets up the four
        /// charts and calls UpdateUI last. The curves must exist before UpdateUI runs, because
        /// UpdataColor sets the colours of myCurve1 to myCurve4 and would fail on null fields.
        /// </summary>
        public Page_Record(MainWindow mainWindow)
        {
            InitializeComponent();

            // Five duration choices. SamplingTimer reads the selected one back in milliseconds to
            // decide when a recording ends.
            List<timeClass> duration = new List<timeClass>()
            {
                new timeClass(){Time="3min"},
                new timeClass(){Time="10min"},
                new timeClass(){Time = "30min"},
                new timeClass(){Time="1hour"},
                new timeClass(){Time="3hour"}
            };
            cboDuration.UpdateItems(duration);
            listParm.ItemsSource = listParmObs;
            listView1.ItemsSource = holeRows;
            listProject.ItemsSource = projects;
            // Starting function code for the page; btnStart_Checked replaces it with the Record
            // code of the chosen category.
            pageFunctionCode = FunctionCode.Inrush4V;

            ownerWindow = mainWindow;

            // Each chart gets the same base setup, then fixed 50-pixel side margins and a shared
            // scale font, so the four stacked plots line up.
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);
            zedControl4.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size =(float) Common.FontSize4;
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
            // Curves start red and get their phase colours from UpdateUI at the end of the
            // constructor.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, Color.Red, SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, Color.Red, SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, Color.Red, SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, Color.Red, SymbolType.None);
            // All four charts share one mouse handler, so moving over any chart repaints all four.
            zedControl1.MouseMove += ZedControl1_MouseMove;
            zedControl2.MouseMove += ZedControl1_MouseMove;
            zedControl3.MouseMove += ZedControl1_MouseMove;
            zedControl4.MouseMove += ZedControl1_MouseMove;
            zedControl1.IsShowContextMenu = false;
            zedControl2.IsShowContextMenu = false;
            zedControl3.IsShowContextMenu = false;
            zedControl4.IsShowContextMenu = false;

            zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl1.GraphPane.XAxis.IsVisible = true;
            zedControl2.GraphPane.XAxis.IsVisible = true;
            zedControl3.GraphPane.XAxis.IsVisible = true;
            zedControl4.GraphPane.XAxis.IsVisible = true;
            // In the four-chart layout only the bottom chart shows X scale labels; the upper three
            // keep the axis line but hide its labels.
            zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
            zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
            zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
            zedControl4.GraphPane.XAxis.Scale.IsVisible = true;
            zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            UpdateUI();
        }

        int ignoreDataCount = 0;
        /// <summary>
        /// Size of the live history window. AddStorageData keeps at most this many snapshots, and
        /// DrawZedGraph also uses the number as the count of seconds shown before the window fills.
        /// </summary>
        int storageCount = 60;
        /// <summary>
        /// History of row snapshots, oldest first. Each inner list holds one HoleRow per entry of
        /// holeRows, in the same order, so an index chosen in listView1 points at the same
        /// parameter in every snapshot. While recording this is a rolling window; after a saved
        /// project is opened it holds the whole recording.
        /// </summary>
        List<List<HoleRow>> storageData = new List<List<HoleRow>>();


        /// <summary>
        /// Writes one snapshot to the database while recording, and ends the recording once the
        /// chosen duration has passed. To stop, it unchecks btnStart, which raises its Unchecked
        /// event so btnStart_Unchecked stores the project, and then checks btnRecordV3 to switch to
        /// the saved-project view. For example, with 3min chosen and StartTime 10:00:00, updates up
        /// to 10:02:59.999 are written, and the first update at or after 10:03:00 stops the
        /// recording without being written.
        /// </summary>
        void SamplingTimer(DateTime sampleTime, List<HoleRow> datas)
        {
            // Repeats the recording guard of UpdateData, so a call that arrives after the stop
            // writes nothing.
            if (btnStart.IsChecked == true)
            {
                if (StartTime.AddMilliseconds(cboDuration.GetSelectMilliSecond()) > DateTime.Now)
                {
                    DateTime timeStamp = DateTime.Now;
                    // The function code of the recording is stored with every row, so rows from
                    // Power and Energy recordings carry the same RecordPower code.
                    int code = (ushort)pageFunctionCode;
                    foreach (HoleRow row in datas)
                    {
                        // Each row is stored with its own TimeStamp. UpdateData stamps all rows of
                        // one update with the same time.
                        ownerWindow.dbManager.AddRecordData(projectName,code, row,row.TimeStamp);
                    }
                    // Counts written snapshots; it is reset to 0 when the next recording starts.
                    groupID++;
                }
                else
                {
                    btnStart.IsChecked = false;
                    btnRecordV3.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Rebuilds holeRows from the selected entries of listParmObs according to
        /// current_Data_Type, and shows every value as --- until data arrives. Name is what the
        /// table shows, while NickName is the key compared with the LineName of incoming data, so
        /// most branches exist to map a display name to that key. Rows follow the order of
        /// listParmObs, which is the order the category button added them.
        /// </summary>
        public void InitData()
        {
            // Clearing first means a repeated call never duplicates rows; with nothing selected
            // the list ends up empty.
            holeRows.Clear();
            switch (current_Data_Type)
            {
                case Record_Data_Type.VoltAmp:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                            holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = model.Project.ToString(), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                    break;

                case Record_Data_Type.Flicker:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Pst. is listed with a trailing dot but is matched as Pst.
                            if (model.Project.ToString() == "Pst.")
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Pst", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                            else
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = model.Project.ToString(), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                        }
                    }
                    break;

                case Record_Data_Type.Frequency:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                            holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = model.Project.ToString(), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    }
                    break;

                case Record_Data_Type.VoltHarm:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Harmonic entries drop the Volt prefix, so Volt H5 becomes H5 for
                            // both name and key. Volt DC keeps its full name, and entries without
                            // the prefix, such as THD%f, pass through unchanged.
                            if (model.Project.ToString().Contains("Volt ") && model.Project.ToString() != "Volt DC")
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString().Replace("Volt ", ""), NickName = model.Project.ToString().Replace("Volt ", ""), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                            else
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = model.Project.ToString(), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                        }
                    }
                    break;

                case Record_Data_Type.AmpHarm:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Same rule as for voltage harmonics: Amp H12 becomes H12, while Amp
                            // DC and the other entries keep their names.
                            if (model.Project.ToString().Contains("Amp ") && model.Project.ToString() != "Amp DC")
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString().Replace("Amp ", ""), NickName = model.Project.ToString().Replace("Amp ", ""), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                            else
                                holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = model.Project.ToString(), Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                        }
                    }
                    break;

                case Record_Data_Type.Unbalance:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Only Unbal(%) is recognised; any other selected entry gives no row.
                            switch (model.Project.ToString())
                            {
                                case "Unbal(%)":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Unbal(%)", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                            }
                        }
                        
                    }
                    break;
                case Record_Data_Type.Power:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Power entries are mapped to the keys of the incoming data, for
                            // example W to Kw and VA Unb to Kva unb. A selected entry not listed
                            // here gives no row.
                            switch (model.Project.ToString())
                            {
                                case "W":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kw", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "VA Unb":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kva unb", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "VA":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kva", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "W fund":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kw fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "var":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kvar", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "VA fund":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kva fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "VA Harm":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kva harm", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                            }
                        }
                    }
                    break;

                case Record_Data_Type.Energy:
                    foreach (var model in listParmObs)
                    {
                        if (model.IsSelected)
                        {
                            // Energy rows use the same keys as Power rows (Wh to Kw, VAh to Kva,
                            // varh to Kvar), because an Energy recording is fed RecordPower data
                            // and UpdateData sums it. Rows appear in listParmObs order, which is
                            // VAh, varh, Wh.
                            switch (model.Project.ToString())
                            {
                                case "Wh":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kw", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "VAh":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kva", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                                case "varh":
                                    holeRows.Add(new HoleRow() { Name = model.Project.ToString(), NickName = "Kvar", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                                    break;
                            }
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Receives measurement data and acts on it only while btnStart is checked, turning each
        /// update into one snapshot: the rows are filled from the data list and stamped,
        /// SamplingTimer writes them, they are appended to storageData, and the charts are redrawn.
        /// Codes other than the seven Record codes are ignored. When btnEnergy is checked, the
        /// incoming power readings are added to running totals and the rows show those totals
        /// instead.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            if (btnStart.IsChecked == true)
            {
                // One timestamp for every row of this update, so all rows of a snapshot share a
                // time and land on the same X position in the charts.
                DateTime timeStamp = DateTime.Now;
                double dtime = (double)(new XDate(timeStamp));
                switch (code)
                {
                    case FunctionCode.RecordVoltAmp:
                    case FunctionCode.RecordFlicker:
                    case FunctionCode.RecordFrequency:
                    case FunctionCode.RecordVoltHarm:
                    case FunctionCode.RecordAmpHarm:
                    case FunctionCode.RecordUnbalance:
                    case FunctionCode.RecordPower:

                        // The Energy category records under RecordPower, so this check is what
                        // separates summing from plain display of the same data.
                        if (btnEnergy.IsChecked == false)
                        {
                            // data is expected to be the list of DataModel readings that came with
                            // the Record code.
                            var datam = data as List<_7760Library.DataModel>;
                            for (int i = 0; i < holeRows.Count; i++)
                            {
                                // A row with no matching reading is only logged to the console; it
                                // is still stamped and recorded.
                                bool IsSuccess = Common.FindData(datam, holeRows[i]);
                                if (IsSuccess == false)
                                    Console.WriteLine("Not found" + holeRows[i].NickName);
                                holeRows[i].TimeStamp = timeStamp;
                            }

                            // SamplingTimer writes the live row objects, storageData receives the
                            // list returned by Common.CopyList, and DrawZedGraph then replots the
                            // selected row including this snapshot.
                            SamplingTimer(DateTime.Now, holeRows.ToList());
                            AddStorageData(Common.CopyList(holeRows.ToList()));
                            DrawZedGraph();
                            break;
                        }
                        else
                        {
                            // Energy path: the rows are first filled as in any other update, then
                            // the first three rows are overwritten with running totals.
                            var datam = data as List<_7760Library.DataModel>;
                            for (int i = 0; i < holeRows.Count; i++)
                            {
                                bool IsSuccess = Common.FindData(datam, holeRows[i]);
                                if (IsSuccess == false)
                                    Console.WriteLine("Not found" + holeRows[i].NickName);
                                holeRows[i].TimeStamp = timeStamp;
                            }

                            for (int i = 0; i < holeRows.Count; i++)
                            {
                                // The reading is found by matching LineName to the row's NickName.
                                // A row with no match keeps the values FindData left in it and
                                // adds nothing to any total.
                                _7760Library.DataModel model = datam.Find(o => o.LineName == holeRows[i].NickName);
                                if (model != null)
                                {
                                    // The row's position, not its name, picks the set of totals:
                                    // position 0 feeds the totalKW sums, 1 the totalKVA sums and 2
                                    // the totalKVAR sums. Rows beyond the third are left as
                                    // FindData filled them.
                                    switch (i)
                                    {
                                        case 0:
                                            double dTemp = 0;
                                            double dTemp2 = 0;
                                            double dTemp3 = 0;
                                            // A reading that does not parse counts as 0, since
                                            // TryParse sets the out value to 0 on failure.
                                            double.TryParse(model.LAValue, out dTemp);
                                            double.TryParse(model.LBValue, out dTemp2);
                                            double.TryParse(model.LCValue, out dTemp3);

                                            // Absolute values are summed, so a negative reading
                                            // adds its magnitude instead of reducing the total.
                                            totalKWL1 += Math.Abs(dTemp);
                                            totalKWL2 += Math.Abs(dTemp2);
                                            totalKWL3 += Math.Abs(dTemp3);

                                            // Each shown value is its running sum divided by 3600,
                                            // and the fourth column is the sum of the three phases
                                            // divided by 3600. For example, an L1 reading of 1200
                                            // in each of three updates gives totalKWL1 = 3600 and
                                            // a shown value of 1.0000000000.
                                            holeRows[i].Value1d = totalKWL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F10");
                                            holeRows[i].Value2d = totalKWL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F10");
                                            holeRows[i].Value3d = totalKWL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F10");
                                            holeRows[i].Value4d = (totalKWL1 + totalKWL2 + totalKWL3) / 3600;
                                            // This row's combined value is formatted with three
                                            // decimals; the other columns use ten.
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F3");
                                            break;
                                        case 1:
                                            double dTemp4 = 0;
                                            double dTemp5 = 0;
                                            double dTemp6 = 0;
                                            double.TryParse(model.LAValue, out dTemp4);
                                            double.TryParse(model.LBValue, out dTemp5);
                                            double.TryParse(model.LCValue, out dTemp6);

                                            totalKVAL1 += Math.Abs(dTemp4);
                                            totalKVAL2 += Math.Abs(dTemp5);
                                            totalKVAL3 += Math.Abs(dTemp6);
                                            holeRows[i].Value1d = totalKVAL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F10");
                                            holeRows[i].Value2d = totalKVAL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F10");
                                            holeRows[i].Value3d = totalKVAL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F10");
                                            holeRows[i].Value4d = (totalKVAL1 + totalKVAL2 + totalKVAL3) / 3600;
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F10");
                                            break;
                                        case 2:
                                            double dTemp7 = 0;
                                            double dTemp8 = 0;
                                            double dTemp9 = 0;
                                            double.TryParse(model.LAValue, out dTemp7);
                                            double.TryParse(model.LBValue, out dTemp8);
                                            double.TryParse(model.LCValue, out dTemp9);

                                            totalKVARL1 += Math.Abs(dTemp7);
                                            totalKVARL2 += Math.Abs(dTemp8);
                                            totalKVARL3 += Math.Abs(dTemp9);
                                            holeRows[i].Value1d = totalKVARL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F10") ;
                                            holeRows[i].Value2d = totalKVARL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F10");
                                            holeRows[i].Value3d = totalKVARL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F10");
                                            holeRows[i].Value4d = (totalKVARL1 + totalKVARL2 + totalKVARL3) / 3600;
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F10");
                                            break;

                                    }
                                }
                                else
                                {
                                }
                            }

                            // tosave is built from Clone results instead of the live rows, and it
                            // is what both SamplingTimer writes and storageData keeps.
                            List<HoleRow> tosave = new List<HoleRow>();

                            for(int i=0;i<holeRows.Count;i++)
                            {
                                HoleRow row = holeRows[i].Clone();
                                switch (i)
                                {
                                    case 0:
                                    case 1:
                                    case 2:
                                        // Value1 to Value3 of the first three rows are formatted
                                        // again from their double fields with ten decimals; the
                                        // fourth value keeps the text set above.
                                        row.Value1= row.Value1d.ToString("F10");
                                        row.Value2= row.Value2d.ToString("F10");
                                        row.Value3 = row.Value3d.ToString("F10");
                                        break;

                                }
                                tosave.Add(row);
                            }

                            // Unlike the other path, the same tosave list goes both to the
                            // database and into storageData.
                            SamplingTimer(DateTime.Now, tosave);
                            AddStorageData(tosave);
                            DrawZedGraph();
                            break;

                        }
                }
            }
        }
        /// <summary>
        /// Appends a snapshot to the rolling history and drops the oldest once storageCount entries
        /// are held. With storageCount 60, the 61st call removes entry 0 and then appends, so the
        /// count stays at 60 and the window slides by one.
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
        /// Redraws the four charts for the row selected in listView1. Every snapshot in storageData
        /// adds one point per chart, with the snapshot time as X and Value1 to Value4 of that row
        /// as Y, so each snapshot must hold at least SelectedIndex + 1 rows. When nothing is
        /// selected it only selects the first row, and the selection change that follows redraws
        /// through listView1_SelectionChanged.
        /// </summary>
        public void DrawZedGraph()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();

            if (listView1.SelectedIndex != -1)
            {
                int index = listView1.SelectedIndex;
                // Snapshots are read in storage order, oldest first, so points are added in time
                // order.
                foreach (var row in storageData)
                {
                    HoleRow holeRow = row[index];
                    // XDate turns the timestamp into the numeric day value that ZedGraph uses for
                    // date axes.
                    XDate d = new XDate(holeRow.TimeStamp);
                    double val = 0;

                    
                    // Values are read back from the text fields. Text that does not parse, such as
                    // the --- placeholder, is plotted as 0 because TryParse writes 0 on failure.
                    double.TryParse(holeRow.Value1, out val);
                    pData1.Add(new PointPair((double)d, val));
                    double.TryParse(holeRow.Value2, out val);
                    pData2.Add(new PointPair((double)d, val));
                    double.TryParse(holeRow.Value3, out val);
                    pData3.Add(new PointPair((double)d, val));
                    double.TryParse(holeRow.Value4, out val);
                    pData4.Add(new PointPair((double)d, val));
                    
                }

                // Y ranges come from Common.GetYScalMax and GetYScalMin for each chart. All four
                // lists have the same count, so checking pData1 covers them all.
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
                }

                // Default X range when storageData is empty: from now to storageCount + 1 seconds
                // later.
                XDate startTime = new XDate(DateTime.Now);
                XDate endTime = new XDate(DateTime.Now);
                endTime.AddSeconds(storageCount + 1);

                if (storageData.Count != 0)
                {
                    // Before the window is full, the axis is fixed to storageCount seconds from
                    // the first point and starts one second early, so points fill the axis from
                    // the left instead of rescaling it. For example, a first snapshot at 10:00:00
                    // gives an axis from 09:59:59 to 10:01:00.
                    if (storageData.Count < storageCount)
                    {
                        startTime = new XDate(pData1[0].X);
                        endTime = new XDate(pData1[0].X);
                        endTime.AddSeconds(storageCount);
                        startTime.AddSeconds(-1);
                    }
                    else
                    {
                        // Once storageData holds storageCount or more snapshots, the axis spans
                        // exactly the first to the last point; for an opened recording that is the
                        // whole recording.
                        startTime = new XDate(pData1[0].X);
                        endTime = new XDate(pData1[pData1.Count - 1].X);
                    }
                }
                zedControl1.GraphPane.XAxis.Scale.Min = (double)startTime;
                zedControl1.GraphPane.XAxis.Scale.Max = (double)endTime;
                zedControl2.GraphPane.XAxis.Scale.Min = (double)startTime;
                zedControl2.GraphPane.XAxis.Scale.Max = (double)endTime;
                zedControl3.GraphPane.XAxis.Scale.Min = (double)startTime;
                zedControl3.GraphPane.XAxis.Scale.Max = (double)endTime;
                zedControl4.GraphPane.XAxis.Scale.Min = (double)startTime;
                zedControl4.GraphPane.XAxis.Scale.Max = (double)endTime;

                // AxisChange recalculates the layout for the new scale values, and Refresh
                // repaints.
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
                // Setting the index causes a selection change, which calls back into this method
                // with a valid index.
                if (listView1.Items.Count != 0)
                    listView1.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Shared handler for the page buttons btnRecordV1 to btnRecordV3 and for the category
        /// buttons, told apart by the sender's Name. It first resets the table to four columns and
        /// rebuilds holeRows with InitData, so InitData uses the category and parameter selection
        /// as they stood before this click. Other methods call it with a throwaway control carrying
        /// the wanted Name to switch pages without a real click.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {

            UpdataListView(4);
            InitData();

            FrameworkElement feSender = sender as FrameworkElement;
            switch (feSender.Name)
            {
                // Parameter page: the parameter grid, the category buttons and the start button
                // are shown.
                case "btnRecordV1":
                    gridLogger.Visibility = Visibility.Collapsed;
                    gridParameter.Visibility = Visibility.Visible;
                    gridView.Visibility = Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Collapsed;
                    btnStart.Visibility = Visibility.Visible;
                    gridButton.Visibility = Visibility.Visible;
                    stViewButton.Visibility = Visibility.Collapsed;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    break;

                // Logger page: the logger grid and the start button are shown, without the
                // category buttons.
                case "btnRecordV2":
                    gridLogger.Visibility = Visibility.Visible;
                    gridParameter.Visibility = Visibility.Collapsed;
                    gridView.Visibility = Visibility.Collapsed;
                    gridSampling.Visibility = Visibility.Collapsed;
                    btnStart.Visibility = Visibility.Visible;
                    gridButton.Visibility = Visibility.Collapsed;
                    stViewButton.Visibility = Visibility.Collapsed;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    break;

                // View page: the saved recordings are reloaded from the database every time, so
                // projects added or deleted since the last visit show up.
                case "btnRecordV3":
                    gridLogger.Visibility = Visibility.Collapsed;
                    gridParameter.Visibility = Visibility.Collapsed;
                    gridView.Visibility = Visibility.Visible;
                    gridSampling.Visibility = Visibility.Collapsed;
                    btnStart.Visibility = Visibility.Collapsed;
                    gridButton.Visibility = Visibility.Collapsed;
                    stViewButton.Visibility = Visibility.Visible;
                    stViewLogButton.Visibility = Visibility.Collapsed;
                    projects.Clear();
                    // The collection is cleared first so reloading never doubles the entries.
                    List<ProjectClass> findItems = ownerWindow.dbManager.QueryRecordProject();
                    foreach (var item in findItems)
                    {
                        projects.Add(item);
                    }
                    break;

                case "btnRecordV5":
                    break;
                // Each category case sets current_Data_Type and the header, replaces listParmObs
                // with its parameters, and unchecks btnSelect. When btnSelect was checked, its
                // Unchecked handler also clears the selections and restores the select-all label.
                case "btnVoltAmp":
                    current_Data_Type = Record_Data_Type.VoltAmp;
                    headerName.Header = FindResource("btnRVolts") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Urms" });
                    listParmObs.Add(new ProjectClass() { Project = "Udc" });
                    listParmObs.Add(new ProjectClass() { Project = "Upeak+" });
                    listParmObs.Add(new ProjectClass() { Project = "Upeak-" });
                    listParmObs.Add(new ProjectClass() { Project = "Vrms" });
                    listParmObs.Add(new ProjectClass() { Project = "Vdc" });
                    listParmObs.Add(new ProjectClass() { Project = "Vpeak+" });
                    listParmObs.Add(new ProjectClass() { Project = "Vpeak-" });
                    listParmObs.Add(new ProjectClass() { Project = "Arms" });
                    listParmObs.Add(new ProjectClass() { Project = "Adc" });
                    listParmObs.Add(new ProjectClass() { Project = "Apeak+" });
                    listParmObs.Add(new ProjectClass() { Project = "Apeak-" });
                    listParmObs.Add(new ProjectClass() { Project = "Ucf" });
                    listParmObs.Add(new ProjectClass() { Project = "Vcf" });
                    listParmObs.Add(new ProjectClass() { Project = "Acf" });
                    btnSelect.IsChecked = false;
                    break;

                case "btnFlicker":
                    current_Data_Type = Record_Data_Type.Flicker;
                    headerName.Header = FindResource("btnRFlicker") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Pst(1min)" });
                    listParmObs.Add(new ProjectClass() { Project = "Plt" });
                    listParmObs.Add(new ProjectClass() { Project = "Pst." });
                    listParmObs.Add(new ProjectClass() { Project = "Pinst" });

                    btnSelect.IsChecked = false;
                    break;

                case "btnFrequency":
                    current_Data_Type = Record_Data_Type.Frequency;
                    headerName.Header = FindResource("btnRFreq") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Hz" });

                    btnSelect.IsChecked = false;
                    break;

                case "btnVoltHarm":
                    current_Data_Type = Record_Data_Type.VoltHarm;
                    headerName.Header = FindResource("btnRVHarmonics") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Vfund" });
                    listParmObs.Add(new ProjectClass() { Project = "THD%f" });
                    listParmObs.Add(new ProjectClass() { Project = "THD%r" });
                    listParmObs.Add(new ProjectClass() { Project = "Volt DC" });

                    // Adds Volt H1 to Volt H50, fifty harmonic entries after the four fixed ones.
                    for (int i = 1; i <= 50; i++)
                    {
                        listParmObs.Add(new ProjectClass() { Project = "Volt H" + i });
                    }
                    btnSelect.IsChecked = false;
                    break;

                case "btnAmpHarm":
                    current_Data_Type = Record_Data_Type.AmpHarm;
                    headerName.Header = FindResource("btnRAHarmonics") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Afund" });
                    listParmObs.Add(new ProjectClass() { Project = "THD%f" });
                    listParmObs.Add(new ProjectClass() { Project = "THD%r" });
                    listParmObs.Add(new ProjectClass() { Project = "Amp DC" });

                    // Adds Amp H1 to Amp H50 after the four fixed entries.
                    for (int i = 1; i <= 50; i++)
                    {
                        listParmObs.Add(new ProjectClass() { Project = "Amp H" + i });
                    }
                    btnSelect.IsChecked = false;
                    break;

                case "btnUnbalance":
                    current_Data_Type = Record_Data_Type.Unbalance;
                    headerName.Header = FindResource("btnRUnbalance") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "Unbal(%)" });

                    btnSelect.IsChecked = false;

                    // The four-column layout built at the top of this method is relabelled for the
                    // unbalance components; column 0 is the name column.
                    GridView listGridView = listView1.View as GridView;
                    listGridView.Columns[1].Header = "Vneg";
                    listGridView.Columns[2].Header = "Vzero";
                    listGridView.Columns[3].Header = "Aneg";
                    listGridView.Columns[4].Header = "Azero";
                    break;

                case "btnPower":
                    current_Data_Type = Record_Data_Type.Power;
                    headerName.Header = FindResource("btnRPower") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "W" });
                    listParmObs.Add(new ProjectClass() { Project = "VA Unb" });
                    listParmObs.Add(new ProjectClass() { Project = "VA" });
                    listParmObs.Add(new ProjectClass() { Project = "W fund" });
                    listParmObs.Add(new ProjectClass() { Project = "var" });
                    listParmObs.Add(new ProjectClass() { Project = "VA fund" });
                    listParmObs.Add(new ProjectClass() { Project = "VA Harm" });

                    btnSelect.IsChecked = false;
                    // Power has three phase values, so the table is rebuilt with three value
                    // columns and the fourth chart row is hidden.
                    UpdataListView(3);
                    break;

                case "btnEnergy":
                    current_Data_Type = Record_Data_Type.Energy;
                    headerName.Header = FindResource("btnREnergy") as string;

                    //parameter
                    listParmObs.Clear();
                    listParmObs.Add(new ProjectClass() { Project = "VAh" });
                    listParmObs.Add(new ProjectClass() { Project = "varh" });
                    listParmObs.Add(new ProjectClass() { Project = "Wh" });

                    btnSelect.IsChecked = false;
                    // Energy uses the same three-column layout as Power.
                    UpdataListView(3);
                    break;
            }
        }

        /// <summary>
        /// Starts a recording when at least one parameter is selected. The order matters: history
        /// is cleared and the energy totals zeroed before InitData builds the rows, and StartTime
        /// and projectName are set before any update can be written. Without a selection the button
        /// is unchecked again and a message is shown; the Unchecked handler this raises does
        /// nothing, because HasSelectParm is still false.
        /// </summary>
        private void btnStart_Checked(object sender, RoutedEventArgs e)
        {
            // The charts are reset even when the start is refused.
            ALLZedControlClear();
            if (HasSelectParm())
            {
                // Emptying storageData means the live window holds only this recording's
                // snapshots.
                storageData.Clear();
                // Each recording sums its energy from zero.
                totalKWL1 = 0;
                totalKVAL1 = 0;
                totalKVARL1 = 0;
                totalKWL2 =0;
                totalKVAL2 =0;
                totalKVARL2 =0;
                totalKWL3 =0;
                totalKVAL3 =0;
                totalKVARL3 =0;
                // Return is hidden while recording; it is shown again only when a saved project is
                // opened.
                btnReturn.Visibility = Visibility.Collapsed;

                // IsRunning stays true for the length of the recording and is cleared in
                // btnStart_Unchecked.
                IsRunning = true;
                InitData();
                gridLogger.Visibility = Visibility.Collapsed;
                gridParameter.Visibility = Visibility.Collapsed;
                gridSampling.Visibility = Visibility.Visible;

                btnRecordV1.Visibility = Visibility.Collapsed;
                btnRecordV2.Visibility = Visibility.Collapsed;
                btnRecordV3.Visibility = Visibility.Collapsed;
                lblRecordTitle.Content = FindResource("TitleRecord") as string;
                gridButton.Visibility = System.Windows.Visibility.Collapsed;
                stViewButton.Visibility = System.Windows.Visibility.Collapsed;
                stViewLogButton.Visibility = System.Windows.Visibility.Collapsed;
                // Each checked category picks the function code whose data UpdateData accepts and
                // the status shown by the window. If more than one were checked, the last matching
                // block would win.
                if (btnVoltAmp.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordVoltAmp;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV1);
                }
                if (btnFlicker.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordFlicker;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV2);
                } 
                if (btnFrequency.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordFrequency;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV3);
                }
                    
                if (btnVoltHarm.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordVoltHarm;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV4);
                }
                if (btnAmpHarm.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordAmpHarm;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV5);
                }

                if (btnUnbalance.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordUnbalance;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV6);
                }
                if (btnPower.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordPower;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV7);
                }
                // Energy records RecordPower data; UpdateData sees btnEnergy checked and sums the
                // power readings instead of showing them.
                if (btnEnergy.IsChecked == true)
                {
                    pageFunctionCode = FunctionCode.RecordPower;
                    ownerWindow.UpdateStatus(MainWindow.NotifyType.btnRecordV8);
                }
                // The start button reads as the stop button until btnStart_Unchecked sets its text
                // back.
                btnStart.Content = FindResource("btnStop") as string;
                StartTime = DateTime.Now;
                string time = Common.GetTimeStamp(Common.TimeStampType.T13, StartTime);
                projectName = "Record-" + time;
                groupID = 0;
            }
            else
            {
                btnStart.IsChecked = false;
                MessageBox.Show(FindResource("MsgSelectParm") as string);
            }
        }

        /// <summary>
        /// Ends a recording. It stores the project header with the category number, the row count,
        /// the wiring, nominal voltage and frequency in force, and the start and end times. It then
        /// re-runs btnScopeV1_Checked for whichever page button is checked, so that page is
        /// rebuilt. When SamplingTimer ends the recording, this runs before btnRecordV3 is checked,
        /// so the rebuild here is for the page that was checked during recording.
        /// </summary>
        private void btnStart_Unchecked(object sender, RoutedEventArgs e)
        {
            // Mirrors the guard of btnStart_Checked, so unchecking after a refused start does
            // nothing.
            if (HasSelectParm())
            {
                IsRunning = false;

                btnRecordV1.Visibility = Visibility.Visible;
                btnRecordV2.Visibility = Visibility.Visible;
                btnRecordV3.Visibility = Visibility.Visible;

                btnStart.Content = "Start";
                EndTime = DateTime.Now;
                // The device settings in force at stop time are saved with the project.
                DevConfig config = new DevConfig()
                {
                    config = Common.configWiring,
                    vnom = Common.configVnom,
                    freq = Common.configFreq
                };
                // The stored row count is holeRows.Count at stop time, which InitData set when the
                // recording started.
                ownerWindow.dbManager.AddProject(projectName, (int)current_Data_Type, holeRows.Count, config, StartTime, EndTime);
                if (btnRecordV1.IsChecked == true)
                    btnScopeV1_Checked(new RadioButton() { Name = "btnRecordV1" }, new RoutedEventArgs());
                if (btnRecordV2.IsChecked == true)
                    btnScopeV1_Checked(new RadioButton() { Name = "btnRecordV2" }, new RoutedEventArgs());
                if (btnRecordV3.IsChecked == true)
                    btnScopeV1_Checked(new RadioButton() { Name = "btnRecordV3" }, new RoutedEventArgs());

            }
        }

        /// <summary>
        /// Rebuilds listView1's columns and the chart rows for either four value columns (number 4)
        /// or three (number 3); any other number leaves the table with no columns. Setting
        /// SelectedIndex to -1 first means the next DrawZedGraph call selects row 0 again.
        /// </summary>
        void UpdataListView(int number)
        {
            listView1.SelectedIndex = -1;
            GridView gridView = listView1.View as GridView;
            gridView.Columns.Clear();

            switch (number)
            {
                // Four-value layout: a name column plus L1, L2, L3 and N columns 100 wide each,
                // four equal chart rows, and X scale labels only on the bottom chart.
                case 4:
                    GridViewColumn columnNull = new GridViewColumn();
                    columnNull.Header = "";
                    columnNull.Width = 100;
                    columnNull.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column1 = new GridViewColumn();
                    column1.Header = "L1";
                    column1.Width = 100;
                    Binding bindingL1 = new Binding("Value1");
                    bindingL1.Converter = new StringFomatConverter();
                    column1.DisplayMemberBinding = bindingL1;
                    column1.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn column2 = new GridViewColumn();
                    column2.Header = "L2";
                    column2.Width = 100;
                    Binding bindingL2 = new Binding("Value2");
                    bindingL2.Converter = new StringFomatConverter();
                    column2.DisplayMemberBinding = bindingL2;
                    column2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn column3 = new GridViewColumn();
                    column3.Header = "L3";
                    column3.Width = 100;
                    Binding bindingL3 = new Binding("Value3");
                    bindingL3.Converter = new StringFomatConverter();
                    column3.DisplayMemberBinding = bindingL3;
                    column3.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;

                    GridViewColumn column4 = new GridViewColumn();
                    column4.Header = "N";
                    column4.Width = 100;
                    Binding bindingL4 = new Binding("Value4");
                    bindingL4.Converter = new StringFomatConverter();
                    column4.DisplayMemberBinding = bindingL4;
                    column4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;

                    gridView.Columns.Add(columnNull);
                    gridView.Columns.Add(column1);
                    gridView.Columns.Add(column2);
                    gridView.Columns.Add(column3);
                    gridView.Columns.Add(column4);


                    // Equal star heights give each chart row a quarter of the space.
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    GridL4.Height = new GridLength(1, GridUnitType.Star);


                    zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl1.GraphPane.XAxis.IsVisible = true;
                    zedControl2.GraphPane.XAxis.IsVisible = true;
                    zedControl3.GraphPane.XAxis.IsVisible = true;
                    zedControl4.GraphPane.XAxis.IsVisible = true;
                    zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                    zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    break;

                // Three-value layout: the value columns are 133, 133 and 134 wide, adding up to
                // the 400 that the four value columns use. The fourth chart row collapses to 0
                // pixels, and the X scale labels move to chart 3, now the lowest visible one.
                case 3:
                    GridViewColumn column5 = new GridViewColumn();
                    column5.Header = "";
                    column5.Width = 100;
                    column5.DisplayMemberBinding = new Binding("Name");

                    GridViewColumn column6 = new GridViewColumn();
                    column6.Header = "L1";
                    column6.Width = 133;
                    Binding bindingL5 = new Binding("Value1");
                    bindingL5.Converter = new StringFomatConverter();
                    column6.DisplayMemberBinding = bindingL5;
                    column6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;

                    GridViewColumn column7 = new GridViewColumn();
                    column7.Header = "L2";
                    column7.Width = 133;
                    Binding bindingL6 = new Binding("Value2");
                    bindingL6.Converter = new StringFomatConverter();
                    column7.DisplayMemberBinding = bindingL6;
                    column7.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;

                    GridViewColumn column8 = new GridViewColumn();
                    column8.Header = "L3";
                    column8.Width = 134;
                    Binding bindingL7 = new Binding("Value3");
                    bindingL7.Converter = new StringFomatConverter();
                    column8.DisplayMemberBinding = bindingL7;
                    column8.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                    
                    gridView.Columns.Add(column5);
                    gridView.Columns.Add(column6);
                    gridView.Columns.Add(column7);
                    gridView.Columns.Add(column8);
                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    // A height of zero pixels hides the fourth chart row while its control stays
                    // in place.
                    GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                    zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl1.GraphPane.XAxis.IsVisible = true;
                    zedControl2.GraphPane.XAxis.IsVisible = true;
                    zedControl3.GraphPane.XAxis.IsVisible = true;
                    zedControl4.GraphPane.XAxis.IsVisible = true;
                    zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                    zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                    zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
                    break;
            }



            // In both layouts the axes are recomputed and repainted after the change.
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
        /// Checking these two buttons raises their Checked events, which select the parameter page
        /// and the VoltAmp category.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnRecordV1.IsChecked = true;
            btnVoltAmp.IsChecked = true;
        }

        /// <summary>
        /// Any selection change redraws the charts for the newly selected row.
        /// </summary>
        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DrawZedGraph();
        }

        /// <summary>
        /// Resets the four charts. It empties the point lists, runs the base chart setup again and
        /// adds new curves coloured from the ColorL1 to ColorL4 resources, storing them in myCurve1
        /// to myCurve4 so that later recolouring by UpdataColor reaches the curves now shown. It
        /// runs when a recording starts and when a saved project is opened.
        /// </summary>
        void ALLZedControlClear()
        {
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            SolidColorBrush brush1 = FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush brush2 = FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush brush3 = FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush brushN = FindResource("ColorL4") as SolidColorBrush;

            // WPF brush colours are copied channel by channel into System.Drawing colours for
            // ZedGraph.
            Color L1 = Color.FromArgb(brush1.Color.A, brush1.Color.R, brush1.Color.G, brush1.Color.B);
            Color L2 = Color.FromArgb(brush2.Color.A, brush2.Color.R, brush2.Color.G, brush2.Color.B);
            Color L3 = Color.FromArgb(brush3.Color.A, brush3.Color.R, brush3.Color.G, brush3.Color.B);
            Color N = Color.FromArgb(brushN.Color.A, brushN.Color.R, brushN.Color.G, brushN.Color.B);

            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);
            zedControl1.GraphPane.XAxis.IsVisible = true;
            zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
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

            // The new curves are built over the same pData lists that DrawZedGraph fills later.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, L1);
            myCurve1.Symbol = new Symbol(SymbolType.None, L3);

            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, L2);
            myCurve2.Symbol = new Symbol(SymbolType.None, L2);

            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, L3);
            myCurve3.Symbol = new Symbol(SymbolType.None, L3);

            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, N);
            myCurve4.Symbol = new Symbol(SymbolType.None, N);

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
        /// Rebuilds holeRows from the first snapshot of a loaded recording and picks the table
        /// layout for its category: four columns for most types, four relabelled columns for
        /// Unbalance, and three for Power and Energy. The first snapshot's rows become the table
        /// entries, so the table shows that snapshot's values. With an empty recording holeRows
        /// keeps its previous rows, but the layout is still rebuilt.
        /// </summary>
        public void LoadHoleRow(Record_Data_Type code, List<List<HoleRow>> recordData)
        {
            switch (code)
            {
                case Record_Data_Type.VoltAmp:
                case Record_Data_Type.Flicker:
                case Record_Data_Type.Frequency:
                case Record_Data_Type.VoltHarm:
                case Record_Data_Type.AmpHarm:
                // default is grouped with the listed types, so None or any unknown stored number
                // gets the four-column layout.
                default:
                    if (recordData.Count != 0)
                    {
                        holeRows.Clear();
                        // Only the first snapshot is copied into holeRows; the full history stays
                        // in recordData for the charts.
                        for (int j = 0; j < recordData[0].Count; j++)
                        {
                            holeRows.Add(recordData[0][j]);
                        }
                    }
                    UpdataListView(4);
                    break;
                case Record_Data_Type.Unbalance:
                    if (recordData.Count != 0)
                    {
                        holeRows.Clear();
                        for (int j = 0; j < recordData[0].Count; j++)
                        {
                            holeRows.Add(recordData[0][j]);
                        }
                    }
                    UpdataListView(4);
                    GridView gridView = listView1.View as GridView;
                    gridView.Columns[1].Header = "Vneg";
                    gridView.Columns[2].Header = "Vzero";
                    gridView.Columns[3].Header = "Aneg";
                    gridView.Columns[4].Header = "Azero";

                    break;
                case Record_Data_Type.Power:
                case Record_Data_Type.Energy:
                    if (recordData.Count != 0)
                    {
                        holeRows.Clear();
                        for (int j = 0; j < recordData[0].Count; j++)
                        {
                            holeRows.Add(recordData[0][j]);
                        }
                    }
                    UpdataListView(3);
                    break;
            }

        }
        /// <summary>
        /// Select-all toggle: checking marks every parameter of the current category and switches
        /// the button text to the unselect label.
        /// </summary>
        private void btnSelect_Checked(object sender, RoutedEventArgs e)
        {
            btnSelect.Content = (FindResource("btnUnSelectAll") as string);
            for (int i = 0; i < listParmObs.Count; i++)
            {
                listParmObs[i].IsSelected = true;
            }
        }

        /// <summary>
        /// Clears every parameter selection and restores the select-all label.
        /// </summary>
        private void btnSelect_Unchecked(object sender, RoutedEventArgs e)
        {
            btnSelect.Content = (FindResource("btnSelectAll") as string);
            for (int i = 0; i < listParmObs.Count; i++)
            {
                listParmObs[i].IsSelected = false;
            }
        }

        /// <summary>
        /// Shared handler for the view-page buttons, told apart by the sender's Name. Open and save
        /// need exactly one selected project, select marks all projects, and delete passes every
        /// selected project to the database.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement feSender = sender as FrameworkElement;
            switch (feSender.Name)
            {
                case "btnLogOpen":
                    // No selection and more than one selection each show their own message dialog.
                    var findDatas = projects.Where(o => o.IsSelected == true);

                    switch (findDatas.Count())
                    {
                        case 0:
                            {
                                string msg = FindResource("MsgNoneFile") as string;
                                MsgOpenFile open = new MsgOpenFile(msg);
                                open.Owner = ownerWindow;
                                open.ShowDialog();
                            }
                            break;
                        case 1:
                            // active view page
                            ALLZedControlClear();
                            gridLogger.Visibility = Visibility.Collapsed;
                            gridParameter.Visibility = Visibility.Collapsed;
                            gridView.Visibility = Visibility.Collapsed;
                            gridSampling.Visibility = Visibility.Visible;
                            btnReturn.Visibility = Visibility.Visible;
                            gridButton.Visibility = Visibility.Collapsed;
                            stViewButton.Visibility = Visibility.Collapsed;
                            stViewLogButton.Visibility = Visibility.Visible;

                            // The whole stored recording replaces storageData with no storageCount
                            // limit, so DrawZedGraph spans it from the first to the last point
                            // once it has storageCount or more snapshots.
                            ProjectClass projectClass = findDatas.ElementAt(0);
                            storageData.Clear();
                            //load all storageData
                            storageData = ownerWindow.dbManager.QueryRecordData(projectClass.Project);

                            // The stored category number is cast back to Record_Data_Type to
                            // choose the layout.
                            LoadHoleRow((Record_Data_Type)projectClass.Type, storageData);

                            // UpdataListView inside LoadHoleRow left the selection at -1, so
                            // selecting row 0 here is a real change and redraws the charts for the
                            // first parameter.
                            listView1.SelectedIndex = 0;
                            zedControl1.AxisChange();
                            zedControl1.Refresh();


                            zedControl2.AxisChange();
                            zedControl2.Refresh();


                            zedControl3.AxisChange();
                            zedControl3.Refresh();


                            zedControl4.AxisChange();
                            zedControl4.Refresh();
                            break;
                        default:
                            // select one
                            {
                                string msg = FindResource("MsgOpenFile") as string;
                                MsgOpenFile open = new MsgOpenFile(msg);
                                open.Owner = ownerWindow;
                                open.ShowDialog();
                            }
                            break;
                    }
                    break;

                case "btnSave":
                    var findDatas2 = projects.Where(o => o.IsSelected == true);

                    #region btnSave_Click
                    switch (findDatas2.Count())
                    {
                        case 0:
                            {
                                string msg = FindResource("MsgNoneFile") as string;
                                MsgOpenFile open = new MsgOpenFile(msg);
                                open.Owner = ownerWindow;
                                open.ShowDialog();
                            }
                            break;
                        case 1:
                            // The export writes one CSV line per row per snapshot, with the four
                            // value texts as stored and the timestamp split into a date field and
                            // a time field with milliseconds. For example, two snapshots of three
                            // rows give six lines.
                            SaveFileDialog saveFileDialog = new SaveFileDialog();
                            saveFileDialog.Filter = "*.csv|*.csv";
                            bool? dialog = saveFileDialog.ShowDialog();
                            if (dialog == true)
                            {
                                string path = saveFileDialog.FileName;

                                ProjectClass projectClass = findDatas2.ElementAt(0);
                                // The recording is read again from the database instead of taken
                                // from storageData, so it can be exported without being opened
                                // first.
                                List<List<HoleRow>> projectClasses = ownerWindow.dbManager.QueryRecordData(projectClass.Project);
                                // save CSV

                                ModelHandler<CsvData> modelHandler = new ModelHandler<CsvData>();
                                List<CsvData> csvData = new List<CsvData>();
                                foreach (List<HoleRow> holes in projectClasses)
                                {
                                    foreach (HoleRow hole in holes)
                                    {
                                        CsvData data = new CsvData();
                                        data.Name = hole.Name;
                                        data.A = hole.Value1;
                                        data.B = hole.Value2;
                                        data.C = hole.Value3;
                                        data.D = hole.Value4;
                                        // Data holds the date as year-month-day, and Time holds
                                        // hours through milliseconds.
                                        data.Data = hole.TimeStamp.ToString("yyyy-MM-dd");
                                        data.Time = hole.TimeStamp.ToString("HH:mm:ss.fff");
                                        csvData.Add(data);
                                    }
                                }
                                // ModelHandler builds a DataTable from the CsvData list, and
                                // CsvHelper.dt2csv writes it to the chosen path; the success
                                // dialog appears after the write returns.
                                DataTable dataTable = modelHandler.FillDataTable(csvData);
                                CsvHelper.dt2csv(dataTable, path);
                                MsgOpenFile open = new MsgOpenFile("Save succeed!");
                                open.Owner = ownerWindow;
                                open.ShowDialog();
                            }

                            break;
                        default:
                            {
                                string msg = FindResource("MsgOpenFile") as string;
                                MsgOpenFile open = new MsgOpenFile(msg);
                                open.Owner = ownerWindow;
                                open.ShowDialog();
                            }
                            break;
                    }
                    break;
                #endregion


                // Marks every listed project as selected.
                case "btnLogSelect":
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                case "btnDelete":
                    #region btnDelete_Click
                    // Each selected project is passed to DelectProject, then the view page is
                    // rebuilt so the list is reloaded from the database.
                    IEnumerable<ProjectClass> findProjects = projects.Where(o => o.IsSelected == true);
                    for (int i = 0; i < findProjects.Count(); i++)
                    {
                        ProjectClass projectClass = findProjects.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(projectClass);
                    }
                    //return to View
                    btnScopeV1_Checked(new Button() { Name = "btnRecordV3" }, new RoutedEventArgs());
                    break;
                    #endregion
            }

        }
        #region bool itemisSelected()
        /// <summary>
        /// Returns true when at least one parameter of the current category is selected; both the
        /// start and the stop handlers check it.
        /// </summary>
        public bool HasSelectParm()
        {
            bool IsSelect = false;
            var model = listParmObs.Where(o => o.IsSelected == true);
            if (model.Count() == 0)
                IsSelect = false;
            else
                IsSelect = true;
            return IsSelect;
        }
        #endregion

        /// <summary>
        /// Returns from an opened recording to the saved-project list by rebuilding the view page.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            btnScopeV1_Checked(new Button() { Name = "btnRecordV3" }, new RoutedEventArgs());
        }
        /// <summary>
        /// Shared mouse handler of the four charts: all four are repainted, then DrawLine handles
        /// the event for the chart under the mouse.
        /// </summary>
        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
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

        /// <summary>
        /// Refreshes the configuration label from Common's nominal voltage, frequency and wiring,
        /// then recolours the curves and panes. It needs myCurve1 to myCurve4 to exist.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();

            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);


            UpdataColor();

            UpdataZedGraphColor();
        }

        /// <summary>
        /// Copies the phase colours from the ColorL1 to ColorL4 resources onto the current curves
        /// and sets PenColor from DarkPenColor. Resources are looked up on every call, so changed
        /// resource values take effect the next time it runs.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush brush1 = FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush brush2 = FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush brush3 = FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush brushN = FindResource("ColorL4") as SolidColorBrush;

            Color L1 = Color.FromArgb(brush1.Color.A, brush1.Color.R, brush1.Color.G, brush1.Color.B);
            Color L2 = Color.FromArgb(brush2.Color.A, brush2.Color.R, brush2.Color.G, brush2.Color.B);
            Color L3 = Color.FromArgb(brush3.Color.A, brush3.Color.R, brush3.Color.G, brush3.Color.B);
            Color N = Color.FromArgb(brushN.Color.A, brushN.Color.R, brushN.Color.G, brushN.Color.B);

            myCurve1.Color = L1;
            myCurve2.Color = L2;
            myCurve3.Color = L3;
            myCurve4.Color = N;

            SolidColorBrush colorpen = FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = Color.FromArgb(colorpen.Color.A, colorpen.Color.R, colorpen.Color.G, colorpen.Color.B);
        }
        /// <summary>
        /// Applies Common's chart colour setup to each of the four panes.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(zedControl1);
            Common.InitZedGraphColorInrush(zedControl2);
            Common.InitZedGraphColorInrush(zedControl3);
            Common.InitZedGraphColorInrush(zedControl4);
        }

        /// <summary>
        /// Closes the tooltip whenever the mouse moves over the page.
        /// </summary>
        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {
            tootip.IsOpen = false;
        }

        /// <summary>
        /// Hide toggle: checking collapses the meter grid, and unchecking shows it again.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Collapsed;
        }
        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            gridMeter.Visibility = Visibility.Visible;
        }
    }
}
