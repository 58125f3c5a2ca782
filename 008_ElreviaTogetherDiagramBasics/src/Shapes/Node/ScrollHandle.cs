using System;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Styles;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// A handle representing the vertical scrollbar found on the rigth hand side
    /// of the <see cref="ScrollableShape"/>. Currently available
    /// for a <see cref="ScrollableShape"/>.
    /// </summary>
    public partial class ScrollHandle : AbstractHandle 
    {
        /// <summary>
        /// Constant defining how much the content will be scrolled
        /// when scrolling one up/down.
        /// </summary>
        public const int SCROLL_BY_LINE = 10;

        /// <summary>
        /// Constant defining how much the content will be scrolled
        /// when scrolling one block up/down.
        /// </summary>
        public const int SCROLL_BY_BLOCK = 20;

        /// <summary>
        /// Defines width of scroll button
        /// </summary>
        public const int SCROLL_BT_WIDTH = 10;

        /// <summary>
        /// Defines height of scroll button
        /// </summary>
        public const int SCROLL_BT_HEIGHT = 10;

        
        /// <summary>
        /// Constant defining margin for arrow length (in y-axis).
        /// </summary>
        protected const int Y_ARROW_MARGIN = 3; 

        /// <summary>
        /// Constant defining margin for arrow length (in x-axis).
        /// </summary>
        protected const int X_ARROW_MARGIN = 2;    

        /// <summary>
        /// Distance from the point pressed to the top of the knob, so the knob does not jump while
        /// being dragged.
        /// </summary>
        private int diffY;
        /// <summary>
        /// Scale between track pixels and content pixels; it is read while the knob is dragged to
        /// turn the knob position into an offset.
        /// </summary>
        private float factor;

        /// <summary>
        /// Displaybox (painting and mouse clicks) for scrollbar.
        /// </summary>
        protected Rectangle fDisplayBox = new Rectangle();

        /// <summary>
        /// "up" button region in displaybox (where mouse clicks
        /// will be accepted for an action to this scrollbar).
        /// </summary>
        protected Rectangle upButton = new Rectangle();

        /// <summary>
        /// "knob" button region in displaybox (where mouse clicks
        /// will be accepted for an action to this scrollbar).
        /// </summary>
        protected Rectangle knobButton = new Rectangle();

        /// <summary>
        /// "down" button region in displaybox (where mouse clicks
        /// will be accepted for an action to this scrollbar).
        /// </summary>
        protected Rectangle downButton = new Rectangle();

        /// <summary>
        /// Area above "knob" button region in displaybox
        /// (where mouse clicks will be accepted for an action to this scrollbar).
        /// </summary>
        protected Rectangle aboveKnob = new Rectangle();

        /// <summary>
        /// Area below "knob" button region in displaybox
        /// (where mouse clicks will be accepted for an action to this scrollbar).
        /// </summary>
        protected Rectangle belowKnob = new Rectangle();


        /// <summary>
        /// A flag indicating that the knob button or
        /// one of the up/down (block) area is pressed for following dragging.
        /// </summary>
        protected int curAction = -1;

        /// <summary>
        /// Creates a ScrollHandle for a given ScrollableShape.
        /// </summary>
        /// <param name="owner">Owner of the scrollbar, must be a ScrollableShape.</param>
        public ScrollHandle(ScrollableShape owner) : base(owner) 
        {
        }

		/// <value>Indicates to which side(s) of an <see cref="IShape"/> an associated Handle should be attached.</value>
        public override int Type
        {
            get 
            {
                return IHandleTypes.SCROLL_HANDLE;
            }
        }

		/// <value>Indicates where a Handle should be displayed in terms of a coordinate system.</value>
        public override Point Location
        {
            get 
            {
                Rectangle rect = DisplayBox;
                return new Point (rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            }
        }


		/// <summary>
		/// Identifies the pressed mouse key and depending on its location
        /// reacts with a scroll previous/next or a scroll "slow (line)" /  "fast (block)" action.
		/// </summary>
        /// <param name="e">Event containing the coordinates of where the mouse button has been pressed
        /// (up/down/block/above/below action triggered).</param>
        public override void MouseDown(MouseEventArgs e) 
        {
            base.MouseDown(e);

            // When the bar is hidden, any drag in progress is cancelled and the click is ignored.
            if (!SOwner.ScrollVisible)
            {
                curAction = -1;
                return;
            }
    
            if (upButton.Contains(e.X, e.Y))
            {
                // Each step goes through the Offset setter, so going past either end is clamped.
                SOwner.Offset = SOwner.Offset - SCROLL_BY_LINE;
            }
            else if (downButton.Contains(e.X, e.Y))
            {
                SOwner.Offset = SOwner.Offset + SCROLL_BY_LINE;
            }
            else if (knobButton.Contains(e.X, e.Y))
            {
                curAction = KnobAction;
                diffY = e.Y - knobButton.Y;
            }
            else if (aboveKnob.Contains(e.X, e.Y))
            {
                SOwner.Offset = SOwner.Offset - SCROLL_BY_BLOCK;
            }
            else if (belowKnob.Contains(e.X, e.Y))
            {
                SOwner.Offset = SOwner.Offset + SCROLL_BY_BLOCK;
            }
        }

		/// <summary>
		/// The mouse keeps pressed on one of the knob button and
		/// is dragged and updates the scroll view of the scrollable.
		/// </summary>
        /// <param name="evt">Event containing the coordinates of where the mouse button has been pressed
        /// (up/down/block/above/below action triggered).</param>
        public override void MouseDrag(MouseEventArgs evt) 
        {
		    // Only a drag that started on the knob scrolls the content.
		    if (SOwner.ScrollVisible && curAction == KnobAction)
		    {
				// Knob positions are counted from the bottom edge of the up button, which is where
				// the track starts.
				int y = upButton.Y + upButton.Height;
                int newValue = evt.Y - y - diffY;
                SOwner.Offset = (int) (newValue / factor);
        	}
        }

        /// <summary>
		/// The mouse is released after a knob button or
		/// block up/down area button has been pressed.
		/// </summary>
        /// <param name="evt">Event containing the coordinates of where the mouse button
        /// was released (up/down/block/above/below action triggered on releasing mouse button).</param>
        public override void MouseUp(MouseEventArgs evt) 
        {
            base.MouseUp(evt);
		    // Updating once on release avoids refreshing the view on every drag step.
		    SOwner.updateVisibleBounds(SOwner.DisplayBox);
        
            curAction = -1;
        }

		/// <value>Indicates where the Handle shape should be displayed/clicked (painted and events processed)</value>
        public override Rectangle DisplayBox
        {
            get 
            {
                Rectangle box = Owner.DisplayBox;
                // A full-height strip 10 pixels wide along the right edge of the owner.
                return new Rectangle(box.X + box.Width - SCROLL_BT_WIDTH, box.Y, SCROLL_BT_WIDTH, box.Height);
            }

        }

        /// <summary>
        /// Paints the current scrollbar (attached to a ScrollableShape).
        /// Painting is paused if the scrollbar is invisible (if content of ScrollableShape
        /// is visible/not scrolled).
        /// </summary>
        /// <param name="g">IDiagramGraphics context on which the scrollbar will be painted.</param>
        public override void paint(IDiagramGraphics g)
        {
		    if (SOwner.ScrollVisible) 
		    {
				// The button rectangles are worked out again on every paint, so clicks are tested
				// against where the buttons were last painted.
				computeRects();
			    paintKnobButton(g);
			    paintUpButton(g);
			    paintDownButton(g);
		    }
        }

		/// <summary>
		/// Paints the "knob" button (in scrollbar displaybox).
		/// </summary>
		/// <param name="g">Graphics context on which the scrollbar will be painted.</param>
		private void paintKnobButton(IDiagramGraphics g)
		{
			g.FillRectangle(new SolidBrush(Color.LightBlue), knobButton.X + X_ARROW_MARGIN, knobButton.Y, knobButton.Width - 2*X_ARROW_MARGIN, knobButton.Height);
			g.DrawRectangle(new Pen(Color.Black), knobButton.X + X_ARROW_MARGIN, knobButton.Y, knobButton.Width - 2*X_ARROW_MARGIN, knobButton.Height);
		}

        
		/// <summary>
		/// Paints the "up/previous" button (in scrollbar displaybox).
		/// </summary>
		/// <param name="g">Graphics context on which the scrollbar will be painted.</param>
		private void paintUpButton(IDiagramGraphics g)
		{
			Point[] points;
			points = new Point[] {
					 new Point(upButton.Left + 1, upButton.Bottom - 1),
					 new Point(upButton.Left + upButton.Width / 2, upButton.Top - 1),
					 new Point(upButton.Right - 1, upButton.Bottom - 1) };

			paint(g, points);
		}

		/// <summary>
		/// Paints the "down/next" button (in scrollbar displaybox).
		/// </summary>
		/// <param name="g">Graphics context on which the scrollbar will be painted.</param>
		private void paintDownButton(IDiagramGraphics g)
		{
			Point[] points;
			points = new Point[] {
						new Point(downButton.Left + 1, downButton.Top + 1),
						new Point(downButton.Left + downButton.Width / 2, downButton.Bottom - 1),
						new Point(downButton.Right - 1, downButton.Top + 1) };
			paint(g, points);
		}

		/// <summary>
		/// Paints triangle given by an array of 3 points.
		/// </summary>
		/// <param name="g">Graphics context on which the scrollbar will be painted.</param>
		private void paint(IDiagramGraphics g, Point[] points)
		{

			g.FillPolygon(new SolidBrush(Color.LightBlue), points);
			g.DrawPolygon(new Pen(Color.Black), points);
		}

		/// <summary>
		/// Owning ScrollableShape of this ScrollHandle.
		/// </summary>
		public ScrollableShape SOwner
		{
			get  
			{
				// The cast holds because the only constructor takes a ScrollableShape.
				return (ScrollableShape) Owner;
			}
		}

		/// <summary>
		/// Constant defining a mouse click action on a "knob" button.
		/// The mouse type defined in this handle.
		/// </summary>
		public static int KnobAction = 4;

	}
}
