using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Partition for XMI 1.1.<p>
	/// 
	/// A subset of the elements (and relationships) of a <see cref="XMICollaboration"/>.
	/// The purpose of a partition is to divide elements among multiple diagrams.<p>
	/// 
	/// Associations:<br>
	/// contents:ModelElement [0..*] = {changeable}
	///       Contains the set of Partitions contained by the Collaboration.<p>
	///
	/// In Together.Interchange, partitions are represented by an XMIPartition element.
	/// </summary> 
	/// <seealso cref="XMIElement"/>
	/// <seealso cref="XMIElementImpl"/>
	public class XMIPartition : XMIElementImpl
	{
		//==========================================================================
		//
		// Constants
		//
		//==========================================================================

		/// <summary>
		/// Name of the element.
		/// </summary>
		public const string PARTITION = "Partition";

        /// <summary>
        /// Name of the partion's Contents element.
        /// </summary> 
		public const string PARTITION_CONTENTS = "Partition.contents";

        /// <summary>
        /// This is the attribute used in the Rose dialect, where contents is written as a
        /// space-separated list of IDs instead of nested elements.
        /// </summary>
        public const string CONTENTS = "contents";

		/// <summary>
		/// Swimlane is the entity kind created on import to hold the partition.
		/// </summary>
		public const string STYLE_SWIMLANE = "Swimlane";

		//==========================================================================
		//
		// Class Fields
		//
		//==========================================================================

		/// <summary>
		/// Element ID of the child element(s).
		/// </summary> 
		private System.Collections.ArrayList childIDs;

		//==========================================================================
		//
		// Constructors
		//
		//==========================================================================

		/// <summary>
		/// Create a new XMIPartition.<p>
		/// 
		/// This constructor is used, when we have to import the model, because
		/// the children can be assigned later.
		/// </summary>
		public XMIPartition()
		{
			// The import constructor creates the list up front, so assignChildren only throws on
			// null for partitions built for export.
			childIDs = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Create a new XMIPartition.<p>
		/// 
		/// This constructor is used, when we wanna export a model which
		/// contains a partition.
		/// </summary>
		/// <param name="writer">An XMLWriter.</param>
		/// <param name="element">The Together.Interchange model entity.</param>
		/// <param name="diagram">The diagram belonging to this partition.</param>
		public XMIPartition(XMLWriter writer, Entity element, XMIDiagram diagram)
            : base(writer, element, diagram)
		{
			myName = PARTITION;
			myID = XMI11Export.getModelID(myElement);

			// The partition is registered at construction, so the export can later call
			// writeXMI11Content for it.
			XMI11Export.addPartition(this);
			writeTaggedValues();
		}
		

		//==========================================================================
		//
		// Class Methods
		//
		//==========================================================================

		/// <summary>
		/// @see OpenAPI3.Model.Elements.Entity#writeXMI11Element
		/// </summary>
		/// <exception cref="System.Exception">Thrown if something went wrong.</exception> 
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);

			// If myElement is null this line throws, even though the Rose check below allows for
			// null.
			string partitionName = ((PropertyMap)myElement).getPropertyValue("$name");

			myWriter.writeAttribute("name", partitionName);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");

			writeStereotype();

			// In the Rose dialect the children go into one attribute before the tag closes. For
			// example, children with IDs a1 and a2 give contents="a1 a2", and no partition has
			// children gives "".
			if (XMI11Export.isRoseSpecificExport() == true && myElement != null)
			{
				EntityEnumeration entities = ((Container)myElement).childEntities();
				Entity entity = null;
				string contents = "";

				while (entities.hasMoreElements())
				{
					entity = entities.next();

					contents += XMI11Export.getModelID(entity);

					if (entities.hasMoreElements())
					{
						contents += " ";
					}
				}

				myWriter.writeAttribute(CONTENTS, contents);
			}

			myWriter.writeCloseBrasket();

			// The other dialects write nested idrefs, and the only difference is that Unisys uses
			// Foundation.Core.ModelElement where the rest use UML:ModelElement.
			if (XMI11Export.isRoseSpecificExport() == false)
			{
				myWriter.writeStartTag("UML", PARTITION_CONTENTS, true);

				if (myElement != null)
				{
					EntityEnumeration children = ((Container)myElement).childEntities();
					Entity child = null;

					while (children.hasMoreElements())
					{
						child = children.next();

						string childID = XMI11Export.getModelID(child);

						if (XMI11Export.isUnisysExport() == true)
						{
							myWriter.writeStartTag("Foundation.Core.ModelElement");
							myWriter.writeAttribute("xmi.idref", childID);
							myWriter.writeCloseBrasket(true);
						}
						else
						{
							myWriter.writeStartTag("UML", "ModelElement");
							myWriter.writeAttribute("xmi.idref", childID);
							myWriter.writeCloseBrasket(true);
						}
					}
				}

				myWriter.writeEndTag("UML", PARTITION_CONTENTS);
			}

			myWriter.writeEndTag("UML", myName);
		}

		/// <summary>
		/// Save the children elements to the writer.<p>
		/// 
		/// This method is called by the serializer during the second in the
		/// export loop.
		/// </summary>
		/// <exception cref="System.Exception">Thrown if something went wrong.</exception> 
		public virtual void writeXMI11Content()
		{
			if (myElement != null)
			{
				EntityEnumeration children = ((Container)myElement).childEntities();
				Entity child = null;

				while (children.hasMoreElements())
				{
					child = children.next();
					// Object children are collected as classifier roles for later output, and
					// every other child is written immediately.
					string metaclass = ((Element)child).getUniqueName().getMetaclass();

					if (metaclass.Equals("Object"))
					{
						XMI11Export.addStateObject(new XMIClassifierRole(myWriter, child, myDiagram));
					}
					else
					{
						ElementWriter.writeElement(myWriter, child, myDiagram);
					}
				}
			}
		}

		/// <summary>
		/// @see XMIAbstractElement#createRwiElement
		/// </summary>
		public override Entity createRwiElement(Entity parent)
		{
			if (parent == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", STYLE_SWIMLANE);
			}

			// A null parent, a refused creation or a null result all throw the same cannot-create
			// error.
			if (((Container)parent).canCreateChildEntity(STYLE_SWIMLANE, null))
			{
				myElement = ((Container)parent).createChildEntity(STYLE_SWIMLANE, null);
			}
			else
			{
				throw new XMIException("xmi.import.error.cannot.create", STYLE_SWIMLANE);
			}

			if (myElement == null)
			{
				throw new XMIException("xmi.import.error.cannot.create", STYLE_SWIMLANE);
			}

			return myElement;
		}

		/// <summary>
		/// @see XMIAbstractElement#setProperty
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if an error occured during the set procedure of the explicit property.</exception> 
		public override Entity setProperty(string name, string value)
		{
			// The base class handles the common attributes first, and the partition only adds its
			// own cases.
			base.setProperty(name, value);

			if (name.Equals("xmi.id"))
			{
				// The partition is registered by its ID so it can be found after import to assign
				// its children.
				XMI11Import.addPartition(value, this);
			}

			if (name.Equals(CONTENTS))
			{
				// Repeated and leading spaces produce no empty IDs. For example, " a1  a2" gives
				// the two IDs a1 and a2.
				string[] tokens = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (string token in tokens)
				{
					setReference(token);
				}
			}

			return myElement;
		}

		/// <summary>
		/// @see XMIAbstractElement#setReference
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if an error occured during the set procedure of the explicit property.</exception> 
		public override void setReference(string idref)
		{
			// IDs are collected only in pass one, so pass two does not add every child a second
			// time.
			if (XMI11Import.getPass() == 1/* XMI11Import.PASSONE */)
			{
				if (childIDs == null)
				{
					childIDs = new System.Collections.ArrayList();
				}

				childIDs.Add(idref);

				Diagnostic.print(" >>> add element " + idref + " to partition " + myID);
			}
		}

		/// <summary>
		/// Assign the children.<p>
		/// 
		/// This method is called after the import is finished, because
		/// the children can only be assigned, when the OpenAPI interface
		/// is fully initialized.
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if one of the elements cannot be added.</exception> 
		public virtual void assignChildren()
		{
			if (childIDs == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName);
			}

			// Every ID must resolve, and the first one that cannot be found aborts the whole
			// assignment, including any moves already made.
			for (int i = 0; i < childIDs.Count; i++)
			{
				string childID = (string)childIDs[i];
				Entity child = XMI11Import.getElement(childID);

				if (child == null)
				{
					throw new XMIException("xmi.import.error.cannot.find.element", childID);
				}

				if (myElement != null)
				{
					Diagnostic.print(" >>> place element " + childID + " (" + ((Element)child).getUniqueName().getName() + ") " + 
						" to partition " + myID);

					// Each child is moved by a cut followed by a paste into the swimlane, so
					// cutting a second child before pasting the first would lose it.
					InterchangeUtils.TreeCut(child, null);
					InterchangeUtils.TreePaste(myElement, null);
				}
			}
		}
	}
}
