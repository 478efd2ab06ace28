/*
 * Extension that gives a GridViewColumn's effective width: its set Width, or, when Width is NaN as
 * it is for auto-sized columns, the non-public DesiredWidth read by reflection.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Pack
{
    internal static class GridViewColumnHelper
    {
        private static PropertyInfo DesiredWidthProperty = typeof(GridViewColumn).GetProperty("DesiredWidth", BindingFlags.NonPublic | BindingFlags.Instance);

        public static double GetColumnWidth(this GridViewColumn column)
        {
            return double.IsNaN(column.Width)
                ? (double)DesiredWidthProperty.GetValue(column, null)
                : column.Width;
        }
    }
}
