/*
 * Lets the user draw a link between two diagram nodes and passes it to a create-element action.
 * While the user drags, the tool climbs from the node under the cursor through its containers
 * until the action accepts a node's model entity as "Client", and it highlights that node.
 * startCreation records the source point, and endCreation records the destination, erases the
 * preview and calls createLink. createLink fills the shared action context with the diagram, the
 * client and supplier entities and the link points, then applies the action. setData must run
 * first, because the search and the creation both read the stored context and action.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Actions;

using Elrevia.Together.DiagramBasics.Actions;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public class BaseCreateLinkTool : BaseTool
  {
    /// <summary>
    /// isSingleSgmnt is kept in _isSingleSegment; the parameterless constructor passes false.
    /// </summary>
    public BaseCreateLinkTool(bool isSingleSgmnt):base("Create_Link")
    {
      _isSingleSegment = isSingleSgmnt;
    }

    public BaseCreateLinkTool()
      : this(false)
    {
    }

    /// <summary>
    /// data[0] must be the action context and data[1] the create-element action. Both casts throw
    /// on any other type, and data needs at least two entries.
    /// </summary>
    public override void setData(object[] data)
    {
      _actionContext = (IActionContext)data[0];
      _action = (ICreateElementAction)data[1];
    }

    public override void MouseDrag(MouseEventArgs evt)
    {
      // Dragging is handled exactly like moving, so the base move handling runs for both.
      MouseMove(evt);
    }

    public override void MouseUp(MouseEventArgs evt)
    {
      try
      {
        // Activatable is set again before finishing, because endCreation turns it off once the
        // link is created.
        Activatable = true;
        // The link is finished only when creation has started, the finishing flag is set and a
        // destination node is highlighted. Any exception raised while finishing is caught and
        // dropped here.
        if (CreationStarted && _isCreationFinising && DestNode != null)  //destNode can be null: it happens if dragging outside diagram!!!
        {
          endCreation(evt.X, evt.Y);
        }
      }
      catch (Exception )
      {}
    }

    public override void DragOver(DragEventArgs evt)
    {
      base.DragOver(evt);
      // During drag-over only the source is searched for, so the highlight follows the possible
      // start of the link.
      findAndHighlightSourceNode(evt.X, evt.Y);
    }

    public override void KeyDown(KeyEventArgs evt)
    {
      base.KeyDown(evt);
      // The key goes to the base first; then either keypad plus or minus sets
      // _hisCreationKeyPressed.
      if (evt.KeyCode == Keys.Add || evt.KeyCode == Keys.Subtract)
        _hisCreationKeyPressed = true;
    }

    #region protected methods

    //Line creation
    protected void startCreation(int x, int y)
    {
      // The point list starts with the source and endCreation appends the destination, so by
      // default calculatePoints returns these two points in that order.
      SourcePoint = new Point(x, y);
      _linkPoints = new ArrayList();
      _linkPoints.Add(SourcePoint);
      // The source highlight is removed here, which is why deactivate skips the source once
      // _isCreationStarted is true.
      HighlightUtil.removeHighlidht(DiagramView, SourceNode);
      _isCreationStarted = true;
      // The sketch is seeded with two identical points, so clearSketch always has at least one
      // segment to draw.
      _sketch = new ArrayList();
      _sketch.Add(new Point(x, y));
      _sketch.Add(new Point(x, y));
      // set activatable true
      Activatable = true;
    }

    protected void endCreation(int x, int y)
    {
      DestPoint = new Point(x, y);
      _linkPoints.Add(DestPoint);
      // deactivate runs before createLink, so the XOR preview and the highlights are gone before
      // the action changes the diagram.
      deactivate();

      HighlightUtil.removeHighlidht(DiagramView, DestNode);

      createLink();

      // set unactivatable -  allow only one line creation
      Activatable = false;
    }

    protected virtual void createLink()
    {
      // The entity check comes before any change to the context, so a source node with no model
      // entity creates nothing and leaves the context untouched.
      Entity client = ModelAccess.getInstance().findElement(SourceNode.EntityId) as Entity;
      if (client == null)
        return;
      
      // The template is ensured first and the parameters are added next. The toolbox is then told
      // the action finished, and pending window messages are processed before Apply reads the
      // filled context.
      EnsureActionContextTemplate(_actionContext);
      PrepareContextForCreate(_actionContext);

      ActionsAccess.ToolboxManager.ActionCompleted();

      Application.DoEvents();

      _action.Apply(_actionContext);
        
    }

    protected virtual void PrepareContextForCreate(IActionContext context)
    {
      // The client is resolved again here, so this method also returns early on its own when the
      // source has no entity.
      Entity client = ModelAccess.getInstance().findElement(SourceNode.EntityId) as Entity;
      if (client == null)
        return;
      
      string subjectMetaclass  = client.getUniqueName().getMetaclass();
      string dgrmMetaclass     = DiagramService.DiagramReference.getUniqueName().getMetaclass();
      
      Hashtable paramList = new Hashtable();
      paramList["$diagram"]          = DiagramService.DiagramReference;
      paramList["$diagrammetaclass"] = dgrmMetaclass;
      paramList["$subject"]          = client;
      paramList["$subjectmetaclass"] = subjectMetaclass;
      paramList["Client"]            = client;
      // The supplier is the destination's model element with no Entity cast, so it is stored as
      // found, even when it is null.
      paramList["Supplier"]          = ModelAccess.getInstance().findElement(DestNode.EntityId);
      // $points comes from the virtual calculatePoints, which gives the source and destination
      // points unless a subclass overrides it.
      paramList["$points"]           = calculatePoints();
     
      ActionsAccess.ContextCreator.AddContextParameters(context, paramList);
    }

    protected Entity EnsureActionContextTemplate(IActionContext context)
    {
      Entity template = context.Template;

      // A template is created only when the context has none. The new one is added under $template
      // and returned; otherwise the existing template is returned.
      if (template == null)
      {
        template = ModelAccess.getInstance().createReferenceCollectionTemplate();
        Hashtable newParams = new Hashtable();
        newParams["$template"] = template;
        ActionsAccess.ContextCreator.AddContextParameters(context, newParams);
      }

      return template;
    }

    public override void deactivate()
    {
      Activatable = false;

      // The preview is drawn in XOR, so drawing the sketch a second time in clearSketch removes it
      // from the screen. A non-empty _lastPoint is appended first so that its segment is erased
      // too.
      if (_sketch != null)
      {
        if (_lastPoint != Point.Empty)
          _sketch.Add(_lastPoint);
        clearSketch();
      }

      // Only one node is unhighlighted: the destination if there is one, otherwise the source. The
      // source is handled only while creation has not started, because startCreation has already
      // cleared it.
      if (DestNode != null)
      {
        HighlightUtil.removeHighlidht(DiagramView, DestNode);
      }
      else
      {
        if (SourceNode != null && !_isCreationStarted)
        {
          HighlightUtil.removeHighlidht(DiagramView, SourceNode);
        }
      }
    }

    private void clearSketch()
    {
      // Draws an XOR line between each consecutive pair of points. For a sketch [A, A, B] it draws
      // A to A, a zero-length line, then A to B. Index 0 is read unconditionally, so the sketch
      // needs at least one point.
      Point p1 = (Point)_sketch[0];
      Point p2 = Point.Empty;
      for (int i = 1; i < _sketch.Count; i++)
      {
        p2 = (Point)_sketch[i];
        DiagramView.DiagramGraphics.DrawXORLine(_newLinePen, p1, p2);
        p1 = p2;
      }
    }
    #endregion

    #region protected properties

    protected bool CreationStarted
    {
      get { return _isCreationStarted; }
    }

    protected IDiagramNode SourceNode
    {
      get { return mySourceNode; }
      set { mySourceNode = value; }
    }

    protected IDiagramNode DestNode
    {
      get { return myDestNode; }
      set { myDestNode = value; }
    }

    protected Point SourcePoint
    {
      get { return _sourcePoint; }
      set { _sourcePoint = value; }
    }

    protected Point DestPoint
    {
      get { return _destPoint; }
      set { _destPoint = value; }
    }

    protected ICreateElementAction Action
    {
      get { return _action; }
    }
    #endregion

    #region privates
    
    private void findAndHighlightSourceNode(int x, int y)
    {
      try
      {
        //find element under cursor:
        IDiagramNode newSourceNode = findSuitableClientNode(x, y);

        // The field is passed by reference so the helper can replace the current source node with
        // the new one.
        HighlightUtil.highlightNode(DiagramView, newSourceNode,
                                              ref mySourceNode);
      }
      catch (Exception )
      {}
    }

    private void findAndHighlightDestNode(int x, int y)
    {
      try
      {
        //find element under cursor:
        IDiagramNode newDestNode = findSuitableSupplierNode(x, y);

        HighlightUtil.highlightNode(DiagramView, newDestNode, ref myDestNode);
        
        IDiagramElement eleUnderCursor = DiagramService.findElement(x, y, false);

        // The cross cursor is set only when no diagram element at all lies under the point.
        if (eleUnderCursor == null)
        {
          DiagramView.Cursor = Cursors.Cross;
        }
      }
      catch (Exception )
      {}
    }

    private IDiagramNode findSuitableClientNode(int x, int y)
    {
      // The search starts at the element under the point and climbs ContainerHolder until it finds
      // a suitable node, or returns null when the chain ends.
      IDiagramNode newNode = DiagramService.findElement(x, y, false) as IDiagramNode;
      Hashtable paramList = new Hashtable();
      while (newNode != null)
      {
        // Only nodes with a connectable shape are offered to the action.
        if (newNode.NodeShape != null && ((IShape)newNode.NodeShape).Connectable)
        {
          Entity entityUnderCursor = ModelAccess.getInstance().findElement(newNode.EntityId) as Entity;
          // A node without a model entity stops the climb and is returned as it is.
          if (entityUnderCursor == null)
            break;

          // When the action accepts the node, the client parameters are written into the shared
          // context at once, so the context describes the highlighted source before any link is
          // drawn.
          if (_action.CanAcceptParticipant(_actionContext, entityUnderCursor, "Client"))
          {
            paramList["$diagram"]          = DiagramService.DiagramReference;
            paramList["$diagrammetaclass"] = DiagramService.DiagramReference.getUniqueName().getMetaclass();
            paramList["$subject"]          = entityUnderCursor;
            paramList["$subjectmetaclass"] = entityUnderCursor.getUniqueName().getMetaclass();
            paramList["Client"]            = entityUnderCursor;
            
            ActionsAccess.ContextCreator.AddContextParameters(_actionContext, paramList);
            return newNode;
          }
        }
        newNode = newNode.ContainerHolder;
      }
      return newNode;
    }
    
    protected virtual IList calculatePoints()
    {
      return _linkPoints;
    }
    
    private IDiagramNode findSuitableSupplierNode(int x, int y)
    {
      IDiagramNode newNode = DiagramService.findElement(x, y, false) as IDiagramNode;
      Hashtable paramList = new Hashtable();
      while (newNode != null)
      {
        if (newNode.NodeShape != null && ((IShape)newNode.NodeShape).Connectable)
        {
          Entity entityUnderCursor = ModelAccess.getInstance().findElement(newNode.EntityId) as Entity;
          // Unlike the client search, this stops at the first connectable node whose entity is
          // missing or is accepted as "Supplier", and it writes nothing to the context.
          if (entityUnderCursor == null || _action.CanAcceptParticipant(_actionContext, entityUnderCursor, "Supplier"))
          {          
            break;
          }
        }
        newNode = newNode.ContainerHolder;
      }
      return newNode;
    }
    #endregion

    #region privates
    /// <summary>
    /// This is a field, not a property, so it can be passed by ref to HighlightUtil.highlightNode.
    /// </summary>
    protected IDiagramNode mySourceNode = null;    //node under mouse cursor ot the moment
    protected IDiagramNode myDestNode = null;    //node under mouse cursor ot the moment
    private bool _isSingleSegment = false;
    private bool _isCreationStarted = false;          // true if user click on node - first node
    private bool _isCreationFinising = false;         // true if user click (dest clcik) above node - second node
    private Point _topLeft = Point.Empty;
    private Point _lastPoint = Point.Empty;
    private Point _sourcePoint = Point.Empty;
    private Point _destPoint = Point.Empty;
    private Pen _newLinePen = new Pen(Color.Black);                //pen to use for rubber band

    private IActionContext _actionContext = null;
    private ICreateElementAction _action = null;
    /// <summary>
    /// Holds the points of the on-screen XOR preview, kept apart from _linkPoints, which feed the
    /// action.
    /// </summary>
    private ArrayList _sketch = null;  // used to preview the line
    private ArrayList _linkPoints = null;  // points defining the link
    private bool _hisCreationKeyPressed = false;
    #endregion
  }
}
