/*
 * Keeps a filtered tree view over a PatternShortcutRegistry and raises events when nodes come and
 * go. SRegistryView owns the filter, the two event handlers and the root node, which wraps the
 * registry root. SRegistryViewBuilder either rebuilds the whole tree or applies single additions
 * and deletions, reporting each change through InternalNotification. SRegistryViewNode lookups
 * match shortcuts by Id rather than by reference. Setting Filter or calling Refresh rebuilds from
 * scratch, while incremental updates work on the tree already built.
 */
using System;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Registry.View
{
	//
	// SRegistryView class.
	//
	class SRegistryView : ISRegistryView
	{
		#region Events.
		public enum RegistryViewNotification
		{
			NodeAdded = 0, NodeRemoved = 1
		}

		/// <summary>
		/// Explicit accessors combine handlers into a private multicast delegate, which
		/// InternalNotification invokes.
		/// </summary>
		public event SRegistryViewEventHandler OnAddNode
		{
			add
			{
				m_mulOnAddNode = (SRegistryViewEventHandler) Delegate.Combine(m_mulOnAddNode, value);
			}
			remove
			{
				m_mulOnAddNode = (SRegistryViewEventHandler) Delegate.Remove(m_mulOnAddNode, value);
			}
		}

		public event SRegistryViewEventHandler OnRemoveNode
		{
			add
			{
				m_mulOnRemoveNode = (SRegistryViewEventHandler) Delegate.Combine(m_mulOnRemoveNode, value);
			}
			remove
			{
				m_mulOnRemoveNode = (SRegistryViewEventHandler) Delegate.Remove(m_mulOnRemoveNode, value);
			}
		}
		#endregion

		private int							m_nViewId		= -1;
		private PatternShortcutRegistry		m_pRegistry		= null;
		private IPatternShortcutRegistryFilter	m_pFilter	= null;
		private SRegistryViewNode			m_pRoot			= null;
		private SRegistryViewBuilder		m_pViewBuilder	= null;
		private SRegistryViewEventHandler	m_mulOnAddNode		= null;
		private SRegistryViewEventHandler	m_mulOnRemoveNode	= null;

		public SRegistryView(int nViewId, PatternShortcutRegistry objRegistry, IPatternShortcutRegistryFilter objFilter)
		{
			m_nViewId	= nViewId;
			m_pRegistry	= objRegistry;
			m_pFilter	= objFilter;
			// The root node wraps the registry root itself and is only assigned here; Build just
			// clears and refills its children.
			m_pRoot		= new SRegistryViewNode(null, objRegistry.Root as PatternShortcutItem);
			// The builder reads Root and Registry from the view, so both must be set before Build
			// runs.
			m_pViewBuilder	= new SRegistryViewBuilder(this);
			m_pViewBuilder.Build();
		}

		#region ISRegistryView implementation.
		public ISRegistryViewNode Root
		{
			get
			{
				return m_pRoot;
			}
		}
		public IPatternShortcutRegistryFilter Filter
		{
			get
			{
				return m_pFilter;
			}
			set
			{
				m_pFilter = value;
				Refresh();
			}
		}
		public void			Refresh()
		{
			m_pViewBuilder.Build();
		}
		#endregion

		#region Friend methods.
		public PatternShortcutRegistry		Registry
		{
			get
			{
				return m_pRegistry;
			}
		}
		public SRegistryViewBuilder			Builder
		{
			get
			{
				return m_pViewBuilder;
			}
		}
		/// <summary>
		/// Raises the matching event with the view as sender; with no subscribers nothing happens.
		/// </summary>
		public void						InternalNotification(RegistryViewNotification enKind, SRegistryViewNode objNode)
		{
			switch (enKind)
			{
				case RegistryViewNotification.NodeAdded:
					if (m_mulOnAddNode != null)
					{
						m_mulOnAddNode(this, objNode);
					}
					break;

				case RegistryViewNotification.NodeRemoved:
					if(m_mulOnRemoveNode != null)
					{
						m_mulOnRemoveNode(this,objNode);
					}
					break;
			}
		}
		public int						ViewId
		{
			get
			{
				return m_nViewId;
			}
		}
		#endregion
	}

	//
	// SRegistryViewBuilder class.
	//
	class SRegistryViewBuilder
	{
		private SRegistryView m_pView = null;

		public SRegistryViewBuilder(SRegistryView objView)
		{
			m_pView = objView;
		}

		/// <summary>
		/// The registry root itself is not filtered; only its descendants go through _build.
		/// </summary>
		public void Build()
		{
			SRegistryViewNode objRoot = m_pView.Root as SRegistryViewNode;
			objRoot.InternalClear();
			IPatternShortcutItem objRootItem = m_pView.Registry.Root;
			for(int i=0; i < objRootItem.Count; i++)
			{
				IPatternShortcutItem objChildItem = objRootItem[i];
				this._build(objRoot, objChildItem);
			}
		}

		/// <summary>
		/// Inserts the new node after the anchor's node among the parent's children; with no
		/// anchor, or an anchor not shown in the view, it goes to the end.
		/// </summary>
		public void ProcessAddedShortcut(IPatternShortcutItem objNewShortcut, IPatternShortcutItem objAnchorShortcut)
		{
			if(_isPassFilter(objNewShortcut))
			{
				// If the parent isn't in the view, for example a folder hidden because none of its
				// descendants passed the filter, nothing is added until the next Build.
				SRegistryViewNode objParentNode = this._GetShortcutNode(m_pView.Root as SRegistryViewNode, objNewShortcut.Parent);
				if (objParentNode != null)
				{
					int nLocation				= objParentNode.Count;
					// The anchor is searched in the whole subtree under the parent but matched
					// only against direct children below, so an anchor found deeper leaves the
					// location at the end. Example: children with Ids 4, 7, 9 and anchor 7 give
					// location 2, between 7 and 9.
					SRegistryViewNode objNode	= this._GetShortcutNode(objParentNode, objAnchorShortcut);
					if (objNode != null)
					{
						for(int i=0; i < objParentNode.Count; i++)
						{
							if (objParentNode[i].Shortcut.Id == objNode.Shortcut.Id)
							{
								nLocation = i + 1;
								break;
							}
						}
					}
					SRegistryViewNode objNewNode = new SRegistryViewNode(objParentNode, objNewShortcut as PatternShortcutItem);
					// The new node's subtree is built before insertion, and only this node is
					// announced, not its descendants.
					for(int i=0; i < objNewShortcut.Count; i++)
					{
						this._build(objNewNode, objNewShortcut[i]);
					}
					objParentNode.InternalInsert(objNewNode, nLocation);
					m_pView.InternalNotification(SRegistryView.RegistryViewNotification.NodeAdded, objNewNode);
				}
			}
		}

		public void ProcessDeletedShortcut(IPatternShortcutItem objDeletedShortcut)
		{
			// The filter isn't consulted here; a shortcut absent from the view is simply not found
			// and no event is raised.
			SRegistryViewNode objParentNode = this._GetShortcutNode(m_pView.Root as SRegistryViewNode, objDeletedShortcut.Parent);
			if(objParentNode != null)
			{
				SRegistryViewNode objNode = this._GetShortcutNode(objParentNode, objDeletedShortcut);
				// Only this node is removed; ancestor folders stay until a full Build re-applies
				// the folder rule.
				if((objNode != null) && (objParentNode.InternalRemove(objNode)))
				{
					m_pView.InternalNotification(SRegistryView.RegistryViewNotification.NodeRemoved, objNode);
				}
			}
		}

		#region Private method.
		/// <summary>
		/// A folder passes only if the filter accepts it and at least one descendant passes,
		/// checked recursively, so an empty folder never passes; any other item passes on the
		/// filter alone.
		/// </summary>
		private bool			_isPassFilter(IPatternShortcutItem objItem)
		{
			bool result = false;
			if (objItem.Type == PatternShortcutType.Folder)
			{
				if (m_pView.Filter.CanPass(objItem))
				{
					for(int i=0; i < objItem.Count; i++)
					{
						bool bAccepted = this._isPassFilter(objItem[i]);
						if (bAccepted)
						{
							result = true;
							break;
						}
					}
				}
			}
			else
			{
				result = m_pView.Filter.CanPass(objItem);
			}
			return result;
		}
		private void			_build(SRegistryViewNode objParent, IPatternShortcutItem objShortcut)
		{
			if(_isPassFilter(objShortcut))
			{
				SRegistryViewNode objNode = new SRegistryViewNode(objParent, objShortcut as PatternShortcutItem);
				objParent.InternalAdd(objNode);
				for(int i=0; i < objShortcut.Count; i++)
				{
					IPatternShortcutItem objChildItem = objShortcut[i];
					this._build(objNode, objChildItem);
				}
			}
		}
		/// <summary>
		/// Depth-first search by Id that compares the starting node first and then descends into
		/// each child in order; a null shortcut yields null.
		/// </summary>
		private SRegistryViewNode _GetShortcutNode(SRegistryViewNode objNode, IPatternShortcutItem objShortcut)
		{
			SRegistryViewNode objResult = null;
			if(objShortcut != null)
			{
				if(objNode.Shortcut.Id == objShortcut.Id)
				{
					objResult = objNode;
				}
				else
				{
					for(int i=0; i < objNode.Count; i++)
					{
						SRegistryViewNode objChildNode = objNode[i] as SRegistryViewNode;
						SRegistryViewNode objTarget = this._GetShortcutNode(objChildNode, objShortcut);
						if (objTarget  != null)
						{
							objResult = objTarget;
							break;
						}
					}
				}
			}
			return objResult;
		}
		#endregion
	}

	//
	// SRegistryViewNode class.
	//
	class SRegistryViewNode : ISRegistryViewNode
	{
		private SRegistryViewNode			m_pParent	= null;
		private PatternShortcutItem			m_pShortcut	= null;
		private System.Collections.ArrayList m_pChildren = new System.Collections.ArrayList();

		/// <summary>
		/// The constructor doesn't attach the node to its parent; callers add it with InternalAdd
		/// or InternalInsert.
		/// </summary>
		public SRegistryViewNode(SRegistryViewNode objParent, PatternShortcutItem objOrigin)
		{
			m_pParent	= objParent;
			m_pShortcut	= objOrigin;
		}

		#region ISRegistryViewNode implementation.
		public IPatternShortcutItem		Shortcut
		{
			get
			{
				return m_pShortcut;
			}
		}
		public ISRegistryViewNode		Parent
		{
			get
			{
				return m_pParent;
			}
		}
		public int						Count
		{
			get
			{
				return m_pChildren.Count;
			}
		}
		public ISRegistryViewNode		this[int nIndex]
		{
			get
			{
				return m_pChildren[nIndex] as ISRegistryViewNode;
			}
		}
		/// <summary>
		/// Matches by Shortcut.Id and returns the first child with the same Id, or -1.
		/// </summary>
		public int						IndexOf(ISRegistryViewNode objChild)
		{
			int result = -1;
			for(int i=0; i<Count; i++)
			{
				if (this[i].Shortcut.Id == objChild.Shortcut.Id)
				{
					result = i;
					break;
				}
			}
			return result;
		}
		#endregion

		#region Friend methods.
		public void		InternalAdd(SRegistryViewNode objChild)
		{
			m_pChildren.Add(objChild);
		}
		public void		InternalInsert(SRegistryViewNode objChild, int nIndex)
		{
			// nIndex may range from 0 to Count; ArrayList.Insert throws outside that range.
			m_pChildren.Insert(nIndex, objChild);
		}
		public bool		InternalRemove(SRegistryViewNode objChild)
		{
			bool result = false;
			int nIdx = this.IndexOf(objChild);
			if (nIdx >= 0)
			{
				m_pChildren.RemoveAt(nIdx);
				result = true;
			}
			return result;
		}
		public void		InternalClear()
		{
			m_pChildren.Clear();
		}
		#endregion
	}
}
