using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using IDiagramView = Elrevia.Together.OpenAPI3.Diagram.IDiagramView;

namespace Elrevia.Together.DiagramBasics.Tool
{
  /// <summary>
  /// Shared highlight helpers for drop and link targets; every method accepts a null node and then
  /// does nothing to it.
  /// </summary>
  public class HighlightUtil
  {
    /// <summary>
    /// Add a diagram highlight for a specified diagram node
    /// </summary>
    /// <param name="node">the node to highlight</param>
    public static void addHighlidht(IDiagramView diagram, IDiagramNode node)
    {
      if(node != null)
      {
        IShape shape= node.Shape;
        if (shape != null)
        {
          Rectangle bounds = shape.DisplayBox;
          // For a node whose shape cannot move, the highlight is widened horizontally to the
          // container's width while keeping its own vertical extent.
          if (!shape.Movable)
          {
            // this is a handle shape - enlarge bounds to parent's bounds
            IDiagramNode parent = node.ContainerHolder;
            if (parent != null && parent.NodeShape != null)
            {
              Rectangle wide = parent.NodeShape.DisplayBox;
              bounds = new Rectangle(wide.X, bounds.Y, wide.Width, bounds.Height);
            }
          }
          diagram.addHighlight(shape, shape.getHighlightBounds(bounds));
        }
      }
    }

    /// <summary>
    /// Remove diagram node highlights for the selected node.
    /// </summary>
    /// <param name="node">the node to remove highlights from</param>
    public static void removeHighlidht(IDiagramView diagram, IDiagramNode node)
    {
      if(node != null)
      {
        IElementNodeShape shape = node.NodeShape;
        if (shape != null)
        {
          diagram.removeHighlight(shape);
        }
      }
    }

    /// <summary>
    /// destNode holds the currently highlighted node; it is swapped only when the entity changes,
    /// so hovering over one node does not flicker. A null node clears the highlight and shows the
    /// No cursor.
    /// </summary>
    public static void highlightNode(IDiagramView diagram, IDiagramNode node, ref IDiagramNode destNode)
    {
      if (node != null)
      {
        if (destNode == null || node.EntityId != destNode.EntityId)
        {
          removeHighlidht(diagram, destNode);
          destNode = node;
          addHighlidht(diagram, destNode);
          diagram.Cursor = Cursors.Cross;
        }
      }
      else
      {
        diagram.Cursor = Cursors.No;
        if (destNode != null)
        {
          removeHighlidht(diagram, destNode);
          destNode = null;
        }
      }
    }
  }
}
