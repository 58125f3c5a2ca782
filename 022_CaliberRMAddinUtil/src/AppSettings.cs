using System;
using System.Collections;
using Microsoft.Win32;
using CaliberRM.RequirementTreeControl;

namespace CaliberRMAddin.Util
{
	/// <summary>
	/// Class containing code that supports the manipulation of settings for the AddIn.
	/// </summary>
	public sealed class AppSettings
	{
        private const string REGKEY_BASEPATH = @"SOFTWARE\Elrevia\CaliberRMAddin";

        /// <summary>
        /// This is a decimal bit mask over the OPTION_ flags and is stored as a string because all
        /// settings are saved as strings. 41471 is 0xA1FF, which turns on bits 0x1 through 0x100
        /// plus 0x2000 and 0x8000.
        /// </summary>
        private const string DEFAULT_COMMENTCONTENTOPTIONS = "41471";

        public const string APPSETTING_SHOWREQUIREMENTSTOOLWINDOW = "ShowToolWindow";

        public const string APPSETTING_SHOWHIERARCHICALNUMBERS = "ShowHierarchicalNumbers";

        public const string APPSETTING_SHOWSERIALNUMBERS = "ShowSerialNumbers";

        public const string APPSETTING_CALIBERSERVERLIST = "RecentlyUsedCaliberServers";

        public const string APPSETTING_LASTCALIBERSERVER = "LastCaliberServer";

        public const string APPSETTING_USERNAME = "UserName";

        public const string APPSETTING_COMMENTINGSCHEMELIST = "CommentingSchemeList";

        public const string APPSETTING_COMMENTINGSCHEMEPREFIX = "CommentingScheme.";

        public const string APPSETTING_CURRENTCOMMENTINGSCHEME = "CurrentCommentingScheme";

        public const string APPSETTING_COMMENTCONTENTOPTIONS = "CommentContentOptions";

        public const string APPSETTING_OPTIONSDIRTYFLAG = "OptionsDirtyFlag";

        public const string APPSETTING_FILTER = "RequirementTreeFilter";

        public const string APPSETTING_LASTPROJECT = "LastProject";

        public const string APPSETTING_LASTBASELINE = "LastBaseline";

        public const string APPSETTING_UPDATECOMMENTDLGSIZE_WIDTH = "UpdateCommentDialogWidth";

        public const string APPSETTING_UPDATECOMMENTDLGSIZE_HEIGHT = "UpdateCommentDialogHeight";

        public const string APPSETTING_SPLITTERSPLITPOSITION = "PropertyGridSplitPosition";

        private static string REGKEY_PATH = null;

        /// <summary>
        /// These values are single bits that combine into one long mask stored under
        /// APPSETTING_COMMENTCONTENTOPTIONS. Each new option needs a bit that no other option
        /// already uses.
        /// </summary>
        public const long OPTION_COMMENTCREATIONDATE		    = 0x1;		//1
		
		public const long OPTION_COMMENTCREATORUSERNAME		    = 2;		//2
		
		public const long OPTION_SERIALNUMBER				    = 4;		//4
		
		public const long OPTION_VERSION				        = 8;		//8

        public const long OPTION_OWNER				            = 16;		//16

        public const long OPTION_STATUS					        = 32;		//32

        public const long OPTION_PRIORITY					    = 64;		//64

        public const long OPTION_REQUIREMENTTYPE				= 128;		//128

        public const long OPTION_DESCRIPTION					= 256;		//256

        public const long OPTION_ATTRIBUTEVALUES				= 512;		//512

        public const long OPTION_TRACESFROM						= 1024;		//1024

        public const long OPTION_TRACESTO						= 2048;		//2048

		public const long OPTION_VALIDATIONTEXT					= 0x1000;

        public const long OPTION_CALIBERPROJECT					= 0x2000;

        public const long OPTION_CALIBERSERVER					= 0x4000;       //16384

        public const long OPTION_PROJECTBASELINE                = 0x8000;       //32768

        public const long OPTION_REFERENCES                     = 0x10000;      //65536

        public const long OPTION_RESPONSIBILITIES               = 0x20000;      //131072

        // Cached filter value
        private static FilterSettings currentCachedFilter = null;

        private static IntegrationResources res = new IntegrationResources();

        /// <summary>
        /// This constant is the mapped scheme name that the addin uses to represent
        /// an unsaved scheme.
        /// </summary>
        public static string APPSETTING_NOSCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_UNSAVED"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured //-styled CS region.
        /// </summary>
        public static string APPSETTING_CSSTYLESCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_CSSTYLESCHEMENAME"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured /* */-styled scheme that includes regions.
        /// </summary>
        public static string APPSETTING_CSSTYLE2SCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_CSSTYLE2SCHEMENAME"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured //-styled scheme that doesn't include regions.
        /// </summary>
        public static string APPSETTING_CSTYLESCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_CSTYLESCHEMENAME"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured /* */-styled scheme that doesn't include regions.
        /// </summary>
        public static string APPSETTING_CSTYLE2SCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_CSTYLE2SCHEMENAME"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured '-styled scheme that includes regions.
        /// </summary>
        public static string APPSETTING_VBSTYLESCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_VBSTYLESCHEMENAME"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured '-styled scheme that doesn't include regions.
        /// </summary>
        public static string APPSETTING_VBSTYLESCHEMENAME_NOREGION
        {
            get
            {
                    return res["SCHEMENAME_VBSTYLESCHEMENAME_NOREGION"];
            }
        }

        /// <summary>
        /// This constant is the mapped scheme name used by preconfigured &lt;!-- --&gt;-styled scheme.
        /// </summary>
        public static string APPSETTING_XMLSTYLESCHEMENAME
        {
            get
            {
                    return res["SCHEMENAME_XMLSTYLESCHEMENAME"];
            }
        }

		private static RegistryKey regKey = null;

        /// <summary>
        /// Sets the registry key to use for storing and retrieving settings.
        /// </summary>
        private static void setRegKey()
        {
                 if(REGKEY_PATH == null)
                 {
                        // The registry path includes the host executable's own path, so each host
                        // program keeps a separate set of settings. Example: "C:\Tools\App.exe"
                        // becomes "c/tools/app.exe" under the base path.
                        string key = System.Environment.GetCommandLineArgs()[0];
                        // Backslashes would otherwise start new registry subkey levels, so they
                        // are turned into forward slashes to keep the whole executable path as one
                        // key name.
                        key = key.Replace("\\", "/");
                        key = key.Replace(":", "");
                        // Lowercasing makes the key the same whatever letter case the host was
                        // started with.
                        key = key.ToLower();
                        REGKEY_PATH = System.String.Format("{0}\\{1}", REGKEY_BASEPATH, key);
                 }

                // The key is opened once and cached, so every later call reuses it. CreateSubKey
                // opens the key if it already exists and creates it if not.
                if(regKey == null) regKey = Registry.CurrentUser.CreateSubKey(REGKEY_PATH);
        }

        /// <summary>
        /// Saves the specified setting as a string
        /// </summary>
        /// <param name="settingName">Name of the setting</param>
        /// <param name="settingValue">Value to store</param>
        public static void SaveSetting(string settingName, string settingValue)
        {
            setRegKey();
            regKey.SetValue(settingName, settingValue);
        }

        /// <summary>
        /// Saves the specified setting as a bool
        /// </summary>
        /// <param name="settingName">Name of the setting</param>
        /// <param name="settingValue">Value to store</param>
        public static void SaveBoolSetting(string settingName, bool settingValue)
        {
            // Booleans are stored as "1" or "0". The readers treat any value other than "0" as
            // true.
            SaveSetting(settingName, settingValue ? "1" : "0");
        }

        /// <summary>
        /// Gets the specified setting as a string.
        /// </summary>
        /// <param name="settingName">Name of the setting to retrieve</param>
        /// <param name="defaultValue">Value returned if the setting was never set</param>
        /// <returns>the setting's value, or the default value if no setting previously set</returns>
        public static string GetSetting(string settingName, string defaultValue)
        {
            setRegKey();
            // This cast throws if the stored value is not a string, for example a DWORD written by
            // another tool.
            return (string)regKey.GetValue(settingName, defaultValue);
        }

        /// <summary>
        /// Gets the specified setting as a string.
        /// </summary>
        /// <param name="settingName">Name of the setting to retrieve</param>
        /// <returns>the setting's value. Empty string if no setting previously set</returns>
        public static string GetSetting(string settingName)
        {
            return GetSetting(settingName, "");
        }

        /// <summary>
        /// Gets the specified setting as a bool
        /// </summary>
        /// <param name="settingName">Name of the setting to retrieve</param>
        /// <returns>the setting's value. False if "0", else true</returns>
        public static bool GetBoolSetting(string settingName)
        {
            return (!GetSetting(settingName, "0").Equals("0"));
        }

        /// <summary>
        /// Gets the specified setting as a bool
        /// </summary>
        /// <param name="settingName">Name of the setting to retrieve</param>
        /// <param name="defaultValue">Default value if setting doesn't exist</param>
        /// <returns>A bool.</returns>
        public static bool GetBoolSetting(string settingName, bool defaultValue)
        {
            return (!GetSetting(settingName, defaultValue ? "1" : "0").Equals("0"));
        }

        /// <summary>
        /// Gets all commenting schemes, built-in and user-defined.
        /// </summary>
        /// <returns>An array of CommentingScheme objects</returns>
        public static CommentingScheme[] GetAllCommentingSchemes()
        {
            bool builtInSchemeFound = false;
            bool builtInSchemeFound2 = false;
            bool cStyleBuiltInSchemeFound = false;
            bool cStyleBuiltInSchemeFound2 = false;
            bool vbStyleBuiltInSchemeFound = false;
            bool vbStyleBuiltInSchemeFound2 = false;
            bool xmlStyleBuiltInSchemeFound = false;

            ArrayList schemes = new ArrayList();

            // The list is one string with a "\n" after each name, so Split leaves a trailing empty
            // entry. That entry resolves to no data and is skipped as null.
            string[] schemeList = GetSetting(APPSETTING_COMMENTINGSCHEMELIST).Split(new char[]{'\n'});

            for(int index=0;index<schemeList.Length;++index)
            {
                CommentingScheme scheme = null;
                // A scheme whose stored data cannot be parsed is dropped so that one bad entry
                // does not hide all the others.
                try
                {
                     scheme = GetCommentingScheme(schemeList[index]);
                }
                catch(Exception)
                {
                    // Scheme data could not be parsed; skip it
                }

                if(scheme != null) schemes.Add(scheme);
            }

            foreach(CommentingScheme scheme in schemes)
            {
                if(scheme.Name.Equals(APPSETTING_CSSTYLESCHEMENAME))
                    builtInSchemeFound = true;

                if(scheme.Name.Equals(APPSETTING_CSSTYLE2SCHEMENAME))
                    builtInSchemeFound2 = true;

                // This chain starts over with a fresh "if" after the two checks above it. Each
                // name can set at most one flag in this chain.
                if(scheme.Name.Equals(APPSETTING_CSTYLESCHEMENAME))
                    cStyleBuiltInSchemeFound = true;
                else if(scheme.Name.Equals(APPSETTING_CSTYLE2SCHEMENAME))
                    cStyleBuiltInSchemeFound2 = true;
                else if(scheme.Name.Equals(APPSETTING_VBSTYLESCHEMENAME))
                    vbStyleBuiltInSchemeFound = true;
                else if(scheme.Name.Equals(APPSETTING_VBSTYLESCHEMENAME_NOREGION))
                    vbStyleBuiltInSchemeFound2 = true;
                else if(scheme.Name.Equals(APPSETTING_XMLSTYLESCHEMENAME))
                    xmlStyleBuiltInSchemeFound = true;
            }

            // If any built-in scheme is missing, all of them are rebuilt and added. Built-ins that
            // were already present can then appear twice in the result.
            if(!cStyleBuiltInSchemeFound || !vbStyleBuiltInSchemeFound || !cStyleBuiltInSchemeFound2 || !xmlStyleBuiltInSchemeFound
                || !builtInSchemeFound || !builtInSchemeFound2 || !vbStyleBuiltInSchemeFound2)
            {
                // For some reason, the built-in scheme(s) were deleted or have become corrupt.
                // Regenerate them
                schemes.AddRange(BuildAndSaveDefaultCommentingSchemes());
            }

            return (CommentingScheme[])schemes.ToArray(typeof(CommentingScheme));
        }

        /// <summary>
        /// Gets the commenting scheme with the name specified.
        /// </summary>
        /// <param name="schemeName">Commenting scheme name</param>
        /// <returns>A CommentingScheme or null if not found.</returns>
		public static CommentingScheme GetCommentingScheme(string schemeName)
		{
            CommentingScheme ret = null;

            string schemedata = GetSetting(APPSETTING_COMMENTINGSCHEMEPREFIX + schemeName);
            // An empty value means the scheme has no stored data, and null is returned instead of
            // a scheme.
            if(schemedata != null && !schemedata.Equals(""))
            {
                ret = new CommentingScheme(schemedata);
            }

            return ret;
		}

        /// <summary>
        /// Saves a commenting scheme to the registry.
        /// </summary>
        /// <param name="scheme">The CommentingScheme object to save</param>
        public static void SaveCommentingScheme(CommentingScheme scheme)
        {
            if(scheme != null)
            {
                SaveSetting(APPSETTING_COMMENTINGSCHEMEPREFIX + scheme.Name, scheme.SerializeObjectData());
                string schemelist = GetSetting(APPSETTING_COMMENTINGSCHEMELIST);
                // Both the list and the name are wrapped in "\n" so that only a whole name
                // matches. For example, "CS" does not match inside "CS2\n". A leading "\n" is
                // added so the first entry can match too.
                if(("\n" + schemelist).IndexOf("\n" + scheme.Name + "\n") < 0)
                {
                    // Scheme is new, so add it to the list of schemes
                    schemelist += scheme.Name + "\n";
                    SaveSetting(APPSETTING_COMMENTINGSCHEMELIST, schemelist);
                }
            }
        }

        /// <summary>
        /// Deletes the specified commenting scheme. Built-in schemes cannot be deleted.
        /// </summary>
        /// <param name="schemeName">Name of commenting scheme to delete.</param>
        public static void DeleteCommentingScheme(string schemeName)
        {
            // The comparison is case-insensitive, so built-in names cannot be deleted whatever
            // their letter case.
            if(!IsDefaultCommentingScheme(schemeName))
            {
                string schemelist = GetSetting(APPSETTING_COMMENTINGSCHEMELIST);
                // A "\n" is added in front so the first entry can be matched, and Substring(1)
                // removes it afterwards. Replace removes every copy of the name from the list.
                schemelist = ("\n" + schemelist).Replace("\n" + schemeName + "\n", "\n").Substring(1);
                SaveSetting(APPSETTING_COMMENTINGSCHEMELIST, schemelist);
                // This uses the cached regKey and assumes it is already open. The GetSetting call
                // above makes sure it is. DeleteValue throws if the value does not exist.
                regKey.DeleteValue(APPSETTING_COMMENTINGSCHEMEPREFIX + schemeName);
            }
        }

        /// <summary>
        /// Creates and saves the built-in commenting schemes.
        /// </summary>
        /// <returns>An array of the built-in CommentingScheme objects</returns>
        public static CommentingScheme[] BuildAndSaveDefaultCommentingSchemes()
        {
            ArrayList ret = new ArrayList();

            CommentingScheme schemeCSStyle = new CommentingScheme();
            schemeCSStyle.Name = APPSETTING_CSSTYLESCHEMENAME;
            schemeCSStyle.CommentingStyle = CommentType.LineCommenting;
            schemeCSStyle.CommentLinePrefix = "//";
            schemeCSStyle.SeparatorLinePattern = "/";
            schemeCSStyle.UseRegion = true;
            // In the region title, the &P, &R and &S placeholders are filled in when the comment
            // is written. The title label comes from the localized resources.
            schemeCSStyle.BeginRegionFormatString = "#region &P " + res["SCHEMEINFO_REGIONTITLEREQUIREMENT"] + ": &R - &S";
            schemeCSStyle.EndRegionFormatString = "#endregion";
            SaveCommentingScheme(schemeCSStyle);
            ret.Add(schemeCSStyle);

            schemeCSStyle = new CommentingScheme();
            schemeCSStyle.Name = APPSETTING_CSSTYLE2SCHEMENAME;
            schemeCSStyle.CommentingStyle = CommentType.BlockCommenting;
            schemeCSStyle.BeginBlockText = "/*";
            schemeCSStyle.EndBlockText = "*/";
            schemeCSStyle.SeparatorLinePattern = "=";
            schemeCSStyle.UseRegion = true;
            schemeCSStyle.BeginRegionFormatString = "#region &P " + res["SCHEMEINFO_REGIONTITLEREQUIREMENT"] + ": &R - &S";
            schemeCSStyle.EndRegionFormatString = "#endregion";
            SaveCommentingScheme(schemeCSStyle);
            ret.Add(schemeCSStyle);

            schemeCSStyle = new CommentingScheme();
            schemeCSStyle.Name = APPSETTING_CSTYLESCHEMENAME;
            schemeCSStyle.CommentingStyle = CommentType.LineCommenting;
            schemeCSStyle.CommentLinePrefix = "//";
            schemeCSStyle.SeparatorLinePattern = "/";
            SaveCommentingScheme(schemeCSStyle);
            ret.Add(schemeCSStyle);

            schemeCSStyle = new CommentingScheme();
            schemeCSStyle.Name = APPSETTING_CSTYLE2SCHEMENAME;
            schemeCSStyle.CommentingStyle = CommentType.BlockCommenting;
            schemeCSStyle.BeginBlockText = "/*";
            schemeCSStyle.EndBlockText = "*/";
            schemeCSStyle.SeparatorLinePattern = "=";
            SaveCommentingScheme(schemeCSStyle);
            ret.Add(schemeCSStyle);

            CommentingScheme schemeVBStyle = new CommentingScheme();
            schemeVBStyle.Name = APPSETTING_VBSTYLESCHEMENAME;
            schemeVBStyle.CommentingStyle = CommentType.LineCommenting;
            schemeVBStyle.CommentLinePrefix = "'";
            schemeVBStyle.SeparatorLinePattern = "-";
            schemeVBStyle.UseRegion = true;
            schemeVBStyle.BeginRegionFormatString = "#Region \"&P " + res["SCHEMEINFO_REGIONTITLEREQUIREMENT"] + ": &R - &S\"";
            schemeVBStyle.EndRegionFormatString = "#End Region";
            // Inside a quoted VB #Region title, each " must be written as "" so that the title
            // stays one string literal.
            Hashtable vbEscSeqs = new Hashtable();
            vbEscSeqs["\""] = "\"\"";
            schemeVBStyle.RegionTitleEscapeSequences = vbEscSeqs;
            SaveCommentingScheme(schemeVBStyle);
            ret.Add(schemeVBStyle);

            schemeVBStyle = new CommentingScheme();
            schemeVBStyle.Name = APPSETTING_VBSTYLESCHEMENAME_NOREGION;
            schemeVBStyle.CommentingStyle = CommentType.LineCommenting;
            schemeVBStyle.CommentLinePrefix = "'";
            schemeVBStyle.SeparatorLinePattern = "-";
            SaveCommentingScheme(schemeVBStyle);
            ret.Add(schemeVBStyle);

            schemeCSStyle = new CommentingScheme();
            schemeCSStyle.Name = APPSETTING_XMLSTYLESCHEMENAME;
            schemeCSStyle.CommentingStyle = CommentType.BlockCommenting;
            schemeCSStyle.BeginBlockText = "<!--";
            schemeCSStyle.EndBlockText = "-->";
            schemeCSStyle.SeparatorLinePattern = "-";
            // This is the only built-in scheme that sets a maximum line length. The others keep
            // the CommentingScheme default.
            schemeCSStyle.MaximumLineLength = 100;
            SaveCommentingScheme(schemeCSStyle);
            ret.Add(schemeCSStyle);

            return (CommentingScheme[])ret.ToArray(typeof(CommentingScheme));
        }

        /// <summary>
        /// Determines if the specified commenting scheme is one of the built-in ones.
        /// </summary>
        /// <param name="schemeName">Comment scheme name</param>
        /// <returns>True if it is, else false.</returns>
        public static bool IsDefaultCommentingScheme(string schemeName)
        {
            // Each call reads the resource-mapped names, so built-in names follow the current
            // localized strings. Passing a null schemeName throws.
            return ( schemeName.ToLower().Equals(APPSETTING_CSSTYLESCHEMENAME.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_CSSTYLE2SCHEMENAME.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_CSTYLESCHEMENAME.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_CSTYLE2SCHEMENAME.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_VBSTYLESCHEMENAME.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_VBSTYLESCHEMENAME_NOREGION.ToLower()) ||
                     schemeName.ToLower().Equals(APPSETTING_XMLSTYLESCHEMENAME.ToLower()));
        }

        /// <summary>
        /// Gets the currently configured commenting scheme. If none has ever been set,
        /// the first available one is returned.
        /// </summary>
        /// <returns>A CommentingScheme object.</returns>
        public static CommentingScheme GetCurrentCommentingScheme()
        {
            string cursetting = GetSetting(APPSETTING_CURRENTCOMMENTINGSCHEME);
            CommentingScheme ret = null;
            // On first use the first scheme in the list becomes current and is saved. This assumes
            // GetAllCommentingSchemes returns at least one entry, which the built-in regeneration
            // ensures.
            if(cursetting == null || cursetting.Equals(""))
            {
                // No current scheme set. Use the first available scheme.
                ret = GetAllCommentingSchemes()[0];
                SaveCurrentCommentingScheme(ret);
            }
            else
            {
                // The current scheme is stored as a full serialized copy rather than by name.
                // Later edits to the named scheme do not change the current one until it is saved
                // again.
                ret = new CommentingScheme(GetSetting(APPSETTING_CURRENTCOMMENTINGSCHEME));
            }

            return ret;
        }

        /// <summary>
        /// Saves the currently configured commenting scheme specified.
        /// </summary>
        /// <param name="currentScheme">CommentingScheme object to save</param>
        public static void SaveCurrentCommentingScheme(CommentingScheme currentScheme)
        {
            if (currentScheme != null)
            {
                SaveSetting(APPSETTING_CURRENTCOMMENTINGSCHEME, currentScheme.SerializeObjectData());
            }
        }

        /// <summary>
        /// Gets all the commenting content options, each with its current setting.
        /// </summary>
        /// <returns>An array of CommentContentOption objects</returns>
        public static CommentContentOption[] GetCommentContentOptions()
        {
            ArrayList coptions = new ArrayList();

            // Convert.ToInt64 throws if the stored value is not a decimal number.
            long currentValues = Convert.ToInt64(GetSetting(APPSETTING_COMMENTCONTENTOPTIONS, DEFAULT_COMMENTCONTENTOPTIONS));

            // The items are added in display order, not bit order. Validation text, project,
            // baseline and server come after references and responsibilities.
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_COMMENTCREATIONDATE"], OPTION_COMMENTCREATIONDATE,
                GetOptionSetting(currentValues, OPTION_COMMENTCREATIONDATE)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_COMMENTCREATORUSERNAME"], OPTION_COMMENTCREATORUSERNAME,
                GetOptionSetting(currentValues, OPTION_COMMENTCREATORUSERNAME)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_SERIALNUMBER"], OPTION_SERIALNUMBER,
                GetOptionSetting(currentValues, OPTION_SERIALNUMBER)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_VERSION"], OPTION_VERSION,
                GetOptionSetting(currentValues, OPTION_VERSION)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_OWNER"], OPTION_OWNER,
                GetOptionSetting(currentValues, OPTION_OWNER)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_STATUS"], OPTION_STATUS,
                GetOptionSetting(currentValues, OPTION_STATUS)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_PRIORITY"], OPTION_PRIORITY,
                GetOptionSetting(currentValues, OPTION_PRIORITY)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_REQUIREMENTTYPE"], OPTION_REQUIREMENTTYPE,
                GetOptionSetting(currentValues, OPTION_REQUIREMENTTYPE)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_DESCRIPTION"], OPTION_DESCRIPTION,
                GetOptionSetting(currentValues, OPTION_DESCRIPTION)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_ATTRIBUTEVALUES"], OPTION_ATTRIBUTEVALUES,
                GetOptionSetting(currentValues, OPTION_ATTRIBUTEVALUES)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_TRACESFROM"], OPTION_TRACESFROM,
                GetOptionSetting(currentValues, OPTION_TRACESFROM)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_TRACESTO"], OPTION_TRACESTO,
                GetOptionSetting(currentValues, OPTION_TRACESTO)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_REFERENCES"], OPTION_REFERENCES,
                GetOptionSetting(currentValues, OPTION_REFERENCES)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_RESPONSIBILITIES"], OPTION_RESPONSIBILITIES,
                GetOptionSetting(currentValues, OPTION_RESPONSIBILITIES)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_VALIDATIONTEXT"], OPTION_VALIDATIONTEXT,
                GetOptionSetting(currentValues, OPTION_VALIDATIONTEXT)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_CALIBERPROJECT"], OPTION_CALIBERPROJECT,
                GetOptionSetting(currentValues, OPTION_CALIBERPROJECT)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_PROJECTBASELINE"], OPTION_PROJECTBASELINE,
                GetOptionSetting(currentValues, OPTION_PROJECTBASELINE)));
            coptions.Add(new CommentContentOption(res["LABEL_CONTENTOPTION_CALIBERSERVER"], OPTION_CALIBERSERVER,
                GetOptionSetting(currentValues, OPTION_CALIBERSERVER)));

            return (CommentContentOption[])coptions.ToArray(typeof(CommentContentOption));
        }

        /// <summary>
        /// Gets whether a given option is checked or not.
        /// </summary>
        /// <param name="optionValueToCheck">Binary value of the option to check</param>
        /// <returns>True if ticked, else false</returns>
        public static bool GetOptionSetting(long optionValueToCheck)
        {
            long optionSettings = Convert.ToInt64(GetSetting(APPSETTING_COMMENTCONTENTOPTIONS, DEFAULT_COMMENTCONTENTOPTIONS));
            return GetOptionSetting(optionSettings, optionValueToCheck);
        }

        /// <summary>
        /// Gets whether a given "value combination" has a given option value within it.
        /// "True" if any of the checked option bits are turned on.
        /// </summary>
        /// <param name="optionSettings">"Options value combination" to examine</param>
        /// <param name="valueToCheck">The specific option value to search for within the combination</param>
        /// <returns>True if associated option is ticked, else false</returns>
        private static bool GetOptionSetting(long optionSettings, long valueToCheck)
        {
            // This is true if any bit in valueToCheck is set in the mask, so a combined mask
            // passed as valueToCheck tests for "any of these" rather than "all of these".
            return (!((optionSettings & valueToCheck)==0));
        }

        /// <summary>
        /// Gets the currently saved "filter settings"; that is, the last time the user changed the filter in the RequirementTree.
        /// </summary>
        /// <returns>A FilterSettings object</returns>
        public static FilterSettings GetCurrentFilterSettings()
        {

            // The filter is read from the registry only once. After that the cached object is
            // returned, and changes made directly in the registry are not seen until restart.
            if(currentCachedFilter == null)
            {
                string filter = GetSetting(APPSETTING_FILTER);
                // An empty string means no filter was ever saved. GetSetting returns "" in that
                // case, not null.
                if(!filter.Equals(""))
                {
                    try
                    {
                        currentCachedFilter = new FilterSettings(filter);
                    }
                    catch(Exception)
                    {
                        // Fallthru
                        currentCachedFilter = null;
                    }
                }
                // A missing or unreadable filter is replaced by a default one. Saving it also
                // fills the cache, so the return below is never null.
                if(currentCachedFilter == null)
                {
                    SaveCurrentFilterSettings(new FilterSettings());
                }
            }

            return currentCachedFilter;
        }

        /// <summary>
        /// Saves the specified filter.
        /// </summary>
        /// <param name="filter">The filter to save</param>
        public static void SaveCurrentFilterSettings(FilterSettings filter)
        {
            // The cache is set before the value is written so that later reads match what was
            // saved. If filter is null, the serialize call throws after the cache has already been
            // cleared.
            currentCachedFilter = filter;
            SaveSetting(APPSETTING_FILTER, filter.SerializeObjectData());
        }
	}
}
