/*
 * Writes a data type as a self-closing UML DataType element and records imported data types by id
 * and name. Export takes the name either from an entity's $fullName or from a bare string, and
 * asks XMI11Export for an id keyed on whichever is present. On import, setProperty registers the
 * type once both xmi.id and name are known, whichever arrives second.
 */
namespace Elrevia.Together.XMIExchange.elements 
{
	using System;
	using Elrevia.Together.XMIExchange;
	using Elrevia.Together.XMIExchange.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;	

	public class XMIDataType : XMIElementImpl
	{
		public const String DATATYPE = "DataType";
		String name;
		
		public XMIDataType()
		{
		}
		
		public XMIDataType(XMLWriter writer, Entity dataType)
			: base(writer, dataType)
		{
			myName = DATATYPE;
			name = dataType.getPropertyValue("$fullName");
		}
		
		public XMIDataType(XMLWriter writer, String name)
			: base(writer, null)
		{
			myName = DATATYPE;
			this.name = name;
		}
		
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			
			myWriter.writeStartTag("UML", myName);
			String id;
			if(myElement != null)
			{
				id = XMI11Export.getModelID(myElement);
			} else 
			{
				id = XMI11Export.getModelID(name);
			}
			myWriter.writeAttribute("xmi.id", id);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			writeStereotype();	
			myWriter.writeCloseBrasket(true);
		}

		public override Entity setProperty(String prop, String value)
		{
			if ("xmi.id".Equals(prop) && value != null)
			{
				myID = value;
				if ((name != null) && (name.Length!=0))
				{
					XMI11Import.addDatatype(myID, name);
					Diagnostic.print("XMIDataType.setProperty1, datatype \"" + name + "\"[" + myID + "] added");
				}
			} else if ("name".Equals(prop) && value != null)
			{
				name = value;
				if ((myID != null) && (myID.Length!=0))
				{
					// For example, xmi.id "id_3" followed by name "int" calls addDatatype("id_3",
					// "int") here; the reverse order triggers the call in the xmi.id branch
					// instead.
					XMI11Import.addDatatype(myID, name);
					Diagnostic.print("XMIDataType.setProperty2, datatype \"" + name + "\"[" + myID + "] added");
				}
			}
			return myElement;
		}
	}

}
