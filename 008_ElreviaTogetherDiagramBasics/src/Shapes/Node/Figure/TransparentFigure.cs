namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// A figure describing a transparent shape.
	/// </summary>
	public class TransparentFigure : AbstractFigure
	{
        /// <summary>
        /// Constructs a new one.
        /// </summary>
        public TransparentFigure()
        {
        }
	}
}
