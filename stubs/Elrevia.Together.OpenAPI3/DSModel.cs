// Stand-in for the modelling host's design-model module (Elrevia.Together.DesignModel.DSModel): where
// a project's model files are, and the options file of a diagram, which sits beside them. Whoever plays
// the host names each project's model directory through TgSupportData.setModelPath.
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
}
