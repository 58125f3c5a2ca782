using System;
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public partial class GridBagLayout
{
/// <summary>
/// Places the visible children in the grid's cells and measures the cells. A child's cell is
/// its gridx/gridy, or with RELATIVE the next cell of the row (the row's first after a
/// REMAINDER child, which ends the row and spans to the last column). Each column is as wide
/// as its widest one-column child (minimum or preferred size, by sizeflag, plus ipadx and the
/// insets); a wider spanning child widens the last column it covers; rows likewise. A column
/// weighs as its heaviest child. Children are measured for the given width less the
/// parent's insets.
/// </summary>
protected GridBagLayoutInfo getLayoutInfo(IContainerNodeShape parent, int sizeflag, int width)
{
    GridBagLayoutInfo info = new GridBagLayoutInfo();
    Insets borders = parent.getInsets(parent.Size, true);
    int childWidth = width > 0 ? Math.Max(0, width - borders.left - borders.right) : width;
    int curX = 0, curY = 0;
    foreach (object shape in parent.Shapes)
    {
        INodeShapeEx child = shape as INodeShapeEx;
        if (child == null || !child.Visible)
            continue;
        GridBagConstraints c = lookupConstraints(child);
        c.tempX = c.gridx >= 0 ? c.gridx : curX;
        c.tempY = c.gridy >= 0 ? c.gridy : curY;
        c.tempWidth = c.gridwidth > 0 ? c.gridwidth : 1;
        c.tempHeight = c.gridheight > 0 ? c.gridheight : 1;
        if (c.gridwidth == GridBagConstraints.REMAINDER)
        {
            curX = 0;
            curY = c.tempY + c.tempHeight;
        }
        else
        {
            curX = c.tempX + c.tempWidth;
            curY = c.tempY;
        }
        info.width = Math.Max(info.width, c.tempX + c.tempWidth);
        info.height = Math.Max(info.height, c.tempY + c.tempHeight);
        int available = childWidth > 0 ? Math.Max(0, childWidth - c.insets.left - c.insets.right - c.ipadx) : childWidth;
        Size size = sizeflag == PREFERREDSIZE ? child.getPreferredSize(available) : child.getMinimumSize(available);
        c.minWidth = size.Width;
        c.minHeight = size.Height;
    }
    // A REMAINDER child spans to the last column.
    foreach (object shape in parent.Shapes)
    {
        INodeShapeEx child = shape as INodeShapeEx;
        if (child == null || !child.Visible)
            continue;
        GridBagConstraints c = lookupConstraints(child);
        if (c.gridwidth == GridBagConstraints.REMAINDER)
            c.tempWidth = info.width - c.tempX;
        if (c.gridheight == GridBagConstraints.REMAINDER)
            c.tempHeight = info.height - c.tempY;
    }
    // One-cell children first, then the spanning ones widen their last cell by what is missing.
    for (int pass = 0; pass < 2; pass++)
    {
        foreach (object shape in parent.Shapes)
        {
            INodeShapeEx child = shape as INodeShapeEx;
            if (child == null || !child.Visible)
                continue;
            GridBagConstraints c = lookupConstraints(child);
            if ((pass == 0) == (c.tempWidth == 1))
                widen(info.minWidth, info.weightX, c.tempX, c.tempWidth, c.minWidth + c.ipadx + c.insets.left + c.insets.right, c.weightx);
            if ((pass == 0) == (c.tempHeight == 1))
                widen(info.minHeight, info.weightY, c.tempY, c.tempHeight, c.minHeight + c.ipady + c.insets.top + c.insets.bottom, c.weighty);
        }
    }
    return info;
}

/// <summary>
/// The last of the span cells of a child grows to what the child needs beyond the cells before
/// it, and weighs at least as the child.
/// </summary>
private static void widen(int[] sizes, double[] weights, int start, int span, int needed, double weight)
{
    int last = start + span - 1;
    for (int i = start; i < last; i++)
        needed -= sizes[i];
    sizes[last] = Math.Max(sizes[last], needed);
    weights[last] = Math.Max(weights[last], weight);
}

/// <summary>
/// Lays the children out in the grid measured at their preferred sizes for the parent's width.
/// Room the parent has beyond the grid goes to the columns and rows by their weights (none when
/// all weigh nothing); each child then takes its cells less its insets, placed by its fill and
/// anchor (adjustForGravity). Locations are relative to the parent; normalizeLocations makes
/// them absolute.
/// </summary>
protected void arrangeGrid(IContainerNodeShape parent)
{
    GridBagLayoutInfo info = getLayoutInfo(parent, PREFERREDSIZE, parent.Size.Width);
    Size needed = getMinSize(parent, info);
    distribute(info.minWidth, info.weightX, info.width, parent.Size.Width - needed.Width);
    distribute(info.minHeight, info.weightY, info.height, parent.Size.Height - needed.Height);
    Insets borders = parent.getInsets(parent.Size, true);
    info.startx = borders.left;
    info.starty = borders.top;
    foreach (object shape in parent.Shapes)
    {
        INodeShapeEx child = shape as INodeShapeEx;
        if (child == null || !child.Visible)
            continue;
        GridBagConstraints c = lookupConstraints(child);
        Rectangle r = new Rectangle(info.startx, info.starty, 0, 0);
        for (int i = 0; i < c.tempX; i++)
            r.X += info.minWidth[i];
        for (int i = c.tempX; i < c.tempX + c.tempWidth; i++)
            r.Width += info.minWidth[i];
        for (int i = 0; i < c.tempY; i++)
            r.Y += info.minHeight[i];
        for (int i = c.tempY; i < c.tempY + c.tempHeight; i++)
            r.Height += info.minHeight[i];
        adjustForGravity(c, ref r);
        child.Location = r.Location;
        child.Size = new Size(Math.Max(0, r.Width), Math.Max(0, r.Height));
    }
    layoutInfo = info;
}

/// <summary>
/// Shares out extra pixels among the first count cells by weight, the rounding rest to the last
/// weighted cell.
/// </summary>
private static void distribute(int[] sizes, double[] weights, int count, int extra)
{
    double total = 0;
    for (int i = 0; i < count; i++)
        total += weights[i];
    if (extra <= 0 || total <= 0)
        return;
    int given = 0, lastWeighted = 0;
    for (int i = 0; i < count; i++)
    {
        if (weights[i] <= 0)
            continue;
        int share = (int)(extra * weights[i] / total);
        sizes[i] += share;
        given += share;
        lastWeighted = i;
    }
    sizes[lastWeighted] += extra - given;
}
}
}
