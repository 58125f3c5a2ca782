/*
 * Shows the No cursor while the mouse moves or something is dragged over the diagram and restores
 * the default cursor on release or drop, creating nothing; Escape ends the tool.
 */
using System.Windows.Forms;


namespace Elrevia.Together.DiagramBasics.Tool
{
	public class NoCreateTool : BaseTool
	{
		public NoCreateTool() : base()
		{
		}

		public override void MouseDown(MouseEventArgs evt)
		{
			base.MouseDown(evt);
		}

		public override void MouseUp(MouseEventArgs evt)
		{
			base.MouseUp(evt);
			DiagramView.Cursor = Cursors.Default;
		}

		public override void MouseMove(MouseEventArgs evt)
		{
			base.MouseMove(evt);
			DiagramView.Cursor = Cursors.No;
		}

		public override void MouseDrag(MouseEventArgs evt)
		{
			base.MouseDrag(evt);
		}

		public override void DragOver(DragEventArgs evt)
		{
			base.DragOver(evt);
			DiagramView.Cursor = Cursors.No;
		}

		public override void DragDrop(DragEventArgs evt)
		{
			base.DragDrop(evt);
			DiagramView.Cursor = Cursors.Default;
		}

		public override void KeyDown(KeyEventArgs evt)
		{
			base.KeyDown(evt);
			if (evt.KeyCode == Keys.Escape)
				deactivate();
		}

		/// <summary>
		/// Only clears Activatable; this tool draws and highlights nothing that needs undoing.
		/// </summary>
		private void deactivate()
		{
			Activatable = false;
		}
	}
}
