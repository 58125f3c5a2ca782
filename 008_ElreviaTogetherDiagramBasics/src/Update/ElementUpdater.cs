/*
 * Base class for node and link updaters. It holds the target diagram and fetches the diagram
 * facilities lazily on first use. Its helpers look up viewmaps and per-metaclass updaters, find a
 * reference's parent node on the diagram, and test the shortcut flag on a reference or its
 * ancestors. Every updater it hands out has this updater's diagram assigned first.
 */
using System;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Enums;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.DiagramBasics.Util;



/**
* Superklasse fuer alle ElementUpdater
*/
namespace Elrevia.Together.DiagramBasics.Update
{
	[Serializable()]
	public abstract class ElementUpdater : IElementUpdater
	{
	
		private IDiagram m_diagram;
		private IDiagramFacilities m_facilities;
	
		public IDiagram Diagram
		{
			get
			{
				return m_diagram;
			}
			set
			{
				m_diagram = value;
			}
		}
	
		/// <summary>
		/// Fetched from the diagram manager on first access and cached in m_facilities after that.
		/// </summary>
		protected IDiagramFacilities Facilities
		{
			get
			{
				if (m_facilities == null)
				{
					m_facilities = DiagramManagerAccess.Manager.Facilities;
				}
				return m_facilities;
			}
		}
	
		/// <summary>
		/// Does nothing when no viewmap is registered for this element's metaclass on this diagram
		/// type.
		/// </summary>
		protected virtual void invokeViewmapUpdate(IDiagramElement diagElem, bool modelChanged)
		{
			IViewmap viewmap = Facilities.getViewmap(diagElem.Metaclass, Diagram.DiagramMetaclass);
			if (viewmap != null)
			{
				viewmap.Diagram = Diagram;
				viewmap.updateViewmap(diagElem, modelChanged);
			}
		}
	
		protected ILinkUpdater getLinkUpdater(String metaclass)
		{
			ILinkUpdater linkUpdater = Facilities.getLinkUpdater(metaclass, Diagram);
			linkUpdater.Diagram = Diagram;
			return linkUpdater;
		}
	
		protected INodeUpdater getNodeUpdater(String metaclass)
		{
			INodeUpdater nodeUpdater = Facilities.getNodeUpdater(metaclass, Diagram);
			nodeUpdater.Diagram = Diagram;
			return nodeUpdater;
		}
	
		/// <summary>
		/// Returns null for a root reference, or when the parent has no diagram element, or when
		/// that element is not a node.
		/// </summary>
		protected IDiagramNode findParentNode(Reference childRef)
		{
			IDiagramNode parentNode = null;
			Reference parentRef = childRef.getParentReference();
			if (parentRef != null)
			{
				parentNode = Diagram.findDiagramElement(parentRef.getUniqueName().getID()) as IDiagramNode;
			}
			return parentNode;
		}
	
		/// <summary>
		/// True only when the Shortcut property equals bool.TrueString ("True", exact case); a
		/// missing property gives false.
		/// </summary>
		protected bool isShortcut(Reference reference)
		{
			String isSC = reference.getPropertyValue("Shortcut");
			return isSC != null && bool.TrueString.Equals(isSC);
		}
	
		/// <summary>
		/// Walks up the parent chain recursively and returns true at the first ancestor marked as a
		/// shortcut. Returns false once the root is passed.
		/// </summary>
		protected bool isParentShortcut(Reference reference)
		{
			bool parentShortcut = false;
			Reference parentRef = reference.getParentReference();
			if (parentRef != null)
			{
				parentShortcut = isShortcut(parentRef);
				if (!parentShortcut)
				{
					parentShortcut = isParentShortcut(parentRef);
				}
			}
			return parentShortcut;
		}
	}
}
