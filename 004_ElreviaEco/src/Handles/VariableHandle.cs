/*
 * Keeps the handle's element as a variable made by the variable factory service for the handle's
 * static UML type, rebuilding it when the static context changes or the handle becomes active and
 * clearing it when inactive.
 */
namespace Elrevia.Eco.Handles
{
	using System.Drawing;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.Services;

	/// <summary>
	/// A VariableHandle, the Handle-equivalent to a variable in C#.
	/// </summary>
	[ToolboxBitmap(typeof(VariableHandle), "Elrevia.Eco.Handles.VariableHandle.bmp")]
	public class VariableHandle : RootHandle
	{
		private void CreateNewElement()
		{
			IVariableFactoryService varFactory = (IVariableFactoryService)GetEcoService(typeof(IVariableFactoryService));
			IClassifier classifier = GetStaticUmlType();
			if(varFactory == null || classifier == null)
				InternalElement = null;
			else
			{
				// An existing variable of the same type is kept, so its value survives a context
				// change that leaves the type unchanged.
				bool isEqualType =(InternalElement != null && InternalElement.UmlType.IsSame(classifier));
				if(!isEqualType)
				{
					InternalElement = varFactory.CreateVariable(classifier);
				}
			}
		}

		protected override void  StaticContextChanged()
		{
			CreateNewElement();
			base.StaticContextChanged ();
		}

		protected override void ActiveChanged()
		{
			if(Active)
				CreateNewElement();
			else
				InternalElement = null;
			base.ActiveChanged ();
		}
	}
}
