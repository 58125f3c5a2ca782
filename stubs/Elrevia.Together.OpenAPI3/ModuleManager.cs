// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), module-manager namespaces: the
// module manager is implemented by the platform plug-in (048's ModuleManagerImpl), which publishes it in
// ModuleManagerAccess; this holds the interfaces (of the manager, the modules and their extension
// providers) and the holder only.
using System.Collections;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	public interface IModuleManager
	{
		/// <summary>The extension providers of the given type of the modules being loaded.</summary>
		IEnumerator GetLoadedProviders(string type);
		/// <summary>Loads the modules: their providers join those of the modules loaded before.</summary>
		void Load(IModule[] modules);
		/// <summary>A loaded module by name; null when none is.</summary>
		IModule GetModule(string name);
		void UnloadModule(string name);
	}

	public class ModuleManagerAccess
	{
		public static IModuleManager Manager { get; set; }
	}

	/// <summary>A module: the extension providers it registered, by type.</summary>
	public interface IModule
	{
		string Name { get; }
		/// <summary>The provider types the module registered, in the order it registered them.</summary>
		string[] ProviderTypes { get; }
		IExtensionProvider[] GetExtensionProviders(string sType);
	}

	public interface IExtensionProvider
	{
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider
{
	public interface IResourceExtensionProvider
	{
		ResourceInfo[] Resources { get; }
	}

	public interface IActionExtensionProvider : IExtensionProvider
	{
		IAction[] Actions { get; }
		ActionGroup[] ActionGroups { get; }
		ActionInfo[] ActionInfos { get; }
	}
}
