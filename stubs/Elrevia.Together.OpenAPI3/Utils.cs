// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), small namespaces: colour strings
// (Utils), the values properties take (Properties), the IDE core and the model view (holders of the
// host's IDE helper and model tree, which answer as a host with no source control and no tree window
// does).
using System.Drawing;
using System.Globalization;

namespace Elrevia.Together.OpenAPI3.Utils
{
	/// <summary>Colours as the model stores them: "#RRGGBB".</summary>
	public class ColorUtils
	{
		/// <summary>Color.Empty for a null or empty string.</summary>
		public static Color getColorFromString(string sColor)
		{
			if (sColor == null || sColor.Length == 0)
				return Color.Empty;
			return Color.FromArgb(int.Parse(sColor.TrimStart('#'), NumberStyles.HexNumber) | unchecked((int)0xFF000000));
		}

		public static string getColorString(Color color)
		{
			return "#" + (color.ToArgb() & 0xFFFFFF).ToString("X6");
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Properties
{
	/// <summary>Values of the stereotype properties.</summary>
	public class PropertiesValue
	{
		public class ObjectStereotype
		{
			public const string ACTOR = "actor";
			public const string BOUNDARY = "boundary";
			public const string CONTROL = "control";
			public const string ENTITY = "entity";
			public const string WORKER = "worker";
			public const string CASEWORKER = "case worker";
		}

		public class LinkStereotype
		{
			public const string SUPPORTS = "supports";
		}

		/// <summary>Visibility values: the access codes the model keeps ("0" public).</summary>
		public class VisibilityType
		{
			public const string PUBLIC = "0";
		}

		public class ForkJoinOrientation
		{
			public const string VERTICAL = "vertical";
		}
	}
}

namespace Elrevia.Together.OpenAPI3.IDECore
{
	public interface IIdeHelper
	{
		/// <summary>Makes the project of the entity writable; true when it is.</summary>
		bool CheckOutProjectFor(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity);
		void ShowModelExplorer(bool bActivate);
		void ShowHelpTopicFromKeyword(string sKeyword);
	}

	/// <summary>A pane of the IDE's output window.</summary>
	public interface IIdeOutputPane
	{
		void OutputText(string sText, bool bActivate);
	}

	public interface IIdeOutput
	{
		IIdeOutputPane DefaultPane { get; }
	}

	public class IdeCoreAccess
	{
		public static IIdeHelper IdeHelper { get; } = new HostIdeHelper();

		/// <summary>The IDE's project group (IDEProjects.cs).</summary>
		public static Project.IIdeProjectGroup ProjectGroup { get; } = new Project.IdeProjectGroup();

		/// <summary>The IDE's output window: its default pane keeps the lines written to it
		/// (Lines) and shows them on the console.</summary>
		public static IIdeOutput IdeOutput { get; } = new HostOutput();

		private class HostOutput : IIdeOutput, IIdeOutputPane
		{
			public IIdeOutputPane DefaultPane { get { return this; } }

			public void OutputText(string sText, bool bActivate)
			{
				Lines.Add(sText);
				System.Console.WriteLine(sText);
			}
		}

		public static System.Collections.ArrayList Lines { get; } = new System.Collections.ArrayList();

		/// <summary>A host without source control: every project is writable; there is no model
		/// explorer window to show.</summary>
		private class HostIdeHelper : IIdeHelper
		{
			public bool CheckOutProjectFor(Elrevia.Together.OpenAPI3.Model.Elements.Entity objEntity) { return true; }
			public void ShowModelExplorer(bool bActivate) { }
			/// <summary>There is no help system to show a topic in.</summary>
			public void ShowHelpTopicFromKeyword(string sKeyword) { }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.ModelView
{
	public interface IModelView
	{
		void SelectElement(int nElementId, bool bShow);
		/// <summary>The tree is built anew from the model (nothing is selected).</summary>
		void RebuildTree();
	}

	/// <summary>The host's model tree: it holds the element selected last.</summary>
	public class ModelViewAccess
	{
		private static IModelView s_view = new ModelView();

		public static IModelView GetInstance() { return s_view; }

		/// <summary>The id of the element selected last in the model tree.</summary>
		internal static int SelectedElementId { get { return s_view is ModelView ? ((ModelView)s_view).SelectedElementId : 0; } }

		private class ModelView : IModelView
		{
			public void SelectElement(int nElementId, bool bShow) { SelectedElementId = nElementId; }
			public void RebuildTree() { SelectedElementId = 0; }

			internal int SelectedElementId { get; private set; }
		}
	}
}
