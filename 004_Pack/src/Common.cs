/*
 * Holds static state and helper routines shared across the application. The state is configuration
 * strings, font sizes, language, a file path and a dark-mode flag; the helpers cover byte
 * conversion, USB serial port discovery, chart styling, time stamps and image capture. The chart
 * helpers come in two groups. The InitZedGraph* methods clear a ZedGraphControl and build its
 * whole look, while the InitZedGraphColor* methods only repaint a pane that is already built. Both
 * groups read IsDarkMode when they run, so a theme change shows only after they are called again.
 * Image helpers turn WPF elements or screen areas into JPEG files, Bitmaps or BitmapSources, and
 * Bitmap2BitmapImage frees the GDI handle each conversion creates.
 */
using _7760Library;
using ZedGraph;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Media.Imaging;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Reflection;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using Color = System.Drawing.Color;

namespace Pack
{
    /// <summary>
    /// Every member is static and reached as Common.Member. The public fields are plain mutable
    /// values, so a write from any screen is seen by every later reader in the process.
    /// </summary>
    public class Common
    {
        #region	变量定义

        /// <summary>
        /// Chooses how ConvertToTime reads, and GetTimeStamp writes, a numeric time stamp. The
        /// explicit int values 0 to 2 let a stored integer be cast back to the enum.
        /// </summary>
        public enum TimeStampType : int
        {
            /// <summary>
            /// Seconds since the Unix epoch; ConvertToTime multiplies by 10,000,000 to get 100 ns
            /// ticks.
            /// </summary>
            T10 = 0,
            /// <summary>
            /// Milliseconds since the Unix epoch; ConvertToTime multiplies by 10,000 to get ticks.
            /// </summary>
            T13 = 1,
            /// <summary>
            /// Absolute .NET ticks counted from year 1, as GetTimeStamp returns them for this type.
            /// ConvertToTime subtracts the epoch offset instead of scaling.
            /// </summary>
            T18 = 2
        }

        //电压额定值
        public static string configVnom = "";

        //频率
        public static string configFreq = "";

        //接线方式
        public static string configWiring = "3ØWYE";

        //ZedGraph 刻度线及刻度数字大小
        public static int FontSize1 = 6;
        //ZedGraph 刻度线及刻度数字大小
        public static int FontSize2 = 10;
        //ZedGraph 刻度线及刻度数字大小
        public static int FontSize3 = 16;
        /// <summary>
        /// Fourth shared font size after 6, 10 and 16. Like the others it is static and mutable, so
        /// a change here reaches every later reader.
        /// </summary>
        public static int FontSize4 = 20;

        //当前语言环境
        public static string CurrentLanguage = "zh-CN";
        //文件路径
        public static string CurrentFilePath = null;
        /// <summary>
        /// Chooses between the two palettes built at the top of every chart method here. True gives
        /// grey 163 text on a near-black 22 background with a 44,45,50 grid; false gives grey 51 on
        /// 241,242,247 with a 229 grid. It is read only when a method runs, so flipping it repaints
        /// nothing until the chart methods are called again.
        /// </summary>
        public static bool IsDarkMode = true;

        /// <summary>
        /// 图片后缀
        /// </summary>
        public const string ImageFileType = ".jpg";

        #endregion 变量定义


        #region	函数定义

        /// <summary>
        /// Win32 GDI call that frees a GDI object handle. Bitmap2BitmapImage uses it to release the
        /// HBITMAP that Bitmap.GetHbitmap allocates.
        /// </summary>
        [DllImport("gdi32")]
        private static extern int DeleteObject(IntPtr o);

        /// <summary>
        /// 字节赋值
        /// </summary>
        /// <param name="value"></param>
        /// <param name="startIndex"></param>
        /// <param name="dataSwap"></param>
        /// <returns></returns>
        public static float GetFloat(byte[] value, int startIndex, bool dataSwap)
        {
            // With dataSwap, the four bytes starting at startIndex are copied in reverse order
            // before decoding. This handles data whose byte order is opposite to this machine's.
            // On a little-endian PC, bytes 3F 80 00 00 with dataSwap true decode to 1.0f. The
            // array must hold startIndex + 3, or indexing throws.
            if (dataSwap)
            {
                var fvalue = new byte[4];
                fvalue[3] = value[startIndex];
                fvalue[2] = value[startIndex + 1];
                fvalue[1] = value[startIndex + 2];
                fvalue[0] = value[startIndex + 3];

                // The reversed copy starts at index 0, so the decode always reads the fresh
                // four-byte buffer.
                return BitConverter.ToSingle(fvalue, 0);
            }
            else
            {
                // Without swapping, BitConverter reads the bytes in the machine's own order
                // straight from the caller's array. It throws if fewer than four bytes remain
                // after startIndex.
                return BitConverter.ToSingle(value, startIndex);
            }
        }

        /// <summary>
        /// 获取串口透传协议VID="0483" PID="5740"
        /// </summary>
        /// <param name="VID"></param>
        /// <param name="PID"></param>
        /// <returns></returns>
        public static List<string> ComPortNames(String VID, String PID)
        {
            // Gathers every PortName found. It is returned even when the registry walk throws, so
            // callers get whatever was collected before the failure, possibly nothing.
            List<string> _pxBlock = new List<string>();
            try
            {
                // Device keys under Enum\USB are named with the vendor and product ids. The
                // unescaped dot matches any single character, such as the usual ampersand. The ^
                // anchors only the start, so longer names with a suffix after the PID also match.
                // For example, VID 0483 and PID 5740 match both VID_0483&PID_5740 and
                // VID_0483&PID_5740&MI_00.
                string pattern = String.Format("^VID_{0}.PID_{1}", VID, PID);
               {
                    string _pattern = pattern;
                    // IgnoreCase lets hex ids passed in lower case match key names written in
                    // upper case.
                    System.Text.RegularExpressions.Regex _rx = new System.Text.RegularExpressions.Regex(_pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    RegistryKey rkLocalMachine = Registry.LocalMachine;
                    // OpenSubKey returns null when a key is missing, so a failure here throws on
                    // the next line and the empty catch turns it into an empty result.
                    RegistryKey rkEnum = rkLocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum");
                    foreach (string sClass in rkEnum.GetSubKeyNames())
                    {
                        // Every class key is opened, but only the one named exactly USB is
                        // descended into below.
                        RegistryKey rkClass = rkEnum.OpenSubKey(sClass);
                        if (sClass == "USB")
                            foreach (string sDevice in rkClass.GetSubKeyNames())
                            {
                                // Only device keys whose names match the VID/PID pattern are
                                // opened. Other USB devices are skipped without touching their
                                // subkeys.
                                if (_rx.Match(sDevice).Success)
                                {
                                    RegistryKey rkDevice = rkClass.OpenSubKey(sDevice);
                                    // Each instance subkey of a matching device adds one entry.
                                    // One device model seen under several instances can therefore
                                    // yield several port names.
                                    foreach (string sInstance in rkDevice.GetSubKeyNames())
                                    {
                                        RegistryKey rkInstance = rkDevice.OpenSubKey(sInstance);
                                        // An instance without a Device Parameters key makes
                                        // OpenSubKey return null, and the next call throws. That
                                        // ends the whole scan with the names gathered so far.
                                        RegistryKey rkDeviceParam = rkInstance.OpenSubKey("Device Parameters");
                                        // The value is cast, not converted. An instance with no
                                        // PortName value adds a null entry rather than being
                                        // skipped.
                                        _pxBlock.Add((string)rkDeviceParam.GetValue("PortName")); //获取串口编号。
                                    }
                                }
                            }
                    }
                }
            }
            catch (Exception)
            {
            }
            // No ordering or de-duplication is applied; names appear in registry enumeration
            // order.
            return _pxBlock;
        }

        /// <summary>
        /// 将Ascii码转成对应字符
        /// </summary>
        /// <param name="asciiCode">Ascii码</param>
        /// <returns></returns>
        public static string Chr(int asciiCode)
        {
            // Codes outside 0 to 255 throw a plain Exception instead of returning a value.
            if (asciiCode >= 0 && asciiCode <= 255)
            {
                // ASCIIEncoding decodes only 0 to 127 as themselves, so Chr(65) gives "A". Codes
                // 128 to 255 pass the range check but decode through the encoder's replacement
                // fallback, which gives "?".
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)asciiCode };
                string strCharacter = asciiEncoding.GetString(byteArray);
                return (strCharacter);
            }
            else
                throw new Exception("ASCII Code is not valid.");
        }

        /// <summary>
        /// 字节数组转十六进制字符串用空格分开
        /// </summary>
        /// <param name="comByte"></param>
        /// <returns></returns>
        public static string ByteToHex(byte[] comByte)
        {
            // The capacity is three characters per byte: two hex digits and one space. A null
            // array throws here when Length is read; an empty one returns "".
            StringBuilder builder = new StringBuilder(comByte.Length * 3);
            foreach (var data in comByte)
            {
                // Convert.ToString with base 16 gives lowercase digits without a leading zero.
                // PadLeft makes 0x0A into "0a", and PadRight adds the separator, giving "0a ".
                builder.Append(Convert.ToString(data, 16).PadLeft(2, '0').PadRight(3, ' '));
            }
            // Upper-casing happens once at the end. {0x0A, 0xFF} gives "0A FF ", which keeps a
            // trailing space after the last byte.
            return builder.ToString().ToUpper();
        }

        /// <summary>
        /// //初始化ZedGraph线条颜色
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphColor(ZedGraphControl control)
        {
            // Dark palette defaults. Colors1 is for axis lines, labels and tics, Colors2 for the
            // pane background, and Colors3 for major grid lines.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            // The light theme replaces all three colors, so the assignments below work unchanged
            // for either theme.
            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            //获取图表面板
            GraphPane basePane = control.GraphPane;
            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.XAxis.MajorTic.Color = Colors1;
            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.YAxis.Color = Colors1;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            // Setting the dash gap to zero draws the Y major grid as a continuous line instead of
            // dashes.
            basePane.YAxis.MajorGrid.DashOff = 0;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Border.Color = Colors1;//设置外边界颜色

            // These three lines overwrite the Colors1 set above for the Y, Y2 and X2 axis lines,
            // making them the background color. Only the X axis line stays visible. Moving these
            // lines above the earlier block would undo that.
            basePane.YAxis.Color = Colors2;
            basePane.Y2Axis.Color = Colors2;
            basePane.X2Axis.Color = Colors2;
            // Sets only the outer pane fill. Curves and scales are left as they are, so this can
            // repaint a chart that already holds data.
            basePane.Fill = new Fill(Colors2);

            // AxisChange recalculates scale ranges from the current curves before Refresh repaints
            // the control. Without Refresh the new colors would appear only at the next paint.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// ///初始化ZedGraph线条颜色 示波器界面
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphColorScope(ZedGraphControl control)
        {
            // Same palette choice as InitZedGraphColor. This variant sets no Colors2 override on
            // the Y, Y2 and X2 lines, so every axis line keeps Colors1.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            //获取图表面板
            GraphPane basePane = control.GraphPane;
            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.XAxis.MajorTic.Color = Colors1;
            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.YAxis.Color = Colors1;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.Color = Colors3;
            // Continuous Y grid lines, as in the other recolor methods.
            basePane.YAxis.MajorGrid.DashOff = 0;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            // Unlike InitZedGraphColor, the fill is set before the border color. The two are
            // independent, so the order has no effect here.
            basePane.Fill = new Fill(Colors2);
            basePane.Border.Color = Colors1;//设置外边界颜色

            // Recalculate then repaint, so the new palette shows at once.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// //初始化ZedGraph线条颜色
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphColorVolts(ZedGraphControl control)
        {
            // Matches InitZedGraphColorScope line for line. All four axis lines stay Colors1,
            // consistent with InitZedGraphVolts, which also sets no background override on them.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            //获取图表面板
            GraphPane basePane = control.GraphPane;
            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.XAxis.MajorTic.Color = Colors1;
            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.YAxis.Color = Colors1;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.Color = Colors3;
            // Zero dash gap makes the Y grid solid.
            basePane.YAxis.MajorGrid.DashOff = 0;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Fill = new Fill(Colors2);
            // Border color is set even though the Init methods hide the border; it only shows if a
            // caller makes the border visible.
            basePane.Border.Color = Colors1;//设置外边界颜色

            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// //初始化ZedGraph线条颜色
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphColorInrush(ZedGraphControl control)
        {
            // Like InitZedGraphColor except that the pane border color is not touched, so it keeps
            // whatever the pane already had.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            //获取图表面板
            GraphPane basePane = control.GraphPane;
            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.XAxis.MajorTic.Color = Colors1;
            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.YAxis.Color = Colors1;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.Color = Colors3;
            // Solid Y grid lines.
            basePane.YAxis.MajorGrid.DashOff = 0;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Fill = new Fill(Colors2);
            // Overrides the Colors1 set above, so the Y, Y2 and X2 lines blend into the background
            // and only the X axis line stands out. This matches InitZedGraphInrush.
            basePane.YAxis.Color = Colors2;
            basePane.Y2Axis.Color = Colors2;
            basePane.X2Axis.Color = Colors2;
            // Recalculate scales, then repaint with the new palette.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// 初始化ZedGraph
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraph(ZedGraphControl control)
        {
            // Same dark and light palettes as the recolor methods; IsDarkMode is read once at
            // entry.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            // Width for the major tic pens on all four axes.
            int penWidth = 2;
            // Mouse zoom is turned off in both directions, so the displayed range changes only
            // through code.
            control.IsEnableHZoom = false;         //设置为横向不可缩放
            control.IsEnableVZoom = false;         //设置为竖向不可缩放

            // Clears every curve and graph object. Calling this on a populated chart drops its
            // data, so callers must add curves after initialising, not before.
            control.GraphPane.CurveList.Clear();
            control.GraphPane.GraphObjList.Clear();

            GraphPane basePane = control.GraphPane;
            //隐藏图形主体及图例
            basePane.Chart.Fill.IsVisible = false;
            basePane.Chart.Border.IsVisible = false;
            basePane.Legend.IsVisible = false;

            // X2 and Y2 are shown as bare lines; their scale labels are hidden further down.
            basePane.X2Axis.IsVisible = true;
            basePane.Y2Axis.IsVisible = true;

            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.XAxis.Title.FontSpec.IsBold = false;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.XAxis.MajorTic.Color = Colors1;
            // With inside, outside and opposite all false for major and minor tics, the X axis
            // draws no tic marks anywhere.
            basePane.XAxis.MajorTic.IsInside = false;
            basePane.XAxis.MajorTic.IsOutside = false;
            basePane.XAxis.MajorTic.IsOpposite = false;
            basePane.XAxis.MinorTic.IsInside = false;
            basePane.XAxis.MinorTic.IsOutside = false;
            basePane.XAxis.MinorTic.IsOpposite = false;
            basePane.XAxis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.XAxis.MajorTic.PenWidth = penWidth;

            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.X2Axis.Title.FontSpec.IsBold = false;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.X2Axis.MajorTic.IsInside = false;
            basePane.X2Axis.MajorTic.IsOutside = false;

            basePane.X2Axis.MajorTic.IsOpposite = false;
            basePane.X2Axis.MinorTic.IsInside = false;
            basePane.X2Axis.MinorTic.IsOutside = false;
            basePane.X2Axis.MinorTic.IsOpposite = false;
            // Hides the X2 tick labels, so the top axis adds no numbers.
            basePane.X2Axis.Scale.IsVisible = false;
            basePane.X2Axis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.X2Axis.MajorTic.PenWidth = penWidth;

            //设置Y轴显示外观
            basePane.YAxis.Color = Colors1;

            //Y轴主刻度显示外观
            basePane.YAxis.MajorTic.IsInside = false;
            basePane.YAxis.MajorTic.IsOutside = false;

            basePane.YAxis.MajorTic.IsOpposite = false;
            basePane.YAxis.MinorTic.IsInside = false;
            basePane.YAxis.MinorTic.IsOutside = false;
            basePane.YAxis.MinorTic.IsOpposite = false;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            // Only the Y axis draws horizontal grid lines; the Y2 grid is switched off below.
            basePane.YAxis.MajorGrid.IsVisible = true;
            //主刻度的线颜色
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.YAxis.Type = AxisType.Linear;
            basePane.YAxis.IsAxisSegmentVisible = true;
            basePane.YAxis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            // No special line is drawn at y = 0; zero is treated like any other grid position.
            basePane.YAxis.MajorGrid.IsZeroLine = false;

            //设置Y2轴显示外观
            basePane.Y2Axis.MajorGrid.IsZeroLine = false;
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.MajorTic.IsInside = false;
            basePane.Y2Axis.MajorTic.IsOutside = false;
            basePane.Y2Axis.MajorTic.IsOpposite = false;
            basePane.Y2Axis.MinorTic.IsInside = false;
            basePane.Y2Axis.MinorTic.IsOutside = false;
            basePane.Y2Axis.MinorTic.IsOpposite = false;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.IsVisible = false;
            //主刻度的线颜色
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Type = AxisType.Linear;
            // Y2 scale labels hidden, so only the left axis shows values.
            basePane.Y2Axis.Scale.IsVisible = false;
            basePane.Y2Axis.IsAxisSegmentVisible = true;
            basePane.Y2Axis.MajorTic.PenWidth = penWidth;//主刻度的线宽

            //设置图表标题
            basePane.Title.Text = "";

            basePane.Fill = new Fill(Colors2);//设置背景颜色
            // The border is hidden. The color and width 10 set next take effect only if a caller
            // later makes it visible.
            basePane.Border.IsVisible = false;
            basePane.Border.Color = Colors1;//设置外边界颜色
            basePane.Border.Width = 10;
            // Both axis titles are hidden, so neither reserves space beside its axis.
            basePane.XAxis.Title.IsVisible = false;
            basePane.YAxis.Title.IsVisible = false;

            // Overrides the Colors1 lines set above, hiding the Y, Y2 and X2 axis lines against
            // the background. Only the X axis line stays visible. Keep these after the per-axis
            // blocks.
            basePane.YAxis.Color = Colors2;
            basePane.Y2Axis.Color = Colors2;
            basePane.X2Axis.Color = Colors2;
            // AxisChange recalculates scale ranges from the now empty curve list, then Refresh
            // repaints.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// 初始化ZedGraph示波器界面
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphScope(ZedGraphControl control)
        {
            // Palette selection identical to the other Init methods.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            // Pen width for major tics, as in InitZedGraph.
            int penWidth = 2;
            control.IsEnableHZoom = false;         //设置为横向不可缩放
            control.IsEnableVZoom = false;         //设置为竖向不可缩放

            // Clears curves and objects, so data must be added after this call.
            control.GraphPane.CurveList.Clear();
            control.GraphPane.GraphObjList.Clear();

            // Chart fill, border and legend are hidden below, as in InitZedGraph.
            GraphPane basePane = control.GraphPane;
            //隐藏图形主体及图例
            basePane.Chart.Fill.IsVisible = false;
            basePane.Chart.Border.IsVisible = false;
            basePane.Legend.IsVisible = false;
            // Hides the X, X2 and Y2 axes entirely, so only the Y axis and its grid are drawn. The
            // styling applied to the hidden axes below matters only if a caller shows them again.
            basePane.XAxis.IsVisible = false;
            basePane.X2Axis.IsVisible = false;
            basePane.Y2Axis.IsVisible = false;

            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.XAxis.Title.FontSpec.IsBold = false;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.XAxis.MajorTic.Color = Colors1;
            // All X tic marks are off.
            basePane.XAxis.MajorTic.IsInside = false;
            basePane.XAxis.MajorTic.IsOutside = false;
            basePane.XAxis.MajorTic.IsOpposite = false;
            basePane.XAxis.MinorTic.IsInside = false;
            basePane.XAxis.MinorTic.IsOutside = false;
            basePane.XAxis.MinorTic.IsOpposite = false;
            basePane.XAxis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.XAxis.MajorTic.PenWidth = penWidth;

            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.X2Axis.Title.FontSpec.IsBold = false;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.X2Axis.MajorTic.IsInside = false;
            basePane.X2Axis.MajorTic.IsOutside = false;
            basePane.X2Axis.MajorTic.IsOpposite = false;
            basePane.X2Axis.MinorTic.IsInside = false;
            basePane.X2Axis.MinorTic.IsOutside = false;
            basePane.X2Axis.MinorTic.IsOpposite = false;
            // X2 labels hidden, in line with the axis itself being hidden.
            basePane.X2Axis.Scale.IsVisible = false;
            basePane.X2Axis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.X2Axis.MajorTic.PenWidth = penWidth;

            //设置Y轴显示外观
            basePane.YAxis.Color = Colors1;

            //Y轴主刻度显示外观
            basePane.YAxis.MajorTic.IsInside = false;
            basePane.YAxis.MajorTic.IsOutside = false;
            basePane.YAxis.MajorTic.IsOpposite = false;
            basePane.YAxis.MinorTic.IsInside = false;
            basePane.YAxis.MinorTic.IsOutside = false;
            basePane.YAxis.MinorTic.IsOpposite = false;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            // Horizontal grid from the Y axis is the main visible structure of this layout.
            basePane.YAxis.MajorGrid.IsVisible = true;
            //主刻度的线颜色
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.YAxis.Type = AxisType.Linear;
            basePane.YAxis.IsAxisSegmentVisible = true;
            basePane.YAxis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            // No separate zero line.
            basePane.YAxis.MajorGrid.IsZeroLine = false;

            //设置Y2轴显示外观
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.MajorTic.IsInside = false;
            basePane.Y2Axis.MajorTic.IsOutside = false;
            basePane.Y2Axis.MajorTic.IsOpposite = false;
            basePane.Y2Axis.MinorTic.IsInside = false;
            basePane.Y2Axis.MinorTic.IsOutside = false;
            basePane.Y2Axis.MinorTic.IsOpposite = false;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.IsVisible = false;
            //主刻度的线颜色
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Type = AxisType.Linear;
            // Y2 labels hidden.
            basePane.Y2Axis.Scale.IsVisible = false;
            basePane.Y2Axis.IsAxisSegmentVisible = true;
            basePane.Y2Axis.MajorTic.PenWidth = penWidth;//主刻度的线宽

            //设置图表标题
            basePane.Title.Text = " ";

            // Background fill from the chosen palette.
            basePane.Fill = new Fill(Colors2);//设置背景颜色
            basePane.Border.IsVisible = false;
            basePane.Border.Color = Colors1;//设置外边界颜色
            // Border hidden, with width and color only used if it is shown later.
            basePane.Border.Width = 10;
            basePane.XAxis.Title.IsVisible = false;
            basePane.YAxis.Title.IsVisible = false;
            // No final Colors2 override here, so the one visible axis, Y, keeps its Colors1 line.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// 初始化ZedGraph
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphVolts(ZedGraphControl control)
        {
            // Same palette selection as the other Init methods.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            // Pen width 2 for major tics on all axes.
            int penWidth = 2;
            control.IsEnableHZoom = false;         //设置为横向不可缩放
            control.IsEnableVZoom = false;         //设置为竖向不可缩放

            // Existing curves and objects are removed, so data is added afterwards.
            control.GraphPane.CurveList.Clear();
            control.GraphPane.GraphObjList.Clear();

            GraphPane basePane = control.GraphPane;
            //隐藏图形主体及图例
            basePane.Chart.Fill.IsVisible = false;
            basePane.Chart.Border.IsVisible = false;
            basePane.Legend.IsVisible = false;

            // XAxis visibility is set to true explicitly. This undoes a hidden X axis left on the
            // same control by an earlier InitZedGraphScope call, because pane properties persist
            // between calls.
            basePane.XAxis.IsVisible = true;
            basePane.X2Axis.IsVisible = true;
            basePane.Y2Axis.IsVisible = true;

            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.XAxis.Title.FontSpec.IsBold = false;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.XAxis.MajorTic.Color = Colors1;
            // No X tic marks on any side.
            basePane.XAxis.MajorTic.IsInside = false;
            basePane.XAxis.MajorTic.IsOutside = false;
            basePane.XAxis.MajorTic.IsOpposite = false;
            basePane.XAxis.MinorTic.IsInside = false;
            basePane.XAxis.MinorTic.IsOutside = false;
            basePane.XAxis.MinorTic.IsOpposite = false;
            basePane.XAxis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.XAxis.MajorTic.PenWidth = penWidth;

            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.X2Axis.Title.FontSpec.IsBold = false;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.X2Axis.MajorTic.IsInside = false;
            basePane.X2Axis.MajorTic.IsOutside = false;
            basePane.X2Axis.MajorTic.IsOpposite = false;
            basePane.X2Axis.MinorTic.IsInside = false;
            basePane.X2Axis.MinorTic.IsOutside = false;
            basePane.X2Axis.MinorTic.IsOpposite = false;
            // X2 labels hidden.
            basePane.X2Axis.Scale.IsVisible = false;
            basePane.X2Axis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.X2Axis.MajorTic.PenWidth = penWidth;

            //设置Y轴显示外观
            basePane.YAxis.Color = Colors1;

            //Y轴主刻度显示外观
            basePane.YAxis.MajorTic.IsInside = false;
            basePane.YAxis.MajorTic.IsOutside = false;

            basePane.YAxis.MajorTic.IsOpposite = false;
            basePane.YAxis.MinorTic.IsInside = false;
            basePane.YAxis.MinorTic.IsOutside = false;
            basePane.YAxis.MinorTic.IsOpposite = false;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            // Horizontal grid from Y only.
            basePane.YAxis.MajorGrid.IsVisible = true;
            //主刻度的线颜色
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.YAxis.Type = AxisType.Linear;
            basePane.YAxis.IsAxisSegmentVisible = true;
            basePane.YAxis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            // No zero line on Y.
            basePane.YAxis.MajorGrid.IsZeroLine = false;

            //设置Y2轴显示外观
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.MajorTic.IsInside = false;
            basePane.Y2Axis.MajorTic.IsOutside = false;
            basePane.Y2Axis.MajorTic.IsOpposite = false;
            basePane.Y2Axis.MinorTic.IsInside = false;
            basePane.Y2Axis.MinorTic.IsOutside = false;
            basePane.Y2Axis.MinorTic.IsOpposite = false;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.IsVisible = false;
            //主刻度的线颜色
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Type = AxisType.Linear;
            // Y2 labels hidden.
            basePane.Y2Axis.Scale.IsVisible = false;
            basePane.Y2Axis.IsAxisSegmentVisible = true;
            basePane.Y2Axis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            // No zero line on Y2 either.
            basePane.Y2Axis.MajorGrid.IsZeroLine = false;

            //设置图表标题
            basePane.Title.Text = " ";
            // The title is a single space at font size 1, which keeps its text at the smallest
            // size.
            basePane.Title.FontSpec.Size = 1;  //设置标题字体大小

            // Pane background from the palette.
            basePane.Fill = new Fill(Colors2);//设置背景颜色
            basePane.Border.IsVisible = false;
            basePane.Border.Color = Colors1;//设置外边界颜色
            basePane.Border.Width = 10;
            // Axis titles hidden on both X and Y.
            basePane.XAxis.Title.IsVisible = false;
            basePane.YAxis.Title.IsVisible = false;
            // Unlike InitZedGraph there is no Colors2 override, so the Y, Y2 and X2 lines keep
            // Colors1. This pairs with InitZedGraphColorVolts.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// 初始化ZedGraph
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphInrush(ZedGraphControl control)
        {
            // Same palette selection as the other Init methods.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            // Pen width 1 here, thinner than the width 2 used by InitZedGraph, Scope and Volts.
            int penWidth = 1;
            control.IsEnableHZoom = false;         //设置为横向不可缩放
            control.IsEnableVZoom = false;         //设置为竖向不可缩放

            // Removes previous curves and objects; new series must be added after this call.
            control.GraphPane.CurveList.Clear();
            control.GraphPane.GraphObjList.Clear();

            GraphPane basePane = control.GraphPane;
            //隐藏图形主体及图例
            basePane.Chart.Fill.IsVisible = false;
            basePane.Chart.Border.IsVisible = false;
            basePane.Legend.IsVisible = false;
            basePane.XAxis.IsVisible = true;
            basePane.X2Axis.IsVisible = true;
            basePane.Y2Axis.IsVisible = true;

            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.XAxis.Title.FontSpec.IsBold = false;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.XAxis.MajorTic.Color = Colors1;
            // Only the X axis gets tic marks, drawn inside the plot area; every other tic flag in
            // this method stays false.
            basePane.XAxis.MajorTic.IsInside = true;
            basePane.XAxis.MajorTic.IsOutside = false;
            basePane.XAxis.MajorTic.IsOpposite = false;
            basePane.XAxis.MinorTic.IsInside = false;
            basePane.XAxis.MinorTic.IsOutside = false;
            basePane.XAxis.MinorTic.IsOpposite = false;
            basePane.XAxis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.XAxis.MajorTic.PenWidth = penWidth;
            // No vertical grid lines; only the Y axis grid is shown.
            basePane.XAxis.MajorGrid.IsVisible = false;        //不显示主刻度的线

            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.X2Axis.Title.FontSpec.IsBold = false;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.X2Axis.MajorTic.IsInside = false;
            basePane.X2Axis.MajorTic.IsOutside = false;
            basePane.X2Axis.MajorTic.IsOpposite = false;
            basePane.X2Axis.MinorTic.IsInside = false;
            basePane.X2Axis.MinorTic.IsOutside = false;
            basePane.X2Axis.MinorTic.IsOpposite = false;
            basePane.X2Axis.Scale.IsVisible = false;
            basePane.X2Axis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.X2Axis.MajorTic.PenWidth = penWidth;

            //设置Y轴显示外观
            basePane.YAxis.Color = Colors1;

            //Y轴主刻度显示外观
            basePane.YAxis.MajorTic.IsInside = false;
            basePane.YAxis.MajorTic.IsOutside = false;

            basePane.YAxis.MajorTic.IsOpposite = false;
            basePane.YAxis.MinorTic.IsInside = false;
            basePane.YAxis.MinorTic.IsOutside = false;
            basePane.YAxis.MinorTic.IsOpposite = false;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.IsVisible = true;
            //主刻度的线颜色
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.YAxis.Type = AxisType.Linear;
            basePane.YAxis.IsAxisSegmentVisible = true;
            basePane.YAxis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            basePane.YAxis.MajorGrid.IsZeroLine = false;
            // With MagAuto off, the Y and Y2 labels show values without a separate power-of-ten
            // factor.
            basePane.YAxis.Scale.MagAuto = false; //关闭自动数量级
            basePane.Y2Axis.Scale.MagAuto = false;

            //设置Y2轴显示外观
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.MajorTic.IsInside = false;
            basePane.Y2Axis.MajorTic.IsOutside = false;
            basePane.Y2Axis.MajorTic.IsOpposite = false;
            basePane.Y2Axis.MinorTic.IsInside = false;
            basePane.Y2Axis.MinorTic.IsOutside = false;
            basePane.Y2Axis.MinorTic.IsOpposite = false;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.IsVisible = false;
            //主刻度的线颜色
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Type = AxisType.Linear;
            basePane.Y2Axis.Scale.IsVisible = false;
            basePane.Y2Axis.IsAxisSegmentVisible = true;
            basePane.Y2Axis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            // No zero line on Y2.
            basePane.Y2Axis.MajorGrid.IsZeroLine = false;

            //设置图表标题
            basePane.Title.Text = " ";
            // Title is a space at font size 1, as in InitZedGraphVolts.
            basePane.Title.FontSpec.Size = 1;  //设置标题字体大小

            basePane.Fill = new Fill(Colors2);//设置背景颜色
            basePane.Border.IsVisible = false;
            basePane.Border.Color = Colors1;//设置外边界颜色
            basePane.Border.Width = 10;
            basePane.XAxis.Title.IsVisible = false;
            // The Y axis title is visible but holds only a space.
            basePane.YAxis.Title.IsVisible = true;
            basePane.YAxis.Title.Text = " ";
            XDate xleft = new XDate(DateTime.Now);
            xleft.AddSeconds(-1);

            XDate xright = new XDate(DateTime.Now);
            xleft.AddSeconds(61);
            basePane.XAxis.Scale.Max = xleft;
            basePane.XAxis.Scale.Min = xright;
            // Overrides the Colors1 set above, so the Y, Y2 and X2 lines blend into the background
            // as in InitZedGraph.
            basePane.YAxis.Color = Colors2;
            basePane.Y2Axis.Color = Colors2;
            basePane.X2Axis.Color = Colors2;
            // The X axis becomes a date axis. X values are read as XDate numbers and labelled as
            // hours, minutes and seconds only.
            control.GraphPane.XAxis.Type = AxisType.Date;
            control.GraphPane.XAxis.Scale.Format = "HH:mm:ss";
            // Recalculate scales, then repaint.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// 初始化ZedGraph
        /// </summary>
        /// <param name="control"></param>
        public static void InitZedGraphAll(ZedGraphControl control)
        {
            // Palette selection identical to the other Init methods.
            var Colors1 = Color.FromArgb(163, 163, 163);
            var Colors2 = Color.FromArgb(22, 22, 22);
            var Colors3 = Color.FromArgb(44, 45, 50);

            if (!IsDarkMode)
            {
                Colors1 = Color.FromArgb(51, 51, 51);
                Colors2 = Color.FromArgb(241, 242, 247);
                Colors3 = Color.FromArgb(229, 229, 229);
            }

            // Pen width 1. Unlike the other Init methods, the zoom flags are not touched, so the
            // control keeps its existing zoom settings.
            int penWidth = 1;
            // Clears curves and objects; data is added afterwards.
            control.GraphPane.CurveList.Clear();
            control.GraphPane.GraphObjList.Clear();

            GraphPane basePane = control.GraphPane;
            //隐藏图形主体及图例
            basePane.Chart.Fill.IsVisible = false;
            basePane.Chart.Border.IsVisible = false;
            basePane.Legend.IsVisible = false;
            basePane.XAxis.IsVisible = true;
            basePane.X2Axis.IsVisible = true;
            basePane.Y2Axis.IsVisible = true;

            //设置X轴显示外观
            basePane.XAxis.Color = Colors1;
            basePane.XAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.XAxis.Title.FontSpec.IsBold = false;
            basePane.XAxis.Title.FontSpec.FontColor = Colors1;
            basePane.XAxis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.XAxis.MajorTic.Color = Colors1;
            // As in InitZedGraphInrush, only the X axis shows tic marks, drawn inside the plot.
            basePane.XAxis.MajorTic.IsInside = true;
            basePane.XAxis.MajorTic.IsOutside = false;
            basePane.XAxis.MajorTic.IsOpposite = false;
            basePane.XAxis.MinorTic.IsInside = false;
            basePane.XAxis.MinorTic.IsOutside = false;
            basePane.XAxis.MinorTic.IsOpposite = false;
            basePane.XAxis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.XAxis.MajorTic.PenWidth = penWidth;
            // No vertical grid lines.
            basePane.XAxis.MajorGrid.IsVisible = false;        //不显示主刻度的线

            //设置X2轴显示外观
            basePane.X2Axis.Color = Colors1;
            basePane.X2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.X2Axis.Title.FontSpec.IsBold = false;
            basePane.X2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.X2Axis.Scale.FontSpec.FontColor = Colors1;
            //X轴主刻度显示外观
            basePane.X2Axis.MajorTic.Color = Colors1;
            basePane.X2Axis.MajorTic.IsInside = false;
            basePane.X2Axis.MajorTic.IsOutside = false;
            basePane.X2Axis.MajorTic.IsOpposite = false;
            basePane.X2Axis.MinorTic.IsInside = false;
            basePane.X2Axis.MinorTic.IsOutside = false;
            basePane.X2Axis.MinorTic.IsOpposite = false;
            basePane.X2Axis.Scale.IsVisible = false;
            basePane.X2Axis.IsAxisSegmentVisible = true;
            //主刻度的线宽
            basePane.X2Axis.MajorTic.PenWidth = penWidth;

            //设置Y轴显示外观
            basePane.YAxis.Color = Colors1;

            //Y轴主刻度显示外观
            basePane.YAxis.MajorTic.IsInside = false;
            basePane.YAxis.MajorTic.IsOutside = false;

            basePane.YAxis.MajorTic.IsOpposite = false;
            basePane.YAxis.MinorTic.IsInside = false;
            basePane.YAxis.MinorTic.IsOutside = false;
            basePane.YAxis.MinorTic.IsOpposite = false;
            basePane.YAxis.Title.FontSpec.FontColor = Colors1;
            basePane.YAxis.MajorGrid.IsVisible = true;
            //主刻度的线颜色
            basePane.YAxis.MajorGrid.Color = Colors3;
            basePane.YAxis.MajorTic.Color = Colors1;
            basePane.YAxis.Title.FontSpec.IsAntiAlias = true;
            basePane.YAxis.Scale.FontSpec.FontColor = Colors1;
            basePane.YAxis.Type = AxisType.Linear;
            basePane.YAxis.IsAxisSegmentVisible = true;
            basePane.YAxis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            basePane.YAxis.MajorGrid.IsZeroLine = false;
            // Magnitude factor off on both Y axes, so labels show plain values.
            basePane.YAxis.Scale.MagAuto = false; //关闭自动数量级
            basePane.Y2Axis.Scale.MagAuto = false;

            //设置Y2轴显示外观
            basePane.Y2Axis.Color = Colors1;
            basePane.Y2Axis.MajorTic.IsInside = false;
            basePane.Y2Axis.MajorTic.IsOutside = false;
            basePane.Y2Axis.MajorTic.IsOpposite = false;
            basePane.Y2Axis.MinorTic.IsInside = false;
            basePane.Y2Axis.MinorTic.IsOutside = false;
            basePane.Y2Axis.MinorTic.IsOpposite = false;
            basePane.Y2Axis.Title.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.MajorGrid.IsVisible = false;
            //主刻度的线颜色
            basePane.Y2Axis.MajorGrid.Color = Colors3;
            basePane.Y2Axis.MajorTic.Color = Colors1;
            basePane.Y2Axis.Title.FontSpec.IsAntiAlias = true;
            basePane.Y2Axis.Scale.FontSpec.FontColor = Colors1;
            basePane.Y2Axis.Type = AxisType.Linear;
            basePane.Y2Axis.Scale.IsVisible = false;
            basePane.Y2Axis.IsAxisSegmentVisible = true;
            basePane.Y2Axis.MajorTic.PenWidth = penWidth;//主刻度的线宽
            basePane.Y2Axis.MajorGrid.IsZeroLine = false;

            //设置图表标题
            basePane.Title.Text = " ";
            // Space title at size 1, as in the Inrush and Volts layouts.
            basePane.Title.FontSpec.Size = 1;  //设置标题字体大小

            basePane.Fill = new Fill(Colors2);//设置背景颜色
            basePane.Border.IsVisible = false;
            basePane.Border.Color = Colors1;//设置外边界颜色
            basePane.Border.Width = 10;
            basePane.XAxis.Title.IsVisible = false;
            // Y title visible, holding only a space.
            basePane.YAxis.Title.IsVisible = true;
            basePane.YAxis.Title.Text = " ";

            // Y, Y2 and X2 lines are hidden against the background, leaving the X axis line.
            basePane.YAxis.Color = Colors2;
            basePane.Y2Axis.Color = Colors2;
            basePane.X2Axis.Color = Colors2;
            // Date axis with full date and time labels, unlike the time-only format of
            // InitZedGraphInrush. No scale Min or Max is set here, so AxisChange picks the range
            // from the data.
            control.GraphPane.XAxis.Type = AxisType.Date;
            control.GraphPane.XAxis.Scale.Format = "yyyy/MM/dd HH:mm:ss";
            // Recalculate, then repaint.
            control.AxisChange();
            control.Refresh();
        }

        /// <summary>
        /// ZedGrap柱状图
        /// </summary>
        /// <param name="DataList"></param>
        /// <param name="type"></param>
        /// <param name="zedGraphControl"></param>
        /// <param name="Colors"></param>
        public static void DrawHistograms(List<HoleRow> DataList, int type, ZedGraphControl zedGraphControl, List<Color> Colors)
        {
            // Light bar border color used in both themes; IsDarkMode is not read in this method.
            var Colors2 = Color.FromArgb(225, 232, 240);
            GraphPane basePane = zedGraphControl.GraphPane;
            //清除以前的点
            zedGraphControl.GraphPane.CurveList.Clear();
            zedGraphControl.GraphPane.GraphObjList.Clear();
            // X labels "1", "2" and so on, one per row. They stay empty if type matches no case.
            List<string> stringsX = new List<string>();
            PointPairList p1 = new PointPairList();
            PointPairList p2 = new PointPairList();
            PointPairList p3 = new PointPairList();
            PointPairList p4 = new PointPairList();
            // Type 0 draws all four values of each row as a group of bars. Types 1 to 4 draw only
            // Value1 to Value4, in that order. Any other type draws nothing and sets an empty
            // label array.
            switch (type)
            {
                case 0:
                    {
                        // One x position per row, numbered from 1.
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            // TryParse writes 0 to va when it fails, so a null, empty or
                            // non-numeric string becomes a bar of height 0 rather than an error.
                            double va = 0;
                            stringsX.Add(i + 1 + "");
                            double.TryParse(DataList[i].Value1, out va);
                            // X is the 1-based row index, matching the text label added for the
                            // same row.
                            p1.Add(i + 1, va);
                            double.TryParse(DataList[i].Value2, out va);
                            p2.Add(i + 1, va);
                            double.TryParse(DataList[i].Value3, out va);
                            p3.Add(i + 1, va);
                            double.TryParse(DataList[i].Value4, out va);
                            p4.Add(i + 1, va);
                        }
                        // Series are added in the order Value1 to Value4, which sets their
                        // left-to-right order within each group. Colors must hold at least four
                        // entries, or Colors[3] throws.
                        for (int i = 0; i < 4; i++)
                        {
                            switch (i)
                            {
                                case 0:
                                    {
                                        // The Red passed to AddBar is replaced at once by the
                                        // solid Fill from the caller's color list.
                                        BarItem curve = basePane.AddBar("", p1, System.Drawing.Color.Red);
                                        // A solid fill with the caller's first color.
                                        curve.Bar.Fill = new Fill(Colors[0]);//填充方式为整体填充，颜色为Colors[i]
                                        curve.Bar.Border.Color = Colors2;//边界颜色
                                    }
                                    break;
                                case 1:
                                    {
                                        BarItem curve = basePane.AddBar("", p2, System.Drawing.Color.Red);
                                        curve.Bar.Fill = new Fill(Colors[1]);//填充方式为整体填充，颜色为Colors[i]
                                        curve.Bar.Border.Color = Colors2;//边界颜色
                                    }
                                    break;
                                case 2:
                                    {
                                        BarItem curve = basePane.AddBar("", p3, System.Drawing.Color.Red);
                                        curve.Bar.Fill = new Fill(Colors[2]);//填充方式为整体填充，颜色为Colors[i]
                                        curve.Bar.Border.Color = Colors2;//边界颜色
                                    }
                                    break;
                                case 3:
                                    {
                                        BarItem curve = basePane.AddBar("", p4, System.Drawing.Color.Red);
                                        curve.Bar.Fill = new Fill(Colors[3]);//填充方式为整体填充，颜色为Colors[i]
                                        curve.Bar.Border.Color = Colors2;//边界颜色
                                    }
                                    break;
                            }
                        }
                    }
                    // All four series are in place for type 0.
                    break;
                // Single-series mode for Value1 with Colors[0].
                case 1:
                    {
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            double va = 0;
                            stringsX.Add(i + 1 + "");
                            double.TryParse(DataList[i].Value1, out va);
                            p1.Add(i + 1, va);
                        }
                        // One bar per row, drawn with the caller's first color.
                        BarItem curve = basePane.AddBar("", p1, System.Drawing.Color.Red);
                        curve.Bar.Fill = new Fill(Colors[0]);//填充方式为整体填充，颜色为Colors[i]
                        curve.Bar.Border.Color = Colors2;//边界颜色
                    }
                    break;
                // Value2 with Colors[1]; in each single-series case, type n uses Value n and
                // Colors[n - 1].
                case 2:
                    {
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            double va = 0;
                            stringsX.Add(i + 1 + "");
                            double.TryParse(DataList[i].Value2, out va);
                            p2.Add(i + 1, va);
                        }
                        BarItem curve = basePane.AddBar("", p2, System.Drawing.Color.Red);
                        curve.Bar.Fill = new Fill(Colors[1]);//填充方式为整体填充，颜色为Colors[i]
                        curve.Bar.Border.Color = Colors2;//边界颜色
                    }
                    break;
                // Value3 with Colors[2].
                case 3:
                    {
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            double va = 0;
                            stringsX.Add(i + 1 + "");
                            double.TryParse(DataList[i].Value3, out va);
                            p3.Add(i + 1, va);
                        }
                        BarItem curve = basePane.AddBar("", p3, System.Drawing.Color.Red);
                        curve.Bar.Fill = new Fill(Colors[2]);//填充方式为整体填充，颜色为Colors[i]
                        curve.Bar.Border.Color = Colors2;//边界颜色
                    }
                    break;
                // Value4 with Colors[3]; Colors needs four entries for this case too.
                case 4:
                    {
                        for (int i = 0; i < DataList.Count; i++)
                        {
                            double va = 0;
                            stringsX.Add(i + 1 + "");
                            double.TryParse(DataList[i].Value4, out va);
                            p4.Add(i + 1, va);
                        }
                        BarItem curve = basePane.AddBar("", p4, System.Drawing.Color.Red);
                        curve.Bar.Fill = new Fill(Colors[3]);//填充方式为整体填充，颜色为Colors[i]
                        curve.Bar.Border.Color = Colors2;//边界颜色
                    }
                    break;
            }
            //设置X轴文本标签
            basePane.XAxis.Scale.TextLabels = stringsX.ToArray();
            // Recalculate scales from the new bars, then repaint.
            zedGraphControl.AxisChange();
            zedGraphControl.Refresh();
        }

        /// <summary>
        /// 获取Y轴坐标的最大值
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double GetYScalMax(PointPairList pData)
        {
            // With no points there is no maximum to scale, so a fixed upper bound of 1.0 is
            // returned.
            if (pData.Count == 0)
            {
                return 1.0;
            }
            // LINQ over the point list; only Y values are considered.
            double SYMax = pData.Max(o => o.Y);
            // The bound always lies above the maximum. Positive 50 gives 60 (×1.2), negative -50
            // gives -40 (×0.8, nearer zero), and exactly 0 gives 1.0.
            if (SYMax > 0) return SYMax * 1.2;
            else if (SYMax < 0) return SYMax * 0.8;
            else return 1.0;
        }

        /// <summary>
        /// 获取Y轴坐标的最小值
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double GetYScalMin(PointPairList pData)
        {
            // With no points the lower bound defaults to 0.
            if (pData.Count == 0)
            {
                return 0;
            }
            // Smallest Y among all points.
            double SYMin = pData.Min(o => o.Y);
            // The bound always lies below the minimum. 50 gives 40 (×0.8), -50 gives -60 (×1.2),
            // and exactly 0 gives -1.0, so a flat zero line still gets a range.
            if (SYMin > 0) return SYMin * 0.8;
            else if (SYMin < 0) return SYMin * 1.2;
            else return -1.0;
        }

        /// <summary>
        /// 获取Y轴坐标的最大值
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double GetYScalMax(double pData)
        {
            // Single-value form of GetYScalMax, with the same rule: 10 gives 12, -10 gives -8, and
            // 0 gives 1.0.
            double SYMax = pData;
            if (SYMax > 0) return SYMax * 1.2;
            else if (SYMax < 0) return SYMax * 0.8;
            else return 1.0;
        }

        /// <summary>
        /// 获取Y轴坐标的最小值
        /// </summary>
        /// <param name="pData"></param>
        /// <returns></returns>
        public static double GetYScalMin(double pData)
        {
            // Single-value form of GetYScalMin. 10 gives 8 and -10 gives -12, but 0 returns 0
            // itself, unlike the list version, which returns -1.0.
            double SYMin = pData;
            if (SYMin > 0) return SYMin * 0.8;
            else if (SYMin < 0) return SYMin * 1.2;
            else return SYMin;
        }

        /// <summary>
        /// 通过相线查找对应数据
        /// </summary>
        /// <param name="dataModels"></param>
        /// <param name="holeRow"></param>
        public static bool FindData(List<DataModel> dataModels, HoleRow holeRow)
        {
            // Uses the first model whose LineName equals the row's NickName, compared with ordinal
            // case-sensitive string equality. Later duplicates are ignored.
            var mode = dataModels.Find(o => o.LineName == holeRow.NickName);
            if (mode != null)
            {
                // Writes the four phase values straight into the caller's row, so the change is
                // visible wherever that HoleRow is referenced.
                holeRow.Value1 = mode.LAValue;
                holeRow.Value2 = mode.LBValue;
                holeRow.Value3 = mode.LCValue;
                holeRow.Value4 = mode.LNValue;
                // True means the row was updated.
                return true;
            }
            else
            {
                // False leaves the row's values untouched.
                return false;
            }
        }

        //获取WPF指定类型的控件集合
        public static List<T> GetChildObjects<T>(DependencyObject obj) where T : FrameworkElement
        {
            // Recursive depth-first walk of the visual tree below obj; obj itself is never
            // included.
            DependencyObject child = null;
            List<T> childList = new List<T>();
            // Loops over the children VisualTreeHelper reports. Elements not yet in the visual
            // tree, such as content of unapplied templates, are not seen.
            for (int i = 0; i <= (VisualTreeHelper.GetChildrenCount(obj) - 1); i++)
            {
                child = VisualTreeHelper.GetChild(obj, i);
                // Matches are added before their own descendants, so the list is in pre-order: a
                // parent comes ahead of anything nested in it.
                if (child is T)
                {
                    childList.Add((T)child);
                }
                // Recurses into every child, matching or not, so elements of type T at any depth
                // are found.
                childList.AddRange(GetChildObjects<T>(child));
            }
            // Empty when nothing below obj is of type T.
            return childList;
        }

        /// <summary>
        /// 将时间戳转换为时间字符串
        /// </summary>
        /// <param name="type">时间戳类别</param>
        /// <param name="timeStamp">时间戳</param>
        /// <returns>时间字符串</returns>
        public static string ConvertToTime(TimeStampType type, long timeStamp)
        {
            // The base is the Unix epoch, 1970-01-01 UTC; the sum is converted to local time with
            // the offset in force at that moment, so every result is a local-time string.
            System.DateTime time = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
            // Holds a tick count relative to the epoch. An enum value not handled below leaves it
            // at 0, which yields the epoch itself.
            long result = 0;
            switch (type)
            {
                // Seconds to ticks. 86400 gives 864,000,000,000 ticks, one day after the epoch.
                case TimeStampType.T10:
                    result = timeStamp * 10000000;
                    break;
                // Milliseconds to ticks. 1500 gives 15,000,000 ticks, 1.5 s after the epoch.
                case TimeStampType.T13:
                    result = timeStamp * 10000;
                    break;
                // T18 stamps are absolute ticks from year 1. Subtracting the tick count at the
                // Unix epoch makes them epoch-relative like the other two cases.
                case TimeStampType.T18:
                    // This subtraction undoes GetTimeStamp's T18 output, so the two round-trip.
                    result = timeStamp - 621355968000000000;
                    break;
            }
            // One tick is 100 ns. Negative results give times before the epoch.
            var l = new TimeSpan(result);
            // Adding to a UTC base and then calling ToLocalTime applies the machine's time zone
            // rules for that instant.
            time = time.Add(l).ToLocalTime();
            // The format has no fraction, so 1.5 s prints as the second it falls in.
            return time.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 得到时间戳
        /// </summary>
        /// <param name="type">时间戳类别</param>
        /// <returns></returns>
        public static string GetTimeStamp(TimeStampType type, DateTime time)
        {
            // Stays empty for an enum value not handled below.
            string result = "";
            switch (type)
            {
                case TimeStampType.T10:
                    // ToUniversalTime treats a time with Kind Unspecified as local. Integer
                    // division truncates, so 1.9 s after the epoch gives "1".
                    result = ((time.ToUniversalTime().Ticks - 621355968000000000) / 10000000).ToString();
                    break;
                case TimeStampType.T13:
                    // Milliseconds since the epoch; 1.5 s after the epoch gives "1500".
                    result = ((time.ToUniversalTime().Ticks - 621355968000000000) / 10000).ToString();
                    break;
                case TimeStampType.T18:
                    // Raw UTC ticks from year 1, with no epoch subtraction. ConvertToTime's T18
                    // case expects exactly this form.
                    result = time.ToUniversalTime().Ticks.ToString();
                    break;
            }
            // Returned as a decimal string, not a number.
            return result;
        }

        /// <summary>
        /// 复制List<><T>类
        /// </summary>
        /// <param name="originalList"></param>
        /// <returns></returns>
        public static List<HoleRow> CopyList(List<HoleRow> originalList)
        {
            //目标
            List<HoleRow> copiedList = new List<HoleRow>();
            //将其转换为数组
            var arr = originalList.ToArray();
            // Iterates over an array snapshot of the list. A null list throws at ToArray.
            foreach (HoleRow item in arr)
            {
                //克隆一个新的HoleRow
                HoleRow newWorkHour = item.Clone();
                //将它加入新的list中
                copiedList.Add(newWorkHour);
            }
            // The new list keeps the original order. How deep each copy goes is decided by
            // HoleRow.Clone.
            return copiedList;
        }

        /// <summary>
        /// 页面转图片
        /// </summary>
        /// <param name="element"></param>
        /// <param name="path"></param>
        public static void SaveImageToFile(UIElement element, string path)
        {
            // Starting values only; both branches below replace them.
            double width = 640;
            double height = 480;
            // A zero RenderSize means the element has not been laid out, so its declared Width and
            // Height are used instead. That branch expects a FrameworkElement; anything else makes
            // the cast null and the next line throw.
            if (element.RenderSize.Width == 0 || element.RenderSize.Height == 0)
            {
                // Declared sizes are in device-independent units, like RenderSize.
                width = (element as FrameworkElement).Width;
                height = (element as FrameworkElement).Height;
                Console.WriteLine("element.RenderSize.Width");
            }
            else
            {
                // A laid-out element is captured at its rendered size.
                width = element.RenderSize.Width;
                height = element.RenderSize.Height;
            }

            // Reads the system DPI from non-public static properties of SystemParameters by
            // reflection, one value for the horizontal axis and one for the vertical.
            int dpiX = (int)typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            int dpi = (int)typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);
            // Converts device-independent units to pixels at the system DPI. An 800 by 600 element
            // at 120 dpi becomes a 1000 by 750 bitmap.
            RenderTargetBitmap renderTargetBitmap = new RenderTargetBitmap((int)(width * dpiX / 96), (int)(height * dpi / 96), dpiX, dpi, PixelFormats.Pbgra32);
            // Renders the element's visual into the bitmap without showing anything on screen.
            renderTargetBitmap.Render(element);
            JpegBitmapEncoder jpegBitmapEncoder = new JpegBitmapEncoder();
            // Highest JPEG quality setting; the output format is JPEG whatever extension path has.
            jpegBitmapEncoder.QualityLevel = 100;
            BitmapFrame bfs = BitmapFrame.Create(renderTargetBitmap);
            jpegBitmapEncoder.Frames.Add(bfs);
            // FileMode.Create overwrites an existing file. The using block flushes and closes it
            // once the encoder finishes.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                jpegBitmapEncoder.Save(fs);
            }
        }

        /// <summary>
        /// 截图
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static System.Drawing.Bitmap Snapshot(int x, int y, int width, int height)
        {
            //实例一个BITMAP，用来保存界面捕获的图片
            System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            //实例一个GRAPHICS用来进行界面捕获
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
            {
                //截取界面
                g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(width, height), System.Drawing.CopyPixelOperation.SourceCopy);
            }
            // The bitmap holds the screen pixels from (x, y) over width by height, copied to its
            // own top-left corner. The caller owns it and must dispose it.
            return bmp;
        }

        /// <summary>
        /// Bitmap转BitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private static BitmapSource Bitmap2BitmapImage(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap allocates a new GDI bitmap handle that the garbage collector does not
            // track.
            IntPtr pointer = bitmap.GetHbitmap();
            // Wraps the handle as a WPF BitmapSource using the whole image and no extra scaling.
            BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(pointer, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // Frees the GDI handle once the BitmapSource exists. Without this, every call would
            // leak one GDI object until the process runs out.
            DeleteObject(pointer);
            // The returned source can be assigned directly to a WPF Image control.
            return bitmapSource;
        }

        /// <summary>
        /// BitmapSource put in image control
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="_width"></param>
        /// <param name="_height"></param>
        /// <returns></returns>
        public static BitmapSource makeSmallImage(string filePath, int _width, int _height)
        {
            // Any failure, such as a missing file, an unreadable format or a zero dimension in the
            // division below, is caught. The method then returns null instead of throwing.
            try
            {
                // Image.FromFile keeps the file locked while the image is open; the using block
                // releases it before returning.
                using (System.Drawing.Image myImageFile = System.Drawing.Image.FromFile(filePath))
                {
                    int sWidth = myImageFile.Width;              //获取原始图片的宽度    
                    int sHeight = myImageFile.Height;            //获取原始图片的高度    
                    int actualWidth, actualHeight;
                    // Compares aspect ratios as decimals so integer division does not flatten
                    // them. A zero _height or sHeight throws here and is caught.
                    if ((decimal)sWidth / (decimal)sHeight <= (decimal)_width / (decimal)_height)
                    {
                        actualWidth = _width;
                        // The source is narrower than the target box, so the width is fixed and
                        // the height grows to keep the proportions. A 1080 by 1920 image with a
                        // 400 by 300 target gives 400 by 711, using integer division.
                        actualHeight = _width * sHeight / sWidth;
                    }
                    else
                    {
                        // The source is wider, so the height is fixed. 1920 by 1080 into 400 by
                        // 300 gives 533 by 300. In both branches the result covers the box and may
                        // exceed it in one dimension.
                        actualWidth = _height * sWidth / sHeight;
                        actualHeight = _height;
                    }
                    // A new bitmap at the computed size; it is passed on to Bitmap2BitmapImage.
                    System.Drawing.Bitmap bitmap1 = new System.Drawing.Bitmap(actualWidth, actualHeight);
                    using (System.Drawing.Graphics graphic = System.Drawing.Graphics.FromImage(bitmap1))
                    {
                        // High-quality interpolation for scaling the image down.
                        graphic.InterpolationMode = InterpolationMode.High; //设置高质量插值法   
                        graphic.SmoothingMode = SmoothingMode.HighQuality; //设置高质量，低速度呈现平滑程度   
                        // Fills the canvas with black before drawing.
                        graphic.Clear(System.Drawing.Color.Black);       //清空画布并以黑色填充   
                        // Draws the whole source rectangle scaled into the whole target rectangle,
                        // so the image fills the bitmap with no cropping.
                        graphic.DrawImage(myImageFile, new System.Drawing.Rectangle(0, 0, actualWidth, actualHeight), new System.Drawing.Rectangle(0, 0, sWidth, sHeight), System.Drawing.GraphicsUnit.Pixel);
                        graphic.Dispose();
                    }
                    // Converts to a WPF BitmapSource; the GDI handle made during conversion is
                    // freed inside Bitmap2BitmapImage.
                    return Bitmap2BitmapImage(bitmap1);
                }
            }
            catch (Exception ex)
            {
                // Logs the path and message to debug output only; callers see just the null.
                System.Diagnostics.Debug.WriteLine("makeSmallImage失败:" + filePath + "  " + ex.Message);
                return null;
            }
        }
        #endregion 函数定义
    }
}
