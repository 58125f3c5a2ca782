// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), configuration namespace: the
// options service and the plug-in's directories. Both are implemented by the plug-ins (032's ConfigImpl,
// 048's PluginConfig), which publish them here; this holds the interfaces and the holders, and the
// plug-in's installation directory, which whoever plays the host sets.
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace Elrevia.Together.OpenAPI3.Config
{
	public interface IConfig
	{
		IConfigLevel getDefaultLevel();
		IConfigLevel getProjectLevel(string sProjectName);
		IConfigLevel getDiagramLevel(string sDgrFQName);
		IConfigLevel getExModuleLevel(string sModuleName);
		Control getOptionPage(uint nPageCode);
		void SaveAll();
	}

	public interface IConfigLevel
	{
		IConfigOption getOption(string sName);
		StringEnumerator getOptionNames();
		void Save();
	}

	public interface IConfigOption
	{
		string Name { get; }
		string Category { get; }
		string SubCategory { get; }
		string DisplayName { get; }
		System.Type Type { get; }
		string Description { get; }
		bool IsReadOnly { get; }
		bool IsBrowsable { get; }
		object DefaultValue { get; }
		object Value { get; }
		int ValueAsInteger { get; }
		string ValueAsString { get; }
		bool ValueAsBoolean { get; }
		float ValueAsFloat { get; }
		Font ValueAsFont { get; }
		void SetValue(object objNewValue);
	}

	public class ConfigAccess
	{
		private static IConfig s_instance;

		public static IConfig getInstance() { return s_instance; }

		public static void setInstance(IConfig objInstance) { s_instance = objInstance; }
	}

	public enum PluginConfigDirectory
	{
		PLUGIN_DIR,
		PLUGIN_CONFIG_HOME,
		/// <summary>The options' directory (032's TgNet.config) is the plug-in's Config directory.</summary>
		CONFIG = PLUGIN_CONFIG_HOME,
		PLATFORM_CONFIG_HOME,
		PLUGIN_INTEGRATION_MODEL_DIR,
		PLUGIN_MODULE_DIR,
		PLUGIN_GENDOC_DIR,
		/// <summary>The design patterns' directory: the registries, the templets, the code
		/// templates; the other names are its names in the design-patterns plug-in (031).</summary>
		PLUGIN_DESIGN_PATTERNS_DIR,
		UserHome = PLUGIN_DESIGN_PATTERNS_DIR,
		userConfig = PLUGIN_DESIGN_PATTERNS_DIR,
		PLUGIN_FOLDER = PLUGIN_DESIGN_PATTERNS_DIR,
	}

	public interface IPluginConfig
	{
		string getDirectory(PluginConfigDirectory enKind);
	}

	/// <summary>
	/// Callers reach the plug-in's directories through the holder (getInstance().getDirectory), which
	/// hands them to the IPluginConfig the plug-in published with setInstance.
	/// </summary>
	public class PluginConfigAccess
	{
		private static readonly PluginConfigAccess s_access = new PluginConfigAccess();
		private static IPluginConfig s_config;

		public static PluginConfigAccess getInstance() { return s_access; }

		public static void setInstance(IPluginConfig objConfig) { s_config = objConfig; }

		public string getDirectory(PluginConfigDirectory enKind) { return s_config.getDirectory(enKind); }

		/// <summary>Where the plug-in is installed: the directory whoever plays the host installed it in
		/// (InstallationDirectory), else the directory of the program.</summary>
		public static string GetInstallationDirectory()
		{
			return InstallationDirectory ?? System.AppDomain.CurrentDomain.BaseDirectory;
		}

		public static string InstallationDirectory { get; set; }
	}
}
