using System;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics.Shapes.Node
{
    /// <summary>
    /// A handle representing	options for a shape in the upper right corner.
    /// </summary>
    public partial class ShapeOptionHandle : AbstractHandle
    {
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected Rectangle usePrefBt = new Rectangle();
        
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected Rectangle toPrefBt = new Rectangle();
        
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected Rectangle toMinBt = new Rectangle();

        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected int OPTION_BAR_WIDTH = 15;
        
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected int OPTION_BAR_HEIGHT = 5;
        
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected int OPTION_BAR_XINSET = 5;
        
        /// <summary>
        /// Defines where options' bar are selected (magic values)
        /// </summary>
        protected int OPTION_BAR_YINSET = 5;

		/// <summary>
		/// Defines owner of this handle.
		/// </summary>
		/// <param name="owner">Shape which owns this handle.</param>
        public ShapeOptionHandle(INodeShape owner) : base(owner)
        {
        }

		/// <value>Indicates to which side(s) of an <see cref="IShape"/> an associated <see cref="AbstractHandle"/> should be attached.</value>
        public override int Type
        {
            get
            {
                return IHandleTypes.OPTION_HANDLE;
            }
        }
		
		/// <value>Indicates where a Handle should be displayed in terms of a coordinate system.</value>
        public override Point Location
        {
            get
            {
                Rectangle box = DisplayBox;
                return new Point(box.Left + box.Width / 2, box.Top + box.Height / 2);
            }
        }

		/// <summary>
		/// Resize the owning <see cref="INodeShape"/> based on clicked options' bar.
		/// </summary>
        /// <param name="e">Event containing the coordinates of where the mouse button has been pressed.</param>
        public override void MouseUp(MouseEventArgs e)
        {
            // Clicks count only while the owner is selected, which matches when the bar is
            // painted.
            if (NOwner.Selected) 
            {
                if (usePrefBt.Contains(e.X, e.Y)) 
                {
                    // Turns off the user-chosen size before resizing, so the preferred size keeps
                    // being used later.
                    NOwner.UserSize = false;
                    NOwner.setToPreferredSize();
                }
                else if (toPrefBt.Contains(e.X, e.Y)) 
                {
                    NOwner.setToPreferredSize();
                }
                else
                {
                    // Any click that is not on the first two buttons, the minimum button included,
                    // resizes the owner to its minimum size.
                    NOwner.Size = NOwner.getMinimumSize();
                }
            }
        }

		/// <value>Indicates where the <see cref="AbstractHandle"/> shape should be displayed/clicked (painted and events processed)</value>
        public override Rectangle DisplayBox
        {
            get
            {
                Rectangle box = Owner.DisplayBox;
                // A 15x5 strip placed 5 pixels in from the top right corner of the owner.
                return new Rectangle(box.Right - OPTION_BAR_XINSET - OPTION_BAR_WIDTH, box.Y + OPTION_BAR_YINSET, OPTION_BAR_WIDTH, OPTION_BAR_HEIGHT);
            }
        }
        /// <summary>
        /// Paints the option bar with options (actions available
        /// when the handle is clicked).
        /// </summary>
        /// <param name="g">IDiagramGraphics context on which the options are painted.</param>
        public override void paint(IDiagramGraphics g)
        {
            if (NOwner.Selected) 
            {
				// The rectangles are worked out again on every paint, so clicks are tested against
				// what was last painted.
				computeRects();
                // White with an alpha of 50 out of 255, so the shape below remains visible.
                Color halfTransparent = Color.FromArgb(50, 255, 255, 255);
                g.FillRectangle(new SolidBrush(halfTransparent), DisplayBox);
                paintUseUserSize(g);
                paintForcePreferredSize(g);
                paintForceMinimumSize(g);
            }
        }
		/// <summary>
		/// Paints the usage of shape's preferred size option (actions available
        /// when the handle is clicked).
		/// </summary>
		/// <param name="g">IDiagramGraphics context on which the options are painted.</param>
        private void paintUseUserSize(IDiagramGraphics g) 
        {
            g.DrawRectangle(new Pen(Color.FromArgb(50, 0, 0, 0)), usePrefBt);
        }

		/// <summary>
		/// Paints the force of shape's preferred size option (actions available
		/// when the handle is clicked).
		/// </summary>
		/// <param name="g">IDiagramGraphics context on which the options are painted.</param>
        private void paintForcePreferredSize(IDiagramGraphics g) 
        {
            g.DrawRectangle(new Pen(Color.FromArgb(50, 0, 0, 0)), toPrefBt);
        }

		/// <summary>
		/// Paints the force of shape's minimum size option (actions available
		/// when the handle is clicked).
		/// </summary>
		/// <param name="g">IDiagramGraphics context on which the options are painted.</param>
        private void paintForceMinimumSize(IDiagramGraphics g) 
        {
            g.DrawRectangle(new Pen(Color.FromArgb(50, 0, 0, 0)), toMinBt);
        }

		/// <value>Owner of the shape option handle.</value>
        public INodeShape NOwner 
        {
            get
            {
                return (INodeShape) Owner;
            }
        }
    }
}
