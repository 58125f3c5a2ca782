using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Defaults
{
	/// <summary>Raised by a shape that will not be used any more (Shape.ShapeDisposed).</summary>
	public delegate void ShapeDisposeHandler(IShape shape);
}
