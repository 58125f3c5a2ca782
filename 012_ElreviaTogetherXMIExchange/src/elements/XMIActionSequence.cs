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
	
	/// <summary> Represents an XMI export/import ActionSequence
	/// 
	/// </summary>
	public class XMIActionSequence:XMIAction
	{
		/// <summary> constant <code>ACTIONSEQUENCE="ActionSequence".
		///</code></summary>
		public const System.String ACTIONSEQUENCE = "ActionSequence";
		
		/// <summary> constant <code>ACTIONSEQUENCE_ACTION="ActionSequence.action".
		///</code></summary>
		public const System.String ACTIONSEQUENCE_ACTION = "ActionSequence.action";
		
		/// <summary> Collection of XMI actions</summary>
		private System.Collections.ArrayList actions;
		/// <summary> Default Constructor of the class can be used during import</summary>
		public XMIActionSequence()
		{
			// As in the base default constructor, init is not called, so the expressions stay
			// unset until the import supplies them.
			myName = ACTIONSEQUENCE;
			actions = new System.Collections.ArrayList();
		}
		
		/// <summary> Constructs new XMIActionSequence with specifined XMLWriter
		///
		/// </summary>
		/// <param name="writer">XML writer
		///
		///</param>
		public XMIActionSequence(XMLWriter writer)
		{
			// The writer must be set before init, because init hands myWriter to the new
			// expressions. The name is set after init, overriding the base default.
			myWriter = writer;
			init();
			myName = ACTIONSEQUENCE;
			actions = new System.Collections.ArrayList();
		}
		
		/// <summary> Adds the XMIAction to the actions to be exported
		///
		/// </summary>
		/// <param name="xmiAction">An XMIAction
		///
		///</param>
		public virtual void  addAction(XMIAction xmiAction)
		{
			// This guards against the list being missing when an action is added.
			if (actions == null)
			{
				actions = new System.Collections.ArrayList();
			}
			actions.Add(xmiAction);
		}
		
		/// <summary> Writes out the elements content</summary>
		/// <exception cref="Exception">Generic exception
		///
		///</exception>
		protected internal override void  writeXMI11Content()
		{
			// Call XMIAction version
			base.writeXMI11Content();
			
			// The wrapper tag is written only when at least one action exists. Actions are written
			// in the order added, and null entries are skipped.
			if (actions != null && actions.Count != 0)
			{
				myWriter.writeStartTag("UML", ACTIONSEQUENCE_ACTION, true);
				{
					XMIAction action;
					System.Collections.IEnumerator actionEnumerator = actions.GetEnumerator();
					while (actionEnumerator.MoveNext())
					{
						action = (XMIAction) actionEnumerator.Current;
						if (action != null)
						{
							action.writeXMI11Element();
						}
					}
				}
				myWriter.writeEndTag("UML", ACTIONSEQUENCE_ACTION);
			}
		}
	}
}
