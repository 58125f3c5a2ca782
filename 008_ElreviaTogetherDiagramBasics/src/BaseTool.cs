using System;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramBasics
{
	/// <summary>
	/// Base tool, with simple methods for easy overriding.
	/// </summary>
	public abstract class BaseTool : ITool
	{
		private string toolType;
		/// <summary>
		/// Starts at (0,0); MouseDown moves it to the pointer, and subclasses read it through
		/// getAnchor.
		/// </summary>
		private Point anchor     = new Point(); //"the position from where the tool has been activated"
		private IDiagramView diagramView;
		/// <summary>
		/// False until MouseDown, a subclass or a caller sets it; deactivate and MouseUp both clear it.
		/// </summary>
		private bool activatable = false;

		//empty constructor
		protected BaseTool(){}
		protected BaseTool(string toolType)
		{
			this.toolType = toolType;
		}

		public string ToolType
		{
			get{return this.toolType;}
		}

		public virtual void setData(object[] data){}

		/// <summary>
		/// This attribute decides whether the tool is activatable or not.
		/// Default bool value is false.
		/// </summary>
		public bool Activatable
		{
			get
			{
				return activatable;
			}
			set{ this.activatable = value; }
		}

		////////////////////////////////////////
		//////METHODS//ON//MOUSEEVENTS//////////
		////////////////////////////////////////
		/**
		 * Marks the reset of a tool.
		 * e.g. create a node and then start creating links.
		 * The attribute activatable must be set to false in
		 * all subclasses
		 */
		public virtual void deactivate()
		{
			this.Activatable = false;
		}

		/// <summary>
		/// Pressing the mouse activates the tool from the pointer's position (the anchor).
		/// </summary>
		public virtual void MouseDown(MouseEventArgs evt)
		{
			this.anchor = new Point(evt.X, evt.Y);
			this.Activatable = true;
		}

		public virtual void MouseDrag(MouseEventArgs evt){}
		
		/// <summary>
		/// Releasing the mouse ends the tool's active state; overrides that skip the base keep it
		/// active.
		/// </summary>
		public virtual void MouseUp(MouseEventArgs evt)
		{
			this.Activatable = false;
		}
		public virtual void MouseMove(MouseEventArgs evt){}
		public virtual void MouseLeave(EventArgs evt){}
		public virtual void MouseEnter(EventArgs evt){}
		public virtual void DragEnter(DragEventArgs evt){}
		public virtual void DragDrop(DragEventArgs evt){}
		public virtual void DragOver(DragEventArgs evt){}
		public virtual void DragLeave(EventArgs evt){}
		public virtual void KeyDown(KeyEventArgs evt){}
		public virtual void LostFocus(EventArgs evt){}
		public virtual void MenuPopup(EventArgs args){}

		///			end of methods on mouse events.

		////////////////////////////////////////
		/**
		 * Returns the anchor.
		 * It's from where the tool has been initiated.
		 */
		protected Point getAnchor()
		{
			return this.anchor;
		}
		
		/**
		 * Returns the IDiagramView that is the source of this tool.
		 */
		public IDiagramView DiagramView
		{
			get{ return this.diagramView;}
			set{ this.diagramView = value;}
		}

		/// <summary>
		/// Offers easier access to the DiagramService property of
		/// DiagramView.
		/// </summary>
		protected IDiagramService DiagramService
		{
			// Throws if DiagramView has not been set.
			get{return this.DiagramView.DiagramService;}
		}

		/// <summary>
		/// Offers easier access to the DiagramSelection property of
		/// DiagramService.
		/// </summary>
		protected IDiagramSelection DiagramSelection
		{
			// Goes through DiagramView too, so it needs the same view to be set.
			get{return this.DiagramService.DiagramSelection;}
		}
	}
}
