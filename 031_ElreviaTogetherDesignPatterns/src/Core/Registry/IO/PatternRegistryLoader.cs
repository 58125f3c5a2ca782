/*
 * Rebuilds registry items from PatternRegistry.xml in the user home directory. Each "pattern"
 * element becomes a PatternRegistryItem whose thirteen properties come from the "value" attributes
 * of child elements named after each property. PatternRegistrySaver writes the same layout back.
 */
using System;
using System.Collections;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.Core.Util.XmlUtil;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	/// <summary>
	/// Summary description for PatternRegistryLoader
	/// </summary>
	internal class PatternRegistryLoader
	{
		//fields		
		PatternRegistry m_objRegistry;
		
		//constructor
		public PatternRegistryLoader( PatternRegistry objRegistry )
		{
			m_objRegistry = objRegistry;
		}

		//public operations
		
		public bool Load()
		{
			bool ok = false;
			try
			{
				// Items are added one at a time, so an exception partway through leaves the
				// earlier items in the registry while Load returns false.
				XDocument doc = new XDocument( FileName(), "patterns" );
				XDocNodes patternNodes = doc.Root.GetChilds("pattern");
				for(int i=0;i<patternNodes.Count;i++) 
				{
					XDocNode node = patternNodes[i] as XDocNode;
					PatternRegistryItem patternItem = this.LoadPattern( node );
					m_objRegistry.Add( patternItem );
				}
				ok = true;
			}
			catch( Exception )
			{
			}
			return ok;
		}

		private PatternRegistryItem LoadPattern( XDocNode node )
		{
			PatternRegistryItem item = new PatternRegistryItem();
			Hashtable properties = new Hashtable();
			
			// Every tag gets an entry, "" when it is missing, so each item carries the same
			// thirteen keys that PatternRegistrySynchronizer fills.
			AddTagProperty( node, "parent-upid", "", properties ); 
			AddTagProperty( node, "category", "", properties ); 
			AddTagProperty( node, "default", "", properties ); 
			AddTagProperty( node, "enabled", "", properties ); 
			AddTagProperty( node, "description", "", properties ); 
			AddTagProperty( node, "diagrams", "", properties ); 
			AddTagProperty( node, "goal", "", properties ); 
			AddTagProperty( node, "language", "", properties ); 
			AddTagProperty( node, "name", "", properties ); 
			AddTagProperty( node, "path", "", properties ); 
			AddTagProperty( node, "containerMetaclasses", "", properties ); 
			AddTagProperty( node, "type", "", properties ); 
			AddTagProperty( node, "upid", "", properties ); 

			item.SetProperties( properties );
			return item;
		}

		private void AddTagProperty( XDocNode node, string sTag, string sDefaultValue, Hashtable properties )
		{
			string value = sDefaultValue;
			XDocNodes xmlNodes = node.GetChilds(sTag);
			// Only the first child with the tag is read; Hashtable.Add throws on a repeated key,
			// which the distinct tag list above never produces.
			if(xmlNodes.Count > 0)
			{
				XDocNode xmlNode = xmlNodes[0] as XDocNode;
				value = xmlNode.GetAttribute("value", sDefaultValue ); 
			}
			properties.Add(sTag,value);
		}

		//private operations
		internal static string FileName()
		{ 
			// Shared by the loader and PatternRegistrySaver, so both use the same file.
			return PluginConfigAccess.getInstance().getDirectory( PluginConfigDirectory.UserHome ) + @"\PatternRegistry.xml";
		}
	}
}
