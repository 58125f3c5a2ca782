/*
 * Holds one computed grid: its column and row counts, its start offset, and the minimum size and
 * weight of each column and row. The arrays are preallocated at MAXGRIDSIZE, and only the first
 * width or height entries are read by GridBagLayout.
 */
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
public class GridBagLayoutInfo
{
public int width;
public int height;
public int startx;
public int starty;
public int[] minWidth;
public int[] minHeight;
public double[] weightX;
public double[] weightY;

public GridBagLayoutInfo()
{
    minWidth = new int[GridBagLayout.MAXGRIDSIZE];
    minHeight = new int[GridBagLayout.MAXGRIDSIZE];
    weightX = new double[GridBagLayout.MAXGRIDSIZE];
    weightY = new double[GridBagLayout.MAXGRIDSIZE];
}

}
}
