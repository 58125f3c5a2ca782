using System;
using System.Collections;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Globalization;

namespace Elrevia.Together.DesignPatterns.Core.Registry
{
	/// <summary>
	/// Summary description for PatternShortcutItem.
	/// </summary>
	internal class PatternShortcutItem : GlobalizedObject, IPatternShortcutItem
	{
		//fields
		PatternShortcutRegistry m_objShortcutRegistry = null;
		/// <summary>
		/// -1 marks an item whose id has not been set; SetId assigns ids from the registry counter,
		/// which starts above zero.
		/// </summary>
		int m_nID = -1;
		string m_sName = "";
		PatternShortcutType m_enType = PatternShortcutType.Folder;
		IPatternRegistryItem m_objRegistryItem = null;
		bool m_boVisible = true;
		PatternShortcutItem m_objParent = null;
		ArrayList   m_objChilds = new ArrayList();
		/// <summary>
		/// Maps child id to child item so Find is a direct lookup; it is kept in step with
		/// m_objChilds by Paste, RemoveChild and InternalAdd.
		/// </summary>
		Hashtable  m_objMapper = new Hashtable();
		/// <summary>
		/// Keeps the UPID even when no registry item is attached, so an unresolved shortcut still
		/// knows what it points at.
		/// </summary>
		string m_objUPID = "";

		//constructors
		public PatternShortcutItem( PatternShortcutRegistry objShortcutRegistry, 
												PatternShortcutItem objParent ) 
		{
			m_objShortcutRegistry = objShortcutRegistry;
			m_objParent = objParent;
		}
	
		/// <summary>
		/// Name attribute as it is shown in the registry view
		/// </summary>
		[System.ComponentModel.CategoryAttribute( "General" )]
		public string Name 
		{ 
			get{ return m_sName; }
			set{ m_sName = value; }
		}

		/// <summary>
		/// boolean flag describing, whether the item is visible in the RegistryView or not
		/// </summary>
		[System.ComponentModel.CategoryAttribute( "General" )]
		public bool Visible
		{ 
			get{ return m_boVisible; }
			set{ m_boVisible = value; }
		}

		/// <summary>
		/// boolean flag describing, whether the item is valid (references a Registry item)
		/// </summary>
		[System.ComponentModel.CategoryAttribute( "General" )]
		public bool IsValid
		{
			get 
			{  
				bool isValid = true;
				// Folders are always valid; a shortcut is valid only while it references a
				// registry item not marked Removed.
				if( (PatternShortcutType.Shortcut == m_enType ) )
				{ 
					isValid = false;
					if( m_objRegistryItem != null )
					{
						isValid = ! (m_objRegistryItem as PatternRegistryItem).HasStatus( PatternStatus.Removed );
					}
				} 
				return isValid; 
			}
		}

		/// <summary>
		/// gets the item type; one of PatternShortcueType.Shortcut or PatternShortcutType.Folder
		/// </summary>
		[System.ComponentModel.BrowsableAttribute( false )]
		public PatternShortcutType Type
		{ 
			get{ return m_enType; }
			set{ m_enType = value; }
		}

		/// <summary>
		/// gets the id of an item
		/// </summary>
		[System.ComponentModel.BrowsableAttribute( false )]
		public int Id
		{ 
			get{ return m_nID; }
		}
	
		/// <summary>
		/// gets the IPatternRegistryItem object the item references; or null
		/// </summary>
		[System.ComponentModel.BrowsableAttribute( false )]
		public IPatternRegistryItem RegistryItem
		{
			get { return m_objRegistryItem; }
			set 
			{ 
				m_objRegistryItem = value; 
				if( m_objRegistryItem != null )
				{
					// Caches the UPID so it survives if the registry item reference is later
					// replaced or lost.
					m_objUPID = m_objRegistryItem.UPID;
				}
			}
		}

		/// <summary>
		/// gets the IPatternShortcutItem object representing the parent item of the item or null (root)
		/// </summary>
		[System.ComponentModel.BrowsableAttribute( false )]
		public IPatternShortcutItem Parent
		{
			get { return m_objParent; }
		}

		/// <summary>
		/// number of IPatternShortcutItem child objects
		/// </summary>
		[System.ComponentModel.BrowsableAttribute( false )]
		public int Count
		{
			get { return m_objChilds.Count; }
		}

		/// <summary>
		/// returns the IPatternShortcutItem object at a given location
		/// </summary>
		public IPatternShortcutItem this[int nIndex]
		{ 
			get { return m_objChilds[nIndex] as IPatternShortcutItem; }
		}

		/// <summary>
		/// finds a child item with a given ID
		/// </summary>
		public IPatternShortcutItem Find( int nId )
		{
			// Looks only at direct children; FindAll searches the whole subtree.
			return m_objMapper[nId] as IPatternShortcutItem;
		}

		/// <summary>
		/// finds all children item with a given ID
		/// </summary>
		public IPatternShortcutItem FindAll( int nId )
		{
			IPatternShortcutItem objResult = null;
			if(this.Id == nId)
			{
				objResult =  this;
			}
			else
			{
				// Direct children are checked through the map first, then each child's subtree is
				// searched depth first, and the first match wins.
				objResult = Find( nId );
				if( objResult == null )
				{
					for(int i=0; i<Count; i++)
					{
						objResult = this[i].FindAll(nId);
						if( objResult != null )
						{
							break;
						}
					}
				}
			}
			return objResult;
		}

		/// <summary>
		/// finds all items with a specific upid
		/// </summary>
		/// <param name="upid">upid as string</param>
		/// <returns>the IPatternShortcutItem found or null</returns>
		public IPatternShortcutItem FindAll( string upid )
		{
			IPatternShortcutItem objResult = null;
			// Throws if upid is null. Returns the first match in depth-first order, so with
			// several shortcuts to one pattern only one is found.
			if( upid.Equals( this.UPID ) )
			{
				objResult =  this;
			}
			else
			{
				for(int i=0; i<Count; i++)
				{
					objResult = this[i].FindAll(upid);
					if( objResult != null )
					{
						break;
					}
				}
			}
			return objResult;
		}
	
		/// <summary>
		/// Creates a folder as child
		/// </summary>
		/// <param name="sName"> </param>
		/// <returns> </returns>
		public IPatternShortcutItem CreateFolder( string sName )
		{ 
			PatternShortcutItem item = null;
			// The new item has no parent and is not yet in the tree; it is attached only when
			// passed to Paste on a folder.
			item = new PatternShortcutItem( m_objShortcutRegistry, null );

			int nId = m_objShortcutRegistry.GetNewId();
			item.SetId( nId );
			item.Type = PatternShortcutType.Folder;
			item.Name = sName; 
			return item;
		}

		/// <summary>
		/// Creates a shortcut as child
		/// </summary>
		/// <param name="sName"> </param>
		/// <param name="sUPID"> </param>
		/// <returns> </returns>
		public IPatternShortcutItem CreatePattern( string sName, string sUPID )
		{
			PatternShortcutItem item = null;
			item = new PatternShortcutItem( m_objShortcutRegistry, null );

			int nId = m_objShortcutRegistry.GetNewId();
 			item.SetId( nId );
 			item.Type = PatternShortcutType.Shortcut;
			item.Name = sName; 
			// Set after Type and Name because the UPID setter resolves the registry item right
			// away; if none is found the shortcut stays invalid.
			item.UPID = sUPID;
			return item;
		} 

		/// <summary>
		/// Creates a copy of the item returnd as IPatternShortcutItem
		/// </summary>
		/// <returns> text </returns>
		public IPatternShortcutItem Copy()
		{
			PatternShortcutItem item = null;
			item = new PatternShortcutItem( m_objShortcutRegistry, null );

			int nId = m_objShortcutRegistry.GetNewId();
			item.SetId( nId );
			// The copy gets a fresh id and a localized copy name, but shares the same registry
			// item; its children are not copied.
			item.Name = DPResources.GetString( "$dlg_pattern_orginizer_copy_item", Name );
 			item.Type = Type;
			item.RegistryItem = RegistryItem;
			item.Visible = Visible;
			return item;
		}

		/// <summary>
		/// moves item (and its children) to cut buffer, returns the real moved items as IPatternShortcutItem
		/// </summary>
		/// <returns> the moved items </returns>
		public IPatternShortcutItem Cut()
		{
			PatternShortcutItem cut = null;
			// The root has no parent and cannot be cut, so null is returned for it.
			if( m_objParent != null )
			{
				m_objParent.RemoveChild( this );
				// Views are told of the deletion before the parent link is cleared.
				m_objShortcutRegistry.DoShortcutDeleted( this );
				m_objParent = null;
				cut = this;
			}
			return cut;
		}

		/// <summary>
		/// checks whether the item can take a node of type IPatternShortcutItem as its child
		/// </summary>
		/// <param name="objNode"> </param>
		/// <returns> true is can be pasted, false otherwise </returns>
		public bool CanPaste(IPatternShortcutItem objNode)
		{
			// Only folders take children; the node's own type is not checked.
			return ( m_enType == PatternShortcutType.Folder );  
		}

		/// <summary>
		/// adds an objNode (of type IPatternShortcutItem) to the correct position as a child, after objAnchor
		/// </summary>
		/// <param name="objNode"> node to be added as a child node </param>
		/// <param name="objAnchor"> anchor to add after; can be null </param>
		public void Paste ( IPatternShortcutItem objNode, IPatternShortcutItem objAnchor ) 
		{
			if( !this.CanPaste(objNode) )
			{ 
				return; 
			}

			// With no anchor, or an anchor that is not a child here, the node is appended at the
			// end.
			int nPos = Count;
			if(objAnchor != null)
			{
				for(int i=0; i<Count; i++)
				{
					if( this[i].Id == objAnchor.Id )
					{
						// The node goes in just past the anchor's index, so it ends up after the
						// anchor.
						nPos = i + 1;
						break;
					}
				}
			}
			m_objChilds.Insert( nPos, objNode );
			m_objMapper[objNode.Id] = objNode;
			(objNode as PatternShortcutItem).m_objParent = this;
			
			// Views are told only after the child list, the id map and the parent link are all
			// updated.
			m_objShortcutRegistry.DoShortcutAdded( objNode as PatternShortcutItem, objAnchor as PatternShortcutItem );
		}

		/// <summary>
		/// deletes the item from the registry
		/// </summary>
		public void Delete()
		{
			if( m_objParent != null )
			{
				// The deleted item keeps its parent link and its own children.
				m_objParent.RemoveChild( this );
				m_objShortcutRegistry.DoShortcutDeleted( this );
			}
		}
		
		/// <summary>
		/// sorts the child nodes of the Node (folders first, both sorted by name)
		/// </summary>
		public void Sort()
		{
			//sort structural children and update the Backend
			SortedList sortedChildren = new SortedList();
			for(int i=0;i<Count;i++)
			{
				IPatternShortcutItem item = this[i];
				if( PatternShortcutType.Folder.Equals( item.Type ))
				{
					// Keys start with "1" for folders and "2" for shortcuts so folders sort first;
					// the index suffix keeps equal names from clashing in the SortedList. E.g.
					// folder "A" at index 3 becomes "1A3". Sorting is ordinal by string, so "x10"
					// comes before "x2".
					sortedChildren.Add("1"+item.Name+i, item );
				}
				else
				{
					sortedChildren.Add("2"+item.Name+i, item );
				}
			}

			for(int i=0;i<Count; i++)
			{
				// Only the list order changes; the id map and the views are not touched.
				this.m_objChilds[i] = sortedChildren.GetByIndex(i) as IPatternShortcutItem;
			}
		}

		/// <summary>
		/// returns the prefix used for getting the localized strings
		/// </summary>
		/// <returns> prefix as string </returns>
		public override string GetPrefix() 
		{ 
			return "$pattern_shortcut_item_";
		}

		[System.ComponentModel.ReadOnlyAttribute(true)] 
		public string UPID
		{
			get 
			{ 
				// A resolved registry item's UPID takes precedence over the cached one.
				string upid = m_objUPID;
				if( m_objRegistryItem != null )
				{
					upid = m_objRegistryItem.UPID;
				}
				return upid; 
			}
			set 
			{ 
				m_objUPID = value;
				// Uses the global pattern registry; if no item matches, the old registry item
				// reference is kept.
				IPatternRegistryItem objItem = PatternRegistryAccess.PatternRegistry.FindItem( m_objUPID );
				if( objItem != null )
				{
					this.RegistryItem = objItem;
				}
			}
		}

		/// <summary>
		/// sets the id of the item
		/// </summary>
		/// <param name="nId"> the new id </param>
		public void SetId(int nId)
		{
			m_nID = nId;
		}

		/// <summary>
		/// removes a child from the child list
		/// </summary>
		/// <param name="objChild"> child to be removed </param>
		public void RemoveChild( PatternShortcutItem objChild ) 
		{		
			int nId = objChild.Id;
			int position = -1;
			for(int i=0; i<Count; i++)
			{
				// Matches by id rather than by reference; the id is removed from the map even when
				// no child in the list matched.
				if( this[i].Id == nId ) 
				{
					position = i;
					break;
				}
			}
			if( position >= 0 )
			{
				m_objChilds.RemoveAt(position);
			}
			m_objMapper.Remove(nId);
		}

		/// <summary>
		/// internally adds a child to the child list
		/// </summary>
		/// <param name="objChild"> child to be added </param>
		public void InternalAdd( PatternShortcutItem objChild ) 
		{		
			// Adds without telling any views, for use while building the tree as it loads.
			m_objChilds.Add(objChild);
			m_objMapper[objChild.Id] = objChild;
		}			


		/// <summary>
		/// Returns the largest id in this subtree or the passed-in value, whichever is larger, so
		/// new ids do not clash with loaded ones.
		/// </summary>
		internal int GetHighetId( int nHighestId ) 
		{		
			int nCurrentHighestId = nHighestId;
			if( Id > nCurrentHighestId ) 
			{
				nCurrentHighestId = Id;
			}
			for(int i=0; i<Count; i++)
			{
				PatternShortcutItem child = this[i] as PatternShortcutItem;
				nCurrentHighestId = child.GetHighetId(nCurrentHighestId);
			}
			return nCurrentHighestId;
		}
	}
}
