/*
 * Inner-node style with its own selection colors, which stops selection from following the normal
 * background and foreground.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class InnerElementStyle:InnerNodeStyle
	{
		public InnerElementStyle(){
			SelectionBackgroundColor = Color.CornflowerBlue;
			SelectionForegroundColor = Color.White;
		}
	}
}
