using System;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Projects;
using Elrevia.Together.OpenAPI3.Model.Services;
using Elrevia.Together.OpenAPI3.Model.Services.Verifier;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.elements;
namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary> Represents an XMI export/import Action</summary>
	public class XMIAction:XMIElementImpl
	{
		
		/// <summary> constant <code>ACTION="Action".
		///</code></summary>
		public const System.String ACTION = "Action";
		
		/// <summary> constant <code>UNINTERPRETEDACTION="UninterpretedAction".
		///</code></summary>
		public const System.String UNINTERPRETEDACTION = "UninterpretedAction";
		
		/// <summary> constant <code>CALLACTION="CallAction".
		///</code></summary>
		public const System.String CALLACTION = "CallAction";
		
		/// <summary> constant <code>ACTION_RECURRENCE="Action.recurrence".
		///</code></summary>
		public const System.String ACTION_RECURRENCE = "Action.recurrence";
		
		/// <summary> constant <code>ACTION_TARGET="Action.target".
		///</code></summary>
		public const System.String ACTION_TARGET = "Action.target";
		
		/// <summary> constant <code>ACTION_SCRIPT="Action.script".
		///</code></summary>
		public const System.String ACTION_SCRIPT = "Action.script";
		
		/// <summary> constant <code>IS_ASYNCHRONOUS="isAsynchronous".
		///</code></summary>
		public const System.String IS_ASYNCHRONOUS = "isAsynchronous";
		
		/// <summary> delimiter char for member name and signature</summary>
		public const char NAME_SIGNATURE_DELIMITER = '#';
		
		/// <summary> Recurrence expression</summary>
		protected internal XMIExpression myRecurrenceExpression;
		
		/// <summary> Target expression</summary>
		protected internal XMIExpression myTargetExpression;
		
		/// <summary> Script expression</summary>
		protected internal XMIExpression myScriptExpression;
		
		private bool referenceAllowed;
		private bool asynchronous;
		private System.String name;
		private System.String idRef;
		
		/// <summary> Default constructor of the class can be used during import</summary>
		public XMIAction()
		{
			referenceAllowed = true;
			// The default constructor does not call init, so myID and the three expressions stay
			// unset until the import supplies them.
			myName = ACTION;
			name = "";
			referenceAllowed = true;
			asynchronous = false;
		}
		
		/// <summary> Constructs new XMIAction with specified name and XMLWriter</summary>
		/// <param name="writer">XML writer
		///
		///</param>
		/// <param name="name">The name of this element
		///
		///</param>
		public XMIAction(XMLWriter writer, System.String name):base(writer, null)
		{
			referenceAllowed = true;
			this.myName = name;
			init();
		}
		
		/// <summary> Constructs new XMIAction based on an RWI element
		///
		/// </summary>
		/// <param name="writer">XML writer
		///
		///</param>
		/// <param name="element">Model element to construct this XMIAction around
		///
		///</param>
		public XMIAction(XMLWriter writer, Entity element):base(writer, element)
		{
			
			referenceAllowed = true;
			// The tag depends on the element. No element gives UninterpretedAction. An
			// EcoOperation element gives CallAction and keeps its ID as the operation reference
			// written in writeXMI11Content. Anything else gives Action.
			if (myElement == null)
			{
				myName = UNINTERPRETEDACTION;
			}
			else if ("EcoOperation".Equals(((Element) myElement).getUniqueName().getMetaclass()))
			{
				myName = CALLACTION;
				idRef = XMI11Export.getElementID(myElement);
			}
			else
			{
				myName = ACTION;
			}
			
			// init must follow the tag choice and the idRef assignment, and it creates the
			// expressions that writeXMI11Content writes.
			init();
		}
		
		/// <summary> Writes out the element</summary>
		/// <exception cref="Exception">Generic exception
		///
		///</exception>
		public override void  writeXMI11Element()
		{
			// The base element is written before this element's start tag is opened.
			base.writeXMI11Element();
			
			System.String tmpName;
			if (myElement != null)
			{
				// Elements in the project are written by their short name. Others are written as
				// full name, then '#', then member signature, e.g. "A.B" + '#' + "op(int)" gives
				// "A.B#op(int)".
				if (XMI11Export.isInProject(myElement))
				{
					tmpName = ((PropertyMap) myElement).getPropertyValue("$name");
				}
				else
				{
					tmpName = ((PropertyMap) myElement).getPropertyValue("$fullName") + '#' + ((PropertyMap) myElement).getPropertyValue("$memberSignature");
				}
			}
			else
			{
				// Without a model element, the name given through setName or the import is used.
				tmpName = name;
			}
			Diagnostic.print("Writing out " + myName + ", name = " + tmpName + ", id = " + myID);
			
			myWriter.writeStartTag("UML", myName);
			
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", tmpName, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeAttribute(IS_ASYNCHRONOUS, "false", true);
			
			writeStereotype();
			
			// The start tag must be closed before the nested expression and operation tags are
			// written.
			myWriter.writeCloseBrasket();
			
			writeXMI11Content();
			
			myWriter.writeEndTag("UML", myName);
		}
		
		/// <summary> Set Action name 
		///
		/// </summary>
		/// <param name="name">the name of the Action</param>
		public virtual void  setName(System.String name)
		{
			this.name = name;
		}
		
		
		/// <summary> Writes the XMIContent within an Action tag</summary>
		/// <exception cref="Exception">Generic exception
		///
		///</exception>
		protected internal virtual void  writeXMI11Content()
		{
			// The three expressions are written in a fixed order: recurrence, target, then script.
			// Each must be non-null here, so an instance built by the default constructor needs
			// all three set first.
			myWriter.writeStartTag("UML", ACTION_RECURRENCE, true);
			myRecurrenceExpression.writeXMI11Element();
			myWriter.writeEndTag("UML", ACTION_RECURRENCE);
			
			myWriter.writeStartTag("UML", ACTION_TARGET, true);
			myTargetExpression.writeXMI11Element();
			myWriter.writeEndTag("UML", ACTION_TARGET);
			
			myWriter.writeStartTag("UML", ACTION_SCRIPT, true);
			myScriptExpression.writeXMI11Element();
			myWriter.writeEndTag("UML", ACTION_SCRIPT);
			
			// The operation reference is written only when there is a non-empty idRef. That comes
			// from a call action's element, from an imported xmi.id, or from setReference.
			if (idRef != null && idRef.Length != 0)
			{
				myWriter.writeStartTag("UML", myName + ".operation", true);
				// The operation reference tag takes one of two forms, depending on the export
				// mode.
				if (XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("Foundation.Core.Operation");
					// The xmi.idref attribute is written only for elements in the project;
					// otherwise an empty Operation tag is written.
					if (XMI11Export.isInProject(myElement))
					{
						myWriter.writeAttribute("xmi.idref", idRef);
					}
					myWriter.writeCloseBrasket(true);
				}
				else
				{
					myWriter.writeStartTag("UML", "Operation");
					if (XMI11Export.isInProject(myElement))
					{
						myWriter.writeAttribute("xmi.idref", idRef);
					}
					myWriter.writeCloseBrasket(true);
				}
				myWriter.writeEndTag("UML", myName + ".operation");
			}
		}
		
		/// <summary> Sets the given property with the given value.
		/// </summary>
		public override Entity setProperty(System.String name, System.String value)
		{
			Diagnostic.print("Setting action properties " + name + " = '" + value + "'");
			// A null or empty property name, or a null value, is rejected. An empty value is
			// otherwise accepted.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.name", name);
			}
			
			// An empty xmi.id is ignored. Registering the action under its id lets getOperation
			// resolve later references to it.
			if ("xmi.id".Equals(name) && value.Length != 0)
			{
				myID = value;
				idRef = myID;
				XMI11Import.addAction(myID, this);
			}
			else if ("name".Equals(name))
			{
				this.name = value;
			}
			else if (IS_ASYNCHRONOUS.Equals(name))
			{
				// Only the exact lowercase strings "true" and "false" are accepted; any other
				// value throws.
				if ("true".Equals(value))
				{
					asynchronous = true;
				}
				else if ("false".Equals(value))
				{
					asynchronous = false;
				}
				else
				{
					throw new XMIException("xmi.import.error.incorrect.attribute.value.in", name, value, myName);
				}
			}
			else if ("body".Equals(name))
			{
				// The body goes into the target expression and is dropped if no target expression
				// exists yet.
				setTarget(value);
			}
			
			// Unknown property names are ignored. The wrapped element is returned, and it may be
			// null.
			return myElement;
		}
		
		/// <summary> Sets the allow reference flag.
		/// </summary>
		public virtual void  allowReference(bool allow)
		{
			referenceAllowed = allow;
		}
		
		/// <summary> Sets the reference id for the target operation.
		///
		/// </summary>
		/// <param name="idref">reference id</param>
		public override void  setReference(System.String idref)
		{
			this.idRef = idref;
		}
		
		/// <summary> Returns action name</summary>
		public override System.String getName()
		{
			return name;
		}
		
		/// <summary> Returns whether the action is asynchronous</summary>
		/// <returns> boolean
		///</returns>
		public virtual bool isAsynchronous()
		{
			return asynchronous;
		}
		
		/// <summary> get the operation  of CallAction
		///
		/// </summary>
		/// <returns> operationElement
		///</returns>
		public virtual Entity getOperation()
		{
			// Without a reference there is no operation to resolve.
			if (idRef == null || idRef.Length == 0)
			{
				return null;
			}
			Diagnostic.print("getOperation(): " + idRef);
			Entity operationElement = null;
			// The reference is looked up first among imported actions, then among the other
			// imported elements.
			XMIAction action = XMI11Import.getAction(idRef);
			if (action == null)
			{
				operationElement = XMI11Import.getElement(idRef);
			}
			else
			{
				operationElement = action.getRwiElement();
			}
			return operationElement;
		}
		
		/// <summary> get the operation unique name</summary>
		/// <returns> String operation unique name
		///</returns>
		public virtual System.String getOperationUniqueName()
		{
			Entity opElem = getOperation();
			if (opElem != null)
			{
				UniqueName opUname = ((Element) opElem).getUniqueName();
				if (opUname != null)
				{
					return opUname.ToString();
				}
			}
			// An empty string is returned when the operation or its unique name cannot be found.
			return "";
		}
		
		
		/// <summary> Sets the recurrence expression for the model element this XMIAction represents
		///
		/// </summary>
		/// <param name="xmiExpression">An XMIExpression
		///
		///</param>
		public virtual void  setRecurrenceExpression(XMIExpression xmiExpression)
		{
			// Each expression setter accepts only its matching expression type. A null or any
			// other type throws, naming the tag and id.
			if (xmiExpression == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
			else if ("IterationExpression".Equals(xmiExpression.getType()))
			{
				this.myRecurrenceExpression = xmiExpression;
			}
			else
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
		}
		
		/// <summary> Sets the target expression for the model element this XMIAction represents
		///
		/// </summary>
		/// <param name="xmiExpression">An XMIExpression
		///
		///</param>
		public virtual void  setTargetExpression(XMIExpression xmiExpression)
		{
			if (xmiExpression == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
			else if ("ObjectSetExpression".Equals(xmiExpression.getType()))
			{
				this.myTargetExpression = xmiExpression;
			}
			else
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
		}
		
		/// <summary> Sets the script expression for the model element this XMIAction represents
		///
		/// </summary>
		/// <param name="xmiExpression">An XMIExpression
		///
		///</param>
		public virtual void  setScriptExpression(XMIExpression xmiExpression)
		{
			if (xmiExpression == null)
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
			else if ("ActionExpression".Equals(xmiExpression.getType()))
			{
				this.myScriptExpression = xmiExpression;
			}
			else
			{
				throw new XMIException("xmi.import.error.unknown.in", "UML" + ":" + myName, myID);
			}
		}
		
		/// <summary> Method to get the target</summary>
		/// <returns> String
		///</returns>
		public virtual System.String getTarget()
		{
			// Null when no target expression exists.
			if (myTargetExpression != null)
			{
				return myTargetExpression.getBody();
			}
			return null;
		}
		
		/// <summary> Method to set the target of CallAction</summary>
		/// <param name="target">the target to set
		///</param>
		public virtual void  setTarget(System.String target)
		{
			// A target set before any target expression exists is silently lost.
			if (myTargetExpression != null)
				myTargetExpression.setBody(target);
		}
		
		/// <summary> Inits the state of this XMIAction</summary>
		protected internal virtual void  init()
		{
			// The three expressions start out empty, typed as the XMI content expects. Tagged
			// values are written after the ID is assigned.
			myID = XMI11Export.getDiagramElementID(this);
			myRecurrenceExpression = new XMIExpression(myWriter, "IterationExpression", null, null);
			myTargetExpression = new XMIExpression(myWriter, "ObjectSetExpression", null, null);
			myScriptExpression = new XMIExpression(myWriter, "ActionExpression", null, null);
			
			writeTaggedValues();
		}
	}
}
