/*
 * Hands out style objects: each create method builds a new style of one kind on every call and
 * returns it as IShapeStyle, so two shapes never share a style unless a caller passes one along.
 * Instance creates one shared factory on first access.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Styles 
{
	public class StyleFactory
	{

		public IShapeStyle createNameStyle()
		{
			return new NameStyle();
		}
		public IShapeStyle createStereotypeStyle()
		{
			return new StereotypeStyle();
		}
		public IShapeStyle createCompartmentStyle()
		{
			return new CompartmentStyle();
		}
		public IShapeStyle createDiagramStyle()
		{
			return new DefaultDiagramStyle();
		}
		public IShapeStyle createTopElementStyle()
		{
			return new TopElementStyle();
		}
		public IShapeStyle createInnerElementStyle()
		{
			return new InnerElementStyle();
		}
		public IShapeStyle createInnerNodeStyle()
		{
			return new InnerNodeStyle();
		}
		public IShapeStyle createMultiTextStyle()
		{
			return new MultiTextStyle();
		}
		public IShapeStyle createExplanationStyle()
		{
			return new ExplanationStyle();
		}

		public static StyleFactory Instance
		{
			get
			{
				if( inst == null ) 
				{ 
					inst = new StyleFactory();
				}
				return inst;
			}
		}
		/// <summary>
		/// The constructor stays public, so factories other than Instance can be made.
		/// </summary>
		public StyleFactory(){}

		private static StyleFactory inst = null;

	}
}
