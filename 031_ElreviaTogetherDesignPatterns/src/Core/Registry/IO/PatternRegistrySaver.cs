/*
 * Writes every registry item to the PatternRegistry.xml file used by PatternRegistryLoader. Each
 * item becomes a "pattern" element with one child element per property, whose value sits in a
 * "value" attribute.
 */
using System;
using System.Collections;
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	/// <summary>
	/// This class saves a patttern hierarchy (represented by a PatternRegistry) to
	/// a xml file.
	/// </summary>
	internal class PatternRegistrySaver
	{
		//fields		
		PatternRegistry m_objRegistry;
		
		//constructor
		public PatternRegistrySaver( PatternRegistry objRegistry )
		{
			m_objRegistry = objRegistry;
		}

		//public operations
		/// <summary>
		/// Save the hierarchy to the .xml file
		/// </summary>
		public bool Save()
		{
			bool ok = false;
			try
			{
				XDocument doc = new XDocument( PatternRegistryLoader.FileName(), "patterns" );
				// Existing content is dropped first; doc.Save runs only after all items are
				// written, and any exception makes Save return false.
				doc.Root.Clear();
				
				IPatternRegistryItems items = this.m_objRegistry.Items;
				for(int i=0;i<items.Count;i++) 
				{
					IPatternRegistryItem item = items[i] as IPatternRegistryItem;
					SavePattern( doc.Root, item as PatternRegistryItem );
				}
				
				doc.Save();
				ok = true;
			}
			catch( Exception )
			{
			}
			return ok;
		}
		
		private void SavePattern( XDocNode xmlParent, PatternRegistryItem item )
		{
			XDocNode xmlNode = xmlParent.AddNode("pattern");
			
			Hashtable props = new Hashtable();
			item.GetProperties( props );
			// Hashtable enumeration order is not defined, so the order of child elements can
			// differ between saves; the loader reads by tag name, not by position.
			IDictionaryEnumerator enumerator = props.GetEnumerator();
			while(enumerator.MoveNext())
			{
				string key = enumerator.Key as string;
				string value = enumerator.Value as string;
				AddTagProperty( xmlNode, key, value );
			}
		}

		private void AddTagProperty( XDocNode xmlNode, string sTag, string sValue )
		{
			XDocNode xmlSubNode = xmlNode.AddNode(sTag);
			xmlSubNode.SetAttribute("value",sValue);
		}
	}
}
