/*
 * Paints an actor as a filled head ellipse plus a body polygon, using the head, limb and text_rc
 * fields. The shadow and background painters share one helper that fills both parts with whichever
 * brush it is given.
 */
namespace Elrevia.Together.DiagramBasics.Shapes.Node.Figure.Uml
{
	using System.Drawing;
	using System.Drawing.Drawing2D;

	using Elrevia.Together.OpenAPI3.Diagram;
	using Elrevia.Together.OpenAPI3.Diagram.Shape;

	/// <summary>
	/// The Actor shape as used in UML Use Case diagrams 
	/// </summary>
	public class ActorFigure : AbstractFigure
	{
		private RectangleF head;
		private RectangleF text_rc;
		private RectangleF limb_rc;
		private PointF[] limb;

        private void _PaintActor(IDiagramGraphics g, Brush b, RectangleF headrc, PointF[] bodypoints)
        {
            g.FillPolygon(b, bodypoints);
            g.FillEllipse(b, headrc);
        }

		public override void paintShadow(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			int sd = style.ShadowDistance;

			RectangleF shh = new RectangleF(head.Location, head.Size);
			shh.Offset(sd, sd);

			// Cloned so that moving the shadow points leaves the stored outline unchanged. The
			// first and last points shift only sideways by sd; every other point shifts both ways.
			PointF[] shlimb = (PointF[])limb.Clone();
			for(int i = 0; i < shlimb.Length; i++)
			{
				int xo = sd;
				int yo = (i == 0 || i == shlimb.Length-1) ? 00 : sd;
				shlimb[i] += new Size(xo, yo);
			}

			_PaintActor(g, ShadowBrush, shh, shlimb);
		}

		public override void paintBackground(IDiagramGraphics g, Rectangle bounds, IShapeStyle style, bool selected)
		{
			_PaintActor(g, BackgroundBrush, head, limb);
		}

		public override void paintBorder(IDiagramGraphics g, Rectangle bounds, IShapeStyle style)
		{
			g.DrawPolygon(BorderPen, limb);
            g.DrawEllipse(BorderPen, head);
            // Filled after the outlines, so any part of them that crosses text_rc is covered with
            // the background colour.
            g.FillRectangle(BackgroundBrush, text_rc);
		}
	}
}
