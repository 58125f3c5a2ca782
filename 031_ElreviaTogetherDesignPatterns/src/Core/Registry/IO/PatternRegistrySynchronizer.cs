/*
 * Brings the pattern registry in line with the patterns currently available: XML design templates
 * under the user home "templets" folder, plus code patterns and code templates from their
 * backends. Process gathers all three into m_objPatternFiles, keyed by UPID. It then flags
 * registry items with no matching key as Removed, creates items for new keys and refreshes
 * existing ones from header data. Entries with the same key replace each other in load order, so
 * code templates win over code patterns, which win over design templates.
 */
using System;
using System.Collections;
using System.IO;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Template;
using Elrevia.Together.DesignPatterns.Core.Pattern;

namespace Elrevia.Together.DesignPatterns.Core.Registry.IO
{
	/// <summary>
	/// creates and adjusts registry items according to file system
	/// </summary>
	internal class PatternRegistrySynchronizer
	{
		private PatternRegistry m_objRegistry;
		
		public PatternRegistrySynchronizer( PatternRegistry objRegistry )
		{
			m_objRegistry = objRegistry;
		}
		
		public void Process() 
		{
			// The order matters because later loaders replace entries with the same key, and
			// CreateOrUpdateRegistry must run after all three.
			LoadDesignTemplateFiles();
			LoadCodePatterns();
			LoadCodeTemplates();
			CreateOrUpdateRegistry();
		}

		//
		// structure for file information to find patterns
		//
		internal struct PatternFileInfo
		{
			public string      m_sFileName;
			public PatternType m_enType;
			/// <summary>
			/// Header whose values FillProperties copies into a registry item.
			/// </summary>
			public Header      m_objHeader;
		}
		
		//
		// loading information about design pattern
		//
		private Hashtable m_objPatternFiles = new Hashtable();

		//
		// enumerate files containing design patterns
		//
		private void LoadDesignTemplateFiles()
		{
			try
			{
				string directory = PluginConfigAccess.getInstance().getDirectory( PluginConfigDirectory.UserHome );
				directory +=@"\templets";
				string mask = "*.xml";
				
				// A missing folder adds nothing; an exception from any file stops the scan of the
				// remaining files.
				if( !Directory.Exists(directory) ) 
				{
					return;
				}
				
				string[] files = Directory.GetFiles(directory, mask);
								
				foreach(string file in files)
				{
					HeaderLoader loader = new HeaderLoader();
					// The result of Load is ignored; a file without a usable header gives an empty
					// upid and is skipped below.
					loader.Load( file );
					PatternFileInfo info = new PatternFileInfo();
					info.m_enType = PatternType.DesignTemplate;
					info.m_objHeader = loader;
					info.m_sFileName = file;
					
					string upid = loader.GetProperty("upid");
					if( upid.Length > 0 )
					{
						m_objPatternFiles[upid] = info;
					}
				}
			}
			catch( Exception ) {}
		}
		
		//
		// fetch code templates from backend
		//
		private void LoadCodeTemplates()
		{
			try
			{
				Hashtable loadedTemplates = TemplateAccess.getTemplates();
				IDictionaryEnumerator enumerator = loadedTemplates.GetEnumerator();
				while(enumerator.MoveNext())
				{
					string uid = enumerator.Key as string;
					TemplateImpl template = enumerator.Value as TemplateImpl;
					
					PatternFileInfo info = new PatternFileInfo();
					info.m_enType = PatternType.CodeTemplate;
					info.m_objHeader = template.Header;
					info.m_sFileName = template.FileName;
					// Keyed by the backend's dictionary key, not by the header's upid value.
					m_objPatternFiles[uid] = info;
				}
			}
			catch( Exception ) {}
		}

		//
		// fetch code patterns from backend
		//
		private void LoadCodePatterns()
		{
			try
			{
				Hashtable loadedPatterns = PatternToolSmithAccess.getToolSmith();
				IDictionaryEnumerator enumerator = loadedPatterns.GetEnumerator();
				while(enumerator.MoveNext())
				{
					string uid = enumerator.Key as string;
					PatternImpl pattern = enumerator.Value as PatternImpl;

					PatternFileInfo info = new PatternFileInfo();
					info.m_enType = PatternType.CodePattern;
					info.m_objHeader = pattern.Header;
					info.m_sFileName = pattern.GetType().FullName; // the type name stands in for a file name
					m_objPatternFiles[uid] = info;
				}
			}
			catch( Exception ) {}
		}
		
		//
		// updating the pattern registry
		//
		private void CreateOrUpdateRegistry()
		{
			// remove old entries
			IPatternRegistryItems registryItems = m_objRegistry.Items;
			// Items are only flagged here, never removed; this pass runs before new items are
			// added, so they are not tested.
			for(int i=0; i<registryItems.Count; i++)
			{
				PatternRegistryItem item = registryItems[i] as PatternRegistryItem;
				if(!m_objPatternFiles.ContainsKey( item.UPID ))
				{
					item.StatusOn( PatternStatus.Removed );
				}
			}
			
			// create new entre, update existing entries
			IDictionaryEnumerator enumerator = m_objPatternFiles.GetEnumerator();
			while(enumerator.MoveNext())
			{
				string uid = enumerator.Key as string;
				PatternFileInfo info = (PatternFileInfo) enumerator.Value;
				// For an item flagged Removed in an earlier run, UpdateItem turns Registered on
				// without turning any status off.
				PatternRegistryItem item = m_objRegistry.FindItem( uid ) as PatternRegistryItem;
				if(item == null)
				{
					this.CreateAndAddItem( info );
				}
				else
				{
					this.UpdateItem( item, info );					
				}
			}
		}

		//
		// create a registry item
		//
		private void CreateAndAddItem( PatternFileInfo info )
		{
			PatternRegistryItem item = new PatternRegistryItem();
			// New items get both New and Registered.
			item.StatusOn( PatternStatus.New );
			item.StatusOn( PatternStatus.Registered );
			
			Hashtable props = new Hashtable();
			this.FillProperties( info, props );
			item.SetProperties( props );
			
			m_objRegistry.Add( item );
		}

		//
		// update a registry item
		//
		private void UpdateItem(PatternRegistryItem item , PatternFileInfo info)
		{
			item.StatusOn( PatternStatus.Registered );
			
			Hashtable props = new Hashtable();
			this.FillProperties( info, props );
			item.SetProperties( props );
		}
		
		//
		// filling properties to fill a registry item
		//
		private void FillProperties(PatternFileInfo info, Hashtable props)
		{
			// These are the same thirteen keys that PatternRegistryLoader reads. "path" and "type"
			// come from the file info rather than the header, and the two list values pass through
			// TemplateMetaList2Model.
			props.Add("upid", info.m_objHeader.GetProperty("upid") );
			props.Add("parent-upid", info.m_objHeader.GetProperty("parent-upid") ); 
			props.Add("name", info.m_objHeader.GetProperty("name") ); 
			props.Add("description", info.m_objHeader.GetProperty("description") ); 
			props.Add("path", info.m_sFileName );
			props.Add("goal", info.m_objHeader.GetProperty("goal") ); 
			props.Add("type", DataConverter.PatternType2Str( info.m_enType ) ); 
			props.Add("category", info.m_objHeader.GetProperty("category") ); 
			props.Add("language", info.m_objHeader.GetProperty("language") ); 
			props.Add("default", info.m_objHeader.GetProperty("default") ); 
			props.Add("enabled", info.m_objHeader.GetProperty("enabled") ); 
			props.Add("diagrams", DataConverter.TemplateMetaList2Model( info.m_objHeader.GetProperty("diagrams") ) ); 
			props.Add("containerMetaclasses", DataConverter.TemplateMetaList2Model( info.m_objHeader.GetProperty("containerMetaclasses") ) ); 
		}
	}
}
