using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// This interface should be implemented by all actions that create diagrams
	/// </summary>
	public interface ICreateDiagramAction
	{
		/// The name of the diagram. The diagram will have this name if
		/// no specific name was given in the specific action.
		string DefaultName{get;}
	}
}
