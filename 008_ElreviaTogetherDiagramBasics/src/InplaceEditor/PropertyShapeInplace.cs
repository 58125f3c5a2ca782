/*
 * Describes a text-field in-place editor for one named property of a diagram reference. The shape
 * supplies the editor's bounds and font, and the Reference supplies the current text. When editing
 * ends, the new value is written through InplaceUtils. Reference and Shape must be set before
 * those members are read.
 */
using System.Drawing;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
    public class PropertyShapeInplace : IShapeInplace
    {
        private string _propName;
        /// <summary>
        /// The editor kind reported through Type. The two- and three-argument constructors set it,
        /// and it defaults to "TextField".
        /// </summary>
        private string _type = "TextField";//Box component
        private INodeShape _nodeshape = null;
        private Reference _ref;
        private IDiagramOptions _options;

        /// <summary>
        /// Leaves the shape null, so Shape must be assigned before Bounds or Font is read.
        /// </summary>
        public PropertyShapeInplace(string propName) : this(null, propName) { }

        public PropertyShapeInplace(NodeShape shape, string propName) : this (shape, "TextField", propName) { }

        public PropertyShapeInplace(NodeShape shape, string type, string propName)
        {
            _type = type;
            _nodeshape = shape;
            _propName = propName;

        }
        /// <summary>
        /// Writes when the current text is null or empty, or when it differs from the new value. An
        /// unchanged non-empty value is not written.
        /// </summary>
        public virtual void OnEditFinished(string newValue)
        {
            string val = Text;
            if (val == null || val.Length == 0 || !val.Equals(newValue))
            {
                // The value goes to the entity behind the reference, not to the reference itself.
                InplaceUtils.setPropertyValue(Reference.getEntity(), PropertyName,
                                              newValue);
            }
        }

        public virtual string PropertyName
        {
            get { return _propName; }
        }

        public virtual string Text
        {
            // Reads from the reference, so Reference must be set before Text or OnEditFinished is
            // used.
            get { return Reference.getPropertyValue(PropertyName); }
        }

        /// <summary>
        /// Write-only, and subclasses read it back through getOptions.
        /// </summary>
        public IDiagramOptions Options
        {
            set { _options = value; }
        }

        protected IDiagramOptions getOptions()
        {
            return _options;
        }

        public virtual Rectangle Bounds
        {
            // Uses the shape's display box, so the editor covers the shape on screen.
            get { return _nodeshape.DisplayBox; }
        }

        public virtual Font Font
        {
            get { return _nodeshape.Style.Font; }
        }

        public string Type
        {
            get { return _type; }
        }

        public Reference Reference
        {
            get { return _ref; }
            set { _ref = value; }
        }

        public virtual INodeShape Shape
        {
            get { return _nodeshape; }
            set { _nodeshape = value; }
        }
    }
}
