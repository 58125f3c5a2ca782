using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// A text shape of this part: the host's text shape with the figure it is drawn in.
	/// </summary>
	public interface ITextShapeEx : ITextShape
	{
		IGeomFigure GeomFigure { get; set; }
	}
}
