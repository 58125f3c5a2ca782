using System;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;

namespace Elrevia.Together.DiagramBasics.Shapes.Common
{
	/// <summary>
	/// This interface is based on the java.awt.LayoutManager2
	/// interface for classes that know how to layout
	/// Containers based on a layout constraints object.
	/// </summary>
	public interface ILayoutManager
	{

		/// <summary>
		/// Adds the specified component with the specified
		/// constraints to the layout.
		/// </summary>
		/// <param name="comp">the component to be added</param>
		/// <param name="constraints">the constraints of the component</param>
		void addLayoutComponent(INodeShapeEx comp, Object constraints);

		/// <summary>
		/// Removes the specified component from the layout.
		/// </summary>
		/// <param name="comp">the component to be removed</param>
		void removeLayoutComponent(INodeShapeEx comp);

		/// <summary>
		/// Calculates the preferred size dimensions for the specified
		/// container, given the components it contains.
		/// The indended to be called by container shape only.
		/// </summary>
		/// <param name="parent">the component to be laid out</param>
		/// <param name="width">the width that is used to calculate the preferred size</param>
		/// <returns></returns>
		Size getPreferredLayoutSize(IContainerNodeShape parent,int width);

		/// <summary>
		/// Calculates the minimum size dimensions for the specified
		/// container, given the components it contains.
		/// The indended to be called by container shape only.
		/// </summary>
		/// <param name="parent">the component to be laid out</param>
		/// <param name="width">the width that is used to calculate the minimum size</param>
		/// <returns></returns>
		Size getMinimumLayoutSize(IContainerNodeShape parent,int width);

		/// <summary>
		/// Calculates the maximum size dimensions for the specified
		/// container, given the components it contains.
		/// The indended to be called by container shape only.
		/// </summary>
		/// <param name="parent">the component to be laid out</param>
		/// <param name="width">the width that is used to calculate the maximum size</param>
		/// <returns></returns>
		Size getMaximumLayoutSize(IContainerNodeShape parent,int width);

		/// <summary>
		/// Lays out the specified container.
		/// The indended to be called by container shape only.
		/// </summary>
		/// <param name="parent">the container to be laid out</param>
		/// <see cref="IContainerNodeShape.add"/>
		void layoutContainer(IContainerNodeShape parent);
	}
}
