/*
 * Lays out its visible children side by side in equal-width columns: measuring asks for the widest
 * child's width times the child count, and arranging splits the final width evenly, so every
 * column gets the same share whatever its own content.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DRALAREN.PelsaRa.LogBook.Controls
{
    public class AverageWidthChildPanel : Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            var max = new Size(0.0, 0.0);

            // Only children with Visibility.Visible take part; Hidden and Collapsed ones are
            // neither measured nor arranged, so they reserve no column.
            var children = InternalChildren.OfType<UIElement>().Where(x => x.Visibility == Visibility.Visible);
            var count = children.Count();
            if (count > 0)
            {
                foreach (UIElement child in children)
                {
                    // Get the desired size of the child.
                    child.Measure(new Size(availableSize.Width, availableSize.Height));
                    if (child.DesiredSize.Width > max.Width) { max.Width = child.DesiredSize.Width; }

                    if (child.DesiredSize.Height > max.Height)
                    {
                        max.Height = child.DesiredSize.Height;
                    }
                }

                // Example: widths 40, 60 and 50 give a max of 60 and a request of 180; with 150
                // available the cap below reduces it to 150, and arranging then gives cells 50
                // wide at x = 0, 50 and 100.
                max.Width *= count;
                if (max.Width > availableSize.Width) { max.Width = availableSize.Width; }
            }

            return max;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var children = InternalChildren.OfType<UIElement>().Where(x => x.Visibility == Visibility.Visible);
            var count = children.Count();
            if (count > 0)
            {
                var i = 0;
                var cellWidth = finalSize.Width/count;

                foreach (UIElement child in children)
                {
                    var cellSize = new Size(cellWidth, finalSize.Height);

                    // arrange the child object to the desired position and size
                    child.Arrange(new Rect(new Point(i*cellWidth, 0), cellSize));

                    i++;
                }
            }

            return finalSize;
        }
    }
}
