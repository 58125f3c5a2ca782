/*
 * Presents a flat, filtered list over a PatternRegistry. PRegistryView holds the list and the
 * filter. PRegistryViewBuilder refills that list from Registry.getFilteredItems, wrapping each
 * item in a PRegistryViewItem. The list is rebuilt in the constructor and whenever Filter is set,
 * so it reflects the registry as of the last Refresh.
 */
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.Core.Registry.View
{
	//
	// PRegistryView class.
	//
	class PRegistryView : IPRegistryView
	{
		private PatternRegistry			m_pRegistry	= null;
		private IPatternRegistryFilter	m_pFilter	= null;
		private PRegistryViewBuilder	m_pViewBuilder	= null;
		private System.Collections.ArrayList m_pList	= new System.Collections.ArrayList();

		public PRegistryView(PatternRegistry objRegistry, IPatternRegistryFilter objFilter)
		{
			m_pRegistry		= objRegistry;
			m_pFilter		= objFilter; 
			// The builder must exist before Refresh runs, since Refresh delegates to it.
			m_pViewBuilder	= new PRegistryViewBuilder(this);
			
			Refresh();
		}

		#region IPRegistryView implementation.
		public IPatternRegistryFilter Filter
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
		public int						Count
		{
			get
			{
				return m_pList.Count;
			}
		}
		public IPRegistryViewItem		this[int nIndex]
		{
			get
			{
				// ArrayList throws ArgumentOutOfRangeException for an index outside 0..Count-1.
				return m_pList[nIndex] as IPRegistryViewItem;
			}
		}
		public void						Refresh()
		{
			m_pViewBuilder.Build();
		}
		#endregion

		#region Friend methods.
		internal PatternRegistry		Registry
		{
			get
			{
				return m_pRegistry;
			}
		}
		internal void					InternalClear()
		{
			m_pList.Clear();
		}
		internal void					InternalAdd(PRegistryViewItem objItem)
		{
			m_pList.Add(objItem);
		}
		#endregion
	}

	//
	// PRegistryViewBuilder class.
	//
	class PRegistryViewBuilder
	{
		private PRegistryView m_pView = null;

		public PRegistryViewBuilder(PRegistryView objView)
		{
			m_pView = objView;
		}

		public void Build()
		{
			// Clearing first keeps repeated builds from appending duplicates.
			m_pView.InternalClear();

			IPatternRegistryItems pResult = m_pView.Registry.getFilteredItems(m_pView.Filter);
			for(int i=0; i < pResult.Count; i++)
			{
				// An item that is not a PatternRegistryItem becomes null inside the wrapper
				// because of the as cast.
				m_pView.InternalAdd(new PRegistryViewItem(pResult[i] as PatternRegistryItem));
			}
		}
	}

	//
	// PRegistryViewItem class.
	//
	class PRegistryViewItem : IPRegistryViewItem
	{
		private PatternRegistryItem m_pRegistryItem = null;

		public PRegistryViewItem(PatternRegistryItem objRegistryItem)
		{
			m_pRegistryItem = objRegistryItem;
		}

		#region IPRegistryViewItem implementation.
		public IPatternRegistryItem RegistryItem
		{
			get
			{
				return m_pRegistryItem;
			}
		}
		#endregion
	}
}
