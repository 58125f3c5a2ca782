/*
 * Collects the parts of an exported UML Collaboration as other export code registers them:
 * classifier roles, association roles, messages, actions and interactions. It then writes them as
 * one XMI 1.1 Collaboration element, with the roles under Namespace.ownedElement and the
 * interactions under Collaboration.interaction. Actions are written after the element closes,
 * while messages are only held and handed out through getMessages. Nothing at all is written when
 * no classifier role was added.
 */
using System;
using java.util;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Features;
using Elrevia.Together.OpenAPI3.Model.Enums;

namespace Elrevia.Together.XMIExchange.elements 
{

public class XMICollaboration : XMIAbstractElement 
{
	public const string COLLABORATION = "Collaboration";
	public const string COLLABORATION_INTERACTION = "Collaboration.interaction";

	private XMIElementCollector _classifierRoles;
        private XMIElementCollector _assocRoles;
	private XMIElementCollector _actions;
        private XMIElementCollector _messages;
	/// <summary>
	/// Interactions keyed by their physical diagram entity; a second createInteraction call for the
	/// same diagram replaces the earlier one.
	/// </summary>
	private Hashtable _interactions;
	/// <summary>
	/// Interactions not tied to any diagram, kept in creation order.
	/// </summary>
	private Vector _vecInteractions;
	
	/** 
	 * XMICollaboration constructor.
	 */
	public XMICollaboration() 
	{
	}

	/** 
	 * XMICollaboration constructor.
	 */
	public XMICollaboration(XMLWriter writer) : base(writer)
	{
		myName = COLLABORATION;
		// The ID is obtained for this collaboration object itself, since it wraps no model entity.
		myID = XMI11Export.getElementID(this);
		_interactions = new java.util.Hashtable();
		_vecInteractions = new java.util.Vector();
		_classifierRoles	= new XMIElementCollector(true);
		_assocRoles         = new XMIElementCollector(true);
		_messages                    = new XMIElementCollector();
		_actions               = new XMIElementCollector(true);
	}

	/** 
	 * implementation of the XMIElement interface.
	 * 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;java/lang/Exception;
	 */
	public override void writeXMI11Element()
	{   
		Diagnostic.print("Writing out Collaboration");
		// With no classifier roles the method returns before any output, so the actions are not
		// written either.
		if(_classifierRoles.isEmpty())
	    {
				return;
		}
		myWriter.writeStartTag("UML", myName);
		myWriter.writeAttribute("xmi.id", myID);
		// The name is always the constant "Collaboration".
		string name = COLLABORATION;
		myWriter.writeAttribute("name", name, true);
		myWriter.writeAttribute("visibility", "public");
		myWriter.writeAttribute("isSpecification", "false");
		myWriter.writeAttribute("isAbstract", "false");
		myWriter.writeCloseBrasket();

		writeXMI11Content();

		myWriter.writeEndTag("UML", myName);
		// Actions are written as siblings after the Collaboration end tag, not inside it.
		_actions.write(myWriter);
	}

   /** 
    * Create an Interaction for the given diagram and return its id.
    */
    public virtual string createInteraction(XMLWriter writer, XMIDiagram diagram) 
	{
		// A diagram without a physical diagram gets no interaction, and the caller receives null.
		Entity dmd = diagram.getPhysicalDiagram();
		if (dmd != null){
			XMIInteraction interaction = new XMIInteraction(writer, diagram);
			_interactions.put(dmd, interaction);
			return interaction.getId();
		}
		return null;
     }

   /** 
    * Create an Interaction and return its id.
    */
    public virtual string createInteraction(XMLWriter writer) 
	{
		XMIInteraction interaction = new XMIInteraction(writer);
		_vecInteractions.addElement(interaction);
		return interaction.getId();
     }

	/** 
	 * Add a classifierRole to the collaboration.
	 * 
	 * @param classifier Elrevia.Together.XMIExchange.elements.XMIClassifierRole
	 */
	public virtual void addClassifierRole(XMIClassifierRole xmiClassifierRole)
	{
		_classifierRoles.addXMIElement(xmiClassifierRole);
    }

	/** 
	 * Add an association role to the collabration.
	 * 
	 * @param associationRole Elrevia.Together.XMIExchange.elements.XMIAssociationRole
	 */
	public virtual void addAssociationRole(XMIAssociationRole xmiAssociationRole)
	{
		_assocRoles.addXMIElement(xmiAssociationRole);
    }

	/** 
	 * Add an action to the collaboration.
	 * 
	 * @param action Elrevia.Together.XMIExchange.elements.XMIAction
	 */
	public virtual void addAction(XMIAction xmiAction)
	{
		_actions.addXMIElement(xmiAction);
    }

	/** 
	 * Add a message to the collaboration.
	 * 
	 * @param message Elrevia.Together.XMIExchange.elements.XMIMessage
	 */
	public virtual void addMessage(XMIMessage xmiMessage)
	{
		_messages.addXMIElement(xmiMessage);
    }

	public virtual ElementCollector getMessages(){
		return _messages;
	}

	/** 
	 * @throws JavaThrownExceptions This method throws this AK / Java string exception(s):
	 * 1;java/lang/Exception;
	 */
	public virtual void writeXMI11Content()
    {  
       myWriter.writeStartTag("UML", "Namespace.ownedElement", true);			
	   _classifierRoles.write(myWriter);
       _assocRoles.write(myWriter);
       myWriter.writeEndTag("UML", "Namespace.ownedElement");
       
	   myWriter.writeStartTag("UML", COLLABORATION_INTERACTION, true);
		// Hashtable key order is unspecified, so diagram-bound interactions come out in no fixed
		// order; the unbound ones follow in the order they were created.
		java.util.Enumeration enumKeys = _interactions.keys();
		while(enumKeys.hasMoreElements()){
			object dmd = enumKeys.nextElement();
			XMIInteraction interaction = (XMIInteraction)_interactions.get(dmd);
			if(interaction != null){
				interaction.writeXMI11Element();
			}
		}
		java.util.Enumeration enumInteractions = _vecInteractions.elements();
		while(enumInteractions.hasMoreElements()){
			XMIInteraction interaction = (XMIInteraction)enumInteractions.nextElement();
			if(interaction != null){
				interaction.writeXMI11Element();
			}
		}
		myWriter.writeEndTag("UML", COLLABORATION_INTERACTION);
   }
}	
}
