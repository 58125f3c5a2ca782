using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// This is the main interface for implementing any container (composite) shape.
	/// This interface is based on the interface java.awt.Container. Due to the fact
	/// that this interface is intended to work mostly with C# shapes, which are smaller 
	/// Java-like exclusive containers, design of the interface is changed for speed
	/// optimization (though it is compatible with java.awt.Container at some degree).
	/// Container could hold an arbitrary set of child shapes (which should be based on
	/// INodeShapeEx interface), which could be layed out by 
	/// the layout manager (@see ILayoutManager) using the following 
	/// layout manager constraints.
	/// </summary>
	public interface IShapeContainer {
		/// <summary>
		/// Inserts the indicated shape at the position indicated by index and associete
		/// given constraints with it which could be used by layout manager while layouting
		/// the container.
		/// </summary>
		/// <param name="shape">the component to be added</param>
		/// <param name="constraints">the constraints of the component added</param>
		void add(IShape shape, Object constraints);

		/// <summary>
		/// Inserts the indicated shape without specifying any constraints.
		/// </summary>
		/// <param name="shape"></param>
		void add(IShape shape); 				

		/// <summary>
		/// Removes the specified component from this container.
		/// </summary>
		/// <param name="shape">the component to be removed</param>
		/// <exception cref="ArgumentException">shape is not in this container.</exception>
		void remove(IShape shape);



		/// <summary>
		/// Reruns shapes held by container (this methods does not create a duplicate of the list)
		/// </summary>
		/// <returns>list of shapes held by container</returns>		
		IList Shapes{get;}

		/// <summary>
		/// Returns whether specified shape is belong to this container
		/// </summary>
		/// <param name="shape">the shape to check</param>
		/// <returns>true if given shape belongs to this container</returns>
		Boolean containsShape(IShape shape);
		
		/// <summary>
		/// Returns a number of shapes were added to this container
		/// </summary>
		/// <returns>a number of shapes were added to this container</returns>
		Int32 ShapeCount{get;}

		/// <summary>
		/// Moves specified shape to the front of the container (last to paint)
		/// </summary>
		/// <param name="shape">Shape to be moved</param>
		void moveToFront(IShape shape);

		/// <summary>
		/// Moves specified shape to the back of the container (first to paint)
		/// </summary>
		/// <param name="shape">Shape to be moved</param>
		void moveToBack(IShape shape);
	}
}
