/*
 * Base for tools that move diagram elements by dragging; the actual move, cut-and-paste and
 * outline drawing are left to overridable hooks. While TimerActivated is on, a 50 ms timer keeps
 * calling doDrag with the last recorded point. On mouse release the tool deactivates first. Then,
 * if dragging is allowed, it sends the offset from the anchor to the diagram service as a batch,
 * either cut-and-paste or move. After a move it shifts the view offset so that elements pushed
 * above or left of the old bounds stay visible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public partial class BaseDragTool : BaseTool
  {
    /// <summary>
    /// Distance from the edge that starts auto-scroll, unscaled by zoom before use. _scrollSpeed is
    /// the largest scroll step per call.
    /// </summary>
    private static int _threshold = 16;
    private static int _scrollSpeed = 16;
    private bool _isScrollSettingsStandart = false;
    private Pen _pen;
    private bool _canDoDrag = false;
    private bool _isTimerActivated = false;
    private Point _lastPoint;
    private Timer _timer;

    public BaseDragTool(string toolType):base(toolType)
    {
      _pen = new Pen(Color.Black);
      _pen.DashStyle = DashStyle.Dot;
      _timer = new Timer();
      // performDrag handles each tick, and the timer runs only while TimerActivated is on.
      _timer.Tick += new EventHandler(this.performDrag);
      _timer.Interval = 50;
    }

    public override void MouseUp(MouseEventArgs evt)
    {
      //first, disable drag!!!
      deactivate();

      if (_canDoDrag)
      {
        // The delta is the release point minus the anchor; for example, anchor (100,80) and
        // release (130,60) give (30,-20).
        int deltaX = evt.X - getAnchor().X;
        int deltaY = evt.Y - getAnchor().Y;
        Point moveDelta = new Point(deltaX, deltaY);

        if (isDoCutAndPaste())
        {
          DiagramView.DiagramService.execute(
            new DiagramBatch(cutAndPasteElements), moveDelta);
          // The cut-and-paste path returns without adjusting the view offset.
          return;
        }

        // The bounds are captured before the move so adjustOffset can compare them with the bounds
        // after it.
        Rectangle initialArea = DiagramView.DiagramBounds;

        DiagramView.DiagramService.execute(
          new DiagramBatch(moveElements), moveDelta);

        adjustOffset(initialArea, DiagramView.DiagramBounds);
      }
    }

    public override void deactivate()
    {
      Activatable = false;
      TimerActivated = false;
      // Outlines are cleared only when the flag is set. The flag is then reset, so a second
      // deactivate does not clear them again.
      if (_isScrollSettingsStandart)
      {
        clearOutlines();
        _isScrollSettingsStandart = false;
      }
    }

    #region methods want to be overridden in childs
    protected virtual void moveElements(object[] data)
    {
    }

    protected virtual void cutAndPasteElements(object[] data)
    {
    }

    protected virtual bool isDoCutAndPaste()
    {
      return false;
    }

    protected virtual void drawOutlines(Point delta)
    {
    }

    protected virtual void clearOutlines()
    {
    }

    protected virtual void findAndHighlightParentNode(int x, int y)
    {
    }
    #endregion

    #region privates
    private void adjustOffset(Rectangle initialArea, Rectangle finalArea)
    {
      Point initialOffset = DiagramView.DiagramOffset;
      Point adjustedOffset = initialOffset;

      // The offset follows only growth toward the left or the top. For example, bounds X moving
      // from 0 to -40 set offset X to -40 and keep offset Y; growth to the right or downward
      // changes nothing.
      if (finalArea.Location.X < initialArea.Location.X)
        adjustedOffset.X = finalArea.Location.X;

      if (finalArea.Location.Y < initialArea.Location.Y)
        adjustedOffset.Y = finalArea.Location.Y;

      if (adjustedOffset != initialOffset)
        DiagramView.DiagramOffset = adjustedOffset;
    }

    private Point calculateScrollValue(int screenX, int screenY)
    {
      Point delta = Point.Empty;

      // Offsets, view area and threshold are unscaled by the zoom factor so they share diagram
      // coordinates, but the scroll speed is used as it is.
      Point nodeOffset = ZoomHelper.unscale(
        DiagramView.DiagramOffset, DiagramView.ZoomFactor);
      Point maximumOffset = ZoomHelper.unscale(
        DiagramView.MaximumOffset, DiagramView.ZoomFactor);
      Point minimumOffset = ZoomHelper.unscale(
        DiagramView.MinimumOffset, DiagramView.ZoomFactor);
      Rectangle viewArea = ZoomHelper.unscale(
        DiagramView.ControlVisibleBounds, DiagramView.ZoomFactor);
      int localThreshold = ZoomHelper.unscale(_threshold, DiagramView.ZoomFactor);
      int localSpeed = _scrollSpeed;

      int maximumDragX = maximumOffset.X - nodeOffset.X;
      int minimumDragX = nodeOffset.X - minimumOffset.X;
      // On each axis the far edge is checked before the near one. The step is the smaller of the
      // speed and the remaining room: with 10 pixels left before the maximum, delta.X is 10, and
      // with 100 it is 16.
      if (maximumDragX > 0 && screenX > viewArea.Right + nodeOffset.X - localThreshold)
      {
        if (maximumDragX > localSpeed)
          delta.X = localSpeed;
        else
          delta.X = maximumDragX;
      }
      else if (minimumDragX > 0 && screenX < nodeOffset.X + localThreshold)
      {
        if (minimumDragX > localSpeed)
          delta.X = -localSpeed;
        else
          delta.X = -minimumDragX;
      }

      int maximumDragY = maximumOffset.Y - nodeOffset.Y;
      int minimumDragY = nodeOffset.Y - minimumOffset.Y;
      if (maximumDragY > 0 && screenY > viewArea.Bottom + nodeOffset.Y - localThreshold)
      {
        if (maximumDragY > localSpeed)
          delta.Y = localSpeed;
        else
          delta.Y = maximumDragY;
      }
      else if (minimumDragY > 0 && screenY < nodeOffset.Y + localThreshold)
      {
        if (minimumDragY > localSpeed)
          delta.Y = -localSpeed;
        else
          delta.Y = -minimumDragY;
      }

      return delta;
    }

    private bool TimerActivated
    {
      get { return _isTimerActivated; }
      set
      {
        // The flag and the timer's Enabled state are set together, so they stay in step.
        _isTimerActivated = value;
        _timer.Enabled = value;
      }
    }

    private void performDrag(Object sender, EventArgs e)
    {
      // The lock makes the doDrag calls on this instance run one at a time.
      lock(this)
      {
        doDrag(_lastPoint.X, _lastPoint.Y);
      }
    }
    #endregion

    #region protected properties
    protected Pen Pen
    {
      get { return _pen; }
    }

    protected Point LastPoint
    {
      get { return _lastPoint; }
    }
    #endregion
  }
}
