// Stand-in for the modelling host's diagram manager (behind the open API's diagram namespaces): diagrams
// kept in memory over the model's reference collections, built and kept up to date (after each model
// transaction, by its delta) by the updaters, viewmaps, tools, configuration loaders and in-place editors
// of the loaded diagram modules; a view paints its diagram on a bitmap (zoomed and scrolled) and hands
// the mouse and keys of its control to the module's event-handling tool; a full layout is done by the
// host's layout module, 037's LayoutConverter, loaded by name. The diagram manager takes the diagram
// facilities of the modules the module manager loads (or has loaded when it is made).
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.DiagramCore;
using Elrevia.Together.OpenAPI3.Diagram;

namespace Elrevia.Together.DiagramCore
{
	/// <summary>The host's diagram manager: the facilities of the diagram extension providers the
	/// module manager has loaded, and the open diagrams (the one opened last is active).</summary>
	public class DiagramManager : IDiagramManager, IDiagramFacilities, EventListener
	{
		private readonly ArrayList m_providers = new ArrayList();
		private readonly Hashtable m_diagrams = new Hashtable();
		private bool m_updating;

		public DiagramManager()
		{
			takeLoadedProviders();
			NotificationControllerAccess.GetInstance().SubscribeToNotifications(12, this);
			MemoryModel model = ModelAccess.getInstance() as MemoryModel;
			if (model != null)
				model.TransactionEnded += delegate { updateByDelta(); };
		}

		private void takeLoadedProviders()
		{
			IEnumerator providers = ModuleManagerAccess.Manager == null ? null : ModuleManagerAccess.Manager.GetLoadedProviders("Module.ExtType.Diagram");
			while (providers != null && providers.MoveNext())
				if (!m_providers.Contains(providers.Current))
					m_providers.Add(providers.Current);
		}

		/// <summary>Modules loaded (category 12: one, message 1, or all, message 2).</summary>
		public int Notify(TgEvent objEvent)
		{
			if (objEvent.Message == 1 || objEvent.Message == 2)
				takeLoadedProviders();
			return 1;
		}

		public void closeAllDiagrams()
		{
			m_diagrams.Clear();
			ActiveDiagram = null;
		}

		/// <summary>The open diagrams follow each change of the model; what their updaters change in
		/// the model meanwhile needs no following.</summary>
		private void updateByDelta()
		{
			if (m_updating)
				return;
			m_updating = true;
			try
			{
				foreach (MemoryDiagram diagram in new ArrayList(m_diagrams.Values))
					diagram.updateByDelta();
			}
			finally
			{
				m_updating = false;
			}
		}

		public IDiagramFacilities Facilities { get { return this; } }
		public IDiagram ActiveDiagram { get; private set; }
		public IDiagramView ActiveDiagramView { get { return ActiveDiagram == null ? null : ((MemoryDiagram)ActiveDiagram).View; } }

		public IDiagram getDiagram(int nReferenceCollectionId) { return m_diagrams[nReferenceCollectionId] as IDiagram; }

		public IDiagramService[] getDiagrams(int nScope)
		{
			return (IDiagramService[])new ArrayList(m_diagrams.Values).ToArray(typeof(IDiagramService));
		}

		/// <summary>Opens the diagram (once) and makes it the active one.</summary>
		public void openDiagram(int nReferenceCollectionId)
		{
			MemoryDiagram diagram = m_diagrams[nReferenceCollectionId] as MemoryDiagram;
			if (diagram == null)
			{
				diagram = new MemoryDiagram(this, (ReferenceCollection)ModelAccess.getInstance().findElement(nReferenceCollectionId));
				m_diagrams[nReferenceCollectionId] = diagram;
				diagram.open();
			}
			ActiveDiagram = diagram;
		}

		public void rebuildDiagram(int nReferenceCollectionId)
		{
			MemoryDiagram diagram = m_diagrams[nReferenceCollectionId] as MemoryDiagram;
			if (diagram != null)
				diagram.updateTotal();
		}

		/// <summary>The editor of the element's base in-place part, on the diagram's view.</summary>
		public bool showInplaceEditor(int nReferenceCollectionId, int nReferenceId)
		{
			MemoryDiagram diagram = m_diagrams[nReferenceCollectionId] as MemoryDiagram;
			IDiagramElement element = diagram == null ? null : diagram.findDiagramElement(nReferenceId);
			return element != null && element.Shape != null && diagram.View.showInplaceEditor(element, element.Shape.BaseShapeInplace);
		}

		/// <summary>The editor of the element's in-place part at the point (the base one when none is there).</summary>
		public bool showInplaceEditor(IDiagramView objView, IDiagramElement objElement, Point ptClick)
		{
			IShapeInplace found = objElement.Shape.BaseShapeInplace;
			foreach (IShapeInplace inplace in objElement.Shape.ShapeInplaces)
				if (inplace.Shape != null && inplace.Shape.DisplayBox.Contains(ptClick))
					found = inplace;
			return ((DiagramView)objView).showInplaceEditor(objElement, found);
		}

		// The facilities: the first registered for the element's metaclass on the diagram's, before
		// those registered for any metaclass.
		private object find(string sList, string sMetaclass, string sDiagramMetaclass)
		{
			object general = null;
			foreach (DiagramExtensionProvider provider in m_providers)
			{
				IList list = (IList)typeof(DiagramExtensionProvider).GetProperty(sList).GetValue(provider, null);
				for (int i = 0; i < list.Count; i += 2)
				{
					DiagramFacilityDescription description = (DiagramFacilityDescription)list[i];
					if (!description.Matches(sMetaclass, sDiagramMetaclass))
						continue;
					if (description.Metaclass != null)
						return list[i + 1];
					if (general == null)
						general = list[i + 1];
				}
			}
			return general;
		}

		public IViewmap getViewmap(string sMetaclass, string sDiagramMetaclass) { return find("Viewmaps", sMetaclass, sDiagramMetaclass) as IViewmap; }

		public INodeUpdater getNodeUpdater(string sMetaclass, IDiagram objDiagram)
		{
			IUpdaterFactory factory = find("NodeUpdaters", sMetaclass, objDiagram.DiagramMetaclass) as IUpdaterFactory;
			return factory == null ? null : factory.createUpdater() as INodeUpdater;
		}

		public ILinkUpdater getLinkUpdater(string sMetaclass, IDiagram objDiagram)
		{
			IUpdaterFactory factory = find("LinkUpdaters", sMetaclass, objDiagram.DiagramMetaclass) as IUpdaterFactory;
			return factory == null ? null : factory.createUpdater() as ILinkUpdater;
		}

		public IDiagramUpdater getDiagramUpdater(string sDiagramMetaclass)
		{
			IUpdaterFactory factory = find("DiagramUpdaters", sDiagramMetaclass, sDiagramMetaclass) as IUpdaterFactory;
			return factory == null ? null : factory.createUpdater() as IDiagramUpdater;
		}

		public IToolFactory getToolFactory(string sDiagramMetaclass) { return find("ToolFactories", sDiagramMetaclass, sDiagramMetaclass) as IToolFactory; }

		public IConfigLoader getConfigLoader(string sDiagramMetaclass) { return find("ConfigLoaders", sDiagramMetaclass, sDiagramMetaclass) as IConfigLoader; }

		public IInplaceEditor getInplaceEditor(string sType)
		{
			foreach (DiagramExtensionProvider provider in m_providers)
				if (provider.InplaceEditors[sType] != null)
					return (IInplaceEditor)provider.InplaceEditors[sType];
			return null;
		}
	}
}

namespace Elrevia.Together.OpenAPI3.Diagram
{
	/// <summary>A diagram in memory: its elements over the references of its reference collection,
	/// below a root node that stands for the collection itself.</summary>
	public class MemoryDiagram : IDiagram, ILayoutUtility
	{
		private readonly DiagramManager m_manager;
		private readonly ReferenceCollection m_collection;
		private readonly DiagramNode m_root;
		private readonly Hashtable m_elements = new Hashtable();
		private readonly Hashtable m_links = new Hashtable();
		private readonly ArrayList m_linkReferences = new ArrayList();
		private readonly ArrayList m_movable = new ArrayList();
		private readonly Selection m_selection;
		private readonly DiagramOptions m_options = new DiagramOptions();
		private readonly DiagramStyle m_style = new DiagramStyle();
		private IDiagramUpdater m_updater;

		internal MemoryDiagram(DiagramManager objManager, ReferenceCollection objCollection)
		{
			m_manager = objManager;
			m_collection = objCollection;
			m_root = new DiagramNode(this, objCollection);
			m_elements[objCollection.getUniqueName().getID()] = m_root;
			m_selection = new Selection(this);
			View = new DiagramView(this);
		}

		public DiagramView View { get; private set; }
		public ReferenceCollection DiagramReference { get { return m_collection; } }
		public string DiagramMetaclass { get { return m_collection.getUniqueName().getMetaclass(); } }
		public IDiagramNode RootDiagramNode { get { return m_root; } }
		public IDiagramSelection DiagramSelection { get { return m_selection; } }
		public IDiagramOptions Options { get { return m_options; } }
		public IShapeStyle Style { get { return m_style; } }
		public ILayoutUtility LayoutUtility { get { return this; } }
		public IEnumerator LinkReferenceEnumerator { get { return new ArrayList(m_linkReferences).GetEnumerator(); } }

		public bool SnapToGrid
		{
			get { object snap = m_options.getOption("Diagram.SnapToGrid"); return snap != null && Convert.ToBoolean(snap); }
		}

		/// <summary>Loads the diagram's options through the module's configuration loader (from the
		/// options' diagram level when the options are there) and builds the diagram.</summary>
		internal void open()
		{
			IConfigLoader loader = m_manager.getConfigLoader(DiagramMetaclass);
			if (loader != null && ConfigAccess.getInstance() != null)
			{
				loader.DiagramService = this;
				loader.load(ConfigAccess.getInstance().getDiagramLevel(m_collection.getUniqueName().getUin()));
			}
			m_updater = m_manager.getDiagramUpdater(DiagramMetaclass);
			updateTotal();
		}

		internal void updateTotal()
		{
			m_updater.Diagram = this;
			m_updater.updateTotal();
			View.Control.Invalidate();
		}

		internal void updateByDelta()
		{
			m_updater.Diagram = this;
			m_updater.updateByDelta();
			View.Control.Invalidate();
		}

		public IDiagramNode createDiagramNode(Reference objReference) { return new DiagramNode(this, objReference); }
		public IDiagramLink createDiagramLink(Reference objReference) { return new DiagramLink(this, objReference); }

		public void addDiagramElement(IDiagramElement objElement, IDiagramNode objContainer)
		{
			DiagramElement element = (DiagramElement)objElement;
			if (element.ContainerHolder != null)
				((DiagramNode)element.ContainerHolder).m_children.Remove(element);
			element.ContainerHolder = objContainer;
			((DiagramNode)objContainer).m_children.Add(element);
			m_elements[element.ReferenceId] = element;
		}

		public void removeDiagramElement(IDiagramElement objElement)
		{
			DiagramElement element = (DiagramElement)objElement;
			if (element.ContainerHolder != null)
				((DiagramNode)element.ContainerHolder).m_children.Remove(element);
			m_elements.Remove(element.ReferenceId);
			m_selection.removeSelection(element);
			if (element.Shape != null)
			{
				IElementShapeContainer container = element.ContainerHolder == null ? null : element.ContainerHolder.Shape as IElementShapeContainer;
				if (container != null)
					container.removeElementShape(element.Shape, element.Metaclass);
				element.Shape.ShapeChanged -= element.m_onShapeChanged;
				element.Shape.dispose();
			}
			View.Control.Invalidate();
		}

		/// <summary>The element's shape, known by the element's reference id; the view is repainted
		/// when it changes, and links follow a node that moves or is resized.</summary>
		public void assignShapeToElement(IDiagramElement objElement, IElementShape objShape)
		{
			DiagramElement element = (DiagramElement)objElement;
			IElementShapeContainer container = element.ContainerHolder == null ? null : element.ContainerHolder.Shape as IElementShapeContainer;
			if (element.Shape != null)
			{
				element.Shape.ShapeChanged -= element.m_onShapeChanged;
				if (container != null)
					container.removeElementShape(element.Shape, element.Metaclass);
			}
			// A nested element's shape goes into its container's shape.
			if (container != null)
				container.addElementShape(objShape, element.Metaclass);
			element.Shape = objShape;
			objShape.ID = element.ReferenceId;
			objShape.ShapeChanged += element.m_onShapeChanged;
		}

		internal void shapeChanged(DiagramElement objElement, int nCategory)
		{
			if (objElement is IDiagramNode && (nCategory & 3) != 0)
				foreach (DiagramLink link in m_links.Values)
					if (link.Source == objElement || link.Destination == objElement)
						reattach(link);
			View.Control.Invalidate();
		}

		/// <summary>The link's ends on its shapes' borders, facing the neighbouring point.</summary>
		private void reattach(DiagramLink objLink)
		{
			ILinkShape shape = objLink.LinkShape;
			if (shape == null || shape.SourceShape == null || shape.DestinationShape == null)
				return;
			int count = shape.pointCount();
			Point towardsDestination = count > 2 ? shape.getPointAt(1) : center(shape.DestinationShape);
			Point towardsSource = count > 2 ? shape.getPointAt(count - 2) : center(shape.SourceShape);
			shape.SourcePoint = shape.SourceShape.getConnectionPoint(towardsDestination);
			shape.DestinationPoint = shape.DestinationShape.getConnectionPoint(towardsSource);
		}

		private static Point center(IShape objShape)
		{
			Rectangle box = objShape.DisplayBox;
			return new Point(box.X + box.Width / 2, box.Y + box.Height / 2);
		}

		public IDiagramElement findDiagramElement(int nReferenceId) { return m_elements[nReferenceId] as IDiagramElement; }
		public IDiagramElement findDiagramLink(int nEntityId) { return m_links[nEntityId] as IDiagramElement; }
		public void registerDiagramLink(IDiagramLink objLink, int nEntityId) { m_links[nEntityId] = objLink; }
		public void unregisterDiagramLink(int nEntityId) { m_links.Remove(nEntityId); }

		public void registerLinkReference(Reference objReference)
		{
			if (!m_linkReferences.Contains(objReference))
				m_linkReferences.Add(objReference);
		}

		public void unregisterLinkReference(Reference objReference) { m_linkReferences.Remove(objReference); }

		/// <summary>An element still to be placed (appearance 2) is placed: a node to the right of
		/// the others, a link straight between its ends.</summary>
		public void registerMovableElement(IDiagramElement objElement, int nAppearance)
		{
			if (!m_movable.Contains(objElement))
				m_movable.Add(objElement);
			if (nAppearance != 2)
				return;
			DiagramLink link = objElement as DiagramLink;
			if (link != null)
			{
				reattach(link);
				return;
			}
			INodeShape shape = ((IDiagramNode)objElement).NodeShape;
			if (shape != null && objElement.ContainerHolder == m_root)
			{
				Rectangle others = Rectangle.Empty;
				foreach (DiagramElement element in m_root.m_children)
					if (element != objElement && element.Shape is INodeShape)
						others = others.IsEmpty ? element.Shape.DisplayBox : Rectangle.Union(others, element.Shape.DisplayBox);
				shape.Location = others.IsEmpty ? new Point(20, 20) : new Point(others.Right + 40, others.Top);
			}
		}

		public void unregisterMovableElement(IDiagramElement objElement) { m_movable.Remove(objElement); }

		/// <summary>The innermost element whose visible shape holds the point (top-level ones only
		/// unless bDeep); links are in front of nodes.</summary>
		public IDiagramElement findElement(int x, int y, bool bDeep) { return find(m_root, x, y, bDeep); }

		private IDiagramElement find(DiagramNode objNode, int x, int y, bool bDeep)
		{
			for (int pass = 0; pass < 2; pass++)
				for (int i = objNode.m_children.Count - 1; i >= 0; i--)
				{
					DiagramElement element = (DiagramElement)objNode.m_children[i];
					if ((pass == 0) != (element is DiagramLink) || element.Shape == null || !element.Shape.Visible)
						continue;
					if (bDeep && element is DiagramNode)
					{
						IDiagramElement inner = find((DiagramNode)element, x, y, true);
						if (inner != null)
							return inner;
					}
					if (element.Shape.containsPoint(x, y))
						return element;
				}
			return null;
		}

		/// <summary>A handle of a selected element at the point.</summary>
		public IHandle findOuterHandle(int x, int y)
		{
			IEnumerator selected = m_selection.SelectedEnumerator;
			while (selected.MoveNext())
			{
				IShape shape = ((IDiagramElement)selected.Current).Shape;
				IHandle handle = shape == null ? null : handleAt(shape.getOuterHandles(), x, y);
				if (handle != null)
					return handle;
			}
			return null;
		}

		public IHandle findHandle(int x, int y)
		{
			IHandle found = findOuterHandle(x, y);
			IDiagramElement element = found == null ? findElement(x, y, true) : null;
			INodeShape shape = element == null ? null : element.Shape as INodeShape;
			return (shape == null ? null : handleAt(shape.getInnerHandles(), x, y)) ?? found;
		}

		private static IHandle handleAt(IList handles, int x, int y)
		{
			if (handles != null)
				foreach (IHandle handle in handles)
					if (handle.containsPoint(x, y))
						return handle;
			return null;
		}

		/// <summary>The grid is "Diagram.GridWidth" by "Diagram.GridHeight" (10 each when not set).</summary>
		public Point getNearestGridPoint(int x, int y)
		{
			object width = m_options.getOption("Diagram.GridWidth"), height = m_options.getOption("Diagram.GridHeight");
			int w = width == null ? 10 : Math.Max(1, Convert.ToInt32(width)), h = height == null ? 10 : Math.Max(1, Convert.ToInt32(height));
			return new Point((int)Math.Round((double)x / w) * w, (int)Math.Round((double)y / h) * h);
		}

		public void snapShapesToGrid()
		{
			foreach (DiagramElement element in m_root.m_children)
			{
				INodeShape shape = element.Shape as INodeShape;
				if (shape != null && shape.Movable)
					shape.Location = getNearestGridPoint(shape.Location.X, shape.Location.Y);
			}
		}

		/// <summary>Runs the change as one model transaction, after which the diagram follows the model.</summary>
		public void execute(DiagramBatch objBatch, params object[] data)
		{
			MemoryModel model = ModelAccess.getInstance() as MemoryModel;
			if (model != null)
				model.BeginTransaction();
			try
			{
				objBatch(data);
			}
			finally
			{
				if (model != null)
					model.EndTransaction();
				View.Control.Invalidate();
			}
		}

		/// <summary>The link's points when its point nSegment (bIsPoint) is dragged to the point, or a
		/// bend is added there on segment nSegment.</summary>
		public Point[] calculateLink(IDiagramLink objLink, Point ptActual, int nSegment, bool bIsPoint)
		{
			ArrayList points = new ArrayList();
			for (int i = 0; i < objLink.LinkShape.pointCount(); i++)
				points.Add(objLink.LinkShape.getPointAt(i));
			if (bIsPoint)
				points[nSegment] = ptActual;
			else
				points.Insert(nSegment + 1, ptActual);
			return (Point[])points.ToArray(typeof(Point));
		}

		/// <summary>Lays the diagram out with the layout module: its nodes and links are mirrored in a
		/// layout converter for the diagram's type, which lays them out with its first algorithm and
		/// moves them.</summary>
		public void layout()
		{
			Type converterType = Type.GetType("Elrevia.Together.JDiagramLayout.LayoutConverter, com.tormera.modules", true);
			Type diagramType = converterType.Assembly.GetType("com.tormera.modules.nlayout.uml.DiagramType", true);
			string name = DiagramMetaclass.Replace(" Diagram", "").Replace(" ", "").ToUpperInvariant();
			object code = diagramType.GetMethod("getTypeForName").Invoke(null, new object[] { name });
			if (!(bool)diagramType.GetMethod("typeIsValid").Invoke(null, new object[] { code }))
				code = diagramType.GetMethod("getTypeForName").Invoke(null, new object[] { "CLASS" });
			object converter = Activator.CreateInstance(converterType, diagramType.GetMethod("getDiagramType").Invoke(null, new object[] { code }));
			ArrayList nodes = new ArrayList(), links = new ArrayList();
			collect(m_root, nodes, links);
			foreach (DiagramNode node in nodes)
				converterType.GetMethod("nodeAdded").Invoke(converter, new object[] { node, false });
			foreach (DiagramLink link in links)
				converterType.GetMethod("linkCreated").Invoke(converter, new object[] { link, true });
			IEnumerator algorithms = (IEnumerator)converterType.GetMethod("getAlgorithmsNames").Invoke(converter, null);
			if (algorithms.MoveNext())
				converterType.GetMethod("doLayout").Invoke(converter, new object[] { null, algorithms.Current });
			View.Control.Invalidate();
		}

		private static void collect(DiagramNode objNode, IList nodes, IList links)
		{
			foreach (DiagramElement element in objNode.m_children)
			{
				if (element.Shape == null || !element.Shape.Movable)
					continue;
				if (element is DiagramNode)
					nodes.Add(element);
				else
					links.Add(element);
			}
		}

		public void optimizeAllShapeSizes()
		{
			foreach (DiagramElement element in m_root.m_children)
				optimize(element);
		}

		public void optimizeSelectedShapeSizes()
		{
			IEnumerator selected = m_selection.SelectedEnumerator;
			while (selected.MoveNext())
				optimize((IDiagramElement)selected.Current);
		}

		/// <summary>A resizable node takes its preferred size, and keeps it as its content changes.</summary>
		private static void optimize(IDiagramElement objElement)
		{
			INodeShape shape = objElement.Shape as INodeShape;
			if (shape != null && shape.Resizable)
			{
				shape.UserSize = false;
				shape.setToPreferredSize();
			}
		}

		internal IEnumerator TopElements { get { return new ArrayList(m_root.m_children).GetEnumerator(); } }

		internal class DiagramOptions : IDiagramOptions
		{
			private readonly Hashtable m_values = new Hashtable();

			public object getOption(string sName) { return m_values[sName]; }
			public void setOption(string sName, object objValue) { m_values[sName] = objValue; }
		}

		private class Selection : IDiagramSelection
		{
			private readonly MemoryDiagram m_diagram;
			private readonly ArrayList m_selected = new ArrayList();

			internal Selection(MemoryDiagram objDiagram) { m_diagram = objDiagram; }

			public int SelectedCount { get { return m_selected.Count; } }
			public IEnumerator SelectedEnumerator { get { return new ArrayList(m_selected).GetEnumerator(); } }
			public IDiagramElement getSelectedElement(int nIndex) { return (IDiagramElement)m_selected[nIndex]; }
			public bool isSelected(IDiagramElement objElement) { return m_selected.Contains(objElement); }

			public void addSelection(IDiagramElement objElement)
			{
				if (objElement == null || m_selected.Contains(objElement))
					return;
				m_selected.Add(objElement);
				if (objElement.Shape != null)
					objElement.Shape.Selected = true;
			}

			public void addSelection(IList elements)
			{
				foreach (IDiagramElement element in elements)
					addSelection(element);
			}

			public void removeSelection(IDiagramElement objElement)
			{
				if (!m_selected.Contains(objElement))
					return;
				m_selected.Remove(objElement);
				if (objElement.Shape != null)
					objElement.Shape.Selected = false;
			}

			public void setSelection(IDiagramElement objElement)
			{
				clearSelection();
				addSelection(objElement);
			}

			public void clearSelection()
			{
				foreach (IDiagramElement element in m_selected.ToArray())
					removeSelection(element);
			}

			/// <summary>Every top-level element with a movable shape.</summary>
			public void selectAll()
			{
				foreach (DiagramElement element in m_diagram.m_root.m_children)
					if (element.Shape != null && element.Shape.Movable)
						addSelection(element);
			}
		}
	}

	/// <summary>An element of a diagram over its reference; its properties are the reference's.</summary>
	internal abstract class DiagramElement : IDiagramElement
	{
		private readonly Reference m_reference;
		internal readonly ShapeChangeHandler m_onShapeChanged;

		protected DiagramElement(MemoryDiagram objDiagram, Reference objReference)
		{
			m_reference = objReference;
			m_onShapeChanged = delegate(IShape source, int category) { objDiagram.shapeChanged(this, category); };
		}

		public Reference ElementReference { get { return m_reference; } }
		public Entity ElementEntity { get { return m_reference.getEntity(); } }
		public string Metaclass { get { return m_reference.getUniqueName().getMetaclass(); } }
		public int ReferenceId { get { return m_reference.getUniqueName().getID(); } }
		public int EntityId { get { return ElementEntity == null ? ReferenceId : ElementEntity.getUniqueName().getID(); } }
		public IDiagramNode ContainerHolder { get; internal set; }
		public IElementShape Shape { get; internal set; }
		public string getProperty(string sName) { return m_reference.getPropertyValue(sName); }
		public void setProperty(string sName, string sValue) { m_reference.setPropertyValue(sName, sValue); }
	}

	internal class DiagramNode : DiagramElement, IDiagramNode
	{
		internal readonly ArrayList m_children = new ArrayList();
		private readonly ArrayList m_crossLinks = new ArrayList();

		internal DiagramNode(MemoryDiagram objDiagram, Reference objReference) : base(objDiagram, objReference) { }

		public IElementNodeShape NodeShape { get { return Shape as IElementNodeShape; } }
		public IEnumerator ElementEnumerator { get { return new ArrayList(m_children).GetEnumerator(); } }
		public IEnumerator NodeEnumerator { get { return Of(typeof(IDiagramNode)); } }
		public IEnumerator LinkEnumerator { get { return Of(typeof(IDiagramLink)); } }
		public IList CrossLinks { get { return m_crossLinks; } }

		/// <summary>The diagram holds elements, and so does a node whose shape holds element shapes.</summary>
		public bool canBeContainer() { return ContainerHolder == null || Shape is IElementShapeContainer; }

		private IEnumerator Of(Type type)
		{
			ArrayList found = new ArrayList();
			foreach (object child in m_children)
				if (type.IsInstanceOfType(child))
					found.Add(child);
			return found.GetEnumerator();
		}
	}

	internal class DiagramLink : DiagramElement, IDiagramLink
	{
		private readonly ArrayList m_destinations = new ArrayList();

		internal DiagramLink(MemoryDiagram objDiagram, Reference objReference) : base(objDiagram, objReference) { }

		public IElementLinkShape LinkShape { get { return Shape as IElementLinkShape; } }
		public IDiagramElement Source { get; set; }
		public IDiagramElement Destination { get { return m_destinations.Count == 0 ? null : (IDiagramElement)m_destinations[0]; } }
		public int DestinationCount { get { return m_destinations.Count; } }
		public void addDestination(IDiagramElement objDestination) { m_destinations.Add(objDestination); }
		public void removeDestination(IDiagramElement objDestination) { m_destinations.Remove(objDestination); }
	}

	/// <summary>The diagram's own style, which its shapes' styles default to.</summary>
	public class DiagramStyle : IShapeStyle
	{
		private Font m_font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point);
		private bool m_dropShadow;

		public event StyleChangedHandler StyleChanged;

		public DiagramStyle()
		{
			BackgroundColor = Color.White;
			ForegroundColor = Color.Black;
			SelectionBackgroundColor = Color.FromArgb(0xC0, 0xD8, 0xF0);
			SelectionForegroundColor = Color.Black;
			ShadowColor = Color.Gray;
			ShadowDistance = 4;
			NeedDrawBorder = true;
			BorderWidth = 1;
			Opacity = 1;
			LineStyle = DashStyle.Solid;
			UseDefaultBackColor = UseDefaultForeColor = false;
		}

		public Color BackgroundColor { get; set; }
		public Color BackgroundColorWOOpacity { get { return BackgroundColor; } }
		public Color ForegroundColor { get; set; }
		public Color ForegroundColorWOOpacity { get { return ForegroundColor; } }
		public Color SelectionBackgroundColor { get; set; }
		public Color SelectionBackgroundColorWOOpacity { get { return SelectionBackgroundColor; } }
		public Color SelectionForegroundColor { get; set; }
		public Color SelectionForegroundColorWOOpacity { get { return SelectionForegroundColor; } }
		public Font Font { get { return m_font; } }
		public string FontName { get { return m_font.Name; } set { setFontPT(value, FontSizePT, FontStyle); } }
		public float FontSizePT { get { return m_font.SizeInPoints; } set { setFontPT(FontName, value, FontStyle); } }
		public float FontSizePX { get { return m_font.SizeInPoints * 96 / 72; } set { setFontPT(FontName, value * 72 / 96, FontStyle); } }
		public float FontSizeDiffPT { set { } }
		public FontStyle FontStyle { get { return m_font.Style; } set { setFontPT(FontName, FontSizePT, value); } }
		public bool NeedDrawBorder { get; set; }
		public float BorderWidth { get; set; }
		public bool NeedDropShadow { get { return m_dropShadow; } set { m_dropShadow = value; changed(); } }
		public int ShadowDistance { get; set; }
		public Color ShadowColor { get; set; }
		public Color ShadowColorWOOpacity { get { return ShadowColor; } }
		public float Opacity { get; set; }
		public DashStyle LineStyle { get; set; }
		public float[] LinePattern { get; set; }
		public bool UseDefaultBackColor { get; set; }
		public bool UseDefaultForeColor { get; set; }

		public void setFontPT(string sName, float fSize, FontStyle enStyle)
		{
			m_font = new Font(sName, fSize, enStyle, GraphicsUnit.Point);
			changed();
		}

		public void updateStyle(FontStyle enStyle, bool bAdd)
		{
			FontStyle = bAdd ? FontStyle | enStyle : FontStyle & ~enStyle;
		}

		/// <summary>The diagram's style is the last one: it has no default of its own.</summary>
		public void setDefaultStyle(IShapeStyle objStyle, bool bSubscribe) { }

		private void changed()
		{
			if (StyleChanged != null)
				StyleChanged();
		}
	}

	/// <summary>A diagram's view: paints the diagram on a bitmap, zoomed by ZoomFactor and scrolled by
	/// DiagramOffset (in view pixels), with the selected elements' handles, the highlights and the
	/// tools' XOR outlines over it; its control shows the bitmap, holds the in-place editor, and hands
	/// mouse and key events (in diagram coordinates) to the event-handling tool of the diagram's
	/// module ("Handle_Event").</summary>
	public class DiagramView : IDiagramView
	{
		private readonly MemoryDiagram m_diagram;
		private readonly ITool m_handler;
		private readonly Hashtable m_highlights = new Hashtable();
		private readonly ArrayList m_xor = new ArrayList();
		private IInplaceEditor m_editor;
		private IShapeInplace m_inplace;

		internal DiagramView(MemoryDiagram objDiagram)
		{
			m_diagram = objDiagram;
			ZoomFactor = 1;
			Control = new ViewControl(this);
			Control.Size = new Size(800, 600);
			IToolFactory factory = DiagramManagerAccess.Manager.Facilities.getToolFactory(objDiagram.DiagramMetaclass);
			m_handler = factory == null ? null : factory.createTool("Handle_Event");
			if (m_handler != null)
				m_handler.DiagramView = this;
		}

		public Control Control { get; private set; }
		public IDiagramService DiagramService { get { return m_diagram; } }
		public IDiagramGraphics DiagramGraphics { get { return new Graphics2(this, null); } }
		public Cursor Cursor { get { return Control.Cursor; } set { Control.Cursor = value; } }
		public bool IsInplaceEditorShown { get { return m_editor != null; } }
		public Point LastClick { get; private set; }
		public float ZoomFactor { get; private set; }
		public Point DiagramOffset { get; set; }
		public Point MaximumOffset { get { Rectangle b = DiagramBounds; return new Point(Math.Max(0, (int)(b.Right * ZoomFactor) - Control.Width), Math.Max(0, (int)(b.Bottom * ZoomFactor) - Control.Height)); } }
		public Point MinimumOffset { get { Rectangle b = DiagramBounds; return new Point(Math.Min(0, (int)(b.X * ZoomFactor)), Math.Min(0, (int)(b.Y * ZoomFactor))); } }
		public Rectangle ControlVisibleBounds { get { return new Rectangle(DiagramOffset, Control.ClientSize); } }

		/// <summary>The in-place editor shown, if any.</summary>
		public IInplaceEditor InplaceEditor { get { return m_editor; } }

		public Rectangle DiagramBounds
		{
			get
			{
				Rectangle bounds = Rectangle.Empty;
				IEnumerator elements = m_diagram.TopElements;
				while (elements.MoveNext())
				{
					IShape shape = ((IDiagramElement)elements.Current).Shape;
					if (shape != null && shape.Visible)
						bounds = bounds.IsEmpty ? shape.PaintBox : Rectangle.Union(bounds, shape.PaintBox);
				}
				return bounds;
			}
		}

		public void requestFocus() { Control.Focus(); }
		public void zoomIn() { ZoomFactor = Math.Min(8, ZoomFactor * 1.25f); Control.Invalidate(); }
		public void zoomOut() { ZoomFactor = Math.Max(0.05f, ZoomFactor / 1.25f); Control.Invalidate(); }
		public void setActualSize() { ZoomFactor = 1; Control.Invalidate(); }

		/// <summary>The whole diagram (with a margin of 10) fills the control.</summary>
		public void fitInWindow()
		{
			Rectangle bounds = Rectangle.Inflate(DiagramBounds, 10, 10);
			if (bounds.Width <= 0 || bounds.Height <= 0)
				return;
			ZoomFactor = Math.Min((float)Control.ClientSize.Width / bounds.Width, (float)Control.ClientSize.Height / bounds.Height);
			DiagramOffset = new Point((int)(bounds.X * ZoomFactor), (int)(bounds.Y * ZoomFactor));
			Control.Invalidate();
		}

		public void addHighlight(IShape objShape, Rectangle bounds) { m_highlights[objShape] = bounds; Control.Invalidate(); }
		public void removeHighlight(IShape objShape) { m_highlights.Remove(objShape); Control.Invalidate(); }

		/// <summary>The diagram as the control shows it.</summary>
		public Bitmap render()
		{
			Bitmap bitmap = new Bitmap(Math.Max(1, Control.ClientSize.Width), Math.Max(1, Control.ClientSize.Height));
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				g.TranslateTransform(-DiagramOffset.X, -DiagramOffset.Y);
				g.ScaleTransform(ZoomFactor, ZoomFactor);
				Graphics2 dg = new Graphics2(this, g);
				ArrayList links = new ArrayList(), selected = new ArrayList();
				IEnumerator elements = m_diagram.TopElements;
				while (elements.MoveNext())
				{
					IDiagramElement element = (IDiagramElement)elements.Current;
					if (element.Shape == null || !element.Shape.Visible)
						continue;
					if (element is IDiagramLink)
						links.Add(element.Shape);
					else
						element.Shape.paint(dg);
				}
				foreach (IShape link in links)
					link.paint(dg);
				IEnumerator selection = m_diagram.DiagramSelection.SelectedEnumerator;
				while (selection.MoveNext())
				{
					IShape shape = ((IDiagramElement)selection.Current).Shape;
					IList handles = shape == null ? null : shape.getOuterHandles();
					if (handles != null)
						foreach (IHandle handle in handles)
							handle.paint(dg);
				}
				foreach (DictionaryEntry highlight in m_highlights)
					((IShape)highlight.Key).paintHighlightBorder(dg, (Rectangle)highlight.Value);
				foreach (object[] outline in m_xor)
					drawOutline(g, outline);
			}
			return bitmap;
		}

		private static void drawOutline(Graphics g, object[] outline)
		{
			Pen pen = (Pen)outline[0];
			if (outline[1] is Rectangle)
				g.DrawRectangle(pen, (Rectangle)outline[1]);
			else if (outline[1] is Point[] && ((Point[])outline[1]).Length > 1)
				g.DrawLines(pen, (Point[])outline[1]);
		}

		/// <summary>Drawing an outline a second time erases it, as XOR drawing does.</summary>
		internal void toggleOutline(Pen pen, object objFigure)
		{
			// XOR drawing is imitated here, not done on pixels: the figure is kept in a list and
			// drawn with its pen, in the pen's colour, at the end of each paint, over everything
			// else. Drawing the same figure again removes it, as a second XOR draw would.
			// Rectangles match by value and point arrays by their joined text, whatever the pen.
			for (int i = 0; i < m_xor.Count; i++)
			{
				object figure = ((object[])m_xor[i])[1];
				if (figure.Equals(objFigure) || (figure is Point[] && objFigure is Point[] && string.Join(";", (Point[])figure) == string.Join(";", (Point[])objFigure)))
				{
					m_xor.RemoveAt(i);
					Control.Invalidate();
					return;
				}
			}
			m_xor.Add(new object[] { pen, objFigure });
			Control.Invalidate();
		}

		/// <summary>Shows the editor for the in-place part over it, with the part's text; when the
		/// editor finishes, its value is handed to the part in one model transaction.</summary>
		internal bool showInplaceEditor(IDiagramElement objElement, IShapeInplace objInplace)
		{
			IInplaceEditor editor = objInplace == null ? null : DiagramManagerAccess.Manager.Facilities.getInplaceEditor(objInplace.Type);
			if (editor == null)
				return false;
			hideInplaceEditor();
			objInplace.Reference = objElement.ElementReference;
			m_inplace = objInplace;
			m_editor = editor;
			editor.Value = objInplace.Text;
			editor.setFont(objInplace.Font);
			Rectangle bounds = objInplace.Bounds;
			editor.setBounds(new Rectangle((int)(bounds.X * ZoomFactor) - DiagramOffset.X, (int)(bounds.Y * ZoomFactor) - DiagramOffset.Y, (int)(bounds.Width * ZoomFactor), (int)(bounds.Height * ZoomFactor)));
			editor.InplaceFinished += onInplaceFinished;
			editor.InplaceCanceled += onInplaceCanceled;
			Control.Controls.Add(editor.getControl());
			editor.getControl().Focus();
			return true;
		}

		private void onInplaceFinished(IInplaceEditor objEditor)
		{
			IShapeInplace inplace = m_inplace;
			string value = objEditor.Value;
			hideInplaceEditor();
			m_diagram.execute(delegate { inplace.OnEditFinished(value); });
		}

		private void onInplaceCanceled(IInplaceEditor objEditor) { hideInplaceEditor(); }

		private void hideInplaceEditor()
		{
			if (m_editor == null)
				return;
			m_editor.InplaceFinished -= onInplaceFinished;
			m_editor.InplaceCanceled -= onInplaceCanceled;
			Control.Controls.Remove(m_editor.getControl());
			m_editor = null;
			m_inplace = null;
		}

		// What the user does in the control, in diagram coordinates, to the event-handling tool.
		private MouseEventArgs toDiagram(MouseEventArgs e)
		{
			return new MouseEventArgs(e.Button, e.Clicks, (int)Math.Round((e.X + DiagramOffset.X) / ZoomFactor), (int)Math.Round((e.Y + DiagramOffset.Y) / ZoomFactor), e.Delta);
		}

		public void mouseDown(MouseEventArgs e)
		{
			MouseEventArgs args = toDiagram(e);
			LastClick = new Point(args.X, args.Y);
			if (m_handler != null)
				m_handler.MouseDown(args);
		}

		/// <summary>A move with a button down is a drag.</summary>
		public void mouseMove(MouseEventArgs e)
		{
			if (m_handler == null)
				return;
			if (e.Button != MouseButtons.None)
				m_handler.MouseDrag(toDiagram(e));
			else
				m_handler.MouseMove(toDiagram(e));
		}

		public void mouseUp(MouseEventArgs e)
		{
			if (m_handler != null)
				m_handler.MouseUp(toDiagram(e));
		}

		public void keyDown(KeyEventArgs e)
		{
			if (m_handler != null)
				m_handler.KeyDown(e);
		}

		private class ViewControl : Control
		{
			private readonly DiagramView m_view;

			internal ViewControl(DiagramView objView)
			{
				m_view = objView;
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.Selectable, true);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				using (Bitmap bitmap = m_view.render())
					e.Graphics.DrawImage(bitmap, 0, 0);
			}

			protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); m_view.mouseDown(e); }
			protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); m_view.mouseMove(e); }
			protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); m_view.mouseUp(e); }
			protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); m_view.keyDown(e); }
		}

		/// <summary>The view's graphics: drawing on the graphics of a paint (on a scratch bitmap
		/// between paints), XOR outlines on the view.</summary>
		private class Graphics2 : IDiagramGraphics
		{
			private static readonly Graphics s_scratch = Graphics.FromImage(new Bitmap(1, 1));
			private readonly DiagramView m_view;
			private readonly Graphics g;

			internal Graphics2(DiagramView objView, Graphics objGraphics)
			{
				m_view = objView;
				g = objGraphics ?? s_scratch;
			}

			public int Mode { get { return 0; } }
			public float DpiY { get { return g.DpiY; } }
			public Rectangle GetClip() { return Rectangle.Round(g.ClipBounds); }
			public void SetClip(Rectangle rect) { g.SetClip(rect); }
			public void IntersectClip(Rectangle rect) { g.IntersectClip(rect); }
			public Size MeasureString(string text, Font font) { return Size.Ceiling(g.MeasureString(text, font)); }
			public void DrawString(string s, Font font, Brush brush, float x, float y) { g.DrawString(s, font, brush, x, y); }
			public void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format) { g.DrawString(s, font, brush, layoutRectangle, format); }
			public void DrawLine(Pen pen, int x1, int y1, int x2, int y2) { g.DrawLine(pen, x1, y1, x2, y2); }
			public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) { g.DrawLine(pen, x1, y1, x2, y2); }
			public void DrawLines(Pen pen, Point[] points) { g.DrawLines(pen, points); }
			public void DrawRectangle(Pen pen, Rectangle rect) { g.DrawRectangle(pen, rect); }
			public void DrawRectangle(Pen pen, RectangleF rect) { g.DrawRectangle(pen, rect.X, rect.Y, rect.Width, rect.Height); }
			public void DrawRectangle(Pen pen, int x, int y, int width, int height) { g.DrawRectangle(pen, x, y, width, height); }
			public void DrawEllipse(Pen pen, Rectangle rect) { g.DrawEllipse(pen, rect); }
			public void DrawEllipse(Pen pen, RectangleF rect) { g.DrawEllipse(pen, rect); }
			public void DrawEllipse(Pen pen, float x, float y, float width, float height) { g.DrawEllipse(pen, x, y, width, height); }
			public void DrawPolygon(Pen pen, Point[] points) { g.DrawPolygon(pen, points); }
			public void DrawPolygon(Pen pen, PointF[] points) { g.DrawPolygon(pen, points); }
			public void DrawPath(Pen pen, GraphicsPath path) { g.DrawPath(pen, path); }
			public void DrawImage(Image image, int x, int y) { g.DrawImage(image, x, y); }
			public void FillRectangle(Brush brush, Rectangle rect) { g.FillRectangle(brush, rect); }
			public void FillRectangle(Brush brush, RectangleF rect) { g.FillRectangle(brush, rect); }
			public void FillRectangle(Brush brush, int x, int y, int width, int height) { g.FillRectangle(brush, x, y, width, height); }
			public void FillRectangle(Brush brush, float x, float y, float width, float height) { g.FillRectangle(brush, x, y, width, height); }
			public void FillEllipse(Brush brush, Rectangle rect) { g.FillEllipse(brush, rect); }
			public void FillEllipse(Brush brush, RectangleF rect) { g.FillEllipse(brush, rect); }
			public void FillEllipse(Brush brush, int x, int y, int width, int height) { g.FillEllipse(brush, x, y, width, height); }
			public void FillPolygon(Brush brush, Point[] points) { g.FillPolygon(brush, points); }
			public void FillPolygon(Brush brush, PointF[] points) { g.FillPolygon(brush, points); }
			public void FillPath(Brush brush, GraphicsPath path) { g.FillPath(brush, path); }
			/// <summary>
			/// A line is kept as a two-point array. So DrawXORLine with the same two ends erases
			/// it, but with the ends swapped it adds a second outline, because the joined text then
			/// differs.
			/// </summary>
			public void DrawXORLine(Pen pen, Point p1, Point p2) { m_view.toggleOutline(pen, new Point[] { p1, p2 }); }
			public void DrawXORRectangle(Pen pen, Rectangle rect) { m_view.toggleOutline(pen, rect); }
			public void DrawXORPolygon(Pen pen, IList points) { m_view.toggleOutline(pen, new ArrayList(points).ToArray(typeof(Point))); }
		}
	}
}
