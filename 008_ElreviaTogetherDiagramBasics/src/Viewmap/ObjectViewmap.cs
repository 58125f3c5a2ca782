/*
 * Creates an object shape and copies the element's name, stereotype, state, persistence,
 * multiple-instance and active properties onto it. The stereotype is turned into its display name
 * first.
 */
using System;
using System.Text;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Shapes.Uml;
using Elrevia.Globalization;
using Elrevia.Together.Core.Util;

namespace Elrevia.Together.DiagramBasics.Viewmap {
	public class ObjectViewmap : BaseViewmap {
		protected override IElementShape createShape(IDiagramElement diagel) {
			return new ObjectShape();
		}

		protected override void updateCustomProperties(IElementShape shape, IDiagramElement diagel, bool modelChanged) {
			// handled BEFORE stereotype in the WTP
			shape.setPropertyValue("$name", getName(diagel));

			string stereotype = diagel.getProperty("@stereotype");
			// Only a non-null stereotype goes through the converter; null is stored on the shape
			// unchanged.
			if (stereotype != null) {
				// convert ugly string
				stereotype = PropValueConverterManager.getConverter().getObjectStereotypeName(stereotype);
			}
			shape.setPropertyValue("@stereotype", stereotype);

			// handled AFTER stereotype in the WTP
			// State
			string state = diagel.getProperty("$state");
			shape.setPropertyValue("$state", state);

			// perssistence
			string persistence = diagel.getProperty("$persistence");
			shape.setPropertyValue("$persistence", persistence);

			// multiple instance
			string multiple = diagel.getProperty("$multiple_instance");
			shape.setPropertyValue("$multiple_instance", multiple);

			// Active boolean property
			string active = diagel.getProperty("$active");
			shape.setPropertyValue("$active", active);
		}

		private string getName(IDiagramElement diagel) {
			string objectName = diagel.getProperty("$name");
			string instanciates = diagel.getProperty("Instantiates");
			StringBuilder sb = new StringBuilder();
			sb.Append(objectName);
			// The instantiated type is added after a colon only when it has non-blank text. Name
			// obj with type Order gives obj:Order, while a blank or whitespace type leaves just
			// obj.
			if (instanciates != null && instanciates.Trim().Length != 0) {
				sb.Append(":");
				sb.Append(instanciates);
			}
			return sb.ToString();
		}
	}
}
