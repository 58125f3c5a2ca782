/*
 * Draws a dotted black XOR rectangle as a selection band. A press draws it at the anchor, each
 * drag erases the previous band and draws one from the anchor to the cursor, and a release or
 * deactivate erases it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public partial class RubberBandTool : BaseTool
  {
    public RubberBandTool(string toolType):base(toolType)
    {
      _pen = new Pen(Color.Black);
      _pen.DashStyle = DashStyle.Dot;
    }      

    #region methods want to be overridden in childs
    public override void MouseDown(MouseEventArgs evt)
    {
      base.MouseDown(evt);
      // The band starts as a zero-size rectangle at the anchor.
      drawRubberBand(getAnchor(), getAnchor());
    }
    
    public override void MouseDrag(MouseEventArgs evt)
    {
      base.MouseDrag(evt);
      // Erasing comes before redrawing, because drawing the same rectangle twice in XOR restores
      // the pixels under it.
      EraseRubberBand();
      drawRubberBand(getAnchor(), new Point(evt.X, evt.Y));
    }

    public override void MouseUp(MouseEventArgs evt)
    {
      base.MouseUp(evt);
      // deactivate runs after the base handling, so the band is removed on every release.
      deactivate();      
    }

    public override void deactivate()
    {
      Activatable = false;
      //remove the rubber band
      EraseRubberBand();
    }
    #endregion

    #region protected methods
    protected void EraseRubberBand()
    {
      // Erases the current rubber band.
      DrawXORRect(_selectedRect);
    }
    #endregion

    #region protected propertied
    protected Rectangle SelectedArea
    {
      get { return _selectedRect; }
    }
    #endregion

    #region privates
    private void DrawXORRect(Rectangle rect)
    {
      //Draws the XOR rectangle
      DiagramView.DiagramGraphics.DrawXORRectangle(_pen, rect);
    }
    #endregion

    #region privates
    private Rectangle _selectedRect;
    private Pen _pen;
    #endregion
  }
}
