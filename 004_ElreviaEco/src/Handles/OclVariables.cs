/*
 * Holds the external variables that a handle's OCL expressions may name, each pairing a name with
 * another ElementHandle whose element and static type the variable yields. The OCL side reads the
 * variables by index through Count and the indexer, and Subscribe passes one subscriber to every
 * variable's handle, so a change to any named element reaches it.
 */
namespace Elrevia.Eco.Handles
{
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// The external variables that a handle's OCL expressions may name: each a name for the element of another handle.
	/// </summary>
	[ToolboxItem(true)]
	public class OclVariables : Component, IExternalVariableList
	{
		readonly Collection<OclVariable> variables = new Collection<OclVariable>();

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Collection<OclVariable> OclVariableCollection
		{
			get { return variables; }
		}

		public void Subscribe(ISubscriber subscriber)
		{
			foreach (OclVariable variable in variables)
				variable.Subscribe(subscriber);
		}

		public int Count
		{
			get { return variables.Count; }
		}

		/// <summary>
		/// The index runs from 0 to Count - 1; outside that range the Collection throws.
		/// </summary>
		public IExternalVariable this[int index]
		{
			get { return variables[index]; }
		}
	}

	/// <summary>An external variable: its name, and the handle whose element and static type it has.</summary>
	[TypeConverter("Elrevia.Eco.Handles.Design.OclVariableConverter, Elrevia.Eco.Handles.Design")]
	public class OclVariable : IExternalVariable
	{
		string variableName;
		ElementHandle elementHandle;

		/// <summary>
		/// Leaves the name and the handle null until they are set.
		/// </summary>
		public OclVariable()
		{
		}

		public OclVariable(string variableName, ElementHandle elementHandle)
		{
			this.variableName = variableName;
			this.elementHandle = elementHandle;
		}

		public string VariableName
		{
			get { return variableName; }
			set { variableName = value; }
		}

		public ElementHandle ElementHandle
		{
			get { return elementHandle; }
			set { elementHandle = value; }
		}

		string IExternalVariable.Name
		{
			get { return variableName; }
		}

		IClassifier IExternalVariable.StaticUmlType
		{
			// A variable with no handle has no static type and no element; reading Element may
			// first derive the handle's element through its EnsureCurrent.
			get { return elementHandle == null ? null : elementHandle.StaticUmlType; }
		}

		IElement IExternalVariable.Element
		{
			get { return elementHandle == null ? null : elementHandle.Element; }
		}

		public void Subscribe(ISubscriber subscriber)
		{
			// A variable with no handle adds no subscription.
			if (elementHandle != null)
				elementHandle.SubscribeToElement(subscriber);
		}
	}
}
