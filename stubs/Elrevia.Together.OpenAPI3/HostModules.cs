// Stand-ins for the modelling host's own modules that the platform plug-in (048's TgNETPlatform) creates
// and starts: modules that register no extension providers here (model basics, diagram
// extensions, hyperlinks, XML export, the model view), the class diagrams' module (classes, interfaces
// and packages drawn through 008's object viewmap), the model view's starter, the selection module's
// window pool (its controller is in Selection.cs), the model-support listener, the design model's
// synchronizer, and the add-in's state in the IDE (Extensibility), which unloads the modules the module
// manager loaded when the add-in is unloaded.
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.ModelBasics
{
	public class ModelBasicsModule : BaseModule
	{
		public ModelBasicsModule() : base("Module.ModelBasics")
		{
		}
	}
}

namespace Elrevia.Together.DiagramClass
{
	/// <summary>The host's class diagrams draw classes, interfaces and packages in the plainest shape,
	/// through 008's object viewmap (the diagram module beside it, loaded by name), so that links
	/// between them are drawn too.</summary>
	public class DiagramModule : BaseModule
	{
		public DiagramModule() : this(false)
		{
		}

		public DiagramModule(bool blnSetupMode) : base("Module.Diagram.Class")
		{
			if (blnSetupMode)
				return;
			DiagramExtensionProvider provider = new DiagramExtensionProvider();
			registerExtensionProvider("Module.ExtType.Diagram", provider);
			IViewmap viewmap = (IViewmap)Activator.CreateInstance(Type.GetType("Elrevia.Together.DiagramBasics.Viewmap.ObjectViewmap, Elrevia.Together.DiagramBasics", true));
			foreach (string metaclass in new[] { "Class", "Interface", "Package" })
				provider.addViewmap(new DiagramFacilityDescription(metaclass, new[] { "Class Diagram" }), viewmap);
		}
	}
}

namespace Elrevia.Together.DiagramExtensions
{
	public class DiagramModule : BaseModule
	{
		public DiagramModule() : base("Module.Diagram.Extensions")
		{
		}
	}
}

namespace Elrevia.Together.HyperLinks
{
	public class HyperlinkModule : BaseModule
	{
		public HyperlinkModule() : base("Module.HyperLinks")
		{
		}
	}
}

namespace Elrevia.Together.XMLExport
{
	public class XMLExportModule : BaseModule
	{
		public XMLExportModule() : base("Module.XMLExport")
		{
		}
	}
}

namespace Elrevia.Together.ModelView
{
	public class ModelViewModule : BaseModule
	{
		public ModelViewModule() : base("Module.ModelView")
		{
		}
	}

	/// <summary>The model tree is the holder's own (ModelViewAccess): nothing more to start.</summary>
	public class ModelViewStarter
	{
		public static void Startup()
		{
		}
	}
}

namespace Elrevia.Together.Core.Selection
{
	public class WindowPool
	{
	}
}

namespace Elrevia.Together.Core.UI.ModelSupport
{
	public class MdlSupportListener
	{
	}
}

namespace Elrevia.Together.DesignModel.DSModel.TgSupport
{
	/// <summary>Keeps the model of the projects with model support in step with them: the model is read
	/// anew.</summary>
	public class Synchronizer
	{
		private static Synchronizer s_instance;

		public Synchronizer() { s_instance = this; }

		public static Synchronizer getInstance() { return s_instance; }

		public void Synchronize()
		{
			if (ModelAccess.getInstance() != null)
				ModelAccess.getInstance().ForceTotalUpdate();
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Extensibility
{
	/// <summary>The add-in's state in the IDE, which whoever plays the IDE sets when it loads the add-in.
	/// The host follows the module manager's events (category 12: a module loaded, message 1, all loaded,
	/// 2, one unloaded, 3); when the add-in is unloaded, each module still loaded is unloaded.</summary>
	public class Extensibility : EventListener
	{
		private static readonly ArrayList s_modules = new ArrayList();
		private static bool s_loaded;

		static Extensibility()
		{
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, new Extensibility());
		}

		public static bool IsLoaded
		{
			get { return s_loaded; }
			set
			{
				s_loaded = value;
				if (!value)
					foreach (string name in s_modules.ToArray())
						ModuleManagerAccess.Manager.UnloadModule(name);
			}
		}

		public int Notify(TgEvent objEvent)
		{
			if (objEvent.Message == 1)
				s_modules.Add(objEvent.Parameters);
			else if (objEvent.Message == 2)
				s_modules.AddRange((ICollection)objEvent.Parameters);
			else if (objEvent.Message == 3)
				s_modules.Remove(objEvent.Parameters);
			return 1;
		}
	}
}
