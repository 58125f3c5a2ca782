/*
 * Holds a link's pen and its start and end decorations, and raises StyleChanged whenever any of
 * them changes; LinkShape uses that event to refresh itself. Decorations are built from string ids
 * by createPointer. The dashed line style is realised as a custom dash pattern on the pen.
 */
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elrevia.Together.DiagramBasics.Shapes.Link
{
	public class LinkShapeStyle : ILinkShapeStyle
	{
		#region API
        /// <summary>
        /// Raised with no arguments; fireStyleChanged skips it when nobody is subscribed.
        /// </summary>
        public event StyleChangedHandler StyleChanged;
	    #endregion
		#region public constants

		public const string POINTER_NONE = "pointer_none";
		public const string POINTER_ARROW = "pointer_arrow";
		public const string POINTER_RHOMB = "pointer_rhomb";
		public const string POINTER_FILLEDRHOMB = "pointer_filledrhomb";
		public const string POINTER_TRIANGLE = "pointer_triangle";
		public const string POINTER_FILLEDTRIANGLE = "pointer_filledtriangle";
		public const string LINESTYLE_SOLID = "linestyle_solid";
		public const string LINESTYLE_DASHED = "linestyle_dashed";
		public const string STARTARROW = "linkprops_start_arrow"; 
		public const string ENDARROW = "linkprops_end_arrow";
		public const string LINECOLOR = "linkprops_linecolor"; 
		public const string LINESTYLE = "linkprops_linestyle";
		
		#endregion

		public LinkShapeStyle()
		{
			myPen = new Pen(Color.Black);
			myPen.DashStyle = DashStyle.Solid;
		}

		public ILinkDecoration StartDecoration
		{
			get{ return myStartDecor; }
			set
			{
				myStartDecor = value;
				fireStyleChanged();
			}
		}

		public void setStartDecoration(string id)
		{
			// The property setter already fires StyleChanged, so this method raises it twice;
			// setEndDecoration does the same.
			StartDecoration = createPointer(id);
			fireStyleChanged();
		}
		
		public void setEndDecoration(string id)
		{
			EndDecoration = createPointer(id);
			fireStyleChanged();
		}
		
		public ILinkDecoration EndDecoration
		{
			get{ return myEndDecor; }
			set
			{
				myEndDecor = value;
				fireStyleChanged();
			}
		}

		public DashStyle LineStyle
		{
			get { return myPen.DashStyle; }
			set
			{
				myPen.DashStyle = value;
				if (myPen.DashStyle == DashStyle.Custom)
				{
					// The pattern is 12 on and 6 off; GDI+ scales these lengths by the pen width.
					myPen.DashPattern = new float[] { 12, 6 };
				}
				fireStyleChanged();
			}
		}


		public Pen Pen
		{
			get{ return myPen; }
		}

		protected void fireStyleChanged()
		{
			if(StyleChanged != null)
			{
				StyleChanged();
			}
		}

		#region Static

		public static ILinkShapeStyle DefaultLinkStyle
		{
			get
			{
				// Returns a new instance per call, so no two links share a pen or decorations.
				return new LinkShapeStyle();
			}
		}
		#endregion Static
		public ILinkDecoration createPointer(string id)
		{
			ILinkDecoration pointer = null;
			// POINTER_NONE and any unknown id give null, which LinkShape treats as no decoration
			// to draw or measure. The filled variants reuse the outline arguments and only set the
			// fill.
			switch(id)
			{
				case POINTER_NONE : break;
				case POINTER_ARROW : pointer = new ArrowDecor(0.4,12,2); break;
				case POINTER_RHOMB : pointer = new ArrowDecor(0.4,10,18); break;
				case POINTER_TRIANGLE : pointer = new ArrowDecor(0.4,12,9); break;
				case POINTER_FILLEDRHOMB: pointer = new ArrowDecor(0.4,10,18); pointer.setFilled(true); break;
				case POINTER_FILLEDTRIANGLE: pointer = new ArrowDecor(0.4,12,9); pointer.setFilled(true); break;
			}
			return pointer;
		}
		private ILinkDecoration myStartDecor = null;
		private ILinkDecoration myEndDecor = null;
		private Pen myPen = null;
	}
}
