// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), diagram namespaces: the interfaces
// of the host's diagrams (diagram, service, view, selection, options, graphics, facilities, the manager),
// of the elements on them (nodes and links, each over a reference of the model) and of what the diagram
// modules provide (shapes and their styles, handles, tools, viewmaps, updaters, in-place editors), with
// the constants and small value types they share. DiagramHost.cs holds the host's in-memory diagrams.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Diagram
{
	/// <summary>Bits of IDiagramGraphics.Mode.</summary>
	public class DiagramMode
	{
		public const int BLACK_WHITE = 2;
	}

	/// <summary>Handle types: the resize handles of a node by compass point (and the inner corners),
	/// the link's anchors and bend points, labels.</summary>
	public class HandleType
	{
		public const int N = 0;
		public const int NE = 1;
		public const int E = 2;
		public const int SE = 3;
		public const int S = 4;
		public const int SW = 5;
		public const int W = 6;
		public const int NW = 7;
		public const int NECORNER_I = 8;
		public const int NWCORNER_I = 9;
		public const int SWCORNER_I = 10;
		public const int WCORNER_I = 11;
		public const int SOURCE_ANCHOR = 12;
		public const int TARGET_ANCHOR = 13;
		public const int LABEL_LINK = 14;
		public const int LABEL_LINK_SELECT = 15;
		public const int LABEL = 16;
	}

	public class IHandleType
	{
		public const int COMMON_EXPAND_HANDLE = 20;
	}

	public class IHandleTypes
	{
		public const int OPTION_HANDLE = 21;
		public const int SCROLL_HANDLE = 22;
	}

	/// <summary>Bits of IDiagramGraphics.Mode for shapes: printing, tiny (zoomed far out), fixed size.</summary>
	public class IShapePaintMode
	{
		public const int MODE_PRINT = 1;
		public const int MODE_TINY = 4;
		public const int MODE_FIXED_NONSCALABLE = 8;
	}

	public delegate void InplaceEventHandler(IInplaceEditor objEditor);

	/// <summary>A change of the diagram, run by IDiagramService.execute.</summary>
	public delegate void DiagramBatch(object[] data);

	/// <summary>Graphics of a diagram view, in diagram coordinates, with the view's paint mode and the
	/// XOR drawing the tools use for outlines (drawn over the view, erased by drawing again).</summary>
	public interface IDiagramGraphics
	{
		int Mode { get; }
		float DpiY { get; }
		Rectangle GetClip();
		void SetClip(Rectangle rect);
		void IntersectClip(Rectangle rect);
		/// <summary>The text's size in whole pixels, rounded up.</summary>
		Size MeasureString(string text, Font font);
		void DrawString(string s, Font font, Brush brush, float x, float y);
		void DrawString(string s, Font font, Brush brush, RectangleF layoutRectangle, StringFormat format);
		void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
		void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
		void DrawLines(Pen pen, Point[] points);
		void DrawRectangle(Pen pen, Rectangle rect);
		void DrawRectangle(Pen pen, RectangleF rect);
		void DrawRectangle(Pen pen, int x, int y, int width, int height);
		void DrawEllipse(Pen pen, Rectangle rect);
		void DrawEllipse(Pen pen, RectangleF rect);
		void DrawEllipse(Pen pen, float x, float y, float width, float height);
		void DrawPolygon(Pen pen, Point[] points);
		void DrawPolygon(Pen pen, PointF[] points);
		void DrawPath(Pen pen, GraphicsPath path);
		void DrawImage(Image image, int x, int y);
		void FillRectangle(Brush brush, Rectangle rect);
		void FillRectangle(Brush brush, RectangleF rect);
		void FillRectangle(Brush brush, int x, int y, int width, int height);
		void FillRectangle(Brush brush, float x, float y, float width, float height);
		void FillEllipse(Brush brush, Rectangle rect);
		void FillEllipse(Brush brush, RectangleF rect);
		void FillEllipse(Brush brush, int x, int y, int width, int height);
		void FillPolygon(Brush brush, Point[] points);
		void FillPolygon(Brush brush, PointF[] points);
		void FillPath(Brush brush, GraphicsPath path);
		void DrawXORLine(Pen pen, Point p1, Point p2);
		void DrawXORRectangle(Pen pen, Rectangle rect);
		void DrawXORPolygon(Pen pen, IList points);
	}

	public interface IDiagramOptions
	{
		/// <summary>The option's value (of the option's type); null when it is not set.</summary>
		object getOption(string sName);
		void setOption(string sName, object objValue);
	}

	public interface IDiagramSelection
	{
		int SelectedCount { get; }
		IEnumerator SelectedEnumerator { get; }
		IDiagramElement getSelectedElement(int nIndex);
		bool isSelected(IDiagramElement objElement);
		void addSelection(IDiagramElement objElement);
		void addSelection(IList elements);
		void removeSelection(IDiagramElement objElement);
		void setSelection(IDiagramElement objElement);
		void clearSelection();
		void selectAll();
	}

	/// <summary>The diagram as its tools see it.</summary>
	public interface IDiagramService
	{
		ReferenceCollection DiagramReference { get; }
		string DiagramMetaclass { get; }
		IDiagramNode RootDiagramNode { get; }
		IDiagramSelection DiagramSelection { get; }
		IDiagramOptions Options { get; }
		IShapeStyle Style { get; }
		ILayoutUtility LayoutUtility { get; }
		/// <summary>The topmost element whose shape holds the point (only movable ones when asked).</summary>
		IDiagramElement findElement(int x, int y, bool bMovableOnly);
		IDiagramElement findDiagramElement(int nReferenceId);
		/// <summary>A handle of a selected element at the point.</summary>
		IHandle findOuterHandle(int x, int y);
		/// <summary>A handle, outer or inner, at the point.</summary>
		IHandle findHandle(int x, int y);
		Point getNearestGridPoint(int x, int y);
		void execute(DiagramBatch objBatch, params object[] data);
	}

	public interface ILayoutUtility
	{
		/// <summary>The link's points when its point (or segment) nSegment is dragged to ptActual.</summary>
		Point[] calculateLink(IDiagramLink objLink, Point ptActual, int nSegment, bool bIsPoint);
	}

	public interface IDiagram : IDiagramService
	{
		bool SnapToGrid { get; }
		IEnumerator LinkReferenceEnumerator { get; }
		IDiagramNode createDiagramNode(Reference objReference);
		IDiagramLink createDiagramLink(Reference objReference);
		void addDiagramElement(IDiagramElement objElement, IDiagramNode objContainer);
		void removeDiagramElement(IDiagramElement objElement);
		void assignShapeToElement(IDiagramElement objElement, IElementShape objShape);
		IDiagramElement findDiagramLink(int nEntityId);
		void registerDiagramLink(IDiagramLink objLink, int nEntityId);
		void unregisterDiagramLink(int nEntityId);
		void registerLinkReference(Reference objReference);
		void unregisterLinkReference(Reference objReference);
		/// <summary>Appearance: 0 placed, 1 hidden, 2 still to be placed.</summary>
		void registerMovableElement(IDiagramElement objElement, int nAppearance);
		void unregisterMovableElement(IDiagramElement objElement);
		void snapShapesToGrid();
		void layout();
		void optimizeAllShapeSizes();
		void optimizeSelectedShapeSizes();
	}

	public interface IDiagramView
	{
		IDiagramService DiagramService { get; }
		IDiagramGraphics DiagramGraphics { get; }
		Cursor Cursor { get; set; }
		bool IsInplaceEditorShown { get; }
		Point LastClick { get; }
		float ZoomFactor { get; }
		Point DiagramOffset { get; set; }
		Point MaximumOffset { get; }
		Point MinimumOffset { get; }
		/// <summary>The part of the diagram the view's control shows, in diagram coordinates.</summary>
		Rectangle ControlVisibleBounds { get; }
		/// <summary>The bounds of all shapes.</summary>
		Rectangle DiagramBounds { get; }
		void requestFocus();
		void zoomIn();
		void zoomOut();
		void setActualSize();
		void fitInWindow();
		void addHighlight(IShape objShape, Rectangle bounds);
		void removeHighlight(IShape objShape);
	}

	public interface IViewmap
	{
		IDiagramService Diagram { set; }
		IElementShape viewmap(IDiagramElement objElement);
		IElementShape updateViewmap(IDiagramElement objElement, bool bModelChanged);
	}

	public interface IElementUpdater
	{
		IDiagram Diagram { get; set; }
	}

	public interface INodeUpdater : IElementUpdater
	{
		IDiagramNode addElement(Reference objReference, IList linksToUpdate);
		void updateElement(IDiagramNode objNode, bool bUpdateViewmap, IList linksToUpdate);
		void removeElement(IDiagramNode objNode);
	}

	public interface ILinkUpdater : IElementUpdater
	{
		IDiagramLink addElement(Reference objReference);
		void updateElement(IDiagramLink objLink, bool bUpdateViewmap);
		void removeElement(IDiagramLink objLink);
	}

	public interface IDiagramUpdater : INodeUpdater
	{
		void updateTotal();
		void updateByDelta();
	}

	public interface IUpdaterFactory
	{
		IElementUpdater createUpdater();
	}

	public interface ITool
	{
		IDiagramView DiagramView { get; set; }
		bool Activatable { get; set; }
		void setData(object[] data);
		void deactivate();
		void MouseDown(MouseEventArgs evt);
		void MouseDrag(MouseEventArgs evt);
		void MouseMove(MouseEventArgs evt);
		void MouseUp(MouseEventArgs evt);
		void KeyDown(KeyEventArgs evt);
		void DragOver(DragEventArgs evt);
		void DragDrop(DragEventArgs evt);
	}

	public interface IToolFactory
	{
		ITool createTool(string sToolType);
	}

	public interface IConfigLoader
	{
		IDiagramOptions DiagramOptions { set; }
		IDiagramService DiagramService { set; }
		int load(IConfigLevel cfgLevel);
	}

	public interface IInplaceEditor
	{
		string Type { get; }
		string Value { get; set; }
		event InplaceEventHandler InplaceFinished;
		event InplaceEventHandler InplaceCanceled;
		Control getControl();
		void setBounds(Rectangle bounds);
		void setFont(Font font);
	}

	public interface IDiagramFacilities
	{
		IViewmap getViewmap(string sMetaclass, string sDiagramMetaclass);
		INodeUpdater getNodeUpdater(string sMetaclass, IDiagram objDiagram);
		ILinkUpdater getLinkUpdater(string sMetaclass, IDiagram objDiagram);
		IToolFactory getToolFactory(string sDiagramMetaclass);
		IInplaceEditor getInplaceEditor(string sType);
	}

	public interface IDiagramManager
	{
		IDiagramFacilities Facilities { get; }
		IDiagram ActiveDiagram { get; }
		IDiagramView ActiveDiagramView { get; }
		IDiagram getDiagram(int nReferenceCollectionId);
		IDiagramService[] getDiagrams(int nScope);
		void openDiagram(int nReferenceCollectionId);
		void rebuildDiagram(int nReferenceCollectionId);
		bool showInplaceEditor(int nReferenceCollectionId, int nReferenceId);
		bool showInplaceEditor(IDiagramView objView, IDiagramElement objElement, Point ptClick);
		void closeAllDiagrams();
	}

	public class DiagramManagerAccess
	{
		public static IDiagramManager Manager { get; set; }
	}

	/// <summary>A diagram change sent to the diagram's listeners: its items by category.</summary>
	public interface IDiagramEventGroup
	{
		IDiagramEventItem[] getEventItems(int nCategory);
	}

	public interface IDiagramEventItem
	{
		int ElementId { get; }
		IDiagramElement DiagramElement { get; }
	}
}

namespace Elrevia.Together.OpenAPI3.Diagram.Element
{
	public interface IDiagramElement
	{
		Reference ElementReference { get; }
		Entity ElementEntity { get; }
		string Metaclass { get; }
		int ReferenceId { get; }
		int EntityId { get; }
		IDiagramNode ContainerHolder { get; }
		IElementShape Shape { get; }
		string getProperty(string sName);
		void setProperty(string sName, string sValue);
	}

	public interface IDiagramNode : IDiagramElement
	{
		IElementNodeShape NodeShape { get; }
		IEnumerator ElementEnumerator { get; }
		IEnumerator NodeEnumerator { get; }
		IEnumerator LinkEnumerator { get; }
		/// <summary>Links crossing into the node from outside it; null when the node keeps none.</summary>
		IList CrossLinks { get; }
		bool canBeContainer();
	}

	public interface IDiagramLink : IDiagramElement
	{
		IElementLinkShape LinkShape { get; }
		IDiagramElement Source { get; set; }
		IDiagramElement Destination { get; }
		int DestinationCount { get; }
		void addDestination(IDiagramElement objDestination);
		void removeDestination(IDiagramElement objDestination);
	}
}

namespace Elrevia.Together.OpenAPI3.Diagram.Shape
{
	public delegate void StyleChangedHandler();
	public delegate void ShapeChangeHandler(IShape source, int category);
	public delegate void ShapeRequestHandler(IShape source, int request);

	/// <summary>Space kept inside a shape's border.</summary>
	public class Insets
	{
		public static readonly Insets Empty = new Insets(0, 0, 0, 0);

		public int top;
		public int left;
		public int bottom;
		public int right;

		public Insets(int top, int left, int bottom, int right)
		{
			this.top = top;
			this.left = left;
			this.bottom = bottom;
			this.right = right;
		}
	}

	/// <summary>Names of the properties shapes take through setPropertyValue.</summary>
	public class PropertyNames
	{
		public const string NAME = "$name";
		public const string STEREOTYPE = "@stereotype";
		public const string URL = "@url";
		public const string BACKGROUND_COLOR = "background_color";
		public const string FOREGROUND_COLOR = "foreground_color";
	}

	public class ShapeInplaceEditTypes
	{
		public const string TEXT_FIELD = "TextField";
	}

	/// <summary>Modes of IShape.getBounds: what the bounds include.</summary>
	public class ShapeBoundsType
	{
		public const int NODE_PAINT_BOX = 0;
		public const int NODE_SHADOW_BOX = 2;
		public const int NODE_SELECT_BOX = 3;
		public const int NODE_ICON_BOX = 4;
	}

	public interface IShapeStyle
	{
		event StyleChangedHandler StyleChanged;
		Color BackgroundColor { get; set; }
		Color BackgroundColorWOOpacity { get; }
		Color ForegroundColor { get; set; }
		Color ForegroundColorWOOpacity { get; }
		Color SelectionBackgroundColor { get; set; }
		Color SelectionBackgroundColorWOOpacity { get; }
		Color SelectionForegroundColor { get; set; }
		Color SelectionForegroundColorWOOpacity { get; }
		Font Font { get; }
		string FontName { get; set; }
		float FontSizePT { get; set; }
		float FontSizePX { get; set; }
		float FontSizeDiffPT { set; }
		FontStyle FontStyle { get; set; }
		bool NeedDrawBorder { get; set; }
		float BorderWidth { get; set; }
		bool NeedDropShadow { get; set; }
		int ShadowDistance { get; set; }
		Color ShadowColor { get; set; }
		Color ShadowColorWOOpacity { get; }
		float Opacity { get; set; }
		DashStyle LineStyle { get; set; }
		float[] LinePattern { get; set; }
		bool UseDefaultBackColor { get; set; }
		bool UseDefaultForeColor { get; set; }
		void setFontPT(string sName, float fSize, FontStyle enStyle);
		/// <summary>The font style with the given style added or taken away.</summary>
		void updateStyle(FontStyle enStyle, bool bAdd);
		/// <summary>Values not set on this style are the given one's; subscribed, its changes are this one's.</summary>
		void setDefaultStyle(IShapeStyle objStyle, bool bSubscribe);
	}

	public interface ILinkDecoration
	{
		void setFilled(bool bFilled);
		void paint(IDiagramGraphics g, Point from, Point to, Color color);
		Rectangle getBounds(Point from, Point to);
	}

	public interface ILinkShapeStyle
	{
		event StyleChangedHandler StyleChanged;
		ILinkDecoration StartDecoration { get; }
		ILinkDecoration EndDecoration { get; }
		void setStartDecoration(string sID);
		void setEndDecoration(string sID);
		DashStyle LineStyle { get; set; }
		Pen Pen { get; }
	}

	public interface IShapeOperator
	{
		void execute(IShape shape);
		void changeLevel(IShape shape);
	}

	public interface IShapeInplace
	{
		INodeShape Shape { get; set; }
		string Type { get; }
		string Text { get; }
		Rectangle Bounds { get; }
		Font Font { get; }
		Reference Reference { get; set; }
		void OnEditFinished(string sNewValue);
	}

	public interface IShape
	{
		event ShapeChangeHandler ShapeChanged;
		event ShapeChangeHandler ShapeWillChange;
		event ShapeChangeHandler SubShapeChanged;
		event ShapeRequestHandler ShapeRequested;
		IShapeStyle Style { get; set; }
		Rectangle DisplayBox { get; }
		Rectangle PaintBox { get; }
		bool EventsLocked { get; set; }
		bool Selected { get; set; }
		bool Visible { get; set; }
		bool Movable { get; set; }
		bool Resizable { get; set; }
		bool Connectable { get; set; }
		bool InFront { get; set; }
		bool UserSize { get; set; }
		IShapeInplace[] ShapeInplaces { get; }
		IShapeInplace BaseShapeInplace { get; }
		void paint(IDiagramGraphics g);
		void paintHighlightBorder(IDiagramGraphics g, Rectangle bounds);
		Rectangle getHighlightBounds(Rectangle bounds);
		Rectangle getBounds(int mode);
		void changed();
		void changed(int eventCategory);
		void willChange();
		void ensureShown();
		bool containsPoint(int x, int y);
		void moveBy(Point offset);
		void dispose();
		IList getOuterHandles();
		Point getConnectionPoint(Point fromPoint);
		void traverse(IShapeOperator oper, bool withoutElements);
	}

	public interface IElementShape : IShape
	{
		int ID { get; set; }
		bool setPropertyValue(string sName, string sValue);
	}

	public interface INodeShape : IShape
	{
		Point Location { get; set; }
		Size Size { get; set; }
		Rectangle LinkAttachBox { get; }
		IList getInnerHandles();
		Size getMinimumSize();
		Size getPreferredSize();
		void setToPreferredSize();
	}

	public interface IElementNodeShape : IElementShape, INodeShape
	{
		bool Shortcut { get; set; }
		bool Locked { get; set; }
	}

	/// <summary>An element's shape that holds the shapes of the elements nested in it.</summary>
	public interface IElementShapeContainer : IElementNodeShape
	{
		void addElementShape(IElementShape objShape, string sMetaclass);
		void removeElementShape(IElementShape objShape, string sMetaclass);
	}

	public interface ITextShape : INodeShape
	{
		string Text { get; set; }
	}

	public interface ILinkShape : IShape
	{
		IShape SourceShape { get; set; }
		IShape DestinationShape { get; set; }
		Point SourcePoint { get; set; }
		Point DestinationPoint { get; set; }
		void addPoint(Point p);
		void insertPointAt(Point p, int index);
		void removePoints();
		Point getPointAt(int index);
		int pointCount();
		void attachLabel(string sPropertyName, string sPropertyValue, int nPosition);
		void attachLabel(string sPropertyName, string sPropertyValue, int nPosition, IShapeInplace objInplace);
		/// <summary>The label is the given text shape.</summary>
		void attachLabel(string sPropertyName, string sPropertyValue, int nPosition, ITextShape objLabelShape, IShapeInplace objInplace);
	}

	public interface IElementLinkShape : IElementShape, ILinkShape
	{
		/// <summary>Whether the link's start (end) may be dragged to another node.</summary>
		bool StartReroutable { set; }
		bool EndReroutable { set; }
	}

	public interface IHandle
	{
		int Type { get; }
		IShape Owner { get; }
		bool Enabled { get; set; }
		ITool Tool { get; }
		Rectangle DisplayBox { get; }
		bool containsPoint(int x, int y);
		void paint(IDiagramGraphics g);
	}
}
