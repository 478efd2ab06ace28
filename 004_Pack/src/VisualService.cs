/*
 * Extension helpers over the WPF visual tree. One reads a DPI factor from the visual's
 * presentation source. The other two search up or down the tree by type using VisualTreeHelper,
 * and return null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;


namespace Pack
{
    public static class VisualService
    {
        /// <summary>
        /// 获取DPI系数
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public static double GetDpiFactor(this Visual target)
        {
            var source = PresentationSource.FromVisual(target);
            // This is the reciprocal of the horizontal device scale: at 150% M11 is 1.5, giving
            // about 0.667. With no presentation source the factor is 1.
            return (null == source ? 1 : 1.0 / source.CompositionTarget.TransformToDevice.M11);
        }

        /// <summary>
        /// 获取顶层节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="target"></param>
        /// <returns></returns>
        public static T GetAncestor<T>(this DependencyObject target) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(target);
            // The target itself is never tested; each call climbs one parent and returns null past
            // the root.
            if (parent is T)
                return (T)parent;
            else if (null != parent)
                return parent.GetAncestor<T>();
            return null;
        }

        /// <summary>
        /// 获取被后代节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="target"></param>
        /// <returns></returns>
        public static T GetDesendentChild<T>(this DependencyObject target) where T : DependencyObject
        {
            var count = VisualTreeHelper.GetChildrenCount(target);

            if (count == 0)
                return null;

            // Depth-first: each child is tested, then its subtree, before the next sibling.
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(target, i);

                if (child is T)
                    return (T)child;

                var desendent = child.GetDesendentChild<T>();

                if (desendent != null)
                    return desendent;
            }

            return null;
        }
    }
}
