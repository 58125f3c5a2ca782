/*
 * Writes a diagram note to XMI 1.1 as a UML Comment, and rebuilds a note from XMI on import. On
 * export, writeXMI11Element registers the note as exported, then writes its text in one of two
 * ways depending on the export mode: as a flattened name attribute or as a CDATA name element. It
 * then lists the elements the note is linked to as idrefs. On import, createRwiElement has to run
 * before setText, because text set on a missing element is ignored or rejected depending on the
 * import pass. Annotated-element references are handed to XMI11Import as note links.
 */
namespace Elrevia.Together.XMIExchange.elements
{
	using System;
	using Elrevia.Together.XMIExchange;
	using Elrevia.Together.XMIExchange.util;
	using Elrevia.Together.OpenAPI3.Model.Elements;
    using Elrevia.Together.OpenAPI3.Model.Enums;
	using Vector = java.util.Vector;
	using Enumeration = java.util.Enumeration;

    /// <summary>
    /// Exports UML Comment as Rose Note
    /// </summary>

    public class XMIComment : XMIElementImpl
	{
		public const String COMMENT = "Comment";
		/// <summary>
		/// A constant may refer to one declared after it, so this evaluates to
		/// "Comment.annotatedElement", the tag that wraps the idrefs.
		/// </summary>
		public const String COMMENT_ANNOTATEDELEMENT = COMMENT + "." + ROSE_ANNOTATEDELEMENT;
		public const String ROSE_ANNOTATEDELEMENT = "annotatedElement";

		public XMIComment() {}
		public XMIComment(XMLWriter writer, Entity element, XMIDiagram diagram)
			: base(writer, element, diagram)
		{
			myID = XMI11Export.getDiagramElementID(myElement);
			myName = COMMENT;
			writeTaggedValues();
		}

		/// <summary>
		/// Collects the XMI id of the element at the far end of each link the note owns, and
		/// returns the ids as strings in child order.
		/// </summary>
		private Enumeration getAnnotatedElements()
		{
			Vector v = new Vector();
			EntityEnumeration linkEnum = ((Container) myElement).childEntities();
			if(linkEnum.hasMoreElements())
			{
				while (linkEnum.hasMoreElements())
				{
					Entity link = linkEnum.next();
					Entity client = null;
					ElementEnumeration clientEnum =
						((Link)link).participants("Client");
					if (clientEnum.hasMoreElements())
					{
						client = (Entity)clientEnum.next();
					}
					if(client == null)
						continue;
					// The note may sit at either end of a link; when it is the client, the
					// supplier is taken as the annotated element.
					if (client.Equals(myElement))
					{
						clientEnum =
							((Link)link).participants("Supplier");
						if (clientEnum.hasMoreElements())
						{
							client = (Entity)clientEnum.next();
						}
						if(client == null)
							continue;
					}
					String mcl = client.getUniqueName().getMetaclass();
					String elementID = null;
					// These state-like and instance-like metaclasses take their id from
					// getModelID; every other metaclass takes it from getElementID.
					if( "Object".Equals(mcl) ||
						"Node".Equals(mcl) ||
						"State".Equals(mcl) ||
						"Start State".Equals(mcl) ||
						"End State".Equals(mcl) ||
						"Decision".Equals(mcl) ||
						"Activity".Equals(mcl) ||
						"Synchronization Bar".Equals(mcl) ||
						"History".Equals(mcl) )
					{
						elementID = XMI11Export.getModelID(client);
					} else 	{
						elementID = XMI11Export.getElementID(client);
					}
					v.addElement(elementID);
				}
			}
			return v.elements();
		}

		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			// A note reached a second time is not written again. Its id is registered before any
			// output starts.
			if (XMI11Export.isExported(myElement))
				return;
			XMI11Export.addExportedElement(myElement, myID);

			String text = myElement.getPropertyValue("$note_text");
			Diagnostic.print("Writing out " + myName + ", text = " +
				text + ", id = " + myID);

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			writeStereotype();

			Enumeration v = getAnnotatedElements();
            if( XMI11Export.isRoseSpecificExport() )
			{
				if (text != null)
				{
					// Rose mode puts the text in an attribute, so line breaks are flattened:
					// "a\r\nb" first loses the CR and then becomes "a b".
					text = TextUtil.replace(text, "\r", "");
					text = TextUtil.replace(text, "\n", " ");
					myWriter.writeAttribute("name", text);
				}
				else
				{
					myWriter.writeAttribute("name", "");
				}
				myWriter.writeCloseBrasket();
			}
			else
			{
				// Other modes close the start tag first, so the text can go into a nested
				// ModelElement.name element as CDATA with its line breaks kept; a null text gives
				// an empty element.
				myWriter.writeCloseBrasket();
				myWriter.writeStartTag("UML", "ModelElement.name", true);
				if (text != null)
				{
					myWriter.writeCDATA(text);
				}
				myWriter.writeEndTag("UML", "ModelElement.name");
			}

			if (v.hasMoreElements())
			{
				myWriter.writeStartTag("UML", COMMENT_ANNOTATEDELEMENT, true);
				while (v.hasMoreElements())
				{
					String id = (String)v.nextElement();
					// Unisys exports reference each target with the Foundation.Core.ModelElement
					// tag; all other exports use UML ModelElement.
					if (XMI11Export.isUnisysExport())
					{
						myWriter.writeStartTag("Foundation.Core.ModelElement");
						myWriter.writeAttribute("xmi.idref", id);
						myWriter.writeCloseBrasket(true);
					}
					else
					{
						myWriter.writeStartTag("UML", "ModelElement");
						myWriter.writeAttribute("xmi.idref", id);
						myWriter.writeCloseBrasket(true);
					}
				}
				myWriter.writeEndTag("UML", COMMENT_ANNOTATEDELEMENT);
			}

			myWriter.writeEndTag("UML", myName);

			// The text_only flag is not written inline. It is queued as a tagged value on this
			// comment's id after the element has closed.
			bool textOnly = myElement.hasPropertyValue("text_only", "1");
			if(textOnly)
			{
				XMITaggedValue tv = new XMITaggedValue(myWriter, myID, "text_only", "");
				XMI11Export.addTaggedValue(tv);
			}
		}

		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create.null", "Note");
			}

			Diagnostic.print("Create Note in " + parent);

			if (((Container) parent).canCreateChildEntity("Note", null))
			{
				myElement = ((Container) parent).createChildEntity("Note", null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create", "Note");
			}

			return myElement;
		}

		public virtual void setText(String text)
		{
			if (myElement == null)
			{
				// When there is no element yet, pass 2 treats this as an error, while any other
				// pass silently drops the text.
				if(XMI11Import.getPass() == 2)
				{
					throw new XMIException("xmi.import.error.cannot.set.property.null", "$note_text");
				}
				else
				{
					return;
				}
			}
			if (text != null)
			{
				// The literal escaped CR-LF sequence in imported text becomes a single newline.
				text = TextUtil.replace(text, "&#x000d;&#x000a;", "\n");
			}
			if (myElement.canSetPropertyValue("$note_text", text))
			{
				myElement.setPropertyValue("$note_text", text);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.set.property2", "$note_text", text);
			}
		}

		public override void setValue(String value)
		{
			// Errors from setText are printed and swallowed, so a bad value does not abort the
			// import.
			try
			{
				setText(value);
			}
			catch (XMIException x)
			{
				x.printStackTrace();
			}
		}

		public override Entity setProperty(String name, String value)
		{
			// Unusable input is ignored rather than rejected, and the current element is returned
			// unchanged.
			if (name == null || name.Length == 0 || value == null)
			{
				return myElement;
			}

			if ("name".Equals(name))
			{
				setText(value);
			}
			else if (ROSE_ANNOTATEDELEMENT.Equals(name))
			{
				if (value.Length != 0)
				{
					Diagnostic.print("Setting comment reference " + value);
					// Empty references are dropped; all others are queued as note links for
					// XMI11Import to resolve.
					XMI11Import.addNoteLink(this, value);
				}
			}
			else if ("xmi.id".Equals(name) && value.Length != 0)
			{
				myID = value;
				XMI11Import.addElement(value, myElement);
			}
			return myElement;
		}

		public override void setReference(String idref)
		{
			Diagnostic.print("Setting comment reference " + idref);
			XMI11Import.addNoteLink(this, idref);
		}
	}
}
