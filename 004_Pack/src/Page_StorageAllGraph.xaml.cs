/*
 * Lists the stored measurement sessions of one table type, opens a single checked session into a
 * graph with one toggle button per data column, and exports sessions as CSV or Excel files or as
 * PDF reports built through the GBLibrary and PQ types. Opening a session in btnLogOpen_Click
 * fills storageData, dataGraphConfigs and CurrentProject. btnDraw_Click hands the first two to
 * drawControl by reference, and the toggle, combo box and scroll bar handlers change them and
 * redraw. The PDF, EN50160 and summary reports read storageData and CurrentProject, so a session
 * must be opened first. The CSV and Excel exports query the checked session again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Pack
{
    /// <summary>
    /// Page_StorageAllGraph.xaml 的交互逻辑
    /// </summary>
    public partial class Page_StorageAllGraph : BasePage
    {
        /// <summary>
        /// Pen color in System.Drawing form. UpdataColor rebuilds it from the DarkPenColor brush
        /// each time UpdateUI runs, so it follows the current theme resources.
        /// </summary>
        public System.Drawing.Color PenColor;

        /// <summary>
        /// Owner window passed to the constructor. Its dbManager serves every project and record
        /// query and every delete on this page, and it is set as Owner of each message dialog the
        /// page shows.
        /// </summary>
        private WinStorage ownerWindow = null;

        private DateTime preSampleTimer = DateTime.Now;


        /// <summary>
        /// Copies of the last stored row of each column of the opened session, with its name, nick
        /// name and four values. Opening a session clears and refills it.
        /// </summary>
        public ObservableCollection<HoleRow> holeRows = new ObservableCollection<HoleRow>();
        /// <summary>
        /// Sessions of dataType shown in listProject, which binds to this same collection. The
        /// handlers read IsSelected on its items to learn which sessions are checked.
        /// </summary>
        public ObservableCollection<StorageProjectClass> projects = new ObservableCollection<StorageProjectClass>();
        /// <summary>
        /// Cleared when a session is opened and handed to drawControl by btnDraw_Click; this page
        /// adds no rows to it itself.
        /// </summary>
        public ObservableCollection<HoleRow2> holeRow2s = new ObservableCollection<HoleRow2>();

        private DateTime StartTime = DateTime.Now;
        private DateTime EndTime = DateTime.Now.AddSeconds(61);
        private int storageCount = 60;

        /// <summary>
        /// Columns of the opened session. Each inner list holds the rows of one quantity in stored
        /// order. drawControl receives this same list, and the toggle buttons index it by the
        /// number in their names.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Session opened last. It stays null until exactly one session has been opened, and the
        /// PDF, EN50160 and summary reports read its type, rated values, sample rate and times.
        /// </summary>
        private StorageProjectClass CurrentProject = null;
        /// <summary>
        /// One writer kept for the life of the page. Each harmonic PDF export overwrites all of its
        /// header strings before writing, so no values carry over between exports.
        /// </summary>
        GBLibrary.PDFWriter pdfWrite = new GBLibrary.PDFWriter();

        private int CurrentIndex = 0;
        private int ColumnIndex = 0;
        /// <summary>
        /// Column index of the toggle button clicked last. The harmonic combo box handlers pass it
        /// to FilterData when the chosen order changes.
        /// </summary>
        private int btnIndex = 0;
        /// <summary>
        /// Label of the last clicked column. Harmonic columns store it as "Volt Harmonic N" or "Amp
        /// Harmonic N". Those strings still contain "Volt H" or "Amp H", so later combo box changes
        /// pass the checks in their handlers.
        /// </summary>
        private string btnSelectName = "";
        private bool updateZedLine = false;
        /// <summary>
        /// Table type fixed by the constructor. Every dbManager query and delete on this page
        /// passes it, so the page only ever sees sessions of this one type.
        /// </summary>
        private TableType dataType = TableType.Inrush;

        /// <summary>
        /// Builds the page for one table type. It creates the snapshot temp folder, binds the
        /// session list and picks the title resource and report buttons for the type. It then loads
        /// the sessions and applies the color theme.
        /// </summary>
        public Page_StorageAllGraph(WinStorage mainWindow, TableType tableType)
        {
            InitializeComponent();

            // Snapshot work folder, a temp folder under the user's local application data.
            // btnSnapshot_Click writes its two part images here before joining them into one file.
            tempPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\temp\";
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }

            // Zero height keeps both tab headers out of view. The page switches tabs in code by
            // setting IsSelected: btnLogOpen_Click shows the graph tab and btnReturn goes back to
            // the list.
            tabView.Height = 0;
            tabAllGraph.Height = 0;
            listProject.ItemsSource = projects;

            ownerWindow = mainWindow;
            dataType = tableType;

            // EN50160 stays hidden unless the type is Record and the matching CustomConfig flag is
            // on. Only the Record case can make btnSummary visible here.
            btnEN50160.Visibility = Visibility.Collapsed;
            switch (tableType)
            {
                case TableType.Inrush:
                    lblTitleRecord.Content = FindResource("TitleInrush") as string;
                    break;
                case TableType.Dips:
                    lblTitleRecord.Content = FindResource("TitleDips") as string;

                    break;
                case TableType.Transient:
                    lblTitleRecord.Content = FindResource("TitleTransient") as string;

                    break;
                case TableType.Record:
                    lblTitleRecord.Content = FindResource("TitleRecord") as string;
                    if (CustomConfig.EN50160Report)
                    {
                        btnEN50160.Visibility = Visibility.Visible;
                    }
                    if (CustomConfig.SummaryReport)
                    {
                        btnSummary.Visibility = Visibility.Visible;
                    }
                    break;
                case TableType.Oscill:
                    lblTitleRecord.Content = FindResource("TitleOscill") as string;
                    break;
                default:
                    break;
            }
            // A failed query is shown in a message box instead of ending the constructor with an
            // exception. The page then still opens with an empty list, and UpdateUI still runs.
            try
            {
                LoadRecordProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            UpdateUI();
        }

        /// <summary>
        /// Refills the bound collection in place rather than replacing it, so listProject, whose
        /// ItemsSource is this collection, updates on its own. btnDelete calls it again after
        /// deleting.
        /// </summary>
        private void LoadRecordProject()
        {
            projects.Clear();

            List<StorageProjectClass> list = ownerWindow.dbManager.QueryProject(dataType);
            foreach (var item in list)
            {
                projects.Add(item);
            }
        }

        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("--------------------------sdfasdfsdafsdfsd");
        }

        private void ALLZedControlClear()
        {
            System.Windows.Media.SolidColorBrush color1 = FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color2 = FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color3 = FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color4 = FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;
            System.Drawing.Color c1 = System.Drawing.Color.FromArgb(color1.Color.A, color1.Color.R, color1.Color.G, color1.Color.B);
            System.Drawing.Color c2 = System.Drawing.Color.FromArgb(color2.Color.A, color2.Color.R, color2.Color.G, color2.Color.B);
            System.Drawing.Color c3 = System.Drawing.Color.FromArgb(color3.Color.A, color3.Color.R, color3.Color.G, color3.Color.B);
            System.Drawing.Color c4 = System.Drawing.Color.FromArgb(color4.Color.A, color4.Color.R, color4.Color.G, color4.Color.B);
        }

        /// <summary>
        /// Shared click handler that branches on the sender's Name, so each button's name must
        /// match one of the case labels; other names do nothing. Open, save and the exports act
        /// only when exactly one session is checked, and show a message when none or several are.
        /// Delete acts on every checked session.
        /// </summary>
        private void btnLogOpen_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement fm = sender as FrameworkElement;
            switch (fm.Name)
            {
                case "btnLogOpen":

                    // Lazy query over projects: Count and ElementAt each run it again. Nothing
                    // changes projects in between, so both see the same checked sessions.
                    var list = projects.Where(o => o.IsSelected);

                    switch (list.Count())
                    {
                        case 0:


                            string title = FindResource("MsgNoneFile") as string;
                            MsgOpenFile messageShow0 = new MsgOpenFile(title);
                            messageShow0.Owner = ownerWindow;
                            messageShow0.ShowDialog();

                            break;
                        case 1:
                            // Everything from a previously opened session is cleared first, so
                            // buttons, configs, rows and the panel are rebuilt only from the new
                            // session.
                            holeRows.Clear();
                            holeRow2s.Clear();
                            staDataAll.Children.Clear();
                            dataGraphConfigs.Clear();
                            ColumnIndex = 0;
                            CurrentIndex = 0;
                            var item = list.ElementAt(0);
                            // CurrentProject is set here, and the reports read it later together
                            // with the storageData loaded next.
                            CurrentProject = item;
                            // Empty columns are left out, so the reports never read a column
                            // without rows.
                            storageData = ownerWindow.dbManager.QueryRecordData(dataType, item).Where(g => g.Count != 0).ToList();

                            // count advances once per column, including harmonic orders H2 to H50
                            // that get no button of their own. A button named "btn" + count
                            // therefore carries its column's position in storageData, and the
                            // click handlers index storageData with it.
                            int count = 0;
                            foreach (var datalog in storageData)
                            {
                                // Last stored row of the column. Its name and four values are
                                // copied into a new HoleRow in holeRows.
                                HoleRow hole = datalog.Last();
                                holeRows.Add(new HoleRow { Name = hole.Name, NickName = hole.NickName, Value1 = hole.Value1, Value2 = hole.Value2, Value3 = hole.Value3, Value4 = hole.Value4 });

                                // The column name decides the controls. Volt H1 and Amp H1 each
                                // get a harmonic toggle button and a combo box of orders, and H2
                                // to H50 only add their order to that combo box. Every other
                                // column gets a plain toggle button captioned with its name. Each
                                // toggle button comes with one DataGraphConfig, so configs and
                                // buttons stay in the same order and count.
                                switch (hole.Name)
                                {
                                    case "Volt H1":
                                        {
                                            DataGraphConfig cfg = new DataGraphConfig();
                                            cfg.Name = hole.Name;
                                            dataGraphConfigs.Add(cfg);

                                            // Checked and Unchecked share one handler. It reads
                                            // the state of every button in the panel, so either
                                            // change rebuilds the shown series and redraws.
                                            ToggleButton toggleButton = new ToggleButton();
                                            toggleButton.Style = FindResource("DarkToggleBtn") as System.Windows.Style;
                                            toggleButton.Width = 100;
                                            toggleButton.Height = 25;
                                            toggleButton.Name = "btn" + count;
                                            toggleButton.Content = "Volt Harmonic";
                                            toggleButton.Margin = new Thickness(5);
                                            toggleButton.Checked += btnFilterData_Checked;
                                            toggleButton.Unchecked += btnFilterData_Checked;
                                            this.staDataAll.Children.Add(toggleButton);

                                            // A new combo box replaces any left from an earlier
                                            // session. Its first item is order 1, and higher
                                            // orders are appended later in this loop. Volt H1 must
                                            // therefore come before Volt H2 to Volt H50 in
                                            // storageData, or those cases find no combo box to add
                                            // to.
                                            cboVoltH = new ComboBox();
                                            cboVoltH.Width = 100;
                                            cboVoltH.Height = 25;
                                            cboVoltH.Name = "cboVoltH";
                                            // Removes the six characters of "Volt H": "Volt H1"
                                            // leaves "1", which parses to 1.
                                            int VoltH = int.Parse(hole.Name.Remove(0, 6).ToString());

                                            cboVoltH.Items.Add(VoltH);
                                            cboVoltH.SelectedIndex = 0;
                                            cboVoltH.Margin = new Thickness(5);
                                            cboVoltH.Style = FindResource("DarkCombox") as System.Windows.Style;
                                            cboVoltH.SelectionChanged += CboVoltH_SelectionChanged;
                                            this.staDataAll.Children.Add(cboVoltH);
                                            break;
                                        }
                                    case "Amp H1":
                                        {
                                            DataGraphConfig cfg = new DataGraphConfig();
                                            cfg.Name = hole.Name;
                                            dataGraphConfigs.Add(cfg);

                                            ToggleButton toggleButton = new ToggleButton();
                                            toggleButton.Style = FindResource("DarkToggleBtn") as System.Windows.Style;
                                            toggleButton.Width = 100;
                                            toggleButton.Height = 25;
                                            toggleButton.Name = "btn" + count;
                                            toggleButton.Content = "Amp Harmonic";
                                            toggleButton.Margin = new Thickness(5);
                                            toggleButton.Checked += btnFilterData_Checked;
                                            toggleButton.Unchecked += btnFilterData_Checked;
                                            this.staDataAll.Children.Add(toggleButton);

                                            cboAmpH = new ComboBox();
                                            cboAmpH.Width = 100;
                                            cboAmpH.Height = 25;
                                            cboAmpH.Name = "cboAmpH";
                                            // Removes the five characters of "Amp H", so "Amp H1"
                                            // gives 1.
                                            int AmpH = int.Parse(hole.Name.Remove(0, 5).ToString());

                                            cboAmpH.Items.Add(AmpH);
                                            cboAmpH.SelectedIndex = 0;
                                            cboAmpH.Margin = new Thickness(5);
                                            cboAmpH.Style = FindResource("DarkCombox") as System.Windows.Style;
                                            cboAmpH.SelectionChanged += CboAmpH_SelectionChanged;
                                            this.staDataAll.Children.Add(cboAmpH);
                                            break;
                                        }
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
                                        {
                                            // "Volt H17" becomes 17. Orders are appended in the
                                            // order their columns arrive, so with H1, H2 and H3 in
                                            // that order, combo box index 2 holds order 3.
                                            int VoltH = int.Parse(hole.Name.Remove(0, 6).ToString());
                                            cboVoltH.Items.Add(VoltH);
                                            break;
                                        }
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
                                        {
                                            // Same as the voltage case with the five-character
                                            // "Amp H" prefix: "Amp H9" gives 9.
                                            int AmpH = int.Parse(hole.Name.Remove(0, 5).ToString());
                                            cboAmpH.Items.Add(AmpH);
                                            break;
                                        }
                                    default:
                                        {
                                            // Plain columns: the config Name equals the column
                                            // Name. FilterData finds these configs by that exact
                                            // match.
                                            DataGraphConfig cfg = new DataGraphConfig();
                                            cfg.Name = hole.Name;
                                            dataGraphConfigs.Add(cfg);

                                            ToggleButton toggleButton = new ToggleButton();
                                            toggleButton.Style = FindResource("DarkToggleBtn") as System.Windows.Style;
                                            toggleButton.Width = 100;
                                            toggleButton.Height = 25;
                                            toggleButton.Name = "btn" + count;
                                            toggleButton.Content = hole.Name;
                                            toggleButton.Margin = new Thickness(5);
                                            toggleButton.Checked += btnFilterData_Checked;
                                            toggleButton.Unchecked += btnFilterData_Checked;
                                            this.staDataAll.Children.Add(toggleButton);
                                            break;
                                        }
                                }
                                count++;
                            }

                            // Shows the graph tab and hands the new lists to drawControl before
                            // any button is checked.
                            tabAllGraph.IsSelected = true;
                            btnDraw_Click(null, new RoutedEventArgs());


                            // The PDF harmonic report is offered only for Record and Oscill
                            // sessions when the GBTReport flag is on. Other types hide the button.
                            switch (item.Type)
                            {
                                case (int)TableType.Record:
                                case (int)TableType.Oscill:
                                    {
                                        if (CustomConfig.GBTReport)
                                        {
                                            btnPDF.Visibility = Visibility.Visible;
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        btnPDF.Visibility = Visibility.Collapsed;
                                        break;
                                    }
                            }
                            // The first child is always a toggle button, because each branch that
                            // adds children adds its toggle button before its combo box, and
                            // configs are added in step. Checking it raises Checked, which runs
                            // btnFilterData_Checked and redraws with the first column shown.
                            if (this.staDataAll.Children.Count > 0)
                            {
                                dataGraphConfigs[0].IsShowGraph = true;
                                ToggleButton toggleInit = this.staDataAll.Children[0] as System.Windows.Controls.Primitives.ToggleButton;
                                toggleInit.IsChecked = true;
                            }
                            break;
                        default:


                            string title1 = FindResource("MsgOpenFile") as string;
                            MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                            messageShow1.Owner = ownerWindow;
                            messageShow1.ShowDialog();

                            break;
                    }


                    break;
                case "btnSave":
                    {
                        // The CSV export queries the checked session again rather than reading
                        // storageData. It exports the checked session even if another one is open,
                        // and it does not drop empty columns.
                        var list1 = projects.Where(o => o.IsSelected);

                        switch (list1.Count())
                        {
                            case 0:


                                string title = FindResource("MsgNoneFile") as string;
                                MsgOpenFile messageShow0 = new MsgOpenFile(title);
                                messageShow0.Owner = ownerWindow;
                                messageShow0.ShowDialog();

                                break;
                            case 1:
                                {

                                    Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                    saveFileDialog.Filter = "*.csv|*.csv";
                                    if (saveFileDialog.ShowDialog() == true)
                                    {
                                        var item = list1.ElementAt(0);
                                        // A local list that shadows the field, so exporting leaves
                                        // the opened session's data unchanged.
                                        List<List<HoleRow>> storageData = ownerWindow.dbManager.QueryRecordData(dataType, item);

                                        // One line for each stored sample of each group, date and
                                        // time in separate fields, as Page_StorageAll writes it.
                                        List<CsvData> ExportData = new List<CsvData>();
                                        foreach (List<HoleRow> rows in storageData)
                                        {
                                            foreach (HoleRow hole in rows)
                                            {
                                                ExportData.Add(new CsvData() { Name = hole.Name, A = hole.Value1, B = hole.Value2, C = hole.Value3, D = hole.Value4, Data = hole.TimeStamp.ToString("yyyy-MM-dd"), Time = hole.TimeStamp.ToString("HH:mm:ss") });
                                            }
                                        }
                                        // ModelHandler turns the list into a DataTable, and
                                        // CsvHelper writes that table to the path chosen in the
                                        // dialog.
                                        CsvHelper.dt2csv(new ModelHandler<CsvData>().FillDataTable(ExportData), saveFileDialog.FileName);

                                        MsgOpenFile messageShow2 = new MsgOpenFile(FindResource("msgSaveFileOK") as string);
                                        messageShow2.Owner = ownerWindow;
                                        messageShow2.ShowDialog();
                                    }

                                    break;
                                }
                            default:


                                string title1 = FindResource("MsgOpenFile") as string;
                                MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                                messageShow1.Owner = ownerWindow;
                                messageShow1.ShowDialog();

                                break;
                        }
                        break;
                    }
                // Single-workbook Excel export. It builds a one-row table of session start and
                // end, and a data table with date, time and four cells per column. NPOIHelper
                // writes both to one file.
                case "btnSaveExcel_old":
                    {
                        var list1 = projects.Where(o => o.IsSelected);

                        switch (list1.Count())
                        {
                            case 0:


                                string title = FindResource("MsgNoneFile") as string;
                                MsgOpenFile messageShow0 = new MsgOpenFile(title);
                                messageShow0.Owner = ownerWindow;
                                messageShow0.ShowDialog();

                                break;
                            case 1:
                                {

                                    Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                    saveFileDialog.Filter = "*.xlsx|*.xlsx";
                                    if (saveFileDialog.ShowDialog() == true)
                                    {
                                        var item = list1.ElementAt(0);
                                        string projectName = saveFileDialog.FileName;
                                        // Queried again like the CSV export, into a local that
                                        // leaves the opened session's storageData untouched.
                                        List<List<HoleRow>> storageData = ownerWindow.dbManager.QueryRecordData(dataType, item);

                                        ModelHandler<CsvData> excel = new ModelHandler<CsvData>();
                                        List<CsvData> ExportData = new List<CsvData>();

                                        // Row count comes from the first column, so the sheet has
                                        // as many data rows as storageData[0]. Rows that only a
                                        // longer column has are not written.
                                        int ColumnCount = storageData.Count();
                                        int Rowcount = storageData[0].Count();
                                        //M file start

                                        DataTable dtMarge = new DataTable();
                                        // Header table: one row with the session's start and end,
                                        // dates in yyyy/MM/dd and times in HH:mm:ss, under
                                        // localized column titles.
                                        dtMarge.Columns.Add(FindResource("lblExcelStartDate") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelStartTime") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelEndDate") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelEndTime") as string);

                                        DataRow drStart = dtMarge.NewRow();
                                        drStart[0] = item.StartTime.ToString("yyyy/MM/dd");
                                        drStart[1] = item.StartTime.ToString("HH:mm:ss");
                                        drStart[2] = item.EndTime.ToString("yyyy/MM/dd");
                                        drStart[3] = item.EndTime.ToString("HH:mm:ss");
                                        dtMarge.Rows.Add(drStart);
                                        //M file end

                                        //主体数据 file start
                                        DataTable dticon = new DataTable();
                                        dticon.Columns.Add(FindResource("lblExcelDate") as string);
                                        dticon.Columns.Add(FindResource("lblExcelTime") as string);

                                        foreach (List<HoleRow> test in storageData)
                                        {
                                            // This query keeps empty columns, so a column with no
                                            // rows is headed by its position instead. An empty
                                            // group at index 3 gives "3 A", "3 B", "3 C" and "3
                                            // N".
                                            if (test.Count > 0)
                                            {
                                                dticon.Columns.Add(test[0].Name + " A");
                                                dticon.Columns.Add(test[0].Name + " B");
                                                dticon.Columns.Add(test[0].Name + " C");
                                                dticon.Columns.Add(test[0].Name + " N");
                                            }
                                            else
                                            {
                                                int groupNo = storageData.IndexOf(test);
                                                dticon.Columns.Add(groupNo + " A");
                                                dticon.Columns.Add(groupNo + " B");
                                                dticon.Columns.Add(groupNo + " C");
                                                dticon.Columns.Add(groupNo + " N");
                                            }
                                        }

                                        // Row i takes its date and time from storageData[0][i].
                                        // With three columns, a row has 2 + 3 * 4 = 14 cells.
                                        for (int i = 0; i < Rowcount; i++)
                                        {
                                            DataRow dr1 = dticon.NewRow();
                                            dr1[0] = storageData[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                            dr1[1] = storageData[0][i].TimeStamp.ToString("HH:mm:ss");
                                            for (int j = 0; j < ColumnCount; j++)
                                            {
                                                if (i >= storageData[j].Count) continue;
                                                dr1[j * 4 + 2] = storageData[j][i].Value1;
                                                dr1[j * 4 + 1 + 2] = storageData[j][i].Value2;
                                                dr1[j * 4 + 2 + 2] = storageData[j][i].Value3;
                                                dr1[j * 4 + 3 + 2] = storageData[j][i].Value4;
                                            }

                                            dticon.Rows.Add(dr1);
                                        }

                                        NPOIHelper.ExportCustomExcel(dtMarge, dticon, projectName);
                                        //主体数据 file end

                                        string title2 = FindResource("msgSaveFileOK") as string;
                                        MsgOpenFile messageShow2 = new MsgOpenFile(title2);
                                        messageShow2.Owner = ownerWindow;
                                        messageShow2.ShowDialog();
                                    }

                                    break;
                                }
                            default:


                                string title1 = FindResource("MsgOpenFile") as string;
                                MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                                messageShow1.Owner = ownerWindow;
                                messageShow1.ShowDialog();

                                break;
                        }
                        break;
                    }
                // Harmonic PDF for the opened session. It fills per-phase series keyed by harmonic
                // order and asks WinHarmReport for the header fields. GBLibrary.Harmonic then
                // builds one report per phase, and a voltage or current PDF is written. Any
                // exception on the way is shown in a message box.
                case "btnPDF":
                    {
                        try
                        {
                            GBLibrary.Harmonic harmonic = new GBLibrary.Harmonic();
                            Dictionary<int, List<double>> voltA = new Dictionary<int, List<double>>();
                            Dictionary<int, List<double>> voltB = new Dictionary<int, List<double>>();
                            Dictionary<int, List<double>> voltC = new Dictionary<int, List<double>>();

                            // Keys run from -1 to 25, 27 in all. Key -1 takes the THD column, 0
                            // the fundamental, and 2 to 25 the harmonic orders. Key 1 is created,
                            // but nothing fills it.
                            for (int i = -1; i < 26; i++)
                            {
                                voltA.Add(i, new List<double>());
                                voltB.Add(i, new List<double>());
                                voltC.Add(i, new List<double>());
                            }

                            // Header fields come from this dialog. Its text boxes are copied into
                            // pdfWrite only after both this dialog and the save dialog return
                            // true.
                            WinHarmReport winHarmReport = new WinHarmReport();
                            winHarmReport.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                            if (winHarmReport.ShowDialog() == true)
                            {
                                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                saveFileDialog.Filter = "*.pdf|*.pdf";
                                // The default name is "Report " plus the current time in
                                // yyyy-MM-dd HH-mm-ss. Hyphens replace colons, which Windows does
                                // not allow in file names.
                                saveFileDialog.FileName = string.Format("Report {0}.pdf", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
                                if (saveFileDialog.ShowDialog() == true)
                                {
                                    // Cast from the combo box position, so the order of cboVolt's
                                    // items must match the order of Utility_Grid_V's members.
                                    GBLibrary.Utility_Grid_V utility_Grid_V = (GBLibrary.Utility_Grid_V)winHarmReport.cboVolt.SelectedIndex;
                                    GBLibrary.ValueType valueType = GBLibrary.ValueType.Voltage;

                                    pdfWrite.strWorkMode = winHarmReport.txtWorkMode.Text;
                                    pdfWrite.strPosition = winHarmReport.txtPosition.Text;
                                    pdfWrite.strTime = winHarmReport.txtTime.Text;
                                    pdfWrite.strMinCapacity = winHarmReport.txtMinCapacity.Text;
                                    pdfWrite.strBaseCapacity = winHarmReport.txtBaseCapacity.Text;
                                    pdfWrite.strProtocolCapacity = winHarmReport.txtProtocolCapacity.Text;
                                    pdfWrite.strDeviceCapacity = winHarmReport.txtDeviceCapacity.Text;
                                    pdfWrite.strCT = winHarmReport.txtCT.Text;
                                    pdfWrite.strPT = winHarmReport.txtPT.Text;
                                    pdfWrite.strLine = winHarmReport.txtLine.Text;
                                    // Item text of the chosen grid voltage. The cast expects
                                    // cboVolt's items to be ComboBoxItems.
                                    pdfWrite.strVolt = (winHarmReport.cboVolt.SelectedItem as ComboBoxItem).Content.ToString();
                                    // Record sessions feed the voltage columns and Oscill sessions
                                    // the current columns. Any other type leaves every series
                                    // empty and the value type at Voltage.
                                    switch (CurrentProject.Type)
                                    {
                                        case (int)TableType.Record:
                                            {
                                                valueType = GBLibrary.ValueType.Voltage;
                                                for (int i = 0; i < storageData.Count; i++)
                                                {
                                                    // Matched by the first row's Name. Orders above 25
                                                    // and all other columns fall to default and are
                                                    // skipped. Value1d to Value3d go to phases A, B and
                                                    // C.
                                                    switch (storageData[i][0].Name)
                                                    {
                                                        case "Vfund":
                                                            {
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[0].Add(storageData[i][j].Value1d);
                                                                    voltB[0].Add(storageData[i][j].Value2d);
                                                                    voltC[0].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
                                                        case "Volt THD%r":
                                                            {
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[-1].Add(storageData[i][j].Value1d);
                                                                    voltB[-1].Add(storageData[i][j].Value2d);
                                                                    voltC[-1].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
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
                                                            {
                                                                // "Volt H12" minus its first six characters gives
                                                                // 12, which is the dictionary key for that order.
                                                                int index = int.Parse(storageData[i][0].Name.Remove(0, 6));
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[index].Add(storageData[i][j].Value1d);
                                                                    voltB[index].Add(storageData[i][j].Value2d);
                                                                    voltC[index].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
                                                        default:
                                                            break;
                                                    }
                                                }
                                                break;
                                            }
                                        case (int)TableType.Oscill:
                                            {
                                                valueType = GBLibrary.ValueType.Current;
                                                for (int i = 0; i < storageData.Count; i++)
                                                {
                                                    switch (storageData[i][0].Name)
                                                    {
                                                        case "Afund":
                                                            {
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[0].Add(storageData[i][j].Value1d);
                                                                    voltB[0].Add(storageData[i][j].Value2d);
                                                                    voltC[0].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
                                                        case "Amp THD%r":
                                                            {
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[-1].Add(storageData[i][j].Value1d);
                                                                    voltB[-1].Add(storageData[i][j].Value2d);
                                                                    voltC[-1].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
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
                                                            {
                                                                // "Amp H7" minus its first five characters gives key
                                                                // 7.
                                                                int index = int.Parse(storageData[i][0].Name.Remove(0, 5));
                                                                for (int j = 0; j < storageData[i].Count; j++)
                                                                {
                                                                    voltA[index].Add(storageData[i][j].Value1d);
                                                                    voltB[index].Add(storageData[i][j].Value2d);
                                                                    voltC[index].Add(storageData[i][j].Value3d);
                                                                }
                                                                break;
                                                            }
                                                        default:
                                                            break;
                                                    }
                                                }
                                                break;
                                            }
                                        default:
                                            break;
                                    }

                                    // One report per phase, each from its own dictionary, with the
                                    // same grid voltage and value type.
                                    GBLibrary.AVHarmReport valA = harmonic.GetReport(utility_Grid_V, valueType, GBLibrary.PhaseType.APhase, voltA);
                                    GBLibrary.AVHarmReport valB = harmonic.GetReport(utility_Grid_V, valueType, GBLibrary.PhaseType.BPhase, voltB);
                                    GBLibrary.AVHarmReport valC = harmonic.GetReport(utility_Grid_V, valueType, GBLibrary.PhaseType.CPhase, voltC);
                                    // The value type chooses the PDF layout: voltage for Record
                                    // sessions, current for Oscill sessions.
                                    if (valueType == GBLibrary.ValueType.Voltage)
                                    {
                                        pdfWrite.CreatVoltPDF(saveFileDialog.FileName, valA, valB, valC);

                                        string title1 = FindResource("msgSaveFileOK") as string;
                                        MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                                        messageShow1.Owner = ownerWindow;
                                        messageShow1.ShowDialog();
                                    }
                                    else
                                    {

                                        pdfWrite.CreatCurrentPDF(saveFileDialog.FileName, valA, valB, valC);

                                        string title1 = FindResource("msgSaveFileOK") as string;
                                        MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                                        messageShow1.Owner = ownerWindow;
                                        messageShow1.ShowDialog();
                                    }
                                }
                            }


                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }


                        break;
                    }
                // Checks every listed session. Delete then acts on all of them, while open and the
                // exports need exactly one checked.
                case "btnLogSelect":
                    for (int i = 0; i < projects.Count; i++)
                    {
                        projects[i].IsSelected = true;
                    }
                    break;
                // Excel export split across workbooks of at most spl rows each. The first workbook
                // keeps the chosen name, and later ones add _2, _3 and so on before the extension.
                case "btnSaveExcel":
                    {
                        var list2 = projects.Where(o => o.IsSelected);

                        switch (list2.Count())
                        {
                            case 0:


                                string title = FindResource("MsgNoneFile") as string;
                                MsgOpenFile messageShow0 = new MsgOpenFile(title);
                                messageShow0.Owner = ownerWindow;
                                messageShow0.ShowDialog();

                                break;
                            case 1:
                                {

                                    Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                    saveFileDialog.Filter = "*.xlsx|*.xlsx";
                                    if (saveFileDialog.ShowDialog() == true)
                                    {
                                        string projectName = saveFileDialog.FileName;
                                        var item = list2.ElementAt(0);
                                        // Local query as in the other exports; empty columns stay
                                        // in, and the opened session's data is not touched.
                                        List<List<HoleRow>> storageData = ownerWindow.dbManager.QueryRecordData(dataType, item);
                                        Console.WriteLine(string.Format("数据加载完成！"));

                                        ModelHandler<CsvData> excel = new ModelHandler<CsvData>();
                                        List<CsvData> ExportData = new List<CsvData>();

                                        int ColumnCount = storageData.Count();
                                        // Rowcount from the first column sets both the number of
                                        // files and the row where writing stops.
                                        int Rowcount = storageData[0].Count();
                                        //M file start

                                        DataTable dtMarge = new DataTable();
                                        dtMarge.Columns.Add(FindResource("lblExcelStartDate") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelStartTime") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelEndDate") as string);
                                        dtMarge.Columns.Add(FindResource("lblExcelEndTime") as string);

                                        DataRow drStart = dtMarge.NewRow();
                                        drStart[0] = item.StartTime.ToString("yyyy/MM/dd");
                                        drStart[1] = item.StartTime.ToString("HH:mm:ss");
                                        drStart[2] = item.EndTime.ToString("yyyy/MM/dd");
                                        drStart[3] = item.EndTime.ToString("HH:mm:ss");
                                        dtMarge.Rows.Add(drStart);
                                        //M file end

                                        //主体数据 file start
                                        //分成 spl 份输出
                                        int start = 0, spl = 1000000;
                                        int fileCountAll = Rowcount / spl;
                                        fileCountAll = (Rowcount % spl == 0) ? fileCountAll : (fileCountAll + 1);
                                        int fileCountCur = 0;
                                        // Each pass builds a fresh table with the full header row
                                        // and writes one file. The loop ends once fileCountCur
                                        // reaches fileCountAll.
                                        while (true)
                                        {
                                            DataTable dticon = new DataTable();
                                            dticon.Columns.Add(FindResource("lblExcelDate") as string);
                                            dticon.Columns.Add(FindResource("lblExcelTime") as string);

                                            foreach (List<HoleRow> test in storageData)
                                            {
                                                if (test.Count > 0)
                                                {
                                                    dticon.Columns.Add(test[0].Name + " A");
                                                    dticon.Columns.Add(test[0].Name + " B");
                                                    dticon.Columns.Add(test[0].Name + " C");
                                                    dticon.Columns.Add(test[0].Name + " N");
                                                }
                                                else
                                                {
                                                    int groupNo = storageData.IndexOf(test);
                                                    dticon.Columns.Add(groupNo + " A");
                                                    dticon.Columns.Add(groupNo + " B");
                                                    dticon.Columns.Add(groupNo + " C");
                                                    dticon.Columns.Add(groupNo + " N");
                                                }
                                            }

                                            // start carries over between passes: the first file
                                            // takes rows 0 to 999,999, and the second starts at
                                            // 1,000,000. The early break stops the last file at
                                            // Rowcount, so with 2,500,000 rows the third file gets
                                            // 500,000.
                                            for (int i = start; i < (fileCountCur + 1) * spl; i++)
                                            {
                                                DataRow dr1 = dticon.NewRow();
                                                dr1[0] = storageData[0][i].TimeStamp.ToString("yyyy/MM/dd");
                                                dr1[1] = storageData[0][i].TimeStamp.ToString("HH:mm:ss");
                                                for (int j = 0; j < ColumnCount; j++)
                                                {
                                                    // Each column fills four cells, for channels A, B, C
                                                    // and N, placed after the date and time cells.
                                                    // Column j = 1 lands in cells 6 to 9. Every column
                                                    // is indexed by the row numbers of storageData[0],
                                                    // in the same time order; a shorter column leaves
                                                    // its later cells empty.
                                                    if (i >= storageData[j].Count) continue;
                                                    dr1[j * 4 + 2] = storageData[j][i].Value1;
                                                    dr1[j * 4 + 1 + 2] = storageData[j][i].Value2;
                                                    dr1[j * 4 + 2 + 2] = storageData[j][i].Value3;
                                                    dr1[j * 4 + 3 + 2] = storageData[j][i].Value4;
                                                }

                                                dticon.Rows.Add(dr1);
                                                start++;
                                                if (!(start < Rowcount))
                                                {
                                                    break;
                                                }
                                            }

                                            string filename = projectName;
                                            if (fileCountCur != 0)
                                            {
                                                // Cuts the five characters of ".xlsx" and appends
                                                // the file number, so "data.xlsx" gives
                                                // "data_2.xlsx" for the second file. This relies on
                                                // the chosen name ending in ".xlsx".
                                                filename = string.Format("{0}_{1}.xlsx", projectName.Substring(0, projectName.Length - 5), fileCountCur + 1);
                                            }
                                            NPOIHelper.ExportCustomExcel(dtMarge, dticon, filename);
                                            dticon.Clear();

                                            fileCountCur++;
                                            Console.WriteLine(string.Format("生成文件进度：{0}/{1}", fileCountCur, fileCountAll));
                                            if (fileCountCur == fileCountAll)
                                            {
                                                break;
                                            }
                                            //主体数据 file end
                                        }


                                        string title2 = FindResource("msgSaveFileOK") as string;
                                        MsgOpenFile messageShow2 = new MsgOpenFile(title2);
                                        messageShow2.Owner = ownerWindow;
                                        messageShow2.ShowDialog();
                                    }

                                    break;
                                }
                            default:


                                string title1 = FindResource("MsgOpenFile") as string;
                                MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                                messageShow1.Owner = ownerWindow;
                                messageShow1.ShowDialog();

                                break;
                        }
                        break;
                    }
                // Deletes every checked session of dataType through dbManager, then reloads the
                // list from the database so the view matches what remains.
                case "btnDelete":
                    {
                        var list2 = projects.Where(o => o.IsSelected);
                        for (int i = 0; i < list2.Count(); i++)
                        {
                            var item = list2.ElementAt(i);
                            ownerWindow.dbManager.DelectProject(dataType, item);
                        }
                        LoadRecordProject();
                        break;
                    }
                // Back to the list tab. SelectIndex is reset to 0; btnDraw_Click and the scroll
                // handlers copy it into dataTestAll's selection.
                case "btnReturn":
                    tabView.IsSelected = true;

                    drawControl.SelectIndex = 0;

                    break;
                default:
                    break;
            }
        }

        public void LoadRecordData(List<List<HoleRow>> recordData, int index)
        {
            ALLZedControlClear();

        }

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Base theme update first, then this page's color fields.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Reads brush resources and converts them to System.Drawing colors; only PenColor is kept.
        /// FindResource throws when a key is missing, so ColorL1 to ColorL4 and DarkPenColor must
        /// exist in the resources in scope.
        /// </summary>
        public void UpdataColor()
        {
            System.Windows.Media.SolidColorBrush color1 = FindResource("ColorL1") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color2 = FindResource("ColorL2") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color3 = FindResource("ColorL3") as System.Windows.Media.SolidColorBrush;
            System.Windows.Media.SolidColorBrush color4 = FindResource("ColorL4") as System.Windows.Media.SolidColorBrush;
            System.Drawing.Color c1 = System.Drawing.Color.FromArgb(color1.Color.A, color1.Color.R, color1.Color.G, color1.Color.B);
            System.Drawing.Color c2 = System.Drawing.Color.FromArgb(color2.Color.A, color2.Color.R, color2.Color.G, color2.Color.B);
            System.Drawing.Color c3 = System.Drawing.Color.FromArgb(color3.Color.A, color3.Color.R, color3.Color.G, color3.Color.B);
            System.Drawing.Color c4 = System.Drawing.Color.FromArgb(color4.Color.A, color4.Color.R, color4.Color.G, color4.Color.B);
            System.Windows.Media.SolidColorBrush colorPen = FindResource("DarkPenColor") as System.Windows.Media.SolidColorBrush;
            PenColor = System.Drawing.Color.FromArgb(colorPen.Color.A, colorPen.Color.R, colorPen.Color.G, colorPen.Color.B);

        }

        public void UpdataZedGraphColor()
        {

        }

        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        /// <summary>
        /// Time of the last accepted snapshot. It starts at page creation, so a click within the
        /// first second after that is also ignored.
        /// </summary>
        DateTime LastSnapshotDateTime = DateTime.Now;
        string tempPath = "";


        /// <summary>
        /// Saves the graph as one JPEG in Common.CurrentFilePath, named by the current time to the
        /// second. The title grid image is placed above the graph grid image. A click less than a
        /// second after the last accepted one is ignored.
        /// </summary>
        private void btnSnapshot_Click(object sender, RoutedEventArgs e)
        {
            // LastSnapshotDateTime changes only when a snapshot is taken, so fast repeated clicks
            // do not push the next allowed time further out.
            if (DateTime.Now.Subtract(LastSnapshotDateTime).TotalMilliseconds > 1000)
            {
                LastSnapshotDateTime = DateTime.Now;

                string FileName = Common.CurrentFilePath + "\\" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".jpg";
                // Both grids are first rendered to JPEG files in tempPath, then reopened as
                // Bitmaps to be joined. Each snapshot overwrites temp1.jpg and temp2.jpg.
                Common.SaveImageToFile(drawControl.gridTitle, tempPath + "temp1.jpg");
                Common.SaveImageToFile(drawControl.gridGraph, tempPath + "temp2.jpg");

                // Reads the screen DPI by reflection from non-public static properties of
                // SystemParameters. DpiX scales the row height below.
                int dpix = (int)typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
                int birthsRateDpi = (int)typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);

                // Height of the graph grid's last row, turned from device-independent units into
                // pixels. A 40-unit row at DpiX 144 gives 40 * 144 / 96 = 60 pixels.
                double h = drawControl.gridGraph.RowDefinitions.Last().ActualHeight * dpix / 96.0;

                System.Drawing.Bitmap img1 = new System.Drawing.Bitmap(tempPath + "temp1.jpg");
                System.Drawing.Bitmap img2 = new System.Drawing.Bitmap(tempPath + "temp2.jpg");
                int w = img1.Width;
                // The canvas is shorter than the two images together by h, so the bottom h pixels
                // of the graph image fall outside it. Images of 100 and 500 pixels with h 60 give
                // a 540-pixel canvas.
                int Height = (int)(img1.Height + img2.Height - h);


                System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(w, Height);
                System.Drawing.Graphics gs = System.Drawing.Graphics.FromImage(bmp);

                gs.DrawImage(img1, new System.Drawing.Point(0, 0));
                // The graph image is drawn directly under the title image, starting at the title's
                // height.
                gs.DrawImage(img2, 0, img1.Height);
                gs.Save();
                gs.Dispose();
                bmp.Save(FileName);
                // The Bitmaps opened from the temp files are disposed so GDI+ releases those files
                // before the next snapshot overwrites them.
                img1.Dispose();
                img2.Dispose();
                bmp.Dispose();
                string title1 = string.Format("{0}{1}", FindResource("msgSaveJpgOK") as string, FileName);
                MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                messageShow1.Owner = ownerWindow;
                messageShow1.ShowDialog();
            }

        }

        private void btnRestore_Click(object sender, RoutedEventArgs e)
        {
            drawControl.DrawSupLine();
        }
        private void btnRMS_Checked(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Runs on both Checked and Unchecked. For the harmonic buttons, it renames the shared
        /// config to the order chosen in the combo box and passes that combo box index on. For all
        /// other buttons, it only passes the column index to FilterData.
        /// </summary>
        private void btnFilterData_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fm = sender as FrameworkElement;
            string name = fm.Name;
            // Relies on every toggle button being named "btn" plus a number: "btn12" gives 12, the
            // column's index in storageData.
            int index = int.Parse(name.Remove(0, 3));
            btnIndex = index;
            // The first row of the column supplies the NickName. Empty columns were dropped at
            // open, so row 0 exists.
            btnSelectName = storageData[index][0].NickName;

            // Harmonic buttons are recognized by a NickName containing "Volt H" or "Amp H". A text
            // such as "Volt THD%r" does not match.
            if (btnSelectName.Contains("Volt H"))
            {
                btnSelectName = "Volt Harmonic " + cboVoltH.SelectedItem.ToString();
                // Find returns the one harmonic config, whose name still contains "Volt H"
                // whatever order it was last renamed to. With order 3 selected, it becomes "Volt
                // H3".
                DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains("Volt H"));
                cfg.Name = "Volt H" + cboVoltH.SelectedItem.ToString();
                FilterData(index, cboVoltH.SelectedIndex);
            }
            else if (btnSelectName.Contains("Amp H"))
            {
                btnSelectName = "Amp Harmonic " + cboAmpH.SelectedItem.ToString();
                DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains("Amp H"));
                cfg.Name = "Amp H" + cboAmpH.SelectedItem.ToString();
                FilterData(index, cboAmpH.SelectedIndex);
            }
            else
            {
                FilterData(index);
            }
        }

        /// <summary>
        /// Rebuilds which series are shown from the state of every toggle button, not only the
        /// clicked one, then redraws. A "Volt H" or "Amp H" column maps to the one shared harmonic
        /// config found by Contains. Every other column maps to the config whose Name equals it.
        /// Combo boxes in the panel fail the ToggleButton test and are skipped.
        /// </summary>
        public void FilterData(int index, int harmIndex = 0)
        {
            var children = staDataAll.Children;
            for (int i = 0; i < children.Count; i++)
            {
                FrameworkElement fm = children[i] as FrameworkElement;
                Console.WriteLine((children[i] as FrameworkElement).Name);
                if (fm is ToggleButton)
                {
                    string name1 = fm.Name;
                    int index1 = int.Parse(name1.Remove(0, 3));
                    string ColumnName = storageData[index1][0].Name;
                    // Contains rather than equality: the harmonic config has been renamed to the
                    // chosen order, so "Volt H3" no longer equals the column name "Volt H1".
                    if (ColumnName.Contains("Volt H"))
                    {
                        ColumnName = "Volt H";
                        DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains(ColumnName));
                        cfg.IsShowGraph = (fm as ToggleButton).IsChecked.Value;
                    }
                    else if (ColumnName.Contains("Amp H"))
                    {
                        ColumnName = "Amp H";
                        DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains(ColumnName));
                        cfg.IsShowGraph = (fm as ToggleButton).IsChecked.Value;
                    }
                    else
                    {
                        // Exact match for plain columns, whose configs keep the column Name given
                        // at open.
                        DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name == ColumnName);
                        cfg.IsShowGraph = (fm as ToggleButton).IsChecked.Value;
                    }


                }
            }

            drawControl.Draw();

        }

        /// <summary>
        /// Acts only while the last clicked column's label contains "Volt H". It renames the shared
        /// config to the new order and redraws for the column in btnIndex. SelectedIndex -1, raised
        /// when the selection is cleared, is ignored.
        /// </summary>
        private void CboVoltH_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (btnSelectName.Contains("Volt H"))
            {
                var cboGridView = sender as ComboBox;
                if (cboGridView.SelectedIndex != -1)
                {
                    btnSelectName = "Volt Harmonic " + cboGridView.SelectedItem.ToString();
                    DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains("Volt H"));
                    cfg.Name = "Volt H" + cboVoltH.SelectedItem.ToString();
                    FilterData(btnIndex, cboGridView.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Current counterpart of CboVoltH_SelectionChanged: it acts only while the last label
        /// contains "Amp H" and ignores a cleared selection.
        /// </summary>
        private void CboAmpH_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (btnSelectName.Contains("Amp H"))
            {
                var cboGridView = sender as ComboBox;
                if (cboGridView.SelectedIndex != -1)
                {
                    btnSelectName = "Amp Harmonic " + cboGridView.SelectedItem.ToString();
                    DataGraphConfig cfg = dataGraphConfigs.Find(o => o.Name.Contains("Amp H"));
                    cfg.Name = "Amp H" + cboAmpH.SelectedItem.ToString();
                    FilterData(btnIndex, cboGridView.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Hands drawControl the page's current lists by reference, so later changes to the configs
        /// show on the next Draw. It then copies drawControl's selected index into the data table.
        /// btnLogOpen_Click calls it with a null sender.
        /// </summary>
        private void btnDraw_Click(object sender, RoutedEventArgs e)
        {

            drawControl.storageData = storageData;
            drawControl.dataGraphConfigs = dataGraphConfigs;
            drawControl.holeRow2s = holeRow2s;
            drawControl.dataTableAll = dataTestAll;
            drawControl.Draw();
            dataTestAll.SelectedIndex = drawControl.SelectIndex;
        }
        private void ScrollBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
        }

        /// <summary>
        /// Moves the shown window to the scroll bar position, redraws the graph and the table, and
        /// keeps the matching table row selected and in view. The null test guards calls raised
        /// before drawControl is assigned.
        /// </summary>
        private void scrollBarPos_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Console.WriteLine("scrollBarPos_ValueChanged:" + scrollBarPos.Value.ToString("F2"));
            if (drawControl != null)
            {
                drawControl.DataPosition = scrollBarPos.Value;
                drawControl.Draw();
                drawControl.drawDataTable();
                dataTestAll.SelectedIndex = drawControl.SelectIndex;
                dataTestAll.ScrollIntoView(dataTestAll.SelectedItem);
            }
        }

        /// <summary>
        /// ShowNumber is the scroll value truncated to int, so 12.8 gives 12. IsValueChanged is set
        /// to true, and nothing on this page sets it back.
        /// </summary>
        private void scrollBarNumber_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Console.WriteLine("scrollBarNumber_ValueChanged:" + scrollBarNumber.Value.ToString("F2"));
            if (drawControl != null)
            {
                drawControl.ShowNumber = (int)scrollBarNumber.Value;
                IsValueChanged = true;
                drawControl.Draw();
                drawControl.drawDataTable();
                dataTestAll.SelectedIndex = drawControl.SelectIndex;
                dataTestAll.ScrollIntoView(dataTestAll.SelectedItem);
            }
        }
        /// <summary>
        /// Harmonic order selectors, created when a session with Volt H1 or Amp H1 columns is
        /// opened. They stay null before that.
        /// </summary>
        ComboBox cboVoltH = null;
        ComboBox cboAmpH = null;

        public bool IsValueChanged = false;
        /// <summary>
        /// One entry per column toggle button, in button order. drawControl reads the same list,
        /// and the handlers flip IsShowGraph and rename the harmonic entries.
        /// </summary>
        public List<DataGraphConfig> dataGraphConfigs = new List<DataGraphConfig>();

        private long AllDataNumber = 0;

        /// <summary>
        /// Builds the EN50160 PDF for the opened session. It copies rated values, sample rate,
        /// serial number and times from CurrentProject and sets the localized labels. It adds
        /// averaged series for each quantity found by NickName, then runs Analysis and CreateReport
        /// on the chosen path.
        /// </summary>
        private void btnEN50160_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "*.pdf|*.pdf";
            saveFileDialog.FileName = string.Format("Report {0}.pdf", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
            if (saveFileDialog.ShowDialog() == true)
            {
                PQ.PQ_EN50160 report = new PQ.PQ_EN50160();

                report.RatedFrequency = CurrentProject.NominalFrequency;
                report.RatedVoltage = CurrentProject.NominalVoltage;
                report.SampleRate = CurrentProject.SampleRate;
                // Serial number with a fixed text removed wherever it appears in it.
                report.SerialNumber = CurrentProject.SerialNumber.Replace("DT-7760", "");
                report.Model = CustomConfig.Model;
                report.StarTime = CurrentProject.StartTime;
                report.StopTime = CurrentProject.EndTime;

                GetLanguage(ref report);

                int Unit = 1;
                int UnitHour = 600 / Unit;
                // Columns are found by the NickName of their first row. Find returns null when no
                // column matches, and GetAvgVoltage then adds nothing for that quantity. Columns
                // with no rows were left out when the session was opened.
                List<HoleRow> item = storageData.Find(o => o[0].NickName == "Hz");
                GetAvgVoltage(ref report, item, PQ.ValueType.Frequency);

                item = storageData.Find(o => o[0].NickName == "Vrms");
                GetAvgVoltage(ref report, item, PQ.ValueType.Voltage);

                item = storageData.Find(o => o[0].NickName == "Plt");
                GetAvgVoltage(ref report, item, PQ.ValueType.FlickerPLT);

                item = storageData.Find(o => o[0].NickName == "VoltageUnbalanceNegativePhase");
                GetAvgVoltage(ref report, item, PQ.ValueType.VoltageUnbalanceNegativePhase);

                item = storageData.Find(o => o[0].NickName == "VoltageUnbalancePositivePhase");
                GetAvgVoltage(ref report, item, PQ.ValueType.VoltageUnbalancePositivePhase);

                item = storageData.Find(o => o[0].NickName == "Volt THD%r");
                GetAvgVoltage(ref report, item, PQ.ValueType.VoltageTHD);
                // Orders 2 to 25, each matched by its own "Volt H" + i column, with i passed as
                // Number so the report can tell the orders apart.
                for (int i = 2; i <= 25; i++)
                {
                    item = storageData.Find(o => o[0].NickName == "Volt H" + i);
                    GetAvgVoltage(ref report, item, PQ.ValueType.VoltageHarmonic, i);
                }
                for (int i = 2; i <= 25; i++)
                {
                    item = storageData.Find(o => o[0].NickName == "VoltageInterHarmonic");
                    GetAvgVoltage(ref report, item, PQ.ValueType.VoltageInterHarmonic, i);
                }
                item = storageData.Find(o => o[0].NickName == "SignalingVoltage");
                GetAvgVoltage(ref report, item, PQ.ValueType.SignalingVoltage);

                // Analysis runs over the measurementInfos added above before CreateReport writes
                // the file.
                report.Analysis();
                report.CreateReport(saveFileDialog.FileName);
                string title1 = FindResource("msgSaveFileOK") as string;
                MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                messageShow1.Owner = ownerWindow;
                messageShow1.ShowDialog();
            }

        }

        /// <summary>
        /// Fills the report's display fields: duration, start and end text, the measurement
        /// interval, model and serial number, and every localized caption from the page resources.
        /// StarTime, StopTime and SampleRate must be set before the call, as btnEN50160_Click does.
        /// </summary>
        public void GetLanguage(ref PQ.PQ_EN50160 report)
        {

            TimeSpan ts = report.StopTime.Subtract(report.StarTime);
            // Days, hours, minutes and seconds of the span: a span of 1 day 2:03:04 gives "1d 2h
            // 3min 4s".
            report.lblMeasurementDuration = string.Format("{0}d {1}h {2}min {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            report.lblMeasurementStartTime = report.StarTime.ToString("yyyy/MM/dd HH:mm:ss");
            report.lblMeasurementEndTime = report.StopTime.ToString("yyyy/MM/dd HH:mm:ss");

            // Interval text comes from SampleRate by integer division. 1200 gives 1200 / 600 = 2
            // with lblHours, 120 gives 2 with lblMinutes, and 30 gives 30 with lblSeconds. 900
            // gives 1 with lblHours, since the remainder is dropped.
            if (report.SampleRate > 600)
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate / 600, FindResource("lblHours") as string);
            }
            else if (report.SampleRate > 60)
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate / 60, FindResource("lblMinutes") as string);
            }
            else
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate, FindResource("lblSeconds") as string);
            }
            report.lblModel = report.Model;
            report.lblSerialNumber = report.SerialNumber;
            // FindResource throws when a key is missing, so every key below must exist in the
            // active resources. The as cast yields null for a resource that is not a string.
            report.strReport = FindResource("strReport") as string;
            report.strCompany = FindResource("strCompany") as string;
            report.strCompanyName = FindResource("strCompanyName") as string;
            report.strCompanyCompany = FindResource("strCompanyCompany") as string;
            report.strCompanyAddress = FindResource("strCompanyAddress") as string;
            report.strCompanyPhone = FindResource("strCompanyPhone") as string;
            report.strCompanyEmail = FindResource("strCompanyEmail") as string;

            report.strClient = FindResource("strClient") as string;
            report.strClientName = FindResource("strClientName") as string;
            report.strClientCompany = FindResource("strClientCompany") as string;
            report.strClientAddress = FindResource("strClientAddress") as string;
            report.strClientPhone = FindResource("strClientPhone") as string;
            report.strClientEmail = FindResource("strClientEmail") as string;

            report.strMeasurement = FindResource("strMeasurement") as string;
            report.strMeasurementStarTime = FindResource("strMeasurementStarTime") as string;
            report.strMeasurementStopTime = FindResource("strMeasurementStopTime") as string;
            report.strMeasurementDuration = FindResource("strMeasurementDuration") as string;
            report.strMeasurementInterval = FindResource("strMeasurementInterval") as string;
            report.strMeasurementNominalVoltage = FindResource("strNominalVoltage") as string;
            report.strMeasurementNominalFrequency = FindResource("strNominalFrequency") as string;

            report.strInstrument = FindResource("strInstrument") as string;
            report.strInstrumentModel = FindResource("strInstrumentModel") as string;
            report.strInstrumentSerialNumber = FindResource("strInstrumentSerialNumber") as string;
            report.strPowerFrequency = FindResource("strPowerFrequency") as string;
            report.strSupplyVoltageVariations = FindResource("strSupplyVoltageVariations") as string;
            report.strFlickerSeverity = FindResource("strFlickerSeverity") as string;
            report.strVoltageUnbalance = FindResource("strVoltageUnbalance") as string;
            report.strHarmonicsVoltage = FindResource("strHarmonicsVoltage") as string;
            report.strHarmonics = FindResource("strHarmonics") as string;
            report.strInterharmonicsVoltage = FindResource("strInterharmonicsVoltage") as string;
            report.strInterharmonics = FindResource("strInterharmonics") as string;
            report.strSignalling = FindResource("strSignalling") as string;
            report.strDips = FindResource("strDips") as string;
            report.strSwells = FindResource("strSwells") as string;
            report.strNominalFrequency = FindResource("strNominalFrequency") as string;
            report.strEN50160Standard = FindResource("strEN50160Standard") as string;
            report.strSection = FindResource("strSection") as string;
            report.strDipsVoltage = FindResource("strDipsVoltage") as string;
            report.strDipsDuration = FindResource("strDipsDuration") as string;
            report.strSwellsVoltage = FindResource("strSwellsVoltage") as string;
            report.strRequirements = FindResource("strRequirements") as string;
            report.strMeasured = FindResource("strMeasured") as string;
            report.strStatus = FindResource("strStatus") as string;
            report.strStatusPassed = FindResource("strStatusPassed") as string;
            report.strStatusFaild = FindResource("strStatusFailed") as string;
            report.strStatusMeasured = FindResource("strStatusMeasured") as string;
            report.strStatusNotMeasured = FindResource("strStatusNotMeasured") as string;
            report.strWeek995 = FindResource("strWeek995") as string;
            report.strWeek95 = FindResource("strWeek95") as string;
            report.strWeek100 = FindResource("strWeek100") as string;

        }

        /// <summary>
        /// Adds one A, one B and one C MeasurementInfo for a column, holding block averages of
        /// Value1d, Value2d and Value3d. A null column adds nothing. Block size is duration /
        /// SampleRate samples, at least 1, and each average is stamped with the time of the block's
        /// last sample.
        /// </summary>
        public void GetAvgVoltage(ref PQ.PQ_EN50160 report, List<HoleRow> item, PQ.ValueType type, int Number = 0)
        {

            int samplerate = report.SampleRate;
            int duration = 0;
            // The duration per quantity is 3 for signaling voltage; 600 for harmonics, voltage and
            // both unbalance types; and 10 for frequency. Flicker and every other type use the
            // sample rate itself, which makes blocks of one sample.
            switch (type)
            {
                case PQ.ValueType.SignalingVoltage:
                    duration = 3;
                    break;
                case PQ.ValueType.VoltageHarmonic:
                case PQ.ValueType.Voltage:
                case PQ.ValueType.VoltageUnbalancePositivePhase:
                case PQ.ValueType.VoltageUnbalanceNegativePhase:

                    duration = 600;
                    break;
                case PQ.ValueType.Frequency:
                    duration = 10;
                    break;
                case PQ.ValueType.FlickerPLT:
                    duration = samplerate;
                    break;


                default:
                    duration = samplerate;
                    break;
            }
            // Integer division, so SampleRate must not be zero. With SampleRate 3, Voltage gives
            // 600 / 3 = 200 samples per average and Frequency 10 / 3 = 3. SignalingVoltage with
            // SampleRate 10 gives 0, raised to 1.
            int UnitCount = duration / samplerate;
            if (UnitCount == 0)
            {
                UnitCount = 1;
            }
            if (item != null)
            {
                // Number carries the harmonic order for VoltageHarmonic; callers that pass none
                // leave it at 0.
                PQ.MeasurementInfo minfoA = new PQ.MeasurementInfo();
                minfoA.phase = PQ.Phase.A;
                minfoA.valueType = type;
                minfoA.Number = Number;

                PQ.MeasurementInfo minfoB = new PQ.MeasurementInfo();
                minfoB.phase = PQ.Phase.B;
                minfoB.valueType = type;
                minfoB.Number = Number;

                PQ.MeasurementInfo minfoC = new PQ.MeasurementInfo();
                minfoC.phase = PQ.Phase.C;
                minfoC.valueType = type;
                minfoC.Number = Number;

                int tempCount = 0;
                double TempA = 0, TempB = 0, TempC = 0;

                // 450 samples with UnitCount 200 give two averages of 200 samples each. A third
                // value averages the last 50 and is stamped at sample 449.
                for (int i = 0; i < item.Count; i++)
                {
                    tempCount++;
                    TempA += item[i].Value1d;
                    TempB += item[i].Value2d;
                    TempC += item[i].Value3d;

                    if (tempCount == UnitCount)
                    {
                        TempA /= UnitCount;
                        TempB /= UnitCount;
                        TempC /= UnitCount;
                        minfoA.values.Add(TempA);
                        minfoB.values.Add(TempB);
                        minfoC.values.Add(TempC);
                        minfoA.times.Add(item[i].TimeStamp);
                        minfoB.times.Add(item[i].TimeStamp);
                        minfoC.times.Add(item[i].TimeStamp);
                        tempCount = 0;
                        TempA = 0;
                        TempB = 0;
                        TempC = 0;
                    }
                    // Tail block: this runs only on the last sample and only if a partial block is
                    // pending. A block that filled exactly at the end was already added and reset
                    // tempCount to 0, so it is not added twice.
                    if ((i == item.Count - 1) && (tempCount != UnitCount) && (tempCount != 0))
                    {
                        TempA /= tempCount;
                        TempB /= tempCount;
                        TempC /= tempCount;
                        minfoA.values.Add(TempA);
                        minfoB.values.Add(TempB);
                        minfoC.values.Add(TempC);
                        minfoA.times.Add(item[i].TimeStamp);
                        minfoB.times.Add(item[i].TimeStamp);
                        minfoC.times.Add(item[i].TimeStamp);
                        tempCount = 0;
                        TempA = 0;
                        TempB = 0;
                        TempC = 0;
                    }
                }
                // Added in the order A, B, C. The fourth value, Value4d, is not used here.
                report.measurementInfos.Add(minfoA);
                report.measurementInfos.Add(minfoB);
                report.measurementInfos.Add(minfoC);
            }
        }

        /// <summary>
        /// Summary PDF for the opened session. It prefills WinSummaryReport with the session name,
        /// times and a night window. On OK and a chosen path, it builds a PQ_Summary from the
        /// edited range and six quantities and writes it.
        /// </summary>
        private void btnSummary_Click(object sender, RoutedEventArgs e)
        {
            WinSummaryReport win = new WinSummaryReport();
            win.Owner = ownerWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.txtSumDateName.Text = CurrentProject.Project;
            // The prefilled fields cover the whole session, and the user can narrow the range with
            // the date and time pickers.
            win.txtStartTime.Text = CurrentProject.StartTime.ToString("yyyy/MM/dd HH:mm:ss");
            win.txtEndTime.Text = CurrentProject.EndTime.ToString("yyyy/MM/dd HH:mm:ss");

            TimeSpan ts = CurrentProject.EndTime.Subtract(CurrentProject.StartTime);
            win.txtDataTimeSpan.Text = string.Format("{0}d {1}h {2}min {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            win.datePickerStart.SelectedDate = CurrentProject.StartTime;
            win.datePickerEnd.SelectedDate = CurrentProject.EndTime;
            // A second span, taken from the two date pickers' SelectedDate values, fills
            // txtPrintTimeSpan.
            ts = (TimeSpan)(win.datePickerEnd.SelectedDate - win.datePickerStart.SelectedDate);
            win.TimePickerStart.Hour = CurrentProject.StartTime.Hour;
            win.TimePickerStart.Minute = CurrentProject.StartTime.Minute;
            win.TimePickerStart.Second = CurrentProject.StartTime.Second;
            win.TimePickerEnd.Hour = CurrentProject.EndTime.Hour;
            win.TimePickerEnd.Minute = CurrentProject.EndTime.Minute;
            win.TimePickerEnd.Second = CurrentProject.EndTime.Second;

            win.txtPrintTimeSpan.Text = string.Format("{0}d {1}h {2}min {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            // The default night window runs from 18:00 to 08:00, crossing midnight. GetSummaryData
            // handles windows that cross midnight as well as those that do not.
            win.timeNightStart.Hour = 18;
            win.timeNightStart.Minute = 00;
            win.timeNightEnd.Hour = 8;
            win.timeNightEnd.Minute = 00;


            if (win.ShowDialog() == true)
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "*.pdf|*.pdf";
                saveFileDialog.FileName = string.Format("Report {0}.pdf", DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
                if (saveFileDialog.ShowDialog() == true)
                {
                    // .Value requires both date pickers to still hold a date when the dialog
                    // returns true.
                    DateTime dateStart = win.datePickerStart.SelectedDate.Value;
                    DateTime dateEnd = win.datePickerEnd.SelectedDate.Value;

                    PQ.PQ_Summary report = new PQ.PQ_Summary();
                    // zh-CN maps to 1 and en-US to 0. Any other language leaves languageType at
                    // its default.
                    switch (Common.CurrentLanguage)
                    {
                        case "zh-CN":
                            report.languageType = 1;
                            break;
                        case "en-US":
                            report.languageType = 0;
                            break;
                    }
                    {
                        report.lblClientCompany = win.txtSumCompany.Text;
                        report.lblClientAddress = win.txtSumNameSite.Text;
                        report.lblClientName = win.txtSumName.Text;
                        report.lblDBName = win.txtSumDateName.Text;

                        report.RatedFrequency = CurrentProject.NominalFrequency;
                        report.RatedVoltage = CurrentProject.NominalVoltage;
                        report.SampleRate = CurrentProject.SampleRate;
                        report.SerialNumber = CurrentProject.SerialNumber.Replace("DT-7760", "");
                        report.Model = CustomConfig.Model;
                        // The report range joins each picker's date with its time picker's hour,
                        // minute and second, so editing either changes the range.
                        report.StarTime = new DateTime(dateStart.Year, dateStart.Month, dateStart.Day, win.TimePickerStart.Hour, win.TimePickerStart.Minute, win.TimePickerStart.Second);
                        report.StopTime = new DateTime(dateEnd.Year, dateEnd.Month, dateEnd.Day, win.TimePickerEnd.Hour, win.TimePickerEnd.Minute, win.TimePickerEnd.Second);
                        // Night bounds go through text: hour 18 and minute 0 give "18:0", which
                        // parses to a time of day of 18:00.
                        report.NightStart = DateTime.Parse(string.Format("{0}:{1}", win.timeNightStart.Hour, win.timeNightStart.Minute)).TimeOfDay;
                        report.NightStop = DateTime.Parse(string.Format("{0}:{1}", win.timeNightEnd.Hour, win.timeNightEnd.Minute)).TimeOfDay;

                        GetLanguageSummary(ref report);

                        int Unit = 1;
                        // Vrms, Arms, kW, kVA, kvar and PF columns, in that order, are looked up
                        // by their first row's NickName. A missing one gives null and adds
                        // nothing.
                        List<HoleRow> item = storageData.Find(o => o[0].NickName == "Vrms");
                        GetSummaryData(ref report, item, PQ.ValueType.Voltage);

                        item = storageData.Find(o => o[0].NickName == "Arms");
                        GetSummaryData(ref report, item, PQ.ValueType.Current);

                        item = storageData.Find(o => o[0].NickName == "kW");
                        GetSummaryData(ref report, item, PQ.ValueType.ActivePower);

                        item = storageData.Find(o => o[0].NickName == "kVA");
                        GetSummaryData(ref report, item, PQ.ValueType.ApparentPower);

                        item = storageData.Find(o => o[0].NickName == "kvar");
                        GetSummaryData(ref report, item, PQ.ValueType.ReactivePower);

                        item = storageData.Find(o => o[0].NickName == "PF");
                        GetSummaryData(ref report, item, PQ.ValueType.PowerFactor);


                        // Analysis runs over everything GetSummaryData added before CreateReport
                        // writes the PDF.
                        report.Analysis();
                        report.CreateReport(saveFileDialog.FileName);


                    }
                    string title1 = FindResource("msgSaveFileOK") as string;
                    MsgOpenFile messageShow1 = new MsgOpenFile(title1);
                    messageShow1.Owner = ownerWindow;
                    messageShow1.ShowDialog();
                }
            }
        }

        private void Summary_Loaded(object sender, RoutedEventArgs e)
        {
            WinSummaryReport win = (WinSummaryReport)sender;
        }
        /// <summary>
        /// Same display fields and captions as GetLanguage, filled into a summary report, plus the
        /// energy, power, period and statistic captions that only the summary uses.
        /// </summary>
        public void GetLanguageSummary(ref PQ.PQ_Summary report)
        {

            TimeSpan ts = report.StopTime.Subtract(report.StarTime);
            report.lblMeasurementDuration = string.Format("{0}d {1}h {2}min {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            report.lblMeasurementStartTime = report.StarTime.ToString("yyyy/MM/dd HH:mm:ss");
            report.lblMeasurementEndTime = report.StopTime.ToString("yyyy/MM/dd HH:mm:ss");

            // Same integer division as GetLanguage: SampleRate 1800 gives 3 with lblHours.
            if (report.SampleRate > 600)
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate / 600, FindResource("lblHours") as string);
            }
            else if (report.SampleRate > 60)
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate / 60, FindResource("lblMinutes") as string);
            }
            else
            {
                report.lblMeasurementInterval = string.Format("{0} {1}", report.SampleRate, FindResource("lblSeconds") as string);
            }
            report.lblModel = report.Model;
            report.lblSerialNumber = report.SerialNumber;
            report.strReport = FindResource("strReport") as string;
            report.strCompany = FindResource("strCompany") as string;
            report.strCompanyName = FindResource("strCompanyName") as string;
            report.strCompanyCompany = FindResource("strCompanyCompany") as string;
            report.strCompanyAddress = FindResource("strCompanyAddress") as string;
            report.strCompanyPhone = FindResource("strCompanyPhone") as string;
            report.strCompanyEmail = FindResource("strCompanyEmail") as string;

            report.strClient = FindResource("strClient") as string;
            report.strClientName = FindResource("strClientName") as string;
            report.strClientCompany = FindResource("strClientCompany") as string;
            report.strClientAddress = FindResource("strClientAddress") as string;
            report.strClientPhone = FindResource("strClientPhone") as string;
            report.strClientEmail = FindResource("strClientEmail") as string;

            report.strMeasurement = FindResource("strMeasurement") as string;
            report.strMeasurementStarTime = FindResource("strMeasurementStarTime") as string;
            report.strMeasurementStopTime = FindResource("strMeasurementStopTime") as string;
            report.strMeasurementDuration = FindResource("strMeasurementDuration") as string;
            report.strMeasurementInterval = FindResource("strMeasurementInterval") as string;
            report.strMeasurementNominalVoltage = FindResource("strNominalVoltage") as string;
            report.strMeasurementNominalFrequency = FindResource("strNominalFrequency") as string;

            report.strInstrument = FindResource("strInstrument") as string;
            report.strInstrumentModel = FindResource("strInstrumentModel") as string;
            report.strInstrumentSerialNumber = FindResource("strInstrumentSerialNumber") as string;
            report.strPowerFrequency = FindResource("strPowerFrequency") as string;
            report.strSupplyVoltageVariations = FindResource("strSupplyVoltageVariations") as string;
            report.strFlickerSeverity = FindResource("strFlickerSeverity") as string;
            report.strVoltageUnbalance = FindResource("strVoltageUnbalance") as string;
            report.strHarmonicsVoltage = FindResource("strHarmonicsVoltage") as string;
            report.strHarmonics = FindResource("strHarmonics") as string;
            report.strInterharmonicsVoltage = FindResource("strInterharmonicsVoltage") as string;
            report.strInterharmonics = FindResource("strInterharmonics") as string;
            report.strSignalling = FindResource("strSignalling") as string;
            report.strDips = FindResource("strDips") as string;
            report.strSwells = FindResource("strSwells") as string;
            report.strNominalFrequency = FindResource("strNominalFrequency") as string;
            report.strEN50160Standard = FindResource("strEN50160Standard") as string;
            report.strSection = FindResource("strSection") as string;
            report.strDipsVoltage = FindResource("strDipsVoltage") as string;
            report.strDipsDuration = FindResource("strDipsDuration") as string;
            report.strSwellsVoltage = FindResource("strSwellsVoltage") as string;
            report.strRequirements = FindResource("strRequirements") as string;
            report.strMeasured = FindResource("strMeasured") as string;
            report.strStatus = FindResource("strStatus") as string;
            report.strStatusPassed = FindResource("strStatusPassed") as string;
            report.strStatusFaild = FindResource("strStatusFailed") as string;
            report.strStatusMeasured = FindResource("strStatusMeasured") as string;
            report.strStatusNotMeasured = FindResource("strStatusNotMeasured") as string;
            report.strWeek995 = FindResource("strWeek995") as string;
            report.strWeek95 = FindResource("strWeek95") as string;
            report.strWeek100 = FindResource("strWeek100") as string;

            report.StrElectricEnergy = FindResource("StrElectricEnergy") as string;
            report.StrTotalPeriod = FindResource("StrTotalPeriod") as string;
            report.StrWeekdayAverage = FindResource("StrWeekdayAverage") as string;
            report.StrWeekendAverage = FindResource("StrWeekendAverage") as string;
            report.StrNightTime = FindResource("StrNightTime") as string;
            report.StrElectricPower = FindResource("StrElectricPower") as string;
            report.StrMax = FindResource("StrMax") as string;
            report.StrMin = FindResource("StrMin") as string;
            report.StrAverage = FindResource("StrAverage") as string;
            report.StrChannelParameter = FindResource("StrChannelParameter") as string;
        }

        /// <summary>
        /// Turns one column into per-phase MeasurementInfo objects, keeping only rows whose
        /// TimeStamp lies from StarTime to StopTime, both ends inclusive. Power columns, after
        /// scaling, also get a three-phase total and night, day, weekday and weekend subsets for
        /// each of A, B, C and N. All other columns get A, B, C and N only. A null column adds
        /// nothing.
        /// </summary>
        public void GetSummaryData(ref PQ.PQ_Summary report, List<HoleRow> item, PQ.ValueType type)
        {
            switch (type)
            {
                case PQ.ValueType.ActivePower:
                case PQ.ValueType.ReactivePower:
                case PQ.ValueType.ApparentPower:
                    if (item != null)
                    {
                        // ADBManager holds these in W, VA and var (GetMultiple); the report is in
                        // kW, kVA and kvar.
                        item = item.Select(o => new HoleRow() { TimeStamp = o.TimeStamp, Value1d = o.Value1d / 1000, Value2d = o.Value2d / 1000, Value3d = o.Value3d / 1000, Value4d = o.Value4d / 1000 }).ToList();
                        PQ.MeasurementInfo minfoA = new PQ.MeasurementInfo();
                        minfoA.phase = PQ.Phase.A;
                        minfoA.valueType = type;

                        PQ.MeasurementInfo minfoB = new PQ.MeasurementInfo();
                        minfoB.phase = PQ.Phase.B;
                        minfoB.valueType = type;

                        PQ.MeasurementInfo minfoC = new PQ.MeasurementInfo();
                        minfoC.phase = PQ.Phase.C;
                        minfoC.valueType = type;

                        PQ.MeasurementInfo minfoN = new PQ.MeasurementInfo();
                        minfoN.phase = PQ.Phase.N;
                        minfoN.valueType = type;

                        // Number tells the report which subset a MeasurementInfo holds: 2 for
                        // night, 1 for day, 3 for weekdays and 4 for weekends. The whole-range
                        // objects leave Number unset.
                        PQ.MeasurementInfo minfoNightA = new PQ.MeasurementInfo();
                        minfoNightA.phase = PQ.Phase.A;
                        minfoNightA.valueType = type;
                        minfoNightA.Number = 2;

                        PQ.MeasurementInfo minfoNightB = new PQ.MeasurementInfo();
                        minfoNightB.phase = PQ.Phase.B;
                        minfoNightB.valueType = type;
                        minfoNightB.Number = 2;

                        PQ.MeasurementInfo minfoNightC = new PQ.MeasurementInfo();
                        minfoNightC.phase = PQ.Phase.C;
                        minfoNightC.valueType = type;
                        minfoNightC.Number = 2;

                        PQ.MeasurementInfo minfoNightN = new PQ.MeasurementInfo();
                        minfoNightN.phase = PQ.Phase.N;
                        minfoNightN.valueType = type;
                        minfoNightN.Number = 2;

                        PQ.MeasurementInfo minfoDayA = new PQ.MeasurementInfo();
                        minfoDayA.phase = PQ.Phase.A;
                        minfoDayA.valueType = type;
                        minfoDayA.Number = 1;

                        PQ.MeasurementInfo minfoDayB = new PQ.MeasurementInfo();
                        minfoDayB.phase = PQ.Phase.B;
                        minfoDayB.valueType = type;
                        minfoDayB.Number = 1;

                        PQ.MeasurementInfo minfoDayC = new PQ.MeasurementInfo();
                        minfoDayC.phase = PQ.Phase.C;
                        minfoDayC.valueType = type;
                        minfoDayC.Number = 1;

                        PQ.MeasurementInfo minfoDayN = new PQ.MeasurementInfo();
                        minfoDayN.phase = PQ.Phase.N;
                        minfoDayN.valueType = type;
                        minfoDayN.Number = 1;

                        PQ.MeasurementInfo minfoWeekdayA = new PQ.MeasurementInfo();
                        minfoWeekdayA.phase = PQ.Phase.A;
                        minfoWeekdayA.valueType = type;
                        minfoWeekdayA.Number = 3;

                        PQ.MeasurementInfo minfoWeekdayB = new PQ.MeasurementInfo();
                        minfoWeekdayB.phase = PQ.Phase.B;
                        minfoWeekdayB.valueType = type;
                        minfoWeekdayB.Number = 3;

                        PQ.MeasurementInfo minfoWeekdayC = new PQ.MeasurementInfo();
                        minfoWeekdayC.phase = PQ.Phase.C;
                        minfoWeekdayC.valueType = type;
                        minfoWeekdayC.Number = 3;

                        PQ.MeasurementInfo minfoWeekdayN = new PQ.MeasurementInfo();
                        minfoWeekdayN.phase = PQ.Phase.N;
                        minfoWeekdayN.valueType = type;
                        minfoWeekdayN.Number = 3;

                        PQ.MeasurementInfo minfoWeekendA = new PQ.MeasurementInfo();
                        minfoWeekendA.phase = PQ.Phase.A;
                        minfoWeekendA.valueType = type;
                        minfoWeekendA.Number = 4;

                        PQ.MeasurementInfo minfoWeekendB = new PQ.MeasurementInfo();
                        minfoWeekendB.phase = PQ.Phase.B;
                        minfoWeekendB.valueType = type;
                        minfoWeekendB.Number = 4;

                        PQ.MeasurementInfo minfoWeekendC = new PQ.MeasurementInfo();
                        minfoWeekendC.phase = PQ.Phase.C;
                        minfoWeekendC.valueType = type;
                        minfoWeekendC.Number = 4;

                        PQ.MeasurementInfo minfoWeekendN = new PQ.MeasurementInfo();
                        minfoWeekendN.phase = PQ.Phase.N;
                        minfoWeekendN.valueType = type;
                        minfoWeekendN.Number = 4;

                        PQ.MeasurementInfo minfototal = new PQ.MeasurementInfo();
                        minfototal.phase = PQ.Phase.Total;
                        minfototal.valueType = type;

                        for (int i = 0; i < item.Count; i++)
                        {
                            if ((item[i].TimeStamp >= report.StarTime) && (item[i].TimeStamp <= report.StopTime))
                            {
                                minfoA.values.Add(item[i].Value1d);
                                minfoB.values.Add(item[i].Value2d);
                                minfoC.values.Add(item[i].Value3d);
                                minfoN.values.Add(item[i].Value4d);

                                // The total is the sum of phases A, B and C; N is left out. Values
                                // 1.2, 1.0 and 0.8 give 3.0.
                                minfototal.values.Add(item[i].Value1d + item[i].Value2d + item[i].Value3d);

                                minfoA.times.Add(item[i].TimeStamp);
                                minfoB.times.Add(item[i].TimeStamp);
                                minfoC.times.Add(item[i].TimeStamp);
                                minfoN.times.Add(item[i].TimeStamp);
                                minfototal.times.Add(item[i].TimeStamp);
                                // Saturday and Sunday count as weekend and every other day as
                                // weekday, judged by the timestamp's own DayOfWeek.
                                if ((item[i].TimeStamp.DayOfWeek == DayOfWeek.Saturday) || (item[i].TimeStamp.DayOfWeek == DayOfWeek.Sunday))
                                {
                                    minfoWeekendA.values.Add(item[i].Value1d);
                                    minfoWeekendB.values.Add(item[i].Value2d);
                                    minfoWeekendC.values.Add(item[i].Value3d);
                                    minfoWeekendN.values.Add(item[i].Value4d);

                                    minfoWeekendA.times.Add(item[i].TimeStamp);
                                    minfoWeekendB.times.Add(item[i].TimeStamp);
                                    minfoWeekendC.times.Add(item[i].TimeStamp);
                                    minfoWeekendN.times.Add(item[i].TimeStamp);

                                }
                                else
                                {
                                    minfoWeekdayA.values.Add(item[i].Value1d);
                                    minfoWeekdayB.values.Add(item[i].Value2d);
                                    minfoWeekdayC.values.Add(item[i].Value3d);
                                    minfoWeekdayN.values.Add(item[i].Value4d);

                                    minfoWeekdayA.times.Add(item[i].TimeStamp);
                                    minfoWeekdayB.times.Add(item[i].TimeStamp);
                                    minfoWeekdayC.times.Add(item[i].TimeStamp);
                                    minfoWeekdayN.times.Add(item[i].TimeStamp);

                                }
                                TimeSpan ts = item[i].TimeStamp.TimeOfDay;
                                // A night window within one day, such as 01:00 to 05:00: night
                                // runs from NightStart to NightStop inclusive, and the rest is
                                // day.
                                if (report.NightStart < report.NightStop)
                                {
                                    if ((ts >= report.NightStart) && (ts <= report.NightStop))
                                    {
                                        minfoNightA.values.Add(item[i].Value1d);
                                        minfoNightB.values.Add(item[i].Value2d);
                                        minfoNightC.values.Add(item[i].Value3d);
                                        minfoNightN.values.Add(item[i].Value4d);

                                        minfoNightA.times.Add(item[i].TimeStamp);
                                        minfoNightB.times.Add(item[i].TimeStamp);
                                        minfoNightC.times.Add(item[i].TimeStamp);
                                        minfoNightN.times.Add(item[i].TimeStamp);
                                    }
                                    else
                                    {
                                        minfoDayA.values.Add(item[i].Value1d);
                                        minfoDayB.values.Add(item[i].Value2d);
                                        minfoDayC.values.Add(item[i].Value3d);
                                        minfoDayN.values.Add(item[i].Value4d);

                                        minfoDayA.times.Add(item[i].TimeStamp);
                                        minfoDayB.times.Add(item[i].TimeStamp);
                                        minfoDayC.times.Add(item[i].TimeStamp);
                                        minfoDayN.times.Add(item[i].TimeStamp);
                                    }
                                }
                                else
                                {
                                    // A window that crosses midnight, such as the default 18:00 to
                                    // 08:00: day runs from NightStop to NightStart inclusive, so
                                    // 08:00 and 18:00 count as day while 07:59 and 18:01 count as
                                    // night. Equal bounds also land here, which leaves only that
                                    // exact time as day.
                                    if ((ts >= report.NightStop) && (ts <= report.NightStart))
                                    {
                                        minfoDayA.values.Add(item[i].Value1d);
                                        minfoDayB.values.Add(item[i].Value2d);
                                        minfoDayC.values.Add(item[i].Value3d);
                                        minfoDayN.values.Add(item[i].Value4d);

                                        minfoDayA.times.Add(item[i].TimeStamp);
                                        minfoDayB.times.Add(item[i].TimeStamp);
                                        minfoDayC.times.Add(item[i].TimeStamp);
                                        minfoDayN.times.Add(item[i].TimeStamp);
                                    }
                                    else
                                    {
                                        minfoNightA.values.Add(item[i].Value1d);
                                        minfoNightB.values.Add(item[i].Value2d);
                                        minfoNightC.values.Add(item[i].Value3d);
                                        minfoNightN.values.Add(item[i].Value4d);

                                        minfoNightA.times.Add(item[i].TimeStamp);
                                        minfoNightB.times.Add(item[i].TimeStamp);
                                        minfoNightC.times.Add(item[i].TimeStamp);
                                        minfoNightN.times.Add(item[i].TimeStamp);
                                    }
                                }


                            }
                        }
                        // Order added: A, B, C, N and the total for the whole range, then night,
                        // day, weekday and weekend, each as A, B, C, N. The Number values set
                        // above label the subsets.
                        report.measurementInfos.Add(minfoA);
                        report.measurementInfos.Add(minfoB);
                        report.measurementInfos.Add(minfoC);
                        report.measurementInfos.Add(minfoN);
                        report.measurementInfos.Add(minfototal);

                        report.measurementInfos.Add(minfoNightA);
                        report.measurementInfos.Add(minfoNightB);
                        report.measurementInfos.Add(minfoNightC);
                        report.measurementInfos.Add(minfoNightN);
                        report.measurementInfos.Add(minfoDayA);
                        report.measurementInfos.Add(minfoDayB);
                        report.measurementInfos.Add(minfoDayC);
                        report.measurementInfos.Add(minfoDayN);
                        report.measurementInfos.Add(minfoWeekdayA);
                        report.measurementInfos.Add(minfoWeekdayB);
                        report.measurementInfos.Add(minfoWeekdayC);
                        report.measurementInfos.Add(minfoWeekdayN);

                        report.measurementInfos.Add(minfoWeekendA);
                        report.measurementInfos.Add(minfoWeekendB);
                        report.measurementInfos.Add(minfoWeekendC);
                        report.measurementInfos.Add(minfoWeekendN);
                    }
                    break;
                default:
                    // Voltage, current, power factor and any other columns are added unscaled and
                    // without subsets or a total.
                    if (item != null)
                    {
                        PQ.MeasurementInfo minfoA = new PQ.MeasurementInfo();
                        minfoA.phase = PQ.Phase.A;
                        minfoA.valueType = type;

                        PQ.MeasurementInfo minfoB = new PQ.MeasurementInfo();
                        minfoB.phase = PQ.Phase.B;
                        minfoB.valueType = type;

                        PQ.MeasurementInfo minfoC = new PQ.MeasurementInfo();
                        minfoC.phase = PQ.Phase.C;
                        minfoC.valueType = type;

                        PQ.MeasurementInfo minfoN = new PQ.MeasurementInfo();
                        minfoN.phase = PQ.Phase.N;
                        minfoN.valueType = type;

                        for (int i = 0; i < item.Count; i++)
                        {
                            if ((item[i].TimeStamp >= report.StarTime) && (item[i].TimeStamp <= report.StopTime))
                            {
                                minfoA.values.Add(item[i].Value1d);
                                minfoB.values.Add(item[i].Value2d);
                                minfoC.values.Add(item[i].Value3d);
                                minfoN.values.Add(item[i].Value4d);
                                minfoA.times.Add(item[i].TimeStamp);
                                minfoB.times.Add(item[i].TimeStamp);
                                minfoC.times.Add(item[i].TimeStamp);
                                minfoN.times.Add(item[i].TimeStamp);
                            }
                        }
                        report.measurementInfos.Add(minfoA);
                        report.measurementInfos.Add(minfoB);
                        report.measurementInfos.Add(minfoC);
                        report.measurementInfos.Add(minfoN);
                    }
                    break;
            }
        }
    }
}
