/*
 * Inner-node style whose font is 3 pt below the base size.
 */
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class ExplanationStyle:InnerNodeStyle
	{
		public ExplanationStyle(){
			this.FontSizeDiffPT = -3;
		}
	}
}
