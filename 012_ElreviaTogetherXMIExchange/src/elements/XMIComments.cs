/*
 * Writes a note-to-element link as a self-closing UML Comments element whose name describes the
 * link's supplier end. It writes no child elements and keeps no state beyond the id and name set
 * up in the constructor.
 */
namespace Elrevia.Together.XMIExchange.elements
{
	using System;
	using Elrevia.Together.XMIExchange;
	using Elrevia.Together.XMIExchange.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
	using Elrevia.Together.OpenAPI3.Model.Enums;
	using Elrevia.Together.ModelBasics;

    /// <summary>
    /// XMi supports Comments in diagrams for Rose compatibility.
    ///
    /// <Comments xmi.id = 'id_5' name = 'ModelElement1,Class1' visibility = 'public' isSpecification = 'false'>
    /// <UML::Comments.annotatedElement>
    /// <UML::Model Element xmi.idref = 'id_2'/>
    /// <UML::Model Element xmi.idref = 'id_1'/>
    /// </UML::Comments.annotatedElement>
    /// </Comments>
    /// </summary>

    public class XMIComments : XMIElementImpl
	{
		public const String COMMENTS = "Comments";

		public XMIComments(XMLWriter writer, Entity element)
			: base(writer, element)
		{
			myName = COMMENTS;
			myID = XMI11Export.getDiagramElementID(myElement);
			writeTaggedValues();
		}

		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
            ElementEnumeration supplierEnum =
                ((Link)myElement).participants("Supplier");
			// Only the first supplier participant is used.
			var supplier = supplierEnum.hasMoreElements() ? supplierEnum.next() : null;
			// The name reads "Connected to <metaclass> : <name>". For example, a supplier Class
			// named Foo gives "Connected to Class : Foo"; with no supplier both parts are empty,
			// giving "Connected to  : ".
			String name = "Connected to " +
			  (supplier != null ? supplier.getUniqueName().getMetaclass() : "") +
			  " : " +
			  (supplier != null ? ((PropertyMap)supplier).getPropertyValue("$name") : "");

			Diagnostic.print("Writing out " + myName + ", name = " +
				name + ", id = " + myID);

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", visibilityValue());
            myWriter.writeAttribute("isSpecification", isSpecificationValue());
			writeStereotype();

			myWriter.writeCloseBrasket(true);
		}
	}

}
