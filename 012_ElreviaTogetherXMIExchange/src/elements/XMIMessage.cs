/*
 * Converts message links between the model and XMI 1.1 in both directions. For export, the
 * constructor fixes the element name and ID and writes tagged values. writeXMI11Element then
 * resolves sender and receiver IDs from the link's participants, writes the Message element, and
 * queues its action, synchronization stereotype and tagged values with XMI11Export. For import,
 * setProperty and setReference only collect ID strings while parsing. createRwiElement looks those
 * IDs up in XMI11Import, so the sender, receiver, stereotype and action must be registered first.
 * It then creates a Message Link under the sender and registers it under the message's ID.
 */
using System;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;

using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange.elements;

namespace Elrevia.Together.XMIExchange.elements
{
	public class XMIMessage : XMIElementImpl
	{
		public const String MESSAGE = "Message";
		public const String MESSAGE_SENDER = "Message.sender";
		public const String MESSAGE_RECEIVER = "Message.receiver";
		public const String MESSAGE_COMMUNICATIONCONNECTION = "Message.communicationConnection";
		public const String MESSAGE_ACTION = "Message.action";
		
		public const String STYLE_MESSAGE = "Message, SQN= ";
		public const String SYNCHRONIZATION_SYNCHRONOUS = "synchronous";
		public const String SYNCHRONIZATION_ASYNCHRONOUS = "asynchronous";
		public const String SYNCHRONIZATION_BALKING = "balking";
		public const String SYNCHRONIZATION_TIMEOUT = "timeout";
		
		public const String SYNCHRONOUS ="1";
		public const String ASYNCHRONOUS ="2";
		public const String WAIT ="3";
		public const String NOWAIT ="4";
		
		/// <summary>
		/// Role codes accepted by setReference; any other value only logs and changes nothing.
		/// </summary>
		public const int ROLE_SENDER = 1;
		public const int ROLE_RECEIVER = 2;
		public const int ROLE_CONNECTION = 3;
		public const int ROLE_ACTION = 4;
		public const String MESSAGE_CREATED = "created";
		public const String MESSAGE_DESTROYED = "destroyed";

		private String myMessageName;
		/// <summary>
		/// Sender and receiver IDs: filled from parsed XMI on import, and computed from the link's
		/// participants during export.
		/// </summary>
		private String mySenderID;
		private String myReceiverID;
		private String myCommunicationConnectionID;
		private String myActionID;
		private Entity myTargetDiagram;

		/// <summary>
		/// Import constructor: the ID fields start as empty strings rather than null, while
		/// myMessageName stays null until a name property arrives.
		/// </summary>
		public XMIMessage() : base()
		{
			mySenderID = "";
			myReceiverID = "";
			myCommunicationConnectionID = "";
			myActionID = "";
		}

		/// <summary>
		/// Export constructor: the caller supplies the communication connection ID, and tagged
		/// values are written here, before writeXMI11Element runs.
		/// </summary>
		public XMIMessage(XMLWriter writer, Entity element, XMIDiagram diagram, String connectionID) : base (writer, element, diagram)
		{
			Diagnostic.print("XMIMessage");
			myName = MESSAGE;
			myID = XMI11Export.getModelID(element);
			myCommunicationConnectionID = connectionID;
			writeTaggedValues();
		}

		/// <summary>
		/// Scans the link's children for the first Dependency Link that has a Supplier participant
		/// and returns that supplier as the invoked operation, or null if there is none.
		/// setMessageOperation creates exactly such a child, so export finds what import attached.
		/// </summary>
		private Entity findOperation()
		{
			Entity operation = null;
			EntityEnumeration childEntities = ((Container)(myElement)).childEntities();
			while(childEntities.hasMoreElements())
			{
				Entity elem = childEntities.next();
				if("Dependency Link".Equals(elem.getUniqueName().getMetaclass()))
				{
					ElementEnumeration participants = ((Link)(elem)).participants("Supplier");
					if(participants.hasMoreElements())
					{
						operation = (Entity)participants.next();
						break;
					}
				}
			}

			return operation;
		}
      
		private void setMessageOperation(Entity operation)
		{
			// Builds a template with Client set to this link and Supplier set to the operation,
			// each given as its numeric ID turned into a string. The Dependency Link is created
			// only if the container allows it; otherwise only a diagnostic is printed.
			Entity template = myElement.getModel().createEntityTemplate();
			String client_id = (new java.lang.Integer(myElement.getUniqueName().getID())).ToString();
			String supplier_id = (new java.lang.Integer(operation.getUniqueName().getID())).ToString();
			template.setPropertyValue("Client", client_id);
			template.setPropertyValue("Supplier", supplier_id);

			if(((Container)(myElement)).canCreateChildEntity("Dependency Link", template))
			{
				Entity depLink = ((Container)(myElement)).createChildEntity("Dependency Link", template);         
				Diagnostic.print("setMessageOperation " + operation.getPropertyValue("$name"));
			}
			else
			{
				Diagnostic.print("Can't set operation");
			}
		}
	

		/**
		 * Write out this element.
		 */
		 
		public override void writeXMI11Element()
		{
			base.writeXMI11Element();
			String name = ((PropertyMap)myElement).getPropertyValue("$name");
			Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + myID);
			// The link's Client and Supplier participants are the sender and receiver ends.
			// findParentElement climbs from each end to its enclosing Object, so the IDs name
			// objects rather than link ends. A missing participant is passed as null.
			ElementEnumeration clientLinks = ((Link)(myElement)).participants("Client");
			ElementEnumeration supplierLinks = ((Link)(myElement)).participants("Supplier");
			Entity client = (Entity)InterchangeUtils.findParentElement(
				clientLinks.hasMoreElements() ? clientLinks.next() : null, "Object");

			Entity supplier = (Entity)InterchangeUtils.findParentElement(
				supplierLinks.hasMoreElements() ? supplierLinks.next() : null, "Object");

			mySenderID = XMI11Export.getModelID(client);
			myReceiverID = XMI11Export.getModelID(supplier);

			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);

			// The message name is the @label property. When @label is null or empty, the $name of
			// the operation attached by a Dependency Link is used instead. If no operation is
			// attached either, the name stays null or empty.
			name = ((PropertyMap)myElement).getPropertyValue("@label");
			if((name == null) || (name.Length == 0))
			{
				Entity operation = findOperation();
				if(operation != null)
				{
					name = ((PropertyMap)operation).getPropertyValue("$name");
				}
			}

			myWriter.writeAttribute("name", name, true);

			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());

			// In the default mode, sender and receiver are attributes on the start tag. In the
			// isUnisysExport mode they are written after the tag closes, as nested elements
			// holding xmi.idref references to ClassifierRoles.
			if(!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("sender", mySenderID);
				myWriter.writeAttribute("receiver", myReceiverID);           
			}

			writeStereotype();
			myWriter.writeCloseBrasket();

			if(XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("UML", MESSAGE_SENDER, true);
				myWriter.writeStartTag("Behavioral_Elements.Collaborations.ClassifierRole");
				myWriter.writeAttribute("xmi.idref", mySenderID);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", MESSAGE_SENDER);

				myWriter.writeStartTag("UML", MESSAGE_RECEIVER, true);
				myWriter.writeStartTag("Behavioral_Elements.Collaborations.ClassifierRole");
				myWriter.writeAttribute("xmi.idref", myReceiverID);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", MESSAGE_RECEIVER);
			}

			// An attached operation is wrapped in an XMIAction and registered with XMI11Export.
			// The message itself only writes an idref to that action, and the element name of the
			// idref depends on the export mode.
			Entity actual_operation = findOperation();
			if(actual_operation != null)
			{
				myWriter.writeStartTag("UML", MESSAGE_ACTION, true);
				XMIAction xmiAction = new XMIAction(myWriter, actual_operation);
				XMI11Export.addAction(xmiAction);
				String actionID = xmiAction.getId();
				if(XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("Behavioral_Elements.Common_Behavior.Action");  
					myWriter.writeAttribute("xmi.idref", actionID);
					myWriter.writeCloseBrasket(true);
				}
				else
				{
					myWriter.writeStartTag("UML", "Action");  
					myWriter.writeAttribute("xmi.idref", actionID);
					myWriter.writeCloseBrasket(true);
				
				}
				myWriter.writeEndTag("UML", MESSAGE_ACTION);
			}


			String label = null;
			// Synchronization codes map 1 to synchronous, 2 to asynchronous, 3 to balking and 4 to
			// timeout. createRwiElement maps these names back to the same codes, so a round trip
			// keeps the value; any other code yields no stereotype.
			String type = ((PropertyMap)myElement).getPropertyValue("Synchronization");
			if("1".Equals(type))
			{
			  label = SYNCHRONIZATION_SYNCHRONOUS;
			}

			if("2".Equals(type))
			{
			  label = SYNCHRONIZATION_ASYNCHRONOUS;
			}

			if("3".Equals(type))
			{
			  label = SYNCHRONIZATION_BALKING;
			}

			if("4".Equals(type))
			{
			  label = SYNCHRONIZATION_TIMEOUT;
			}

			if(label != null)
			{
				// The stereotype is queued with base class Message and this message's ID, which
				// are exactly the two things createRwiElement checks on import.
				XMI11Export.addStereotype(new XMIStereotype(myWriter, label, MESSAGE, myID));
			}
			// Tagged values are queued only after the element is closed, and each is keyed by the
			// message ID.
			myWriter.writeEndTag("UML", myName);

			//
			// Write out attributes to tagged values.
			//
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "@label");
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "Arguments");
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "$condition");
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "Iteration");
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "Return");
			XMI11Export.addTaggedValue((Entity)myElement, myWriter, myID, "ExecutionTime");

			// Each flag is compared against BooleanUtil's property form of true, and only a set
			// flag produces a tagged value.
			if(BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Destruction")))
			{
				XMI11Export.addTaggedValue(
					new XMITaggedValue(myWriter, myID, "Destruction", "true"));
			}

			if(BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("Creation")))
			{
				XMI11Export.addTaggedValue(
					new XMITaggedValue(myWriter, myID, "Creation", "true"));
			}

			if(BooleanUtil.toPropertyValue(true).Equals(((PropertyMap)myElement).getPropertyValue("ReturnArrow")))
			{
				XMI11Export.addTaggedValue(
					new XMITaggedValue(myWriter, myID, "ReturnArrow", ""));
			}

			//
			// Additional properties for TogetherControlCenter
			//
			if(XMI11Export.isTCCSpecificExport())
			{
				// These checks compare against "1" directly. Destruction and Creation are attached
				// to the receiver's ID, with the tag renamed to destroyed or created, so the value
				// marks the receiving object rather than the message.
				if(((PropertyMap)myElement).hasPropertyValue("Destruction", "1"))
				{
					XMITaggedValue taggedValue = new XMITaggedValue(myWriter, myReceiverID, "Destruction", java.lang.Boolean.TRUE.ToString());
					taggedValue.setTag(MESSAGE_DESTROYED);
					XMI11Export.addTaggedValue(taggedValue);
				}

				if(((PropertyMap)myElement).hasPropertyValue("Creation", "1"))
				{
					XMITaggedValue taggedValue = new XMITaggedValue(myWriter, myReceiverID, "Creation", java.lang.Boolean.TRUE.ToString());
					taggedValue.setTag(MESSAGE_CREATED);
					XMI11Export.addTaggedValue(taggedValue);
				}

				if(((PropertyMap)myElement).hasPropertyValue("NonatomicDelivery", "1"))
				{
					XMITaggedValue taggedValue = new XMITaggedValue(myWriter, myID, "NonatomicDelivery", "15");
					XMI11Export.addTaggedValue(taggedValue);
				}
			}
		}

		/**
		 * Set a property of this element.
		 */
		public override Entity setProperty(String name, String value)
		{
			// Null values and unrecognized names are ignored. A non-empty xmi.id also registers
			// this message with XMI11Import, so that later references can find it by ID.
			if(value == null)
			{
				return myElement;
			}

			if("xmi.id".Equals(name) && (value.Length != 0))
			{
				myID = value;
				XMI11Import.addMessage(myID, this);
			}
			else if("name".Equals(name))
			{
				myMessageName = value;
			}
			else if("sender".Equals(name))
			{
				setSender(value);
			}
			else if("receiver".Equals(name))
			{
				setReceiver(value);
			}
			else if("action".Equals(name))
			{
				setAction(value);
			}

			return myElement;
		}

		public virtual void setSender(String senderID)
		{
			mySenderID = senderID;
		}

		public virtual void setReceiver(String receiverID)
		{
			myReceiverID = receiverID;
		}

		public virtual void setCommunicationConnection(String connectionID)
		{
			myCommunicationConnectionID = connectionID;
		}

		public virtual void setAction(String actionID)
		{
			myActionID = actionID;
		}

		/**
		 * Set a reference to this element.
		 *
		 * @param role This is the role in the parent/child relationship.
		 * @param idref This is the key used to connect with the parent.
		 */
		public virtual void setReference(int role, String idref)
		{
			// Routes the idref to the setter matching the role; a role outside 1 to 4 only
			// produces the two log lines.
			Diagnostic.print("XMIMessage. Setting reference " + role + " : " + idref);

			if(role == ROLE_SENDER)
			{
				setSender(idref);
			}
			else if(role == ROLE_RECEIVER)
			{
				setReceiver(idref);
			}
			else if(role == ROLE_CONNECTION)
			{
				setCommunicationConnection(idref);
			}
			else if(role == ROLE_ACTION)
			{
				setAction(idref);
			}

			Diagnostic.print("XMIMessage. Sender = " + mySenderID + " receiver = " + myReceiverID + " connection = " + myCommunicationConnectionID + " action = " + myActionID + ", SN=");

		}

		/// <summary>
		/// Creates a Message Link as a child of the sender, with Client and Supplier set to the
		/// numeric IDs of sender and receiver. If the container refuses, myElement becomes null,
		/// and the rest of createRwiElement checks for that before touching the link.
		/// </summary>
		private void createMessage(Entity sender, Entity receiver)
		{
			Entity msgLink = null;
			
			Entity template = sender.getModel().createEntityTemplate();
			String client_id = (new java.lang.Integer(sender.getUniqueName().getID())).ToString();
			String supplier_id = (new java.lang.Integer(receiver.getUniqueName().getID())).ToString();
			template.setPropertyValue("Client", client_id);
			template.setPropertyValue("Supplier", supplier_id);

			if(((Container)(sender)).canCreateChildEntity("Message Link", template))
			{
				msgLink = ((Container)(sender)).createChildEntity("Message Link", template);
			}
			Diagnostic.print("createMessage(" + sender.getUniqueName().getName() + ", " + receiver.getUniqueName().getName() + ") = " + msgLink + ", SN=" + (msgLink != null ? ((PropertyMap)msgLink).getPropertyValue("SequenceNumber") : null));
			
			myElement = msgLink;
		}

		/**
		 * Create the model element.
		 */
		public virtual Entity createRwiElement()
		{
			Diagnostic.print("Creating message link from " + mySenderID + " to " + myReceiverID);

			// Sender and receiver must already be imported and registered under their XMI IDs. A
			// missing one aborts with an XMIException that carries the ID and the message name.
			Entity rse = XMI11Import.getElement(mySenderID);
			if(rse == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.message.sender", mySenderID, myMessageName);
			}

			Entity rre = XMI11Import.getElement(myReceiverID);
			if(rre == null)
			{
				throw new XMIException("xmi.import.error.cannot.find.message.receiver", myReceiverID, myMessageName);
			}

			String rseType = rse.getUniqueName().getMetaclass();
			String rseName = ((PropertyMap)rse).getPropertyValue("$name");
			String rreType = rre.getUniqueName().getMetaclass();
			String rreName = ((PropertyMap)rre).getPropertyValue("$name");
 
			createMessage(rse, rre);

			if(myElement != null)
			{
				// The label is set only when a name was read and the model accepts that value for
				// @label.
				if(myMessageName != null && myMessageName.Length != 0)
				{
					if(((PropertyMap)myElement).canSetPropertyValue("@label", myMessageName))
					{
						((PropertyMap)myElement).setPropertyValue("@label", myMessageName);
					}
				}

				// A stereotype registered under this message's ID is converted into the
				// Synchronization property only when its base class is Message and its name is one
				// of the four synchronization names. The converted stereotype is then removed from
				// XMI11Import; an unknown name leaves it in place.
				XMIStereotype xmiStereotype = XMI11Import.getStereotype(myID);
				if(xmiStereotype != null)
				{
					String stereotypeName = xmiStereotype.getName();
					String targetClass = xmiStereotype.getBaseClass();

					if(MESSAGE.Equals(targetClass))
					{
						String type = null;
						if(SYNCHRONIZATION_SYNCHRONOUS.Equals(stereotypeName))
						{
							type = "1";
						}

						if(SYNCHRONIZATION_ASYNCHRONOUS.Equals(stereotypeName))
						{
							type = "2";
						}

						if(SYNCHRONIZATION_TIMEOUT.Equals(stereotypeName))
						{
							type = "4";
						}

						if(SYNCHRONIZATION_BALKING.Equals(stereotypeName))
						{
							type = "3";
						}

						if(type != null)
						{
							((PropertyMap)myElement).setPropertyValue("Synchronization", type);
							XMI11Import.removeStereotype(myID);
						}
					}
				}
			}

			//
			// Put the operation on the link.
			//
			Diagnostic.print("Setting operation" );

			// The action is looked up by the ID taken from the action reference. Its operation is
			// used directly, or else resolved from the action's name, and the Dependency Link is
			// created only when both an operation and a link exist.
			XMIAction xmiAction = XMI11Import.getAction(myActionID);
			if(xmiAction != null)
			{
				Entity operation = xmiAction.getOperation();
				if(operation == null)
				{
					operation = findOperation(xmiAction.getName());
				}

				if(operation != null && myElement != null)
				{
					setMessageOperation(operation);
				}
				else
				{
					Diagnostic.print("xmiAction.getOperation() == null " );
				}
			}
			else
			{
				Diagnostic.print("Action null" );
			}

			if(myElement != null)
			{
				// Only a created link is registered under the message's XMI ID. When creation
				// fails, the method returns null instead of throwing.
				XMI11Import.addElement(myID, myElement);
				Diagnostic.print(((Entity)myElement).getUniqueName().getMetaclass() + " '" + ((PropertyMap)myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create RwiElement" );
			}

			return myElement;
		}

		private Entity findOperation(String name)
		{
			Diagnostic.print("Try to find operation " + name);

			// Expects a name of the form Class.op#signature, so it requires a dot and a '#'. It
			// splits at the first '#', then splits the part before it at its last dot. For
			// a.B.op#(int) this gives class a.B, operation op and signature (int). A part before
			// the '#' with no dot, or ending in a dot, returns null.
			if((name == null) || (name.Length == 0) || name.IndexOf('.') == -1)
			{
				return null;
			}

			int i = name.IndexOf('#');
			if(i == -1)
			{
				return null;
			}

			String fullName = name.Substring(0, i);
			String sig = name.Substring(i + 1);
			int j = fullName.LastIndexOf('.');
			if(j == -1 || j +1 == fullName.Length)
			{
				return null;
			}

			String className = fullName.Substring(0, j);
			String operationName = fullName.Substring(j + 1);
			
			Diagnostic.print("Name: " + fullName + 
				" Class name: " + className + 
				" Operation: " + operationName +
				" Signature: "  + sig);

			Entity owner = null;

			if(owner == null)
			{
				Diagnostic.print("Can't find class " + className);
				return null;
			}

			Entity operation = null;
		
			Diagnostic.print("Operation: " + operation);

			return operation;
		}

		public virtual void setTargetDiagram(Entity rwiDiagram)
		{
			myTargetDiagram = rwiDiagram;
		}
	}
}
