/*
 * Draws a 4096-bin bar chart on a ZedGraph control. InitZedGraph sets a dark style and switches
 * the X axis to text, and DrawHistograms then replaces the curves with one red bar per bin. The
 * "0" to "4095" labels only show on a text axis, so InitZedGraph has to run before DrawHistograms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using ZedGraph;
using System.Windows.Forms;

namespace NorveVio
{
    public class DrawHistogram
    {
        /// <summary>
        /// DataList must hold at least 4096 entries: only the first 4096 are drawn, and a shorter
        /// array throws IndexOutOfRangeException. Earlier curves and graph objects are cleared, so
        /// each call shows only the new data.
        /// </summary>
        public static void DrawHistograms(int[] DataList, ZedGraphControl zedGraphControl)
        {
            //清空旧图  

            GraphPane graphPane = zedGraphControl.GraphPane;
            zedGraphControl.GraphPane.CurveList.Clear();
            zedGraphControl.GraphPane.GraphObjList.Clear();

            List<string> s = new List<string>();
            //绘制新图  
            PointPairList list1 = new PointPairList();

            for (int i = 0; i < 4096; i++)
            {
                s.Add(i.ToString());
                // Bar i takes its height from DataList[i] and its label from i. For example,
                // DataList[7] = 12 draws a bar of height 12 over the label "7".
                list1.Add(i, DataList[i]);
            }
           
            BarItem curve = graphPane.AddBar("", list1, Color.Red);
            curve.Bar.Fill = new Fill(Color.Red);

            curve.Bar.Border.Color = Color.Green;
            graphPane.XAxis.Scale.TextLabels = s.ToArray();

            // AxisChange recalculates the axis ranges for the new bars before Refresh repaints.
            // Without it, the previous scale would remain.
            zedGraphControl.AxisChange();
            zedGraphControl.Refresh();
        }

        /// <summary>  
        /// 初始化ZedGraph控件的显示属性  
        /// </summary>  
        public static void InitZedGraph(ZedGraphControl zedGraphControl)
        {
            // This one grey is used for the axis lines, tick labels and titles, against the black
            // pane fill set at the end.
            Color color = Color.FromArgb(173, 175, 178);

            GraphPane myPane = zedGraphControl.GraphPane;
            myPane.Chart.Fill.IsVisible = false;
            myPane.Chart.Border.IsVisible = false;
            myPane.Legend.IsVisible = false;
            myPane.XAxis.Title.FontSpec.Size = 24;
            myPane.XAxis.Title.FontSpec.IsAntiAlias = true;
            myPane.XAxis.Title.FontSpec.IsBold = false;
            myPane.XAxis.Title.FontSpec.FontColor = color;



            myPane.XAxis.MajorTic.Color = color;
            myPane.YAxis.MajorTic.Color = Color.Red;
            // With IsInside, IsOutside and IsOpposite all false, no major tick marks are drawn on
            // either axis, so the tick colours set above never show.
            myPane.XAxis.MajorTic.IsInside = false;
            myPane.XAxis.MajorTic.IsOutside = false;
            myPane.XAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MajorTic.IsOpposite = false;
            myPane.YAxis.MajorTic.IsInside = false;
            myPane.YAxis.MajorTic.IsOutside = false;

            myPane.YAxis.Title.IsVisible = true;
            myPane.YAxis.Scale.FontSpec.FontColor = color;
            myPane.XAxis.Color = color;
            myPane.YAxis.Color = color;
            myPane.Title.Text = "  ";
            myPane.YAxis.Title.FontSpec.FontColor = color;
            myPane.YAxis.Title.IsVisible = false;


            // Only horizontal grid lines are drawn, in dark grey.
            myPane.YAxis.MajorGrid.IsVisible = true;
            myPane.YAxis.MajorGrid.Color = Color.FromArgb(66, 65, 66);
         
            myPane.BarSettings.Type = BarType.Cluster;
            // On a text axis, ZedGraph shows the TextLabels strings set by DrawHistograms instead
            // of numeric X values.
            myPane.XAxis.Type = ZedGraph.AxisType.Text;
            myPane.XAxis.Scale.FontSpec.FontColor = color;
            myPane.XAxis.Title.IsVisible = false;
            //显示刻度
            myPane.XAxis.Scale.IsVisible = true;
            myPane.XAxis.IsVisible = true;


            myPane.Fill = new Fill(Color.Black);
        }
    }
}
