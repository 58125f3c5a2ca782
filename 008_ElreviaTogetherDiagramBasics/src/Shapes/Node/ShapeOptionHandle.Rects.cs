using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    public partial class ShapeOptionHandle
    {
        /// <summary>
        /// Splits the option bar into its three buttons, left to right: use the preferred size
        /// from now on, set the preferred size once, set the minimum size.
        /// </summary>
        protected void computeRects()
        {
            Rectangle box = DisplayBox;
            int width = box.Width / 3;
            usePrefBt = new Rectangle(box.X, box.Y, width, box.Height);
            toPrefBt = new Rectangle(box.X + width, box.Y, width, box.Height);
            toMinBt = new Rectangle(box.X + 2 * width, box.Y, box.Width - 2 * width, box.Height);
        }
    }
}
