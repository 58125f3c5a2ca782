/*
 * Inner-node style whose font is 2 pt below the base size.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class StereotypeStyle:InnerNodeStyle
	{
		public StereotypeStyle(){
			this.FontSizeDiffPT = -2;
			
		}
	}
}
