using System;
using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Projects;
using Elrevia.Together.OpenAPI3.Model.Services;
using Elrevia.Together.OpenAPI3.Model.Services.Verifier;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.ModelBasics.containers;
using Elrevia.Together.ModelBasics.projectelements;
using Elrevia.Together.ModelBasics.elements;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMIExchange.elements;
namespace Elrevia.Together.XMIExchange.elements
{
	
	/// <summary> Represents an XMI export/import ActionState</summary>
	public class XMIActionState:XMIState
	{
		/// <summary> constant <code>ACTIONSTATE="ActionState".
		///</code></summary>
		public const System.String ACTIONSTATE = "ActionState";
		
		/// <summary> constant <code>SIGNALSENDING="SignalSending".
		///</code></summary>
		public const System.String SIGNALSENDING = "SignalSending";
		
		/// <summary> constant <code>SIGNALRECEIPT="SignalReceipt".
		///</code></summary>
		public const System.String SIGNALRECEIPT = "SignalReceipt";
		
		/// <summary> constant <code>ACTIONSTATE_DYNAMICARGUMENTS="ActionState.dynamicArguments".
		///</code></summary>
		public const System.String ACTIONSTATE_DYNAMICARGUMENTS = "ActionState.dynamicArguments";
		
		/// <summary> constant <code>ACTIONSTATE_DYNAMICMULTIPLICITY="ActionState.dynamicMultiplicity".
		///</code></summary>
		public const System.String ACTIONSTATE_DYNAMICMULTIPLICITY = "ActionState.dynamicMultiplicity";
		
		/// <summary> constant <code>IS_DYNAMIC="isDynamic".
		///</code></summary>
		public const System.String IS_DYNAMIC = "isDynamic";
		
		/// <summary> Constructs an ActionState
		///
		/// </summary>
		/// <param name="name">The name of this element
		///</param>
		public XMIActionState(System.String name) : base(name)
		{
		}

		/// <summary> Constructs an ActionState based on a ModelElement
		///
		/// </summary>
		/// <param name="writer">XML writer
		///
		///</param>
		/// <param name="element">The model element to construct this XMIActionState around
		///
		///</param>
		/// <param name="diagram">An XMIDiagram that this element is being drawn on
		///
		///</param>
		public XMIActionState(XMLWriter writer, Entity element, XMIDiagram diagram):base(writer, element, diagram)
		{
			// ActionState is the default. Metaclasses other than the two signal kinds keep it. The
			// element must be non-null for the metaclass cast.
			myName = ACTIONSTATE;
			System.String metaclass = ((Element) element).getUniqueName().getMetaclass();
			if ("Activity".Equals(metaclass))
			{
				myName = ACTIONSTATE;
			}
			else if ("Signal Receipt".Equals(metaclass))
			{
				myName = SIGNALRECEIPT;
			}
			else if ("Signal Sending".Equals(metaclass))
			{
				myName = SIGNALSENDING;
			}
			// The ID comes from the model element, not from a diagram element ID.
			myID = XMI11Export.getModelID(myElement);
		}
		
		/// <summary> Writes out the element</summary>
		/// <exception cref="Exception">Generic exception
		///
		///</exception>
		public override void  writeXMI11Element()
		{
			XMIActionState tempXMIElement = this;
			// needWrite is cleared only for the base call and restored afterwards, so it is true
			// again for later writes.
			needWrite = false;
			base.writeXMI11Element();
			needWrite = true;
			
			// The element must be non-null here, because the name is read from its property map.
			System.String tempName = ((PropertyMap) myElement).getPropertyValue("$name");
			Diagnostic.print("Writing out " + myName + ", name = " + tempName + ", id = " + myID);
			
			myWriter.writeStartTag("UML", myName);
			
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", tempName, true);
			myWriter.writeAttribute("visibility", visibilityValue());
			myWriter.writeAttribute("isSpecification", isSpecificationValue());
			// isDynamic is always written as "false".
			myWriter.writeAttribute(IS_DYNAMIC, tempXMIElement.isDynamicValue());
			
			writeStereotype();
			
			myWriter.writeCloseBrasket();
			
			// Dynamic arguments are always written as an empty ArgListsExpression, and the dynamic
			// multiplicity is always "0". Both come before the state's own content.
			myWriter.writeStartTag("UML", ACTIONSTATE_DYNAMICARGUMENTS);
			myWriter.writeCloseBrasket();
			new XMIExpression(myWriter, "ArgListsExpression", null, null).writeXMI11Element();
			myWriter.writeEndTag("UML", ACTIONSTATE_DYNAMICARGUMENTS);
			
			myWriter.writeStartTag("UML", ACTIONSTATE_DYNAMICMULTIPLICITY);
			myWriter.writeCloseBrasket();
			new XMIMultiplicity(myWriter, "0").writeXMI11Element();
			myWriter.writeEndTag("UML", ACTIONSTATE_DYNAMICMULTIPLICITY);
			
			writeXMI11Content();
			
			myWriter.writeEndTag("UML", myName);
		}
		
		/// <summary> Method to get isDynamic attribute</summary>
		/// <returns> String
		///</returns>
		private System.String isDynamicValue()
		{
			return "false";
		}
	}
}
