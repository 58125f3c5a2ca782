/*
 * Resizes an element by forwarding press, drag and release to the tool owned by the grabbed
 * handle. The release is run inside DiagramService.execute as a DiagramBatch, so the final resize
 * goes through resizeShape with the event wrapped in an object array.
 */
using System;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;


namespace Elrevia.Together.DiagramBasics.Tool {
	public class BaseResizeTool : BaseTool {
		protected IHandle myHandle; // handle used for resizing

        public BaseResizeTool() : base("Resize_Element") {
        }

        public override void setData(Object[] data) {
            // Only data[0], the handle, is used; the element passed second is ignored.
            myHandle = data[0] as IHandle;

            // set event handler for handle and its child handles
            myHandle.Tool.DiagramView = DiagramView;
        }
		
		public override void MouseDown(MouseEventArgs evt) {
            base.MouseDown(evt);

            // calls the corresponding mouse xxx method of the handle
            myHandle.Tool.MouseDown(evt);
        }		
		
		public override void MouseDrag(MouseEventArgs evt) {
            base.MouseDrag(evt);

            myHandle.Tool.MouseDrag(evt);
        }
		
		public override void MouseUp(MouseEventArgs evt) {
            base.MouseUp(evt);

            // resizeShape receives {evt} and unwraps it.
            DiagramView.DiagramService.execute(new DiagramBatch(resizeShape), new Object[] {evt});
        }

        public override void deactivate() {
            base.deactivate();

            // Deactivation also reaches the handle's tool, cancelling its gesture too.
            myHandle.Tool.deactivate();
        }

        protected void resizeShape(Object[] data) {
            MouseEventArgs evt = data[0] as MouseEventArgs;
            myHandle.Tool.MouseUp(evt);
        }
	}
}
