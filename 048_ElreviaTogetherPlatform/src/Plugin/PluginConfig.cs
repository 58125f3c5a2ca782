/*
 * Maps each plugin directory kind to a path under one installation directory, which is fetched
 * from PluginConfigAccess on first use and cached. Config home, platform config home, modules,
 * GenDoc and patterns each append a fixed subfolder to PLUGIN_DIR. The integration model folder
 * sits one level deeper, under the platform config home.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Elrevia.Together.OpenAPI3.Config;

namespace Elrevia.Together.Platform.Plugin
{
	/// <summary>
	/// Together.NET module and platform framework specific concept: Plugin-Config
	/// </summary>
	internal class PluginConfig: IPluginConfig
	{
		private string g_PluginInstallationDir = null;

		public PluginConfig()
		{}	

		public string getDirectory(PluginConfigDirectory enKind) 
		{
			string sResult = null;

			switch(enKind) 
			{
			
			case PluginConfigDirectory.PLUGIN_CONFIG_HOME:
			case PluginConfigDirectory.PLATFORM_CONFIG_HOME:
			{
				sResult = getDirectory(PluginConfigDirectory.PLUGIN_DIR)+"\\Config";
				break;
			}

			case PluginConfigDirectory.PLUGIN_DIR:
				sResult= GetInstallationDirectory();
				break;

			case PluginConfigDirectory.PLUGIN_INTEGRATION_MODEL_DIR:
				// Lies in the platform's config home. Any unlisted kind returns null.
				string sDir = getDirectory(PluginConfigDirectory.PLATFORM_CONFIG_HOME);
				if(sDir != null)
				{
					sResult = sDir+"\\TgModel";
				}
				break;

			case PluginConfigDirectory.PLUGIN_MODULE_DIR:
			{
				sResult = getDirectory(PluginConfigDirectory.PLUGIN_DIR)+"\\Modules";
				break;
			}

			case PluginConfigDirectory.PLUGIN_GENDOC_DIR:
			{
				sResult = getDirectory(PluginConfigDirectory.PLUGIN_DIR)+"\\GenDoc";
				break;
			}

			case PluginConfigDirectory.PLUGIN_DESIGN_PATTERNS_DIR:
			{
				sResult = getDirectory(PluginConfigDirectory.PLUGIN_DIR)+"\\Patterns";
			    break;
		    }
			}//end sw

			if(sResult!=null) 
			{
				// Only one trailing backslash is removed. For an installation directory of D:\Tg\,
				// PLUGIN_DIR yields D:\Tg, and PLUGIN_CONFIG_HOME then yields D:\Tg\Config because
				// it builds on that trimmed result.
				if(sResult.EndsWith("\\")) 
				{
					sResult=sResult.Substring(0,sResult.Length-1);
				}
			}
			return sResult;
		}//end getDirectory

		public string GetInstallationDirectory() 
		{
			// A null result from PluginConfigAccess is not cached, so the lookup is tried again on
			// the next call.
			if(g_PluginInstallationDir == null) 
			{
				g_PluginInstallationDir = PluginConfigAccess.GetInstallationDirectory();
			}//end if
			return g_PluginInstallationDir;
		}
	}//end PluginConfig
}
