/*
 * Base component class that ToolboxItem(false) keeps out of the designer toolbox.
 */
using System.ComponentModel;

namespace Elrevia.Eco.Component
{
	[ToolboxItem(false)]
	public class ComponentBase : System.ComponentModel.Component
	{
		public ComponentBase()
		{
		}
	}
}
