using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.DiagramBasics.Actions
{
	/// <summary>
	/// This interface should be implemented by all actions that create an element.
	/// </summary>
	public interface ICreateElementAction:IAction
	{
		/// The metaclass of the created element (as full path (eg. Elrevia.Together.Model.Class))
		string ElementMetaclass{get;}
	}
}
