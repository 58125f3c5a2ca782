/*
 * Holds one level's options in a hashtable that is filled lazily on the first getOption,
 * getOptionNames or GetOptions call. Loading first copies every option of the parent level as a
 * clone owned by this level. It then reads this level's own file through ConfigOptionLoader, whose
 * options replace clones of the same name. Save hands the level to ConfigOptionSaver, which reads
 * the options back through GetOptions.
 */
using System.Collections;
using System.Collections.Specialized;
using Elrevia.Together.Core.BuildManager;
using Elrevia.Together.DesignModel.DSModel.TgSupport;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.DesignModel.DSModel;

namespace Elrevia.Together.Config
{
	class ConfigLevel : IConfigLevel
	{
		private FileNameProvider _fileNameProvider;
		private ConfigLevel _objParentCfgLevel;
		/// <summary>
		/// Set once LoadOptions has run and never reset, so the file is read at most once per level
		/// object.
		/// </summary>
		private bool _bOptionsLoaded;
		/// <summary>
		/// Depth in the chain (0 default, 1 project, 2 diagram); ConfigOption.SetValue compares its
		/// own Level against it.
		/// </summary>
		private int _level;
		private Hashtable _htOptions = null;
		public ConfigLevel(FileNameProvider fileNameProvider, ConfigLevel objParentCfgLevel, int nLevel)
		{
            _fileNameProvider = fileNameProvider;
			_objParentCfgLevel = objParentCfgLevel;
			_htOptions = new Hashtable();
			_bOptionsLoaded = false;
            _level = nLevel;
        }

		/// <summary>
		/// Returns null for a null name or for a name that no loaded option has.
		/// </summary>
		public IConfigOption getOption(string sName)
		{
            if (false == _bOptionsLoaded)
			{
				LoadOptions();
			}

			ConfigOption objConfigOption = null;
			if (null != sName)
			{
                objConfigOption = _htOptions[sName] as ConfigOption;
			}
			return objConfigOption;
		}

		public void Save()
		{
			ConfigOptionSaver objCOSaver = new ConfigOptionSaver(this);
			objCOSaver.Save();
		}

		/// <summary>
		/// Copies the keys into a new collection, so the enumerator does not see options added
		/// after the call.
		/// </summary>
		public StringEnumerator getOptionNames()
		{
			if (false == _bOptionsLoaded)
			{
				LoadOptions();
			}

            ArrayList keysArrayList = new ArrayList(_htOptions.Keys);
            string[] keysArray = (string[]) keysArrayList.ToArray(typeof(string));
            StringCollection strCollection = new StringCollection();
            strCollection.AddRange(keysArray);
            return strCollection.GetEnumerator();
		}

		public ConfigLevel ParentLevel
		{
			get
			{
				return _objParentCfgLevel;
			}
		}

		
		/// <summary>
		/// Returns the table's live enumerator; as with any Hashtable, adding options while it is
		/// in use invalidates it.
		/// </summary>
		public IDictionaryEnumerator GetOptions()
		{
			if (false == _bOptionsLoaded)
			{
				LoadOptions();
			}

            return _htOptions.GetEnumerator();
		}

		public string ConfigFile
		{
			get
			{
                return _fileNameProvider.FileName;
            }
		}

        public int Level
        {
            get
            {
                return _level;
            }
        }

		/// <summary>
		/// Replaces any option with the same name, which is how file entries override inherited
		/// clones; null is ignored.
		/// </summary>
		public void AddOption(ConfigOption objConfigOption)
		{
			if (null != objConfigOption)
			{
                _htOptions[objConfigOption.Name] = objConfigOption;
			}
		}

		private void LoadOptions()
		{
            _htOptions.Clear();

			// add configuration options from parent level
			if (null != ParentLevel)
			{
				// Parent options go in before the file's own, so a file entry wins when both have
				// the same name.
				AddOptionsFromParentLevel();
			}

			// add configuration options from own config file
			LoadOptionsFromFile();

			_bOptionsLoaded = true;
		}

		private void AddOptionsFromParentLevel()
		{
			if (null == ParentLevel)
			{
				return;
			}

            // GetOptions loads the parent first if needed, so loading climbs the chain up to the
            // root before any clone is made.
            IDictionaryEnumerator enumerator = ParentLevel.GetOptions();
            while (enumerator.MoveNext())
			{
                string key = enumerator.Key as string;
				ConfigOption objConfigOption = enumerator.Value as ConfigOption;

				// Clone leaves the value null, so the clone's Value reads through to the parent
				// until this level gets its own value.
				_htOptions[key] = objConfigOption.Clone(this);
			}
		}

		private void LoadOptionsFromFile()
		{
			ConfigOptionLoader objCOLoader = new ConfigOptionLoader(this);
			objCOLoader.Load();
		}

        /// <summary>
        /// Lets a level obtain its file path only when it needs it.
        /// </summary>
        internal interface FileNameProvider
        {
            string FileName { get; }
        }
	} // class ConfigLevel
}// namespace
