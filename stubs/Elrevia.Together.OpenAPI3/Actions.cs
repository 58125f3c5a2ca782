// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), actions namespaces: the actions
// that modules register (AbstractAction, the base they derive from), the registry that holds them with
// their groups and infos, the contexts they are applied in, and the toolbox's selected action. The
// contexts are made from the host's active diagram: its selected elements are the subjects.
using System;
using System.Collections;
using System.Reflection;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.OpenAPI3.Actions
{
	public enum ActionKind
	{
		MODIFY_MODEL_EXISTING_ELEMENTS,
		CREATE_SUBJECT,
		CREATE_RELATION,
		NODE_CREATION,
		LINK_CREATION,
		CLICK,
		GRIP,
		OPEN,
		WIZARD,
		DYNAMIC_SUBMENU,
	}

	public enum ActionUseArea
	{
		DIAGRAM,
		DIAGRAM_MENU,
		DIAGRAM_TOOL_BAR,
		PALETTE,
		TRAY_GUI,
		MenuArea,
		InvokingToolbar,
		DiagramPopupMenu,
		MAIN_MENU,
		CONTEXT_MENU,
		TEXT_EDITOR,
		DIAGRAM_WINDOW,
		OBJECT_TREE,
		TOOLBAR,
		MODELTREE,
		DIAGRAM_AREA,
	}

	/// <summary>An action's texts and icons: resource ids by kind.</summary>
	public class UIResourceDescriptor : Hashtable
	{
		public void SetResourceID(ActionUIResource enKind, string sResourceId) { this[enKind] = sResourceId; }
	}

	public enum ActionUIResource
	{
		TEXT,
		TEXT_TOOL_BAR,
		TOOLTIP_TOOL_BAR,
		ICON_16X16,
		ICON_24X24,
		CREATION_TOOL,
		TOOLBAR_ICON16,
		OBJECTTREE_AND_PROPERTIES_ICON16,
		MENU_TEXT,
		ON_DIAGRAM_ICON,
		ON_DIAGRAM_TEXT,
		TOOLBAR_TEXT,
		PROP_TEXT,
		TOOLTIP_TEXT,
		TOOLBAR_ICON_NAME,
	}

	public interface IActionGroup
	{
		string Id { get; }
	}

	/// <summary>The metaclasses an action (by id) is offered on.</summary>
	public interface IActionInfo
	{
		string ActionId { get; }
		string[] Metaclasses { get; }
	}

	public interface IActionContext
	{
		/// <summary>The first subject, or the diagram when nothing is selected.</summary>
		Element Subject { get; }
		ElementEnumeration Subjects { get; }
		/// <summary>The diagram the context is in (parameter "$diagram" when given).</summary>
		ReferenceCollection Diagram { get; }
		/// <summary>The template of the element to create (parameter "$template").</summary>
		Entity Template { get; }
		ActionUseArea UseArea { get; }
		object GetParameter(string sName);
	}

	public interface IAction
	{
		string Id { get; }
		ActionKind Kind { get; }
		bool IsApplicable(IActionContext objContext);
		bool CanApply(IActionContext objContext);
		bool Apply(IActionContext objContext);
		bool CanAcceptParticipant(IActionContext objContext, Element objParticipant, string sRole);
	}

}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	public abstract class AbstractAction : IAction
	{
		/// <summary>What an action is: its id, kind, texts and icons, where it is offered and its
		/// keyboard shortcut.</summary>
		public class ActionInitializer
		{
			public ActionInitializer()
			{
				UIDescriptor = new UIResourceDescriptor();
				UseAreas = new ArrayList();
				Subjects = new ArrayList();
				Diagrams = new ArrayList();
			}

			public string Id { get; set; }
			public ActionKind Kind { get; set; }
			public UIResourceDescriptor UIDescriptor { get; private set; }
			public ArrayList UseAreas { get; private set; }
			/// <summary>The metaclasses the action is offered on; empty for any.</summary>
			public ArrayList Subjects { get; private set; }
			/// <summary>The diagram metaclasses the action is offered in; empty for any.</summary>
			public ArrayList Diagrams { get; private set; }
			public int MenuPriority { get; set; }
			public int ToolbarPriority { get; set; }
			public int ShortcutCode { get; set; }
		}

		protected Assembly m_ResourceAssembly;
		protected string m_sMenuGroupName;
		protected string m_sToolbarGroupName;
		private ActionInitializer m_initializer = new ActionInitializer();

		protected AbstractAction()
		{
			FillInitializer(m_initializer);
		}

		/// <summary>An action made without an initializer fills the one it has.</summary>
		protected virtual void FillInitializer(ActionInitializer objInitializer)
		{
		}

		/// <summary>Asked for a text or icon of the action by the host's menus, which this stand-in
		/// does not build.</summary>
		public event OnGetUIResourceHandler OnGetUIResource;

		protected AbstractAction(ActionInitializer objInitializer)
		{
			m_initializer = objInitializer;
		}

		protected AbstractAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroupName, string sToolbarGroupName) : this(objInitializer)
		{
			m_ResourceAssembly = objAssembly;
			m_sMenuGroupName = sMenuGroupName;
			m_sToolbarGroupName = sToolbarGroupName;
		}

		public string Id { get { return m_initializer.Id; } }
		public ActionKind Kind { get { return m_initializer.Kind; } }
		public ActionInitializer Initializer { get { return m_initializer; } }

		public bool IsApplicable(IActionContext objContext) { return DoIsApplicable(objContext); }
		public bool CanApply(IActionContext objContext) { return DoCanApply(objContext); }
		public bool Apply(IActionContext objContext) { return DoApply(objContext); }
		public bool CanAcceptParticipant(IActionContext objContext, Element objParticipant, string sRole) { return DoCanAcceptParticipant(objContext, objParticipant, sRole); }

		/// <summary>A context with a subject, one subject unless the action takes several, each
		/// of a metaclass the action is offered on (by its initializer's subjects and by the
		/// registry's infos for its id, when there are any: an info naming the diagram's metaclass
		/// offers the action on anything in that diagram), in a diagram it is offered in.</summary>
		protected bool StandardIsApplicable(IActionContext objContext)
		{
			if (objContext == null || objContext.Subject == null)
				return false;
			if (m_initializer.Diagrams.Count > 0 && (objContext.Diagram == null || !m_initializer.Diagrams.Contains(objContext.Diagram.getUniqueName().getMetaclass())))
				return false;
			int nCount = 0;
			ElementEnumeration subjects = objContext.Subjects;
			while (subjects != null && subjects.hasMoreElements())
			{
				Element subject = subjects.next();
				nCount++;
				if (!IsOfferedOn(subject.getPropertyValue("$metaclass"), objContext.Diagram))
					return false;
			}
			return nCount == 0 ? IsOfferedOn(objContext.Subject.getPropertyValue("$metaclass"), objContext.Diagram) : nCount == 1 || DoCanProcessSeveralSubjects();
		}

		private bool IsOfferedOn(string sMetaclass, ReferenceCollection objDiagram)
		{
			if (m_initializer.Subjects.Count > 0 && !m_initializer.Subjects.Contains(sMetaclass))
				return false;
			IList metaclasses = ActionsAccess.ActionRegistry == null ? null : ActionsAccess.ActionRegistry.GetInfoMetaclasses(Id);
			return metaclasses == null || metaclasses.Contains(sMetaclass) || objDiagram != null && metaclasses.Contains(objDiagram.getUniqueName().getMetaclass());
		}

		protected virtual bool DoIsApplicable(IActionContext objContext) { return StandardIsApplicable(objContext); }
		protected virtual bool DoCanApply(IActionContext objContext) { return IsApplicable(objContext); }
		protected abstract bool DoApply(IActionContext objContext);
		protected virtual bool DoCanProcessSeveralSubjects() { return false; }
		protected virtual bool DoCanAcceptParticipant(IActionContext objContext, Element objParticipant, string sRole) { return false; }

		protected virtual IActionGroup DoGetMenuGroup()
		{
			return m_sMenuGroupName == null ? null : ActionsAccess.ActionRegistry.GetGroup(m_sMenuGroupName);
		}

		protected virtual IActionGroup DoGetToolbarGroup()
		{
			return m_sToolbarGroupName == null ? null : ActionsAccess.ActionRegistry.GetGroup(m_sToolbarGroupName);
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions
{

	public delegate object OnGetUIResourceHandler(IAction objAction, ActionUIResource enResource);

	/// <summary>An action whose submenu holds the actions it gives for the context; the host here
	/// builds no submenus, so it asks for none.</summary>
	public interface IDynamicAction
	{
	}

	public interface IActionRegistry
	{
		IAction GetAction(string sId);
		/// <summary>The actions of this shortcut offered in this area.</summary>
		IAction[] GetActions(int nShortcut, ActionUseArea enArea);
		IActionGroup GetGroup(string sId);
		/// <summary>The metaclasses the infos for this action id name; null when there is no info.</summary>
		IList GetInfoMetaclasses(string sId);
		void AddActionGroup(IActionGroup objGroup);
		void AddAction(IAction objAction);
		void AddActionInfo(IActionInfo objInfo);
	}

	public interface IActionContextCreator
	{
		IActionContext CreateContext(ActionUseArea enArea);
		IActionContext CreateDiagramContextForToolbox(ReferenceCollection objDiagram);
		void AddContextParameters(IActionContext objContext, Hashtable objParameters);
	}

	public interface IToolboxPane
	{
		void Reset();
	}

	public interface IToolboxManager
	{
		IAction SelectedAction { get; }
		IToolboxPane SelectedPane { get; }
		void ActionCompleted();
	}

	public class ActionsAccess
	{
		public static IActionRegistry ActionRegistry { get; set; }
		public static IActionContextCreator ContextCreator { get; set; }
		public static IToolboxManager ToolboxManager { get; set; }
	}

	/// <summary>The host's action registry: the actions, groups and infos of the action extension
	/// providers it is given.</summary>
	public class ActionRegistry : IActionRegistry
	{
		private readonly Hashtable m_actions = new Hashtable();
		private readonly Hashtable m_groups = new Hashtable();
		private readonly Hashtable m_infos = new Hashtable();

		public void Register(ActionExtensionProvider objProvider)
		{
			foreach (IAction action in objProvider.Actions)
				AddAction(action);
			foreach (ActionGroup group in objProvider.ActionGroups)
				AddActionGroup(group);
			foreach (ActionInfo info in objProvider.ActionInfos)
				AddActionInfo(info);
		}

		public void AddAction(IAction objAction) { m_actions[objAction.Id] = objAction; }

		public void AddActionGroup(IActionGroup objGroup) { m_groups[objGroup.Id] = objGroup; }

		public void AddActionInfo(IActionInfo objInfo)
		{
			ArrayList metaclasses = m_infos[objInfo.ActionId] as ArrayList;
			if (metaclasses == null)
				m_infos[objInfo.ActionId] = metaclasses = new ArrayList();
			metaclasses.AddRange(objInfo.Metaclasses);
		}

		public IAction GetAction(string sId) { return sId == null ? null : m_actions[sId] as IAction; }

		public IAction[] GetActions(int nShortcut, ActionUseArea enArea)
		{
			ArrayList found = new ArrayList();
			foreach (IAction action in m_actions.Values)
			{
				AbstractAction abstractAction = action as AbstractAction;
				if (abstractAction != null && abstractAction.Initializer.ShortcutCode == nShortcut && nShortcut != 0)
					found.Add(action);
			}
			return (IAction[])found.ToArray(typeof(IAction));
		}

		public IActionGroup GetGroup(string sId) { return sId == null ? null : m_groups[sId] as IActionGroup; }

		public IList GetInfoMetaclasses(string sId) { return sId == null ? null : m_infos[sId] as IList; }
	}

	/// <summary>The host's context creator: a context's subjects are the model elements of the
	/// active diagram's selected elements (the diagram itself when none is selected); outside the
	/// diagram's areas, the element selected in the model tree.</summary>
	public class ActionContextCreator : IActionContextCreator
	{
		public IActionContext CreateContext(ActionUseArea enArea)
		{
			ArrayList subjects = new ArrayList();
			Element selection = ModelAccess.getInstance() == null ? null : ModelAccess.getInstance().findElement(ModelView.ModelViewAccess.SelectedElementId);
			if (enArea > ActionUseArea.PALETTE && enArea != ActionUseArea.DiagramPopupMenu && enArea != ActionUseArea.DIAGRAM_AREA && selection != null)
				return new ActionContext(enArea, new ArrayList { selection }, null);
			IDiagram diagram = DiagramManagerAccess.Manager == null ? null : DiagramManagerAccess.Manager.ActiveDiagram;
			IEnumerator selected = diagram == null ? null : diagram.DiagramSelection.SelectedEnumerator;
			while (selected != null && selected.MoveNext())
				subjects.Add(((IDiagramElement)selected.Current).ElementReference);
			return new ActionContext(enArea, subjects, diagram == null ? null : diagram.DiagramReference);
		}

		public IActionContext CreateDiagramContextForToolbox(ReferenceCollection objDiagram)
		{
			return new ActionContext(ActionUseArea.PALETTE, new ArrayList(), objDiagram);
		}

		public void AddContextParameters(IActionContext objContext, Hashtable objParameters)
		{
			foreach (DictionaryEntry entry in objParameters)
				((ActionContext)objContext).Parameters[entry.Key] = entry.Value;
		}

		private class ActionContext : IActionContext
		{
			private readonly ArrayList m_subjects;
			private readonly ReferenceCollection m_diagram;

			internal ActionContext(ActionUseArea enArea, ArrayList subjects, ReferenceCollection objDiagram)
			{
				UseArea = enArea;
				m_subjects = subjects;
				m_diagram = objDiagram;
				Parameters = new Hashtable();
			}

			internal Hashtable Parameters { get; private set; }
			public ActionUseArea UseArea { get; private set; }
			public Element Subject { get { return m_subjects.Count > 0 ? (Element)m_subjects[0] : m_diagram; } }
			public ElementEnumeration Subjects { get { return new ElementEnumeration(m_subjects); } }
			public ReferenceCollection Diagram { get { return Parameters["$diagram"] as ReferenceCollection ?? m_diagram; } }
			public Entity Template { get { return Parameters["$template"] as Entity; } }
			public object GetParameter(string sName) { return Parameters[sName]; }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Actions.Utils
{
	/// <summary>The metaclasses an action (by id) is offered on.</summary>
	public class ActionInfo : IActionInfo
	{
		public ActionInfo(string sActionId, string[] metaclasses, string sStereotype)
		{
			ActionId = sActionId;
			Metaclasses = metaclasses;
		}

		public ActionInfo(string sActionId, string sMetaclass, string sStereotype) : this(sActionId, new string[] { sMetaclass }, sStereotype)
		{
		}

		public ActionInfo(string sActionId, string[] metaclasses) : this(sActionId, metaclasses, null)
		{
		}

		public ActionInfo(string sActionId, string sMetaclass) : this(sActionId, sMetaclass, null)
		{
		}

		public string ActionId { get; private set; }
		public string[] Metaclasses { get; private set; }
	}

	/// <summary>A menu or toolbar group of actions, known by its id (its priority, submenu text and
	/// parent group are for the host's menus, which this stand-in does not build).</summary>
	public class ActionGroup : IActionGroup
	{
		public ActionGroup(string sId, int nPriority) : this(sId, nPriority, false, null, null, null)
		{
		}

		public ActionGroup(string sId, int nPriority, string sParentId) : this(sId, nPriority, false, null, null, sParentId)
		{
		}

		public ActionGroup(string sId, int nPriority, bool bSubmenu, string sTextKey, Assembly objAssembly) : this(sId, nPriority, bSubmenu, sTextKey, objAssembly, null)
		{
		}

		public ActionGroup(string sId, int nPriority, bool bSubmenu, string sTextKey, Assembly objAssembly, string sParentId)
		{
			Id = sId;
		}

		public string Id { get; private set; }
	}
}
