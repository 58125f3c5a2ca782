/*
 * Maps a property diagram element to a node shape built by createInnerShape. On each update, the
 * shape is visible only when both the ShowProperties and ShowMembers options are set. When
 * visible, its $name is set to a label built from the alias or name, the type and a visibility
 * sign, and the Static flag underlines the text.
 */
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Text;
using System.Drawing;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
    public class PropertyViewmap : MutableNodeViewmap
    {
        public PropertyViewmap() { }

        protected override IElementShape createShape(IDiagramElement diagel)
        {
            return createInnerShape(diagel, true);
        }

        protected override void updateInnerProperties(IElementNodeShape shape,
                                                     IDiagramElement diagel,
                                                     bool modelChanged)
        {
            // Kept so that the underline style is also refreshed when a hidden shape becomes
            // visible again, not only when the model changed.
            bool prevVisible = shape.Visible;

            shape.Visible = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowProperties")) &&
                            ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowMembers"));

            if (shape.Visible)
            {
                shape.setPropertyValue("$name", createPropertyText(diagel));

                // Restyling is skipped while the shape stays visible and the model is unchanged.
                if (modelChanged || (prevVisible != true))
                {
                    bool statik = ViewmapUtil.convertFromString(diagel.getProperty("Static"));
                    shape.Style.updateStyle(FontStyle.Underline, statik);
                }
            }
        }

        private string createPropertyText(IDiagramElement diagel)
        {
            StringBuilder text = new StringBuilder();
            string name = diagel.getProperty("Alias");
            if ((name == null) || (name.Length == 0))
            {
                name = diagel.getProperty("$name");
            }
            text.Append(name);

            // At detail level 1 the label is the bare name; at any other level the type and
            // visibility sign are added.
            if (DetailLevel != 1)
            {
                string memberType = diagel.getProperty("TypeName");

                // Format 2 puts the type before the name, e.g. name "Count" and type "int" give
                // "int Count"; any other format gives "Count:int".
                if (MemberFormat == 2)
                {
                    text.Insert(0, " ");
                    text.Insert(0, memberType);
                }
                else
                {
                    text.Append(":");
                    text.Append(memberType);
                }

                string visibilitySign = ViewmapUtil.getVisibilitySign(
                    diagel.getProperty("Visibility"));
                // The sign is inserted last, so it comes before the type in format 2; if it were
                // "+", the result would be "+int Count".
                text.Insert(0, visibilitySign);
            }

            return text.ToString();
        }
    }
}
