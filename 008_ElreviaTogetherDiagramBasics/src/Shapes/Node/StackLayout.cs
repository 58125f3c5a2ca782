using System;
using System.Drawing;

using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{

  /// <summary>
  /// Stacks the visible children top to bottom, each stretched to the content width, with vgap
  /// pixels between neighbours.
  /// </summary>
  public class StackLayout : ILayoutManager
  {
    ///<summary>vertical interval</summary>
    private int vgap;

    /// <summary>
    /// Empty constructor, creates an instance of StackLayout manager with
    /// components aligned vertically from top to bottom with empty vertical
    /// interval.
    /// </summary>
    public StackLayout() : this(0) { /* empty */ }
    
    /// <summary>
    /// Creates an instance of StackLayout manager with
    /// components aligned vertically from top to bottom with specified
    /// interval.
    /// </summary>
    /// <param name="vgap">Indicates interval between components</param>
    public StackLayout(int vgap) {
      this.vgap = vgap;
    }
    
    /// <summary>
    /// Empty method, cause StackLayout doesn't need to store any data about components.
    /// </summary>
    /// <param name="component">Added node</param>
    /// <param name="constraint">Additional info about component</param>
    ///
    public virtual void addLayoutComponent(INodeShapeEx component, object constraint) {
      // empty method, cause StackLayout doesn't need to store any data about components
    }
    /// <summary>
    /// Empty method, cause StackLayout doesn't need to store any data about components.
    /// </summary>
    /// <param name="component">Removed node</param>
    public virtual void removeLayoutComponent(INodeShapeEx component) {
      // empty method, cause StackLayout doesn't need to store any data about components
    }

    /// <summary>
    /// Calculate minimum required size for Node container based on its content and insets
    /// </summary>
    /// <param name="target">Container to count size for</param>
    /// <returns>Minimum required size for container</returns>
    public virtual Size getMinimumLayoutSize(IContainerNodeShape target, int width) {
      bool needVGap = false;
      Size minSize = new Size(0, 0);

      // Hidden children add neither height nor a gap. The box is as wide as the widest child and
      // as tall as the children stacked.
      foreach(INodeShapeEx m in target.Shapes) {
        if (!m.Visible) continue;
        Size s = m.getMinimumSize(width);
        minSize.Width = Math.Max(s.Width, minSize.Width);
        minSize.Height += s.Height+vgap;
        needVGap = true;
      }
      // The loop adds a gap after every child, so one trailing gap comes off: three 20-high
      // children with vgap 5 give 75 - 5 = 70.
      if(needVGap) minSize.Height -= vgap;

      // Insets are asked for with the content size and true here, while layoutContainer asks with
      // the full box size and false.
      Insets insets = target.getInsets(minSize, true);
      minSize.Width  += insets.left + insets.right ;
      minSize.Height += insets.top  + insets.bottom;

      return minSize;
    }
    
    /// <summary>
    /// Calculate maximum required size for Node container based on its content and insets
    /// </summary>
    /// <param name="target">Container to count size for</param>
    /// <returns>Maximum required size for container</returns>
    public virtual Size getMaximumLayoutSize(IContainerNodeShape target, int width) {
      bool needVGap = false;
      Size maxSize = new Size(0, 0);

      foreach(INodeShapeEx m in target.Shapes) {
        if (!m.Visible) continue;
        Size s = m.getMaximumSize(width);
        maxSize.Width = Math.Max(s.Width, maxSize.Width);
        // Maximum heights can be very large, so they are added through Sum, which caps an overflow
        // at 9000 instead of wrapping negative.
        maxSize.Height = Sum(maxSize.Height, s.Height, vgap);
        needVGap = true;
      }
      // With no visible child the result is 9000 x 9000 with no insets added, the same value
      // XYLayout reports for its maximum.
      if(needVGap) maxSize.Height -= vgap;
      else return new Size(9000, 9000);

      Insets insets = target.getInsets(maxSize, true);
      maxSize.Width  = Sum(maxSize.Width, insets.left, insets.right);
      maxSize.Height = Sum(maxSize.Height, insets.top,  insets.bottom );

      return maxSize;
    }
    
    /// <summary>
    /// Calculate preferred jsize for Node container based on its content and insets
    /// </summary>
    /// <param name="target">Container to count size for</param>
    /// <returns>Preferred size for container</returns>
    public virtual Size getPreferredLayoutSize(IContainerNodeShape target, int width) {
      bool needVGap = false;
      Size prefSize = new Size(0, 0);

      foreach(INodeShapeEx m in target.Shapes) {
        if (!m.Visible) continue;
        Size s = m.getPreferredSize(width);
        prefSize.Width = Math.Max(s.Width, prefSize.Width);
        prefSize.Height += s.Height+vgap;
        needVGap = true;
      }
      if(needVGap) prefSize.Height -= vgap;

      Insets insets = target.getInsets(prefSize, true);
      prefSize.Width  += insets.left + insets.right ;
      prefSize.Height += insets.top  + insets.bottom;

      return prefSize;
    }
    
    /// <summary>
    /// Calculate layout for all contained nodes
    /// </summary>
    /// <param name="target">Node container to layout it children</param>
    public virtual void layoutContainer(IContainerNodeShape target) {
      // if no contained nodes - exit
      if (target.ShapeCount == 0) return;

      // calc bounds for child nodes content (almost all container's size minus content insets)
      Insets insets = target.getInsets(target.Size, false);
      int curY      = target.Location.Y + insets.top;
      int toY       = target.Location.Y + target.Size.Height - insets.bottom;
      int leftX     = target.Location.X + insets.left;
      int width     = target.Size.Width - insets.left - insets.right;
      // Gaps are counted only between visible children, once they are counted below.
      int height    = target.Size.Height - insets.top - insets.bottom;
      
      // calc prefSize/minSize/maxSize for all child nodes
      int  prefSize = 0;
      int   minSize = 0;
      int   maxSize = 0;
      int   visibleCount = 0;
      // These three totals choose the branch below: minimum first, then maximum, then preferred,
      // then a blend between minimum and preferred.
      foreach(INodeShapeEx m in target.Shapes)
      {
        if (!m.Visible) continue;
        prefSize = Sum(prefSize, m.getPreferredSize(width).Height);
        minSize  = Sum(minSize,  m.getMinimumSize(width).Height);
        maxSize = Sum(maxSize, m.getMaximumSize(width).Height);
        visibleCount++;
      }
      if (visibleCount > 1) height -= (visibleCount - 1)*vgap;

      // if summary minSize of childrens bigger than container size -
      // set minSize for all children
      if( (minSize >= height) ) 
      {
        // give to each child minSize
        foreach(INodeShapeEx nodeShape in target.Shapes)
        {
          if (!nodeShape.Visible) continue;
          int m = nodeShape.getMinimumSize(width).Height;
          // When even the minimum heights do not fit, a child that would cross the bottom content
          // edge is cut to end at toY.
          if ( (curY + m) > toY) m = (toY - curY);
          
          nodeShape.Location = new Point(leftX, curY);
          nodeShape.Size = new Size(width, m);
          curY += m + vgap;
        }
      }
        // if summary maxSize of childrens smaller than container size -
        // set maxSize for all children
      else if ( (maxSize <= height) ) 
      {
        // Every maximum fits, so each child gets its maximum height. Any space left stays empty
        // below the last child.
        foreach(INodeShapeEx nodeShape in target.Shapes)
        {
          if (!nodeShape.Visible) continue;
          int m = nodeShape.getMaximumSize(width).Height;
          
          nodeShape.Location = new Point(leftX, curY);
          nodeShape.Size = new Size(width, m);
          curY += m + vgap;
        }
      }
        // if summary prefSize of childrens smaller than container size -
        // set prefSize for all children
      else if ( (prefSize <= height)) 
      {
        foreach(INodeShapeEx nodeShape in target.Shapes)
        {
          if (!nodeShape.Visible) continue;
          int pref = nodeShape.getPreferredSize(width).Height;
          int max = nodeShape.getMaximumSize(width).Height;
          // Preferred heights fit here, but no child grows past its own maximum.
          if (pref > max) pref = max;

          nodeShape.Location = new Point(leftX, curY);
          nodeShape.Size = new Size(width, pref);
          curY += pref + vgap;
        }
      }
        // if summary prefSize of childrens bigger than container size -
        // each child gets a height between its minHeight and prefHeight
      else if (prefSize > height)
      {
        // Fraction of each child's minimum-to-preferred range that fits. It lies in (0, 1) because
        // minSize < height < prefSize, so the divisor is never zero. Example: height 100, minSize
        // 60, prefSize 140 gives 40 / 80 = 0.5.
        double prefH = (height - minSize) / (double)(prefSize - minSize);
        foreach(INodeShapeEx nodeShape in target.Shapes)
        {
          if (!nodeShape.Visible) continue;
          int minH = nodeShape.getMinimumSize(width).Height;
          int prf = nodeShape.getPreferredSize(width).Height;
          
          // With a fraction of 0.5, a child with minimum 20 and preferred 60 gets 20 + (int)(40 *
          // 0.5) = 40. The cast truncates, so a few pixels may stay unused.
          int dif = (int)((prf - minH) * prefH);

          int size = minH + dif;

          nodeShape.Location = new Point(leftX, curY);
          nodeShape.Size = new Size(width, size);
          curY += size + vgap;
        }
      }
    }

    // fix add/substract overflow
    public int Sum(int a, int b, int c) {
      // checked makes overflow throw, and the catch turns it into 9000. Example: Sum(int.MaxValue,
      // 1, 0) returns 9000.
      try {
        return checked(a + b + c);
      } catch (System.OverflowException) {
        return 9000;
      }
    }

    // fix add/substract overflow
    public int Sum(int a, int b) {
      try {
        return checked(a + b);
      } catch (System.OverflowException) {
        return 9000;
      }
    }
  }
}
