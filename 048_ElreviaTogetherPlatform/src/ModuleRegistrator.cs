using System.Collections;

using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.Actions;

namespace Elrevia.Together.Platform
{
	/// <summary>
	/// Summary description for ModuleRegistrator.
	/// </summary>
	public class ModuleRegistrator
	{		
		/// <summary>
		/// Builds a fresh list of new module instances on every call, so callers never share
		/// instances between calls.
		/// </summary>
		static internal IList GetModules() {
			ArrayList list = new ArrayList();
			list.Add(new Elrevia.Together.Actions.ActionsModule());
			list.Add(new Elrevia.Together.ModelBasics.ModelBasicsModule());
			list.Add(new Elrevia.Together.DiagramBasics.DiagramBasicsModule());			
			list.Add(new Elrevia.Together.DiagramClass.DiagramModule());
			list.Add(new Elrevia.Together.DiagramExtensions.DiagramModule());
			list.Add(new Elrevia.Together.HyperLinks.HyperlinkModule());
			list.Add(new Elrevia.Together.XMIExchange.XMIModule());			
			list.Add(new Elrevia.Together.XMLExport.XMLExportModule());
			list.Add(new Elrevia.Together.ModelView.ModelViewModule());
			list.Add(new Elrevia.Together.DesignPatterns.PatternModule());
			return list;
		}
	}

	/// <summary>
	/// Summary description for StartupModuleRegistrator.
	/// </summary>
	public class StartupModuleRegistrator
	{		
		/// <summary>
		/// Setup mode uses only four modules, each built with the true flag, and
		/// RegisterModuleActions walks this list rather than the full one.
		/// </summary>
		static internal IList GetModules() {
			//customize modules for startup setup here
			ArrayList list = new ArrayList();
			// The actions module comes first, so its action groups, actions and infos are
			// registered ahead of the diagram modules' ones.
			ActionsModule objActionsModule = new ActionsModule(true);
			list.Add(objActionsModule);
			list.Add(new Elrevia.Together.DiagramBasics.DiagramBasicsModule(true));
			list.Add(new Elrevia.Together.DiagramClass.DiagramModule(true));			
			list.Add(new Elrevia.Together.DesignPatterns.PatternModule(true));

			return list;
		}
	}
}
