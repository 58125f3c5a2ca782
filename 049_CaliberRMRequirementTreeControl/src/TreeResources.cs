using System.Resources;

namespace CaliberRM.RequirementTreeControl
{
	/// <summary>
	/// Looks up the tree control's messages in the TreeResources resource of this assembly.
	/// </summary>
	public class TreeResources
	{
		private ResourceManager resources = new ResourceManager("CaliberRM.RequirementTreeControl.TreeResources", typeof(TreeResources).Assembly);

		public string this[string name] { get { return resources.GetString(name); } }
	}
}
