/*
 * Represents the top-level UML Model element by reusing package behavior. On export it uses the
 * element name Model and an ID from XMI11Export.getElementID; on import it only records and
 * registers its xmi.id.
 */
using System;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIModel : XMIPackage
	{
		public XMIModel(Entity parent) : base()
		{
			myParent = parent;
		}

		public XMIModel(XMLWriter writer, Entity element) : base(writer, element)
		{
			myName = "Model";
			myID = XMI11Export.getElementID(myElement);
		}
      
		/**
		 * Set a property of this element.
		 */
		public override Entity setProperty(String name, String value)
		{
			// A missing name or a null value throws, and every property other than a non-empty
			// xmi.id is ignored.
			if((name == null) || (name.Length == 0) || (value == null))
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}

			if(name.Equals("xmi.id") && (value.Length != 0))
			{
				myID = value;
				XMI11Import.addXMIElement(value, this);
			}

			return myElement;
		}
	}
}
