/*
 * Inner-node style with a bold font style of its own.
 */
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class NameStyle:InnerNodeStyle
	{
		public NameStyle(){
			FontStyle = FontStyle.Bold;
		}
	}
}
