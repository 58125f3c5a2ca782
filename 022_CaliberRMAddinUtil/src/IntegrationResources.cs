/*
 * Looks up localized strings by key in the ResourceStrings resources embedded in this assembly; an
 * unknown key yields null.
 */
using System.Resources;

namespace CaliberRMAddin.Util
{
	public class IntegrationResources
	{
		private ResourceManager resources = null;

		public IntegrationResources()
		{
			resources = new ResourceManager("CaliberRMAddin.Util.ResourceStrings", GetType().Assembly);
		}

		public string this[string name] { get { return resources.GetString(name); } }
	}
}
