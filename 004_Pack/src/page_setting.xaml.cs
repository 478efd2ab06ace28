/*
 * Drives a settings page: WinSetting_Loaded reads stored values from an xmlConfig store into radio
 * buttons and combo boxes, the user edits them, and Page_Unloaded writes them back. Picking a
 * wiring standard records it in CurrentStaandard and calls SetWiringUI. For a fixed standard,
 * SetWiringUI applies a fixed set of images, text colors and combo indexes and locks the four
 * color combos. For CUSTOM, it unlocks them and draws each combo's color through LoadImg.
 * TabControl_SelectionChanged repeats that call while TabConfig is selected. Language buttons
 * switch culture at once, and Page_Unloaded also copies colors, frequency, voltage and language
 * into App resources and Common.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Pack
{
    /// <summary>
    /// Page_Setting.xaml 的交互逻辑
    /// </summary>
    public partial class Page_Setting : Page
    {
        /// <summary>
        /// Config store shared by the load and unload handlers. WinSetting_Loaded replaces it with
        /// a fresh instance on every load. Page_Unloaded writes through whichever instance was
        /// assigned last, so one visit to the page reads and writes through the same object.
        /// </summary>
        xmlConfig config = new xmlConfig();

        /// <summary>
        /// Wiring standard last chosen through btnUS_Checked. It starts as CUSTOM, so if no
        /// standard button is ever checked, TabControl_SelectionChanged draws the custom colors and
        /// Page_Unloaded saves CUSTOM's numeric value as ColorType.
        /// </summary>
        WiringStandard CurrentStaandard = WiringStandard.CUSTOM;
        /// <summary>
        /// Sets up content that does not depend on stored settings; the combos must be filled here
        /// before WinSetting_Loaded tries to select stored values in them.
        /// </summary>
        public Page_Setting()
        {
            InitializeComponent();

            // Shows the application's product version, taken from the Windows Forms Application
            // class, after the prefix "V ".
            this.lblVer.Content = "V " + System.Windows.Forms.Application.ProductVersion;
            // Collapsing the four tab items to zero height hides their headers. Tabs are then
            // switched by setting TabControl1.SelectedIndex in the btnConfig, btnColor,
            // btnLanguage and btnAbout handlers below.
            this.TabAbout.Height = 0;
            this.TabColor.Height = 0;
            this.TabLanguage.Height = 0;
            this.TabConfig.Height = 0;
            // Initial wiring diagram, loaded from a relative pack path; once a wiring-type button
            // is checked, btn3WYE3V_Checked replaces it with a dynamic resource reference.
            this.imgBack.Source = new BitmapImage(new Uri("/resource/3WYEV1V2.png", UriKind.Relative));
            // Frequency items are plain strings. WinSetting_Loaded selects one by assigning the
            // stored string, and Page_Unloaded saves SelectedItem.ToString(), which gives back the
            // same text; a stored "60Hz" selects the second item.
            this.cboFreq.Items.Add("50Hz");
            this.cboFreq.Items.Add("60Hz");

            // Nominal voltages, also plain strings ending in "V". A stored value must equal one of
            // these texts exactly: "230V" selects an item, while "230" or "230 V" leaves no
            // selection.
            this.cboVnom.Items.Add("58V");
            this.cboVnom.Items.Add("100V");
            this.cboVnom.Items.Add("115V");
            this.cboVnom.Items.Add("120V");
            this.cboVnom.Items.Add("133V");
            this.cboVnom.Items.Add("139V");
            this.cboVnom.Items.Add("179V");
            this.cboVnom.Items.Add("199V");
            this.cboVnom.Items.Add("200V");
            this.cboVnom.Items.Add("230V");
            this.cboVnom.Items.Add("240V");
            this.cboVnom.Items.Add("277V");
            this.cboVnom.Items.Add("340V");
            this.cboVnom.Items.Add("347V");
            this.cboVnom.Items.Add("390V");
            this.cboVnom.Items.Add("400V");
            this.cboVnom.Items.Add("440V");
            this.cboVnom.Items.Add("600V");
            this.cboVnom.Items.Add("690V");
            this.cboVnom.Items.Add("900V");
        }
        #region 参数设置
        /// <summary>
        /// Copies every stored setting into the controls when the page loads: four colors, wiring
        /// standard, wiring type, frequency, voltage and language. Setting IsChecked to true can
        /// raise a button's Checked event, so the standard and language handlers may also run
        /// during loading.
        /// </summary>
        private void WinSetting_Loaded(object sender, RoutedEventArgs e)
        {
            // A new store each time the page loads, replacing the one from the field initializer
            // or from a previous visit.
            config = new xmlConfig();
            // Each stored color string goes to its combo through SetSelectColor; Page_Unloaded
            // reads it back with GetSelectColor and saves it under the same key, ColorL1 to
            // ColorL4.
            this.cboL1.SetSelectColor(config.ReadConfig("ColorL1"));
            this.cboL2.SetSelectColor(config.ReadConfig("ColorL2"));
            this.cboL3.SetSelectColor(config.ReadConfig("ColorL3"));
            this.cboL4.SetSelectColor(config.ReadConfig("ColorL4"));
            int index = 0;
            // TryParse leaves index at 0 when the stored text does not parse as an integer, so an
            // unreadable ColorType checks btnUS.
            int.TryParse(config.ReadConfig("ColorType"), out index);
            // The numbers here run US, UK, CANADA, EU, CHINA, HD388S2, CUSTOM for 0 to 6.
            // Page_Unloaded saves ColorType as the integer value of CurrentStaandard. A saved
            // standard comes back to the same button only when the enum's values follow this same
            // order.
            switch (index)
            {
                case 0:
                    this.btnUS.IsChecked = true; break;
                case 1:
                    this.btnUK.IsChecked = true; break;
                case 2:
                    this.btnCANADA.IsChecked = true; break;
                case 3:
                    this.btnEU.IsChecked = true; break;
                case 4:
                    this.btnCHINA.IsChecked = true; break;
                case 5:
                    this.btnHD388S2.IsChecked = true; break;
                case 6:
                    this.btnCUSTOM.IsChecked = true; break;
                // Any other number checks no standard button, so CurrentStaandard keeps its CUSTOM
                // starting value unless a button is checked later.
                default:
                    break;
            }
            // 0, 1 and 2 map to the three wiring buttons, and any other number leaves all of them
            // unchecked. If the text is not an integer, TryParse leaves 0.
            int idx = 0;
            int.TryParse(config.ReadConfig("WiringType"), out idx);
            switch (idx)
            {
                case 0:
                    this.btn3WYE3V.IsChecked = true;
                    break;
                case 1:
                    this.btn3WYEV1V2.IsChecked = true;
                    break;
                case 2:
                    this.btn3WYEV3V1.IsChecked = true;
                    break;
                default:
                    break;
            }
            // Setting SelectedItem to text that is not in the list leaves the combo with no
            // selection, and Page_Unloaded then skips saving that value.
            this.cboFreq.SelectedItem = config.ReadConfig("Freq");
            this.cboVnom.SelectedItem = config.ReadConfig("Vnom");
            // Checking btnConfig makes the page open on the first tab, through btnConfig_Checked
            // setting SelectedIndex to 0.
            this.btnConfig.IsChecked = true;
            // The match is exact and case-sensitive. Only these four culture names check a button;
            // any other text, such as "en-us", leaves all language buttons unchecked.
            string la = config.ReadConfig("Language");
            switch (la)
            {
                case "en-US":
                    this.btnENUS.IsChecked = true; break;
                case "zh-CN":
                    this.btnZHCN.IsChecked = true; break;
                case "fr-FR":
                    this.btnFRFR.IsChecked = true; break;
                case "nl-NL":
                    this.btnNLNL.IsChecked = true; break;
                default:
                    break;
            }
        }
        #endregion

        #region 相色配置
        /// <summary>
        /// Draws one slot of the custom color scheme. color picks the image pair and text color,
        /// and index picks the slot: 0 to 3 for the V1/I1, V2/I2, V3/I3 and VN/IN controls. Each
        /// color maps to a voltage image n.png and a current image 0n.png with the same n.
        /// SetWiringUI calls it once per combo in its CUSTOM branch.
        /// </summary>
        private void LoadImg(string color, int index)
        {
            // Matching is exact and case-sensitive, and every case is lower-case hex, so callers
            // must pass lower-case text.
            switch (color)
            {
                // Each color case below repeats the same four-way switch on index, changing only
                // the image number and the text color. A new color needs its own case with its own
                // n.png and 0n.png pair.
                case "#bd9a7a":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        // An index outside 0 to 3 changes nothing.
                        default:
                            break;
                    }
                    break;
                case "#3e87cb":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        default:
                            break;
                    }
                    break;
                // Example: cboL3 returns "#DA291C", and SetWiringUI lowers it to "#da291c" and
                // calls with index 2. This case then sets imgV3 to 3.png, imgI3 to 03.png, and the
                // V3 and I3 texts to white.
                case "#da291c":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);

                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);

                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);

                            break;
                        default:
                            break;
                    }
                    break;
                case "#008755":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        default:
                            break;
                    }
                    break;
                case "#c7c9c7":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        default:
                            break;
                    }
                    break;
                // This is the only color that sets black text; all the others use white.
                // SetWiringUI follows the same rule, using black only for texts whose image is
                // 6.png.
                case "#f9f9f9":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.Black);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.Black);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.Black);

                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.Black);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.Black);

                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.Black);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.Black);

                            break;
                        default:
                            break;
                    }
                    break;
                case "#ff9e1b":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        default:
                            break;
                    }
                    break;
                case "#000000":
                    switch (index)
                    {
                        case 0:
                            this.imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            this.imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            this.imgV2.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            this.imgI2.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            this.imgV3.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            this.imgI3.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                            this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            this.imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            this.imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                            this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        default:
                            break;
                    }
                    break;
                // An unlisted color changes nothing, so that slot keeps whatever images and text
                // color it showed before.
                default:
                    break;
            }
        }
        #endregion

        #region 接线类型
        /// <summary>
        /// Applies a wiring standard to the color preview and the four color combos. For a fixed
        /// standard it sets all eight images and texts directly, selects a fixed index in each
        /// combo and turns color editing off. For CUSTOM it reads the combos' current colors, draws
        /// them through LoadImg and turns editing back on.
        /// </summary>
        private void SetWiringUI(WiringStandard standard)
        {
            switch (standard)
            {
                // In every fixed standard the image number equals the combo's SelectedIndex plus
                // one. Here L1 shows 8.png and selects index 7, L2 3.png and 2, L3 2.png and 1,
                // and N 6.png and 5. Changing one side of a pair without the other breaks that
                // pattern.
                case WiringStandard.US:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                        // Only the VN and IN texts are black because that slot uses 6.png, the one
                        // image LoadImg also pairs with black text.
                        this.txtVN.Foreground = new SolidColorBrush(Colors.Black);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.Black);

                        // Each fixed standard ends by setting the four combo indexes and then
                        // clearing IsEditColor on all four controls; only the CUSTOM branch sets
                        // it back to true.
                        this.cboL1.PART_ComBox.SelectedIndex = 7;
                        this.cboL2.PART_ComBox.SelectedIndex = 2;
                        this.cboL3.PART_ComBox.SelectedIndex = 1;
                        this.cboL4.PART_ComBox.SelectedIndex = 5;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;
                    }
                    break;
                // EU keeps the first two slots as in US but swaps the third and the last. V3/I3
                // show 6.png with black text and index 5, while VN/IN show 2.png with white text
                // and index 1.
                case WiringStandard.EU:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.Black);
                        this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.Black);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                        this.cboL1.PART_ComBox.SelectedIndex = 7;
                        this.cboL2.PART_ComBox.SelectedIndex = 2;
                        this.cboL3.PART_ComBox.SelectedIndex = 5;
                        this.cboL4.PART_ComBox.SelectedIndex = 1;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;
                    }

                    break;
                // UK uses images 3, 7, 2 and 8 with indexes 2, 6, 1 and 7. None of them is 6.png,
                // so all eight texts are white.
                case WiringStandard.UK:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                        this.cboL1.PART_ComBox.SelectedIndex = 2;
                        this.cboL2.PART_ComBox.SelectedIndex = 6;
                        this.cboL3.PART_ComBox.SelectedIndex = 1;
                        this.cboL4.PART_ComBox.SelectedIndex = 7;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;
                    }
                    break;
                // CHINA uses images 7, 4, 3 and 8 with indexes 6, 3, 2 and 7, and white text
                // throughout.
                case WiringStandard.CHINA:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtVN.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.White);
                        this.cboL1.PART_ComBox.SelectedIndex = 6;
                        this.cboL2.PART_ComBox.SelectedIndex = 3;
                        this.cboL3.PART_ComBox.SelectedIndex = 2;
                        this.cboL4.PART_ComBox.SelectedIndex = 7;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;
                    }
                    break;
                // CANADA is US with the first two slots exchanged: V1/I1 show 3.png with index 2
                // and V2/I2 show 8.png with index 7. The other two stay the same, and VN/IN keep
                // black text on 6.png.
                case WiringStandard.CANADA:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtVN.Foreground = new SolidColorBrush(Colors.Black);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.Black);
                        this.cboL1.PART_ComBox.SelectedIndex = 2;
                        this.cboL2.PART_ComBox.SelectedIndex = 7;
                        this.cboL3.PART_ComBox.SelectedIndex = 1;
                        this.cboL4.PART_ComBox.SelectedIndex = 5;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;
                    }
                    break;
                // HD388S2 sets exactly the same images, text colors and indexes as US; only the
                // value in CurrentStaandard, and so the saved ColorType, differs.
                case WiringStandard.HD388S2:
                    {
                        this.imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                        this.imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                        this.imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                        this.imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                        this.imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                        this.imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                        this.imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                        this.imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                        this.txtV1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtV3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtVN.Foreground = new SolidColorBrush(Colors.Black);
                        this.txtI1.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI2.Foreground = new SolidColorBrush(Colors.White);
                        this.txtI3.Foreground = new SolidColorBrush(Colors.White);
                        this.txtIN.Foreground = new SolidColorBrush(Colors.Black);
                        this.cboL1.PART_ComBox.SelectedIndex = 7;
                        this.cboL2.PART_ComBox.SelectedIndex = 2;
                        this.cboL3.PART_ComBox.SelectedIndex = 1;
                        this.cboL4.PART_ComBox.SelectedIndex = 5;

                        this.cboL1.IsEditColor = false;
                        this.cboL2.IsEditColor = false;
                        this.cboL3.IsEditColor = false;
                        this.cboL4.IsEditColor = false;

                    }
                    break;
                // CUSTOM draws the preview from whatever colors the combos hold now, which may be
                // the indexes a fixed standard selected just before, and unlocks the combos for
                // editing.
                case WiringStandard.CUSTOM:
                    // GetSelectColor must return a string here, as ToLower is called on it
                    // directly; the lowered text is what LoadImg's exact cases are matched
                    // against.
                    string cl1 = this.cboL1.GetSelectColor().ToLower();
                    string cl2 = this.cboL2.GetSelectColor().ToLower();
                    string cl3 = this.cboL3.GetSelectColor().ToLower();
                    string cl4 = this.cboL4.GetSelectColor().ToLower();
                    LoadImg(cl1, 0);
                    LoadImg(cl2, 1);
                    LoadImg(cl3, 2);
                    LoadImg(cl4, 3);

                    this.cboL1.IsEditColor = true;
                    this.cboL2.IsEditColor = true;
                    this.cboL3.IsEditColor = true;
                    this.cboL4.IsEditColor = true;
                    break;
                // Any other value leaves the preview and the combos untouched.
                default:
                    break;
            }
        }
        #endregion

        #region 事件处理函数
        /// <summary>
        /// Checked handler for the wiring-standard buttons. It tells them apart by the sender's
        /// Name, records the standard in CurrentStaandard and redraws through SetWiringUI. The
        /// field is set first so a later TabControl_SelectionChanged redraws the same standard.
        /// </summary>
        private void btnUS_Checked(object sender, RoutedEventArgs e)
        {
            // The sender must be a FrameworkElement; a Name that matches no case does nothing.
            FrameworkElement fem = sender as FrameworkElement;
            switch (fem.Name)
            {
                case "btnUS":
                    this.CurrentStaandard = WiringStandard.US;
                    SetWiringUI(WiringStandard.US);
                    break;
                case "btnEU":
                    this.CurrentStaandard = WiringStandard.EU;
                    SetWiringUI(WiringStandard.EU);
                    break;
                case "btnUK":
                    this.CurrentStaandard = WiringStandard.UK;
                    SetWiringUI(WiringStandard.UK);
                    break;
                case "btnCHINA":
                    this.CurrentStaandard = WiringStandard.CHINA;
                    SetWiringUI(WiringStandard.CHINA);
                    break;
                case "btnCANADA":
                    this.CurrentStaandard = WiringStandard.CANADA;
                    SetWiringUI(WiringStandard.CANADA);
                    break;
                case "btnHD388S2":
                    this.CurrentStaandard = WiringStandard.HD388S2;
                    SetWiringUI(WiringStandard.HD388S2);
                    break;
                case "btnCUSTOM":
                    this.CurrentStaandard = WiringStandard.CUSTOM;
                    SetWiringUI(WiringStandard.CUSTOM);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Swaps the wiring diagram for the checked wiring-type button, again choosing by the
        /// sender's Name. The three names line up with WiringType values 0, 1 and 2 in
        /// WinSetting_Loaded and Page_Unloaded.
        /// </summary>
        private void btn3WYE3V_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fem = sender as FrameworkElement;
            switch (fem.Name)
            {
                case "btn3WYE3V":
                    // ProvideValue with no service provider returns a resource reference rather
                    // than the image itself. SetValue therefore links imgBack.Source to the
                    // "Image_3WYE3V" key dynamically, as SetResourceReference would, and the
                    // diagram follows any later replacement of that resource.
                    var s1 = new System.Windows.DynamicResourceExtension("Image_3WYE3V").ProvideValue(null);
                    this.imgBack.SetValue(Image.SourceProperty, s1);
                    break;
                case "btn3WYEV1V2":
                    var s2 = new System.Windows.DynamicResourceExtension("Image_3WYEV1V2").ProvideValue(null);
                    this.imgBack.SetValue(Image.SourceProperty, s2);
                    break;
                case "btn3WYEV3V1":
                    var s3 = new System.Windows.DynamicResourceExtension("Image_3WYEV3V1").ProvideValue(null);
                    this.imgBack.SetValue(Image.SourceProperty, s3);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Redraws CurrentStaandard whenever this runs while TabConfig is the selected tab, so the
        /// preview and the combos' edit state match the chosen standard. It does not check
        /// e.OriginalSource, so a SelectionChanged routed up from a selector inside the tab control
        /// also triggers a redraw while TabConfig is selected.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TabConfig.IsSelected)
            {
                SetWiringUI(this.CurrentStaandard);
            }
        }

        /// <summary>
        /// Saves the page's state when it unloads and pushes it into the running application,
        /// writing each setting to the store before its live copy in App resources or Common. A
        /// setting whose control has no selection keeps its old stored value. That happens with an
        /// empty frequency combo or with no checked wiring-type or language button.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Colors are read once and reused for both the store and the brushes, so both always
            // get the same text.
            string CL1 = this.cboL1.GetSelectColor();
            string CL2 = this.cboL2.GetSelectColor();
            string CL3 = this.cboL3.GetSelectColor();
            string CL4 = this.cboL4.GetSelectColor();
            this.config.WriteConfig("ColorL1", CL1);
            this.config.WriteConfig("ColorL2", CL2);
            this.config.WriteConfig("ColorL3", CL3);
            this.config.WriteConfig("ColorL4", CL4);
            // Replacing the ColorL1 to ColorL4 brushes in the application resources updates
            // anything that uses them as dynamic resources. ColorConverter.ConvertFromString
            // throws for text that is not a color, so each value must be a color string such as
            // "#da291c".
            App.Current.Resources["ColorL1"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CL1));
            App.Current.Resources["ColorL2"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CL2));
            App.Current.Resources["ColorL3"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CL3));
            App.Current.Resources["ColorL4"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(CL4));
            // The standard is stored as the enum's integer value, which WinSetting_Loaded turns
            // back into a button with its 0 to 6 switch.
            config.WriteConfig("ColorType",((int)this.CurrentStaandard).ToString());
            // The null checks skip saving when no item is selected, which is the case when the
            // stored text matched no list entry at load.
            if (this.cboFreq.SelectedItem != null)
                this.config.WriteConfig("Freq", this.cboFreq.SelectedItem.ToString());
            if (this.cboVnom.SelectedItem != null)
                this.config.WriteConfig("Vnom", this.cboVnom.SelectedItem.ToString());
            // Common.configFreq and Common.configVnom receive the same strings as the store,
            // keeping them in memory for other code to read.
            if (this.cboFreq.SelectedItem != null)
                Common.configFreq = this.cboFreq.SelectedItem.ToString();
            if (this.cboVnom.SelectedItem != null)
                Common.configVnom = this.cboVnom.SelectedItem.ToString();
            // The three wiring-type checks are separate ifs. If none is checked, WiringType is not
            // written and keeps its stored value; if more than one were checked, the last write
            // would win.
            if (this.btn3WYE3V.IsChecked == true)
            {
                this.config.WriteConfig("WiringType", "0");

            }
            if (this.btn3WYEV1V2.IsChecked == true)
            {
                this.config.WriteConfig("WiringType", "1");

            }
            if (this.btn3WYEV3V1.IsChecked == true)
            {
                this.config.WriteConfig("WiringType", "2");

            }
            if (this.cboVnom.SelectedItem != null)
                Common.configVnom = this.cboVnom.SelectedItem.ToString();
            if (this.cboFreq.SelectedItem != null)
                Common.configFreq = this.cboFreq.SelectedItem.ToString();
            // Language is written to the store from the buttons' state; Common.CurrentLanguage was
            // already set by btnENUS_Checked when the button was checked, and is set again here to
            // the same value.
            if (this.btnENUS.IsChecked == true)
            {
                Common.CurrentLanguage = "en-US";
                config.WriteConfig("Language", "en-US");

            }
            if (this.btnZHCN.IsChecked == true)
            {
                Common.CurrentLanguage = "zh-CN";
                config.WriteConfig("Language", "zh-CN");
            }
            if (this.btnFRFR.IsChecked == true)
            {
                Common.CurrentLanguage = "fr-FR"; 
                config.WriteConfig("Language", "fr-FR");

            }
            if (this.btnNLNL.IsChecked == true)
            {
                Common.CurrentLanguage = "nl-NL";
                config.WriteConfig("Language", "nl-NL");

            }
        }
        /// <summary>
        /// Each navigation handler picks a tab by position: 0 here, then 1, 2 and 3 for btnColor,
        /// btnLanguage and btnAbout. These indexes depend on the tab order declared for
        /// TabControl1.
        /// </summary>
        private void btnConfig_Checked(object sender, RoutedEventArgs e)
        {
            TabControl1.SelectedIndex = 0;
        }

        private void btnColor_Checked(object sender, RoutedEventArgs e)
        {
            TabControl1.SelectedIndex = 1;
        }

        private void btnLanguage_Checked(object sender, RoutedEventArgs e)
        {
            TabControl1.SelectedIndex = 2;
        }

        private void btnAbout_Checked(object sender, RoutedEventArgs e)
        {
            TabControl1.SelectedIndex = 3;
        }
        /// <summary>
        /// Applies a language at once: records it in Common.CurrentLanguage and calls
        /// App.UpdateCulture with the same culture name. Saving it to the store waits for
        /// Page_Unloaded.
        /// </summary>
        private void btnENUS_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement fem = sender as FrameworkElement;
            // The names must match the language buttons exactly; the four culture names are the
            // same ones WinSetting_Loaded and Page_Unloaded use.
            switch (fem.Name)
            {
                case "btnENUS":
                    Common.CurrentLanguage = "en-US";
                    App.UpdateCulture("en-US");
                    break;
                case "btnZHCN":
                    Common.CurrentLanguage = "zh-CN";
                    App.UpdateCulture("zh-CN");
                    break;
                case "btnFRFR":
                    Common.CurrentLanguage = "fr-FR";
                    App.UpdateCulture("fr-FR");
                    break;
                case "btnNLNL":
                    Common.CurrentLanguage = "nl-NL";
                    App.UpdateCulture("nl-NL");
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
