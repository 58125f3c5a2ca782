/*
 * In-place editor for an association link's label that lets the user mark the association as
 * derived by typing a leading '/'. The editor shows AssocationLinkTranslator.getDisplayString,
 * which adds '/' in front when "[TV]derived" is "true". On commit, parseDisplayString strips that
 * marker, records the derived flag as a tagged value and stores the rest as "@label".
 */
using System;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Model.Metamodel;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

using Elrevia.Together.DiagramBasics.Shapes;
using Elrevia.Together.DiagramBasics.Shapes.Common;
using Elrevia.Together.DiagramBasics.Shapes.Node;
using Elrevia.Together.DiagramBasics.InplaceEditor;
using Elrevia.Together.DiagramBasics.Actions;

using Elrevia.Together.EcoPerformers.Basics;

namespace Elrevia.Together.EcoDiagram.Viewmap
{
    public class AssociationNameInplace : PropertyShapeInplace
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AssociationNameInplace()
            : base(null, "@label")
        {
        }

        public override void OnEditFinished(String newValue)
        {
            String oldValue = Text;
            // Text already includes the '/' marker, so display strings are compared. Committing
            // "/owns" over "/owns" writes nothing, while any change, or an empty or null old
            // value, parses the text again and rewrites both the label and the derived flag.
            if ((oldValue == null) || (oldValue.Length == 0) || !oldValue.Equals(newValue))
            {
                AssocationLinkTranslator.parseDisplayString(newValue, Reference, getOptions());
            }
        }

        public override string Text
        {
            get
            {
                return AssocationLinkTranslator.getDisplayString(Reference);
            }
        }
    }

    /// <summary>
    /// Translates whole string into value stored in model.
    /// </summary>
    public class AssocationLinkTranslator
    {
        /// <summary>
        /// Returns the label value, prefixed with '/' if the association
        /// is marked as derived.
        /// </summary>
        public static String getDisplayString(Reference reference)
        {
            // get original value
            String value = reference.getPropertyValue("@label");

            // Only the exact lowercase string "true" counts as derived; a label "owns" with
            // derived "true" displays as "/owns".
            if (AssocationLinkTranslator.getOtmTaggedValue(reference, "derived") == "true")
            {
                value = '/' + value;
            }
            return value;
        }

        /// <summary>
        /// Parses text value and stores its particular parts into model.
        /// </summary>
        public static void parseDisplayString(String display, Reference reference, IDiagramOptions options)
        {
            // parse '/' marking derived value
            bool bDerived = (display != null && display.Length > 0 && display[0] == '/');
            // The derived flag is written on every parse, so text without '/' sets it to "false"
            // even if it was "true" before; null or empty text also counts as not derived.
            if (bDerived)
            {
                display = display.Substring(1);  // remove '/' marker

                AssocationLinkTranslator.setOtmTaggedValue(reference, "derived", "true");
            }
            else
            {
                AssocationLinkTranslator.setOtmTaggedValue(reference, "derived", "false");
            }

            // Writes go to the reference's entity, while the getters read through the reference
            // itself.
            reference.getEntity().setPropertyValue("@label", display);
        }

        private static String getOtmTaggedValue(Reference reference, String tag)
        {
            return reference.getPropertyValue("[TV]" + tag);
        }

        private static void setOtmTaggedValue(Reference reference, String tag, String value)
        {
            reference.getEntity().setPropertyValue("[TV]" + tag, value);
        }
    }
}
