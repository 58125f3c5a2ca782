/*
 * Hands out configuration levels by name and caches each one in a hashtable, so repeated requests
 * return the same ConfigLevel. Levels form a chain. A project level gets the default level as its
 * parent, and a diagram level gets the level of the project that contains the diagram, so asking
 * for a diagram level can first create its project and default levels. Each level is given a
 * provider for its file name. SaveAll saves every level created so far, and getOptionPage builds a
 * property-grid page over the default level of the registered IConfig instance.
 */
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.DesignModel.DSModel.TgSupport;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.Config.UI;

namespace Elrevia.Together.Config
{
	class ConfigImpl : IConfig
	{

		/// <summary>
		/// Selects how GetLevel builds a level: which file name provider, which parent and which
		/// depth (0 for default and module, 1 for project, 2 for diagram).
		/// </summary>
		internal enum LevelKind
		{
			Default,
			Project,
			Diagram,
			Module
		}

		/// <summary>
		/// Cache of created levels keyed by the name passed to GetLevel, with the default level
		/// under the fixed key DefaultLevel; all kinds share one key space.
		/// </summary>
		private Hashtable _htLevels = null;

		public ConfigImpl()
		{
			_htLevels = new Hashtable();
		}

		public IConfigLevel getDefaultLevel()
		{
			return GetLevel("DefaultLevel", LevelKind.Default);
		}

		public IConfigLevel getProjectLevel(string sProjectName)
		{
			return GetLevel(sProjectName, LevelKind.Project);
		}

		public IConfigLevel getDiagramLevel(string sDgrFQName)
		{
			return GetLevel(sDgrFQName, LevelKind.Diagram);
		}

		public IConfigLevel getExModuleLevel(string sModuleName)
		{
			return GetLevel(sModuleName, LevelKind.Module);
		}

		/// <summary>
		/// Whatever page code is passed, the page edits the default level; the code only picks
		/// which category of options the page shows.
		/// </summary>
		public Control getOptionPage(uint nPageCode)
		{
			IConfigLevel defLvl = ConfigAccess.getInstance().getDefaultLevel();
			OptionsPage objOptionsPage = OptionsPage.CreateInstance(nPageCode, defLvl);
			if (null != objOptionsPage)
			{
				return objOptionsPage.Control;
			}

			return null;
		}

		/// <summary>
		/// Only levels already created through GetLevel are saved; levels never requested are not
		/// written.
		/// </summary>
		public void SaveAll()
		{
            IDictionaryEnumerator objEnum = _htLevels.GetEnumerator();
            while (objEnum.MoveNext())
			{
                ((IConfigLevel)objEnum.Value).Save();
			}
		}

		/// <summary>
		/// Returns the cached level for sName or builds it, and returns null for a null name. A
		/// diagram level resolves its project name from the model and calls getProjectLevel, which
		/// in turn calls getDefaultLevel, so parents exist before the child and the child can
		/// inherit their options. A project or diagram level whose parent cannot be obtained is
		/// neither created nor cached, and null is returned.
		/// </summary>
		private ConfigLevel GetLevel(string sName, LevelKind eLevel)
		{
            ConfigLevel objLevel = null;

			if (null != sName)
			{
                objLevel = _htLevels[sName] as ConfigLevel;
				if (null == objLevel)
				{
					// create new
					ConfigLevel.FileNameProvider objFileNameProvider = null;
                    int nLevel = 0;
					ConfigLevel objParentCfgLevel = null;

					switch (eLevel)
					{
						case LevelKind.Default:
							{							
                                string fileName = Utils.GetDefaultConfigFile();
                                objFileNameProvider = new InvariantFileNameProvider(fileName);
							}
							break;
						case LevelKind.Project:
							{
                                string fileName = Utils.GetProjectConfigFile(sName);
                                objFileNameProvider = new InvariantFileNameProvider(fileName);
                                objParentCfgLevel = getDefaultLevel() as ConfigLevel;
                                nLevel = 1;
  							}
							break;
						case LevelKind.Diagram:
							{
                                // The diagram's file path is not computed here; the provider
                                // recomputes it each time FileName is read.
                                objFileNameProvider = new DiagramFileNameProvider(sName);
                                string sProjectName = Utils.GetProjectNameFromDiagramName(sName);
                                objParentCfgLevel = getProjectLevel(sProjectName) as ConfigLevel;
                                nLevel = 2;

                            }
							break;
						case LevelKind.Module:
							{
                                // Module levels get an empty file name, no parent and depth 0.
                                objFileNameProvider = new InvariantFileNameProvider("");
							}
							break;
					}

					if (null != objFileNameProvider)
					{
						// Default and module levels are roots of a chain; project and diagram
						// levels are only created when a parent level was found.
						if (null != objParentCfgLevel || LevelKind.Default == eLevel || LevelKind.Module == eLevel)
						{
                            objLevel = new ConfigLevel(objFileNameProvider, objParentCfgLevel, nLevel);
                            _htLevels.Add(sName, objLevel);
						}
					}
				}
			}

			return objLevel;
		}

		#region inner classes
		/// <summary>
		/// Returns the file name fixed at construction.
		/// </summary>
		private class InvariantFileNameProvider : ConfigLevel.FileNameProvider
		{
			string _fileName;
			internal InvariantFileNameProvider(string fileName)
			{
				_fileName = fileName;
			}

			public string FileName
			{
				get
				{
					return _fileName;
				}
			}
		}

		/// <summary>
		/// Asks Utils for the diagram's config path on every read of FileName.
		/// </summary>
		private class DiagramFileNameProvider : ConfigLevel.FileNameProvider
		{
			string _diagramUin;
			internal DiagramFileNameProvider(string diagramUin)
			{
				_diagramUin = diagramUin;
			}

			public string FileName
			{
				get
				{
					return Utils.GetDiagramConfigFile(_diagramUin);
				}
			}
		}		
		#endregion
	} // class Config
} // namespace
