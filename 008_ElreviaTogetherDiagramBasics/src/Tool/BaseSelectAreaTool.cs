/*
 * Selects every node and link whose display box meets the rubber-band rectangle when the mouse is
 * released, replacing the previous selection.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public class BaseSelectAreaTool : RubberBandTool
  {
    public BaseSelectAreaTool()
      : base("Select_Area")
    {
    }

    public override void MouseUp(MouseEventArgs evt)
    {
      base.MouseUp(evt);
      // A release at the exact press point is a plain click, so the selection stays as it was.
      if (evt.X != getAnchor().X || evt.Y != getAnchor().Y)
      {
        PerformActionOnArea(false);
      }
    }

    protected virtual void PerformActionOnArea(bool toggle)
    {
      ArrayList list = new ArrayList();
      IEnumerator iE = DiagramService.RootDiagramNode.NodeEnumerator;
      while (iE.MoveNext())
      {
        IDiagramNode node = (IDiagramNode)iE.Current;
        if (node.Shape != null && intersects(node.Shape.DisplayBox))
        {
          list.Add(node);
        }
        // Links are reached through the node enumerated above, so each node also has its links
        // tested against the area.
        IEnumerator iE2 = node.LinkEnumerator;
        while (iE2.MoveNext())
        {
          IDiagramLink link = (IDiagramLink)iE2.Current;
          if (intersects(link.Shape.DisplayBox))
          {
            list.Add(link);
          }
        }
      }
      DiagramSelection.clearSelection();
      DiagramSelection.addSelection(list);
    }

    private bool intersects(Rectangle bounds)
    {
      return SelectedArea.IntersectsWith(bounds);
    }
  }
}
