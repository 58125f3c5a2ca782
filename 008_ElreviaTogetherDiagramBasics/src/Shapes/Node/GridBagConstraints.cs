/*
 * Holds one shape's placement settings for the grid layout: its cell, its span, its stretch
 * weights, how it is anchored and filled within the cell, its insets and its internal padding.
 * GridBagLayout keeps one clone of these per child shape and reads them when it positions the
 * shape. Clone makes a memberwise copy of every field.
 */
using System;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class GridBagConstraints: ICloneable
{
/// <summary>
/// Only RELATIVE appears in the shown code, as the default gridx and gridy in GridBagLayout.
/// </summary>
public const int RELATIVE = -1;
public const int REMAINDER = 0;

/// <summary>
/// In adjustForGravity, HORIZONTAL or BOTH keeps the full cell width, and VERTICAL or BOTH keeps
/// the full cell height; NONE shrinks the shape on both axes.
/// </summary>
public const int NONE = 0;
public const int BOTH = 1;
public const int HORIZONTAL = 2;
public const int VERTICAL = 3;

/// <summary>
/// adjustForGravity accepts only these anchor codes (10 to 26) and throws ArgumentException for any
/// other value.
/// </summary>
public const int CENTER = 10;
public const int NORTH = 11;
public const int NORTHEAST = 12;
public const int EAST = 13;
public const int SOUTHEAST = 14;
public const int SOUTH = 15;
public const int SOUTHWEST = 16;
public const int WEST = 17;
public const int NORTHWEST = 18;
public const int PAGE_START = 19;
public const int PAGE_END = 20;
public const int LINE_START = 21;
public const int LINE_END = 22;
public const int FIRST_LINE_START = 23;
public const int FIRST_LINE_END = 24;
public const int LAST_LINE_START = 25;
public const int LAST_LINE_END = 26;
public int gridx;
public int gridy;
public int gridwidth;
public int gridheight;
public double weightx;
public double weighty;
public int anchor;
public int fill;
            
public Insets insets;
public int ipadx;
public int ipady;
public int tempX;
public int tempY;
public int tempWidth;
public int tempHeight;
/// <summary>
/// adjustForGravity adds ipadx and ipady to these values to get the shape's size on an axis it does
/// not fill.
/// </summary>
public int minWidth;
public int minHeight;
/// <summary>
/// The constructor does not set the temp fields or minWidth and minHeight, so they start at 0.
/// </summary>
public GridBagConstraints(int gridx, int gridy,
        int gridwidth, int gridheight,
        double weightx, double weighty,
        int anchor, int fill,
        Insets insets, int ipadx, int ipady)
{
	    this.gridx = gridx;
	    this.gridy = gridy;
	    this.gridwidth = gridwidth;
	    this.gridheight = gridheight;
	    this.fill = fill;
	    this.ipadx = ipadx;
	    this.ipady = ipady;
	    this.insets = insets;
	    this.anchor = anchor;
	    this.weightx = weightx;
	    this.weighty = weighty;
	}
    public object Clone()
    {
        GridBagConstraints c = (GridBagConstraints)this.MemberwiseClone();
        return c;
    }
}
}
