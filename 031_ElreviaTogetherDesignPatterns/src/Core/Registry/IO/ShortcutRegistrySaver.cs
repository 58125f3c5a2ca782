/*
 * Writes the shortcut registry back to the file the loader reads. It opens the document with root
 * "shortcuts", empties the root and writes every top-level item through _stash. _stash adds a
 * "shortcut" element with the item's attributes and recurses into the item's children. Save
 * returns false on any exception, and only the final pXDoc.Save call writes the file.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.Core.Util.XmlUtil;


namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	//
	// ShortcutRegistrySaver class.
	//
	class ShortcutRegistrySaver
	{
		private PatternShortcutRegistry m_pShortcutRegistry = null;

		public ShortcutRegistrySaver(PatternShortcutRegistry objRegistry)
		{
			m_pShortcutRegistry = objRegistry;
		}

		public bool Save()
		{
			bool result = false;
			try
			{
				//
				// Create xml file for shortcut data storing.
				//
				XDocument pXDoc = new XDocument(ShortcutRegistryLoader._getRegistryFileName(), "shortcuts");
				pXDoc.Root.Clear();
				for(int i=0; i<m_pShortcutRegistry.Root.Count; i++)
				{
					PatternShortcutItem objChildItem = m_pShortcutRegistry.Root[i] as PatternShortcutItem;
					_stash(pXDoc.Root, objChildItem);
				}
				pXDoc.Save();
				result = true;
			}
			catch(Exception)
			{
			}

			return result;
		}

		private void _stash(XDocNode objNode, PatternShortcutItem objShortcut)
		{
			XDocNode objNewNode = objNode.AddNode("shortcut");
			objNewNode.SetAttribute("id", objShortcut.Id.ToString());
			// The item's current name is written, so names resolved from "$" aliases on load are
			// saved in resolved form.
			objNewNode.SetAttribute("name", objShortcut.Name);
			objNewNode.SetAttribute("type", DataConverter.PatternShortcutType2Str(objShortcut.Type));
			if (objShortcut.Type == PatternShortcutType.Pattern)
			{
				objNewNode.SetAttribute("upid", objShortcut.UPID);
			}
			objNewNode.SetAttribute("visible", DataConverter.Bool2Str(objShortcut.Visible));
			for(int i=0; i<objShortcut.Count; i++)
			{
				PatternShortcutItem objChildItem = objShortcut[i] as PatternShortcutItem;
				_stash(objNewNode, objChildItem);
			}
		}
	}
}
