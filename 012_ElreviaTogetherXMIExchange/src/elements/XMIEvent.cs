/*
 * Models a UML event for XMI 1.1 export and import. Every writer-based constructor sets the tag
 * name to SignalEvent. The two constructors without a diagram also get a model ID from XMI11Export
 * and register the event there, while the diagram constructor does neither. writeXMI11Element
 * writes the event with a fixed public visibility and isSpecification false. For a signal event it
 * nests the signal, and if an argument is set it also nests one parameter. On import, setProperty
 * fills in the ID and name from attributes and registers the event with XMI11Import under its ID.
 */
namespace Elrevia.Together.XMIExchange.elements
{
	using Entity = Elrevia.Together.OpenAPI3.Model.Elements.Entity;
	using XMIException = Elrevia.Together.XMIExchange.util.XMIException;
	using XMI11Export = Elrevia.Together.XMIExchange.util.XMI11Export;
	using XMI11Import = Elrevia.Together.XMIExchange.util.XMI11Import;
	using XMLWriter = Elrevia.Together.XMIExchange.util.XMLWriter;
	using System;
	
	public class XMIEvent:XMIAbstractElement
	{
		public const System.String EVENT = "Event";
		public const System.String TIMEEVENT = "TimeEvent";
		public const System.String CALLEVENT = "CallEvent";
		public const System.String SIGNALEVENT = "SignalEvent";
		public const System.String CHANGEEVENT = "ChangeEven";
		public const System.String EVENT_PARAMETER = "Event.parameter";
		public const System.String SIGNALEVENT_SIGNAL = "SignalEvent.signal";
		/// <summary>
		/// The event's own name, kept apart from myName, which holds the XMI tag name (for example
		/// SignalEvent).
		/// </summary>
		private System.String name;
		/// <summary>
		/// When non-null, written as the event's single parameter.
		/// </summary>
		private System.String argument;
		private System.String reference;
		/// <summary>
		/// Reader constructor: name is the XMI tag that was read, and the ID and event name arrive
		/// later through setProperty.
		/// </summary>
		public XMIEvent(System.String name)
		{
			myName = name;
		}
		// called by XMISignalImpl for signal diagram event transition
		public XMIEvent(XMLWriter writer, XMIDiagram diagram, System.String name):base(writer)
		{
			// Neither assigns myID nor registers the event with XMI11Export; only the diagram and
			// the name are kept.
			myName = SIGNALEVENT;
			myDiagram = diagram;
			this.name = name;
		}
		// called by XMIModelEvent for signal model export
		public XMIEvent(XMLWriter writer, System.String type, System.String name):base(writer)
		{
			myName = SIGNALEVENT;
			this.name = name;
			// The ID is taken before addEvent, so the event is registered with its ID already set.
			myID = XMI11Export.getModelID(this);
			XMI11Export.addEvent(this);
		}
		public XMIEvent(XMLWriter writer, System.String type, System.String name, System.String parameter):base(writer)
		{
			this.myName = SIGNALEVENT;
			this.name = name;
			this.argument = parameter;
			myID = XMI11Export.getModelID(this);
			XMI11Export.addEvent(this);
		}
		/// <summary> Method for writing out XMI 1.1 element.
		/// </summary>
		/// <exception cref="Exception">
		/// </exception>
		public override void  writeXMI11Element()
		{
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			myWriter.writeAttribute("name", name, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeCloseBrasket();
			XMISignal signalEvent = null;
			// True for every writer-built event; an event read under another tag skips the nested
			// signal.
			if (SIGNALEVENT.Equals(this.myName))
			{
				signalEvent = new XMISignal(myWriter, this.myDiagram, name);
				myWriter.writeStartTag("UML", SIGNALEVENT_SIGNAL, true);
				// Unisys export refers to the signal by xmi.idref, using this event's model ID;
				// other exports write the full XMISignal element.
				if (XMI11Export.isUnisysExport())
				{
					myWriter.writeStartTag("Behavioral_Elements.Common_Behavior.Signal");
					myWriter.writeAttribute("xmi.idref", XMI11Export.getModelID(this));
					myWriter.writeCloseBrasket(true);
				}
				else
				{
					signalEvent.writeXMI11Element();
				}
				myWriter.writeEndTag("UML", SIGNALEVENT_SIGNAL);
			}
			if (argument != null)
			{
				myWriter.writeStartTag("UML", EVENT_PARAMETER, true);
				// The parameter takes the argument as its name, with type String and direction in.
				XMIParameter param = new XMIParameter(myWriter, argument, "String", "in");
				param.writeXMI11Element();
				myWriter.writeEndTag("UML", EVENT_PARAMETER);
			}
			
			myWriter.writeEndTag("UML", myName);
		}
		/// <summary> Method for seting entity property.
		/// </summary>
		/// <param name="name">
		/// </param>
		/// <param name="value">
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		public override Entity setProperty(System.String name, System.String value)
		{
			// A null or empty name, or a null value, is rejected before any state changes.
			if (name == null || name.Length == 0 || value == null)
			{
				throw new XMIException("xmi.import.error.cannot.set.property", name);
			}
			
			if (name.Equals("xmi.id"))
			{
				myID = value;
				// The event is registered with XMI11Import under its ID, and attributes other than
				// xmi.id and name are silently ignored.
				XMI11Import.addEvent(myID, this);
			}
			else if (name.Equals("name"))
			{
				this.name = value;
			}
			
			// Returns null because no RWI entity is built for an event.
			return null;
		}
		
		public virtual System.String getName()
		{
			return name;
		}
		
		public virtual System.String getArgument()
		{
			return argument;
		}
		
		public virtual void  setArgument(System.String arg)
		{
			argument = arg;
		}
		
		/// <summary>Method for seting another element as property - element reference by 
		/// its XMI ID.
		/// </summary>
		/// <param name="idref">
		/// </param>
		/// <exception cref="XMIException">
		/// </exception>
		public override void  setReference(System.String idref)
		{
			// Only stores the idref.
			this.reference = idref;
		}
	}
}
