/*
 * Reads the shortcut tree from an XML file in the user configuration directory into a
 * PatternShortcutRegistry. Load first loads a category alias table from the same path without its
 * extension. It then hands each top-level "shortcut" element to _extract, which builds the item,
 * attaches it to its container and recurses into nested elements. The alias table lives in a field
 * because _extract reads it at every level.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.Core.Util.XmlUtil;
using System.Collections;


namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	//
	// ShortcutRegistryLoader class.
	//
	class ShortcutRegistryLoader
	{
		private PatternShortcutRegistry m_pShortcutRegistry = null;
		private Hashtable m_pCategoryAliases = null;

		/// <summary>
		/// ShortcutRegistrySaver uses this path too, so both read and write the same file.
		/// </summary>
		internal static string _getRegistryFileName()
		{
			PluginConfigAccess objConfigAccess = PluginConfigAccess.getInstance();
			string sFilePath = objConfigAccess.getDirectory(PluginConfigDirectory.userConfig)
				+ "\\ShortcutRegistry.xml";

			return sFilePath;
		}

		public ShortcutRegistryLoader(PatternShortcutRegistry objRegistry)
		{
			m_pShortcutRegistry = objRegistry;
		}

		public bool Load()
		{
			bool result = false;
			try
			{
				string sRegistryFileName = _getRegistryFileName();
				// Strips the extension, e.g. "...\ShortcutRegistry.xml" becomes
				// "...\ShortcutRegistry".
				string sAliasFileName = sRegistryFileName.Substring(0, sRegistryFileName.LastIndexOf("."));
				m_pCategoryAliases = new ExtendedProperties(sAliasFileName);

				// 
				// Parse xml file to extract shortcut data.
				//
				XDocument pXDoc			 = new XDocument(sRegistryFileName, "shortcuts");
				XDocNodes pShortcutNodes = pXDoc.Root.GetChilds("shortcut");

				pShortcutNodes.SetParentFilter(pXDoc.Root, true);
				
				for(int i=0; i<pShortcutNodes.Count; i++)
				{
					XDocNode objChildNode = pShortcutNodes[i];
					_extract(objChildNode, m_pShortcutRegistry.Root as PatternShortcutItem);
				}
				// Any exception returns false, but items added before it stay in the registry.
				result = true;
			}
			catch(Exception)
			{
			}

			return result;
		}

		private void _extract(XDocNode objNode, PatternShortcutItem objContainer)
		{
			PatternShortcutItem objNewShortcut = new PatternShortcutItem(m_pShortcutRegistry, objContainer);
			// int.Parse throws on a missing or non-numeric id, which aborts the whole Load.
			objNewShortcut.SetId(int.Parse(objNode.GetAttribute("id")));			
			string name = objNode.GetAttribute("name");
			// A name starting with "$" is an alias key; a key with no table entry, such as "$x",
			// is kept verbatim.
			if ((name != null) && (name.StartsWith("$")) && (m_pCategoryAliases.ContainsKey(name)))
			{
				name = m_pCategoryAliases[name] as string;
			}
			objNewShortcut.Name = name;
			objNewShortcut.Type	 = DataConverter.Str2PatternShortcutType(objNode.GetAttribute("type"));
			if (objNewShortcut.Type == PatternShortcutType.Pattern)
			{
				objNewShortcut.UPID = objNode.GetAttribute("upid");
			}		
			objNewShortcut.Visible	 = DataConverter.Str2Bool(objNode.GetAttribute("visible"));
			// The item is attached before its children are read, so the tree is built depth first
			// in document order.
			objContainer.InternalAdd(objNewShortcut);
			XDocNodes pShortcutNodes = objNode.GetChilds("shortcut");
			pShortcutNodes.SetParentFilter(objNode, true);
			for(int i=0; i<pShortcutNodes.Count; i++)
			{
				XDocNode objChildNode = pShortcutNodes[i];
				_extract(objChildNode, objNewShortcut);
			}
		}
	}
}
