/*
 * Creates a note shape and fills it from the element's note text, hiding it when the notes option
 * is off.
 */
using System.Text;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Together.DiagramBasics.Viewmap;

namespace Elrevia.Together.DiagramBasics.Viewmap {
    public class NoteViewmap: BaseViewmap {
        protected override IElementShape createShape(IDiagramElement diagel) {
            return new NoteShape();
        }

        protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
            
            shape.Visible = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowNotes"));
            // The name is refreshed only while the note is visible, but text_only is copied even
            // for hidden notes.
            if (shape.Visible){
                shape.setPropertyValue("$name", getName(diagel));
            }
			
			shape.setPropertyValue("text_only", diagel.getProperty("text_only"));

        }
        
        private string getName(IDiagramElement diagel) {
            StringBuilder sb = new StringBuilder();
            // The note text is appended as it is; a null property appends nothing, so the name
            // becomes an empty string.
            string name = diagel.getProperty("$note_text");
            sb.Append(name);
            
            return sb.ToString();
        }
    }
}
