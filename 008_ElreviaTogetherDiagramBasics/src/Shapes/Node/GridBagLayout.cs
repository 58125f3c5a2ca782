/*
 * Grid layout manager for container node shapes. It keeps each child's constraints in comptable,
 * and a lookup for an unknown child stores and returns a copy of the default constraints.
 * layoutContainer places the children with arrangeGrid and then shifts them with
 * normalizeLocations. The size queries build a GridBagLayoutInfo with getLayoutInfo and add up its
 * column widths and row heights plus the container's insets. The layoutInfo field holds a computed
 * grid and is read by getLayoutOrigin, getLayoutDimensions, getLayoutWeights and location. Each of
 * these returns an empty result while layoutInfo is null.
 */
using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Collections;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public partial class GridBagLayout: ILayoutManager
{
/// <summary>
/// Sets the length of every per-column and per-row array in GridBagLayoutInfo.
/// </summary>
public const int MAXGRIDSIZE = 512;
/// <summary>
/// MINSIZE and PREFERREDSIZE are the size kinds passed to getLayoutInfo by getMinimumLayoutSize and
/// getPreferredLayoutSize.
/// </summary>
public const int MINSIZE = 1;
public const int PREFERREDSIZE = 2;

/// <summary>
/// Maps each child shape to its constraints. Every stored value is a clone made by setConstraints.
/// </summary>
protected Hashtable comptable;
protected GridBagConstraints defaultConstraints;
protected GridBagLayoutInfo layoutInfo;

public int[] columnWidths;
public int[] rowHeights;
public double[] columnWeights;
public double[] rowWeights;

/// <summary>
/// Starts as false. When it is true, location scans the columns from the last one and
/// adjustForGravity mirrors the horizontal placement.
/// </summary>
private bool rightToLeft = false;

public GridBagLayout()
{
    comptable = new Hashtable();
    // The defaults are a relative position, a 1x1 span, zero weights, a centered anchor, no fill,
    // zero insets and zero padding.
    defaultConstraints = new GridBagConstraints(GridBagConstraints.RELATIVE, GridBagConstraints.RELATIVE,
        1, 1, 0, 0, GridBagConstraints.CENTER, GridBagConstraints.NONE,
        new Insets(0, 0, 0, 0), 0, 0);
}

public void setConstraints(INodeShapeEx comp,
                           GridBagConstraints constraints)
{
    // Stores a clone, so later edits to the caller's object do not change the stored layout.
    comptable[comp] = constraints.Clone();
}

/// <summary>
/// Returns a copy, so editing the result has no effect until it is passed back through
/// setConstraints. A child without an entry first gets a copy of the defaults stored for it.
/// </summary>
public GridBagConstraints getConstraints(INodeShapeEx comp)
{
    GridBagConstraints constraints = (GridBagConstraints)comptable[comp];
	if(constraints == null)
	{
	    setConstraints(comp, defaultConstraints);
	    constraints = (GridBagConstraints)comptable[comp];
	}
	return (GridBagConstraints)constraints.Clone();
}

/// <summary>
/// Unlike getConstraints, this returns the stored object itself, so any change made to the result
/// is seen by every later lookup.
/// </summary>
protected GridBagConstraints lookupConstraints(INodeShapeEx comp)
{
	GridBagConstraints constraints = (GridBagConstraints)comptable[comp];
	if(constraints == null)
	{
	    setConstraints(comp, defaultConstraints);
	    constraints = (GridBagConstraints)comptable[comp];
	}
	return constraints;
}

private void removeConstraints(INodeShapeEx comp)
{
	comptable.Remove(comp);
}

public Point getLayoutOrigin()
{
    Point ret = Point.Empty;
    if (layoutInfo != null)
    {
        ret.X = layoutInfo.startx;
        ret.Y = layoutInfo.starty;
    }
    return ret;
}

/// <summary>
/// Index [0] holds copies of the first width column minimum widths and index [1] holds copies of
/// the first height row minimum heights.
/// </summary>
public int[][] getLayoutDimensions()
{
    if (layoutInfo == null) 
    {
	    int[][] dim = new int[2][];
		dim[0] = new int[0];
	    dim[1] = new int[0];
	    return dim;
	} 
    int[][] dim2 = new int[2][];
    dim2[0] = new int[layoutInfo.width];
    dim2[1] = new int[layoutInfo.height];
    Array.Copy(layoutInfo.minWidth, 0, dim2[0], 0, layoutInfo.width);
    Array.Copy(layoutInfo.minHeight, 0, dim2[1], 0, layoutInfo.height);

	return dim2;
}

public double[][] getLayoutWeights()
{
    if (layoutInfo == null) 
     {
	    double[][] weights = new double[2][];
		weights[0] = new double[0];
	    weights[1] = new double[0];
	    return weights;
	} 
	double[][] weights2 = new double[2][];
    weights2[0] = new double[layoutInfo.width];
    weights2[1] = new double[layoutInfo.height];
    Array.Copy(layoutInfo.weightX, 0, weights2[0], 0, layoutInfo.width);
    Array.Copy(layoutInfo.weightY, 0, weights2[1], 0, layoutInfo.height);
	return weights2;

}

/// <summary>
/// Maps a point to a grid cell index by adding up minimum sizes from the start offset. For example,
/// with startx 10, column widths {20, 30} and x 35, the sum is 30 after column 0, which is not past
/// 35, and 60 after column 1, so X is 1. A point past every column gives width.
/// </summary>
public Point location(int x, int y)
{
	Point loc = Point.Empty;
	if(layoutInfo == null)
	{
	   return loc;
	}
	int i;
	int d = layoutInfo.startx;
	if (!rightToLeft)
	{
	    for (i = 0 ; i < layoutInfo.width ; i++)
	    {
	        d += layoutInfo.minWidth[i];
	        if (d > x) 
	        {
			    break;
		    }
	    }
	}
	else
	{
	    // In right-to-left mode the test runs before each width is added, and i++ then turns the
	    // break index into the cell index.
	    for (i = layoutInfo.width - 1 ; i >= 0 ; i--)
	    {
	        if (d > x) 
	        {
			    break;
		    }
	        d += layoutInfo.minWidth[i];
	    }
	    i++;
	}
    loc.X = i;

    d = layoutInfo.starty;
	 for (i = 0 ; i < layoutInfo.height ; i++)
	 {
	    d += layoutInfo.minHeight[i];
        if (d > y) {
		    break;
	    }
	}
	loc.Y = i;
	return loc;
}

public void addLayoutComponent(INodeShapeEx comp, object constraints) 
{
    // Any other constraints object is ignored, and the shape keeps whatever entry it already had.
    if (constraints is GridBagConstraints) 
    {
	    setConstraints(comp, (GridBagConstraints) constraints);
	}
}

public void removeLayoutComponent(INodeShapeEx comp) 
{
	removeConstraints(comp);
}

public Size getPreferredLayoutSize(IContainerNodeShape parent, int width)
{
        GridBagLayoutInfo info = getLayoutInfo(parent, PREFERREDSIZE, width);
		return getMinSize(parent, info);
}

public Size getMinimumLayoutSize(IContainerNodeShape parent, int width) 
{
    GridBagLayoutInfo info = getLayoutInfo(parent, MINSIZE, width);
    return getMinSize(parent, info);
}

/// <summary>
/// Returns a fixed 9000x9000 whatever the content is.
/// </summary>
public Size getMaximumLayoutSize(IContainerNodeShape target, int width)
{
	return new Size(9000, 9000);
}

public float getLayoutAlignmentX(IContainerNodeShape parent)
{
        return 0.5f;
}

public float getLayoutAlignmentY(IContainerNodeShape parent)
{
        return 0.5f;
}

public void invalidateLayout(IContainerNodeShape target)
{
}

public void layoutContainer(IContainerNodeShape parent) 
{
	// The order matters: arrangeGrid places the children first, and normalizeLocations then shifts
	// those positions.
	arrangeGrid(parent);
	normalizeLocations(parent);
}

/// <summary>
/// Finds the smallest Y among visible, non-empty children, then moves each of them so the topmost
/// one sits at the parent's top inset. Each child's X is offset by the parent's X. For example,
/// with minY 5, a child at Y 25, a parent at Y 100 and a top inset of 4, the child moves to 25 - 5
/// + 100 + 4 = 124.
/// </summary>
private void normalizeLocations(IContainerNodeShape parent)
{
    int minY = Int32.MaxValue;
    int i;
    for (i = 0; i < parent.Shapes.Count; i++)
    {
        INodeShapeEx child = (INodeShapeEx)parent.Shapes[i];
        // Hidden children and children of empty size neither set minY nor get moved.
        if (child.Visible && (! child.Size.IsEmpty) && (child.Location.Y < minY))
        {
            minY = child.Location.Y;
        }
    }
    
    Insets borders = parent.getInsets(parent.Size, false);
    for (i = 0; i < parent.Shapes.Count; i++)
    {
        INodeShapeEx child = (INodeShapeEx)parent.Shapes[i];
        if (child.Visible && (! child.Size.IsEmpty))
        {
            Point location = child.Location;
            child.Location = new Point(
                location.X + parent.Location.X,
                (int)(location.Y - minY + parent.Location.Y + borders.top));
        }
    }

}

/// <summary>
/// Shrinks the cell rectangle by the insets. On each axis that is not filled, it clamps the size to
/// the minimum plus the padding and hands the leftover space to the anchor. For example, a cell 100
/// wide with insets of 5 and 5, minWidth 40, ipadx 0, no fill and a CENTER anchor gives X + 5, a
/// width of 90 clamped to 40 and diffx 50, so X moves a further 25.
/// </summary>
protected void adjustForGravity(GridBagConstraints constraints, ref Rectangle r)
{
    if (!rightToLeft)
    {
        r.X += constraints.insets.left;
    } else 
    {
        // In right-to-left mode, X moves left by the width less the right inset, before the width
        // itself is reduced.
        r.X -= (r.Width - constraints.insets.right);
    }
    r.Width -= (constraints.insets.left + constraints.insets.right);
    r.Y += constraints.insets.top;
    r.Height -= (constraints.insets.top + constraints.insets.bottom);
    int diffx = 0;
    if ((constraints.fill != GridBagConstraints.HORIZONTAL) &&
        (constraints.fill != GridBagConstraints.BOTH)) 
    {
		if (r.Width > (constraints.minWidth + constraints.ipadx))
		{
		    diffx = r.Width - (constraints.minWidth + constraints.ipadx);
		    r.Width = constraints.minWidth + constraints.ipadx;
		}
    }
    
    int diffy = 0;
    if ((constraints.fill != GridBagConstraints.VERTICAL) &&
        (constraints.fill != GridBagConstraints.BOTH)) 
    {
	    if (r.Height > (constraints.minHeight + constraints.ipady))
	    {
	        diffy = r.Height - (constraints.minHeight + constraints.ipady);
            r.Height = constraints.minHeight + constraints.ipady;
        }
    }
    // The anchor uses integer halves, so an odd leftover space rounds the offset down. NORTHWEST
    // keeps the top-left corner.
    switch(constraints.anchor)
    {
    case GridBagConstraints.CENTER:
        r.X += diffx / 2;
        r.Y += diffy / 2;
        break;
    case GridBagConstraints.NORTH: 
    case GridBagConstraints.PAGE_START: 
        r.X += diffx / 2;
        break;
    case GridBagConstraints.NORTHEAST:
        r.X += diffx;
        break;
    case GridBagConstraints.EAST:
        r.X += diffx;
        r.Y += diffy / 2;
        break;
    case GridBagConstraints.SOUTHEAST:
        r.X += diffx;
        r.Y += diffy;
        break;
    case GridBagConstraints.SOUTH:
    case GridBagConstraints.PAGE_END:
        r.X += diffx / 2;
        r.Y += diffy;
        break;
    case GridBagConstraints.SOUTHWEST:
        r.Y += diffy;
        break;
    case GridBagConstraints.WEST:
        r.Y += diffy / 2;
        break;
    case GridBagConstraints.LINE_START:
        if (rightToLeft) 
        {
		    r.X += diffx;
		}
        r.Y += diffy / 2;
	    break;
    case GridBagConstraints.LINE_END:
        if (!rightToLeft) 
        {
		    r.X += diffx;
		}
	    r.Y += diffy / 2;
	    break;
    case GridBagConstraints.FIRST_LINE_START:  
        if (rightToLeft) 
        {
         r.X += diffx;
        }
	    break;
    case GridBagConstraints.FIRST_LINE_END: 
        if (!rightToLeft) 
        {
         r.X += diffx;
        }
	    break;
    case GridBagConstraints.LAST_LINE_START: 
        if (rightToLeft) 
        {
         r.X += diffx;
        }
	    r.Y += diffy;
	    break;
    case GridBagConstraints.LAST_LINE_END: 
        if (!rightToLeft) 
        {
         r.X += diffx;
        }
	    r.Y += diffy;
	    break;
    case GridBagConstraints.NORTHWEST: 
        break;
    default: 
	    throw new ArgumentException("illegal anchor value");
	}
}

/// <summary>
/// Adds up the column minimum widths and row minimum heights, then asks the container for its
/// insets at that content size and adds them.
/// </summary>
protected Size getMinSize(IContainerNodeShape parent, 
                          GridBagLayoutInfo info)
{
	Size dim = Size.Empty;
	
	int i;

	int w = 0;
	for (i = 0 ; i < info.width ; i++)
	{
	    w += info.minWidth[i];
	}

	int h = 0;
	for (i = 0 ; i < info.height ; i++)
	{
	    h += info.minHeight[i];
	}
	Insets borders = parent.getInsets(new Size(w, h), true);
	dim.Width = w + borders.left + borders.right;
	dim.Height = h + borders.top + borders.bottom;
	return dim;
}
}
}
