using System;
using System.Drawing;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Common;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
  /// <summary>
  /// null-layout - node don't have any Layout manager, but can place child nodes to container client area itself.
  /// </summary>
  public class XYLayout : ILayoutManager
  {
    /// <summary>
    /// Constructs a new XYLayout
    /// </summary>
    public XYLayout() { /* empty */ }

    /* Methods */

    /// <summary>
    /// Method exist for compatibility with ILayoutManager interface
    /// </summary>
    /// <param name="component"></param>
    /// <param name="constraint"></param>
    public void addLayoutComponent(INodeShapeEx component, object constraint) {
      // empty
    }

    /// <summary>
    /// Method exist for compatibility with ILayoutManager interface
    /// </summary>
    /// <param name="component"></param>
    public void removeLayoutComponent(INodeShapeEx component) {
      // empty
    }

    ///<summary>implement ILayoutManager method</summary>
    public Size getMinimumLayoutSize(IContainerNodeShape target, int width) { return Size.Empty; }
    ///<summary>implement ILayoutManager method</summary>
    public Size getMaximumLayoutSize(IContainerNodeShape target, int width) { return new Size(9000, 9000); }
    ///<summary>implement ILayoutManager method</summary>
    public Size getPreferredLayoutSize(IContainerNodeShape target, int width) {
      // The preferred size is the box that runs from the content origin to the furthest right and
      // bottom edge of any child.
      return calcMinRect(target).Size;
    }

    ///<summary>implement ILayoutManager method</summary>
    public void layoutContainer(IContainerNodeShape target) {
      // Children keep the positions they were given. This pass only places new children and pulls
      // others back inside the container.
      if ( target.ShapeCount == 0 ) return;

      Point defaultLoc = target.ContentShape.Location;

      foreach(object o in target.Shapes) {
        INodeShapeEx m = o as INodeShapeEx;
        if( m != null ) {
          // A child at (0,0) is treated as not yet placed and moved to the content origin.
          if( m.Location.IsEmpty ) m.Location = defaultLoc;
          Point newLoc = m.Location;
          // Right and bottom are clamped first, then left and top, so a child larger than the
          // container ends up aligned at the top-left.
          if( m.PaintBox.Right > target.DisplayBox.Right )
            newLoc.X = target.DisplayBox.Right - m.PaintBox.Width;
          if( m.PaintBox.Bottom > target.DisplayBox.Bottom )
            newLoc.Y = target.DisplayBox.Bottom - m.PaintBox.Height;
          // The lower limit is the container Location, while the upper limits come from
          // DisplayBox.
          if (newLoc.X < target.Location.X) newLoc.X = target.Location.X;
          if (newLoc.Y < target.Location.Y) newLoc.Y = target.Location.Y;

          // Location is set only when the clamped point differs from the current one.
          if( !m.Location.Equals(newLoc) )
            m.Location = newLoc;
        }
      }
    }

    /* Internal lib. */

    private Rectangle calcMinRect(IContainerNodeShape container) {
      // Starts as an empty rectangle at the content origin. Only the right and bottom edges grow.
      // Example: origin (10,10) and a child PaintBox (30,40,50,20) give (10,10,70,50).
      Rectangle r = new Rectangle(container.ContentShape.Location, Size.Empty);

      foreach(object o in container.Shapes) {
        IShape m = o as IShape;
        Rectangle m_r = m.PaintBox;
        int left = r.Left;
        int top = r.Top;
        // Left and top stay at the origin, and right and bottom take the larger of the current
        // edge and the child's edge.
        int right = (r.Left > m_r.Right) ? r.Left : m_r.Right;
        int bottom = (r.Top > m_r.Bottom) ? r.Top : m_r.Bottom;


        Rectangle newRect = Rectangle.FromLTRB(left,top,right,bottom);

        r = Rectangle.Union(r, newRect);
        // The rectangle is also at least as large as each child's PaintBox, even when that child
        // lies above or left of the origin.
        if( r.Width < m_r.Width ) r.Width = m_r.Width;
        if( r.Height < m_r.Height ) r.Height = m_r.Height;
      }

      return r;
    }
  }
}
