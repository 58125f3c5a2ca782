using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// This is the main interface for any container shape.
	/// Any container shape used in the Together Framework
	/// should implement this interface. The container shape 
	/// is a composite shape that is able to contain other shapes.
	/// All shapes inside container should implement INodeShapeEx interface.
	/// 
	/// Container shape uses layout manager to layout its child shapes.
	/// Child shapes could be added to container with particular constraints,
	/// which will be used by layout manager while laying out child shapes.
	/// 
	/// </summary>
	public interface IContainerNodeShape:INodeShapeEx,IShapeContainer
	{

		/// <summary>
		/// Revalidates container shape. Tells layout manager that content is changed
		/// and it's necessary to relayout all shapes.
		/// </summary>
		void layout();

		/// <summary>
		/// Returns layout manager object associated with this container shape.
		/// </summary>
		ILayoutManager LayoutManager{get;set;}

		/// <summary>
		/// Returns whether this container shape is an layout root container.
		/// Only layout roots could be successfuly revalidated, that is all
		/// children shapes could be possibly relayouted to fit updated
		/// overall size of content. This is sort of extended versionof
		/// java Component.validateRoot() interface. 
		/// </summary>
		/// <returns>true if this container shape is a layout root container.</returns>
		bool LayoutRoot{get; set;}

		/// <summary>
		/// Sets insets to be used by layout manager while laying out containter shape
		/// </summary>
		/// <param name="insets"></param>
		/// <returns>insets to be used by layout manager while laying out containter shape
		/// </returns>
		Insets Insets{set;}

		/// <summary>
		/// Reruns actual insets to be used by layout manager while laying out containter shape
		/// </summary>
		/// <param name="size">a size of the shape that insets are requested for</param>
		/// <param name="forContent">whether returned insets contain the size of the area
		/// occupied by figure itself or not</param>
		/// <returns>insets to be used by layout manager while laying out containter shape.
		/// Correlation between figure and content areas sizes corresponds to getMinimumSize/
		/// getMaximumSize/getPreferredSize and getMinimumContentSize/getMaximumContentSize/
		/// getPreferredContentSize.</returns>
		Insets getInsets(Size size,bool forContent);
		
		/// <summary>
		/// Returns visible area available for this container shape on the canvas
		/// </summary>
		Rectangle ViewPort{
			// The value is a rectangle on the canvas, not the shape's own bounds, and can be
			// smaller than the shape.
			get;
		}

		/// <summary>
		/// Returns content shape of this container shape (The default implementation is to
		/// return null indicating that content shape is identical with the shape itself)
		/// </summary>
		/// <returns>content shape of this container shape</returns>
		new IContainerNodeShape ContentShape{get;set;}
	}
}
