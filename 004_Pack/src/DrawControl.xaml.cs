/*
 * Shows a window of time-stamped rows from several series as stacked OxyPlot charts, with a
 * time-axis strip above them, a DataGrid of the same values and a cursor that follows clicks and
 * drags. Draw works out the window from storageData[0] and DataPosition. DrawDateChart then builds
 * the time strip, and FilterDataTest rebuilds one CurveControl per shown config and fills
 * holeRow2s with four values per chart. DrawSupLine places the cursor. The caller must set
 * holeRow2s, dataTableAll, storageData and dataGraphConfigs before Draw runs. StartIndex,
 * ShowNumber and SelectIndex are shared state that the drawing methods and the mouse handlers all
 * read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using PQ;

namespace Pack
{
    public partial class DrawControl : UserControl
    {
        /// <summary>
        /// Rows behind the data grid. FilterDataTest clears and refills it, and drawDataTable binds
        /// dataTableAll to it. It must be assigned before Draw, because FilterDataTest calls Clear
        /// on it.
        /// </summary>
        public ObservableCollection<HoleRow2> holeRow2s;
        /// <summary>
        /// Assigned from outside. Draw unbinds it, drawDataTable rebuilds its columns, and the
        /// mouse handlers move its selection.
        /// </summary>
        public DataGrid dataTableAll;
        /// <summary>
        /// One list per series. The first list sets the time range and row count for the strip and
        /// every chart. FilterDataTest finds each other series by the Name of its first row.
        /// </summary>
        public  List<List<HoleRow>> storageData = new List<List<HoleRow>>();
        /// <summary>
        /// Decides which series get a chart, in list order. Only entries with IsShowGraph set
        /// produce a chart and four table slots.
        /// </summary>
        public List<DataGraphConfig> dataGraphConfigs = new List<DataGraphConfig>();
        /// <summary>
        /// Index in storageData[0] of the first shown row, computed by Draw and read by
        /// DrawDateChart and FilterDataTest.
        /// </summary>
        public  int StartIndex = 0;
        /// <summary>
        /// Number of rows shown. Draw clamps it to the row count of storageData[0]. It is also the
        /// number of rows FilterDataTest creates in holeRow2s.
        /// </summary>
        public  int ShowNumber = 100;
        /// <summary>
        /// Position of the selected point within the shown window, not an index into storageData.
        /// It drives the cursor line and the selected grid row.
        /// </summary>
        public  int SelectIndex = 0;
        /// <summary>
        /// Window position as a percentage of the row count. For example, 25 with 400 rows gives
        /// StartIndex 100 in Draw.
        /// </summary>
        public double DataPosition = 0;



        private DateTime StartDate = DateTime.Now;
        private DateTime EndDate = DateTime.Now;
        /// <summary>
        /// Row count of storageData[0], set by Draw and used to clamp the window.
        /// </summary>
        public  int AllDateCount = 0;
        public  int ShowDateCount = 0;
        private DateTime ShowStartDate = DateTime.Now;

        private DateTime ShowEndDate = DateTime.Now;
        public DrawControl()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Needs storageData to hold at least one non-empty series, since storageData[0][0] is read
        /// before anything else.
        /// </summary>
        public void Draw()
        {
            //根据storageData的数据获取总时间和输出时间 开始时间结束时间
            StartDate = storageData[0][0].TimeStamp;
            EndDate = storageData[0].Last().TimeStamp;
            //判断是数据个数是否大于帧数，如果大于计算输出开始索引和输出开始结束时间
            AllDateCount = storageData[0].Count;

            // The cast truncates toward zero. With 400 rows and DataPosition 25 this gives 100.
            StartIndex = (int)(AllDateCount * DataPosition * 0.01);
            //如果总输出数大于总数的data数 则取总数，即为总数
            ShowNumber = ShowNumber > AllDateCount ? AllDateCount : ShowNumber;

            //如果开始索引加上需要输出的总数大于总数 则返回之前数据
            if (AllDateCount < StartIndex + ShowNumber)
            {
                // Pulls the window back so it ends on the last row. With 1000 rows, DataPosition
                // 95 and ShowNumber 100, StartIndex is first 950, the window would end at 1050, so
                // StartIndex becomes 900 and rows 900 to 999 are shown. With 60 rows, ShowNumber
                // is already 60 and StartIndex drops to 0.
                StartIndex = AllDateCount - ShowNumber < 0 ? 0 : AllDateCount - ShowNumber;
                ShowNumber = ShowNumber < AllDateCount ? ShowNumber : AllDateCount;
            }

            // Leaves the grid unbound while FilterDataTest clears and refills holeRow2s.
            // drawDataTable binds it again from CurveControl_Loaded once a chart has loaded.
            dataTableAll.ItemsSource = null;
            // The strip and the charts both read the StartIndex and ShowNumber fields just
            // computed, so these calls must come after the clamping above.
            DrawDateChart();
            FilterDataTest(StartIndex, ShowNumber);
            // Does nothing when no chart is shown. It runs again from CurveControl_Loaded for each
            // new chart.
            DrawSupLine();
        }

        /// <summary>
        /// Builds the time strip in plotViewTime over rows StartIndex to StartIndex + ShowNumber -
        /// 1 of storageData[0]. Without Draw's clamping first, those indexes can run past the end
        /// of the list.
        /// </summary>
        public void DrawDateChart()
        {
            //把需要观察的data 在时间轴上体现出来
            System.Drawing.Color labelColor2 = System.Drawing.Color.FromArgb(163, 163, 163);
            System.Drawing.Color backColor2 = System.Drawing.Color.FromArgb(22, 22, 22);
            System.Drawing.Color gridColor2 = System.Drawing.Color.FromArgb(44, 45, 50);
            // Light-theme colours replace the dark defaults. FilterDataTest picks its colours the
            // same way, so the strip and the charts always share a palette.
            if(!Common.IsDarkMode)
            {
                labelColor2 = System.Drawing.Color.FromArgb(51, 51, 51);
                backColor2 = System.Drawing.Color.FromArgb(241, 242, 247);
                gridColor2 = System.Drawing.Color.FromArgb(229, 229, 229);
            }


            // The left and right margins of 50 and 40 match the charts built in FilterDataTest, so
            // this time axis spans the same width as their plot areas.
            var customModel = new PlotModel()
            {
                PlotMargins = new OxyThickness(50, 40, 40, 0),
                Background = OxyColor.FromRgb(backColor2.R, backColor2.G, backColor2.B),
                //去掉绘图区域边框
                PlotAreaBorderThickness = new OxyThickness(0, 0, 0, 0),

            };


            var lineSeries = new LineSeries()
            {
                Title = "Series 2",
                MarkerType = MarkerType.Circle,

                TextColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B)
            };

            // The series stays hidden. Its points carry the shown timestamps but draw nothing,
            // because the axis range is set explicitly below.
            lineSeries.IsVisible = false;


            String startDate = storageData[0][StartIndex].TimeStamp.ToString("yyyy/MM/dd HH:mm:ss");

            DateTime startDateTime = DateTime.Parse(storageData[0][StartIndex].TimeStamp.ToString("yyyy/MM/dd HH:mm:ss"));
            DateTime endDateTime = DateTime.Parse(storageData[0][StartIndex + ShowNumber - 1].TimeStamp.AddSeconds(1).ToString("yyyy/MM/dd HH:mm:ss"));

            // X is the row's timestamp and Y its position in the window, so point k stands for row
            // StartIndex + k.
            for (double i = 0; i < ShowNumber; i++)
            {
                lineSeries.Points.Add(new DataPoint(DateTimeAxis.ToDouble(storageData[0][StartIndex + (int)i].TimeStamp), i));
            }
            customModel.Series.Add(lineSeries);


            var customDateAxis = new DateTimeAxis
            {
                Position = AxisPosition.Top,
            };

            //控制x轴最小最大值

            customDateAxis.Minimum = DateTimeAxis.ToDouble(storageData[0][StartIndex].TimeStamp);
            // The range runs from the first to the last shown timestamp. Each chart's date axis in
            // FilterDataTest uses the same pair, so the strip and the charts share one x range.
            customDateAxis.Maximum = DateTimeAxis.ToDouble(storageData[0][StartIndex + ShowNumber - 1].TimeStamp);
            // 格式化方式
            customDateAxis.StringFormat = "yyyy/MM/dd\r\nHH:mm:ss";
            //设置刻度颜色
            customDateAxis.MajorGridlineColor = OxyColor.FromRgb(gridColor2.R, gridColor2.G, gridColor2.B);
            customDateAxis.TextColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B);
            customDateAxis.TicklineColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B);
            // Zoom and pan are off so the strip stays fixed to the window Draw chose. The chart
            // axes are set the same way.
            customDateAxis.IsZoomEnabled = false;
            customDateAxis.IsPanEnabled = false;

            //// 设置x轴的间距
            customDateAxis.IntervalLength = 100;

            // The axis placed at the top carries two-line labels (date, then time), and
            // IntervalLength sets roughly 100 pixels between major ticks.
            customModel.Axes.Add(customDateAxis);

            plotViewTime.Model = customModel;
        }


        /// <summary>
        /// Rebuilds every chart and all table rows. The parameters choose which rows of each series
        /// are plotted. The date-axis range and the number of table rows come from the StartIndex
        /// and ShowNumber fields; Draw passes those same values.
        /// </summary>
        public void FilterDataTest(int startIndex, int showNum)
        {


            System.Drawing.Color labelColor2 = System.Drawing.Color.FromArgb(163, 163, 163);
            System.Drawing.Color backColor2 = System.Drawing.Color.FromArgb(22, 22, 22);
            System.Drawing.Color gridColor2 = System.Drawing.Color.FromArgb(44, 45, 50);
            if (!Common.IsDarkMode)
            {
                labelColor2 = System.Drawing.Color.FromArgb(51, 51, 51);
                backColor2 = System.Drawing.Color.FromArgb(241, 242, 247);
                gridColor2 = System.Drawing.Color.FromArgb(229, 229, 229);
            }

            // When gridGraph is absent, nothing is rebuilt and holeRow2s keeps its old rows.
            if (this.gridGraph == null)
                return;
            this.gridGraph.Children.Clear();
            this.gridGraph.RowDefinitions.Clear();

            int endIndex = 0;
            int count = 0;
            int showGraph = 0;
            // showGraph sizes the table arrays at four slots per shown chart. For example, three
            // shown configs give twelve slots per row.
            for (int i = 0; i < dataGraphConfigs.Count; i++)
            {
                if (dataGraphConfigs[i].IsShowGraph)
                {
                    showGraph++;
                }
            }

            holeRow2s.Clear();
            // All ShowNumber rows are created before any chart is built, so each chart writes its
            // own four-slot block into the same rows.
            for (int i = 0; i < ShowNumber; i++)
            {

                HoleRow2 holeRow2 = new HoleRow2()
                {
                    StrValue = new string[4 * showGraph],
                    Value1d = new double[4 * showGraph],
            };

            holeRow2s.Add(holeRow2);
            } 

            int firstIndex = startIndex;
            for (int j = 0; j < dataGraphConfigs.Count; j++)
            {
                if (dataGraphConfigs[j].IsShowGraph)
                {

                    // Each chart takes two grid rows: the chart at 2 * count and its splitter at 2
                    // * count + 1.
                    gridGraph.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
                    // 添加分割线的 RowDefinition
                    gridGraph.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });


                    string strName = dataGraphConfigs[j].Name;
                    // Matches on the Name of a series' first row. Every series searched must be
                    // non-empty, and a match must exist; otherwise reading Count on the null
                    // result throws.
                    List<HoleRow> filteredData = storageData.Find(o => o[0].Name == strName);

                    CurveControl curveControl = new CurveControl();
                    // Each new chart, once loaded, triggers DrawSupLine and drawDataTable.
                    curveControl.Loaded += CurveControl_Loaded;
                    curveControl.lblTitle.Content = strName;

                    // A series can hold fewer rows than storageData[0], so the window is shifted
                    // the same way as in Draw. endIndex is a count of points, not an index: a
                    // series of 80 rows with 100 to show draws rows 0 to 79. The shifted
                    // startIndex applies to this graph only.
                    startIndex = firstIndex;
                    if (filteredData.Count < startIndex + showNum)
                    {
                        startIndex = filteredData.Count - showNum < 0 ? 0 : filteredData.Count - showNum;
                        endIndex = showNum < filteredData.Count ? showNum : filteredData.Count;
                    }
                    else
                    {
                        endIndex = showNum;
                    }



                    var customModel = new PlotModel()
                    {
                        PlotMargins = new OxyThickness(50, 0, 40, 0),
                        Background = OxyColor.FromRgb(backColor2.R, backColor2.G, backColor2.B),
                        PlotAreaBorderColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B),
                        PlotAreaBorderThickness = new OxyThickness(1, 0, 0, 0),
                       

                    };


                    // Four series per chart, coloured from the resources ColorL1 to ColorL4 in
                    // order. Series 0 to 3 later feed the A, B, C and N value labels in
                    // DrawSupLine and the mouse handlers.
                    for (int i = 0; i < 4; i++)
                    {
                        var lineSeries = new LineSeries()
                        {
                            Title = "Series " + i,
                            MarkerType = MarkerType.Circle,

                        };

                        switch (i)
                        {
                            case 0:
                                SolidColorBrush colorL1 = this.FindResource("ColorL1") as SolidColorBrush;
                                lineSeries.Color = OxyColor.FromArgb(colorL1.Color.A, colorL1.Color.R, colorL1.Color.G, colorL1.Color.B);
                                break;
                            case 1:
                                SolidColorBrush colorL2 = this.FindResource("ColorL2") as SolidColorBrush;
                                lineSeries.Color = OxyColor.FromArgb(colorL2.Color.A, colorL2.Color.R, colorL2.Color.G, colorL2.Color.B);
                                break;
                            case 2:
                                SolidColorBrush colorL3 = this.FindResource("ColorL3") as SolidColorBrush;
                                lineSeries.Color = OxyColor.FromArgb(colorL3.Color.A, colorL3.Color.R, colorL3.Color.G, colorL3.Color.B);
                                break;
                            case 3:
                                SolidColorBrush colorL4 = this.FindResource("ColorL4") as SolidColorBrush;
                                lineSeries.Color = OxyColor.FromArgb(colorL4.Color.A, colorL4.Color.R, colorL4.Color.G, colorL4.Color.B);
                                break;
                        }

                        customModel.Series.Add(lineSeries);
                    }



                    // The range uses the fields StartIndex and ShowNumber on storageData[0], not
                    // the per-chart startIndex. So every chart spans the strip's time range even
                    // when its own rows were taken from a shifted window.
                    var customDateAxis = new DateTimeAxis
                    {
                        Position = AxisPosition.Top,
                        TitlePosition = 0,
                        Minimum = DateTimeAxis.ToDouble(storageData[0][StartIndex].TimeStamp),
                        Maximum = DateTimeAxis.ToDouble(storageData[0][StartIndex + ShowNumber - 1].TimeStamp),
                        StringFormat = "yyyy/MM/dd\r\nHH:mm:ss",
                        //设置刻度颜色
                        MajorGridlineColor = OxyColor.FromRgb(gridColor2.R, gridColor2.G, gridColor2.B),
                        MajorGridlineStyle = LineStyle.Solid,
                        MinorGridlineColor = OxyColors.Transparent,
                        TicklineColor = OxyColors.Transparent,
                        IntervalLength = 100,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,

                    };

                    // The date axis is Axes[0] and the linear axis Axes[1]. DrawSupLine transforms
                    // points through them in that order.
                    customModel.Axes.Add(customDateAxis);



                    var linearAxis = new LinearAxis
                    {
                        Position = AxisPosition.Left,
                        IsAxisVisible = true,
                        MajorGridlineStyle = LineStyle.Solid,
                        MajorGridlineColor = OxyColor.FromRgb(gridColor2.R, gridColor2.G, gridColor2.B),
                        TicklineColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B),
                        TextColor = OxyColor.FromRgb(labelColor2.R, labelColor2.G, labelColor2.B)
                    };
                    customModel.Axes.Add(linearAxis);

                    // Row i of the series goes to table row i - startIndex, so the k-th drawn
                    // point of every chart lands in table row k.
                    for (int i = startIndex; i < startIndex + endIndex; i++)
                    {
                        double xyear = DateTimeAxis.ToDouble(filteredData[i].TimeStamp);
                        (customModel.Series[0] as LineSeries).Points.Add(new DataPoint(xyear, filteredData[i].Value1d));
                        (customModel.Series[1] as LineSeries).Points.Add(new DataPoint(xyear, filteredData[i].Value2d));
                        (customModel.Series[2] as LineSeries).Points.Add(new DataPoint(xyear, filteredData[i].Value3d));
                        (customModel.Series[3] as LineSeries).Points.Add(new DataPoint(xyear, filteredData[i].Value4d));



                        //赋值给表格
                        HoleRow2 holeRow2 = holeRow2s[i - startIndex];
                        // The block from 4 * count to 4 * count + 3 belongs to the count-th shown
                        // chart. For example, the second shown chart (count 1) writes slots 4 to
                        // 7, named after its NickName with -1 to -4 appended.
                        holeRow2.StrValue[4 * count] = filteredData[i].NickName + "-1";
                        holeRow2.StrValue[4 * count + 1] = filteredData[i].NickName + "-2";
                        holeRow2.StrValue[4 * count + 2] = filteredData[i].NickName + "-3";
                        holeRow2.StrValue[4 * count + 3] = filteredData[i].NickName + "-4";
                        holeRow2.Value1d[4 * count] = filteredData[i].Value1d;
                        holeRow2.Value1d[4 * count + 1] = filteredData[i].Value2d;
                        holeRow2.Value1d[4 * count + 2] = filteredData[i].Value3d;
                        holeRow2.Value1d[4 * count + 3] = filteredData[i].Value4d;
                        // Every chart writes TimeStamp in turn, so the last shown chart's
                        // timestamp is the one kept. Rows past a short series' point count keep
                        // null names and zero values in that chart's block.
                        holeRow2.TimeStamp = filteredData[i].TimeStamp;

                    }

                      
                    curveControl.plotView.Model = customModel;
                    // Each chart is added before its splitter, so gridGraph.Children[0] is always
                    // a CurveControl whenever the grid has children; the cursor code relies on
                    // this.
                    Grid.SetRow(curveControl, count * 2);
                    gridGraph.Children.Add(curveControl);


                    // 创建分割线
                    var splitter = new GridSplitter();
                    splitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    splitter.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    splitter.Background = new SolidColorBrush(Colors.Black);
                    splitter.Height = 1;
                    splitter.ShowsPreview = true;
                    // PreviousAndNext means dragging the splitter resizes the chart row above it
                    // and the row below it.
                    splitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;

                    // 将分割线添加到视图中
                    Grid.SetRow(splitter, count * 2 + 1);
                    gridGraph.Children.Add(splitter);

                    count++;
                }
            }

            // A new RowDefinition defaults to a star height, so this last row takes the leftover
            // height under the final splitter and lets the last chart be resized.
            gridGraph.RowDefinitions.Add(new RowDefinition());

        }


        /// <summary>
        /// Runs once for each chart that loads, so the cursor and the grid columns are rebuilt
        /// several times and the last run stands.
        /// </summary>
        private void CurveControl_Loaded(object sender, RoutedEventArgs e)
        {
            DrawSupLine();
            drawDataTable();
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        /// <summary>
        /// Places the cursor at SelectIndex on the first chart and writes each chart's four values
        /// at that index into its labels.
        /// </summary>
        public void DrawSupLine()
        {
            if (gridGraph.Children.Count != 0)
            {


                CurveControl curveControl1 = gridGraph.Children[0] as CurveControl;
                OxyPlot.Wpf.PlotView plotView = curveControl1.plotView;
                // If the first chart has fewer points than SelectIndex, the selection falls back
                // to its first point.
                if (SelectIndex >= (plotView.Model.Series[0] as LineSeries).Points.Count)
                {
                    SelectIndex = 0;
                }
                DataPoint dataPoint = (plotView.Model.Series[0] as LineSeries).Points[SelectIndex];

                double an = plotView.Model.Axes[0].Transform(dataPoint.X);


                //将数据坐标转为屏幕坐标
                ScreenPoint sp = plotView.Model.Axes[0].Transform(
                    dataPoint.X,
                    dataPoint.Y,
                    plotView.Model.Axes[1]);
                // The point is mapped through the date axis and the linear axis into the plot
                // view's screen space, then into the first chart's coordinates. Only X is used, to
                // set the cursor's left margin.
                System.Windows.Point co = curveControl1.plotView.TranslatePoint(new System.Windows.Point(sp.X, sp.Y), curveControl1);


                for (int i = 0; i < gridGraph.Children.Count; i++)
                {
                    UIElement ud = gridGraph.Children[i];
                    if (ud is CurveControl)
                    {
                        CurveControl curveControl = gridGraph.Children[i] as CurveControl;
                        OxyPlot.Wpf.PlotView plotView1 = curveControl.plotView;
                        // Charts whose series have fewer points than SelectIndex keep their
                        // previous labels.
                        if (SelectIndex >= (plotView1.Model.Series[0] as LineSeries).Points.Count)
                            continue;

                        // lblTitle belongs to this control, not to the chart, so each chart
                        // overwrites it in turn and the last one with enough points wins.
                        lblTitle.Content = DateTimeAxis.ToDateTime((plotView1.Model.Series[0] as LineSeries).Points[SelectIndex].X).ToString("yyyy/MM/dd HH:mm:ss");
                        curveControl.lblPhaseAValue.Content = (plotView1.Model.Series[0] as LineSeries).Points[SelectIndex].Y.ToString();
                        curveControl.lblPhaseBValue.Content = (plotView1.Model.Series[1] as LineSeries).Points[SelectIndex].Y.ToString();
                        curveControl.lblPhaseCValue.Content = (plotView1.Model.Series[2] as LineSeries).Points[SelectIndex].Y.ToString();
                        curveControl.lblPhaseNValue.Content = (plotView1.Model.Series[3] as LineSeries).Points[SelectIndex].Y.ToString();
                    }
                }

                lblCursor.Margin = new Thickness(co.X, 0, 0, 0);

            }
        }

        /// <summary>
        /// Selects the data point nearest the click on series 0 of the first chart, then syncs the
        /// labels, the cursor line and the grid row to it.
        /// </summary>
        private void gridGraph_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (gridGraph.Children.Count == 0)
                return;
            CurveControl curveControl1 = gridGraph.Children[0] as CurveControl;
            OxyPlot.Wpf.PlotView plotView = curveControl1.plotView;
            //获取鼠标选中的点 LineSeries 获取鼠标相对Grid的坐标
            System.Windows.Point point = e.GetPosition(this);
            // Converts the click into the first chart's plot-view coordinates. The X > 0 test
            // ignores clicks left of that view's left edge.
            System.Windows.Point point1 = this.TranslatePoint(point, plotView);


            if (point1.X > 0)
            {
                var pos = new ScreenPoint(point1.X, point1.Y);

                //获取最近的点
                TrackerHitResult result = plotView.Model.Series[0].GetNearestPoint(pos, false);
                // With interpolation off, the result is an actual sample. Its index is used for
                // every chart that holds that many points; shorter charts are skipped.
                SelectIndex = (int)result.Index;
                for (int i = 0; i < gridGraph.Children.Count; i++)
                {
                    UIElement ud = gridGraph.Children[i];
                    if (ud is CurveControl)
                    {
                        CurveControl curveControl = gridGraph.Children[i] as CurveControl;
                        OxyPlot.Wpf.PlotView plotView1 = curveControl.plotView;
                        if ((int)result.Index >= (plotView1.Model.Series[0] as LineSeries).Points.Count)
                            continue;
                        lblTitle.Content = DateTimeAxis.ToDateTime((plotView1.Model.Series[0] as LineSeries).Points[(int)result.Index].X).ToString("yyyy/MM/dd HH:mm:ss");

                        curveControl.lblPhaseAValue.Content = (plotView1.Model.Series[0] as LineSeries).Points[(int)result.Index].Y.ToString();
                        curveControl.lblPhaseBValue.Content = (plotView1.Model.Series[1] as LineSeries).Points[(int)result.Index].Y.ToString();
                        curveControl.lblPhaseCValue.Content = (plotView1.Model.Series[2] as LineSeries).Points[(int)result.Index].Y.ToString();
                        curveControl.lblPhaseNValue.Content = (plotView1.Model.Series[3] as LineSeries).Points[(int)result.Index].Y.ToString();
                    }
                }

                // The hit position is in the plot view's screen space. It is converted into the
                // first chart's coordinates to place the cursor line.
                System.Windows.Point point2 = curveControl1.plotView.TranslatePoint(new System.Windows.Point(result.Position.X, result.Position.Y), curveControl1);


                // The cursor is stretched to the control's full height so it crosses every chart.
                lblCursor.Height = this.ActualHeight;
                lblCursor.Margin = new Thickness(point2.X, 0, 0, 0);
                Console.WriteLine("result:X:" + result.Position.X.ToString() + ",Y:" + result.Position.Y.ToString());
                // Table row k holds the k-th drawn point, so SelectIndex selects the row matching
                // the cursor, which is then scrolled into view.
                dataTableAll.SelectedIndex = SelectIndex;
                dataTableAll.ScrollIntoView(dataTableAll.SelectedItem);
            }




        }

        private void scrollBar1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        /// <summary>
        /// Repeats the click handler's steps on every move while the left button is held, so
        /// dragging scrubs the cursor. Changes to one of these handlers need the same change in the
        /// other.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            //根据水平鼠标滑动绘制光标线 
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (gridGraph.Children.Count == 0)
                    return;
                CurveControl curveControl1 = gridGraph.Children[0] as CurveControl;
                OxyPlot.Wpf.PlotView plotView = curveControl1.plotView;
                //获取鼠标选中的点 LineSeries 获取鼠标相对Grid的坐标
                System.Windows.Point point = e.GetPosition(this);
                System.Windows.Point point1 = this.TranslatePoint(point, plotView);


                if (point1.X > 0)
                {
                    var pos = new ScreenPoint(point1.X, point1.Y);

                    //获取最近的点
                    TrackerHitResult result = plotView.Model.Series[0].GetNearestPoint(pos, false);
                    SelectIndex = (int)result.Index;
                    for (int i = 0; i < gridGraph.Children.Count; i++)
                    {
                        UIElement ud = gridGraph.Children[i];
                        if (ud is CurveControl)
                        {
                            CurveControl curveControl = gridGraph.Children[i] as CurveControl;
                            OxyPlot.Wpf.PlotView plotView1 = curveControl.plotView;
                            if ((int)result.Index >= (plotView1.Model.Series[0] as LineSeries).Points.Count)
                                continue;
                            lblTitle.Content = DateTimeAxis.ToDateTime((plotView1.Model.Series[0] as LineSeries).Points[(int)result.Index].X).ToString("yyyy/MM/dd HH:mm:ss");

                            curveControl.lblPhaseAValue.Content = (plotView1.Model.Series[0] as LineSeries).Points[(int)result.Index].Y.ToString();
                            curveControl.lblPhaseBValue.Content = (plotView1.Model.Series[1] as LineSeries).Points[(int)result.Index].Y.ToString();
                            curveControl.lblPhaseCValue.Content = (plotView1.Model.Series[2] as LineSeries).Points[(int)result.Index].Y.ToString();
                            curveControl.lblPhaseNValue.Content = (plotView1.Model.Series[3] as LineSeries).Points[(int)result.Index].Y.ToString();
                        }
                    }

                    System.Windows.Point point2 = curveControl1.plotView.TranslatePoint(new System.Windows.Point(result.Position.X, result.Position.Y), curveControl1);


                    lblCursor.Height = this.ActualHeight;
                    lblCursor.Margin = new Thickness(point2.X, 0, 0, 0);
                    Console.WriteLine("result:X:" + result.Position.X.ToString() + ",Y:" + result.Position.Y.ToString());
                    dataTableAll.SelectedIndex = SelectIndex;
                    dataTableAll.ScrollIntoView(dataTableAll.SelectedItem);
                }
            }

        }

        /// <summary>
        /// Rebuilds all columns on each call. It reads holeRow2s[0], so at least one row must
        /// exist; FilterDataTest creates ShowNumber rows before any chart can load.
        /// </summary>
        public void drawDataTable()
        {

            dataTableAll.Columns.Clear();
            dataTableAll.ItemsSource = holeRow2s;


            DataGridTextColumn dataGridTextColumn6 = new DataGridTextColumn();
            dataGridTextColumn6.Header = this.FindResource("lblDate3") as string;
            // The date and time columns both bind TimeStamp. The resource converters dateConvter
            // and timeConvter decide which part each column shows.
            Binding columnBinding6 = new Binding("TimeStamp");
                columnBinding6.Converter = this.FindResource("dateConvter") as IValueConverter;
            dataGridTextColumn6.Binding = columnBinding6;
            dataGridTextColumn6.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
            dataGridTextColumn6.CellStyle = this.FindResource("ReDataGridCell") as Style;
            dataGridTextColumn6.IsReadOnly = true;
            dataGridTextColumn6.Width = 150;
            dataTableAll.Columns.Add(dataGridTextColumn6);

            DataGridTextColumn dataGridTextColumn5 = new DataGridTextColumn();
            dataGridTextColumn5.Header = this.FindResource("lblTime3") as string;
            Binding columnBinding5 = new Binding("TimeStamp");
            columnBinding5.Converter = this.FindResource("timeConvter") as IValueConverter;
            dataGridTextColumn5.Binding = columnBinding5;
            dataGridTextColumn5.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
            dataGridTextColumn5.CellStyle = this.FindResource("ReDataGridCell") as Style;
            dataGridTextColumn5.IsReadOnly = true;
            dataGridTextColumn5.Width = 150;
            dataTableAll.Columns.Add(dataGridTextColumn5);

            // One column per value slot. The header comes from the first row's StrValue, and the
            // binding path indexes the array; for example, slot 5 binds to "Value1d[5]".
            for (int i = 0; i < holeRow2s[0].Value1d.Length; i++)
            {
                DataGridTextColumn dataGridTextColumn0 = new DataGridTextColumn();

                dataGridTextColumn0.Header = holeRow2s[0].StrValue[i];
                dataGridTextColumn0.Binding = new Binding(string.Format("Value1d[{0}]", i));
                dataGridTextColumn0.HeaderStyle = this.FindResource("ReDataGridColumnHeader") as Style;
                dataGridTextColumn0.CellStyle = this.FindResource("ReDataGridCell") as Style;
                dataGridTextColumn0.IsReadOnly = true;
                dataGridTextColumn0.Width = 100;
                dataTableAll.Columns.Add(dataGridTextColumn0);
            }


        }
    }
}
