using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Signal for XMI 1.1.<p>
	/// 
	/// A specification of an asynchronous stimulus (e.g. an event) communicated between instances.
	/// A signal is sometimes called an <em>event</em>.<p>
	/// 
	/// In Together.Interchange, SignalsOut are represented by an
	/// XMISignal element.
	/// </summary>
	/// <seealso cref="XMIAbstractElement"/>
	public class XMISignal : XMIAbstractElement
	{
		//==========================================================================
		//
		// Constants
		//
		//==========================================================================

		/// <summary>
		/// Name of the element.
		/// </summary>
		public const string SIGNAL = "Signal";

		//==========================================================================
		//
		// Class Fields
		//
		//==========================================================================

		/// <summary>
		/// Name of the signal.
		/// </summary> 
		private string signalName;


		//==========================================================================
		//
		// Constructors
		//
		//==========================================================================

		/// <summary>
		/// Create a new XMISignal.<p>
		/// 
		/// This constructor is called by the import process.
		/// </summary>
		public XMISignal()
		{
			Diagnostic.print("New XMISignal");
			myName = SIGNAL;
			// The name starts as empty rather than null, so setProperty can overwrite it and
			// writing never sees a null name.
			signalName = "";
		}

		/// <summary>
		/// Create a new XMISignal.<p>
		/// 
		/// This constructor is called by the export process.
		/// </summary>
		public XMISignal(XMLWriter writer, XMIDiagram diagram, string name) 
			: base(writer)
		{
			myName = SIGNAL;
			myDiagram = diagram;
			signalName = name;
			// The ID is assigned after the name is set, so the ID lookup can see the name.
			myID = XMI11Export.getModelID(this);

			// In the Unisys dialect signals are also registered with the export, which presumably
			// lists them separately.
			if (XMI11Export.isUnisysExport() == true)
			{
				XMI11Export.addSignal(this);
			}
		}

		/// <summary>
		/// Unlike the overload above, this one sets no diagram, so myDiagram stays unset.
		/// </summary>
		public XMISignal(XMLWriter writer, string name) 
			: base(writer)
		{
			myName = SIGNAL;
			signalName = name;
			myID = XMI11Export.getModelID(this);

			if (XMI11Export.isUnisysExport() == true)
			{
				XMI11Export.addSignal(this);
			}
		}


		/// <summary>
		/// @see OpenAPI3.Model.Elements.Entity#writeXMI11Element
		/// </summary>
		/// <exception cref="System.Exception">Thrown if something went wrong.</exception>		 
		public override void writeXMI11Element()
		{
			Diagnostic.print("Writing out " + myName + ", name = " + signalName + ", id = " + myID);
			myWriter.writeStartTag("UML", myName);
			myWriter.writeAttribute("xmi.id", myID);
			// The extra true argument is passed only for the name attribute and nowhere else in
			// this class.
			myWriter.writeAttribute("name", signalName, true);
			myWriter.writeAttribute("visibility", "public");
			myWriter.writeAttribute("isSpecification", "false");
			myWriter.writeCloseBrasket(true);
		}

		/// <summary>
		/// @see XMIAbstractElement#setProperty
		/// </summary>
		/// <exception cref="Elrevia.Together.XMIExchange.util.XMIException">Thrown if an error occured during the set procedure of the explicit property.</exception> 
		public override Entity setProperty(string name, string value)
		{
			base.setProperty(name, value);

			if (name.Equals("name"))
			{
				signalName = value;
				// A signal name read during a transition becomes that transition's send clause, so
				// the signal ties to whichever transition is current at that moment.
				XMITransition transition = XMI11Import.getCurrentTransition();

				if (transition != null)
				{
					transition.setSendClause(signalName);
				}
			}

			// An empty xmi.id is ignored, so the ID already assigned is kept.
			if (name.Equals("xmi.id") && value.Length != 0)
			{
				myID = value;
			}

			// A signal creates no model entity, so null is returned.
			return null;
		}
	}
}
