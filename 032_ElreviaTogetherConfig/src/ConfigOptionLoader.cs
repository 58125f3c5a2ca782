/*
 * Reads one level's config file, a TgConfig XML document, and adds an option to the level for each
 * Option element under the root. Assembly elements are read first, so their qualified names can
 * resolve option types that Type.GetType cannot find from the type name alone. Those names are
 * kept in a static collection shared by every loader, so an assembly listed in one file also
 * serves files loaded later. Attribute text is converted with each type's TypeConverter under the
 * invariant culture, while the thread culture is switched for the load and restored afterwards.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Specialized;
using System.Xml;

using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.Core.Util.XmlUtil;

namespace Elrevia.Together.Config
{
	class ConfigOptionLoader
	{
        /// <summary>
        /// Grows across all loads and is never cleared; a name already present is not added again.
        /// </summary>
        private static StringCollection _assemblyNames = new StringCollection();

		private ConfigLevel _objConfigLevel = null;

		public ConfigOptionLoader(ConfigLevel objConfigLevel)
		{
			_objConfigLevel = objConfigLevel;
		}

		#region public methods
		/// <summary>
		/// Any exception ends the load, but options added before it stay in the level, and the
		/// culture is restored in every case.
		/// </summary>
		public void Load()
		{
			try
			{
				Utils.SetCulture();

				XDocument objDoc = new XDocument(this._objConfigLevel.ConfigFile, "TgConfig");
				XDocNodes assemblyElements = objDoc.Root.GetChilds("Assembly");
                LoadAssemblies(assemblyElements);

				XDocNodes optionElements = objDoc.Root.GetChilds("Option");
				for (int i=0; i < optionElements.Count; i++)
				{
					XDocNode objOption = optionElements[i];

					ConfigOption option = CreateConfigOption(objOption);
					_objConfigLevel.AddOption(option);
				}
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
        private void LoadAssemblies(XDocNodes assemblyElements)
        {
            for (int i = 0; i < assemblyElements.Count; i++)
            {
                XDocNode xmlNode = assemblyElements[i];

                string name = xmlNode.GetAttribute("Name").Trim();
                string version = xmlNode.GetAttribute("Version").Trim();
                string culture = xmlNode.GetAttribute("Culture").Trim();
                string publicKeyToken = xmlNode.GetAttribute("PublicKeyToken").Trim();

                if (name.Length > 0 && version.Length > 0 && culture.Length > 0 && publicKeyToken.Length > 0)
                {
                    string fullName = name + ", Version=" + version + ", Culture=" + culture + ", PublicKeyToken=" + publicKeyToken;

                    if (!_assemblyNames.Contains(fullName))
                    {
                        _assemblyNames.Add(fullName);
                    }
                }
            }
        }

		/// <summary>
		/// Returns null, which AddOption then ignores, when Name is missing or the type cannot be
		/// resolved.
		/// </summary>
		private ConfigOption CreateConfigOption(XDocNode xmlNode)
		{
			ConfigOption objOption = null;

			string name = xmlNode.GetAttribute("Name", null);
			string type = xmlNode.GetAttribute("Type", "");

			// Case-insensitive lookup that returns null instead of throwing; a type name without
			// an assembly is only found in the calling assembly or mscorlib, hence the ResolveType
			// fallback.
			Type objType = System.Type.GetType(type, false, true);
            if (null == objType)
            {
                objType = ResolveType(type);
            }

			if ((null != name) && (null != objType))
			{
				objOption = new ConfigOption(name, objType, _objConfigLevel);
				// A missing Category or SubCategory defaults to General; SubCategory keeps the raw
				// key for saving and a translated text for display.
				objOption.Category = ReadStringValue(xmlNode, "Category", "General", typeof(string)) as string;
				objOption.SubCategoryNotTranslated = ReadStringValue(xmlNode, "SubCategory", "General", typeof(string)) as string;
				objOption.SubCategory = ResourcesAccess.ResManager.CallerResourceProvider().GetString(objOption.SubCategoryNotTranslated);
				// DefaultValue and Value are parsed as the option's own type; an absent Value
				// stays null, so the option inherits from the parent level.
				objOption.DefaultValue = ReadStringValue(xmlNode, "DefaultValue", null,  objType);
				objOption.DisplayName = ResourcesAccess.ResManager.CallerResourceProvider().GetString(name);
				objOption.IsBrowsable = (bool) ReadStringValue(xmlNode, "IsBrowsable", true.ToString(), typeof(bool));
				objOption.IsReadOnly = (bool) ReadStringValue(xmlNode, "IsReadOnly", false.ToString(), typeof(bool));
				objOption.Value = ReadStringValue(xmlNode, "Value", null, objType);
				// Level defaults to 0 when the attribute is absent.
				objOption.Level = (int) ReadStringValue(xmlNode, "Level", 0.ToString(), typeof(int));
                // The description comes from the resources under the key name plus ".Description".
                objOption.Description = ResourcesAccess.ResManager.CallerResourceProvider().GetString(name + ".Description");
            }

			return objOption;
		}

		/// <summary>
		/// Converts the attribute text, read with strDefaultValue as the fallback, from an
		/// invariant-culture string. If that gives nothing, it converts strDefaultValue itself. It
		/// returns null when neither converts or the type has no converter from string. Example:
		/// IsBrowsable="maybe" fails for bool, and then "True" converts to true.
		/// </summary>
		private object ReadStringValue(XDocNode xmlNode, string strAttributeName, string strDefaultValue, Type objType)
		{
			object objValue = null;

			// For Font options, the saved marker is first replaced so the converter can parse the
			// text.
			string strValue = Utils.ConvertValueIfFont(xmlNode.GetAttribute(strAttributeName, strDefaultValue), objType);
			TypeConverter converter = TypeDescriptor.GetConverter(objType);
			if ((null != converter) && converter.CanConvertFrom(typeof(string)))
			{
				if (null != strValue)
				{
					try
					{
						objValue = converter.ConvertFromString(null, CultureInfo.InvariantCulture, strValue);
					}
					catch(Exception)
					{
					}
				}

				if ((null == objValue) && (null != strDefaultValue))
				{
					try
					{
						objValue = converter.ConvertFromString(null, CultureInfo.InvariantCulture, strDefaultValue);
					}
					catch(Exception)
					{
					}
				}
			}

			return objValue;
		}

		private string ReadText(XDocNode xmlNode, string defaultText)
		{
			string text = defaultText;

            XmlNode firstChild = xmlNode.NodeApi.FirstChild;
            if ((null != firstChild) && (firstChild.NodeType == XmlNodeType.Text))
			{
				text = firstChild.Value;
			}
			return text;
		}

        /// <summary>
        /// Tries each recorded assembly in the order it was added and returns the first type found,
        /// or null if none matches.
        /// </summary>
        private Type ResolveType(string type)
        {
            Type returnValue = null;

            for (int i = 0; i < _assemblyNames.Count; i++)
            {
                string fullName = System.Reflection.Assembly.CreateQualifiedName(_assemblyNames[i], type);
                returnValue = System.Type.GetType(fullName, false, true);
                if (null != returnValue)
                {
                    break;
                }
            }

            return returnValue;
        }		
		#endregion
	} // class ConfigOptionLoader
} // NameSpace
