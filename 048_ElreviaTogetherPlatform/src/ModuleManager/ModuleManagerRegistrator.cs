using System;
using System.Collections;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.ModelBasics;
using Elrevia.Together.DiagramClass;
using Elrevia.Together.ModelBasics.Actions;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.ModelView;
using Elrevia.Together.Actions;
using Elrevia.Together.HyperLinks;
using Elrevia.Together.XMIExchange;
using Elrevia.Together.XMLExport;

namespace Elrevia.Together.Platform.ModuleManager
{
	/// <summary>
	/// Summary description for ModulePlugin.
	/// </summary>
	internal class ModuleManagerRegistrator
	{
		/// <summary>
		/// Registing module manager
		/// </summary>
		public static void registerModuleManager() 
		{
			// Replaces any existing manager, so modules loaded into an earlier one are no longer
			// reachable through ModuleManagerAccess.
			Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager = new ModuleManagerImpl();
		}

		/// <summary>
		/// Loads all modules into the module manager
		/// </summary>
		public static void registerModules() 
		{
			//construct the modules from module registrator
			IList moduleList = ModuleRegistrator.GetModules();
			//construct a array from list
			IModule[] modules = new IModule[moduleList.Count];
			//copy list to array
			moduleList.CopyTo(modules,0);

			//load module to module manager
			Elrevia.Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.Load(modules);
		}//end registerModules
	}
}
