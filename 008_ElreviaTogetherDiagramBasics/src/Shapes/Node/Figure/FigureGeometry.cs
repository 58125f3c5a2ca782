/*
 * AbstractFigure paints a diagram node in up to three passes (shadow, background, border),
 * building fresh brushes and a pen from the style on each call. It then hands each pass to a
 * virtual hook that subclasses override. Before every hook, basicCalcGeometry calls calcGeometry
 * only when isBoundsCached does not match the given rectangle, so a subclass can keep derived
 * shapes in fields between paints. The subclasses draw an arc-sided rectangle through a
 * GraphicsPath, a circle, a cube polygon and an ellipse, and each widens the node insets in
 * correctInsets to fit its outline. Shadows are the same outline shifted by ShadowDistance on both
 * axes.
 */
using System;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure
{
  /// <summary>
  /// Baseclass for figure with shadow. Caches all geometry calculations/
  /// </summary>
  public abstract partial class AbstractFigure : Elrevia.Together.DiagramBasics.Shapes.Common.IGeomFigure
  {

    // bounds of figure on last operation
    private Rectangle bounds = Rectangle.Empty;

    /// <summary>
    /// Replaced on every paint call by buildResources and read by subclasses through the protected
    /// properties, so hooks see the pen and brushes of the current paint call only.
    /// </summary>
    private Pen borderPen;
    private Brush backgroundBrush, shadowBrush;
    #region IGeomFigure Members

    public virtual void paint(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style,
      bool selected)
    {
      Rectangle nodeBounds = new Rectangle(bounds.Location, bounds.Size);
      // Must run before any pass, because every hook reads BorderPen, BackgroundBrush or
      // ShadowBrush.
      buildResources(style, selected);

      // The shadow is skipped when the style does not ask for one, or when the BLACK_WHITE bit is
      // set in the graphics mode flags. It is painted first so the background covers the part that
      // overlaps the figure.
      if (style.NeedDropShadow && ( g.Mode & Elrevia.Together.OpenAPI3.Diagram.DiagramMode.BLACK_WHITE) == 0)
        basicPaintShadow(g, nodeBounds, style);
      basicPaintBackground(g, nodeBounds, style, selected);
      if (style.NeedDrawBorder)
        basicPaintBorder(g, nodeBounds, style);
    }

    #endregion

    // construct resources
    private void buildResources(Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected) {
      shadowBrush = new System.Drawing.SolidBrush(style.ShadowColor);
      // A selected node differs only in its background fill. Shadow and border colors stay the
      // same.
      System.Drawing.Color bgColor = (selected) ? style.SelectionBackgroundColor : style.BackgroundColor;
      backgroundBrush = new System.Drawing.SolidBrush(bgColor);

      borderPen = new System.Drawing.Pen(style.ForegroundColor, style.BorderWidth);
      borderPen.DashStyle = style.LineStyle;
      // A dash pattern is applied only for non-solid styles, so solid borders ignore LinePattern.
      if (style.LineStyle != System.Drawing.Drawing2D.DashStyle.Solid)
        borderPen.DashPattern = style.LinePattern;
    }

    protected void basicPaintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style) 
    {
      basicCalcGeometry(bounds);
      paintShadow(g, bounds, style);
    }
    protected void basicPaintBackground(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected)
    {
      basicCalcGeometry(bounds);
      paintBackground(g, bounds, style, selected);
    }
    protected void basicPaintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style) 
    {
      basicCalcGeometry(bounds);
      paintBorder(g, bounds, style);
    }

    ///<summary>
    /// if bounds changed - calc new geometry
    ///</summary>
    protected void basicCalcGeometry(Rectangle bounds) {
      // Within one paint call, all three passes receive the same rectangle, so calcGeometry runs
      // at most once per change of bounds rather than once per pass.
      if (isBoundsCached(bounds)) return;
      calcGeometry(bounds);
      cacheBounds(bounds);
    }

    protected Pen BorderPen { get { return borderPen; } }
    protected Brush BackgroundBrush { get { return backgroundBrush; } }
    protected Brush ShadowBrush { get { return shadowBrush; } }

    #region Subclass part

    ///<summary>calculate some expensive structures for painting</summary>
    ///<remarks>Subclass can perform caching of expensive calculations by override this method.
    /// Subclasses may cache result of calculation as internal data.</remarks> 
    public virtual void calcGeometry(Rectangle bounds) { /* empty */ }
    ///<summary>subclass shouldn't draw shadow if node doesn't need shadow.</summary>
    public virtual void paintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style) { /* empty */ }
    public virtual void paintBackground(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected) { /* empty */ }
    public virtual void paintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g, Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style) { /* empty */ }

    /// <summary>
    /// The default leaves the insets unchanged. Subclasses add room so content stays inside their
    /// outline.
    /// </summary>
    public virtual Elrevia.Together.OpenAPI3.Diagram.Shape.Insets correctInsets(Elrevia.Together.OpenAPI3.Diagram.Shape.Insets oldInsets,
      Size size, bool forContent) {
      return oldInsets;
    }

    ///<summary>Get maximum rectangle around nodePaint and calc nearest point to connection line from it</summary>
    public virtual Point getConnectionPoint(Point fromPoint, Rectangle displayBox) {
      // The incoming point is turned into an angle relative to the display box, and that angle is
      // mapped back to a point on the box.
      return Elrevia.Together.DiagramBasics.Util.Geom.AngleToPoint(displayBox,
        Elrevia.Together.DiagramBasics.Util.Geom.PointToAngle(displayBox, fromPoint) );
    }

    public virtual void paintHighlightBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Pen hlPen) {
      // The default highlight is the plain bounding rectangle. EllipseFigure overrides it to
      // follow its outline.
      g.DrawRectangle(hlPen, bounds);
    }

    #endregion


    #region API
    /// <summary>
    /// Rectangle equality compares X, Y, Width and Height, so a node that only moves still counts
    /// as changed and is recalculated.
    /// </summary>
    public bool isBoundsCached(Rectangle bounds) { return this.bounds.Equals(bounds); }
    #endregion
  }

  ///<summary>Draw rect with "arc" sides</summary>
  public class ArcRectFigure : AbstractFigure
  {
    ///<summary>path of figure</summary>
    private System.Drawing.Drawing2D.GraphicsPath figurePath;

    public override void paintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      // for get shadow we need add delta to node point to calc ShadowDistance
      int shadowDistance = style.ShadowDistance;
      // Each point is shifted on both axes. With distance 3, (10,20) becomes (13,23). PathTypes is
      // reused so the arcs stay curves in the shadow path.
      PointF[] nodePoints = figurePath.PathPoints; //node points
      PointF[] shadowPoints = new PointF[figurePath.PointCount];
      for (int i = 0; i < shadowPoints.Length; i++)
      {
        PointF pf = nodePoints[i];
        pf = new PointF(pf.X + shadowDistance, pf.Y + shadowDistance);
        shadowPoints[i] = pf;
      }

      // create brush used to draw shadow around node
      System.Drawing.Drawing2D.GraphicsPath path =
        new System.Drawing.Drawing2D.GraphicsPath(shadowPoints, figurePath.PathTypes);
      g.FillPath(ShadowBrush, path);
    }

    public override void paintBackground(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected)
    {
      // figurePath comes from calcGeometry, which basicCalcGeometry runs before this hook when the
      // bounds changed.
      g.FillPath(BackgroundBrush, figurePath);
    }

    public override void paintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      g.DrawPath(BorderPen, figurePath);
    }


    public override void calcGeometry(Rectangle bounds)
    {
      figurePath = new System.Drawing.Drawing2D.GraphicsPath();
      // Each end cap is drawn in a band 24 wide, giving 12-pixel half-ellipse ends. For bounds
      // (0,0,100,40), the left cap spans x 0–12, the top edge runs from 12 to 88, and the right
      // cap's rectangle starts at 76, so its half spans 88–100.
      figurePath.AddArc(bounds.Left, bounds.Top, 24, bounds.Height, 90, 180);
      figurePath.AddLine(bounds.Left + 12, bounds.Top,
        bounds.Right - 12, bounds.Top);
      // Starting at -90 with a 180-degree sweep traces the right half of the ellipse, from the top
      // edge to the bottom edge.
      figurePath.AddArc(bounds.Right - 24, bounds.Top, 24, bounds.Height, -90, 180);
      figurePath.AddLine(bounds.Left + 12, bounds.Bottom,
        bounds.Right - 12, bounds.Bottom);
    }

    ///<summary>Modify insets for better view of node (add inset on left/right). For content used same calc. since they are shared.</summary>
     public override Elrevia.Together.OpenAPI3.Diagram.Shape.Insets correctInsets(Elrevia.Together.OpenAPI3.Diagram.Shape.Insets oldInsets, Size size, bool forContent)
    {
      // Arguments are in top, left, bottom, right order. Only left and right grow by 12, matching
      // the width of each arc cap.
      return new Elrevia.Together.OpenAPI3.Diagram.Shape.Insets(oldInsets.top,
        oldInsets.left + 12, oldInsets.bottom, oldInsets.right + 12);
    }
  }

  ///<summary>Draw general circle-node</summary>
  public class CircleFigure : AbstractFigure
  {
    ///<summary>rectangle of the circle used for painting</summary>
    private Rectangle rect;

    /// <summary>
    /// The parameterless constructor passes true, so a default circle draws only its border.
    /// </summary>
    public CircleFigure() : this(true) { /* empty */ }

    private bool drawOutline = false;

    public CircleFigure(bool outline)
    {
      drawOutline = outline;
    }

    public override void paintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      // In outline mode, the shadow and background hooks return at once, leaving only the border
      // from paintBorder.
      if (drawOutline) return;
      int shadowDistance = style.ShadowDistance;
      // create brush used to draw shadow around node
      g.FillEllipse(ShadowBrush,
        rect.X + shadowDistance, rect.Y + shadowDistance,
        rect.Width, rect.Height);
    }

    public override void paintBackground(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected)
    {
      if (drawOutline) return;
      g.FillEllipse(BackgroundBrush,rect);
    }

    public override void paintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds,
      Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      g.DrawEllipse(BorderPen, rect);
    }

    public override Elrevia.Together.OpenAPI3.Diagram.Shape.Insets correctInsets(
      Elrevia.Together.OpenAPI3.Diagram.Shape.Insets oldInsets,
      System.Drawing.Size size, bool forContent)
    {
      // gives diag in 2 times size of square with node insets inner
      double k = Math.Sqrt(2.0d);
      // Both insets stay 0 unless one of the branches below sets them.
      int wInset = 0;
      int hInset = 0;

      if (forContent)
      {
        System.Drawing.Size orig = new Size(size.Width + oldInsets.left + oldInsets.right,
          size.Height + oldInsets.top + oldInsets.bottom);
        // d is the diagonal of a square whose area equals that of the content plus its current
        // insets. For a 40x20 content with zero insets, sqrt(800) is about 28.28, and times √2
        // that gives d of about 40.
        double d = Math.Sqrt(orig.Width * orig.Height) * k; // diagonal for content
        // calc correction size of inset
        wInset = (int)((d - size.Width) / 2);
        hInset = (int)((d - size.Height) / 2);
      }
      else
      {
        // size of square inscribed in circle
        double sqrSize = Math.Min(size.Width, size.Height);
        // For a 100x60 node, sqrSize is 60 and diag is about 42.43, the side of a square inscribed
        // in a circle of diameter 60.
        double diag = sqrSize / k; // diagonal for content
        // now search full difference betwwn diagonal
        // and full size of node
        double difference = (sqrSize - diag) / 2.0d;
        // The slack left over from centering the square is added on the long axis. For 100x60,
        // difference is about 8.79, so wInset = (int)(8.79+20) = 28 and hInset = 8, leaving a
        // 44x44 interior.
        wInset = (int)(difference + (size.Width - sqrSize) / 2.0d);
        hInset = (int)(difference + (size.Height - sqrSize) / 2.0d);
      }

      // Height corrections go to top and bottom, width corrections to left and right, on top of
      // the existing insets.
      return new Elrevia.Together.OpenAPI3.Diagram.Shape.Insets(oldInsets.top + hInset, oldInsets.left + wInset,
        oldInsets.bottom + hInset, oldInsets.right + wInset);
    }
  }
  ///<summary>Draw cubic figure</summary>
  public class CubicFigure : AbstractFigure
  {
    //cubic insert distance
    private int cubicIndent = 15;

    //external and internal rects of the cube
    private Rectangle outRect, inRect;
    private Point[] cubicPoints;

    public override void paintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      // for get shadow we need add delta to node point to calc ShadowDistance
      int shadowDistance = style.ShadowDistance;
      // The points are cloned so the shift for the shadow does not move cubicPoints, which the
      // background and border passes still use. Each point moves by (shadowDistance,
      // shadowDistance).
      Point[] nodePoints = (Point[])cubicPoints.Clone();
      for (int i = 0; i < nodePoints.Length; i++) {
        nodePoints[i] += new Size(shadowDistance, shadowDistance);
      }
      g.FillPolygon(ShadowBrush, nodePoints);
    }

    public override void paintBackground(
      Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style,
      bool selected)
    {
      g.FillPolygon(BackgroundBrush, cubicPoints);
    }

    public override void paintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style) 
    {
      // The outline is drawn as an open polyline through cubicPoints. The three lines after it
      // draw the top and right edges of inRect, and a line from the top-right corner of inRect to
      // the top-right corner of outRect.
      g.DrawLines(BorderPen, cubicPoints);
      g.DrawLine(BorderPen, inRect.Left, inRect.Top, inRect.Right, inRect.Top);
      g.DrawLine(BorderPen, inRect.Right, inRect.Top, inRect.Right, inRect.Bottom);
      g.DrawLine(BorderPen, inRect.Right, inRect.Top, outRect.Right, outRect.Top);
    }

    ///<summary>Modify insets for better view of node (add inset). For content used same calc. since they are shared.</summary>
    public override Elrevia.Together.OpenAPI3.Diagram.Shape.Insets correctInsets(Elrevia.Together.OpenAPI3.Diagram.Shape.Insets oldInsets, System.Drawing.Size size, bool forContent)
    {
      // Only top and right grow by cubicIndent (15); left and bottom keep their old values.
      return new Elrevia.Together.OpenAPI3.Diagram.Shape.Insets(oldInsets.top + cubicIndent,
        oldInsets.left, oldInsets.bottom, oldInsets.right + cubicIndent);
    }

  }
  ///<summary>Draw general ellipse-node.</summary>
  public class EllipseFigure : AbstractFigure
  {
    /// <summary>
    /// No geometry is cached here. Every pass draws directly from the bounds passed in.
    /// </summary>
    public override void paintShadow(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      int shadowDistance = style.ShadowDistance;
      // create brush used to draw shadow around node
      g.FillEllipse(ShadowBrush,
        bounds.X + shadowDistance, bounds.Y + shadowDistance,
        bounds.Width, bounds.Height);
    }

    public override void paintBackground(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style, bool selected)
    {
      g.FillEllipse(BackgroundBrush, bounds);
    }

    public override void paintBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Elrevia.Together.OpenAPI3.Diagram.Shape.IShapeStyle style)
    {
      g.DrawEllipse(BorderPen, bounds);
    }

    public override Elrevia.Together.OpenAPI3.Diagram.Shape.Insets correctInsets(
      Elrevia.Together.OpenAPI3.Diagram.Shape.Insets oldInsets,
      System.Drawing.Size size, bool forContent)
    {
      // Scale factor to inscribe a rectangle in a Oval.
      double twoSqrt = Math.Sqrt(2);
      int wInset = 0;
      int hInset = 0;

      if (forContent) {
        // Content plus insets is scaled by √2 on each axis and truncated. For 100x50 with zero
        // insets, that gives 141x70, so wInset is 20 and hInset is 10.
        System.Drawing.Size contentSize = new Size((int)((size.Width + oldInsets.left + oldInsets.right)*twoSqrt),
          (int)((size.Height + oldInsets.top + oldInsets.bottom)*twoSqrt));
        wInset = (int)((contentSize.Width - size.Width) / 2.0);
        hInset = (int)((contentSize.Height - size.Height) / 2.0);
      } else {
        // The inner area is the node size divided by √2 and truncated. For 100x50, that gives
        // 70x35, so wInset is 15 and hInset is (int)7.5 = 7.
        System.Drawing.Size internalBounds = new Size((int)(size.Width/twoSqrt), (int)(size.Height/twoSqrt));
        wInset = (int)((size.Width - internalBounds.Width)/2.0);
        hInset = (int)((size.Height - internalBounds.Height)/2.0);
      }

      return new Elrevia.Together.OpenAPI3.Diagram.Shape.Insets(oldInsets.top + hInset, oldInsets.left + wInset,
        oldInsets.bottom + hInset, oldInsets.right + wInset);
    }

    /// <summary>
    /// Same angle calculation as the base class, but the angle is mapped onto the oval rather than
    /// onto the rectangle's edges.
    /// </summary>
    public override Point getConnectionPoint(Point fromPoint, Rectangle displayBox) {
      return Elrevia.Together.DiagramBasics.Util.Geom.OvalAngleToPoint(displayBox,
        Elrevia.Together.DiagramBasics.Util.Geom.PointToAngle(displayBox, fromPoint));
    }

    public override void paintHighlightBorder(Elrevia.Together.OpenAPI3.Diagram.IDiagramGraphics g,
      Rectangle bounds, Pen hlPen) {
      // The highlight follows the ellipse outline instead of the bounding rectangle.
      g.DrawEllipse(hlPen, bounds);
    }

  }
}
