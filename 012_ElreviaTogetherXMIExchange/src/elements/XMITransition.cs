/*
 * Carries a transition between the modeling API and XMI 1.1 in both directions. On export, the
 * writer constructor collects the guard, action expression and send clause from a model link, and
 * writeXMI11Element then writes the Transition element with its trigger, ends, guard and effect.
 * On import, the parser fills the fields through setProperty, setReference, setGuard, addAction
 * and setSendClause. createRwiElement runs last: it resolves the stored ids through XMI11Import,
 * builds the model entity and copies the gathered values onto it.
 */
using System;
using System.Collections;
using com.ms.vjsharp.lang;
using java.lang;
using Elrevia.Together.OpenAPI3.Model.Core;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.XMIExchange.util;
namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// One class serves both directions: source_, target_ and trigger_ hold XMI ids, filled from
	/// model IDs on export and from parsed attributes or references on import.
	/// </summary>
	public class XMITransition : XMIElementImpl
	{
		public const System.String TRANSITION = "Transition";
		public const System.String OBJECTFLOW = "ObjectFlow";
		public const System.String TRANSITION_SOURCE = "Transition.source";
		public const System.String TRANSITION_TARGET = "Transition.target";
		public const System.String TRANSITION_TRIGGER = "Transition.trigger";
		public const System.String TRANSITION_GUARD = "Transition.guard";
		public const System.String TRANSITION_EFFECT = "Transition.effect";
		/// <summary>
		/// Role codes that setReference accepts; any other code makes it throw.
		/// </summary>
		public const int ROLE_SOURCE = 1;
		public const int ROLE_TARGET = 2;
		public const int ROLE_TRIGGER = 3;
		private System.String source_;
		private System.String target_;
		private System.String trigger_;
		private System.String name_;
		/// <summary>
		/// Optional; when it is null, export writes no Transition.guard and import leaves
		/// $guard_condition untouched.
		/// </summary>
		private XMIGuard guard_;
		/// <summary>
		/// Import-side list filled by addAction; it stays null until the first action arrives.
		/// </summary>
		private System.Collections.ArrayList actionSequence_;
		/// <summary>
		/// Export-side sequence created by the writer constructor; the import constructor leaves it
		/// null.
		/// </summary>
		private XMIActionSequence action_;
		private System.String type_;
		/// <summary>
		/// When non-null, createRwiElement creates the entity under this parent without
		/// Client/Supplier ends; when null, it creates the entity under the resolved source
		/// element.
		/// </summary>
		private Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiParent_;
		private System.String sendClause_;
		/// <summary>
		/// Import constructor. Type "Transition" drops the parent so that the entity is later
		/// created under its source; any other type keeps it. For example, ("Transition", P) gives
		/// a null rwiParent_, while any other type with P keeps P.
		/// </summary>
		public XMITransition(Elrevia.Together.OpenAPI3.Model.Elements.Entity parent, System.String type)
		{
            name_ = null;
            myVisibility = null;
            sendClause_ = null;
			type_ = type;
			if (StringImpl.@equals(TRANSITION, type_))
			{
				rwiParent_ = null;
			}
			else
			{
				rwiParent_ = parent;
			}
		}
		/// <summary>
		/// Export constructor: reads guard and actions from the model element now, so
		/// writeXMI11Element can write them later; a missing or empty property adds nothing.
		/// </summary>
		public XMITransition(XMLWriter writer, Elrevia.Together.OpenAPI3.Model.Elements.Entity element, XMIDiagram diagram):base(writer, element, diagram)
		{
			myName = TRANSITION;
			System.String className = ((Element) element).getUniqueName().getMetaclass();
			myID = XMI11Export.getModelID(myElement);
			// Always created here, so an effect element is written on export even when neither
			// action property is set.
			action_ = new XMIActionSequence(writer);
			
			//--- gets guard condition
			System.String guard = myElement.getPropertyValue("$guard_condition");
			if (guard != null && guard.Length != 0)
			{
				guard_ = new XMIGuard(writer, guard);
			}
			
			//--- action sequence
			System.String actionName = myElement.getPropertyValue("$action_expression");
			
			if (actionName != null && actionName.Length != 0)
			{                
				// The action expression becomes an UninterpretedAction, named by the expression
				// text.
				XMIAction action = new XMIAction(myWriter, "UninterpretedAction");
				action.setName(actionName);
				action_.addAction(action);
			}
            //---gets send clause for uninterpreted action
			System.String sendClause = myElement.getPropertyValue("$send_clause");
			if (sendClause != null && sendClause.Length != 0)
			{
				// The send clause text both builds the send action and becomes its target.
				XMIAction tmp = new XMISendAction(myWriter, sendClause);				
				((XMIAction) tmp).setTarget(sendClause);	
				action_.addAction(tmp);
			}
			writeTaggedValues();
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
		public override void  writeXMI11Element()
		{
			base.writeXMI11Element();
			
			// Writes each model element at most once; registering it right after this check makes
			// any later call return here.
			if (XMI11Export.isExported(myElement))
				return ;
			
			XMI11Export.addExportedElement(myElement, myID);
			
			Elrevia.Together.OpenAPI3.Model.Elements.Entity element = myElement;
			System.String name = myElement.getPropertyValue("$name");
			Diagnostic.print("Writing out " + myName + ", name = " + name + ", id = " + myID);
			
			//************START STRING CLEANUP***************************
			System.String label = myElement.getPropertyValue("@label");
			// A non-empty label wins over the name: $name "a" with @label "b" writes name="b".
			if (label != null && label.Length > 0)
			{
				Diagnostic.print("Change name '" + name + "' to label '" + label + "'");
				name = label;
			}
			//************END STRING CLEANUP******************************
			
			ElementEnumeration participatesFromSource = ((Link) element).participants("Client");
			ElementEnumeration participatesFromTarget = ((Link) element).participants("Supplier");
			Elrevia.Together.OpenAPI3.Model.Elements.Entity sourceEnd = participatesFromSource.hasMoreElements() == false?null:(Elrevia.Together.OpenAPI3.Model.Elements.Entity) participatesFromSource.next();
			Elrevia.Together.OpenAPI3.Model.Elements.Entity targetEnd = participatesFromTarget.hasMoreElements() == false?null:(Elrevia.Together.OpenAPI3.Model.Elements.Entity) participatesFromTarget.next();
			// These model IDs are what the source/target attributes, or the nested idrefs in the
			// alternate mode, point to.
			source_ = XMI11Export.getModelID(sourceEnd);
			target_ = XMI11Export.getModelID(targetEnd);
			
			// The first Client and Supplier participants, or null when a role has none.
			base.writeElementComments(sourceEnd, targetEnd);
			
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
            
			// In plain mode the ends travel as attributes; in the alternate export mode they are
			// nested instead, as StateVertex references after the trigger.
			if (!XMI11Export.isUnisysExport())
			{
				myWriter.writeAttribute("source", source_);
				myWriter.writeAttribute("target", target_);
			}

			//**** STEREOTYPE ***********************
			writeStereotype();
			
			myWriter.writeCloseBrasket();
			
			Diagnostic.print(myName + " CLASS = " + ObjectImpl.getClass(myElement).getName());
			
			Diagnostic.print("Writing out " + myName + " source and target");
			
			//--- everything else is placed into the "trigger tag"
			//--- begin nest within trigger
			System.String eventName = myElement.getPropertyValue("$event_name");
			System.String eventArg = myElement.getPropertyValue("$event_arguments");
            
			// A missing event name becomes empty, so every transition gets a trigger.
			if (eventName == null || eventName.Length == 0)
				eventName = "";
			
			// The event is referenced only by its model ID; this method writes just the idref to
			// it.
			XMIEvent trigger = new XMIEvent(myWriter, "SignalEvent", eventName, eventArg);
			
			myWriter.writeStartTag("UML", TRANSITION_TRIGGER, true);
			
			if (XMI11Export.isUnisysExport())
			{
				myWriter.writeStartTag("Behavioral_Elements.State_Machines.Event");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(trigger));
				myWriter.writeCloseBrasket(true);
			}
			else
			{
				myWriter.writeStartTag("UML", "Event");
				myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(trigger));
				myWriter.writeCloseBrasket(true);
			}
			
			myWriter.writeEndTag("UML", TRANSITION_TRIGGER);
			
			if (XMI11Export.isUnisysExport())
			{
				//--- begin nest in source
				myWriter.writeStartTag("UML", TRANSITION_SOURCE, true);
				myWriter.writeStartTag("Behavioral_Elements.State_Machines.StateVertex");
				myWriter.writeAttribute("xmi.idref", source_);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", TRANSITION_SOURCE);
				//--- end source
				
				//--- begin nest in target
				myWriter.writeStartTag("UML", TRANSITION_TARGET, true);
				myWriter.writeStartTag("Behavioral_Elements.State_Machines.StateVertex");
				myWriter.writeAttribute("xmi.idref", target_);
				myWriter.writeCloseBrasket(true);
				myWriter.writeEndTag("UML", TRANSITION_TARGET);
				//--- end target
			}
			
			// Guard and effect follow the trigger and ends, in that order.
			if (guard_ != null)
			{
				myWriter.writeStartTag("UML", TRANSITION_GUARD, true);
				guard_.writeXMI11Element();
				myWriter.writeEndTag("UML", TRANSITION_GUARD);
			}
			
			if (action_ != null)
			{
				myWriter.writeStartTag("UML", TRANSITION_EFFECT, true);
				action_.writeXMI11Element();
				myWriter.writeEndTag("UML", TRANSITION_EFFECT);
			}
			//--- end nest in trigger
			
			myWriter.writeEndTag("UML", myName);
			
		}
		/// <summary>
		/// Stores an idref by role code. A null or empty idref is ignored; an unknown role throws
		/// with "UML:Transition" as context.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public virtual void  setReference(int role, System.String idref)
		{
			Diagnostic.print("Setting reference " + idref + " role = " + role);
			if (idref == null || idref.Length == 0)
				return ;
			
			if (role == ROLE_SOURCE)
				source_ = idref;
			else if (role == ROLE_TARGET)
				target_ = idref;
			else if (role == ROLE_TRIGGER)
				trigger_ = idref;
			else
			{
				System.String t = "UML" + ":" + TRANSITION;
				throw new XMIException("xmi.import.error.unknown.in", t);
			}
		}
		/// <summary>
		/// Creates the model entity. Call it only after the source and target elements exist,
		/// because the no-parent branch looks both up by id and throws if either is missing.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public virtual Elrevia.Together.OpenAPI3.Model.Elements.Entity createRwiElement()
			
		{
			
			// Set to blank rather than null, so the error argument arrays below always carry a
			// string.
			if (myID == null)
			{
				myID = "";
			}
			
			if (rwiParent_ != null)
			{
				// Parent branch: no end properties are passed, and a refusal throws the internal
				// transition or deferred event message.
				if (((Elrevia.Together.OpenAPI3.Model.Elements.Container) rwiParent_).canCreateChildEntity(type_, (Elrevia.Together.OpenAPI3.Model.Elements.Entity) null))
				{
					myElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) rwiParent_).createChildEntity(type_, (Elrevia.Together.OpenAPI3.Model.Elements.Entity) null);
				}
				else
				{
					throw new XMIException("xmi.import.error.cannot.create", "internal transition or deferred event");
				}
				
				if (myElement == null)
				{
					System.String key = "xmi.import.error.cannot.create.link2";
					System.String[] args = new System.String[6];
					args[0] = type_;
					args[1] = myID;
					args[2] = "";
					args[3] = "";
					args[4] = "";
					args[5] = "";
					throw new XMIException(key, args);
				}
			}
			else
			{
				// No-parent branch: both ends must already resolve to model elements.
				Elrevia.Together.OpenAPI3.Model.Elements.Entity sourceRwiElement = XMI11Import.getElement(source_);
				if (sourceRwiElement == null)
				{
					throw new XMIException("xmi.import.error.cannot.find.transition.source", source_, name_);
				}
				
				System.String sourceName = ((PropertyMap) sourceRwiElement).getPropertyValue("$name");
				System.String sourceType = ((Element) sourceRwiElement).getUniqueName().getMetaclass();
				Diagnostic.print("Transition source " + source_ + " " + ((Element) sourceRwiElement).getUniqueName().getMetaclass() + " " + ((PropertyMap) sourceRwiElement).getPropertyValue("$name"));
				
				Elrevia.Together.OpenAPI3.Model.Elements.Entity targetRwiElement = XMI11Import.getElement(target_);
				if (targetRwiElement == null)
				{
					throw new XMIException("xmi.import.error.cannot.find.transition.target", target_, name_);
				}
				
				System.String targetName = ((PropertyMap) targetRwiElement).getPropertyValue("$name");
				System.String targetType = ((Element) targetRwiElement).getUniqueName().getMetaclass();
                Diagnostic.print("Transition target " + target_ + " " + ((Element) targetRwiElement).getUniqueName().getMetaclass() + " " + ((PropertyMap) targetRwiElement).getPropertyValue("$name"));
				
				// The template carries the ends as numeric IDs in text form, so source ID 17
				// becomes Client "17". The entity is then created as a child of the source.
				Elrevia.Together.OpenAPI3.Model.Elements.Entity rwiProperties = ((Element) targetRwiElement).getModel().createEntityTemplate();
				System.String sourceRwiID = new Integer(((Element) sourceRwiElement).getUniqueName().getID()).ToString();
				System.String targetRwiID = new Integer(((Element) targetRwiElement).getUniqueName().getID()).ToString();
				
				((PropertyMap) rwiProperties).setPropertyValue("Client", sourceRwiID);
				((PropertyMap) rwiProperties).setPropertyValue("Supplier", targetRwiID);
				
				// A refusal and a null result both throw the same link2 error, naming the type,
				// the id and both ends.
				if (((Elrevia.Together.OpenAPI3.Model.Elements.Container) sourceRwiElement).canCreateChildEntity(type_, rwiProperties))
				{
					myElement = ((Elrevia.Together.OpenAPI3.Model.Elements.Container) sourceRwiElement).createChildEntity(type_, rwiProperties);
				}
				else
				{
					System.String key = "xmi.import.error.cannot.create.link2";
					System.String[] args = new System.String[6];
					args[0] = TRANSITION;
					args[1] = myID;
					args[2] = sourceType;
					args[3] = sourceName;
					args[4] = targetType;
					args[5] = targetName;
					throw new XMIException(key, args);
				}
				
				if (myElement == null)
				{
					System.String key = "xmi.import.error.cannot.create.link2";
					System.String[] args = new System.String[6];
					args[0] = TRANSITION;
					args[1] = myID;
					args[2] = sourceType;
					args[3] = sourceName;
					args[4] = targetType;
					args[5] = targetName;
					throw new XMIException(key, args);
				}
			}
            //***** NAME **********************
			if (name_ != null)
			{
				myElement.setPropertyValue("$name", name_);
				myElement.setPropertyValue("@label", name_);
			}
			
			//--- attempt to gets trigger event
			Elrevia.Together.XMIExchange.elements.XMIEvent triggerEvent = XMI11Import.getEvent(trigger_);
			if (triggerEvent != null)
			{
				System.String eventName = triggerEvent.getName();
				if (myElement.canSetPropertyValue("$event_name", eventName))
				{
					myElement.setPropertyValue("$event_name", eventName);
				}
				else
				{
					Diagnostic.print("Event Name cannot be Set");
				}
				
				System.String eventArg = triggerEvent.getArgument();
				
				Diagnostic.print("Event arg = " + eventArg);
				if (myElement.canSetPropertyValue("$event_arguments", eventArg))
				{
					myElement.setPropertyValue("$event_arguments", eventArg);
				}
				else
				{
					Diagnostic.print("Event Arguments cannot be Set");
				}
			}
			else
			{
				Diagnostic.print("Event Null");
			}

			//--- attempt to gets the guard
			if (guard_ != null)
			{
				Diagnostic.print("Guard not null");
				System.String guardCondition = guard_.getCondition();
				Diagnostic.print("Guard Condition = " + guardCondition);
				if (myElement.canSetPropertyValue("$guard_condition", guardCondition))
				{
					myElement.setPropertyValue("$guard_condition", guardCondition);
				}
			}
			else
			{
				Diagnostic.print("Guard Null");
			}

			//--- attempt to set the action sequence
			if (actionSequence_ != null)
			{
				// A later action overwrites an earlier one of the same kind, so with two plain
				// actions the second name ends up in $action_expression.
				for (int i = 0; i < actionSequence_.Count; i++)
				{
					Elrevia.Together.XMIExchange.elements.XMIElement element = (Elrevia.Together.XMIExchange.elements.XMIElement) actionSequence_[i];
					
					// XMISendAction is tested first because it is also an XMIAction and would
					// otherwise land in $action_expression.
					if (element is XMISendAction)
					{
						System.String actionName = ((XMISendAction) element).getTarget();
						if (myElement.canSetPropertyValue("$send_clause", actionName))
						{
							myElement.setPropertyValue("$send_clause", actionName);
						}
					}
					else if (element is XMIAction)
					{
						System.String actionName = ((XMIAction) element).getName();
						if (myElement.canSetPropertyValue("$action_expression", actionName))
						{
							myElement.setPropertyValue("$action_expression", actionName);
						}
					}
				}
			}
			
			// Applied after the action list, so a value from setSendClause replaces any send
			// clause taken from a send action.
			if (sendClause_ != null)
			{
				if (myElement.canSetPropertyValue("$send_clause", sendClause_))
				{
					myElement.setPropertyValue("$send_clause", sendClause_);
					Diagnostic.print("SEND CLAUSE from TCC");
				}
			}
			if (myElement != null)
			{
				Diagnostic.print(((Element) myElement).getUniqueName().getMetaclass() + " '" + ((PropertyMap) myElement).getPropertyValue("$name") + "' created successfully");
			}
			else
			{
				Diagnostic.print("Failed to create RwiElement");
			}
			
			return myElement;	
		}
		/// <summary>
		/// Handles parsed attributes. A null or empty name, or a null value, throws; unrecognized
		/// names are ignored, and the current myElement is returned.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;Elrevia/Together/XMIExchange/util/XMIException;")]
		public override Elrevia.Together.OpenAPI3.Model.Elements.Entity  setProperty(System.String name, System.String value)
		{
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			
			// A non-empty id is stored and the transition is registered under it with XMI11Import;
			// an empty id returns at once.
			if (StringImpl.@equals("xmi.id", name))
			{
				if (value.Length == 0)
				{
					return myElement;
				}
				myID = value;
				XMI11Import.addTransition(myID, this);
			}
			
			if (StringImpl.@equals("name", name))
			{
					name_ = value;
			}
			else if (StringImpl.@equals("visibility", name))
			{
				myVisibility = value;
			}
			else if (StringImpl.@equals("source", name))
			{
				source_ = value;
			}
			else if (StringImpl.@equals("target", name))
			{
				target_ = value;
			}
			return myElement;
		}
		/// <summary>
		/// Null is accepted and clears the guard.
		/// </summary>
		public virtual void  setGuard(XMIGuard xmiGuard)
		{
			Diagnostic.print("Transition: Setting guard");
			if (xmiGuard != null)
			{
				Diagnostic.print("Guard not null");
			}
			else
			{
				Diagnostic.print("Guard null");
			}
			guard_ = xmiGuard;
		}
		//TCC-specific method
		public virtual void  setSendClause(System.String name)
		{
				sendClause_ = name;
		}
		/// <summary>
		/// Creates the list on first use with initial capacity 5; the call order decides which
		/// action wins in createRwiElement.
		/// </summary>
		public virtual void  addAction(XMIElement action)
		{
			if (actionSequence_ == null)
				actionSequence_ = new System.Collections.ArrayList(5);
			actionSequence_.Add(action);
		}
		public virtual Elrevia.Together.OpenAPI3.Model.Elements.Entity getTransitionParent()
		{
			return rwiParent_;
		}
		/// <summary>
		/// Changing the parent switches the branch that createRwiElement takes.
		/// </summary>
		public virtual void  setTransitionParent(Elrevia.Together.OpenAPI3.Model.Elements.Entity entity)
		{
			rwiParent_ = entity;
		}
		
	}
}
