/*
 * Writes one level's options back to its config file. It opens the file as a TgConfig document,
 * removes any existing ConfigOptions elements and adds a fresh one. It then writes an Option
 * element for each option that holds its own value, so inherited values are not repeated at this
 * level. Attributes equal to the loader's defaults are left out. Conversions run between
 * Utils.SetCulture and RestoreCulture, and any exception ends the save without reaching the
 * caller.
 */
using System;
using Elrevia.Together.Core.Util.XmlUtil;

namespace Elrevia.Together.Config
{
	class ConfigOptionSaver
	{
		private ConfigLevel _objConfigLevel;
		public ConfigOptionSaver(ConfigLevel objConfigLevel)
		{
			_objConfigLevel = objConfigLevel;
		}

        #region public methods
        public void Save()
		{
			try
			{
				Utils.SetCulture();

				XDocument objDoc = new XDocument(this._objConfigLevel.ConfigFile, "TgConfig");

				// Replacing the whole ConfigOptions element keeps repeated saves from piling up
				// duplicate option entries.
				XDocNodes objChilds = objDoc.Root.GetChilds("ConfigOptions");
				int i;
				for (i=0;i<objChilds.Count;i++)
				{
					objDoc.Root.NodeApi.RemoveChild(objChilds[i].NodeApi);
				}

				XDocNode objConfigOptions = objDoc.Root.AddNode("ConfigOptions");
                // GetOptions loads the level first if that has not happened yet.
                System.Collections.IDictionaryEnumerator objEnum = _objConfigLevel.GetOptions();
				while (objEnum.MoveNext())
				{
					ConfigOption objConfigOption = objEnum.Value as ConfigOption;
					// save only own options
					if (null != objConfigOption.getOwnValue())
					{
						SaveOption(objConfigOptions, objConfigOption);
					}
				}
			
				objDoc.Save();

			}
			catch(Exception)
			{
			}
			finally
			{
				Utils.RestoreCulture();
			}
		}
		#endregion

        #region inner methods

        /// <summary>
        /// Name, Type and Value are always written. Category and SubCategory are left out when they
        /// are General, IsBrowsable is written only when false, IsReadOnly only when true and Level
        /// only when nonzero, matching the loader's defaults. Example: a browsable, writable,
        /// level-0 option in General gets only Name, Type, Value and, if set, DefaultValue.
        /// </summary>
        private void SaveOption(XDocNode xmlNode, ConfigOption objConfigOption)
		{
			XDocNode objOptionNode = xmlNode.AddNode("Option");
			WriteStringValue(objOptionNode, "Name", objConfigOption.Name);
			WriteStringValue(objOptionNode, "Type", this.GetTypeName(objConfigOption.Type));
			if (!objConfigOption.Category.Equals("General"))
			{
				WriteStringValue(objOptionNode, "Category", objConfigOption.Category);
			}
			if (!objConfigOption.SubCategoryNotTranslated.Equals("General"))
			{
				WriteStringValue(objOptionNode, "SubCategory", objConfigOption.SubCategoryNotTranslated);
			}
			// Fonts are flattened to marker-separated text, which Utils turns back into parsable
			// font text on load.
			WriteStringValue(objOptionNode, "Value", Utils.ConvertValueIfFont(objConfigOption));
			if (null != objConfigOption.DefaultValue)
			{
				WriteStringValue(objOptionNode, "DefaultValue", objConfigOption.DefaultValue);
			}
			if (!objConfigOption.IsBrowsable)
			{
				WriteStringValue(objOptionNode, "IsBrowsable", objConfigOption.IsBrowsable);
			}
			if (objConfigOption.IsReadOnly)
			{
				WriteStringValue(objOptionNode, "IsReadOnly", objConfigOption.IsReadOnly);
			}
            // The description is stored as element text only when it differs from the display
            // name.
            if (!objConfigOption.Description.Equals(objConfigOption.DisplayName))
			{
				WriteText(objOptionNode, objConfigOption.Description);
			}
			if (0 != objConfigOption.Level)
			{
				WriteStringValue(objOptionNode, "Level", objConfigOption.Level);
			}

			objOptionNode.NodeApi.Normalize();
		}

		/// <summary>
		/// Skips null values and values whose type cannot convert to string; ConvertToString uses
		/// the current culture, which SetCulture has given a dot decimal separator.
		/// </summary>
		private void WriteStringValue(XDocNode xmlNode, string strAttributeName, object objValue)
		{
			if ((null != strAttributeName) && (null != objValue))
			{
				System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(objValue.GetType());
				if ((null != converter) && converter.CanConvertTo(typeof(string)))
				{
					xmlNode.SetAttribute(strAttributeName, converter.ConvertToString(objValue));
				}
			}
		}

		private void WriteText(XDocNode xmlNode, string text)
		{
			xmlNode.NodeApi.AppendChild(xmlNode.NodeApi.OwnerDocument.CreateTextNode(text));
		}

		/// <summary>
		/// Only the full type name is stored, without its assembly, so reading it back for types
		/// outside mscorlib relies on the file's Assembly entries.
		/// </summary>
		private string GetTypeName(Type objType)
		{
			return objType.FullName;
		} 
		#endregion
	} // class ConfigOptionSaver
} // namespace
