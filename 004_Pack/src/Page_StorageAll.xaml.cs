/*
 * Lists the stored measurement projects of one table type, opens one of them into a chart and a
 * table, and exports or deletes projects. The constructor builds the chart and its four curves,
 * then fills the project list through the owner window's database manager. Opening a project loads
 * its groups into storageData and creates one radio button per group, with each harmonic series
 * sharing one radio and a combo box. Checking a radio runs FilterData, which fills holeRow2s, the
 * labels and the grid, and then DrawZedGraphAll plots four values against time. storageData must
 * be loaded before FilterData or the PDF report can run.
 */
using GBLibrary;
using Microsoft.Win32;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ZedGraph;

namespace Pack
{
    public partial class Page_StorageAll : BasePage
    {
        /// <summary>
        /// One summary row per loaded group, copied from that group's last entry. It is cleared and
        /// refilled each time a project is opened.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Bound to listProject in the constructor. The IsSelected flag of each item decides which
        /// projects the open, save, export and delete buttons act on.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        /// <summary>
        /// Rows of the group currently on display. FilterData rebuilds them, they are the grid's
        /// ItemsSource, and DrawZedGraphAll turns them into chart points.
        /// </summary>
        public ObservableCollection<HoleRow2> holeRow2s = new ObservableCollection<HoleRow2>();

        /// <summary>
        /// Supplies dbManager for every query and delete, and is set as the Owner of each message
        /// dialog.
        /// </summary>
        WinStorage ownerWindow = null;

        /// <summary>
        /// Curves for the four value columns of the shown group. btnA, btnB, btnC and btnN toggle
        /// them in that order, and UpdataColor recolours them from the theme.
        /// </summary>
        private ZedGraph.LineItem myCurveAll1;
        private ZedGraph.LineItem myCurveAll2;
        private ZedGraph.LineItem myCurveAll3;
        private ZedGraph.LineItem myCurveAll4;

        /// <summary>
        /// Each curve draws from one of these lists. DrawZedGraphAll clears and refills them, so
        /// the curves change without being added to the pane again.
        /// </summary>
        PointPairList pDataAll1 = new PointPairList();
        PointPairList pDataAll2 = new PointPairList();
        PointPairList pDataAll3 = new PointPairList();
        PointPairList pDataAll4 = new PointPairList();

        private DateTime preSampleTimer = DateTime.Now;

        private DateTime StartTime = DateTime.Now;
        /// <summary>
        /// Set to 61 seconds after construction, since 1 + 60 = 61.
        /// </summary>
        private DateTime EndTime = DateTime.Now.AddSeconds(1 + 60);

        private int storageCount = 60;

        /// <summary>
        /// The outer index equals the digits after "btn" in each radio button's Name, and
        /// FilterData adds a combo offset to it.
        /// </summary>
        List<List<HoleRow>> storageData = new List<List<HoleRow>>();

        /// <summary>
        /// Set when a project is opened. The PDF branch switches on its Type, and btnPDF is only
        /// made visible when a Record or Oscill project is opened.
        /// </summary>
        StorageProjectClass CurrentProject = null;

        /// <summary>
        /// A single writer is reused for every report. Its string fields are overwritten from the
        /// report dialog just before each PDF is created.
        /// </summary>
        PDFWriter pdfWrite = new PDFWriter();

        /// <summary>
        /// Index of the chart point under the cursor line. It is set by a click, clamped in
        /// DrawlineIndex and reset to 0 when a project opens.
        /// </summary>
        int CurrentIndex = 0;
        int ColumnIndex = 0;
        /// <summary>
        /// Group index of the radio that was checked last. The harmonic combo handlers pass it to
        /// FilterData as the base index.
        /// </summary>
        int btnIndex = 0;
        /// <summary>
        /// Title of the shown group, and also the test the combo handlers use to see which harmonic
        /// radio is current. "Volt Harmonic 3" still contains "Volt H", so the volt combo keeps
        /// working after the title is rewritten.
        /// </summary>
        string btnSelectName = "";
        /// <summary>
        /// Set to true by the zoom handler.
        /// </summary>
        bool updateZedLine = false;

        /// <summary>
        /// Colour of the dashed cursor line. It is read from the DarkPenColor resource in
        /// UpdataColor, which the constructor runs before any click can happen.
        /// </summary>
        public System.Drawing.Color PenColor;

        /// <summary>
        /// Chooses the page title and the tables that dbManager queries and deletes from.
        /// </summary>
        private TableType dataType = TableType.Inrush;

        /// <summary>
        /// Used to throttle snapshots to one per second. Because it starts at construction time, a
        /// snapshot requested in the first second is ignored.
        /// </summary>
        private DateTime LastSnapshotDateTime = DateTime.Now;

        /// <summary>
        /// Folder under the local application data directory that holds the intermediate temp1.jpg
        /// for snapshots. It ends in a backslash so file names can be appended directly.
        /// </summary>
        string tempPath = "";

        /// <summary>
        /// Created when a "Volt H1" or "Amp H1" group is met. Each later harmonic group of the same
        /// kind adds its order number as a new item.
        /// </summary>
        ComboBox cboVoltH = null;
        ComboBox cboAmpH = null;

        private long AllDataNumber = 0L;

        public Page_StorageAll(WinStorage mainWindow, TableType tableType)
        {
            // InitializeComponent must run first, because every named control used below is
            // created by it.
            InitializeComponent();

            // The folder is created when it is missing, so the snapshot code can write into it
            // without checking.
            tempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData)
                    + "\\temp\\";
            if (!System.IO.Directory.Exists(tempPath))
            {
                System.IO.Directory.CreateDirectory(tempPath);
            }

            // With their heights set to zero the two tab items take no space, and the code
            // switches between them only through IsSelected.
            tabView.Height = 0;
            tabTestAll.Height = 0;
            listProject.ItemsSource = projects;

            ownerWindow = mainWindow;
            dataType = tableType;

            // The chart is initialised before any curve is added to its pane.
            Common.InitZedGraphAll(zedGraphAll);  //初始化图表

            // The title is taken from a string resource by table type. Any other type keeps
            // whatever the label already holds.
            switch (tableType)
            {
                case TableType.Inrush:
                    lblTitleRecord.Content = this.FindResource("TitleInrush") as string;
                    break;
                case TableType.Dips:
                    lblTitleRecord.Content = this.FindResource("TitleDips") as string;
                    break;
                case TableType.Transient:
                    lblTitleRecord.Content = this.FindResource("TitleTransient") as string;
                    break;
                case TableType.Record:
                    lblTitleRecord.Content = this.FindResource("TitleRecord") as string;
                    break;
                case TableType.Oscill:
                    lblTitleRecord.Content = this.FindResource("TitleOscill") as string;
                    break;
                default:
                    break;
            }

            // These colours do not last: UpdateUI at the end of the constructor replaces them with
            // the ColorL1 to ColorL4 theme brushes.
            myCurveAll1 = zedGraphAll.GraphPane.AddCurve("My Curve1",
               pDataAll1, System.Drawing.Color.Red, SymbolType.None);
            myCurveAll2 = zedGraphAll.GraphPane.AddCurve("My Curve2",
               pDataAll2, System.Drawing.Color.Green, SymbolType.None);
            myCurveAll3 = zedGraphAll.GraphPane.AddCurve("My Curve3",
               pDataAll3, System.Drawing.Color.Blue, SymbolType.None);
            myCurveAll4 = zedGraphAll.GraphPane.AddCurve("My Curve4",
               pDataAll4, System.Drawing.Color.White, SymbolType.None);

            // Mouse-down draws the cursor line, and zoom only sets a flag.
            zedGraphAll.MouseDownEvent += ZedGraphAll_MouseDownEvent;
            zedGraphAll.ZoomEvent += ZedGraphAll_ZoomEvent;

            // If loading the projects fails, the message is shown and construction goes on, so the
            // page opens with an empty list.
            try
            {
                LoadRecordProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Must come after the curves exist, because UpdataColor sets the colour of myCurveAll1
            // to myCurveAll4 and would hit null otherwise.
            UpdateUI();
        }

        private void ZedGraphAll_ZoomEvent(ZedGraphControl sender, ZoomState oldState, ZoomState newState)
        {
            updateZedLine = true;
            Console.WriteLine("ZedGraphAll_ZoomEvent");
        }


        /// <summary>
        /// Returning false lets ZedGraph go on with its own mouse handling, such as zooming, after
        /// the cursor is drawn.
        /// </summary>
        private Boolean ZedGraphAll_MouseDownEvent(ZedGraphControl sender, System.Windows.Forms.MouseEventArgs e)
        {
            DrawLineAll(sender, e);
            return false;
        }

        /// <summary>
        /// The mouse X is turned into an X value of the chart, and the point of the first curve
        /// nearest to it becomes the cursor index.
        /// </summary>
        private void DrawLineAll(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            double x, y;
            // Turns the pixel position into axis values. On the date axis, x is an XDate number
            // that can be compared directly with the points' X.
            zedGraphAll.GraphPane.ReverseTransform(new System.Drawing.PointF(e.X, e.Y), out x, out y);
            IPointList points = zedGraphAll.GraphPane.CurveList[0].Points;
            int index = 0;
            // The search starts with point 0 as the best match, and the strict comparison keeps
            // the first of two equally near points. For X values 1, 2, 3 and x = 2.4, index 1 wins
            // (0.4 against 0.6). With no points the index stays 0.
            for (int i = 1; i < points.Count; i++)
            {
                if (Math.Abs(points[i].X - x) < Math.Abs(points[index].X - x))
                    index = i;
            }
            CurrentIndex = index;
            DrawlineIndex(index);
        }

        /// <summary>
        /// Draws a single vertical cursor at the X of the given point of the pane's first curve.
        /// Out-of-range indexes are clamped, and the clamped value is also written to CurrentIndex.
        /// </summary>
        private void DrawlineIndex(int index)
        {
            ZedGraphControl zedGraphControl = zedGraphAll;

            // When the first curve has no points, nothing is drawn.
            if (zedGraphControl != null && zedGraphControl.GraphPane.CurveList[0].Points.Count != 0)
            {
                using (System.Drawing.Pen cpen = new System.Drawing.Pen(PenColor))  //创建画笔
                {
                    cpen.Width = 1f;    //线条宽度
                    cpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;   //样式
                    System.Drawing.RectangleF rect = zedGraphAll.GraphPane.Chart.Rect;
                    zedGraphControl.Refresh();
                    StackPanel stPanel = new StackPanel();
                    using (System.Drawing.Graphics g = zedGraphAll.CreateGraphics())
                    {
                        float x = 0f, y = 0f;
                        CurveItem currentCurve = zedGraphControl.GraphPane.CurveList[0];

                        // Clamps into the range 0 to Count-1. For example, with 120 points an
                        // index of 500 becomes 119 and -3 becomes 0.
                        if (index < 0)
                        {
                            CurrentIndex = 0;
                            index = 0;
                        }
                        if (index > currentCurve.Points.Count - 1)
                        {
                            CurrentIndex = currentCurve.Points.Count - 1;
                            index = currentCurve.Points.Count - 1;
                        }

                        if (currentCurve.Points.Count > 0)
                        {
                            // Clearing every graph object leaves only one cursor on the pane at a
                            // time, but it also removes any other text or line objects on the
                            // pane.
                            zedGraphControl.GraphPane.GraphObjList.Clear();
                            // The line runs from the Y axis minimum to its maximum at the point's
                            // X, using the scale as it stands at the moment of the click.
                            LineObj curLine = new LineObj(
                                PenColor,
                                currentCurve.Points[index].X,
                                zedGraphControl.GraphPane.YAxis.Scale.Min,
                                currentCurve.Points[index].X,
                                zedGraphControl.GraphPane.YAxis.Scale.Max);
                            zedGraphControl.GraphPane.GraphObjList.Add(curLine);

                        }
                    }
                    // The second refresh paints the newly added LineObj.
                    zedGraphControl.Refresh();
                }
            }
        }



        /// <summary>
        /// 示波器通道的数据显示
        /// </summary>
        public void DrawZedGraphAll()
        {
            // The previous points are dropped, so the chart always shows only the rows now in
            // holeRow2s.
            pDataAll1.Clear();
            pDataAll2.Clear();
            pDataAll3.Clear();
            pDataAll4.Clear();

            for (int i = 0; i < holeRow2s.Count; i++)
            {
                // X is the row's timestamp as an XDate, and Y comes from the four entries of
                // Value1d, which FilterData always creates with length 4.
                HoleRow2 row = holeRow2s[i];
                XDate timeX = new XDate(row.TimeStamp);
                pDataAll1.Add(new PointPair(timeX, row.Value1d[0]));
                pDataAll2.Add(new PointPair(timeX, row.Value1d[1]));
                pDataAll3.Add(new PointPair(timeX, row.Value1d[2]));
                pDataAll4.Add(new PointPair(timeX, row.Value1d[3]));
            }

            // AxisChange recomputes the axis ranges for the new data before the repaint, so a
            // group with a very different value range still fits.
            zedGraphAll.AxisChange();
            zedGraphAll.Refresh();
        }


        /// <summary>
        /// 获取历史记录目录
        /// </summary>
        private void LoadRecordProject()
        {
            // The collection is cleared and refilled rather than replaced, because listProject is
            // bound to this instance and would keep showing a replaced one.
            projects.Clear();
            var projectList = ownerWindow.dbManager.QueryProject(dataType);
            foreach (var project in projectList)
            {
                projects.Add(project);
            }
        }

        /// <summary>
        /// Checked and Unchecked of the same toggles go to a pair of handlers that switch curve
        /// visibility or mouse zoom on and off. btnAll has a case in neither handler, so toggling
        /// it only refreshes the chart.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            btnAll.Checked += btnRMS_Checked;
            btnA.Checked += btnRMS_Checked;
            btnB.Checked += btnRMS_Checked;
            btnC.Checked += btnRMS_Checked;
            btnN.Checked += btnRMS_Checked;
            btnVScale.Checked += btnRMS_Checked;
            btnHScale.Checked += btnRMS_Checked;

            btnAll.Unchecked += btnRMS_UnChecked;
            btnA.Unchecked += btnRMS_UnChecked;
            btnB.Unchecked += btnRMS_UnChecked;
            btnC.Unchecked += btnRMS_UnChecked;
            btnN.Unchecked += btnRMS_UnChecked;
            btnVScale.Unchecked += btnRMS_UnChecked;
            btnHScale.Unchecked += btnRMS_UnChecked;
            Console.WriteLine("--------------------------sdfasdfsdafsdfsd");
        }


        /// <summary>
        /// Empties the four point lists and adds four new curves on those same lists, coloured from
        /// the ColorL1 to ColorL4 brushes. The fields then refer to the new curves, so later
        /// visibility toggles and UpdataColor act on them.
        /// </summary>
        private void ALLZedControlClear()
        {
            pDataAll1.Clear();
            pDataAll2.Clear();
            pDataAll3.Clear();
            pDataAll4.Clear();

            SolidColorBrush redBrush = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush greenBrush = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush blueBrush = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush whiteBrush = this.FindResource("ColorL4") as SolidColorBrush;

            // A WPF colour becomes a GDI colour by copying its alpha, red, green and blue bytes
            // unchanged. An opaque pure blue, for instance, becomes A 255, R 0, G 0, B 255.
            System.Drawing.Color tempRedColor = System.Drawing.Color.FromArgb(redBrush.Color.A, redBrush.Color.R, redBrush.Color.G, redBrush.Color.B);
            System.Drawing.Color tempGreenColor = System.Drawing.Color.FromArgb(greenBrush.Color.A, greenBrush.Color.R, greenBrush.Color.G, greenBrush.Color.B);
            System.Drawing.Color tempBlueColor = System.Drawing.Color.FromArgb(blueBrush.Color.A, blueBrush.Color.R, blueBrush.Color.G, blueBrush.Color.B);
            System.Drawing.Color tempWhiteColor = System.Drawing.Color.FromArgb(whiteBrush.Color.A, whiteBrush.Color.R, whiteBrush.Color.G, whiteBrush.Color.B);

            myCurveAll1 = zedGraphAll.GraphPane.AddCurve("My Curve1", pDataAll1, tempRedColor);
            myCurveAll1.Symbol = new ZedGraph.Symbol(SymbolType.None, tempRedColor);
            myCurveAll2 = zedGraphAll.GraphPane.AddCurve("My Curve2", pDataAll2, tempGreenColor);
            myCurveAll2.Symbol = new ZedGraph.Symbol(SymbolType.None, tempGreenColor);
            myCurveAll3 = zedGraphAll.GraphPane.AddCurve("My Curve3", pDataAll3, tempBlueColor);
            myCurveAll3.Symbol = new ZedGraph.Symbol(SymbolType.None, tempBlueColor);
            myCurveAll4 = zedGraphAll.GraphPane.AddCurve("My Curve4", pDataAll4, tempWhiteColor);
            myCurveAll4.Symbol = new ZedGraph.Symbol(SymbolType.None, tempWhiteColor);
            zedGraphAll.Refresh();
        }



        /// <summary>
        /// 加载选中的波形数据
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves several buttons and dispatches on the sender's Name. A name
            // without a case does nothing.
            FrameworkElement fe = sender as FrameworkElement;
            switch (fe.Name)
            {
                case "btnLogOpen":
                    // Where is lazy, so Count and ElementAt each rerun the filter over projects.
                    // No selection shows the MsgNoneFile text, two or more show MsgOpenFile, and
                    // only exactly one project is opened.
                    var selectedProjects = projects.Where(o => o.IsSelected == true);
                    switch (selectedProjects.Count())
                    {
                        case 0:
                            string strMsg = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile noneFile = new MsgOpenFile(strMsg);
                            noneFile.Owner = ownerWindow;
                            noneFile.ShowDialog();
                            break;
                        case 1:
                            // The previous project's rows and generated buttons are removed, and
                            // the chart scale is reset and given its date format before the new
                            // data arrives.
                            holeRows.Clear();
                            holeRow2s.Clear();

                            staDataAll.Children.Clear();

                            // Called directly with a null sender, because btnRestore_Click does
                            // not read it.
                            btnRestore_Click(null, new RoutedEventArgs());

                            ColumnIndex = 0;
                            CurrentIndex = 0;

                            StorageProjectClass selectPro = selectedProjects.ElementAt(0);
                            CurrentProject = selectPro;
                            // The loaded groups are kept in storageData because later actions read
                            // them. FilterData, the harmonic combos and the PDF report all work
                            // from this list instead of querying again. Empty groups are left
                            // out, so a button's number j is its group's index in storageData.
                            storageData = ownerWindow.dbManager.QueryRecordData(dataType, selectPro).Where(g => g.Count != 0).ToList();

                            // j counts every group, including harmonic groups that get no radio of
                            // their own, so each radio's "btn" + j always equals its group's
                            // index. For groups [X, Volt H1, Volt H2, Y], the radios are btn0,
                            // btn1 and btn3, and Volt H2 only adds 2 to the combo.
                            int j = 0;
                            foreach (var v in storageData)
                            {
                                // The group's last entry supplies both the summary row values and
                                // the Name that decides which control the group gets.
                                var maxValue = v.Last();

                                holeRows.Add(new HoleRow()
                                {
                                    Name = maxValue.Name,
                                    NickName = maxValue.NickName,
                                    Value1 = maxValue.Value1,
                                    Value2 = maxValue.Value2,
                                    Value3 = maxValue.Value3,
                                    Value4 = maxValue.Value4
                                });

                                switch (maxValue.Name)
                                {
                                    case "Volt H1":
                                        RadioButton radio = new RadioButton();
                                        radio.Style = this.FindResource("DarkRadio") as Style;
                                        radio.Width = 100;
                                        radio.Height = 25;
                                        radio.Name = "btn" + j;
                                        radio.Content = "Volt Harmonic";
                                        radio.Margin = new Thickness(5);
                                        radio.Checked += btnFilterData_Checked;
                                        staDataAll.Children.Add(radio);

                                        // The combo starts with the order number of the H1 group
                                        // and is added right after the harmonic radio, so the two
                                        // sit side by side in staDataAll.
                                        cboVoltH = new ComboBox();
                                        cboVoltH.Width = 100;
                                        cboVoltH.Height = 25;
                                        cboVoltH.Name = "cboVoltH";
                                        cboVoltH.SelectedIndex = 0;

                                        // Removing the first six characters, "Volt H", leaves the
                                        // order number, so "Volt H1" gives 1. The amp case removes
                                        // the five characters of "Amp H".
                                        int tempVolt = int.Parse(maxValue.Name.Remove(0, 6).ToString());
                                        cboVoltH.Items.Add(tempVolt);
                                        cboVoltH.Margin = new Thickness(5);
                                        cboVoltH.Style = this.FindResource("DarkCombox") as Style;
                                        cboVoltH.SelectionChanged += CboVoltH_SelectionChanged;
                                        staDataAll.Children.Add(cboVoltH);
                                        break;
                                    case "Amp H1":
                                        RadioButton ampRadio = new RadioButton();
                                        ampRadio.Style = this.FindResource("DarkRadio") as Style;
                                        ampRadio.Width = 100;
                                        ampRadio.Height = 25;
                                        ampRadio.Name = "btn" + j;
                                        ampRadio.Content = "Amp Harmonic";
                                        ampRadio.Margin = new Thickness(5);
                                        ampRadio.Checked += btnFilterData_Checked;
                                        staDataAll.Children.Add(ampRadio);

                                        cboAmpH = new ComboBox();
                                        cboAmpH.Width = 100;
                                        cboAmpH.Height = 25;
                                        cboAmpH.Name = "cboAmpH";
                                        cboAmpH.SelectedIndex = 0;
                                        int tempAmp = int.Parse(maxValue.Name.Remove(0, 5).ToString());
                                        cboAmpH.Items.Add(tempAmp);
                                        cboAmpH.Margin = new Thickness(5);
                                        cboAmpH.Style = this.FindResource("DarkCombox") as Style;
                                        cboAmpH.SelectionChanged += CboAmpH_SelectionChanged;
                                        staDataAll.Children.Add(cboAmpH);
                                        break;
                                    case "Volt H2":
                                    case "Volt H3":
                                    case "Volt H4":
                                    case "Volt H5":
                                    case "Volt H6":
                                    case "Volt H7":
                                    case "Volt H8":
                                    case "Volt H9":
                                    case "Volt H10":
                                    case "Volt H11":
                                    case "Volt H12":
                                    case "Volt H13":
                                    case "Volt H14":
                                    case "Volt H15":
                                    case "Volt H16":
                                    case "Volt H17":
                                    case "Volt H18":
                                    case "Volt H19":
                                    case "Volt H20":
                                    case "Volt H21":
                                    case "Volt H22":
                                    case "Volt H23":
                                    case "Volt H24":
                                    case "Volt H25":
                                    case "Volt H26":
                                    case "Volt H27":
                                    case "Volt H28":
                                    case "Volt H29":
                                    case "Volt H30":
                                    case "Volt H31":
                                    case "Volt H32":
                                    case "Volt H33":
                                    case "Volt H34":
                                    case "Volt H35":
                                    case "Volt H36":
                                    case "Volt H37":
                                    case "Volt H38":
                                    case "Volt H39":
                                    case "Volt H40":
                                    case "Volt H41":
                                    case "Volt H42":
                                    case "Volt H43":
                                    case "Volt H44":
                                    case "Volt H45":
                                    case "Volt H46":
                                    case "Volt H47":
                                    case "Volt H48":
                                    case "Volt H49":
                                    case "Volt H50":
                                        // This expects a "Volt H1" group earlier in storageData,
                                        // since only that case creates cboVoltH. FilterData later
                                        // reads group btnIndex + SelectedIndex, so combo item k
                                        // corresponds to the group k places after the H1 group.
                                        int tempVRank = int.Parse(maxValue.Name.Remove(0, 6).ToString());
                                        cboVoltH.Items.Add(tempVRank);
                                        break;
                                    case "Amp H2":
                                    case "Amp H3":
                                    case "Amp H4":
                                    case "Amp H5":
                                    case "Amp H6":
                                    case "Amp H7":
                                    case "Amp H8":
                                    case "Amp H9":
                                    case "Amp H10":
                                    case "Amp H11":
                                    case "Amp H12":
                                    case "Amp H13":
                                    case "Amp H14":
                                    case "Amp H15":
                                    case "Amp H16":
                                    case "Amp H17":
                                    case "Amp H18":
                                    case "Amp H19":
                                    case "Amp H20":
                                    case "Amp H21":
                                    case "Amp H22":
                                    case "Amp H23":
                                    case "Amp H24":
                                    case "Amp H25":
                                    case "Amp H26":
                                    case "Amp H27":
                                    case "Amp H28":
                                    case "Amp H29":
                                    case "Amp H30":
                                    case "Amp H31":
                                    case "Amp H32":
                                    case "Amp H33":
                                    case "Amp H34":
                                    case "Amp H35":
                                    case "Amp H36":
                                    case "Amp H37":
                                    case "Amp H38":
                                    case "Amp H39":
                                    case "Amp H40":
                                    case "Amp H41":
                                    case "Amp H42":
                                    case "Amp H43":
                                    case "Amp H44":
                                    case "Amp H45":
                                    case "Amp H46":
                                    case "Amp H47":
                                    case "Amp H48":
                                    case "Amp H49":
                                    case "Amp H50":
                                        // "Amp H12" with its first five characters removed gives
                                        // 12. Like the volt case, this relies on cboAmpH having
                                        // been created by an earlier "Amp H1" group.
                                        int tempARank = int.Parse(maxValue.Name.Remove(0, 5).ToString());
                                        cboAmpH.Items.Add(tempARank);
                                        break;
                                    default:
                                        // Every other group gets its own radio, labelled with the
                                        // group name and wired to the same filter handler.
                                        RadioButton btn = new RadioButton();
                                        btn.Style = this.FindResource("DarkRadio") as Style;
                                        btn.Width = 100;
                                        btn.Height = 25;
                                        btn.Name = "btn" + j;
                                        btn.Content = maxValue.Name;
                                        btn.Margin = new Thickness(5);
                                        btn.Checked += btnFilterData_Checked;
                                        staDataAll.Children.Add(btn);
                                        break;
                                }
                                j++;
                            }

                            // Switches from the project list to the detail view and shows its
                            // first graph tab.
                            tabTestAll.IsSelected = true;
                            tabGraph.SelectedIndex = 0;

                            // The PDF button appears only for Record and Oscill projects, which
                            // are the only two types the PDF branch fills with data.
                            switch (selectPro.Type)
                            {
                                case (int)TableType.Record:
                                case (int)TableType.Oscill:
                                    btnPDF.Visibility = Visibility.Visible;
                                    break;
                                default:
                                    btnPDF.Visibility = Visibility.Collapsed;
                                    break;
                            }

                            // Checking the first radio raises Checked, so btnFilterData_Checked
                            // shows the first group as soon as the project opens.
                            if (staDataAll.Children.Count > 0)
                            {
                                RadioButton radio = staDataAll.Children[0] as RadioButton;
                                radio.IsChecked = true;
                            }

                            break;
                        default:
                            string strMsgOpen = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgOpen = new MsgOpenFile(strMsgOpen);
                            msgOpen.Owner = ownerWindow;
                            msgOpen.ShowDialog();
                            break;
                    }
                    break;
                case "btnSave":
                    var selectedProjectsSave = projects.Where(o => o.IsSelected == true);
                    switch (selectedProjectsSave.Count())
                    {
                        case 0:
                            string strMsg = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile noneFile = new MsgOpenFile(strMsg);
                            noneFile.Owner = ownerWindow;
                            noneFile.ShowDialog();
                            break;
                        case 1:
                            // The CSV export queries the database again instead of reading
                            // storageData, so it works on the selected project even if nothing is
                            // open. Empty groups are not filtered out here, but since they have no
                            // entries they add no rows.
                            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                            dlg.Filter = "*.csv|*.csv";

                            if (dlg.ShowDialog() == true)
                            {
                                string FileName = dlg.FileName;

                                StorageProjectClass selectPro = selectedProjectsSave.ElementAt(0);
                                var tempStoreData = ownerWindow.dbManager.QueryRecordData(dataType, selectPro);

                                ModelHandler<CsvData> hanlder = new ModelHandler<CsvData>();
                                List<CsvData> list = new List<CsvData>();

                                // Every entry of every group becomes one CSV row, with its
                                // timestamp split into a date string and a time string.
                                foreach (var v in tempStoreData)
                                {
                                    foreach (HoleRow temp in v)
                                    {
                                        CsvData csv = new CsvData();
                                        csv.Name = temp.Name;
                                        csv.A = temp.Value1;
                                        csv.B = temp.Value2;
                                        csv.C = temp.Value3;
                                        csv.D = temp.Value4;
                                        csv.Data = temp.TimeStamp.ToString("yyyy-MM-dd");
                                        csv.Time = temp.TimeStamp.ToString("HH:mm:ss");
                                        list.Add(csv);
                                    }
                                }

                                // FillDataTable turns the list of CsvData into a DataTable, which
                                // dt2csv then writes to the chosen file.
                                DataTable excels = hanlder.FillDataTable(list);
                                CsvHelper.dt2csv(excels, FileName);

                                MsgOpenFile msgSaveFile = new MsgOpenFile(this.FindResource("msgSaveFileOK") as string);
                                msgSaveFile.Owner = ownerWindow;
                                msgSaveFile.ShowDialog();
                            }

                            break;
                        default:
                            string strMsgOpen = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgOpen = new MsgOpenFile(strMsgOpen);
                            msgOpen.Owner = ownerWindow;
                            msgOpen.ShowDialog();
                            break;
                    }
                    break;
                case "btnSaveExcel":
                    var selectedProjectsSaveExcel = projects.Where(o => o.IsSelected == true);
                    switch (selectedProjectsSaveExcel.Count())
                    {
                        case 0:
                            string strMsg = this.FindResource("MsgNoneFile") as string;
                            MsgOpenFile noneFile = new MsgOpenFile(strMsg);
                            noneFile.Owner = ownerWindow;
                            noneFile.ShowDialog();
                            break;
                        case 1:
                            Microsoft.Win32.SaveFileDialog dlgExcelSave = new Microsoft.Win32.SaveFileDialog();
                            dlgExcelSave.Filter = "*.xlsx|*.xlsx";

                            if (dlgExcelSave.ShowDialog() == true)
                            {
                                string FileName = dlgExcelSave.FileName;

                                StorageProjectClass selectPro = selectedProjectsSaveExcel.ElementAt(0);
                                var tempStoreData = ownerWindow.dbManager.QueryRecordData(dataType, selectPro);

                                ModelHandler<CsvData> hanlder = new ModelHandler<CsvData>();
                                List<CsvData> list = new List<CsvData>();

                                //导出Excel
                                //第一行 开始日期时间 结束日期时间
                                int Rank = tempStoreData.Count();
                                // Rank is the number of groups, and the first group's entry count
                                // decides how many data rows the sheet gets. The first group must
                                // exist; if it is empty, no data rows are written.
                                int ClusterCount = tempStoreData[0].Count();

                                // A single header row carries the project's start and end date and
                                // time.
                                DataTable excelHeader = new DataTable();

                                excelHeader.Columns.Add(this.FindResource("lblExcelStartDate") as string);
                                excelHeader.Columns.Add(this.FindResource("lblExcelStartTime") as string);
                                excelHeader.Columns.Add(this.FindResource("lblExcelEndDate") as string);
                                excelHeader.Columns.Add(this.FindResource("lblExcelEndTime") as string);

                                DataRow headerRow = excelHeader.NewRow();
                                headerRow[0] = selectPro.StartTime.ToString("yyyy/MM/dd");
                                headerRow[1] = selectPro.StartTime.ToString("HH:mm:ss");
                                headerRow[2] = selectPro.EndTime.ToString("yyyy/MM/dd");
                                headerRow[3] = selectPro.EndTime.ToString("HH:mm:ss");
                                excelHeader.Rows.Add(headerRow);

                                //确定数据表的结构
                                DataTable excelData = new DataTable();
                                // Two columns for date and time, then four columns per group. A
                                // group with entries is labelled by the Name of its first entry,
                                // and an empty one by its position, so group 3 gives "3 A" to "3
                                // N".
                                excelData.Columns.Add(this.FindResource("lblExcelDate") as string);
                                excelData.Columns.Add(this.FindResource("lblExcelTime") as string);
                                foreach (var v in tempStoreData)
                                {
                                    if (v.Count > 0)
                                    {
                                        excelData.Columns.Add(v[0].Name + " A");
                                        excelData.Columns.Add(v[0].Name + " B");
                                        excelData.Columns.Add(v[0].Name + " C");
                                        excelData.Columns.Add(v[0].Name + " N");
                                    }
                                    else
                                    {
                                        int groupNo = tempStoreData.IndexOf(v);
                                        excelData.Columns.Add(groupNo + " A");
                                        excelData.Columns.Add(groupNo + " B");
                                        excelData.Columns.Add(groupNo + " C");
                                        excelData.Columns.Add(groupNo + " N");
                                    }
                                }

                                //填充excel表格中值
                                for (int i = 0; i < ClusterCount; i++)
                                {
                                    DataRow row = excelData.NewRow();
                                    row[0] = tempStoreData[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                    row[1] = tempStoreData[0][i].TimeStamp.ToString("HH:mm:ss");
                                    for (int k = 0; k < Rank; k++)
                                    {
                                        if (i >= tempStoreData[k].Count) continue;
                                        // Group k fills columns k*4+2 to k*4+5, after the two date
                                        // and time columns. Group 0 fills columns 2 to 5 and group
                                        // 1 fills 6 to 9.
                                        row[k * 4 + 2] = tempStoreData[k][i].Value1;
                                        row[k * 4 + 0 + 3] = tempStoreData[k][i].Value2;
                                        row[k * 4 + 1 + 3] = tempStoreData[k][i].Value3;
                                        row[k * 4 + 2 + 3] = tempStoreData[k][i].Value4;
                                    }

                                    excelData.Rows.Add(row);
                                }

                                // Writes the header table and the data table together into the
                                // chosen .xlsx file.
                                NPOIHelper.ExportCustomExcel(excelHeader, excelData, FileName);

                                MsgOpenFile msgSaveFileExcel = new MsgOpenFile(this.FindResource("msgSaveFileOK") as string);
                                msgSaveFileExcel.Owner = ownerWindow;
                                msgSaveFileExcel.ShowDialog();
                            }
                            break;
                        default:
                            string strMsgExcel = this.FindResource("MsgOpenFile") as string;
                            MsgOpenFile msgOpenExcel = new MsgOpenFile(strMsgExcel);
                            msgOpenExcel.Owner = ownerWindow;
                            msgOpenExcel.ShowDialog();
                            break;
                    }
                    break;
                case "btnPDF":
                    try
                    {
                        Harmonic harmPDF = new Harmonic();
                        Dictionary<int, List<double>> harmA = new Dictionary<int, List<double>>();
                        Dictionary<int, List<double>> harmB = new Dictionary<int, List<double>>();
                        Dictionary<int, List<double>> harmC = new Dictionary<int, List<double>>();

                        // Keys run from -1 to 25, 27 lists per phase. Key -1 holds THD, key 0 the
                        // fundamental, and keys 2 to 25 the harmonic orders; nothing is added
                        // under key 1.
                        for (int i = -1; i < 26; i++)
                        {
                            harmA.Add(i, new List<double>());
                            harmB.Add(i, new List<double>());
                            harmC.Add(i, new List<double>());
                        }

                        // Nothing happens unless the report dialog returns true and a file is then
                        // chosen. The default file name contains the current time formatted with
                        // hyphens.
                        WinHarmReport window = new WinHarmReport();
                        window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        if (window.ShowDialog() == true)
                        {
                            //确定好保存路径和文件名字以及功率范围
                            SaveFileDialog dialogPDF = new SaveFileDialog();
                            dialogPDF.Filter = "*.pdf|*.pdf";
                            dialogPDF.FileName = string.Format("Report {0}.pdf", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));

                            if (dialogPDF.ShowDialog() == true)
                            {
                                // The voltage grade is taken from the combo position, so the order
                                // of the combo items must match the order of the Utility_Grid_V
                                // values.
                                Utility_Grid_V type = (Utility_Grid_V)window.cboVolt.SelectedIndex;
                                GBLibrary.ValueType valueType = GBLibrary.ValueType.Voltage;
                                pdfWrite.strWorkMode = window.txtWorkMode.Text;
                                pdfWrite.strPosition = window.txtPosition.Text;
                                pdfWrite.strTime = window.txtTime.Text;
                                pdfWrite.strMinCapacity = window.txtMinCapacity.Text;
                                pdfWrite.strBaseCapacity = window.txtBaseCapacity.Text;
                                pdfWrite.strProtocolCapacity = window.txtProtocolCapacity.Text;
                                pdfWrite.strDeviceCapacity = window.txtDeviceCapacity.Text;
                                pdfWrite.strCT = window.txtCT.Text;
                                pdfWrite.strPT = window.txtPT.Text;
                                pdfWrite.strLine = window.txtLine.Text;
                                pdfWrite.strVolt = (window.cboVolt.SelectedItem as ComboBoxItem).Content.ToString();

                                //装配数据
                                switch (CurrentProject.Type)
                                {
                                    case (int)TableType.Record:
                                        valueType = GBLibrary.ValueType.Voltage;
                                        // Each group is placed by the Name of its first entry,
                                        // which exists because empty groups were dropped when the
                                        // project opened. Harmonic groups above order 25 and
                                        // groups with other names are not used in the report.
                                        for (int i = 0; i < storageData.Count; i++)
                                        {
                                            switch (storageData[i][0].Name)
                                            {
                                                case "Vfund":
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[0].Add(storageData[i][j].Value1d);
                                                        harmB[0].Add(storageData[i][j].Value2d);
                                                        harmC[0].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                                case "Volt THD%r":
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[-1].Add(storageData[i][j].Value1d);
                                                        harmB[-1].Add(storageData[i][j].Value2d);
                                                        harmC[-1].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                                case "Volt H2":
                                                case "Volt H3":
                                                case "Volt H4":
                                                case "Volt H5":
                                                case "Volt H6":
                                                case "Volt H7":
                                                case "Volt H8":
                                                case "Volt H9":
                                                case "Volt H10":
                                                case "Volt H11":
                                                case "Volt H12":
                                                case "Volt H13":
                                                case "Volt H14":
                                                case "Volt H15":
                                                case "Volt H16":
                                                case "Volt H17":
                                                case "Volt H18":
                                                case "Volt H19":
                                                case "Volt H20":
                                                case "Volt H21":
                                                case "Volt H22":
                                                case "Volt H23":
                                                case "Volt H24":
                                                case "Volt H25":
                                                    // "Volt H7" with "Volt H" removed gives key 7.
                                                    // Value1d, Value2d and Value3d feed phases A, B and
                                                    // C, and Value4d is not part of the report.
                                                    int Vrank = int.Parse(storageData[i][0].Name.Remove(0, 6));
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[Vrank].Add(storageData[i][j].Value1d);
                                                        harmB[Vrank].Add(storageData[i][j].Value2d);
                                                        harmC[Vrank].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case (int)TableType.Oscill:
                                        // Oscill projects are reported as current, using the
                                        // Afund, Amp THD%r and Amp H2 to H25 groups.
                                        valueType = GBLibrary.ValueType.Current;
                                        for (int i = 0; i < storageData.Count; i++)
                                        {
                                            switch (storageData[i][0].Name)
                                            {
                                                case "Afund":
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[0].Add(storageData[i][j].Value1d);
                                                        harmB[0].Add(storageData[i][j].Value2d);
                                                        harmC[0].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                                case "Amp THD%r":
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[-1].Add(storageData[i][j].Value1d);
                                                        harmB[-1].Add(storageData[i][j].Value2d);
                                                        harmC[-1].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                                case "Amp H2":
                                                case "Amp H3":
                                                case "Amp H4":
                                                case "Amp H5":
                                                case "Amp H6":
                                                case "Amp H7":
                                                case "Amp H8":
                                                case "Amp H9":
                                                case "Amp H10":
                                                case "Amp H11":
                                                case "Amp H12":
                                                case "Amp H13":
                                                case "Amp H14":
                                                case "Amp H15":
                                                case "Amp H16":
                                                case "Amp H17":
                                                case "Amp H18":
                                                case "Amp H19":
                                                case "Amp H20":
                                                case "Amp H21":
                                                case "Amp H22":
                                                case "Amp H23":
                                                case "Amp H24":
                                                case "Amp H25":
                                                    int Arank = int.Parse(storageData[i][0].Name.Remove(0, 5));
                                                    for (int j = 0; j < storageData[i].Count; j++)
                                                    {
                                                        harmA[Arank].Add(storageData[i][j].Value1d);
                                                        harmB[Arank].Add(storageData[i][j].Value2d);
                                                        harmC[Arank].Add(storageData[i][j].Value3d);
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                }

                                //计算指标
                                AVHarmReport reportA = harmPDF.GetReport(type, valueType, PhaseType.APhase, harmA);
                                AVHarmReport reportB = harmPDF.GetReport(type, valueType, PhaseType.BPhase, harmB);
                                AVHarmReport reportC = harmPDF.GetReport(type, valueType, PhaseType.CPhase, harmC);

                                //生成pdf
                                if (valueType == GBLibrary.ValueType.Voltage)
                                {
                                    pdfWrite.CreatVoltPDF(dialogPDF.FileName, reportA, reportB, reportC);
                                }
                                else
                                {
                                    pdfWrite.CreatCurrentPDF(dialogPDF.FileName, reportA, reportB, reportC);
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    break;
                case "btnLogSelect":
                    // This only sets IsSelected; pressing it again does not clear the selection.
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                case "btnDelete":
                    // projects is not changed inside the loop, so re-running the lazy filter on
                    // each pass gives the same sequence. The list is reloaded from the database
                    // only after every delete has run.
                    var selectedProjectsDelete = projects.Where(o => o.IsSelected == true);
                    for (int i = 0; i < selectedProjectsDelete.Count(); i++)
                    {
                        StorageProjectClass temp = selectedProjectsDelete.ElementAt(i);
                        ownerWindow.dbManager.DelectProject(dataType, temp);
                    }

                    //重载波形列表
                    LoadRecordProject();
                    break;
                case "btnReturn":
                    tabView.IsSelected = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Calls ALLZedControlClear, which empties the point lists and adds a fresh set of four
        /// curves.
        /// </summary>
        public void LoadRecordData(List<List<HoleRow>> recordData, int index)
        {
            /*清理图表数据*/
            ALLZedControlClear();
        }

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// 界面重绘
        /// </summary>
        public override void UpdateUI()
        {
            // The base update runs first, then the curve and cursor colours, and then the chart
            // colours.
            base.UpdateUI();
            /*颜色*/
            UpdataColor();
            /*图表颜色*/
            UpdataZedGraphColor();
        }

        public void UpdataColor()
        {
            /*曲线颜色*/
            SolidColorBrush redBrush = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush greenBrush = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush blueBrush = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush whiteBrush = this.FindResource("ColorL4") as SolidColorBrush;

            System.Drawing.Color tempRedColor = System.Drawing.Color.FromArgb(redBrush.Color.A, redBrush.Color.R, redBrush.Color.G, redBrush.Color.B);
            System.Drawing.Color tempGreenColor = System.Drawing.Color.FromArgb(greenBrush.Color.A, greenBrush.Color.R, greenBrush.Color.G, greenBrush.Color.B);
            System.Drawing.Color tempBlueColor = System.Drawing.Color.FromArgb(blueBrush.Color.A, blueBrush.Color.R, blueBrush.Color.G, blueBrush.Color.B);
            System.Drawing.Color tempWhiteColor = System.Drawing.Color.FromArgb(whiteBrush.Color.A, whiteBrush.Color.R, whiteBrush.Color.G, whiteBrush.Color.B);

            myCurveAll1.Color = tempRedColor;
            myCurveAll2.Color = tempGreenColor;
            myCurveAll3.Color = tempBlueColor;
            myCurveAll4.Color = tempWhiteColor;

            SolidColorBrush penBrush = this.FindResource("DarkPenColor") as SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(penBrush.Color.A, penBrush.Color.R, penBrush.Color.G, penBrush.Color.B);
        }

        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(zedGraphAll); //图表颜色
        }

        private void BasePage_MouseMove(object sender, MouseEventArgs e)
        {

        }

        //截图
        private void btnSnapshot_Click(object sender, RoutedEventArgs e)
        {
            // Requests that come within one second of the last snapshot taken are ignored and do
            // not move the timestamp. A click 0.6 s after a snapshot does nothing, and one 1.2 s
            // after it saves.
            TimeSpan ts = DateTime.Now.Subtract(LastSnapshotDateTime);
            if (ts.TotalMilliseconds > 1000)
            {
                LastSnapshotDateTime = DateTime.Now;

                string filePath = Common.CurrentFilePath + "\\" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg";
                // The page is first saved to temp1.jpg and then loaded as a bitmap, so the chart
                // image can be drawn on top of it.
                Common.SaveImageToFile(this.borderPng, tempPath + "temp1.jpg");
                System.Drawing.Bitmap bmap1 = new System.Drawing.Bitmap(tempPath + "temp1.jpg");
                // The chart is painted from ZedGraph's own image at the position of the wfiTest
                // host inside borderPng.
                System.Drawing.Bitmap bmap2 = (System.Drawing.Bitmap)zedGraphAll.GetImage();
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmap1);
                var point = wfiTest.TranslatePoint(new Point(), borderPng);
                // WPF sizes are in 1/96-inch units, while the bitmap is in pixels. The non-public
                // DpiX and Dpi properties are read by reflection to scale them: at 144 dpi, an
                // offset of 100 becomes 150 pixels.
                int DpiX = (int)typeof(System.Windows.SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                int Dpi = (int)typeof(System.Windows.SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                g.DrawImage(bmap2, (float)(point.X * DpiX / 96), (float)(point.Y * Dpi / 96), (float)(wfiTest.ActualWidth * DpiX / 96), (float)(wfiTest.ActualHeight * Dpi / 96));
                g.Save();
                g.Dispose();

                // The file name comes from the current time, so snapshots taken in different
                // seconds do not overwrite each other.
                bmap1.Save(filePath);
                // A bitmap loaded from a file keeps that file open until it is disposed, so bmap1
                // must be disposed before the next snapshot can overwrite temp1.jpg.
                bmap1.Dispose();
                bmap2.Dispose();

                string strMsgOpen = (this.FindResource("msgSaveJpgOK") as string) + filePath;
                MsgOpenFile msgOpen = new MsgOpenFile(strMsgOpen);
                msgOpen.Owner = ownerWindow;
                msgOpen.ShowDialog();
            }
        }

        private void btnZoomIn_Click(object sender, RoutedEventArgs e)
        {
            // Zooms the pane by a fraction of 0.05.
            zedGraphAll.ZoomPane(zedGraphAll.GraphPane, 0.05, new System.Drawing.PointF(), true);
        }

        private void btnZoomOut_Click(object sender, RoutedEventArgs e)
        {
            zedGraphAll.ZoomOut(zedGraphAll.GraphPane);
        }

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            // Returns the axes to their automatic scale and sets the X format to a full date and
            // time again, for use after zooming and whenever a project opens.
            zedGraphAll.RestoreScale(zedGraphAll.GraphPane);
            zedGraphAll.GraphPane.XAxis.Scale.Format = "yyyy/MM/dd HH:mm:ss";
            zedGraphAll.Refresh();
        }

        private void btnRMS_Checked(object sender, RoutedEventArgs e)
        {
            // Dispatches on the toggle's Name. btnA to btnN show curves 1 to 4 and their labels,
            // and the two scale toggles allow mouse zoom on the vertical or horizontal axis.
            FrameworkElement fe = sender as FrameworkElement;

            switch (fe.Name)
            {
                case "btnA":
                    myCurveAll1.IsVisible = true;
                    lblScopeL1.Visibility = Visibility.Visible;
                    break;
                case "btnB":
                    myCurveAll2.IsVisible = true;
                    lblScopeL2.Visibility = Visibility.Visible;
                    break;
                case "btnC":
                    myCurveAll3.IsVisible = true;
                    lblScopeL3.Visibility = Visibility.Visible;
                    break;
                case "btnN":
                    myCurveAll4.IsVisible = true;
                    lblScopeL4.Visibility = Visibility.Visible;
                    break;
                case "btnVScale":
                    zedGraphAll.IsEnableVZoom = true;
                    break;
                case "btnHScale":
                    zedGraphAll.IsEnableHZoom = true;
                    break;
                default:
                    break;
            }
            zedGraphAll.Refresh();
        }

        private void btnFilterData_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            string Name = fe.Name;
            // The Name is "btn" followed by the group index, so "btn12" gives 12. That index is
            // saved in btnIndex for the combo handlers.
            int rank = int.Parse(Name.Remove(0, 3));
            btnIndex = rank;
            btnSelectName = storageData[rank][0].NickName;
            // The branch depends on the NickName of the group's first entry, while the button
            // itself was chosen by the last entry's Name. A harmonic group passes its combo's
            // position as the offset, so SelectedItem must not be null there.
            if (btnSelectName.Contains("Volt H"))
            {
                btnSelectName = "Volt Harmonic " + cboVoltH.SelectedItem.ToString();
                FilterData(rank, cboVoltH.SelectedIndex);
            }
            else if (btnSelectName.Contains("Amp H"))
            {
                btnSelectName = "Amp Harmonic " + cboAmpH.SelectedItem.ToString();
                FilterData(rank, cboAmpH.SelectedIndex);
            }
            else
            {
                FilterData(rank);
            }
        }

        /// <summary>
        /// Shows group index + harmIndex in the labels, the grid and the chart. With the H1 group
        /// at index 5 and the combo on its fourth item, group 8 is shown.
        /// </summary>
        public void FilterData(int index, int harmIndex = 0)
        {
            int row = storageData.Last().Count;

            holeRow2s.Clear();

            int newIndex = index + harmIndex;

            // Max, min and average per column are computed only for a non-empty group, each shown
            // with two decimals. The current-value labels are set to dashes.
            if (storageData[newIndex].Count != 0)
            {
                lblRecordTitle.Content = btnSelectName;

                /*显示标签*/
                lblL1Max.Content = storageData[newIndex].Max(o => o.Value1d).ToString("F2");
                lblL1Min.Content = storageData[newIndex].Min(o => o.Value1d).ToString("F2");
                lblL1Avg.Content = storageData[newIndex].Average(o => o.Value1d).ToString("F2");
                lblL1Cur.Content = "----";

                lblL2Max.Content = storageData[newIndex].Max(o => o.Value2d).ToString("F2");
                lblL2Min.Content = storageData[newIndex].Min(o => o.Value2d).ToString("F2");
                lblL2Avg.Content = storageData[newIndex].Average(o => o.Value2d).ToString("F2");
                lblL2Cur.Content = "----";

                lblL3Max.Content = storageData[newIndex].Max(o => o.Value3d).ToString("F2");
                lblL3Min.Content = storageData[newIndex].Min(o => o.Value3d).ToString("F2");
                lblL3Avg.Content = storageData[newIndex].Average(o => o.Value3d).ToString("F2");
                lblL3Cur.Content = "----";

                lblLNMax.Content = storageData[newIndex].Max(o => o.Value4d).ToString("F2");
                lblLNMin.Content = storageData[newIndex].Min(o => o.Value4d).ToString("F2");
                lblLNAvg.Content = storageData[newIndex].Average(o => o.Value4d).ToString("F2");
                lblLNCur.Content = "----";
            }


            for (int i = 0; i < storageData[newIndex].Count; i++)
            {
                // Each value is rounded by formatting to two decimals and parsing the result back,
                // so 3.14159 becomes 3.14. Both steps use the current culture, so the round trip
                // is consistent.
                HoleRow2 row2 = new HoleRow2()
                {
                    StrValue = new string[4],
                    Value1d = new double[4]
                };
                row2.StrValue[0] = storageData[newIndex][i].NickName + "-1";
                row2.Value1d[0] = double.Parse(storageData[newIndex][i].Value1d.ToString("F2"));
                row2.StrValue[1] = storageData[newIndex][i].NickName + "-2";
                row2.Value1d[1] = double.Parse(storageData[newIndex][i].Value2d.ToString("F2"));
                row2.StrValue[2] = storageData[newIndex][i].NickName + "-3";
                row2.Value1d[2] = double.Parse(storageData[newIndex][i].Value3d.ToString("F2"));
                row2.StrValue[3] = storageData[newIndex][i].NickName + "-4";
                row2.Value1d[3] = double.Parse(storageData[newIndex][i].Value4d.ToString("F2"));
                row2.TimeStamp = storageData[newIndex][i].TimeStamp;
                holeRow2s.Add(row2);
            }

            //改变列名称
            dataTestAll.Columns.Clear();
            dataTestAll.ItemsSource = holeRow2s;

            DataGridTextColumn dgtcolData = new DataGridTextColumn();
            dgtcolData.Header = this.FindResource("lblDate3") as string;
            Binding bindData = new Binding("TimeStamp");
            bindData.Converter = this.FindResource("dateConvter") as System.Windows.Data.IValueConverter;
            dgtcolData.Binding = bindData;
            dgtcolData.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
            dgtcolData.CellStyle = this.FindResource("ReDataGridCell") as Style;
            dgtcolData.IsReadOnly = true;
            dgtcolData.Width = 150;
            dataTestAll.Columns.Add(dgtcolData);

            DataGridTextColumn dgtcolTime = new DataGridTextColumn();
            dgtcolTime.Header = this.FindResource("lblTime3") as string;
            Binding bindTime = new Binding("TimeStamp");
            bindTime.Converter = this.FindResource("timeConvter") as System.Windows.Data.IValueConverter;
            dgtcolTime.Binding = bindTime;
            dgtcolTime.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
            dgtcolTime.CellStyle = this.FindResource("ReDataGridCell") as Style;
            dgtcolTime.IsReadOnly = true;
            dgtcolTime.Width = 150;
            dataTestAll.Columns.Add(dgtcolTime);

            // Each value column binds to one slot of Value1d, and its header is the first row's
            // NickName plus "-1" to "-4". This needs at least one row, which the removal of empty
            // groups at open time provides.
            for (int i = 0; i < 4; i++)
            {
                DataGridTextColumn dgtc1 = new DataGridTextColumn();
                dgtc1.Header = holeRow2s[0].StrValue[i];
                dgtc1.Binding = new Binding($"Value1d[{i}]");
                dgtc1.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
                dgtc1.CellStyle = this.FindResource("ReDataGridCell") as Style;
                dgtc1.IsReadOnly = true;
                dgtc1.Width = 100;
                dataTestAll.Columns.Add(dgtc1);
            }

            /*显示图表*/
            DrawZedGraphAll();
        }

        /// <summary>
        /// Only acts when a volt harmonic radio is current; with "Amp Harmonic" selected, changing
        /// this combo does nothing. A SelectedIndex of -1 means no item is selected, and the early
        /// return keeps that from becoming a negative offset.
        /// </summary>
        private void CboVoltH_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (btnSelectName.Contains("Volt H"))
            {
                ComboBox cbo = sender as ComboBox;
                if (cbo.SelectedIndex == -1) return;
                btnSelectName = "Volt Harmonic " + cbo.SelectedItem.ToString();
                FilterData(btnIndex, cbo.SelectedIndex);
            }
        }

        private void CboAmpH_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors the volt handler for the amp combo, with btnIndex as the base group and the
            // combo position as the offset.
            if (btnSelectName.Contains("Amp H"))
            {
                ComboBox cbo = sender as ComboBox;
                if (cbo.SelectedIndex == -1) return;
                btnSelectName = "Amp Harmonic " + cbo.SelectedItem.ToString();
                FilterData(btnIndex, cbo.SelectedIndex);
            }
        }

        private void btnRMS_UnChecked(object sender, RoutedEventArgs e)
        {
            // Mirrors btnRMS_Checked: it hides the matching curve and label, or turns off mouse
            // zoom on one axis, then repaints.
            FrameworkElement fe = sender as FrameworkElement;

            switch (fe.Name)
            {
                case "btnA":
                    myCurveAll1.IsVisible = false;
                    lblScopeL1.Visibility = Visibility.Collapsed;
                    break;
                case "btnB":
                    myCurveAll2.IsVisible = false;
                    lblScopeL2.Visibility = Visibility.Collapsed;
                    break;
                case "btnC":
                    myCurveAll3.IsVisible = false;
                    lblScopeL3.Visibility = Visibility.Collapsed;
                    break;
                case "btnN":
                    myCurveAll4.IsVisible = false;
                    lblScopeL4.Visibility = Visibility.Collapsed;
                    break;
                case "btnVScale":
                    zedGraphAll.IsEnableVZoom = false;
                    break;
                case "btnHScale":
                    zedGraphAll.IsEnableHZoom = false;
                    break;
                default:
                    break;
            }
            zedGraphAll.Refresh();
        }
    }
}
