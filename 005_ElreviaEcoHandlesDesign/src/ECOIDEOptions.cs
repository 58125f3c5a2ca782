/*
 * Reads ECO settings from the current user's registry, under the IDE's base key, and decides
 * whether the current project is built before design-time work. One instance is created lazily and
 * kept in a static field. AutomaticCompile checks whether the project that owns the current module
 * needs building. If the AutoCompile value can't be read, it asks the user with a Yes/No dialog,
 * then either builds or posts a recommendation to the ECO message view. AutomaticHookup only reads
 * the AutoHookup flag.
 */
using Microsoft.Win32;

using Elrevia.Studio.ToolsAPI;
using System.Windows.Forms;

namespace Elrevia.Eco.Handles.Design
{
	internal class ECOIDEOptions
	{
		public ECOIDEOptions()
		{
		}

		/// <summary>
		/// Shared instance, set on the first call to get_ECOIDEOptions and returned from then on.
		/// </summary>
		static ECOIDEOptions options;

		/// <summary>The options the editors are shown with: one set for the IDE.</summary>
		internal static ECOIDEOptions get_ECOIDEOptions()
		{
			if (options == null)
				options = new ECOIDEOptions();
			return options;
		}
		#region ECO Project Check

		internal static bool ECOProjectLoaded()
		{
			IOTAModuleServices ms = (IOTAModuleServices) ElreviaIDE.GetService(typeof(IOTAModuleServices));
			IOTAModule module = ms.CurrentModule;
			IOTAModule project = module.GetOwnerModule(0);
			IOTAProjectBuilder build = ((IOTAProject) project).ProjectBuilder;
			return build.ShouldBuild;
		}

		internal static bool AutomaticCompile()
		{
			bool acompile;
			bool regkeyset = true;
			// Starts true, so the result is true when no build is needed or the user declines to
			// compile; only a failed build returns false.
			bool success = true;
			IOTAService srv = (IOTAService) ElreviaIDE.GetService(typeof(IOTAService));
			string REG_ECO_FOLDER = srv.BaseRegistryKey+@"\ECO\General";
			try
			{
				// The stored value must equal true.ToString(), "True". A missing key gives a null
				// from OpenSubKey, and that or a missing value throws here, so the catch marks the
				// setting as absent.
				acompile = (Registry.CurrentUser.OpenSubKey(REG_ECO_FOLDER).GetValue("AutoCompile").ToString() == true.ToString());
			}
			catch
			{
				regkeyset = false;
				acompile = false;
			}
			IOTAModuleServices ms = (IOTAModuleServices) ElreviaIDE.GetService(typeof(IOTAModuleServices));
			IOTAModule module = ms.CurrentModule;
			IOTAModule project = module.GetOwnerModule(0);
			IOTAProjectBuilder build = ((IOTAProject) project).ProjectBuilder;
			if ( build.ShouldBuild ) 
			{
				// The dialog appears only when the setting is absent. The answer isn't written
				// back, so the question comes again on the next call.
				if (!regkeyset)
				{
					DialogResult result = MessageBox.Show(HandlesDesignResources.GetString("sBinariesWrong"),HandlesDesignResources.GetString("sAutoCompileRecommended"), MessageBoxButtons.YesNo);
					acompile = (result == DialogResult.Yes);
				}
				if (acompile)
				{
					success = build.BuildProject(OTACompileMode.Make,false);
					if (! success)
					{
						Elrevia.Eco.Handles.Design.MessageHelper.AddMessage(HandlesDesignResources.GetString("sAutoCompileFailed"));
					}
				}
				else
				{
					Elrevia.Eco.Handles.Design.MessageHelper.AddMessage(HandlesDesignResources.GetString("sAutoCompileRecommended"));
				}
			}
			return success;
		}

		internal static bool AutomaticHookup()
		{
			bool ahook;
			IOTAService srv = (IOTAService) ElreviaIDE.GetService(typeof(IOTAService));
			string REG_ECO_FOLDER = srv.BaseRegistryKey+@"\ECO\General";
			ahook = false;
			try
			{
				// A missing key or value throws into the empty catch and leaves ahook false.
				ahook = Registry.CurrentUser.OpenSubKey(REG_ECO_FOLDER).GetValue("AutoHookup").ToString() == true.ToString();
			}
			catch
			{
			}
			return ahook;
		}
		#endregion
	}
}
