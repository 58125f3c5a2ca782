using System;
using Elrevia.Together.XMIExchange.util;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.XMIExchange.elements
{
	/// <summary>
	/// Send action for XMI 1.1.<p>
	/// 
	/// An action representing the sending of a Signal to the target <see cref="XMIObject"/>.<p>
	/// 
	/// Associations:<br>
	/// signal:Signal [1..1] = {changeable}
	///       The Signal that will be sent to the target Objects.<p>
	/// 
	/// In Together.Interchange, SendActions are represented by an
	/// XMISendAction element.
	/// </summary>
	/// <seealso cref="XMIAction"/>
	public class XMISendAction : XMIAction
	{
		//==========================================================================
		//
		// Constants
		//
		//==========================================================================

		/// <summary>
		/// Name of the Signal.
		/// </summary> 

		public const string SENDACTION_SIGNAL = "SendAction.signal";


		/// <summary>
		/// Name of the element. 
		/// </summary>
		public const string SENDACTION = "SendAction";


		//==========================================================================
		//
		// Class Fields
		//
		//==========================================================================

		/// <summary>
		/// A signal.
		/// </summary> 
		private XMISignal signal;

		//==========================================================================
		//
		// Constructors
		//
		//==========================================================================

		/// <summary>
		/// Create a new XMISendAction.<p>
		/// 
		/// This constructor is called by the import process.
		/// </summary>
		public XMISendAction()
		{
		}

		/// <summary>
		/// Create a new XMISendAction.<p>
		/// 
		/// This constructor is called by the export process.
		/// </summary>
		public XMISendAction(XMLWriter writer, string eventName)
		{
			myWriter = writer;
			myName = SENDACTION;
			// The writer and name must be set before init runs.
			init();

			// A null or empty event name produces a send action with no signal child.
			if (eventName != null && (eventName.Length != 0))
			{
				signal = new XMISignal(myWriter, eventName);
			}
		}


		/// <summary>
		/// @see XMIAbstractElement#writeXMI11Content
		/// </summary>
		/// <exception cref="System.Exception">Thrown if something went wrong.</exception> 
		protected internal override void writeXMI11Content()
		{
			base.writeXMI11Content();

			// The signal is written inline inside SendAction.signal, after the base action
			// content.
			if (signal != null)
			{
				myWriter.writeStartTag("UML", SENDACTION_SIGNAL, true);
				signal.writeXMI11Element();
				myWriter.writeEndTag("UML", SENDACTION_SIGNAL);
			}
		}
	}
}
