// Stand-in for the modelling host's action manager (Elrevia.Together.Actions.ActionManager): the starter
// that puts the actions of the modules loaded into the host's action registry and toolbox.
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.Actions.ActionManager
{
	public class ActionsStarter
	{
		/// <summary>The loaded modules' actions, groups and infos join the registry (when the host has
		/// one yet: it reads them all when it makes it).</summary>
		public static void PrepareToolboxPages()
		{
			ActionRegistry registry = ActionsAccess.ActionRegistry as ActionRegistry;
			IEnumerator providers = registry == null ? null : ModuleManagerAccess.Manager.GetLoadedProviders("Module.ExtType.Action");
			while (providers != null && providers.MoveNext())
				registry.Register((ActionExtensionProvider)providers.Current);
		}
	}
}
