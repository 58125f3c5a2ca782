using System.Collections;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{

	/// <summary>
	/// A scrollable shape is a shape which holds a list of shapes <b>content</b>,
	/// offers a certain size and if <b>content</b> is too large (taller)
    /// than the shape is offering a scroll handle is displayed
    /// which allows vertical scrolling of <b>content</b>.
    /// Note that the <b>content</b> always uses its preferred size.
    /// </summary>
    public class ScrollableShape : ContainerNodeShape 
    {
        /// <summary>
        /// This local value is compared with the incoming request code in onChildShapeRequested.
        /// </summary>
        private const int CHILD_CONTENT_CHANGED = 1;

        private int offset = 0;
        private ScrollHandle handle = null;
        private bool bScrollVisisble = false;

		/// <summary>Default constructor. Creates a container <b>content</b> for the scrollable shape.</summary>
		public ScrollableShape()
		{
			// The content is the only direct child, and every added shape goes into it so that it
			// scrolls as one block.
			ContentShape = new ContainerNodeShape();
			ContentShape.LayoutManager = new StackLayout();
			add(ContentShape);
			// The scroll handle keeps this shape as its owner and reads Offset and ScrollVisible
			// from it.
			handle = new ScrollHandle(this);
		}

		/// <summary>Adds a shape to content.</summary>
		/// <param name="shape">The shape being added.</param>
		public virtual void addToContent(IShape shape)
		{
			ContentShape.add(shape);
		}

		/// <summary>Removes a shape from content.</summary>
		/// <param name="shape">The shape being removed.</param>
		public virtual void removeFromContent(IShape shape)
		{
			ContentShape.remove(shape);
		}

		/// <summary>Gets the minimum size of the shape.</summary>
		/// <returns>Size: The minimum size of the shape.</returns>
        /// <seealso cref="getMinimumSize"/>
        /// <seealso cref="getPreferredSize"/>
        /// <seealso cref="getMaximumSize"/>
        public override Size getMinimumSize()
        {
            if (minimumSize.IsEmpty)
            {
                return new Size(0, 0);
            }
            return minimumSize;
        }

		/// <summary>Gets the preferred size of the shape.</summary>
		/// <returns>Size: The preferred size of the shape.</returns>
        /// <seealso cref="getMinimumSize"/>
        /// <seealso cref="getPreferredSize"/>
        /// <seealso cref="getMaximumSize"/>
        public override Size getPreferredSize(int width)
        {
            if (preferredSize.IsEmpty)
            {
                // Defaults to the content's preferred size, so without a stored size no scrolling
                // is needed.
                return ContentShape.getPreferredSize(width);
            }
            return preferredSize;
        }

		/// <summary>Gets the maximum size of the shape.</summary>
		/// <returns>Size: The maximum size of the shape.</returns>
        /// <seealso cref="getMinimumSize"/>
        /// <seealso cref="getPreferredSize"/>
        /// <seealso cref="getMaximumSize"/>
        public override Size getMaximumSize()
        {
            if (maximumSize.IsEmpty)
            {
                return new Size(9000, 9000);
            }
            return maximumSize;
        }

		/// <summary>Gets the list of handles that are painted near the shape. Handles could be there to help in resizing, linking, scrolling and many other behaviors.</summary>
		/// <returns>IList: A list of handles.</returns>
        /// <remarks>IList contains items of type <see cref="AbstractHandle"/>.</remarks>
        protected override IList getShapeInnerHandles()
        {
            IList list = new System.Collections.ArrayList();
            list.Add(handle);
            return list;
        }

        /// <value>The view port is the painting area of scrollable shape.</value>
        public override Rectangle ViewPort 
        {
            get
            {
                Rectangle rect = base.ViewPort;
                if (ScrollVisible)
                {
                    // The scrollbar strip of SCROLL_BT_WIDTH (10 pixels) is removed on the right.
                    rect.Size = new Size(rect.Width - ScrollHandle.SCROLL_BT_WIDTH, rect.Height);
                }
                return rect;
            }
        }

        /// <value>>Returns true if the scroll-bar is visible; false otherwise</value>
        public bool ScrollVisible 
        {
            get
            {
                if (bScrollVisisble) 
                {
                    // Shapes 8 pixels high or less never show the scrollbar, even when the content
                    // overflows.
                    return (Size.Height > 8); 
                }
                return false;
            }
        }

		/// <summary>Arranges the shape inside it according to preferred size, limit to minimum and maximum sizes.</summary>
		public override void layout()
		{
            // Cleared first so the scrollbar state always reflects the current layout.
            bScrollVisisble = false;

            Insets insets = getInsets(Size, false);
            int width = Size.Width - insets.left - insets.right;
            int height = ContentShape.getPreferredSize(width).Height;
            // When the content overflows, the width is reduced by the scrollbar and the height
            // measured again, because a narrower width can give a taller height.
            if (Size.Height < height)
            {
                //see if and how the scroll bar will fit
                width -= ScrollHandle.SCROLL_BT_WIDTH;
                height = ContentShape.getPreferredSize(width).Height;
                bScrollVisisble = true;
            }
            else if (Size.Height > height)
            {
                // Content that is shorter than the shape is stretched to fill it.
                height = Size.Height;
            }


			ContentShape.Size = new Size(width, height);
            // Calling the setter clamps the current offset against the new content height and
            // moves the content before it is laid out.
            Offset= offset;
			ContentShape.layout();
		}
		/// <value>The current <b>content</b>'s offset in pixels in terms of an upper border.</value>
		public virtual int Offset 
        {
            get
            {
                return offset;
            }
            set 
            {
                int newOffset = value;
                // An offset is only possible when the content is taller than the shape; in every
                // other case it resets to 0.
                if (newOffset < 0 || Size.Height >= ContentShape.Size.Height) 
                {
                    newOffset = 0;
                }
                else if (newOffset > ContentShape.Size.Height - Size.Height)
                {
                    // The largest offset is content height minus shape height; for example 300
                    // minus 100 gives 200.
                    newOffset = ContentShape.Size.Height - Size.Height;
                }
                offset = newOffset;
                Insets insets = getInsets(Size, false);
                // Scrolling moves the content up by the offset; no top inset is added.
                ContentShape.Location = new Point(Location.X + insets.left, Location.Y - offset);
            }
        }

        /// <value>Returns the painting area of the DisplayBox of the <b>content</b></value>
        public Rectangle ContentBox 
        {
            get
            {
                return ContentShape.DisplayBox;
            }
        }

        /// <summary>
        /// Adjust the <b>content</b>'s Offset so the shape with argument <paramref name="shape"/>
        /// is displayed visible as if scrolled to.
        /// </summary>
        /// <param name="shape">Shape to be displayed visible.
        /// The shape must be child shape of <paramref name="ContentShape"/>.
        /// </param>
        public virtual void scrollToShape(IShape shape)
        {
            if (ContentShape.containsShape(shape))
            {
                Rectangle shapeBox = shape.DisplayBox;
                Rectangle internBox = ContentBox;
                Rectangle visibleBox = ViewPort;
                // Centres the shape: the gap between the shape's centre and the viewport's centre
                // is added to the current offset, and the Offset setter then clamps the result.
                Offset = shapeBox.Y + (shapeBox.Height / 2) - visibleBox.Y - (visibleBox.Height / 2) + offset;
                updateVisibleBounds(DisplayBox);
            }
        }

		/// <summary>Notification from a child who wants to say something.</summary>
		/// <param name="shape">Shape which sends the request.</param>
		/// <param name="request">Event which happened.</param>
		///	<remarks>Currently eventCode can be either:
		/// <code>IShape.REQUEST_RESIZE_PARENT</code>
		/// <code>IShape.REQUEST_MOVE_PARENT</code>
		/// <code>IShape.CHILD_CONTENT_CHANGED</code>
		/// <code>IShape.LOAD_EDITOR_FOR_CHILD</code>
		/// <code>IShape.CHILD_PROPERTY_CHANGED</code>
		/// </remarks>
		protected override void onChildShapeRequested(IShape shape, int request)
        {
            // Other requests are ignored here and are not passed on.
            if (CHILD_CONTENT_CHANGED == request)
            {
                // The request is passed upward first, then the view scrolls to show the changed
                // child.
                resendRequest(shape, request);
                scrollToShape(shape);
            }
        }
    }
}
