using System.Windows.Controls;

namespace Pack
{
    /// <summary>
    /// Pages that take live data override UpdateData and UpdateUI; both do nothing here.
    /// </summary>
    public class BasePage : Page
    {
        public FunctionCode pageFunctionCode = FunctionCode.None;
        public bool IsRunning { get; set; }
        public  virtual void UpdateData(FunctionCode code, object data, string msg)
        {
        }

        public virtual void UpdateUI()
        {
        }

        /// <summary>
        /// Cursor of the charts: a dashed vertical line in the DarkPenColor pen at the mouse X,
        /// across the chart area of the ZedGraphControl that raised the MouseMove. The pages
        /// refresh their charts first, which repaints the line of the earlier position away.
        /// </summary>
        public void DrawLine(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ZedGraph.ZedGraphControl zedControl = (ZedGraph.ZedGraphControl)sender;
            System.Drawing.RectangleF rect = zedControl.GraphPane.Chart.Rect;
            if (e.X < rect.Left || e.X > rect.Right)
                return;
            System.Windows.Media.SolidColorBrush penBrush = this.FindResource("DarkPenColor") as System.Windows.Media.SolidColorBrush;
            using (System.Drawing.Pen cpen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(penBrush.Color.A, penBrush.Color.R, penBrush.Color.G, penBrush.Color.B)))
            using (System.Drawing.Graphics g = zedControl.CreateGraphics())
            {
                cpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawLine(cpen, e.X, rect.Top, e.X, rect.Bottom);
            }
        }
    }
}
