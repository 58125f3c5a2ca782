/*
 * Boots the platform through a single Startup call that takes one of two paths. In setup mode it
 * brings up only resources and actions, registers the action extensions of the startup modules and
 * prepares toolbox pages. Otherwise it installs the plugin config and runs the config, model view
 * and action starters. It then initializes the model, creates the selection, diagram, storage and
 * synchronizer objects, registers and loads the full module list and sets the pattern manager.
 * Last, it constructs the listeners that subscribe to toolbox commands and solution events.
 * Cleanup only clears the extensibility loaded flag.
 */
using System;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;
using Elrevia.Together.OpenAPI3.Actions;

namespace Elrevia.Together.Platform
{
	/// <summary>
	/// Summary description for TgNETPlatform.
	/// </summary>
	public class TgNETPlatform
	{
		public void Cleanup() {
			Elrevia.Together.OpenAPI3.Extensibility.Extensibility.IsLoaded = false;
		}

		public int Startup(IntPtr __dte, bool blnSetupMode) {
			// Setup mode returns before any later step runs, so on that path no PluginConfig,
			// module manager or pattern manager is installed.
			if (blnSetupMode) {
				//Startup in PRE setup mode
				STARTUP_SETUP_MODE();
				return 0;
			}

			// Setup PluginConfig
			Elrevia.Together.OpenAPI3.Config.PluginConfigAccess.setInstance(new Elrevia.Together.Platform.Plugin.PluginConfig()); 

			// Setup ResManager
			new Elrevia.Together.ResManager.ResManagerImpl();

			// Startup Stuff
			Elrevia.Together.Config.ConfigInitializer.Startup();
			Elrevia.Together.ModelView.ModelViewStarter.Startup();
			Elrevia.Together.Actions.ActionsStarter.Startup();

			Elrevia.Together.Actions.ActionsStarter.LoadActionManager();
			RegisterModels();

			new Elrevia.Together.Core.Selection.SelectionControllerImpl();
			Elrevia.Together.OpenAPI3.Diagram.DiagramManagerAccess.Manager = new Elrevia.Together.DiagramCore.DiagramManager();
			new Elrevia.Together.DesignModel.DSModel.DSDiagramStorageImpl();
			new Elrevia.Together.DesignModel.DSModel.TgSupport.Synchronizer();
			Elrevia.Together.ModelBasics.BasicPerformers.PropConverter objPropConverterInstance = Elrevia.Together.ModelBasics.BasicPerformers.PropConverter.getInstance();
			
			//this is the module loader establishing lists of loadable modules for the module manager
			Elrevia.Together.Platform.ModuleManager.ModuleManagerRegistrator.registerModuleManager();
			// registerModules calls Load on ModuleManagerAccess.Manager, so it must follow
			// registerModuleManager, which assigns that manager.
			Elrevia.Together.Platform.ModuleManager.ModuleManagerRegistrator.registerModules();

			RegisterDesignPatterns();
			RegisterToolDirectories();

			Elrevia.Together.Core.Selection.WindowPool objWindowPoolInstance = new Elrevia.Together.Core.Selection.WindowPool();
			// Like TaskPlanner below, this handler subscribes itself to the notification
			// controller in its constructor and keeps itself in a static field, so the discarded
			// reference still receives commands.
			new Elrevia.Together.Platform.Command.ToolboxCommandHandler();


			// Startup Processes Complete
			new Elrevia.Together.Platform.Planner.TaskPlanner();
			new Elrevia.Together.Core.UI.ModelSupport.MdlSupportListener();

			return 0;
		}
		
	// BEGIN custom code
			
		public string getPropertyValue (string sUniqueId, string sPropertyName) 
		{
			string sValue = null ;
			// Convert.ToInt32 throws FormatException for non-numeric text and returns 0 for a null
			// string. An id that matches no element makes the method return null.
			int nUniqueId = System.Convert.ToInt32 (sUniqueId) ;
			Elrevia.Together.OpenAPI3.Model.Elements.Element objElement = Elrevia.Together.OpenAPI3.Model.Elements.ModelAccess.getInstance().findElement (nUniqueId) ;
			if (objElement != null)
			{
				sValue = objElement.getPropertyValue(sPropertyName) ;
			}
			return sValue;
		}


		private void RegisterModels() {
			Elrevia.Together.Model.ModelInitializer.Startup ();
		}

		private void RegisterDiagrams() {
		}

		private void RegisterDesignPatterns()
		{
			Elrevia.Together.OpenAPI3.DesignPatterns.PatternManagerAccess.Manager = new Elrevia.Together.DesignPatterns.PatternManager();
		}

		private void RegisterToolDirectories() 
		{

		}

		/// <summary>
		/// Builds the resource manager with the true flag and registers the startup modules' action
		/// extensions before PrepareToolboxPages is called.
		/// </summary>
		private void STARTUP_SETUP_MODE() 
		{
			//Startup for setup mode
 			new Elrevia.Together.ResManager.ResManagerImpl(true);
			Elrevia.Together.Actions.ActionsStarter.Startup();

			// BEGIN Startup
			RegisterModuleActions();
			// END Startup	

			Elrevia.Together.Actions.ActionsStarter.PrepareToolboxPages();
		}


		private void RegisterModuleActions() 
		{
			// Three passes over the startup modules register every action group first, then every
			// action, then every action info, across all modules. Each pass calls GetModules
			// again, which builds new module instances. Any element that is not an IModule, any
			// provider that is not an IActionExtensionProvider, and any null array are skipped.
			foreach(object element in StartupModuleRegistrator.GetModules()) {
				IModule module = element as IModule;
				if(module != null) {
					IExtensionProvider[] providers = module.GetExtensionProviders("Module.ExtType.Action");
					
					if(providers != null) {
						for(int n = 0; n < providers.Length; n ++) {
							IActionExtensionProvider provider = providers[n] as IActionExtensionProvider;
							if(provider != null) {
								IActionGroup[] groups = provider.ActionGroups;
								if(groups != null) {
									for(int m = 0; m < groups.Length; m ++) {
										ActionsAccess.ActionRegistry.AddActionGroup(groups[m]);
									}
								}
							}
						}
					}
				}
			}

			foreach(object element in StartupModuleRegistrator.GetModules()) {
				IModule module = element as IModule;
				if(module != null) {
					IExtensionProvider[] providers = module.GetExtensionProviders("Module.ExtType.Action");
					
					if(providers != null) {
						for(int n = 0; n < providers.Length; n ++) {
							IActionExtensionProvider provider = providers[n] as IActionExtensionProvider;
							if(provider != null) {
								IAction[] actions = provider.Actions;
								if(actions != null) {
									for(int m = 0; m < actions.Length; m ++) {
										ActionsAccess.ActionRegistry.AddAction(actions[m]);
									}
								}
							}
						}
					}
				}
			}

			foreach(object element in StartupModuleRegistrator.GetModules()) {
				IModule module = element as IModule;
				if(module != null) {
					IExtensionProvider[] providers = module.GetExtensionProviders("Module.ExtType.Action");
					
					if(providers != null) {
						for(int n = 0; n < providers.Length; n ++) {
							IActionExtensionProvider provider = providers[n] as IActionExtensionProvider;
							if(provider != null) {
								IActionInfo[] actionInfos = provider.ActionInfos;
								if(actionInfos != null) {
									for(int m = 0; m < actionInfos.Length; m ++) {
										ActionsAccess.ActionRegistry.AddActionInfo(actionInfos[m]);
									}
								}
							}
						}
					}
				}
			}
		}
		// END custom code
	}
}
