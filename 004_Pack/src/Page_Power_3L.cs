/*
 * Shows three-phase power or energy readings in a table and in up to four time charts (L1, L2, L3
 * and total), keeping the last 60 snapshots for plotting. Device data arrives through UpdateData,
 * which ignores every function code except the page's current one. Power data is written into the
 * bound rows, while energy data is summed per phase into running totals that are divided by 3600
 * for display. Each processed update copies the rows into a rolling history, and DrawZedGraph
 * plots the selected row's history into the four point lists that the curves read from.
 * Toggle-button handlers switch between power and energy mode, rebuild the rows and grid columns,
 * and reset history and totals. The Run/Hold toggle freezes the displayed rows.
 */
namespace Pack
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using ZedGraph;

    /// <summary>
    /// Page_Power_3L.xaml 的互動邏輯
    /// </summary>
    public partial class Page_Power_3L : BasePage
    {
        /// <summary>
        /// Live table rows bound to listView1. InitData rebuilds them whenever a mode or view
        /// button is checked, and UpdateData overwrites their values in place.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<HoleRow> holeRows = new System.Collections.ObjectModel.ObservableCollection<HoleRow>();
        private MainWindow ownerWindow = null;
        /// <summary>
        /// Point lists for the L1, L2, L3 and total charts. The curves created in the constructor
        /// draw from these same lists, so DrawZedGraph clears and refills them instead of adding
        /// new curves.
        /// </summary>
        private PointPairList pData1 = new PointPairList();
        private PointPairList pData2 = new PointPairList();
        private PointPairList pData3 = new PointPairList();
        private PointPairList pData4 = new PointPairList();
        private LineItem myCurve1;
        private LineItem myCurve2;
        private LineItem myCurve3;
        private LineItem myCurve4;
        /// <summary>
        /// Drawing color taken from the DarkPenColor resource in UpdataColor and refreshed on every
        /// UpdateUI call.
        /// </summary>
        public System.Drawing.Color PenColor;
        /// <summary>
        /// Running per-phase sums of the absolute value of each energy sample, for W, VA and var on
        /// L1–L3. They grow across calls and are zeroed only when Energy mode is checked or the
        /// start button is clicked. UpdateData divides them by 3600 for display.
        /// </summary>
        private double totalKWL1 = 0;
        private double totalKVAL1 = 0;
        private double totalKVARL1 = 0;
        private double totalKWL2 = 0;
        private double totalKVAL2 = 0;
        private double totalKVARL2 = 0;
        private double totalKWL3 = 0;
        private double totalKVAL3 = 0;
        private double totalKVARL3 = 0;
        /// <summary>
        /// Origin of the current energy accumulation. UpdateData shows the time elapsed since it in
        /// lblSampleTime, and both reset points set it to now.
        /// </summary>
        private DateTime SampleTime = DateTime.Now;
        /// <summary>
        /// Tooltip that the page-level mouse move handler closes.
        /// </summary>
        private System.Windows.Controls.ToolTip tootip = new System.Windows.Controls.ToolTip();

        //一分鐘 每秒紀錄
        private int storageCount = 60;
        /// <summary>
        /// Rolling history of row snapshots, oldest first, capped at storageCount entries by
        /// AddStorageData. Each entry is the list produced by Common.CopyList at the time of its
        /// update. It is cleared whenever the mode changes or the start button is clicked.
        /// </summary>
        private List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        public double LastEnergy = 0;

        #region Init
        /// <summary>
        /// 初始化Page_Power_3L.xaml類別
        /// </summary>
        public Page_Power_3L(MainWindow mainWindow)
        {
            //綁定至ListView
            InitializeComponent();
            // Because the source is an observable collection, rows that InitData adds or removes
            // appear in the list without ItemsSource being reassigned.
            listView1.ItemsSource = this.holeRows;

            //初始化
            this.pageFunctionCode = FunctionCode.Power3LTotal;
            // The owner window is notified of mode changes in btnScopeV1_Checked.
            this.ownerWindow = mainWindow;
            // All four charts get the same base setup. After it, only chart 4 gets a visible X
            // axis here, and all charts use Common.FontSize4 until UpdataListView applies the
            // layout for the chosen view.
            Common.InitZedGraphInrush(zedControl1);
            Common.InitZedGraphInrush(zedControl2);
            Common.InitZedGraphInrush(zedControl3);
            Common.InitZedGraphInrush(zedControl4);

            this.zedControl4.GraphPane.XAxis.IsVisible = true;
            this.zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;
            this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize4;

            // The same 50-unit left and right spacing is applied to every pane, so the stacked
            // charts have matching margins.
            this.zedControl1.GraphPane.SpaceL = 50;
            this.zedControl2.GraphPane.SpaceL = 50;
            this.zedControl3.GraphPane.SpaceL = 50;
            this.zedControl4.GraphPane.SpaceL = 50;
            this.zedControl1.GraphPane.SpaceR = 50;
            this.zedControl2.GraphPane.SpaceR = 50;
            this.zedControl3.GraphPane.SpaceR = 50;
            this.zedControl4.GraphPane.SpaceR = 50;
            // Each curve is attached to its own point list. All of them start red and are
            // recolored from the ColorL1–ColorL4 resources by UpdateUI.
            myCurve1 = zedControl1.GraphPane.AddCurve("My Curve1", pData1, System.Drawing.Color.Red, SymbolType.None);
            myCurve2 = zedControl2.GraphPane.AddCurve("My Curve2", pData2, System.Drawing.Color.Red, SymbolType.None);
            myCurve3 = zedControl3.GraphPane.AddCurve("My Curve3", pData3, System.Drawing.Color.Red, SymbolType.None);
            myCurve4 = zedControl4.GraphPane.AddCurve("My Curve4", pData4, System.Drawing.Color.Red, SymbolType.None);
            // One handler serves all four charts and receives the chart under the mouse as sender.
            this.zedControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            this.zedControl2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            this.zedControl3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            this.zedControl4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ZedControl1_MouseMove);
            this.zedControl1.IsShowContextMenu = false;
            this.zedControl2.IsShowContextMenu = false;
            this.zedControl3.IsShowContextMenu = false;
            this.zedControl4.IsShowContextMenu = false;

            // This call must come after the curves are created, because UpdataColor sets their
            // colors and would fail on null curves.
            UpdateUI();
        }
        #endregion

        #region Method
        /// <summary>
        /// 初始化資料
        /// </summary>
        public void InitData()
        {
            // Rows are rebuilt from scratch, so every value returns to "---". The layout may no
            // longer match older history entries, and DrawZedGraph skips any entry that is too
            // short for the selected index.
            holeRows.Clear();

            //功率
            if (btnPower.IsChecked.GetValueOrDefault())
            {
                // Any per-phase view (V1–V4) gets nine power rows ending in PF and cosф, while V6
                // (total) gets only the first seven. Row order matters: the list's selected index
                // is used directly as the index into each stored snapshot.
                if (btnPowerV1.IsChecked.GetValueOrDefault() || btnPowerV2.IsChecked.GetValueOrDefault() || btnPowerV3.IsChecked.GetValueOrDefault() || btnPowerV4.IsChecked.GetValueOrDefault())
                {
                    holeRows.Add(new HoleRow { Name = "W", NickName = "KW", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA", NickName = "KVA", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "var", NickName = "Kvar", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA harm", NickName = "KVA Harm", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA unb", NickName = "kVA Unb", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "W fund", NickName = "KW fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA fund", NickName = "KVA fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "PF", NickName = "PF", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "cosф", NickName = "COSø", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                }
                if (btnPowerV6.IsChecked.GetValueOrDefault())
                {
                    holeRows.Add(new HoleRow { Name = "W", NickName = "KW", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA", NickName = "KVA", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "var", NickName = "Kvar", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA harm", NickName = "KVA Harm", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA unb", NickName = "kVA Unb", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "W fund", NickName = "KW fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                    holeRows.Add(new HoleRow { Name = "VA fund", NickName = "KVA fund", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                }
            }
            else//能量
            {
                // Energy mode always builds these five rows in this fixed order. UpdateData's
                // energy path switches on the row index, so rows 0, 1 and 2 receive the Wh, VAh
                // and varh totals. The NickName values are the keys matched against LineName in
                // incoming energy data.
                holeRows.Add(new HoleRow { Name = "Wh", NickName = "KW", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "VAh", NickName = "KVA", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                holeRows.Add(new HoleRow { Name = "varh", NickName = "Kvar", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" });
                // Only these two rows set ValueTotal. The index switch in UpdateData writes no
                // values for rows 3 and 4, only their TimeStamp when a match is found.
                holeRows.Add(new HoleRow { Name = "wh forw", NickName = "KVA Harm", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" , ValueTotal = "---" });
                holeRows.Add(new HoleRow { Name = "Wh rev", NickName = "kVA Unb", Value1 = "---", Value2 = "---", Value3 = "---", Value4 = "---" , ValueTotal = "---" });
            }
        }

        /// <summary>
        /// Updates are dropped unless code equals the page's current function code, which
        /// btnScopeV1_Checked switches between Power3LTotal and Energy3LTotal. data is expected to
        /// be a List of _7760Library.DataModel; the as-casts below give null for any other type.
        /// </summary>
        public override void UpdateData(FunctionCode code, object data, string msg)
        {
            if (this.pageFunctionCode == code)
            {
                // A single timestamp is shared by every row in this update, so all rows of one
                // snapshot plot at the same X position.
                DateTime now = DateTime.Now;
                switch (code)
                {
                    #region DataModel
                    case FunctionCode.Power3LTotal:
                        // In power mode nothing is recorded while btnRun is checked (its caption
                        // then shows the btnHold text), so history and charts pause together with
                        // the table.
                        if (this.btnRun.IsChecked == false)
                        {
                            #region 功率
                            List<_7760Library.DataModel> tempData = data as List<_7760Library.DataModel>;
                            for (int i = 0; i < holeRows.Count; i++)
                            {
                                // Common.FindData fills the row from the incoming list. A miss is
                                // only logged to the console, and the row still gets the new
                                // timestamp with the values it already had.
                                bool isFound = Common.FindData(tempData, holeRows[i]);
                                if (!isFound) { Console.WriteLine("Not found" + holeRows[i].NickName); }
                                holeRows[i].TimeStamp = now;
                            }
                            // The snapshot is stored before redrawing, so the chart includes this
                            // update.
                            AddStorageData(Common.CopyList(holeRows.ToList()));
                            DrawZedGraph();
                            #endregion
                        }
                        break;
                    case FunctionCode.Energy3LTotal://能量
                        List<_7760Library.DataModel> temp = data as List<_7760Library.DataModel>;
                        // Unlike power mode, energy is integrated in both states. This branch
                        // updates and charts the live rows, while the else branch keeps adding to
                        // the same totals on a copy, so the totals stay continuous across Hold.
                        if (this.btnRun.IsChecked == false)
                        {
                            TimeSpan ts = DateTime.Now.Subtract(SampleTime);
                            // The colons are escaped because a TimeSpan custom format treats an
                            // unescaped ':' as invalid. The hours are the total hours, so 25 h 3
                            // min displays as "25:03:00".
                            this.lblSampleTime.Content = ((int)ts.TotalHours).ToString("00") + ts.ToString("\\:mm\\:ss");
                            for (int i = 0; i < holeRows.Count; i++)
                            {
                                // Rows are matched by NickName against each entry's LineName. A
                                // row with no match is left untouched, including its timestamp.
                                _7760Library.DataModel dataModelTemp = temp.Find(o => o.LineName == holeRows[i].NickName);
                                if (dataModelTemp != null)
                                {
                                    holeRows[i].TimeStamp = now;
                                    // The index, not the name, decides which totals a row
                                    // receives, so this depends on the energy row order built by
                                    // InitData.
                                    switch (i)
                                    {
                                        //wh
                                        case 0:
                                            double L1KWData = 0;
                                            double L2KWData = 0;
                                            double L3KWData = 0;
                                            // A value that fails to parse leaves the sample at 0,
                                            // so it adds nothing to the total.
                                            double.TryParse(dataModelTemp.LAValue, out L1KWData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KWData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KWData);
                                            // Absolute values are summed, so negative readings
                                            // increase the total just as positive ones do. For
                                            // example, L1 readings of 1.5 and 2.5 give totalKWL1 =
                                            // 4.0, which displays as 4.0 / 3600 = 0.00111, or
                                            // "0.001".
                                            totalKWL1 = totalKWL1 + Math.Abs(L1KWData);
                                            totalKWL2 = totalKWL2 + Math.Abs(L2KWData);
                                            totalKWL3 = totalKWL3 + Math.Abs(L3KWData);

                                            // Both values are set: the double is plotted by
                                            // DrawZedGraph in energy mode, and the three-decimal
                                            // string is shown in the table.
                                            holeRows[i].Value1d = totalKWL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F3");

                                            holeRows[i].Value2d = totalKWL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F3");

                                            holeRows[i].Value3d = totalKWL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F3");

                                            // The total column is the sum of the three phase
                                            // totals over 3600. For example, totals of 4.0, 2.0
                                            // and 1.2 give 7.2 / 3600 = 0.002.
                                            holeRows[i].Value4d = (totalKWL1 + totalKWL2 + totalKWL3) / 3600;
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F3");
                                            break;
                                        //vah
                                        case 1:
                                            // The VA row is integrated the same way as the Wh row,
                                            // using its own three accumulators.
                                            double L1KVAData = 0;
                                            double L2KVAData = 0;
                                            double L3KVAData = 0;
                                            double.TryParse(dataModelTemp.LAValue, out L1KVAData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KVAData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KVAData);
                                            totalKVAL1 = totalKVAL1 + Math.Abs(L1KVAData);
                                            totalKVAL2 = totalKVAL2 + Math.Abs(L2KVAData);
                                            totalKVAL3 = totalKVAL3 + Math.Abs(L3KVAData);

                                            holeRows[i].Value1d = totalKVAL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F3");

                                            holeRows[i].Value2d = totalKVAL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F3");

                                            holeRows[i].Value3d = totalKVAL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F3");

                                            holeRows[i].Value4d = (totalKVAL1 + totalKVAL2 + totalKVAL3) / 3600;
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F3");
                                            break;
                                        //varh
                                        case 2:
                                            // The var row is integrated the same way, using the
                                            // var accumulators.
                                            double L1KVARData = 0;
                                            double L2KVARData = 0;
                                            double L3KVARData = 0;
                                            double.TryParse(dataModelTemp.LAValue, out L1KVARData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KVARData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KVARData);
                                            totalKVARL1 = totalKVARL1 + Math.Abs(L1KVARData);
                                            totalKVARL2 = totalKVARL2 + Math.Abs(L2KVARData);
                                            totalKVARL3 = totalKVARL3 + Math.Abs(L3KVARData);

                                            holeRows[i].Value1d = totalKVARL1 / 3600;
                                            holeRows[i].Value1 = holeRows[i].Value1d.ToString("F3");

                                            holeRows[i].Value2d = totalKVARL2 / 3600;
                                            holeRows[i].Value2 = holeRows[i].Value2d.ToString("F3");

                                            holeRows[i].Value3d = totalKVARL3 / 3600;
                                            holeRows[i].Value3 = holeRows[i].Value3d.ToString("F3");

                                            holeRows[i].Value4d = (totalKVARL1 + totalKVARL2 + totalKVARL3) / 3600;
                                            holeRows[i].Value4 = holeRows[i].Value4d.ToString("F3");
                                            break;
                                    }
                                }
                                else { }
                            }
                            // In this branch, history and chart are updated only from the live
                            // rows.
                            AddStorageData(Common.CopyList(holeRows.ToList()));
                            DrawZedGraph();
                        }
                        else
                        {
                            TimeSpan ts = DateTime.Now.Subtract(SampleTime);
                            // During Hold the rows are copied and only the copy receives the new
                            // totals, so the displayed table and lblSampleTime stay frozen while
                            // the accumulators keep growing.
                            List<HoleRow> holdRows = Common.CopyList(holeRows.ToList());
                            for (int i = 0; i < holdRows.Count; i++)
                            {
                                _7760Library.DataModel dataModelTemp = temp.Find(o => o.LineName == holdRows[i].NickName);
                                if (dataModelTemp != null)
                                {
                                    holdRows[i].TimeStamp = now;
                                    switch (i)
                                    {
                                        //wh
                                        case 0:
                                            double L1KWData = 0;
                                            double L2KWData = 0;
                                            double L3KWData = 0;
                                            double.TryParse(dataModelTemp.LAValue, out L1KWData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KWData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KWData);
                                            // These additions go into the same fields as the live
                                            // branch. After Hold is released, the next live update
                                            // shows totals that include the held period.
                                            totalKWL1 = totalKWL1 + Math.Abs(L1KWData);
                                            totalKWL2 = totalKWL2 + Math.Abs(L2KWData);
                                            totalKWL3 = totalKWL3 + Math.Abs(L3KWData);

                                            holdRows[i].Value1d = totalKWL1 / 3600;
                                            holdRows[i].Value1 = holdRows[i].Value1d.ToString("F3");

                                            holdRows[i].Value2d = totalKWL2 / 3600;
                                            holdRows[i].Value2 = holdRows[i].Value2d.ToString("F3");

                                            holdRows[i].Value3d = totalKWL3 / 3600;
                                            holdRows[i].Value3 = holdRows[i].Value3d.ToString("F3");

                                            holdRows[i].Value4d = (totalKWL1 + totalKWL2 + totalKWL3) / 3600;
                                            holdRows[i].Value4 = holdRows[i].Value4d.ToString("F3");
                                            break;
                                        //vah
                                        case 1:
                                            double L1KVAData = 0;
                                            double L2KVAData = 0;
                                            double L3KVAData = 0;
                                            double.TryParse(dataModelTemp.LAValue, out L1KVAData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KVAData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KVAData);
                                            totalKVAL1 = totalKVAL1 + Math.Abs(L1KVAData);
                                            totalKVAL2 = totalKVAL2 + Math.Abs(L2KVAData);
                                            totalKVAL3 = totalKVAL3 + Math.Abs(L3KVAData);

                                            holdRows[i].Value1d = totalKVAL1 / 3600;
                                            holdRows[i].Value1 = holdRows[i].Value1d.ToString("F3");

                                            holdRows[i].Value2d = totalKVAL2 / 3600;
                                            holdRows[i].Value2 = holdRows[i].Value2d.ToString("F3");

                                            holdRows[i].Value3d = totalKVAL3 / 3600;
                                            holdRows[i].Value3 = holdRows[i].Value3d.ToString("F3");

                                            holdRows[i].Value4d = (totalKVAL1 + totalKVAL2 + totalKVAL3) / 3600;
                                            holdRows[i].Value4 = holdRows[i].Value4d.ToString("F3");
                                            break;
                                        //varh
                                        case 2:
                                            double L1KVARData = 0;
                                            double L2KVARData = 0;
                                            double L3KVARData = 0;
                                            double.TryParse(dataModelTemp.LAValue, out L1KVARData);
                                            double.TryParse(dataModelTemp.LBValue, out L2KVARData);
                                            double.TryParse(dataModelTemp.LCValue, out L3KVARData);
                                            totalKVARL1 = totalKVARL1 + Math.Abs(L1KVARData);
                                            totalKVARL2 = totalKVARL2 + Math.Abs(L2KVARData);
                                            totalKVARL3 = totalKVARL3 + Math.Abs(L3KVARData);

                                            holdRows[i].Value1d = totalKVARL1 / 3600;
                                            holdRows[i].Value1 = holdRows[i].Value1d.ToString("F3");

                                            holdRows[i].Value2d = totalKVARL2 / 3600;
                                            holdRows[i].Value2 = holdRows[i].Value2d.ToString("F3");

                                            holdRows[i].Value3d = totalKVARL3 / 3600;
                                            holdRows[i].Value3 = holdRows[i].Value3d.ToString("F3");

                                            holdRows[i].Value4d = (totalKVARL1 + totalKVARL2 + totalKVARL3) / 3600;
                                            holdRows[i].Value4 = holdRows[i].Value4d.ToString("F3");
                                            break;
                                    }
                                }
                                else { }
                            }
                            // The held copy still enters the rolling history, but DrawZedGraph is
                            // not called, so the charts catch up only on the next redraw, such as
                            // a selection change or the next live update.
                            AddStorageData(holdRows.ToList());
                        }
                        break;
                        #endregion
                }
            }
        }

        /// <summary>
        /// Keeps at most storageCount (60) snapshots as a first-in, first-out window. With 60
        /// stored, adding the 61st removes index 0 first, so the count stays at 60 and the oldest
        /// snapshot is dropped.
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
        /// Rebuilds all four curves from the history of the row selected in listView1. Each stored
        /// snapshot adds one point per chart, with the row's TimeStamp as X and its Value1–Value4
        /// as Y. With no selection, the method only selects the first row, if there is one.
        /// </summary>
        public void DrawZedGraph()
        {
            // The lists are emptied first because the whole window is replotted from storageData
            // on every call.
            pData1.Clear();
            pData2.Clear();
            pData3.Clear();
            pData4.Clear();
            if (this.listView1.SelectedIndex != -1)
            {
                int index = this.listView1.SelectedIndex;
                foreach (var item in storageData)
                {
                    // A snapshot taken under a shorter row layout, such as five energy rows while
                    // power row 7 is selected, has no entry at this index and is skipped.
                    if (index >= item.Count) { continue; }
                    HoleRow holeRow = item[index];
                    XDate xdata = new XDate(holeRow.TimeStamp);
                    //功率
                    if (btnPower.IsChecked.GetValueOrDefault())
                    {
                        double Temp = 0;
                        double.TryParse(holeRow.Value1, out Temp);
                        pData1.Add(new PointPair(xdata, Temp));
                        double.TryParse(holeRow.Value2, out Temp);
                        pData2.Add(new PointPair(xdata, Temp));
                        double.TryParse(holeRow.Value3, out Temp);
                        pData3.Add(new PointPair(xdata, Temp));
                        double.TryParse(holeRow.Value4, out Temp);
                        pData4.Add(new PointPair(xdata, Temp));
                    }
                    else
                    {
                        pData1.Add(new PointPair(xdata, holeRow.Value1d));
                        pData2.Add(new PointPair(xdata, holeRow.Value2d));
                        pData3.Add(new PointPair(xdata, holeRow.Value3d));
                        pData4.Add(new PointPair(xdata, holeRow.Value4d));
                    }
                }
                // Y limits change only when there are points; otherwise the previous scale stays.
                if (pData1.Count != 0)
                {
                    this.zedControl1.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(this.pData1);
                    this.zedControl1.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(this.pData1);
                    this.zedControl2.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(this.pData2);
                    this.zedControl2.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(this.pData2);

                    this.zedControl3.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(this.pData3);
                    this.zedControl3.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(this.pData3);

                    this.zedControl4.GraphPane.YAxis.Scale.Max = Common.GetYScalMax(this.pData4);
                    this.zedControl4.GraphPane.YAxis.Scale.Min = Common.GetYScalMin(this.pData4);
                }
                // These are the defaults when nothing is plotted: a window from now to
                // storageCount + 1 seconds ahead.
                var xDataRangeStart = new XDate(DateTime.Now);
                var xDataRangeEnd = new XDate(DateTime.Now.AddSeconds(storageCount + 1));

                if (storageData.Count != 0 && pData1.Count != 0)
                {
                    // While the history is still filling, the axis is pinned to the first point,
                    // from 1 s before it to 60 s after it. For a first point at t the range is t−1
                    // s to t+60 s, so new points move left to right across a fixed 61-second span.
                    // XDate is a struct and AddSeconds shifts the local value in place.
                    if (storageData.Count < storageCount)
                    {
                        xDataRangeStart = new XDate(this.pData1[0].X);
                        xDataRangeEnd = new XDate(this.pData1[0].X);
                        xDataRangeEnd.AddSeconds(storageCount);

                        xDataRangeStart.AddSeconds(-1);
                    }
                    else
                    {
                        // Once the history is full, the axis spans exactly the first to the last
                        // stored point and scrolls as old snapshots drop off.
                        xDataRangeStart = new XDate(this.pData1[0].X);
                        xDataRangeEnd = new XDate(this.pData1[this.pData1.Count - 1].X);
                    }
                }
                // All four charts share the same X range, so points from one snapshot line up
                // vertically.
                this.zedControl1.GraphPane.XAxis.Scale.Min = (double)xDataRangeStart;
                this.zedControl1.GraphPane.XAxis.Scale.Max = (double)xDataRangeEnd;
                this.zedControl2.GraphPane.XAxis.Scale.Min = (double)xDataRangeStart;
                this.zedControl2.GraphPane.XAxis.Scale.Max = (double)xDataRangeEnd;
                this.zedControl3.GraphPane.XAxis.Scale.Min = (double)xDataRangeStart;
                this.zedControl3.GraphPane.XAxis.Scale.Max = (double)xDataRangeEnd;
                this.zedControl4.GraphPane.XAxis.Scale.Min = (double)xDataRangeStart;
                this.zedControl4.GraphPane.XAxis.Scale.Max = (double)xDataRangeEnd;

                // AxisChange recomputes the axis layout from the new scale values before Refresh
                // repaints.
                this.zedControl1.AxisChange();
                this.zedControl1.Refresh();
                this.zedControl2.AxisChange();
                this.zedControl2.Refresh();
                this.zedControl3.AxisChange();
                this.zedControl3.Refresh();
                this.zedControl4.AxisChange();
                this.zedControl4.Refresh();
            }
            else
            {
                // This only makes a row active for later draws; nothing is plotted in this call.
                if (listView1.Items.Count != 0)
                { this.listView1.SelectedIndex = 0; }
            }
        }
        #endregion

        #region UI_Event
        /// <summary>
        /// Shared Checked handler for the mode buttons (btnPower, btnEnergy) and the view buttons
        /// (btnPowerV1–V6), dispatched on the sender's Name. Every path first rebuilds the rows
        /// with InitData and leaves Hold by unchecking btnRun. sender must be a FrameworkElement;
        /// any other type makes the cast null and reading Name throws.
        /// </summary>
        private void btnScopeV1_Checked(object sender, RoutedEventArgs e)
        {
            InitData();
            btnRun.IsChecked = false;
            FrameworkElement ButonClick = sender as FrameworkElement;
            switch (ButonClick.Name)
            {
                // V1 shows all three phases side by side, while every other view button gets the
                // single-column layout.
                case "btnPowerV1":
                    UpdataListView(3);
                    break;
                case "btnPowerV2":
                    UpdataListView(1);
                    break;
                case "btnPowerV3":
                    UpdataListView(1);
                    break;
                case "btnPowerV4":
                    UpdataListView(1);
                    break;
                case "btnPowerV5":
                    UpdataListView(1);
                    break;
                case "btnPowerV6":
                    UpdataListView(1);
                    break;
                case "btnPower":
                    // Switching mode discards the history and sends incoming updates to the power
                    // function code. Checking btnPowerV1 selects the three-phase view, and the
                    // sample-time controls are hidden because they apply only to energy.
                    this.storageData.Clear();
                    this.pageFunctionCode = FunctionCode.Power3LTotal;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnPowerV1);
                    this.btnPowerV1.IsChecked = true;
                    lblPower.Content = this.FindResource("TitlePower") as string;
                    this.borderSampleTime.Visibility = Visibility.Collapsed;
                    this.lblSampleTime.Visibility = Visibility.Collapsed;
                    this.lblSampleTime.Content = "00:00:00";
                    this.btnStrat.Visibility = Visibility.Collapsed;
                    break;
                case "btnEnergy":
                    this.storageData.Clear();
                    this.pageFunctionCode = FunctionCode.Energy3LTotal;
                    this.ownerWindow.UpdateStatus(MainWindow.NotifyType.btnEnergyV1);
                    lblPower.Content = this.FindResource("TitleEnergy") as string;
                    // Energy mode starts from zero totals and a fresh SampleTime, so accumulation
                    // restarts every time Energy is checked.
                    totalKVAL1 = totalKVAL2 = totalKVAL3 = totalKVARL1 = totalKVARL2 = totalKVARL3 = totalKWL1 = totalKWL2 = totalKWL3 = 0;
                    SampleTime = DateTime.Now;
                    this.borderSampleTime.Visibility = Visibility.Visible;
                    this.lblSampleTime.Visibility = Visibility.Visible;
                    this.lblSampleTime.Content = "00:00:00";
                    this.btnStrat.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the grid columns and chart layout for a single-column view (number 1) or a
        /// three-phase view (number 3); any other number leaves the grid with no columns. Clearing
        /// the selection means the next DrawZedGraph call selects row 0 before anything is plotted.
        /// </summary>
        private void UpdataListView(int number)
        {
            UpdateUI();
            listView1.SelectedIndex = -1;
            System.Windows.Controls.GridView aGridView = this.listView1.View as System.Windows.Controls.GridView;
            aGridView.Columns.Clear();
            switch (number)
            {
                case 1:
                    // The name column is 100 wide and the value column 400, the same 500 total as
                    // the three-phase layout (100 + 133 + 133 + 134).
                    GridViewColumn gvc1 = new GridViewColumn();
                    gvc1.Header = "";
                    gvc1.Width = 100;
                    gvc1.DisplayMemberBinding = new Binding("Name");
                    GridViewColumn gvc2 = new GridViewColumn();
                    // The checked view button decides which Value property the column shows and
                    // which chart row takes all the height; the other chart rows collapse to 0
                    // pixels. These checks are independent ifs, so with several buttons checked
                    // the last matching block wins. With none matched, as for V5, the column gets
                    // no header or binding and the chart layout stays as it was.
                    if (btnPowerV2.IsChecked.GetValueOrDefault())
                    {
                        gvc2.Header = "L1";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value1");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                        GridL1.Height = new GridLength(1, GridUnitType.Star);
                        GridL2.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                        this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;

                        // Only the visible chart shows its X axis and scale labels.
                        this.zedControl1.GraphPane.XAxis.IsVisible = true;
                        this.zedControl2.GraphPane.XAxis.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.IsVisible = false;

                        this.zedControl1.GraphPane.XAxis.Scale.IsVisible = true;
                        this.zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl1.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                    }
                    if (btnPowerV3.IsChecked.GetValueOrDefault())
                    {
                        gvc2.Header = "L2";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value2");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                        GridL1.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL2.Height = new GridLength(1, GridUnitType.Star);
                        GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                        this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;

                        this.zedControl1.GraphPane.XAxis.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.IsVisible = true;
                        this.zedControl3.GraphPane.XAxis.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.IsVisible = false;

                        this.zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.Scale.IsVisible = true;
                        this.zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                    }
                    if (btnPowerV4.IsChecked.GetValueOrDefault())
                    {
                        gvc2.Header = "L3";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value3");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;
                        GridL1.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL2.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL3.Height = new GridLength(1, GridUnitType.Star);
                        GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                        this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;

                        this.zedControl1.GraphPane.XAxis.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.IsVisible = true;
                        this.zedControl4.GraphPane.XAxis.IsVisible = false;

                        this.zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                        this.zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                    }
                    if (btnPowerV6.IsChecked.GetValueOrDefault())
                    {
                        gvc2.Header = "Total";
                        gvc2.Width = 400;
                        gvc2.DisplayMemberBinding = new Binding("Value4");
                        gvc2.HeaderContainerStyle = this.FindResource("GridViewColumnHeader4") as Style;
                        GridL1.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL2.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL3.Height = new GridLength(0, GridUnitType.Pixel);
                        GridL4.Height = new GridLength(1, GridUnitType.Star);

                        this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                        this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize1;

                        this.zedControl1.GraphPane.XAxis.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.IsVisible = true;

                        this.zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl3.GraphPane.XAxis.Scale.IsVisible = false;
                        this.zedControl4.GraphPane.XAxis.Scale.IsVisible = true;
                        this.zedControl4.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize1;
                    }
                    aGridView.Columns.Add(gvc1);
                    aGridView.Columns.Add(gvc2);
                    break;
                // Three-phase view: the L1–L3 columns and charts 1–3 share the height equally, and
                // the total chart is collapsed.
                case 3:
                    GridViewColumn gvc3 = new GridViewColumn();
                    gvc3.Header = "";
                    gvc3.Width = 100;
                    gvc3.DisplayMemberBinding = new Binding("Name");
                    GridViewColumn gvc4 = new GridViewColumn();
                    gvc4.Header = "L1";
                    gvc4.Width = 133;
                    gvc4.DisplayMemberBinding = new Binding("Value1");
                    gvc4.HeaderContainerStyle = this.FindResource("GridViewColumnHeader1") as Style;
                    GridViewColumn gvc5 = new GridViewColumn();
                    gvc5.Header = "L2";
                    gvc5.Width = 133;
                    gvc5.DisplayMemberBinding = new Binding("Value2");
                    gvc5.HeaderContainerStyle = this.FindResource("GridViewColumnHeader2") as Style;
                    GridViewColumn gvc6 = new GridViewColumn();
                    gvc6.Header = "L3";
                    gvc6.Width = 134;
                    gvc6.DisplayMemberBinding = new Binding("Value3");
                    gvc6.HeaderContainerStyle = this.FindResource("GridViewColumnHeader3") as Style;

                    aGridView.Columns.Add(gvc3);
                    aGridView.Columns.Add(gvc4);
                    aGridView.Columns.Add(gvc5);
                    aGridView.Columns.Add(gvc6);

                    GridL1.Height = new GridLength(1, GridUnitType.Star);
                    GridL2.Height = new GridLength(1, GridUnitType.Star);
                    GridL3.Height = new GridLength(1, GridUnitType.Star);
                    GridL4.Height = new GridLength(0, GridUnitType.Pixel);

                    this.zedControl1.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                    this.zedControl2.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                    this.zedControl3.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                    this.zedControl4.GraphPane.YAxis.Scale.FontSpec.Size = (float)Common.FontSize3;

                    // Charts 1–3 keep their X axes, but only chart 3 shows scale labels, so the
                    // time labels appear once for the stack.
                    this.zedControl1.GraphPane.XAxis.IsVisible = true;
                    this.zedControl2.GraphPane.XAxis.IsVisible = true;
                    this.zedControl3.GraphPane.XAxis.IsVisible = true;
                    this.zedControl4.GraphPane.XAxis.IsVisible = false;

                    this.zedControl1.GraphPane.XAxis.Scale.IsVisible = false;
                    this.zedControl2.GraphPane.XAxis.Scale.IsVisible = false;
                    this.zedControl3.GraphPane.XAxis.Scale.IsVisible = true;
                    this.zedControl4.GraphPane.XAxis.Scale.IsVisible = false;
                    this.zedControl3.GraphPane.XAxis.Scale.FontSpec.Size = (float)Common.FontSize3;
                    break;
            }
        }

        /// <summary>
        /// The page starts by checking btnPower, so its starting state comes from the same Checked
        /// path as a user click.
        /// </summary>
        private void BasePage_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnPower.IsChecked = true;
        }

        /// <summary>
        /// Any change of selected row replots the charts from that row's history.
        /// </summary>
        private void listView1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            DrawZedGraph();
        }

        /// <summary>
        /// The checked state of btnRun means Hold. The caption switches to the btnHold text, and
        /// UpdateData stops updating the live rows while it stays checked.
        /// </summary>
        private void btnRun_Checked(object sender, RoutedEventArgs e)
        {
            this.btnRun.Content = this.FindResource("btnHold") as string;
        }

        private void btnRun_Unchecked(object sender, RoutedEventArgs e)
        {
            this.btnRun.Content = this.FindResource("btnRun") as string;
        }

        /// <summary>
        /// Restarts energy accumulation by clearing Hold, the history and all nine totals, and by
        /// resetting the elapsed-time origin. The caption changes to the btnReset text after the
        /// first click.
        /// </summary>
        private void btnStrat_Click(object sender, RoutedEventArgs e)
        {
            this.btnRun.IsChecked = false;
            this.lblSampleTime.Content = "00:00:00";
            this.storageData.Clear();
            this.btnStrat.Content = this.FindResource("btnReset") as string;
            SampleTime = DateTime.Now;
            totalKVAL1 = totalKVAL2 = totalKVAL3 = totalKVARL1 = totalKVARL2 = totalKVARL3 = totalKWL1 = totalKWL2 = totalKWL3 = 0;

        }


        private void ZedControl1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.zedControl1.CreateGraphics().Dispose();
            this.zedControl2.CreateGraphics().Dispose();
            this.zedControl3.CreateGraphics().Dispose();
            this.zedControl4.CreateGraphics().Dispose();
            // All four charts are repainted from their current data before DrawLine is called with
            // the chart that raised the event.
            this.zedControl1.Refresh();
            this.zedControl2.Refresh();
            this.zedControl3.Refresh();
            this.zedControl4.Refresh();

            DrawLine(sender, e);
        }

        private void btnHide_Checked(object sender, RoutedEventArgs e)
        {
            // Checking btnHide collapses the meter grid, and unchecking it restores the grid.
            this.gridMeter.Visibility = Visibility.Collapsed;
        }

        private void btnHide_Unchecked(object sender, RoutedEventArgs e)
        {
            this.gridMeter.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Called from the constructor and from UpdataListView. It rebuilds the configuration label
        /// from Common.configVnom, configFreq and configWiring, then reapplies the curve and chart
        /// colors.
        /// </summary>
        public override void UpdateUI()
        {
            base.UpdateUI();
            lblConfig.Content = string.Format("{0} {1} {2}", Common.configVnom, Common.configFreq, Common.configWiring);
            UpdataColor();
            UpdataZedGraphColor();
        }

        /// <summary>
        /// Converts the brush colors from resources into the System.Drawing colors that ZedGraph
        /// curves use, copying alpha, red, green and blue one channel at a time. Each resource must
        /// be a SolidColorBrush; otherwise the as-cast gives null and reading its Color throws.
        /// </summary>
        public void UpdataColor()
        {
            SolidColorBrush SPL1 = this.FindResource("ColorL1") as SolidColorBrush;
            SolidColorBrush SPL2 = this.FindResource("ColorL2") as SolidColorBrush;
            SolidColorBrush SPL3 = this.FindResource("ColorL3") as SolidColorBrush;
            SolidColorBrush SPL4 = this.FindResource("ColorL4") as SolidColorBrush;
            System.Drawing.Color L1 = System.Drawing.Color.FromArgb(SPL1.Color.A, SPL1.Color.R, SPL1.Color.G, SPL1.Color.B);
            System.Drawing.Color L2 = System.Drawing.Color.FromArgb(SPL2.Color.A, SPL2.Color.R, SPL2.Color.G, SPL2.Color.B);
            System.Drawing.Color L3 = System.Drawing.Color.FromArgb(SPL3.Color.A, SPL3.Color.R, SPL3.Color.G, SPL3.Color.B);
            System.Drawing.Color Total = System.Drawing.Color.FromArgb(SPL4.Color.A, SPL4.Color.R, SPL4.Color.G, SPL4.Color.B);
            this.myCurve1.Color = L1;
            this.myCurve2.Color = L2;
            this.myCurve3.Color = L3;
            this.myCurve4.Color = Total;

            SolidColorBrush LinePenColor = this.FindResource("DarkPenColor") as SolidColorBrush;
            this.PenColor = System.Drawing.Color.FromArgb(LinePenColor.Color.A, LinePenColor.Color.R, LinePenColor.Color.G, LinePenColor.Color.B);
        }

        /// <summary>
        /// Reapplies Common's chart color setup to each of the four controls.
        /// </summary>
        public void UpdataZedGraphColor()
        {
            Common.InitZedGraphColorInrush(this.zedControl1);
            Common.InitZedGraphColorInrush(this.zedControl2);
            Common.InitZedGraphColorInrush(this.zedControl3);
            Common.InitZedGraphColorInrush(this.zedControl4);
        }

        #endregion

        private void BasePage_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Any mouse movement over the page closes the tooltip.
            tootip.IsOpen = false;
        }
    }
}
