/*
 * Backs a WPF settings window that restores and saves four line colors, a color standard, a wiring
 * diagram, a nominal frequency and a nominal voltage through an xmlConfig instance. Loaded reads
 * the stored values and checks the matching buttons. The Checked handlers then redraw the tiles,
 * either from fixed per-standard tables in SetWiringUI or, for CUSTOM, from the colors held by the
 * four line combos via LoadImg. CurrentStaandard carries the chosen standard between those
 * handlers, the tab-change refresh and Window_Closing. Closing writes everything back, and also
 * pushes the colors into application resources and the nominal values into Common.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Pack
{
    /// <summary>
    /// WinSetting.xaml 的交互逻辑
    /// </summary>
    public partial class WinSetting : Window
    {
        /// <summary>
        /// Config store for all reads and writes of settings. Loaded replaces it with a fresh
        /// xmlConfig before reading, and Window_Closing writes through whatever instance the field
        /// holds at that point.
        /// </summary>
        private xmlConfig config = new xmlConfig();
        /// <summary>
        /// Fills only the fixed lists. Stored selections are applied later in WinSetting_Loaded,
        /// after these items exist, so assigning SelectedItem there can match an entry.
        /// </summary>
        public WinSetting()
        {
            InitializeComponent();

            // Same picture that btn3WYE3V_Checked assigns for btn3WYEV1V2.
            imgBack.Source = new BitmapImage(new Uri("/resource/3WYEV1V2.png", UriKind.Relative));

            // Items are plain strings with their unit, and the same strings are written to and
            // read from the config as "Freq". A stored value must match one exactly to be selected
            // again: "60Hz" works, "60" does not.
            cboFreq.Items.Add("50Hz");
            cboFreq.Items.Add("60Hz");

            // Twenty fixed voltage strings. As with the frequency list, the stored "Vnom" is
            // matched against these by string equality, so "230V" is reselected while "230" leaves
            // no selection.
            cboVnom.Items.Add("58V");
            cboVnom.Items.Add("100V");
            cboVnom.Items.Add("115V");
            cboVnom.Items.Add("120V");
            cboVnom.Items.Add("133V");
            cboVnom.Items.Add("139V");
            cboVnom.Items.Add("179V");
            cboVnom.Items.Add("199V");
            cboVnom.Items.Add("200V");
            cboVnom.Items.Add("230V");
            cboVnom.Items.Add("240V");
            cboVnom.Items.Add("277V");
            cboVnom.Items.Add("340V");
            cboVnom.Items.Add("347V");
            cboVnom.Items.Add("390V");
            cboVnom.Items.Add("400V");
            cboVnom.Items.Add("440V");
            cboVnom.Items.Add("600V");
            cboVnom.Items.Add("690V");
            cboVnom.Items.Add("900V");
        }

        /// <summary>
        /// Restores saved settings into the controls in this order: line colors into the four color
        /// combos, then the standard button, then the wiring button, then frequency and voltage.
        /// The colors go first because checking a standard button can run btnUS_Checked. For
        /// CUSTOM, SetWiringUI reads these combo colors to draw the tiles, while a preset
        /// overwrites them with its fixed indices.
        /// </summary>
        private void WinSetting_Loaded(object sender, RoutedEventArgs e)
        {
            config = new xmlConfig();
            //L1
            cboL1.SetSelectColor(config.ReadConfig("ColorL1"));
            cboL2.SetSelectColor(config.ReadConfig("ColorL2"));
            cboL3.SetSelectColor(config.ReadConfig("ColorL3"));
            cboL4.SetSelectColor(config.ReadConfig("ColorL4"));
            
            int index = 0;
            // int.TryParse sets index to 0 when the stored text is missing or not a number, so an
            // unreadable ColorType falls back to btnUS instead of failing.
            int.TryParse(config.ReadConfig("ColorType"), out index);

            // This numbering is the counterpart of Window_Closing, which stores
            // (int)CurrentStaandard. A standard survives a save and reload only if
            // WiringStandard's integer values follow this same order: US 0, UK 1, CANADA 2, EU 3,
            // CHINA 4, HD388S2 5, CUSTOM 6. A number outside 0 to 6 checks no button and leaves
            // CurrentStaandard at its CUSTOM default.
            switch (index)
            {
                case 0:
                    btnUS.IsChecked = true;
                    break;
                case 1:
                    btnUK.IsChecked = true;
                    break;
                case 2:
                    btnCANADA.IsChecked = true;
                    break;
                case 3:
                    btnEU.IsChecked = true;
                    break;
                case 4:
                    btnCHINA.IsChecked = true;
                    break;
                case 5:
                    btnHD388S2.IsChecked = true;
                    break;
                case 6:
                    btnCUSTOM.IsChecked = true;
                    break;
            }

            // Like ColorType, a value that is not an integer leaves lastType at 0. A value outside
            // 0 to 2 checks no wiring button and keeps the constructor's default diagram.
            int lastType = 0;
            int.TryParse(config.ReadConfig("WiringType"), out lastType);

            switch (lastType)
            {
                case 0:
                    btn3WYE3V.IsChecked = true;
                    break;
                case 1:
                    btn3WYEV1V2.IsChecked = true;
                    break;
                case 2:
                    btn3WYEV3V1.IsChecked = true;
                    break;
            }

            // With items "50Hz" and "60Hz", a stored "60Hz" selects the second entry; the match is
            // by the string's value, not by position.
            cboFreq.SelectedItem = config.ReadConfig("Freq");
            cboVnom.SelectedItem = config.ReadConfig("Vnom");
        }

        /// <summary>
        /// Standard last chosen through the standard buttons. It starts as CUSTOM, so if Loaded
        /// checks no standard button, CUSTOM is what SetWiringUI redraws on the tab change and what
        /// Window_Closing stores as ColorType.
        /// </summary>
        private WiringStandard CurrentStaandard = WiringStandard.CUSTOM;

        /// <summary>
        /// Shared Checked handler for the seven standard buttons: it takes the standard from the
        /// sender's Name, records it in CurrentStaandard and redraws the tiles. Because dispatch is
        /// by Name, a button whose Name is not listed falls through the switch and changes nothing.
        /// It reacts to Checked only, so unchecking a button does nothing here; the newly checked
        /// button sets the new standard.
        /// </summary>
        private void btnUS_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement btn = sender as FrameworkElement;

            switch (btn.Name)
            {
                case "btnUS":
                    CurrentStaandard = WiringStandard.US;
                    SetWiringUI(WiringStandard.US);
                    break;
                case "btnEU":
                    CurrentStaandard = WiringStandard.EU;
                    SetWiringUI(WiringStandard.EU);
                    break;
                case "btnUK":
                    CurrentStaandard = WiringStandard.UK;
                    SetWiringUI(WiringStandard.UK);
                    break;
                case "btnCHINA":
                    CurrentStaandard = WiringStandard.CHINA;
                    SetWiringUI(WiringStandard.CHINA);
                    break;
                case "btnCANADA":
                    CurrentStaandard = WiringStandard.CANADA;
                    SetWiringUI(WiringStandard.CANADA);
                    break;
                case "btnHD388S2":
                    CurrentStaandard = WiringStandard.HD388S2;
                    SetWiringUI(WiringStandard.HD388S2);
                    break;
                case "btnCUSTOM":
                    CurrentStaandard = WiringStandard.CUSTOM;
                    SetWiringUI(WiringStandard.CUSTOM);
                    break;
            }
        }

        /// <summary>
        /// Shared Checked handler for the three wiring buttons, which only swaps the background
        /// diagram by the sender's Name. The choice is not kept in a field; Window_Closing reads it
        /// back from the buttons' IsChecked state.
        /// </summary>
        private void btn3WYE3V_Checked(object sender, RoutedEventArgs e)
        {
            FrameworkElement btn = sender as FrameworkElement;

            switch (btn.Name)
            {
                case "btn3WYE3V":
                    imgBack.Source = new BitmapImage(new Uri("/resource/3WYE3V.png", UriKind.Relative));
                    break;
                case "btn3WYEV1V2":
                    imgBack.Source = new BitmapImage(new Uri("/resource/3WYEV1V2.png", UriKind.Relative));
                    break;
                case "btn3WYEV3V1":
                    imgBack.Source = new BitmapImage(new Uri("/resource/3WYEV3V1.png", UriKind.Relative));
                    break;
            }
        }

        /// <summary>
        /// 根据指定接线方式设置接线UI
        /// </summary>
        /// <param name="standard"></param>
        private void SetWiringUI(WiringStandard standard)
        {
            // Each preset standard sets three things for the four lines (L1, L2, L3, N): the
            // voltage and current tile images, the label color over them, and a fixed color index
            // in each line combo. It then locks the combos. CUSTOM instead derives the tiles from
            // the combos' current colors and unlocks them. Tile images come in pairs, n.png for
            // voltage and 0n.png for current, using the same color numbering as LoadImg, for
            // example 6 for "#f9f9f9" and 8 for "#000000".
            switch (standard)
            {
                // US, by LoadImg's color-to-image table: L1 black (8), L2 red (3), L3 blue (2), N
                // white (6).
                case WiringStandard.US:
                    imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));

                    // Labels are black only over the white tiles (6.png, 06.png) and white
                    // elsewhere, the same rule LoadImg applies. Here only N is white, so only
                    // txtVN and txtIN turn black.
                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.White);
                    txtVN.Foreground = new SolidColorBrush(Colors.Black);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.White);
                    txtIN.Foreground = new SolidColorBrush(Colors.Black);

                    // In every preset the combo index is one less than the image number used for
                    // that line. US gives L1 index 7 with 8.png, L2 index 2 with 3.png, L3 index 1
                    // with 2.png and N index 5 with 6.png. These indices replace any custom colors
                    // in the combos, and Window_Closing saves whatever the combos hold, so
                    // choosing a preset also overwrites the stored ColorL1 to ColorL4.
                    cboL1.PART_ComBox.SelectedIndex = 7;
                    cboL2.PART_ComBox.SelectedIndex = 2;
                    cboL3.PART_ComBox.SelectedIndex = 1;
                    cboL4.PART_ComBox.SelectedIndex = 5;
                    // Locked so the preset's colors cannot be changed by hand; only the CUSTOM
                    // branch turns editing back on.
                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // EU swaps L3 and N relative to US. L3 gets white (6, index 5) and N gets blue (2,
                // index 1), so the black labels move to txtV3 and txtI3.
                case WiringStandard.EU:
                    imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));

                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.Black);
                    txtVN.Foreground = new SolidColorBrush(Colors.White);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.Black);
                    txtIN.Foreground = new SolidColorBrush(Colors.White);

                    cboL1.PART_ComBox.SelectedIndex = 7;
                    cboL2.PART_ComBox.SelectedIndex = 2;
                    cboL3.PART_ComBox.SelectedIndex = 5;
                    cboL4.PART_ComBox.SelectedIndex = 1;
                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // UK: L1 red (3), L2 orange (7), L3 blue (2), N black (8). No line is white, so
                // every label stays white.
                case WiringStandard.UK:
                    imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));

                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.White);
                    txtVN.Foreground = new SolidColorBrush(Colors.White);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.White);
                    txtIN.Foreground = new SolidColorBrush(Colors.White);

                    cboL1.PART_ComBox.SelectedIndex = 2;
                    cboL2.PART_ComBox.SelectedIndex = 6;
                    cboL3.PART_ComBox.SelectedIndex = 1;
                    cboL4.PART_ComBox.SelectedIndex = 7;
                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // CHINA: L1 orange (7), L2 green (4), L3 red (3), N black (8), with indices 6, 3,
                // 2, 7 and all labels white.
                case WiringStandard.CHINA:
                    imgV1.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));

                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.White);
                    txtVN.Foreground = new SolidColorBrush(Colors.White);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.White);
                    txtIN.Foreground = new SolidColorBrush(Colors.White);

                    cboL1.PART_ComBox.SelectedIndex = 6;
                    cboL2.PART_ComBox.SelectedIndex = 3;
                    cboL3.PART_ComBox.SelectedIndex = 2;
                    cboL4.PART_ComBox.SelectedIndex = 7;

                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // CANADA matches US except that L1 and L2 trade places: L1 is red (3, index 2) and
                // L2 is black (8, index 7).
                case WiringStandard.CANADA:
                    imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));

                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.White);
                    txtVN.Foreground = new SolidColorBrush(Colors.Black);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.White);
                    txtIN.Foreground = new SolidColorBrush(Colors.Black);

                    cboL1.PART_ComBox.SelectedIndex = 2;
                    cboL2.PART_ComBox.SelectedIndex = 7;
                    cboL3.PART_ComBox.SelectedIndex = 1;
                    cboL4.PART_ComBox.SelectedIndex = 5;

                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // HD388S2 uses exactly the same images, label colors and indices as US; only the
                // stored ColorType tells the two apart.
                case WiringStandard.HD388S2:
                    imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                    imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                    imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                    imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                    imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                    imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                    imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                    imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));

                    txtV1.Foreground = new SolidColorBrush(Colors.White);
                    txtV2.Foreground = new SolidColorBrush(Colors.White);
                    txtV3.Foreground = new SolidColorBrush(Colors.White);
                    txtVN.Foreground = new SolidColorBrush(Colors.Black);
                    txtI1.Foreground = new SolidColorBrush(Colors.White);
                    txtI2.Foreground = new SolidColorBrush(Colors.White);
                    txtI3.Foreground = new SolidColorBrush(Colors.White);
                    txtIN.Foreground = new SolidColorBrush(Colors.Black);

                    cboL1.PART_ComBox.SelectedIndex = 7;
                    cboL2.PART_ComBox.SelectedIndex = 2;
                    cboL3.PART_ComBox.SelectedIndex = 1;
                    cboL4.PART_ComBox.SelectedIndex = 5;

                    cboL1.IsEditColor = false;
                    cboL2.IsEditColor = false;
                    cboL3.IsEditColor = false;
                    cboL4.IsEditColor = false;
                    break;
                // CUSTOM sets no combo index, so it draws whatever colors the combos hold: those
                // restored in Loaded, those left by the last preset, or those the user picked.
                case WiringStandard.CUSTOM:
                    // LoadImg compares against lowercase hex literals, so lowercasing lets a combo
                    // color such as "#DA291C" still match "#da291c".
                    string l1 = cboL1.GetSelectColor().ToLower();
                    string l2 = cboL2.GetSelectColor().ToLower();
                    string l3 = cboL3.GetSelectColor().ToLower();
                    string l4 = cboL4.GetSelectColor().ToLower();

                    // The second argument is the line slot: 0 for L1, 1 for L2, 2 for L3, 3 for N.
                    LoadImg(l1, 0);
                    LoadImg(l2, 1);
                    LoadImg(l3, 2);
                    LoadImg(l4, 3);

                    // Editing is enabled after the tiles are drawn. No handler here reacts to a
                    // color change directly; the tiles follow the combos on the next SetWiringUI
                    // call, for example the one from TabControl_SelectionChanged.
                    cboL1.IsEditColor = true;
                    cboL2.IsEditColor = true;
                    cboL3.IsEditColor = true;
                    cboL4.IsEditColor = true;
                    break;
            }
        }

        /// <summary>
        /// Draws one line's pair of tiles from a color string. The color picks the image number:
        /// brown 1, blue 2, red 3, green 4, grey 5, white 6, orange 7 and black 8, per the color
        /// names beside each case. The index picks which line's images and labels receive it, so
        /// ("#da291c", 1) gives imgV2 3.png and imgI2 03.png with white labels. Matching is exact
        /// string equality. A differently written color, or an index outside 0 to 3, changes
        /// nothing and leaves that line as it was.
        /// </summary>
        private void LoadImg(string color, int index)
        {
            switch (color)
            {
                // Within each color, the four inner cases differ only in which line's controls
                // they set; the images and label color are the same for all four.
                case "#bd9a7a"://棕色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/1.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/01.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                case "#3e87cb"://蓝色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/2.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/02.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                case "#da291c"://红色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/3.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/03.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                case "#008755"://绿色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/4.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/04.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                case "#c7c9c7"://灰色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/5.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/05.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                // White is the only color that sets black label text, which keeps the text
                // readable on the light tile; every other color uses white text.
                case "#f9f9f9"://白色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.Black);
                            txtI1.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.Black);
                            txtI2.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.Black);
                            txtI3.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/6.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/06.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.Black);
                            txtIN.Foreground = new SolidColorBrush(Colors.Black);
                            break;
                    }
                    break;
                case "#ff9e1b"://橙色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/7.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/07.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
                case "#000000"://黑色
                    switch (index)
                    {
                        case 0:
                            imgV1.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            imgI1.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            txtV1.Foreground = new SolidColorBrush(Colors.White);
                            txtI1.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 1:
                            imgV2.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            imgI2.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            txtV2.Foreground = new SolidColorBrush(Colors.White);
                            txtI2.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 2:
                            imgV3.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            imgI3.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            txtV3.Foreground = new SolidColorBrush(Colors.White);
                            txtI3.Foreground = new SolidColorBrush(Colors.White);
                            break;
                        case 3:
                            imgVN.Source = new BitmapImage(new Uri("/resource/8.png", UriKind.Relative));
                            imgIN.Source = new BitmapImage(new Uri("/resource/08.png", UriKind.Relative));
                            txtVN.Foreground = new SolidColorBrush(Colors.White);
                            txtIN.Foreground = new SolidColorBrush(Colors.White);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Saves every setting when the window closes. e.Cancel is never set, so the close always
        /// goes ahead, and each value is written under the same key Loaded reads it from.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // These are read without lowercasing, so they are stored in the form the combo
            // returns, and SetSelectColor in Loaded receives that same form next time.
            string l1 = cboL1.GetSelectColor();
            string l2 = cboL2.GetSelectColor();
            string l3 = cboL3.GetSelectColor();
            string l4 = cboL4.GetSelectColor();

            config.WriteConfig("ColorL1", l1);
            config.WriteConfig("ColorL2", l2);
            config.WriteConfig("ColorL3", l3);
            config.WriteConfig("ColorL4", l4);
            
            // The colors also replace the application-level resources ColorL1 to ColorL4 with new
            // brushes, alongside the config file. ColorConverter.ConvertFromString parses hex
            // strings such as "#da291c" regardless of letter case.
            Application.Current.Resources["ColorL1"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(l1));
            Application.Current.Resources["ColorL2"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(l2));
            Application.Current.Resources["ColorL3"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(l3));
            Application.Current.Resources["ColorL4"] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(l4));
            
            // Stored as the integer value of CurrentStaandard. Loaded's ColorType switch turns
            // that number back into a button, so the two numberings have to agree.
            config.WriteConfig("ColorType", ((int)CurrentStaandard).ToString());

            #region 保存标称值配置
            // A box with no selection keeps its stored value. Loaded selects only a stored
            // string equal to one of the items.
            if (cboFreq.SelectedItem != null)
                config.WriteConfig("Freq", cboFreq.SelectedItem.ToString());
            if (cboVnom.SelectedItem != null)
                config.WriteConfig("Vnom", cboVnom.SelectedItem.ToString());
            // The three checks run independently. If none of the buttons is checked, no WiringType
            // is written and the stored value remains; if several were checked, the last matching
            // write wins. The numbers 0, 1 and 2 match the cases Loaded switches on.
            if (btn3WYE3V.IsChecked == true)
            {
                config.WriteConfig("WiringType", "0");
            }
            if (btn3WYEV1V2.IsChecked == true)
            {
                config.WriteConfig("WiringType", "1");
            }
            if (btn3WYEV3V1.IsChecked == true)
            {
                config.WriteConfig("WiringType", "2");
            }
            // Besides going to the config file, the chosen nominal voltage and frequency are
            // copied to Common's static fields. With no selection, the previous values there are
            // kept.
            if (cboVnom.SelectedItem != null)
                Common.configVnom = cboVnom.SelectedItem.ToString();
            if (cboFreq.SelectedItem != null)
                Common.configFreq = cboFreq.SelectedItem.ToString();
            #endregion
        }

        /// <summary>
        /// Redraws the tiles from CurrentStaandard whenever a selection change arrives while the
        /// config tab is selected. SelectionChanged is a bubbling routed event, so it also arrives
        /// here from selectors nested inside the tab control. The IsSelected check lets any of them
        /// trigger the refresh, but only while the config tab is current.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (TabConfig.IsSelected)
            {
                // For CUSTOM, this call carries colors picked in the combos onto the tiles. For a
                // preset, it redraws the same fixed tiles and resets the combos to the preset
                // indices.
                SetWiringUI(CurrentStaandard);
            }
        }
    }
}
