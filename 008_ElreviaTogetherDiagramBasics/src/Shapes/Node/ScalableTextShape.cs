using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// Text shape which resizes itself automatically (larger or smaller) to fit its childre.
    /// </summary>
    public class ScalableTextShape : TextShape 
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ScalableTextShape()
        {
        }

		/// <summary>Gets node preferred size by specified width of node.</summary>
		/// <param name="width">The width.</param>
		/// <returns>Size - object describing node preferred size by specified width of node.</returns>
        /// <seealso cref="PaintBox"/>
        /// <seealso cref="getBounds"/>
        public override Size getPreferredSize(int width) 
        {
            // With no stored preferred size, a width of 0 uses the text's own size and any other
            // width returns a very large 9000x9000, so the layout decides the size.
            if (preferredSize.IsEmpty) 
            {
                if (width == 0) 
                {
                    return base.getPreferredSize(width);
                }
                return new Size(9000, 9000);
            }
            return preferredSize;
        }

		/// <summary>Minimum size for the node based on the width of the node.</summary>
		/// <param name="width">The width.</param>
        /// <returns>Size - minimum size for the node based on the width of the node.</returns>
        /// <seealso cref="getMinimumSize"/>
        public override Size getMinimumSize(int width) 
        {
            // With no stored minimum the text can shrink to nothing, because the font shrinks to
            // fit.
            if (minimumSize.IsEmpty) 
            {
                return new Size(0, 0);
            }
            return minimumSize;
        }
        
        private Font getScaledFont()
        {
            // The font size in points starts at the shape height in pixels, with a minimum of 1.
            int size = Math.Max(1, Size.Height);
            Font font = new Font(Style.FontName, size, Style.FontStyle, GraphicsUnit.Point);
            int width = cGraphics.MeasureString(Text, font).ToSize().Width;
            // The size drops one point at a time until the text fits the width or reaches 1 point;
            // for example with a height of 20 and a width of 60 it stops at the first size whose
            // text is 60 pixels wide or less.
            while (width > Size.Width && size > 1)
            {
                --size;
                font = new Font(Style.FontName, size, Style.FontStyle, GraphicsUnit.Point);
                width = cGraphics.MeasureString(Text, font).ToSize().Width;
            }
            return font;
        }
        
		/// <summary>
		/// Draws this shape using the graphics context.
		/// </summary>
        /// <param name="g"><see cref="IDiagramGraphics"/> graphics context.</param>
        /// <seealso cref="paint"/>
        protected override void paintSelf(IDiagramGraphics g) 
        {
            GeomFigure.paint(g, DisplayBox, Style, Selected);

            Font font = getScaledFont();
            // The width is measured again with the final font so the text can be aligned.
            int width = cGraphics. MeasureString(Text, font).ToSize().Width;

            //center horisontally and vertically the text
            int frontHeight = (int)((Size.Height - font.GetHeight(cGraphics))/2);

            int left = 0;
            if (Alignment == CENTER_ALIGNMENT)
            {
                // Can be negative when even the 1 point text is wider than the shape.
                left = (Size.Width - width) /2;
            }
            else if (Alignment == RIGHT_ALIGNMENT)
            {
                left = Size.Width - width;
            }

            // Selection colours are used only on screen; printed output always uses the normal
            // foreground colour.
            bool bToPaintPrint = (Selected && ((g.Mode & IShapePaintMode.MODE_PRINT) == 0));
            Color textColor = (bToPaintPrint ? Style.SelectionForegroundColor : Style.ForegroundColor);
            g.DrawString(Text, font, new SolidBrush(textColor), Location.X + left, Location.Y + frontHeight);
        }
    }
}
