/*
 * Compartment text style with a transparent background, a font 3 pt below the base size, and
 * underlined italic text.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class CompartmentStyle:InnerNodeStyle
	{
		public CompartmentStyle(){
			this.FontSizeDiffPT = -3;
            FontStyle = FontStyle.Underline | FontStyle.Italic;
		}
	}
}
