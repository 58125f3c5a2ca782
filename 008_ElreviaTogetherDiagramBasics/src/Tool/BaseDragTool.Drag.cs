using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public partial class BaseDragTool
  {
    public override void MouseDrag(MouseEventArgs evt)
    {
      base.MouseDrag(evt);
      doDrag(evt.X, evt.Y);
    }

    /// <summary>
    /// One drag step to the point: the old outlines are erased, the view scrolls when the point is
    /// near its edge (the timer repeats the step while it is), the parent under the point is
    /// highlighted and the outlines are drawn moved by the distance from the anchor. The drop is
    /// done on MouseUp.
    /// </summary>
    private void doDrag(int x, int y)
    {
      _lastPoint = new Point(x, y);
      _canDoDrag = true;
      if (_isScrollSettingsStandart)
      {
        clearOutlines();
      }
      Point scroll = calculateScrollValue(x, y);
      if (!scroll.IsEmpty)
      {
        Point offset = DiagramView.DiagramOffset;
        DiagramView.DiagramOffset = new Point(offset.X + ZoomHelper.roundScale(scroll.X, DiagramView.ZoomFactor),
          offset.Y + ZoomHelper.roundScale(scroll.Y, DiagramView.ZoomFactor));
      }
      TimerActivated = !scroll.IsEmpty;
      findAndHighlightParentNode(x, y);
      drawOutlines(new Point(x - getAnchor().X, y - getAnchor().Y));
      _isScrollSettingsStandart = true;
    }
  }
}
