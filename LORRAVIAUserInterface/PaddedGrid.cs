using System.Windows;
using System.Windows.Controls;

namespace LORRAVIA.UserInterface
{
    /// <summary>
    /// A Grid that gives each child without a margin of its own the same margin.
    /// </summary>
    public class PaddedGrid : Grid
    {
        private static readonly Thickness ChildMargin = new Thickness(4);

        protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
        {
            base.OnVisualChildrenChanged(visualAdded, visualRemoved);
            FrameworkElement child = visualAdded as FrameworkElement;
            if (child != null && child.Margin == default(Thickness))
            {
                child.Margin = ChildMargin;
            }
        }
    }
}
