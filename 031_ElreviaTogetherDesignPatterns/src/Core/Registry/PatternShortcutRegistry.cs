using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Globalization;
using Elrevia.Together.DesignPatterns.Core.Registry.IO;
using Elrevia.Together.DesignPatterns.Core.Registry.View;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	/// <summary>
	/// container class for the PatternShortcutItems
	/// </summary>
	internal class PatternShortcutRegistry : IPatternShortcutRegistry 
	{
		PatternShortcutItem m_objRoot = null;
		int m_nId = 0;
		Hashtable m_objViewMapper = new Hashtable();

		/// <summary>
		/// constructor, creates a root element
		/// </summary>
		public PatternShortcutRegistry() 
		{
			m_objRoot = new PatternShortcutItem( this, null );
			// The root always gets id 1; GetNewId then hands out 2, 3 and so on.
			m_nId++;
		  	m_objRoot.SetId(m_nId);	
  			m_objRoot.Type = PatternShortcutType.Folder;
			m_objRoot.Name = DPResources.GetString("$dlg_pattern_orginizer_root_name");
		}

		/// <summary>
		/// returns the root element of the Registry
		/// </summary>
		public IPatternShortcutItem Root 
		{
			get { return m_objRoot; }
		}

		/*
		 * Operations
		 */

		/// <summary>
		/// save the shotcut registry
		/// </summary>
		/// <returns> true if successful </returns>
		public bool Save()
		{
			ShortcutRegistrySaver saver = new ShortcutRegistrySaver( this );
			return saver.Save();
		}

		/// <summary>
		/// creates view object from Registry 
		/// </summary>
		/// <returns> view object </returns>
		public ISRegistryView CreateView( IPatternShortcutRegistryFilter objFilter ) 
		{
			SRegistryView objView = null;
			
			// Picks the smallest free view id starting at 1, so ids of removed views are reused.
			int i=1;
			while(m_objViewMapper.ContainsKey(i))
			{
				i++;
			}
			
			objView = new SRegistryView( i, this, objFilter );
			m_objViewMapper[i] = objView;
			return objView;
		}

		/// <summary>
		/// removes the view object from internal registry for view management
		/// </summary>
		public void RemoveView( ISRegistryView objView ) 
		{
			SRegistryView view = objView as SRegistryView;
			// Throws if the view is not an SRegistryView.
			m_objViewMapper.Remove(view.ViewId);			
		}

		/// <summary>
		/// returns a specific pattern shortcut item given its id
		/// </summary>
		public IPatternShortcutItem Find(int nId) 
		{ 
			return m_objRoot.FindAll(nId); 
		}

		/// <summary>
		/// returns a specific pattern shortcut item given its upid
		/// </summary>
		public IPatternShortcutItem Find(string upid) 
		{ 
			return m_objRoot.FindAll(upid); 
		}

		/// <summary>
		/// clears the registryhierarchy
		/// </summary>
		public void Clear() 
		{
			ArrayList rootItems = new ArrayList();
			// Root children are copied out first because Delete removes each one from the root's
			// list while the loop runs.
			for(int i=0; i< m_objRoot.Count; i++)
			{
				rootItems.Add(m_objRoot[i]);
			}
			
			for(int i=0; i< rootItems.Count; i++)
			{
				IPatternShortcutItem item = rootItems[i] as IPatternShortcutItem;
				item.Delete();
			}
		}
		
		/*
		 * Internal use only
		 */
		
		internal int GetNewId()
		{
			m_nId++;
			return m_nId;
		}

		/*
		 * Loading and saving
		 */
		public bool Load()
		{
			bool ok = false;
			ShortcutRegistryLoader loader = new ShortcutRegistryLoader( this );
			ok = loader.Load();
			// Moves the id counter past every id found after loading so later GetNewId calls
			// return unused ids.
			m_nId = m_objRoot.GetHighetId(m_nId);
			return ok;
		}
		
		public void DoShortcutAdded(PatternShortcutItem objNewShortcut, PatternShortcutItem objAnchorShortcut) 
		{
			// Every open view gets the change; a view added or removed during this loop would
			// break the enumeration.
			IDictionaryEnumerator enumerator = m_objViewMapper.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				SRegistryView view = enumerator.Value as SRegistryView;
				view.Builder.ProcessAddedShortcut( objNewShortcut, objAnchorShortcut );
			}
		}
		
		public void DoShortcutDeleted( PatternShortcutItem objDeletedShortcut )
		{
			IDictionaryEnumerator enumerator = m_objViewMapper.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				SRegistryView view = enumerator.Value as SRegistryView;
				view.Builder.ProcessDeletedShortcut( objDeletedShortcut );
			}
		}
	}
}
