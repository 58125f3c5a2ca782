/*
 * Gathers static helpers for locating the default, project and diagram config files and for
 * finding the project that owns a diagram. They also switch the thread culture around file reads
 * and writes and turn fonts into text and back. SetCulture and RestoreCulture share static fields,
 * so a second SetCulture before RestoreCulture overwrites the saved culture. The font helpers use
 * the list separator captured by SetCulture.
 */
using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Threading;

using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignModel.DSModel.TgSupport;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.DesignModel.DSModel;
using Elrevia.Together.OpenAPI3.Model.Elements;
using System.Runtime.InteropServices;
using Elrevia.Together.Core.BuildManager;

namespace Elrevia.Together.Config
{
	class Utils
	{
		#region File names, paths

		[DllImport("kernel32.dll")]
		public static extern void SetLocaleInfo(uint Locale, uint LCType, string lpLCData);

		/// <summary>
		/// The default file is TgNet.config in the plugin's config directory.
		/// </summary>
		public static string GetDefaultConfigFile()
		{
			string strPluginDir = PluginConfigAccess.getInstance().getDirectory(PluginConfigDirectory.CONFIG);
			string strFile = strPluginDir + @"\TgNet.config";
		
			return strFile;
		}

		/// <summary>
		/// Example: a project P whose model path is M gives M\P.config.
		/// </summary>
		public static string GetProjectConfigFile(string sPrjName)
		{
			string sModelPath = TgSupportData.getInstance().getModelPathByProjectName(sPrjName);
			string strFilePath = sModelPath + "\\" + sPrjName + ".config";

			return strFilePath;
		}

		public static string GetDiagramConfigFile(string sDgrFQName)
		{
			return DSUtils.GetDiagramConfigFile(sDgrFQName);
		}

		/// <summary>
		/// Starts at the diagram element and walks up through its parents, returning the $name of
		/// the first element whose $metaclass is Project. It returns an empty string when the walk
		/// ends without one. The element itself is checked first, and the topmost element, which
		/// has no parent, is never checked.
		/// </summary>
		public static string GetProjectNameFromDiagramName(string sDgrFQName)
		{
			Model objModel = ModelAccess.getInstance();
			
			Element objElement = objModel.findElement(sDgrFQName);

			string strRetName = "";
			while (null != objElement.getParent())
			{
				string strClass = ((PropertyMap) objElement).getPropertyValue("$metaclass");
				if ("Project".Equals(strClass))
				{
					strRetName = ((PropertyMap) objElement).getPropertyValue("$name");
					break;
				}
				objElement = objElement.getParent();
			}

			return strRetName;
		}
		#endregion 
		#region static methods
		static CultureInfo _prevCulture ;
        static String _listSeparator;
		/// <summary>
		/// Copies the current culture with user overrides but forces a dot decimal separator, so
		/// numbers written to the config files do not depend on regional settings. Example: under a
		/// culture that writes 1,5, the value is written as 1.5.
		/// </summary>
		public static void SetCulture()
		{
			_prevCulture  = Thread.CurrentThread.CurrentCulture;
			CultureInfo c = new CultureInfo(_prevCulture.LCID,true);
			c.NumberFormat.NumberDecimalSeparator=".";
            // The list separator of the original culture is kept for ConvertValueIfFont.
            _listSeparator = _prevCulture.TextInfo.ListSeparator;
			Thread.CurrentThread.CurrentCulture = c;			
		}
		public static void RestoreCulture()
		{
			// Does nothing if SetCulture has never run.
			if(_prevCulture != null)
				Thread.CurrentThread.CurrentCulture = _prevCulture;
		}

        /// <summary>
        /// Non-font values pass through unchanged. Example: a 10-point bold italic font named Sans
        /// becomes "Sans#%# 10pt#%# style=Bold, Italic".
        /// </summary>
        public static object ConvertValueIfFont(ConfigOption option)
        {
            object val = option.Value;
            if (option.Type.Equals(typeof(System.Drawing.Font)))
            {
                System.Drawing.Font font = option.ValueAsFont;
                val = font.Name + "#%# " + font.SizeInPoints.ToString() + "pt";
                string extraInfo = GetFontStyleString(font);
                if (!"".Equals(extraInfo))
                {
                    val += "#%# style=" + extraInfo;
                }
            }
            return val;
        }

        /// <summary>
        /// Replaces each #%# marker with the list separator captured by SetCulture, giving text the
        /// font converter can parse. Example: with separator ";", the text above becomes "Sans;
        /// 10pt; style=Bold, Italic"; null and non-font types pass through.
        /// </summary>
        public static string ConvertValueIfFont(string sValue, System.Type type)
        {
            string retVal = sValue;
            if (type.Equals(typeof(System.Drawing.Font)))
            {
                if (retVal != null)
                {
                    int index = retVal.IndexOf("#%#");
                    while (index > 0)
                    {
                        retVal = retVal.Substring(0, index) + _listSeparator + retVal.Substring(index + "#%#".Length);
                        index = retVal.IndexOf("#%#");
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Lists the set styles in the order Bold, Italic, Underline, Strikeout, joined by comma
        /// and space; an empty string means no style is set.
        /// </summary>
        private static string GetFontStyleString(Font font)
        {
            string styleString = "";
            if (font.Bold)
            {
                styleString = Append(styleString, "Bold");
            }
            if (font.Italic)
            {
                styleString = Append(styleString, "Italic");
            }
            if (font.Underline)
            {
                styleString = Append(styleString, "Underline");
            }
            if (font.Strikeout)
            {
                styleString = Append(styleString, "Strikeout");
            }
            return styleString;
        }

        /// <summary>
        /// Adds ", " before val unless oldString is still empty.
        /// </summary>
        private static string Append(string oldString, string val)
        {
            string returnValue = oldString;
            if ("".Equals(oldString))
            {
                returnValue += val;
            }
            else
            {
                returnValue +=  ", " + val;
            }
            return returnValue;
        }
        #endregion
	} // class Utils
} // namespace
