/*
 * Main window of a WPF app that drives a measuring instrument over a serial port or a TCP socket,
 * shows its data in pages, and exports a database file from a device reached through adb.
 * Navigation buttons route through btnScope_Checked into UpdateStatus. UpdateStatus either
 * navigates rootFrame or writes a two-byte function code and records it in LastCmdData. Incoming
 * bytes from ComManager or the socket are queued in dataPrase, whose praseEvent hands back frames;
 * a frame whose code matches LastCmdData is decoded and passed to the current BasePage on the UI
 * thread, and a 3-second timer resends the last command after 8 seconds without such a frame. The
 * export path sends adb commands through adbHelper, parses their text output in
 * AdbHelper_dataReceived into the shared fields DevicesList, packName and packSize, then pulls the
 * file on a background task while a 1-second timer reports progress.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using _7760Library;
using Microsoft.Win32;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Pack
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// Prepares everything that must exist before the window loads: the snapshot folder under
        /// the user's Documents folder, the snapshot page, the adb output subscription, the
        /// download timer settings and the temp folder path. Serial, USB and timeout wiring is done
        /// later in Window_Loaded.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();
            //检测数据存放目录
            string folderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) +
                                "\\PowerQualityAnalyzer SW\\Snapshot";
            // Directory.CreateDirectory also creates any missing parent folders, so a first run
            // with no "PowerQualityAnalyzer SW" folder produces both levels.
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            Common.CurrentFilePath = folderPath;
            // The snapshot page is built once here and reused each time btnSnapshot is chosen in
            // UpdateStatus, so any state it holds survives navigation away and back.
            page_snapshot = new PageMain(this);
            page_snapshot.init();
            // AdbHelper_dataReceived fills DevicesList, packName and packSize from adb output, and
            // the download steps read those fields right after each SendCommand.
            adbHelper.dataReceived += AdbHelper_dataReceived;

            DownloadTimer.Tick += DownloadTimer_Tick;
            DownloadTimer.Interval = new TimeSpan(0, 0, 1);

            // Base for the temp file the adb pull writes to; btnDownload_Click and
            // DownloadTimer_Tick both append the same file name to it, so they watch the same
            // file.
            tempPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
                       "\\temp\\";
        }

        /// <summary>
        /// Within this window dataDecode is used only by btnTest_Click; live frames from dataPrase
        /// go through dataDecode2.
        /// </summary>
        DataDecode dataDecode = new DataDecode();
        DataDecode2 dataDecode2 = new DataDecode2();
        /// <summary>
        /// Collects raw byte chunks through Enqueue from both the serial callback and the socket
        /// loop, and raises praseEvent with frame byte arrays that DataPrase_praseEvent consumes.
        /// </summary>
        DataPrase dataPrase = new DataPrase();
        /// <summary>
        /// Shared settings store: read for language, dark mode and line colours, and written by the
        /// skin check box handlers.
        /// </summary>
        xmlConfig config = new xmlConfig();
        SolidColorBrush testColor1 = new SolidColorBrush(Colors.Red);
        /// <summary>
        /// Watches for USB devices arriving and leaving; Window_Loaded registers USBEventHandler
        /// for both kinds of event.
        /// </summary>
        USBMonitor myUsb = new USBMonitor();
        List<List<byte>> testBuff = new List<List<byte>>();

        private PageMain page_snapshot;
        private ProgressWin progress;


        //发送命令后的时间超时处理
        private void TimeOutTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 3 seconds once Window_Loaded starts timeOutTimer. Nothing is resent while
            // disconnected, though UpdateStatus still records LastCmdData in that state.
            if (IsConnnected)
            {
                // Resends when the last frame's code differs from the command sent and no matching
                // frame arrived for 8000 ms. With a 3-second tick, a command sent just after a
                // tick is resent on the third tick, about 9 seconds later.
                if (BitConverter.ToInt16(LastCmdData, 0) != BitConverter.ToInt16(LastRevCmdData, 0)
                    && DateTime.Now > lastRevDataTime.AddMilliseconds(8000))
                {
                    comManager.WriteData(LastCmdData);
                    lastRevDataTime = DateTime.Now;
                }
                else if (BitConverter.ToInt16(LastCmdData, 0) != 0
                         && DateTime.Now > lastRevDataTime.AddMilliseconds(8000))
                {
                    // The codes match here, but no matching frame has reset lastRevDataTime for 8
                    // seconds, so any non-zero command is sent again. A zero command, as at
                    // start-up before any code is chosen, is never repeated by this branch.
                    comManager.WriteData(LastCmdData);
                    lastRevDataTime = DateTime.Now;
                }
            }
        }

        #region IsConnnected

        /// <summary>
        /// 连接状态
        /// </summary>
        public bool IsConnnected
        {
            set { this.SetValue(IsConnnectedProperty, value); }
            get { return (bool) this.GetValue(IsConnnectedProperty); }
        }

        /// <summary>
        /// Registered with a default of false so the indicator starts in the unconnected state;
        /// connectStateChange recolours SignalConnect on each change.
        /// </summary>
        public static readonly DependencyProperty IsConnnectedProperty =
            DependencyProperty.Register("IsConnnected", typeof(bool), typeof(MainWindow),
                new UIPropertyMetadata(false, new PropertyChangedCallback(connectStateChange)));

        /// <summary>
        /// 连接状态改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void connectStateChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Swaps the fill of SignalConnect between the DarkConnect and DarkUnConnect brushes.
            // FindResource throws if either key is missing from the resource scope.
            var m = d as MainWindow;
            if (e.OldValue != e.NewValue)
            {
                var newVal = (bool) e.NewValue;

                if (newVal)
                {
                    m.SignalConnect.Fill = m.FindResource("DarkConnect") as SolidColorBrush;
                }
                else
                {
                    m.SignalConnect.Fill = m.FindResource("DarkUnConnect") as SolidColorBrush;
                }
            }
        }

        #endregion

        private System.Net.Sockets.Socket socketClient;
        /// <summary>
        /// Relabels the first three items of a WinForms context menu from localized string
        /// resources each time it pops up, so a language change reaches the menu. The menu must
        /// hold at least three items.
        /// </summary>
        private void ContextMenu_Popup(System.Object sender, System.EventArgs e)
        {
            System.Windows.Forms.ContextMenu cm = sender as System.Windows.Forms.ContextMenu;
            cm.MenuItems[0].Text = this.FindResource("menuCopy") as string;
            cm.MenuItems[1].Text = this.FindResource("menuSave2") as string;
            cm.MenuItems[2].Text = this.FindResource("menuRestoreScale") as string;
        }

        /// <summary>
        /// Runs adb command lines and raises dataReceived with their text output; the export steps
        /// depend on that output being parsed into fields.
        /// </summary>
        ADBHelper adbHelper = new ADBHelper();

        /// <summary>
        /// Applies the saved language and skin once the window's content is first rendered.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            //读取配置  语言设置

            string lang = config.ReadConfig("Language");
            // Common.CurrentLanguage is also read by btnOpenHelp_Click to pick the help folder, so
            // the value stored in config must match one of the culture names used there.
            Common.CurrentLanguage = lang;
            App.UpdateCulture(lang);

            int mode = 0;
            // Any non-zero DarkMode selects dark; a missing or non-numeric value parses to 0.
            // Setting IsChecked to true raises chkSkin_Checked, which writes "1" back; false on the
            // unchecked box raises nothing, so the light skin is applied by calling its handler.
            int.TryParse(config.ReadConfig("DarkMode"), out mode);
            chkSkin.IsChecked = mode == 0 ? false : true;
            if (mode == 0) chkSkin_Unchecked(chkSkin, null);
        }

        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Dispatches on the x:Name of the clicked MenuItem; names not listed, and the listed empty
        /// cases, do nothing.
        /// </summary>
        private void menuFile_Click(object sender, RoutedEventArgs e)
        {
            MenuItem m = sender as MenuItem;
            switch (m.Name)
            {
                case "menuFile":
                    break;
                case "menuExit":
                    Close();
                    break;
                case "menuHelp2":
                    try
                    {
                        // Opens help.chm from the application base directory; any failure, such as
                        // a missing file, is swallowed so the menu click has no visible effect.
                        System.Diagnostics.Process.Start(System.AppDomain.CurrentDomain.BaseDirectory + "help.chm");
                    }
                    catch
                    {
                    }

                    break;
                case "menuAbout":
                    // Shows the product version of the running assembly.
                    string m1 = System.Windows.Forms.Application.ProductVersion;
                    m1 = string.Format("Version： {0}", m1);
                    MessageBox.Show(m1);
                    break;
                case "menuZh":
                    break;
                case "menuEn":
                    break;
                case "menuLanguage":
                    break;
            }
        }

        private void menuLanguage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Set to true only in Window_Closed, just before the process exits.
        /// </summary>
        public bool formClosing = false;

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }


        private void Window_Closed(object sender, EventArgs e)
        {
            formClosing = true;

            // Environment.Exit ends the whole process, including background tasks such as the
            // socket receive loop and any running adb pull.
            Environment.Exit(0);
        }

        /// <summary>
        /// Checked handler shared by the navigation buttons. When the current page reports
        /// IsRunning, the click is refused: the current page's button is checked again and a
        /// MsgTask dialog is shown, so the user cannot leave a running measurement.
        /// </summary>
        private void btnScope_Checked(object sender, RoutedEventArgs e)
        {
            // Matches only pages whose direct base type name contains "BasePage". Pages derived
            // further down, and the empty frame before the first page, take the else branch and
            // navigate without the running check.
            if (rootFrame.Content != null && rootFrame.Content.GetType().BaseType.ToString().Contains("BasePage"))
            {
                // The running case does not navigate; rootFrame keeps its page.
                if ((rootFrame.Content as BasePage).IsRunning)
                {
                    Type t = rootFrame.Content.GetType();
                    {
                        switch (t.Name)
                        {
                            case "Page_Record":
                                // The handler is detached while IsChecked is set and then
                                // reattached. Otherwise setting IsChecked would raise this handler
                                // again and recurse into the same refusal.
                                btnRecord.Checked -= new RoutedEventHandler(btnScope_Checked);
                                btnRecord.IsChecked = true;
                                btnRecord.Checked += new RoutedEventHandler(btnScope_Checked);
                                Console.WriteLine("Pack_Record");
                                break;
                            case "Page_Inrush_4V":
                                btnInrush.Checked -= new RoutedEventHandler(btnScope_Checked);
                                btnInrush.IsChecked = true;
                                btnInrush.Checked += new RoutedEventHandler(btnScope_Checked);
                                Console.WriteLine("Page_Inrush_4V");
                                break;
                            case "Page_Dips_4V":
                                btnDips.Checked -= new RoutedEventHandler(btnScope_Checked);
                                btnDips.IsChecked = true;
                                btnDips.Checked += new RoutedEventHandler(btnScope_Checked);
                                Console.WriteLine("Page_Dips_4V");
                                break;
                            case "Page_Transient_4V":
                                btnTransient.Checked -= new RoutedEventHandler(btnScope_Checked);
                                btnTransient.IsChecked = true;
                                btnTransient.Checked += new RoutedEventHandler(btnScope_Checked);
                                Console.WriteLine("Page_Transient_4V");
                                break;
                            default:
                                break;
                        }


                        // Page types not matched above still reach this dialog, but no button is
                        // re-checked for them.
                        MsgTask t1 = new MsgTask();
                        t1.Owner = this;
                        t1.ShowDialog();
                    }
                }
                else
                {
                    FrameworkElement f = sender as FrameworkElement;
                    // The sender's x:Name must equal a NotifyType member exactly; Enum.Parse
                    // throws ArgumentException for any other name.
                    UpdateStatus((NotifyType) Enum.Parse(typeof(NotifyType), f.Name));
                }
            }
            else
            {
                FrameworkElement f = sender as FrameworkElement;
                UpdateStatus((NotifyType) Enum.Parse(typeof(NotifyType), f.Name));
            }
        }


        /// <summary>
        /// Member names match the x:Name of the navigation controls, because btnScope_Checked
        /// parses the sender's name into this enum. Renaming a control in XAML without renaming its
        /// member breaks that parse.
        /// </summary>
        public enum NotifyType
        {
            btnScope,
            btnScopeV1,
            btnScopeV2,
            btnScopeV3,
            btnScopeV4,
            btnScopeV5,
            btnScopeV6,
            btnScopeV7,
            btnVolts,
            btnVoltsV1,
            btnVoltsV2,
            btnVoltsV3,
            btnVoltsV4,
            btnVoltsV5,
            btnVoltsV6,
            btnVoltsV7,
            btnPower,
            btnPowerV1,
            btnPowerV2,
            btnPowerV3,
            btnPowerV4,
            btnPowerV5,
            btnPowerV6,
            btnEnergyV1,
            btnEnergyV2,
            btnEnergyV3,
            btnEnergyV4,
            btnEnergyV5,
            btnHarmonics,
            btnHarmonicsV,
            btnHarmonicsS,
            btnHarmonicsA,
            btnUnbalance,
            btnInrush,
            btnInrushV1,
            btnInrushV2,
            btnInrushV3,
            btnInrushV4,
            btnInrushV5,
            btnInrushV6,
            btnFlicker,
            btnFlickerStart,
            btnTransient,
            btnTransientV1,
            btnTransientV2,
            btnTransientV3,
            btnTransientV4,
            btnTransientV5,
            btnTransientV6,
            btnDips,
            btnRecord,
            btnRecordV1,
            btnRecordV2,
            btnRecordV3,
            btnRecordV4,
            btnRecordV5,
            btnRecordV6,
            btnRecordV7, btnRecordV8,
            btnSetting,
            btnSnapshot
        }


        /// <summary>
        /// Bare names such as btnScope navigate rootFrame to a page; suffixed names such as
        /// btnScopeV1 write a function code. In every case the method ends by re-initialising
        /// dataPrase with LastCmdData and restarting the timeout clock.
        /// </summary>
        public void UpdateStatus(NotifyType type)
        {
            switch (type)
            {
                case NotifyType.btnScope:
                    rootFrame.Navigate(new Page_Scope_4V(this));

                    break;
                case NotifyType.btnScopeV1:

                    // The code is sent only while connected but recorded in LastCmdData either
                    // way. A code chosen while disconnected therefore becomes the one the parser
                    // is initialised with, and the one TimeOutTimer_Tick resends once a connection
                    // exists.
                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Scope4V));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Scope4V);
                    break;
                case NotifyType.btnScopeV2:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Scope3U));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Scope3U);
                    break;
                case NotifyType.btnScopeV3:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Scope4A));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Scope4A);
                    break;
                case NotifyType.btnScopeV4:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.ScopeL1));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.ScopeL1);
                    break;
                case NotifyType.btnScopeV5:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.ScopeL2));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.ScopeL2);
                    break;
                case NotifyType.btnScopeV6:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.ScopeL3));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.ScopeL3);
                    break;
                case NotifyType.btnScopeV7:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.ScopeN));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.ScopeN);
                    break;
                case NotifyType.btnVolts:

                    rootFrame.Navigate(new Page_Volts_4V(this));
                    break;
                case NotifyType.btnVoltsV1:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Volts4V));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Volts4V);
                    break;
                case NotifyType.btnVoltsV2:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Volts3U));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Volts3U);
                    break;
                case NotifyType.btnVoltsV3:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Volts4A));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Volts4A);
                    break;
                case NotifyType.btnVoltsV4:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.VoltsL1));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.VoltsL1);
                    break;
                case NotifyType.btnVoltsV5:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.VoltsL2));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.VoltsL2);
                    break;
                case NotifyType.btnVoltsV6:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.VoltsL3));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.VoltsL3);
                    break;
                case NotifyType.btnVoltsV7:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.VoltsN));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.VoltsN);
                    break;
                case NotifyType.btnPower:
                    rootFrame.Navigate(new Page_Power_3L(this));
                    break;
                case NotifyType.btnPowerV1:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Power3LTotal));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Power3LTotal);
                    break;
                // These cases change nothing, so LastCmdData keeps its previous code and the
                // closing InitCode call reuses it.
                case NotifyType.btnPowerV2:
                    break;
                case NotifyType.btnPowerV3:
                    break;
                case NotifyType.btnPowerV4:
                    break;
                case NotifyType.btnPowerV5:
                    break;
                case NotifyType.btnPowerV6:
                    break;
                case NotifyType.btnEnergyV1:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Energy3LTotal));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Energy3LTotal);
                    break;
                case NotifyType.btnEnergyV2:
                    break;
                case NotifyType.btnEnergyV3:
                    break;
                case NotifyType.btnEnergyV4:
                    break;
                // Sends the same Energy3LTotal code as btnEnergyV1.
                case NotifyType.btnEnergyV5:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Energy3LTotal));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Energy3LTotal);
                    break;
                case NotifyType.btnHarmonics:
                    rootFrame.Navigate(new Page_Harmonics_3L(this));
                    break;
                case NotifyType.btnHarmonicsV:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.HarmonicsV));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.HarmonicsV);
                    break;
                case NotifyType.btnHarmonicsS:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.HarmonicsS));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.HarmonicsS);
                    break;
                case NotifyType.btnHarmonicsA:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.HarmonicsA));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.HarmonicsA);
                    break;
                // Unbalance navigates and sends its code in one step, unlike most sections, which
                // split navigation and code selection across two names.
                case NotifyType.btnUnbalance:

                    rootFrame.Navigate(new Page_Unbalance_3V(this));
                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.Unbalance));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.Unbalance);
                    break;
                case NotifyType.btnInrush:

                    rootFrame.Navigate(new Page_Inrush_4V(this));
                    break;
                case NotifyType.btnInrushV1:

                    // Only the exact string "50Hz" selects the base codes. Any other value of
                    // Common.configFreq, including null when the Freq setting is absent, selects
                    // the 60-suffixed variants.
                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Inrush4V));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Inrush4V);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Inrush4V60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Inrush4V60);
                    }


                    break;
                case NotifyType.btnInrushV2:
                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Inrush4A));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Inrush4A);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Inrush4A60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Inrush4A60);
                    }


                    break;
                case NotifyType.btnInrushV3:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL1));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL1);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL160));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL160);
                    }

                    break;
                case NotifyType.btnInrushV4:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL2));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL2);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL260));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL260);
                    }

                    break;
                case NotifyType.btnInrushV5:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL3));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL3);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushL360));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushL360);
                    }

                    break;
                case NotifyType.btnInrushV6:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushN));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushN);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.InrushN60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.InrushN60);
                    }

                    break;
                // Navigates and also selects the flicker code, so opening the page starts the
                // flicker command without a separate sub-button click.
                case NotifyType.btnFlicker:
                    rootFrame.Navigate(new Page_Flicker_4V(this));

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Flicker));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Flicker);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Flicker60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Flicker60);
                    }


                    break;
                case NotifyType.btnFlickerStart:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Flicker));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Flicker);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Flicker60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Flicker60);
                    }

                    break;
                case NotifyType.btnTransient:

                    rootFrame.Navigate(new Page_Transient_4V(this));
                    break;
                case NotifyType.btnTransientV1:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Transient4V));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Transient4V);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Transient4V60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Transient4V60);
                    }

                    break;
                case NotifyType.btnTransientV2:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Transient4A));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Transient4A);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.Transient4A60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.Transient4A60);
                    }

                    break;
                case NotifyType.btnTransientV3:


                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL1));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL1);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL160));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL160);
                    }

                    break;
                case NotifyType.btnTransientV4:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL2));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL2);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL260));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL260);
                    }

                    break;
                case NotifyType.btnTransientV5:

                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL3));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL3);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientL360));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientL360);
                    }

                    break;
                case NotifyType.btnTransientV6:


                    if (Common.configFreq == "50Hz")
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientN));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientN);
                    }
                    else
                    {
                        if (IsConnnected)
                        {
                            comManager.WriteData(GetFunctionCode(FunctionCode.TransientN60));
                        }

                        LastCmdData = GetFunctionCode(FunctionCode.TransientN60);
                    }

                    break;
                case NotifyType.btnDips:
                    rootFrame.Navigate(new Page_Dips_4V(this));


                    break;
                case NotifyType.btnRecord:

                    rootFrame.Navigate(new Page_Record(this));
                    break;
                case NotifyType.btnRecordV1:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordVoltAmp));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordVoltAmp);
                    break;
                case NotifyType.btnRecordV2:
                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordFlicker));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordFlicker);
                    break;
                case NotifyType.btnRecordV3:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordFrequency));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordFrequency);
                    break;
                case NotifyType.btnRecordV4:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordVoltHarm));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordVoltHarm);
                    break;
                case NotifyType.btnRecordV5:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordAmpHarm));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordAmpHarm);
                    break;
                case NotifyType.btnRecordV6:

                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordUnbalance));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordUnbalance);
                    break;
                case NotifyType.btnRecordV7:
                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordPower));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordPower);
                    break;
                // Sends the same RecordPower code as btnRecordV7.
                case NotifyType.btnRecordV8:


                    if (IsConnnected)
                    {
                        comManager.WriteData(GetFunctionCode(FunctionCode.RecordPower));
                    }

                    LastCmdData = GetFunctionCode(FunctionCode.RecordPower);
                    break;
                // Page_Setting is built without the window reference that the other pages receive.
                case NotifyType.btnSetting:
                    rootFrame.Navigate(new Page_Setting());
                    break;
                case NotifyType.btnSnapshot:
                    rootFrame.Navigate(page_snapshot);
                    break;
                default:
                    break;
            }

            // Passes the recorded code to the parser as a native-endian Int16. On a little-endian
            // machine the bytes {0x01, 0x02} from GetFunctionCode for code 0x0102 arrive as
            // 0x0201.
            dataPrase.InitCode(System.BitConverter.ToInt16(new byte[] {LastCmdData[0], LastCmdData[1]}, 0));
            // Restarting the clock gives each new command a full 8 seconds before
            // TimeOutTimer_Tick resends it.
            lastRevDataTime = DateTime.Now;
        }

        /// <summary>
        /// Null until the first Open click; a new instance replaces it on each later open.
        /// </summary>
        private ComManager comManager;

        /// <summary>
        /// Toggles on the button's text: "Open" with a selected port opens, and any other state
        /// runs the close branch. If the text is "Open" but no port is selected, only the close
        /// branch's state and status reset happens.
        /// </summary>
        private void BtnConnect_Click(object sender, RoutedEventArgs e)
        {
            if (btnConnect1.Content.ToString() == "Open" && cboCom.SelectedItem != null)
            {
                bool flag = false;
                // Chooses the baud rate: a port whose name appears in the list returned by
                // FindDeviceLib.FindDevice opens at 230400, any other at 115200. A null result
                // counts as no match.
                object[] ob = FindDeviceLib.FindDevice();
                if (ob != null)
                {
                    for (int i = 0; i < ob.Length; i++)
                    {
                        if (ob[i].ToString() == cboCom.SelectedItem.ToString())
                        {
                            flag = true;
                        }
                    }
                }

                // Each open creates a fresh ComManager, so the handlers added below attach to the
                // new instance and not to the old one.
                comManager = new ComManager((@cboCom.SelectedItem).ToString());
                if (flag)
                {
                    comManager.comPort.BaudRate = 230400;
                }
                else
                {
                    comManager.comPort.BaudRate = 115200;
                }


                // On failure only the status text changes; IsConnnected stays false and the button
                // keeps "Open".
                if (comManager.OpenPort())
                {
                    comManager.CurrentTransmissionType = ComManager.TransmissionType.Hex;

                    // Received chunks flow from ComManager to ComManager_Fp_RxdataInd and into
                    // dataPrase.
                    comManager.DisplayMsgCallback += ComManager_DisplayMsgCallback;
                    comManager.fp_RxDataInd += ComManager_Fp_RxdataInd;
                    staStatus.Content = this.FindResource("lblCMsg1") as string;
                    btnConnect1.Content = "Close";
                    // Setting the dependency property recolours the indicator through
                    // connectStateChange and lets UpdateStatus and TimeOutTimer_Tick send to the
                    // port.
                    IsConnnected = true;

                    if (IsConnnected) //不管是否连上设备，上位机都发送心跳帧
                    {
                        // A fixed two-byte frame written as soon as the port opens.
                        comManager.WriteData(new byte[] {0xd0, 0x03});
                    }
                }
                else
                {
                    staStatus.Content = this.FindResource("lblCMsg2") as string;
                }
            }
            else
            {
                // IsConnnected is cleared before the port closes, so from this point UpdateStatus
                // and the timeout tick stop writing to it.
                btnConnect1.Content = "Open";
                IsConnnected = false;
                if (comManager != null)
                {
                    if (comManager.ClosePort())
                    {
                    }
                }

                staStatus.Content = this.FindResource("lblCMsg3") as string;
            }
        }

        /// <summary>
        /// The whole array goes to the parser; the length argument is not consulted.
        /// </summary>
        private void ComManager_Fp_RxdataInd(byte[] data, uint length)
        {
            dataPrase.Enqueue(data);
        }

        private void ComManager_DisplayMsgCallback(ComManager.MsgType msgType, string msg)
        {
        }

        /// <summary>
        /// Parses pairs of hex digits after removing spaces. For example, "0A FF" becomes "0AFF"
        /// and then {0x0A, 0xFF}. An odd digit count makes the last Substring call throw, and a
        /// non-hex pair makes Convert.ToByte throw FormatException.
        /// </summary>
        private byte[] HexToByte(string msg)
        {
            msg = msg.Replace(" ", "");
            byte[] comBuffer = new byte[msg.Length / 2];
            for (int i = 0; i < msg.Length; i += 2)
            {
                comBuffer[i / 2] = (Convert.ToByte(msg.Substring(i, 2), 16));
            }

            return comBuffer;
        }
        /// <summary>
        /// The two bytes of the code most recently chosen in UpdateStatus, high byte first as built
        /// by GetFunctionCode; all zero until the first code is chosen.
        /// </summary>
        byte[] LastCmdData = new byte[2];
        /// <summary>
        /// Bytes 2 and 3 of the most recent frame seen by DataPrase_praseEvent or btnTest_Click,
        /// whether or not they matched LastCmdData.
        /// </summary>
        byte[] LastRevCmdData = new byte[2];
        /// <summary>
        /// Moved forward when a matching frame arrives or a new command is chosen;
        /// TimeOutTimer_Tick measures its 8-second limit from this value.
        /// </summary>
        DateTime lastRevDataTime = DateTime.Now;

        /// <summary>
        /// Runs a fixed frame through dataDecode without the port. Both code fields are set from
        /// the frame itself, so the match check always passes and the decoded list reaches the
        /// current page.
        /// </summary>
        private void btnTest_Click(object sender, RoutedEventArgs e)
        {
            byte[] buff = new byte[]
            {
                0xAA, 9, 0xE8, 0x50, 0x00, 0xCF,
                0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDB,
                0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDA,
                0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDA,
                0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDB,
                0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDA, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB,
                0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB, 0x2B, 0x00, 0x59, 0xDB,
                0x2B, 0x00, 0x59, 0xDB,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00, 0x35, 0x00, 0x00, 0x00,
                0x35, 0x00, 0x00, 0x00,
                0xFF
            };

            List<DataModel> list = dataDecode.Decode7760Data(buff);
            LastRevCmdData = new byte[] {buff[2], buff[3]};

            LastCmdData = new byte[] {buff[2], buff[3]};

            if (BitConverter.ToInt16(LastCmdData, 0) == BitConverter.ToInt16(LastRevCmdData, 0))
            {
                lastRevDataTime = DateTime.Now;
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Rebuilds the function code from bytes 2 and 3 high byte first, the same
                    // order GetFunctionCode writes; bytes 0x12 and 0x34 give 0x1234.
                    FunctionCode code = (FunctionCode) (((ushort) (buff[2] & 0xFF) << 8) + buff[3]);
                    BasePage page = rootFrame.Content as BasePage;
                    if ((page != null))
                    {
                        if (list != null && list.Count > 0)
                        {
                            page.UpdateData(code, list, "");
                        }
                    }
                }));
            }
        }

        /// <summary>
        /// Handles each frame raised by dataPrase. The page update is posted to the UI thread, and
        /// any exception, such as a frame shorter than four bytes, is swallowed so one bad frame
        /// drops silently.
        /// </summary>
        private void DataPrase_praseEvent(object data)
        {
            try
            {
                byte[] buff = (byte[]) data;


                string hex = Common.ByteToHex(buff) + "\r\n";

                List<DataModel> list = dataDecode2.Decode7760Data(buff);

                // Recorded even for non-matching frames, which makes the first branch of
                // TimeOutTimer_Tick see a mismatch until a matching frame arrives.
                LastRevCmdData = new byte[] {buff[2], buff[3]};
                // Frames for any code other than the last one sent are discarded. This keeps late
                // replies to a previous command from reaching the page shown for the new one.
                if (BitConverter.ToInt16(LastCmdData, 0) == BitConverter.ToInt16(LastRevCmdData, 0))
                {
                    lastRevDataTime = DateTime.Now;
                    // BeginInvoke queues the update without blocking the parser; the lambda
                    // captures this frame's buff and list, so later frames cannot change them.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        FunctionCode code = (FunctionCode) (((ushort) (buff[2] & 0xFF) << 8) + buff[3]);
                        BasePage page = rootFrame.Content as BasePage;
                        if ((page != null))
                        {
                            if (list != null && list.Count > 0)
                            {
                                page.UpdateData(code, list, "");
                            }
                        }
                    }));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Drives TimeOutTimer_Tick on the UI thread; its interval and start are set in
        /// Window_Loaded.
        /// </summary>
        DispatcherTimer timeOutTimer = new DispatcherTimer();

        /// <summary>
        /// Completes start-up after the window loads: database manager, USB watching, nominal
        /// settings, parser wiring, the timeout timer, maximised layout, line colours, and the COM
        /// port list.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            dbManager = new DBManager("");
            // One handler serves both insertion and removal; USBEventHandler tells them apart by
            // event class name.
            myUsb.AddUSBEventWatcher(USBEventHandler, USBEventHandler, new TimeSpan(0, 0, 1));

            xmlConfig conn = new xmlConfig();
            Common.configVnom = conn.ReadConfig("Vnom");
            // Common.configFreq chooses between the 50 Hz and 60 Hz function codes in
            // UpdateStatus.
            Common.configFreq = conn.ReadConfig("Freq");
            conn.IniReset();

            dataPrase.praseEvent += DataPrase_praseEvent;
            timeOutTimer.Interval = new TimeSpan(0, 0, 0, 3);
            timeOutTimer.Tick += TimeOutTimer_Tick;
            timeOutTimer.Start();
            // flag starts true, so this call saves the current bounds and sizes the window to the
            // work area; the next btnMax click restores them.
            btnMax_Click_1(null, new RoutedEventArgs());
            double val = rootFrame.ActualWidth;
            LoadSetting();
            // The first port found is preselected, so a single click on Open can connect without
            // choosing.
            string[] sPortNameArray = SerialPort.GetPortNames();
            foreach (string target in sPortNameArray)
            {
                cboCom.Items.Add(target);
            }

            if (cboCom.Items.Count != 0) cboCom.SelectedIndex = 0;
        }

        /// <summary>
        /// Splits a function code into two bytes, high byte first. Code 0x1234 gives {0x12, 0x34};
        /// bits above 16 are dropped by the ushort cast.
        /// </summary>
        public byte[] GetFunctionCode(FunctionCode code)
        {
            byte[] buff = new byte[2];
            buff[0] = ((byte) (((ushort) code) >> 8));
            buff[1] = ((byte) ((ushort) code));

            return buff;
        }

        private void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            WinSetting win = new WinSetting();
            win.Owner = this;
            win.ShowDialog();
        }

        /// <summary>
        /// Replaces the four application-level line colour brushes with values from config, so
        /// elements that reference them as dynamic resources pick up the new colours.
        /// </summary>
        private void LoadSetting()
        {
            Application.Current.Resources["ColorL1"] =
                new SolidColorBrush((Color) System.Windows.Media.ColorConverter.ConvertFromString(
                    config.ReadConfig("ColorL1")));
            Application.Current.Resources["ColorL2"] =
                new SolidColorBrush((Color) System.Windows.Media.ColorConverter.ConvertFromString(
                    config.ReadConfig("ColorL2")));
            Application.Current.Resources["ColorL3"] =
                new SolidColorBrush((Color) System.Windows.Media.ColorConverter.ConvertFromString(
                    config.ReadConfig("ColorL3")));
            Application.Current.Resources["ColorL4"] =
                new SolidColorBrush((Color) System.Windows.Media.ColorConverter.ConvertFromString(
                    config.ReadConfig("ColorL4")));
        }

        public DBManager dbManager;
        /// <summary>
        /// Creation events trigger usbInsert and deletion events trigger usbRemove; any other event
        /// class is ignored.
        /// </summary>
        private void USBEventHandler(object sender, EventArrivedEventArgs e)
        {
            if (e.NewEvent.ClassPath.ClassName == "__InstanceCreationEvent")
            {
                usbInsert();
            }


            else if (e.NewEvent.ClassPath.ClassName == "__InstanceDeletionEvent")
            {
                usbRemove();
            }
        }

        /// <summary>
        /// Closes a serial port and its underlying stream while stopping the stream's event loop
        /// first. All close errors are swallowed.
        /// </summary>
        private static void SafeDisconnect(SerialPort port, Stream internalSerialStream)
        {
            // Suppressing finalization keeps the finalizers from trying to close these objects
            // again after this manual shutdown.
            GC.SuppressFinalize(port);
            GC.SuppressFinalize(internalSerialStream);

            // The event loop is ended before the stream is closed, so its wait is released before
            // the handle goes away.
            ShutdownEventLoopHandler(internalSerialStream);

            // Close the stream.
            try
            {
                internalSerialStream.Close();
            }
            catch (Exception)
            {
                /* don't access the disposed port */
            }

            // Close the port.
            try
            {
                port.Close();
            }
            catch (Exception)
            {
                /* Nobody cares */
            }
        }

        /// <summary>
        /// Reaches private fields of the stream's event runner by reflection, sets its end flag and
        /// pulses its wait handle until the loop reports it has ended. If any field is missing, the
        /// method returns without changing anything.
        /// </summary>
        private static void ShutdownEventLoopHandler(Stream internalSerialStream)
        {
            try
            {
                // This is how SerialPort get's the current Event loop.
                var eventLoop = internalSerialStream.GetType().GetField("eventRunner", BindingFlags.Instance | BindingFlags.NonPublic);
                if (eventLoop == null)
                {
                    return;
                }

                var eventLoopInstance = eventLoop.GetValue(internalSerialStream);
                var eventLoopType     = eventLoopInstance.GetType();

                var ending                 = eventLoopType.GetField("endEventLoop",         BindingFlags.Instance | BindingFlags.NonPublic);
                var eventLoopEndedSignal   = eventLoopType.GetField("eventLoopEndedSignal", BindingFlags.Instance | BindingFlags.NonPublic);
                var waitCommEventWaitHandle = eventLoopType.GetField("waitCommEventWaitHandle", BindingFlags.Instance | BindingFlags.NonPublic);

                if (ending == null || eventLoopEndedSignal == null || waitCommEventWaitHandle == null)
                {
                    return;
                }

                var signal = (WaitHandle)eventLoopEndedSignal.GetValue(eventLoopInstance);
                var setter = (ManualResetEvent)waitCommEventWaitHandle.GetValue(eventLoopInstance);

                // Setting the end flag alone does not wake the loop, so the wait handle is set
                // below to let it see the flag.
                ending.SetValue(eventLoopInstance, true);

                // Each pass sets the handle and then waits up to 2000 ms for the ended signal; the
                // loop repeats until that signal is seen.
                do
                {
                    setter.Set();
                }
                while (!signal.WaitOne(2000));
            }
            catch (Exception)
            {
                /* Don't care. */
            }
        }


        /// <summary>
        /// Storage windows opened from btnOpenDB_Click. The skin handlers walk this list to restyle
        /// them, and WinStorage_Closed removes each one when it closes.
        /// </summary>
        List<WinStorage> ListWinStorage = new List<WinStorage>();

        /// <summary>
        /// usb插入处理
        /// </summary>
        private void usbInsert()
        {
            // Dispatcher.Invoke runs the refresh on the UI thread because USB events arrive on
            // another thread; the caller waits until the combo box is rebuilt.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (cboCom.SelectedIndex != -1)
                {
                    string selectCom = cboCom.SelectedItem.ToString();
                    cboCom.Items.Clear();

                    string[] sPortNameArray = SerialPort.GetPortNames();
                    // The previous selection is restored only if its port still exists. Otherwise
                    // the list is left with no selection, and nothing is auto-selected.
                    bool flag = sPortNameArray.Contains(selectCom);
                    foreach (string target in sPortNameArray)
                    {
                        cboCom.Items.Add(target);
                    }

                    if (flag)
                    {
                        cboCom.SelectedItem = selectCom;
                    }
                }
                else
                {
                    cboCom.Items.Clear();
                    string[] sPortNameArray = SerialPort.GetPortNames();
                    foreach (string target in sPortNameArray)
                    {
                        cboCom.Items.Add(target);
                    }
                }
            }));
        }

        /// <summary>
        /// usb拔出处理
        /// </summary>
        private void usbRemove()
        {
            // Same rebuild as usbInsert, on the UI thread, plus closing the connection when the
            // selected port has disappeared.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (cboCom.SelectedIndex != -1)
                {
                    string selectCom = cboCom.SelectedItem.ToString();
                    cboCom.Items.Clear();
                    string[] sPortNameArray = SerialPort.GetPortNames();
                    bool flag = sPortNameArray.Contains(selectCom);
                    foreach (string target in sPortNameArray)
                    {
                        cboCom.Items.Add(target);
                    }

                    if (flag)
                    {
                        cboCom.SelectedItem = selectCom;
                    }
                    else
                    {
                        // BtnConnect_Click is reused to close: the button reads "Close" while
                        // connected and the combo box was just cleared, so the close branch runs.
                        if (IsConnnected)
                        {
                            BtnConnect_Click(null, new RoutedEventArgs());
                        }
                    }
                }
                else
                {
                    cboCom.Items.Clear();
                    string[] sPortNameArray = SerialPort.GetPortNames();
                    foreach (string target in sPortNameArray)
                    {
                        cboCom.Items.Add(target);
                    }
                }
            }));
        }

        /// <summary>
        /// Opens a TCP connection to a server on the local machine and feeds what it sends into
        /// dataPrase, the same path the serial port uses.
        /// </summary>
        private void btnConnectNet_Click(object sender, RoutedEventArgs e)
        {
            //连接本机127.0.0.1的7777端口
            IPAddress ip = IPAddress.Parse("127.0.0.1");
            IPEndPoint point = new IPEndPoint(ip, 7777);
            //将需要连接的是服务器终端的ip和端口
            //创建客户端
            socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Connect blocks the UI thread until it succeeds or throws; a refused connection
            // throws SocketException from this handler.
            socketClient.Connect(point); //创建连接请求
            Console.WriteLine("连接服务端成功\r\n准备发送数据");
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    //接收服务端发过来的数据
                    byte[] buffer = new byte[8000];
                    // Receive blocks on a thread-pool thread. Only the r bytes read are copied
                    // out, because Enqueue takes the whole array. The loop ends when the server
                    // closes the connection; otherwise the process exit in Window_Closed ends it.
                    int r = socketClient.Receive(buffer);
                    if (r > 0)
                    {
                        byte[] buff = new byte[r];
                        Array.Copy(buffer, buff, r);
                        dataPrase.Enqueue(buff);
                    }
                    else
                    {
                        break;
                    }
                }
            });
        }

        private void btnClose_Click_1(object sender, RoutedEventArgs e)
        {
            // Set before Close so the flag is already true while the closing handlers run.
            IsWindowClosing = true;
            this.Close();
        }

        /// <summary>
        /// True while the window is at its saved normal size, false while it fills the work area.
        /// </summary>
        private bool flag = true;

        Rect rcnormal = new Rect();

        /// <summary>
        /// Toggles between the saved normal bounds and the full work area, and swaps the button
        /// style to match. rcnormal holds the bounds from the last time the window was expanded.
        /// </summary>
        private void btnMax_Click_1(object sender, RoutedEventArgs e)
        {
            if (flag)
            {
                rcnormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Top = 0;
                this.Left = 0;
                this.Width = System.Windows.SystemParameters.WorkArea.Width;
                this.Height = System.Windows.SystemParameters.WorkArea.Height;
                btnMax.SetResourceReference(FrameworkElement.StyleProperty, "maxButton");
                flag = false;
            }
            else
            {
                this.Left = rcnormal.Left;
                this.Top = rcnormal.Top;
                this.Width = rcnormal.Width;
                this.Height = rcnormal.Height;
                btnMax.SetResourceReference(FrameworkElement.StyleProperty, "normalButton");
                flag = true;
            }
        }

        private void btnMin_Click_1(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        private void btnBaseSet_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Its 1-second interval is set in the constructor. btnDownload_Click starts it when a pull
        /// begins, and the pull task stops it on the UI thread when the pull ends.
        /// </summary>
        public System.Windows.Threading.DispatcherTimer DownloadTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Shrinks each navigation button to 48 and the column holding them to 68, so only icons
        /// show.
        /// </summary>
        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            //隐藏左侧控制条
            btnScope.Width = 48;
            btnVolts.Width = 48;
            btnPower.Width = 48;
            btnHarmonics.Width = 48;
            btnUnbalance.Width = 48;
            btnInrush.Width = 48;
            btnFlicker.Width = 48;
            btnTransient.Width = 48;
            btnDips.Width = 48;
            btnRecord.Width = 48;
            btnSetting.Width = 48;
            btnSnapshot.Width = 48;
            // The column is 20 wider than the buttons in both states (68 against 48 here, 180
            // against 160 in btnHide_Unchecked).
            this.GridBtn.Width = 68;

            // Collapsed frees their width, so btnHide stays inside the narrow column.
            lblSkinMode.Visibility = Visibility.Collapsed;
            imgSkinMode.Visibility = Visibility.Collapsed;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            btnScope.Width = 160;
            btnVolts.Width = 160;
            btnPower.Width = 160;
            btnHarmonics.Width = 160;
            btnUnbalance.Width = 160;
            btnInrush.Width = 160;
            btnFlicker.Width = 160;
            btnTransient.Width = 160;
            btnDips.Width = 160;
            btnRecord.Width = 160;
            btnSetting.Width = 160;
            btnSnapshot.Width = 160;
            this.GridBtn.Width = 180;

            lblSkinMode.Visibility = Visibility.Visible;
            imgSkinMode.Visibility = Visibility.Visible;
        }

        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove needs the left button held down, which this MouseLeftButtonDown handler
            // ensures; it lets the title area move the borderless window.
            DragMove();
        }

    //切换主题色设定
    private void chkSkin_Checked(object sender, RoutedEventArgs e)
        {
            // Applies the dark skin, saves it, and refreshes the main page and each open storage
            // window's page, so everything shown switches at once.
            BasePage page = rootFrame.Content as BasePage;
            Common.IsDarkMode = true;
            App.UpdateSkin(true);
            // Saves the mode as "1"; Window_ContentRendered reads it back at the next start.
            config.WriteConfig("DarkMode", "1");
            if ((page != null))
            {
                page.UpdateUI();
            }

            // Storage windows have their own rootFrame, so App.UpdateSkin alone does not refresh
            // their pages.
            for (int i = 0; i < ListWinStorage.Count; i++)
            {
                BasePage pageStorage = ListWinStorage[i].rootFrame.Content as BasePage;
                if ((pageStorage != null))
                {
                    pageStorage.UpdateUI();
                }
            }
        }

        /// <summary>
        /// Mirror of chkSkin_Checked for the light skin; Window_ContentRendered also calls it
        /// directly when the saved mode is 0.
        /// </summary>
        private void chkSkin_Unchecked(object sender, RoutedEventArgs e)
        {
            BasePage page = rootFrame.Content as BasePage;
            Common.IsDarkMode = false;
            App.UpdateSkin(false);

            config.WriteConfig("DarkMode", "0");
            if ((page != null))
            {
                page.UpdateUI();
            }

            for (int i = 0; i < ListWinStorage.Count; i++)
            {
                BasePage pageStorage = ListWinStorage[i].rootFrame.Content as BasePage;
                if ((pageStorage != null))
                {
                    pageStorage.UpdateUI();
                }
            }
        }

        /// <summary>
        /// Opens a chosen .db file in a separate storage window. Only windows whose file passes
        /// WinStorage.IsDbFile are shown and tracked; other files produce a localized error
        /// message.
        /// </summary>
        private void btnOpenDB_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "*.db|*.db";
            if (dlg.ShowDialog() == true)
            {
                WinStorage win = new WinStorage(dlg.FileName);
                if (win.IsDbFile)
                {
                    win.Closed += WinStorage_Closed;
                    ListWinStorage.Add(win);
                    win.Show();
                }
                else
                {
                    string t = this.FindResource("msgFileTitle") as string;
                    string m = this.FindResource("msgFileText") as string;
                    MessageBox.Show(m, t, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Keeps ListWinStorage from holding closed windows, which the skin handlers would
        /// otherwise still try to refresh.
        /// </summary>
        private void WinStorage_Closed(object sender, EventArgs e)
        {
            ListWinStorage.Remove(sender as WinStorage);
        }

        /// <summary>
        /// Chooses the help PDF folder from the current language; languages other than en-US and
        /// zh-CN open nothing.
        /// </summary>
        private void btnOpenHelp_Click(object sender, RoutedEventArgs e)
        {
            string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            switch (Common.CurrentLanguage)
            {
                case "en-US":
                    System.Diagnostics.Process.Start(curPath + "/en-us/help.pdf");
                    break;
                case "zh-CN":
                    System.Diagnostics.Process.Start(curPath + "/zh-cn/help.pdf");
                    break;
            }
        }
        //导出按钮
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            // Clears the values from any earlier export, so a step that gets no adb output leaves
            // them empty and the checks below fail.
            packName = "";
            currentDevice = "";
            packSize = 0;
            // Each adb step here issues a command and then reads the fields that
            // AdbHelper_dataReceived fills, so a step only sees output parsed by the time
            // SendCommand returns.
            FindDevice();
            if (DevicesList.Count > 0)
            {
                FindPackage();
                if (!string.IsNullOrEmpty(packName) && !string.IsNullOrEmpty(currentDevice))
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    saveFileDialog.Filter = "*.db|*.db";
                    saveFileDialog.FileName =
                        string.Format("EmportDB{0}.db", DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss"));
                    if (saveFileDialog.ShowDialog() == true)
                    {
                        saveFilePath = saveFileDialog.FileName;
                        // Sets packSize through the ls -l reply; if no size line is parsed,
                        // packSize stays 0 and the result counts as a failure.
                        FindSize();
                        // The pull and copy run off the UI thread so the progress dialog below
                        // stays responsive.
                        Task.Factory.StartNew((() =>
                        {
                            string temppath = tempPath + "\\1234";

                            FindPull(temppath);
                            try
                            {
                                // File.Copy without overwrite fails when the target already
                                // exists; the error is swallowed and the size check below decides
                                // the message.
                                System.IO.File.Copy(temppath, saveFilePath);
                            }
                            catch
                            {
                            }

                            // This Invoke can only run when the UI thread pumps messages, which
                            // first happens inside progress.ShowDialog, so progress is assigned by
                            // the time it runs.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                progress.Close();
                                DownloadTimer.Stop();
                            }));
                        }));

                        // ShowDialog blocks here until the task closes the dialog, and then the
                        // result is checked.
                        progress = new ProgressWin();
                        progress.Owner = this;
                        progress.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        DownloadTimer.Start();

                        progress.ShowDialog();

                        // No file at the chosen path means the pull or the copy produced nothing,
                        // and the failure message is shown.
                        if (System.IO.File.Exists(saveFilePath))
                        {
                            System.IO.FileInfo fileinfo = new FileInfo(saveFilePath);
                            long length = fileinfo.Length;
                            // Completion is judged by size: the saved file must match the size
                            // reported by ls -l exactly. For example, 2048000 of 2048000 bytes
                            // gives 100 and the success message, while 1024000 gives 50 and the
                            // failure message. With packSize 0 the value is set to 0, which also
                            // shows failure.
                            progress.testPro.Value = packSize != 0 ? length * 100.0 / packSize : 0;

                            if (progress.testPro.Value == 100)
                            {
                                MsgOpenFile MsgW = new MsgOpenFile(this.FindResource("msgSaveFileOK") as string);
                                MsgW.Owner = this;
                                MsgW.ShowDialog();
                            }
                            else
                            {
                                MsgOpenFile MsgW = new MsgOpenFile(this.FindResource("MsgSaveFail") as string);
                                MsgW.img.Source =
                                    new System.Windows.Media.Imaging.BitmapImage(
                                        new Uri("pack://Application:,,,/Resource/error.png"));
                                MsgW.Owner = this;
                                MsgW.ShowDialog();
                            }
                        }
                        else
                        {
                            MsgOpenFile MsgW = new MsgOpenFile(this.FindResource("MsgSaveFail") as string);
                            MsgW.img.Source =
                                new System.Windows.Media.Imaging.BitmapImage(
                                    new Uri("pack://Application:,,,/Resource/error.png"));
                            MsgW.Owner = this;
                            MsgW.ShowDialog();
                        }
                    }
                }
                else
                {
                    MsgOpenFile MsgW = new MsgOpenFile(this.FindResource("MsgNotFound") as string);
                    MsgW.img.Source =
                        new System.Windows.Media.Imaging.BitmapImage(
                            new Uri("pack://Application:,,,/Resource/error.png"));
                    MsgW.Owner = this;
                    MsgW.ShowDialog();
                }
            }
            else
            {
                MsgOpenFile MsgW = new MsgOpenFile(this.FindResource("MsgNotFound") as string);
                MsgW.img.Source =
                    new System.Windows.Media.Imaging.BitmapImage(
                        new Uri("pack://Application:,,,/Resource/error.png"));
                MsgW.Owner = this;
                MsgW.ShowDialog();
            }
        }

        /// <summary>
        /// Each second, reports progress as the temp file's size against packSize; ticks do nothing
        /// while packSize is 0 or the file does not exist yet.
        /// </summary>
        private void DownloadTimer_Tick(object sender, EventArgs e)
        {
            if (packSize != 0)
            {
                string temppath = tempPath + "\\1234";
                if (System.IO.File.Exists(temppath))
                {
                    System.IO.FileInfo fileinfo = new FileInfo(temppath);
                    long length = fileinfo.Length;
                    // For example, 512000 bytes pulled of 2048000 gives 25.0.
                    progress.testPro.Value = length * 100.0 / packSize;

                    if (progress.testPro.Value == 100)
                    {
                    }

                    Console.WriteLine("文件大小为：" + length + "字节进度：" + progress.testPro.Value.ToString("F1"));
                }
                else
                {
                }
            }
        }

        /// <summary>
        /// Both are filled only by AdbHelper_dataReceived and reset at the start of each export.
        /// </summary>
        private string packName = "";
        private long packSize = 0;
        /// <summary>
        /// Parses three kinds of adb output: a package line sets packName, an ls -l line sets
        /// packSize, and a device list refills DevicesList. A single chunk can match more than one
        /// test.
        /// </summary>
        private void AdbHelper_dataReceived(string buff)
        {
            if (buff.Contains("package:"))
            {
                // Removes the prefix and CRLF, so "package:com.abc.xyz\r\n" gives "com.abc.xyz".
                packName = buff.Replace("package:", "").Replace("\r\n", "");
            }


            if (buff.Contains("-rw-rw---- 1"))
            {
                // Splits on single spaces and takes the fifth field as the size. "-rw-rw---- 1
                // owner group 2048000 ..." gives 2048000; extra spaces between columns shift the
                // fields, and a non-numeric field makes long.Parse throw.
                string[] dataValue = buff.Split(' ');
                packSize = long.Parse(dataValue[4]);
            }

            if (buff.Contains("List of devices attached"))
            {
                // Skips the header line and keeps the first tab-separated field of lines
                // containing "device". "ABC123\tdevice" adds ABC123, while a line such as
                // "ABC123\tunauthorized" is left out.
                string[] dataValue = buff.Split('\n');
                for (int i = 1; i < dataValue.Length; i++)
                {
                    if (dataValue[i].Contains("device"))
                    {
                        string device = dataValue[i].Split('\t')[0];
                        DevicesList.Add(device);
                    }
                }
            }
        }

        //检查拼接到命令中的值只含安全字符
        private static bool IsSafeArgument(string value)
        {
            // Accepts a value only if it is non-empty and, after trimming, each character is a
            // letter, a digit, or one of . _ - :. For example, "com.abc_1" passes, while "a b"
            // fails because of the inner space.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }

            // All on an empty sequence is true, so a value made only of whitespace passes once
            // trimmed.
            return value.Trim().All(c => char.IsLetterOrDigit(c) || c == '.' || c == '_' || c == '-' || c == ':');
        }

        //查询连接外设
        private void FindDevice()
        {
            // Clearing first means the following count check sees only devices from this adb run.
            DevicesList.Clear();
            adbHelper.SendCommand(string.Format("{0}adb devices", adbHelper.AdbPath));
        }

        //查询大小
        private void FindSize()
        {
            // Asks for the database file's listing on the chosen device; the size arrives through
            // AdbHelper_dataReceived.
            if (!string.IsNullOrEmpty(packName) && IsSafeArgument(packName) && IsSafeArgument(currentDevice))
            {
                adbHelper.SendCommand(string.Format("{0}adb -s {1} shell ls -l /data/data/{2}/databases/dt7760db.db",
                    adbHelper.AdbPath,
                    currentDevice, packName));
            }
        }

        //获取应用包名
        private void FindPackage()
        {
            // Tries the listed devices in order and stops at the first one whose package query
            // sets packName, recording it as currentDevice.
            packName = "";
            for (int i = 0; i < DevicesList.Count; i++)
            {
                if (!IsSafeArgument(DevicesList[i]))
                {
                    continue;
                }

                // findstr keeps only lines that begin with "package:com." and end with
                // "powerqualityanalyser".
                adbHelper.SendCommand(
                    string.Format("{0}adb -s {1} shell pm list packages | findstr /R \"^package:com\\..*powerqualityanalyser$" + "\"",
                        adbHelper.AdbPath,
                        DevicesList[i]));
                // packName is read right after the command, so only a reply parsed before
                // SendCommand returns selects this device.
                if (!string.IsNullOrEmpty(packName))
                {
                    currentDevice = DevicesList[i];
                    break;
                }
            }
        }

        //提取文件 
        private void FindPull(string path)
        {
            // Runs only when both the package and device values pass IsSafeArgument; otherwise
            // nothing is pulled and the later checks report failure.
            if (!string.IsNullOrEmpty(packName) && IsSafeArgument(packName) && IsSafeArgument(currentDevice))
            {
                // The target path is quoted because it may contain spaces; the device and package
                // values are inserted unquoted.
                string cmd = string.Format("{0}adb -s {1} pull /data/data/{2}/databases/dt7760db.db \"{3}\"", adbHelper.AdbPath,
                    currentDevice, packName, path);
                adbHelper.SendCommand(
                    cmd);
                Console.WriteLine(cmd);
            }
        }


        /// <summary>
        /// The device chosen by FindPackage; FindSize and FindPull both target it with adb -s.
        /// </summary>
        private string currentDevice = "";
        /// <summary>
        /// Device serials parsed from adb devices output, in the order adb listed them.
        /// </summary>
        List<string> DevicesList = new List<string>();
        private bool IsWindowClosing = false;

        string saveFilePath = "";

        #region 文件

        /// <summary>
        /// Set in the constructor to the LocalApplicationData temp folder, ending in a backslash.
        /// </summary>
        string tempPath = "";

        #endregion
    }
}
