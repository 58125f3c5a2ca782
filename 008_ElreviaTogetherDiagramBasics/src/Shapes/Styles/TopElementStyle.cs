/*
 * Style that sets nothing itself; every value stays inherited until set.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class TopElementStyle:AbstractShapeStyle
	{
		public TopElementStyle(){
		}
	}
}
