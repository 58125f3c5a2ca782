/*
 * Style with a transparent background of its own; every other value stays inherited.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class InnerNodeStyle : AbstractShapeStyle
	{
		public InnerNodeStyle(){
			BackgroundColor = Color.Transparent;
		}
	}
}
