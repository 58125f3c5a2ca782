/*
 * Drags a segment of a link's bend-point path: setData copies the current points, MouseDown finds
 * the segment under the press point, each drawOutlines asks the layout utility for a new point
 * array and XOR-draws it, and moveElements writes the final points back into the link shape.
 */
using System.Drawing;
using System.Windows.Forms;
using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.DiagramBasics.Shapes.Link;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public class LinkDragTool : BaseDragTool
  {
    public LinkDragTool()
      : base("Move_Link_Element")
    {
    }

    public override void setData(object[] data)
    {
      myLink = data[0] as IDiagramLink;
      ILinkShape linkShape = myLink.LinkShape;
      myPoints = new Point[linkShape.pointCount()];
      for (int i = 0; i < linkShape.pointCount(); i++)
      {
        myPoints[i] = linkShape.getPointAt(i);
      }
      if (data.Length > 1)
      {
        LazyLinkHandle handle = data[1] as LazyLinkHandle;
        if (handle != null)
        {
          myHasLazyHandle = true;
          myHandleIndex = handle.getIndex();
        }
      }
    }

    public override void MouseDown(MouseEventArgs evt)
    {
      base.MouseDown(evt);
      if (myPoints == null)
      {
        return;
      }

      // The loop does not break, so the last segment containing the anchor wins; e.g. with points
      // A, B, C and the press on B–C, the index becomes 1.
      for (int i = 0; i < (myPoints.Length - 1); i++)
      {
        if (Geom.LineContainsPoint(myPoints[i], myPoints[i + 1], getAnchor()))
        {
          myHandleIndex = i;
        }
      }
    }

    protected override void moveElements(object[] data)
    {
      // The delta is not applied; myPoints already holds the layout result from the last
      // drawOutlines.
      Point delta = (Point)data[0];
      myLink.LinkShape.willChange();
      // Events stay locked while points are removed and re-added, so changed is the one
      // notification afterwards.
      myLink.LinkShape.EventsLocked = true;
      myLink.LinkShape.removePoints();
      for (int j = 0; j < myPoints.Length; j++)
      {
        myLink.LinkShape.addPoint(myPoints[j]);
      }
      myLink.LinkShape.EventsLocked = false;
      myLink.LinkShape.changed();
    }

    protected override void drawOutlines(Point delta)
    {
      Point[] temp = DiagramService.LayoutUtility.calculateLink(myLink, LastPoint, myHandleIndex, myHasLazyHandle);
      if (temp != null)
      {
        myPoints = temp;
      }
      drawLine();
    }

    protected override void clearOutlines()
    {
      drawLine();
    }

    private void drawLine()
    {
      DiagramView.DiagramGraphics.DrawXORPolygon(Pen, myPoints);
    }

    private bool myHasLazyHandle = false;
    private Point[] myPoints = null;
    private int myHandleIndex = 0;
    private IDiagramLink myLink = null;
  }
}
