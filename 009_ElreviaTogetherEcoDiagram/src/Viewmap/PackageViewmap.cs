/*
 * Maps a package diagram element to its shape: a PackageShape is created for the top view. On each
 * update, both the top and inner shapes are shown or hidden by the ViewManag.ShowPackages option.
 * When visible, they are labelled with the package's alias, or with its $name when the alias is
 * null or empty. Only the top shape also gets a stereotype label, converted from the element's
 * @stereotype property.
 */
using Elrevia.Together.Core.Util;
using Elrevia.Together.DiagramBasics.Viewmap;
using Elrevia.Together.EcoDiagram.Shapes;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Text;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
    public class PackageViewmap : MutableNodeViewmap
    {
        public PackageViewmap() { }

        protected override IElementShape createTopShape(IDiagramElement diagel)
        {
            return new PackageShape();
        }

        protected override void updateTopProperties(IElementShape shape,
                                                    IDiagramElement diagel,
                                                    bool modelChanged)
        {
            // Visibility is recomputed from the option on every update, so a changed ShowPackages
            // setting takes effect at the next update.
            shape.Visible = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowPackages"));

            if (shape.Visible)
            {
                shape.setPropertyValue("$name", createPackageText(diagel, false));
            }

            // The stereotype is set even when the shape is hidden, and a null @stereotype leaves
            // the shape's earlier stereotype value unchanged.
            string stereotype = diagel.getProperty("@stereotype");

            if (stereotype != null)
            {
                string text = PropValueConverterManager.getConverter().
                                    getPackageStereotypeName(stereotype);
                shape.setPropertyValue("@stereotype", text);
            }
        }

        protected override void updateInnerProperties(IElementNodeShape shape,
                                                      IDiagramElement diagel,
                                                      bool modelChanged)
        {
            shape.Visible = ViewmapUtil.getPropertyAsBool(DiagramOptions.getOption("ViewManag.ShowPackages"));

            if (shape.Visible)
            {
                shape.setPropertyValue("$name", createPackageText(diagel, false));
            }
        }

        /// <summary>
        /// Alias wins when non-empty, e.g. Alias "core" with $name "pkg1" gives "core"; otherwise
        /// $name is used as is.
        /// </summary>
        private string createPackageText(IDiagramElement diagel, bool shortText)
        {
            StringBuilder text = new StringBuilder();
            string name = diagel.getProperty("Alias");
            if ((name == null) || (name.Length == 0))
            {
                name = diagel.getProperty("$name");
            }
            text.Append(name);

            return text.ToString();
        }
    }
}
