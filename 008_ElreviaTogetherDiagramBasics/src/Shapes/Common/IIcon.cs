using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// Interface describring an icon. Icon is a little
	/// image that could be painted inside shape over other shape's content (like text and figures).
	/// Icons are automatically painted by shape after its content is painted.
	/// All icons are positioned by specifying their anchor relative to all the bounds
	/// of the shape plus absolute offset. Anchors are defined in IconAnchors structure.
	/// </summary>
	public interface IIcon{

		/// <summary>
		/// Paints the icon on graphics.
		/// </summary>
		/// <param name="g">graphics object to draw on</param>
		/// <param name="shapeBounds">bounds of the shape icon is associated with</param>
		void paint(IDiagramGraphics g, Rectangle shapeBounds);

		/// <summary>
		/// Returns absolute rectangular bounds (aka display box) of the icon 
		/// calculated relative to shape's bounds specified in shapeBounds.
		/// </summary>
		/// <returns>RectangleF representing bounds of the icon</returns>
		RectangleF getBounds(Rectangle shapeBounds);		

		/// <summary>
		/// Sets location of icon relative to anchor to specified value.
		/// This function could be useful in dynamic icons to implement "handles" like behaviour
		/// by calculation of the approriate icon relative to icon handle.
		/// Anchors are defined in IconAnchors structure
		/// </summary>
		/// <param name="the">relative location value</param>
		PointF RelLocation{set;}

		/// <summary>
		/// Sets location of icon relative to anchor to specified value.
		/// This function could be useful in dynamic icons to implement "handles" like behaviour
		/// by calculation of the approriate icon relative to icon handle.
		/// Anchors are defined in IconAnchors structure.
		/// </summary>
		/// <param name="the">absolute location value</param>
		PointF AbsLocation{set;}

		/// <summary>
		/// Sets the anchor of icon.
		/// Anchors are defined in IconAnchors structure. Default value of icon's anchor is IconAnchors.NORTH.
		/// </summary>
		/// <param name="anchor">anchor value</param>
		int Anchor{set;}

		/// <summary>
		/// Returns size of the icon rectangle
		/// </summary>
		/// <returns>icon's size</returns>
		SizeF Size{get;}
	}
}
