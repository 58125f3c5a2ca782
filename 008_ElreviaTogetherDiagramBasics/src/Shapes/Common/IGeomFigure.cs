using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// Base interface for all "geometrical" figures in the Together framework.
	/// This interface is used to assist NodeShape class to layout node content
	/// with respect to geometry of node itself.		
	/// </summary>
	public interface IGeomFigure
	{
		/// <summary>
		/// Draws the figure on a Graphisc object using a given bounds rectangle and IShapeStyle 
		/// </summary>
		/// <param name="g">IGraphics object</param>
		/// <param name="bounds">rectangle to paint figure</param>
		/// <param name="style">shape style to paint with</param>
		/// <param name="selected">is the shape selected</param>
		void paint(IDiagramGraphics g,
			Rectangle bounds,
			IShapeStyle style,
			Boolean selected);

		/// <summary>
		/// Draws the figure only (without borders visible) on a Graphisc object 
		/// using a given bounds rectangle and IShapeStyle 
		/// </summary>
		/// <param name="g">IGraphics object</param>
		/// <param name="style">IShapeStyle</param>
		/// <param name="selected">is the shape selected</param>
		/// <param name="bounds">rectangle to paint figure</param>
		void paintBackground(IDiagramGraphics g,
			Rectangle bounds,
			IShapeStyle style,
			Boolean selected);

		/// <summary>
		/// Draws the figure's borders only. paintBackground has to be called
		/// separatelly.
		/// </summary>
		/// <param name="g">IGraphics object</param>
		/// <param name="style">IShapeStyle object</param>
		/// <param name="bounds">rectangle to paint figure</param>
		void paintBorder(IDiagramGraphics g,
			Rectangle bounds,
			IShapeStyle style);

		/// <summary>
		/// Draws the figure's shadow. paintBackground, paintBorder have to be called separatelly.
		/// </summary>
		/// <param name="g">IGraphics object</param>
		/// <param name="style">IShapeStyle</param>
		/// <param name="bounds">rectangle to paint figure</param>
		void paintShadow(IDiagramGraphics g,
			Rectangle bounds,
			IShapeStyle style);

		/// <summary>
		/// Corrects the insets due to size of the associated node or area inside the node.
		/// </summary>
		/// <param name="oldInsets">initial insets</param>
		/// <param name="shapeSize">width - width of the node
		///         height - height of the node</param>
		/// <param name="forContent">
		/// true if insets are intended to fit node's content or false if insets are intended
		/// to correspond to associated node's size</param>
		/// <returns>corrected insets</returns>
		Insets correctInsets(Insets oldInsets,
			Size shapeSize,
			Boolean forContent);

		/// <summary>
		/// Returns point of connection 
		/// </summary>
		/// <param name="fromPoint">point from which you want to connect</param>
		/// <param name="displayBox">absolute bounds of the node </param>
		/// <returns>point of connection </returns>
		Point getConnectionPoint(Point fromPoint, Rectangle displayBox);

		
		/// <summary>
		/// Draws the figure's highlight border only. paintBackground has to be called
		/// separatelly.
		/// </summary>
		/// <param name="g">IGraphics object to paint the hl border with</param>
		/// <param name="bounds">rectangle to paint figure</param>
		/// <param name="hlPen">pen that is used for highlighting (highlight border color).</param>
		void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds,Pen hlPen);

	}
}
