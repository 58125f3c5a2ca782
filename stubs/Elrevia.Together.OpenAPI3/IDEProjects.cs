// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), the IDE-core project and SCI
// namespaces: the projects of the IDE's project group as the host sees them (name, path and the
// code-insight project of each), and the unique name of a project's model element. Whoever plays the host
// adds the projects it opened (IdeProjectGroup.AddProject); a project's model element is the model's
// "Project" element of the same name.
using System.Collections;
using Elrevia.SCI;
using Elrevia.Together.OpenAPI3.IDECore;
using Elrevia.Together.OpenAPI3.IDECore.Project;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.IDECore.Project
{
	public interface IIdeProject
	{
		string Name { get; }
		string Path { get; }
		SciProject SciProject { get; }
		bool HasModelSupport { get; }
		/// <summary>Whether the project had model support once that was taken away.</summary>
		bool HadModelSupport { get; }
		void AddModelSupport();
	}

	public interface IIdeProjectGroup
	{
		/// <summary>Null when the group has no project of that name.</summary>
		IIdeProject FindProject(string sName);
		int Count { get; }
		IIdeProject this[int nIndex] { get; }
		/// <summary>The projects' state is read anew from the IDE (whose projects are this group's).</summary>
		void RefreshState();
		/// <summary>During a master operation the IDE's project states are cached.</summary>
		void SetCacheModeOn(bool bOn);
	}

	/// <summary>The host's project group: the projects the IDE opened.</summary>
	public class IdeProjectGroup : IIdeProjectGroup
	{
		private readonly Hashtable m_projects = new Hashtable();
		private readonly ArrayList m_order = new ArrayList();

		public void AddProject(string sName, string sPath, SciProject objSciProject)
		{
			m_order.Remove(m_projects[sName]);
			m_projects[sName] = new IdeProject(sName, sPath, objSciProject);
			m_order.Add(m_projects[sName]);
		}

		public int Count { get { return m_order.Count; } }
		public IIdeProject this[int nIndex] { get { return (IIdeProject)m_order[nIndex]; } }
		public void RefreshState() { }
		public void SetCacheModeOn(bool bOn) { }

		public IIdeProject FindProject(string sName) { return sName == null ? null : m_projects[sName] as IIdeProject; }

		internal IIdeProject FindProject(SciProject objSciProject)
		{
			foreach (IIdeProject project in m_projects.Values)
				if (project.SciProject == objSciProject)
					return project;
			return null;
		}

		private class IdeProject : IIdeProject
		{
			internal IdeProject(string sName, string sPath, SciProject objSciProject)
			{
				Name = sName;
				Path = sPath;
				SciProject = objSciProject;
			}

			public string Name { get; private set; }
			public string Path { get; private set; }
			public SciProject SciProject { get; private set; }
			public bool HasModelSupport { get; private set; }
			public bool HadModelSupport { get { return false; } }
			public void AddModelSupport() { HasModelSupport = true; }
		}
	}
}

namespace Elrevia.Together.OpenAPI3.SCI
{
	public class SciHelperAccess
	{
		private static readonly SciHelper s_helper = new SciHelper();

		public static SciHelper SciHelper { get { return s_helper; } }
	}

	/// <summary>Finds the code element of a model element and back: the source object a performer
	/// made the element for.</summary>
	public class SciHelper
	{
		/// <summary>The unique name of the project's model element; null for a project the group lacks.</summary>
		public string getUin(SciProject objProject)
		{
			IIdeProject project = ((IdeProjectGroup)IdeCoreAccess.ProjectGroup).FindProject(objProject);
			Element element = project == null ? null : ((Model.MemoryModel)ModelAccess.getInstance()).findChild(null, project.Name);
			return element == null ? null : element.getUniqueName().getUin();
		}

		public SciElement FindSciElement(Entity objEntity)
		{
			return ((Model.MemoryModel)ModelAccess.getInstance()).getSourceObject(objEntity) as SciElement;
		}

		public Element FindModelElement(SciObject objSci)
		{
			return ((Model.MemoryModel)ModelAccess.getInstance()).findMadeFor(objSci);
		}
	}
}
