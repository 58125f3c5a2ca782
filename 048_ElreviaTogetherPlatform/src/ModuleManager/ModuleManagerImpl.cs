using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.ModuleManager;

namespace Elrevia.Together.Platform.ModuleManager
{
	/// <summary>
	/// Summary description for ModuleManager.
	/// </summary>
	internal class ModuleManagerImpl : IModuleManager
	{
		//event id: a single module has been loaded
		private const int EVENT_MODULE_LOADED = 1;
		//event id: all modules have been loaded
		private const int EVENT_ALLMODULES_LOADED = 2;
		//event id: a module has been unloaded
		private const int EVENT_MODULE_UNLOADED = 3;
		//notification category of the module manager
		private const int MODULE_MANAGER_CATEGORY = 12;
		//tool type carried by module manager events
		private const string TOOL_TYPE = "MODULEMANAGER";

		//modules already loaded
		private Hashtable loaded_modules = new Hashtable();
		//modules to be loaded
		private Hashtable tobeloaded_modules  = new Hashtable();

		/// <summary>
		/// Constructor
		/// </summary>
		public ModuleManagerImpl()
		{
		}

		/// <summary>
		/// Load all modules
		/// send load_successful event to this session
		/// </summary>
		/// <param name="modules">modules to be loaded</param>
		public void Load(IModule[] modules ) {
			// Throws NullReferenceException when modules is null. An empty array sends no event.
			if(modules.Length == 0) {
				return;
			}
			ArrayList loadedModuleNames = new ArrayList();
			for(int n = 0; n < modules.Length; n++) {
				IModule module = modules[n];
				//if load successful store it to the modules hash
				if(compareLoadAndAddModule(module) == true) {
					tobeloaded_modules.Add(
						module.Name,
						module);
					loadedModuleNames.Add(module.Name);
				}
			}
			if(tobeloaded_modules.Count > 0) {
				// A single event lists every new module name. The batch table is then cleared, so
				// GetLoadedModule only sees modules while the event is being sent.
				sendEvent(
					EVENT_ALLMODULES_LOADED,
					loadedModuleNames);
				clear();
			}
		}

		/// <summary>
		/// Load a specfied module
		/// sends a module loaded event to the session notifying it ONLY if loaded successfully
		/// </summary>
		/// <param name="module">module to be loaded</param>
		public void Load(IModule module ) 
		{
			//if all sucsessful-notify only
			if(compareLoadAndAddModule(module))
			{
				// Hashtable.Add throws on a duplicate key. That cannot happen here, because the
				// batch is cleared after each load and names are already checked against
				// loaded_modules.
				tobeloaded_modules.Add(module.Name,module);
				sendEvent(
					EVENT_MODULE_LOADED,
					module.Name);
				clear();
			}
		}

		/// <summary>
		/// Remove Specified Module
		/// </summary>
		/// <param name="name">name of module to be unloaded</param>
		public void UnloadModule(string name) 
		{
			if(loaded_modules.Contains(name))
			{
				// The event is sent while the module is still registered, so listeners can still
				// look it up by name.
				sendEvent(EVENT_MODULE_UNLOADED,name);
				loaded_modules.Remove(name);
			}
		}

		/// <summary>
		/// Return specified module
		/// </summary>
		/// <param name="name">module</param>
		/// <returns>
		/// IModule
		/// </returns>
		public IModule GetModule(string name)
		{
			// Null when the name is unknown.
			return loaded_modules[name] as IModule;
		}

		/// <summary>
		/// Return modules with specified name
		/// </summary>
		/// <param name="type">type name</param>
		/// <returns>
		/// Modules
		/// </returns>
		public IEnumerator GetModules(string type) 
		{
			return getModulesFromHash(type, loaded_modules);
		}

		/// <summary>
		/// Return the module loaded with specified name.If the module is not loaded
		/// <code>
		/// return null
		/// </code>
		/// </summary>
		/// <param name="name">module name</param>
		/// <returns>module</returns>
		/// <see cref="GetModule"/>
		public IModule GetLoadedModule(string name) {
			// Reads the current batch, not loaded_modules, so it returns non-null only during a
			// load notification.
			return tobeloaded_modules[name] as IModule;
		}

		/// <summary>
		/// Return the loaded modules with specified type
		/// </summary>
		/// <param name="type">type name</param>
		/// <returns>modules</returns>
		public IEnumerator GetLoadedModules(string type) 
		{
			return getModulesFromHash(type, tobeloaded_modules);
		}

		/// <summary>
		/// Retrieve the module providers from loaded modules 
		/// with specified type
		/// </summary>
		/// <param name="type">type name</param>
		/// <returns>A enumerator of IExtensionProvider</returns>
		public IEnumerator GetLoadedProviders(string type) {
			return getProvidersFromHash(type, tobeloaded_modules);
		}

		/// <summary>
		/// Check whether a module has been loaded if not registeres it in loaded modules
		/// </summary>
		/// <param name="module">module</param>
		/// <returns>true if the module has been newly registered</returns>
		private bool compareLoadAndAddModule(IModule module) 
		{
			bool ret = false;
			if(loaded_modules.Contains(module.Name)==false)
			{
				//add it into loaded modules of this manager
				loaded_modules.Add(module.Name,module);
				ret = true;
			}
			return ret;
		}

		/// <summary>
		/// Retrieve a enumeration of modules filtered by type from a hash
		/// </summary>
		/// <param name="type">filter type</param>
		/// <param name="targetHash">hash to be filtered</param>
		/// <returns></returns>
		private IEnumerator getModulesFromHash(string type, Hashtable targetHash) {
			IList result = new ArrayList();
			IDictionaryEnumerator e = targetHash.GetEnumerator();
			while(e.MoveNext()) {
				IModule module = e.Value as IModule;
				// A module listing the same type twice is added to the result twice.
				foreach(string supportedType in module.ProviderTypes) {
					if(supportedType.Equals(type)) {
						result.Add(module);
					}
				}
			}
			return result.GetEnumerator();
		}

		/// <summary>
		/// Retrieve providers within a specified module filtered by type from a hash
		/// </summary>
		/// <param name="type">filter type</param>
		/// <param name="targetHash">hash to be filtered</param>
		/// <returns></returns>
		private IEnumerator getProvidersFromHash(string type, Hashtable targetHash) {
			ArrayList result = new ArrayList();
			IDictionaryEnumerator e = targetHash.GetEnumerator();
			while(e.MoveNext()) {
				IModule module = e.Value as IModule;
				// Throws if an entry in the table is not an IModule, because module would be null.
				IExtensionProvider[] providers = module.GetExtensionProviders(type);
				if(providers != null
					&& providers.Length > 0) {
					result.AddRange(providers);
				}
			} 
			return result.GetEnumerator();
		}

		/// <summary>
		/// Send an event to a the module notification session
		/// </summary>
		/// <param name="id">id of event</param>
		/// <param name="parameters">parameters carried by event</param>
		private void sendEvent(int id, object parameters) {
			NotificationControllerAccess.GetInstance().SendNotification(
				new TgEvent(
						MODULE_MANAGER_CATEGORY, 
						id,
						parameters,
						TOOL_TYPE
				)
			);
		}

		/// <summary>
		/// Clear modules recently loaded 
		/// </summary>
		private void clear() {
			tobeloaded_modules.Clear();
		}
	}
}
