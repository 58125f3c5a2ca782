// Stand-in for the modelling host's actions module (Elrevia.Together.Actions): its starter, which makes the
// host's action registry and context creator, loads the action manager (which puts the actions, groups
// and infos of each module the module manager loads into the registry) and prepares the toolbox pages;
// and the module itself, which registers no actions of its own here.
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.Actions
{
	public class ActionsStarter
	{
		/// <summary>The host's action registry and context creator.</summary>
		public static void Startup()
		{
			ActionsAccess.ActionRegistry = new ActionRegistry();
			ActionsAccess.ContextCreator = new ActionContextCreator();
		}

		/// <summary>The action manager follows the module manager: the actions of the modules it loads
		/// (category 12: one module, message 1, or all, message 2) join the registry.</summary>
		public static void LoadActionManager()
		{
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, new ActionManager());
		}

		/// <summary>The loaded modules' actions, groups and infos join the registry (when the host has
		/// one yet: it reads them all when it makes it).</summary>
		public static void PrepareToolboxPages()
		{
			ActionRegistry registry = ActionsAccess.ActionRegistry as ActionRegistry;
			IEnumerator providers = registry == null || ModuleManagerAccess.Manager == null ? null : ModuleManagerAccess.Manager.GetLoadedProviders("Module.ExtType.Action");
			while (providers != null && providers.MoveNext())
				registry.Register((ActionExtensionProvider)providers.Current);
		}

		private class ActionManager : EventListener
		{
			public int Notify(TgEvent objEvent)
			{
				if (objEvent.Message == 1 || objEvent.Message == 2)
					PrepareToolboxPages();
				return 1;
			}
		}
	}

	public class ActionsModule : BaseModule
	{
		public ActionsModule() : this(false)
		{
		}

		public ActionsModule(bool blnSetupMode) : base("Module.Actions")
		{
		}
	}
}
