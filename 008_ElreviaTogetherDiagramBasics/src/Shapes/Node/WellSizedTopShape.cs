using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// A shape for displaying elements representing top packages which should have a specified size.
    /// </summary>
    public class WellSizedTopShape : TopShape
    {

        private Size initialSize;

		/// <summary>Gets node preferred size by specified width of node.</summary>
		/// <param name="width">The width.</param>
		/// <returns>Size - object describing node preferred size by specified width of node.</returns>
        /// <seealso cref="PaintBox"/>
        /// <seealso cref="getBounds"/>
        public override Size getPreferredSize(int width)
        {
            // The base result is only raised, never lowered, so the initial size acts as a lower
            // bound.
            Size size = base.getPreferredSize(width);
            // An explicitly given preferred size takes priority over the initial size.
            if (!PreferredSizeWasGiven)
            {
                // Width and height are raised separately; for example a base of 50x80 with an
                // initial size of 120x40 gives 120x80.
                if (size.Width < initialSize.Width)
                {
                    size.Width = initialSize.Width;
                }
                if (size.Height < initialSize.Height)
                {
                    size.Height = initialSize.Height;
                }
            }
            return size;
        }

		/// <value>The initial size for the shape</value>
        protected Size InitialSize 
        {
            set
            {
                initialSize = value;
            }
        }

    }
    
}
