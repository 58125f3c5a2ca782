/*
 * Root style that sets its own font (Arial, 10 pt), a white background, a black foreground, a
 * border, and a black drop shadow with alpha 70 at distance 3.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class DefaultDiagramStyle:AbstractShapeStyle
	{
		public DefaultDiagramStyle()
		{
			setFontPT("Arial", 10, FontStyle.Regular);
			BackgroundColor = Color.White;
			ForegroundColor = Color.Black;
			ShadowDistance = 3;
			NeedDropShadow = true;
			ShadowColor = Color.FromArgb(70, 0, 0,0);
			NeedDrawBorder = true;
		}
	}
}
