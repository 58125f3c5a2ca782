// Stand-in for the modelling host's design-model module (Elrevia.Together.DesignModel.DSModel): where
// a project's model files are, and the options file of a diagram, which sits beside them. Whoever plays
// the host names each project's model directory through TgSupportData.setModelPath. The design model's
// diagrams of a package are kept in memory by the package's id (no diagram files are read or written).
using System.Collections;
using Elrevia.Together.DesignModel.DSModel.TgSupport;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DesignModel.DSModel.TgSupport
{
	public class TgSupportData
	{
		private static readonly TgSupportData s_instance = new TgSupportData();
		private readonly Hashtable m_modelPaths = new Hashtable();

		public static TgSupportData getInstance() { return s_instance; }

		public string getModelPathByProjectName(string sProjectName) { return m_modelPaths[sProjectName] as string; }

		public void setModelPath(string sProjectName, string sModelPath) { m_modelPaths[sProjectName] = sModelPath; }
	}
}

namespace Elrevia.Together.DesignModel.DSModel
{
	public class DSUtils
	{
		/// <summary>"&lt;model directory of the diagram's project&gt;\&lt;diagram name&gt;.diagram.config".</summary>
		public static string GetDiagramConfigFile(string sDgrFQName)
		{
			Element objDiagram = ModelAccess.getInstance().findElement(sDgrFQName);
			Element objProject = objDiagram;
			while (objProject != null && !"Project".Equals(objProject.getPropertyValue("$metaclass")))
				objProject = objProject.getParent();
			string sModelPath = objProject == null ? null : TgSupportData.getInstance().getModelPathByProjectName(objProject.getPropertyValue("$name"));
			return sModelPath + "\\" + objDiagram.getPropertyValue("$name") + ".diagram.config";
		}
	}

	/// <summary>An element of the design model: a diagram, or an element's reference on one, with the
	/// properties it keeps.</summary>
	public interface IDSElement
	{
		string getProperty(string sName);
		void setProperty(string sName, string sValue);
		bool IsShortcut { get; set; }
	}

	public interface IDSDiagram : IDSElement
	{
	}

	/// <summary>The diagrams of the design model by the id of the element they belong to.</summary>
	public interface IDSDiagramStorage
	{
		/// <summary>The diagrams stored for the package at the path (none are kept in files here).</summary>
		IEnumerator LoadPackageDiagrams(string sPath, int nParentId, string sFilter);
		IEnumerator getDiagramsByParentId(int nParentId);
		IDSDiagram CreateDiagram(int nParentId, string sMetaclass, string sName);
		/// <summary>Saves the diagrams to their files (none are kept in files here).</summary>
		void SaveAllDiagrams();
	}

	public class DSDiagramStorageAccess
	{
		internal static IDSDiagramStorage s_storage = new DSDiagramStorageImpl();

		public static IDSDiagramStorage getInstance() { return s_storage; }
	}

	/// <summary>The host's diagram storage, which publishes itself in DSDiagramStorageAccess.</summary>
	public class DSDiagramStorageImpl : IDSDiagramStorage
	{
		private readonly Hashtable m_diagrams = new Hashtable();

		public DSDiagramStorageImpl() { DSDiagramStorageAccess.s_storage = this; }

		public void SaveAllDiagrams() { }

		public IEnumerator LoadPackageDiagrams(string sPath, int nParentId, string sFilter) { return getDiagramsByParentId(nParentId); }

		public IEnumerator getDiagramsByParentId(int nParentId)
		{
			ArrayList diagrams = m_diagrams[nParentId] as ArrayList;
			return (diagrams ?? new ArrayList()).GetEnumerator();
		}

		public IDSDiagram CreateDiagram(int nParentId, string sMetaclass, string sName)
		{
			ArrayList diagrams = m_diagrams[nParentId] as ArrayList;
			if (diagrams == null)
				m_diagrams[nParentId] = diagrams = new ArrayList();
			MemoryDiagram diagram = new MemoryDiagram();
			diagram.setProperty("$metaclass", sMetaclass);
			diagram.setProperty("$name", sName);
			diagrams.Add(diagram);
			return diagram;
		}

		private class MemoryDiagram : IDSDiagram
		{
			private readonly Hashtable m_properties = new Hashtable();

			public string getProperty(string sName) { return m_properties[sName] as string ?? ""; }
			public void setProperty(string sName, string sValue) { m_properties[sName] = sValue; }
			public bool IsShortcut { get; set; }
		}
	}
}
