// Stand-in for GraphPane.SpaceL / GraphPane.SpaceR of the ZedGraph.WinForms build the pages were
// written for (not served). Stock ZedGraph 5.2.1 fixes the space left and right of the chart
// with the minimum space of the left (YAxis) and right (Y2Axis) axes, in points; these two
// properties map onto those, so stacked charts keep the same plot width.
using ZedGraph;

namespace Pack
{
    public static class GraphPaneSpace
    {
        extension(GraphPane pane)
        {
            public float SpaceL
            {
                get => pane.YAxis.MinSpace;
                set => pane.YAxis.MinSpace = value;
            }

            public float SpaceR
            {
                get => pane.Y2Axis.MinSpace;
                set => pane.Y2Axis.MinSpace = value;
            }
        }
    }
}
