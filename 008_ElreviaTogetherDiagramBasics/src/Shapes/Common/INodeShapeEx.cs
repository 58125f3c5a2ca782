using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// This is the main interface for any node shape.
	/// Any shape used in the Together Framework
	/// should implement INodeShapeEx interface for implementing 
	/// of layout operations when embedded inside container shape.
	/// </summary>
	public interface INodeShapeEx:INodeShape
	{
		/// <summary>
		/// Returns whether minimum size was given as a property or it is a dynamic value.
		/// was changed during runtime. Default behavior is that minimum size is constant,
		/// unless property size is shape is not be changed during runtime. If minimum size
		/// is affected by content size of the shape or its other properties (eg. highlight pen)
		/// then NodeShapeEx-derived shape should override this method in order to return false.
		/// </summary>
		/// <param name="width">The given width</param>
		/// <returns>minimum shape size</returns>
		Size getMinimumSize(Int32 width);

		/// <summary>
		/// Returns given maximum size of shape. This method should be overriden
		/// by child if in child we should return our size. 		
		/// <see cref="Size.Empty"/> means that shape has no maximum size limmit.
		/// </summary>
		/// <param name="width">The given width</param>
		/// <returns>maximum shape size</returns>
		Size getMaximumSize(Int32 width);

		/// <summary>
		/// Returns preferred size of shape depending on width. 
		/// </summary>
		/// <param name="width">The given width</param>
		/// <returns>preferred size of shape</returns>
		Size getPreferredSize(Int32 width);

		/// <summary>
		/// This method should be overriden
		/// by child if in child we should set our minimum size. 		
		/// <see cref="Size.Empty"/> means that shape has no minimum size limmit.
		/// </summary>
		/// <param name="size">The given size</param>
		void setMinimumSize(Size size);

		/// <summary>
		/// This method should be overriden
		/// by child if in child we should set our maximum size. 		
		/// <see cref="Size.Empty"/> means that shape has no maximum size limmit.
		/// </summary>
		/// <param name="size">The given size</param>
		void setMaximumSize(Size size);

		/// <summary>
		/// Sets a preffered size of shape depending on width
		/// If width is equal to some constant value IDontCareWidth then shape
		/// could ajust its width itself in order to achieve better layout results.
		/// </summary>
		/// <param name="size">a suggested size</param>
		void setPreferredSize(Size size);

		/// <summary>
		/// Returns whether preferred size was given as a property or it is a dynamic value.
		/// was changed during runtime. Default behavior is that preferred size is constant,
		/// unless property size is shape is not be changed during runtime.
		/// </summary>
		/// <returns>whether preferred size was given as a property (true) or it is a dynamic value (false)</returns>
		bool PreferredSizeWasGiven{
			// When true the preferred size comes from a property and layout should keep it; when
			// false it is computed from content and can change between calls.
			get;
		}

		/// <summary>
		/// Forces a shape content to be displayed inside visible bounds.
		/// Shape should translate content and icons inside outer rectangle as much as possible so
		/// content will be intersecting bounds.
		/// This method is used while laying out content shapes inside container shapes, in order to 
		/// respect visible content ends, which can be less that real shape boudns in some cases
		/// (see MessageNodeShape for more information).
		/// </summary>
		/// <param name="bounds">outer rectangle to fit into. This should be intersection of the current shape bounds, 
		/// shape's content shape bounds and container shape content visible bounds.
		/// </param>
		void updateVisibleBounds(Rectangle bounds);

		/// <summary>
		/// Returns geometry object associated with this node shape.
		/// Geometry object should lay down on the shape icon.
		/// </summary>
		IGeomFigure GeomFigure{get;set;}

		/// <summary>
		/// Could be either "transparent" (you can see through it) or cover diagram background.
		/// The background layout,resize, painting is affected when a node is transparent or not.
		/// The default value for any node shape is "not transparent".
		/// Exampe:Note is an opaque node shape while Message is transperent node shape.
		/// </summary>
		bool Transparent	
		{
			// The default is not transparent; transparency changes how background is laid out,
			// resized and painted, so switching it affects more than painting.
			get;set;
		}
	}
}
