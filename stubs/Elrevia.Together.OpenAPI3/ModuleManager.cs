// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), module-manager namespaces: the
// module manager is implemented by the platform plug-in (048's ModuleManagerImpl), which publishes it in
// ModuleManagerAccess; this holds the interfaces and the holder only.
using System.Collections;
using Elrevia.Together.OpenAPI3.Resources;

namespace Elrevia.Together.OpenAPI3.ModuleManager
{
	public interface IModuleManager
	{
		/// <summary>The extension providers of the given type of the modules being loaded.</summary>
		IEnumerator GetLoadedProviders(string type);
	}

	public class ModuleManagerAccess
	{
		public static IModuleManager Manager { get; set; }
	}
}

namespace Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider
{
	public interface IResourceExtensionProvider
	{
		ResourceInfo[] Resources { get; }
	}
}
