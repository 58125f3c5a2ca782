/*
 * Lets the user place a new node by dragging a rubber band or by dropping onto the diagram, inside
 * a parent node the action accepts. As the user moves or drags over the diagram, the tool climbs
 * the containers under the cursor and writes each candidate as $subject into the shared action
 * context. It stops when the action's CanApply accepts one and highlights that node as
 * FutureParent. A left press on a highlighted parent records StartPoint. A release or a drop
 * records EndPoint and, when a parent exists, fills the context with the diagram, the parent and
 * the bounds and applies the action. setData must supply the context and action first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Actions;

using Elrevia.Together.DiagramBasics.Actions;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public class BaseCreateNodeTool : RubberBandTool
  {
    public BaseCreateNodeTool():base("Create_Node")
    {
    }

    public override void setData(object[] data)
    {
      _actionContext = (IActionContext)data[0];
      _action = (IAction)data[1];
    }

    public override void MouseDown(MouseEventArgs evt)
    {
      // If no parent is highlighted or the button is not the left one, the tool deactivates and
      // records no start point.
      if (FutureParent == null || evt.Button != MouseButtons.Left)
      {
        deactivate();
        return;
      }

      base.MouseDown(evt);
      StartPoint = new Point(evt.X, evt.Y);
    }

    public override void MouseUp(MouseEventArgs evt)
    {
      base.MouseUp(evt);
      EndPoint = new Point(evt.X, evt.Y);
      createNewNode();
    }

    public override void MouseMove(MouseEventArgs evt)
    {
      base.MouseMove(evt);
      findAndHighlightParentNode(evt.X, evt.Y);
    }

    public override void MouseDrag(MouseEventArgs evt)
    {
      //erase old RubberBand.
      //draw new one!!!
      base.MouseDrag(evt);
    }

    public override void DragOver(DragEventArgs evt)
    {
      base.DragOver(evt);
      findAndHighlightParentNode(evt.X, evt.Y);
    }

    public override void DragDrop(DragEventArgs evt)
    {
      EndPoint = new Point(evt.X, evt.Y);
      // A drop sets only EndPoint. If no press happened, StartPoint stays empty and
      // calculateBounds gives a zero-size rectangle at the drop point.
      createNewNode();
    }

    public override void deactivate()
    {
      // The base erases the rubber band, and the parent highlight is removed afterwards.
      base.deactivate();
      if (FutureParent != null)
      {
        HighlightUtil.removeHighlidht(DiagramView, FutureParent);
      }
    }

    #region protected methods

    protected virtual void createNewNode()
    {
      // The cursor is reset even when no parent exists and nothing is created.
      DiagramView.Cursor = Cursors.Default;

      if (FutureParent != null)
      {
        doCreateNewNode();
      }
    }

    protected virtual void doCreateNewNode()
    {
      Entity futureParentEntity = ModelAccess.getInstance().findElement(FutureParent.EntityId) as Entity;
      if (futureParentEntity == null)
        return;

      string subjectMetaclass  = futureParentEntity.getUniqueName().getMetaclass();
      string dgrmMetaclass     = DiagramService.DiagramReference.getUniqueName().getMetaclass();

      Hashtable paramList = new Hashtable();
      paramList["$diagram"]          = DiagramService.DiagramReference;
      paramList["$diagrammetaclass"] = dgrmMetaclass;
      paramList["$subject"]          = futureParentEntity;
      paramList["$subjectmetaclass"] = subjectMetaclass;
      paramList["$bounds"]           = calculateBounds();

      ActionsAccess.ContextCreator.AddContextParameters(_actionContext,paramList);

      // The context is fully filled before the toolbox is told and pending window messages are
      // processed, and only then does Apply read it.
      ActionsAccess.ToolboxManager.ActionCompleted();

      Application.DoEvents();

      _action.Apply(_actionContext);
    }

    protected virtual Rectangle calculateBounds()
    {
      Rectangle selectedArea = Rectangle.Empty;
      // Left and top come from the smaller coordinate, or from EndPoint when StartPoint is empty.
      // Point.IsEmpty is also true for a real press at (0,0).
      selectedArea.X = (StartPoint.IsEmpty || StartPoint.X > EndPoint.X)
                     ? EndPoint.X
                     : StartPoint.X;
      selectedArea.Y = (StartPoint.IsEmpty || StartPoint.Y > EndPoint.Y)
                     ? EndPoint.Y
                     : StartPoint.Y;
      if (!StartPoint.IsEmpty)
      {
        if (!EndPoint.IsEmpty)
        {
          // Sides of 10 pixels or less become 0. For example, start (50,40) and end (20,45) give X
          // 20, Y 40, Width 30 and Height 0.
          selectedArea.Width = Math.Abs(StartPoint.X - EndPoint.X) > 10
                             ? Math.Abs(StartPoint.X - EndPoint.X) : 0;
          selectedArea.Height = Math.Abs(StartPoint.Y - EndPoint.Y) > 10
                              ? Math.Abs(StartPoint.Y - EndPoint.Y) : 0;
        }
      }
      return selectedArea;
    }

    protected virtual void findAndHighlightParentNode(int x, int y)
    {
      try
      {
        //find element under cursor:
        IDiagramNode newFutureParent = findSuitableParentNode(x, y);

        // The field behind FutureParent is passed by reference so the helper can swap the
        // highlighted parent.
        HighlightUtil.highlightNode(DiagramView, newFutureParent, ref _futureParent);
      }
      catch (Exception )
      {}
    }

    protected virtual IDiagramNode findSuitableParentNode(int x, int y)
    {
      IDiagramNode newNode = null; 
      newNode = DiagramService.findElement(x, y, false) as IDiagramNode;
      if (newNode == null)
      {
        // With nothing under the cursor, the root diagram node is tried, so the diagram itself can
        // become the parent.
        newNode = DiagramService.RootDiagramNode;
      }

      Hashtable paramList = new Hashtable();
      while (newNode != null)
      {
        Entity entityUnderCursor = ModelAccess.getInstance().findElement(newNode.EntityId) as Entity;
        // A node without a model entity ends the search and is returned.
        if (entityUnderCursor == null)
          break;

        string futureParentMetaclass  = entityUnderCursor.getUniqueName().getMetaclass();

        paramList["$subject"]          = entityUnderCursor;
        paramList["$subjectmetaclass"] = futureParentMetaclass;
        // The subject is written into the shared context before CanApply, so after the loop the
        // context holds the last node tested. When the chain ends in null, that node is a rejected
        // one.
        ActionsAccess.ContextCreator.AddContextParameters(_actionContext, paramList);

        if (_action.CanApply(_actionContext))
        {
          break;
        }
        newNode = newNode.ContainerHolder;
      }
      return newNode;
    }

    #endregion 

    #region protected properties

    protected IDiagramNode FutureParent
    {
      get { return _futureParent; }
      set { _futureParent = value; }
    }

    protected string ElementMetaclass
    {
      get { return _metaclassToCreate; }
    }

    protected Point StartPoint
    {
      get { return _startPoint; }
      set { _startPoint = value; }
    }

    protected Point EndPoint
    {
      get { return _endPoint; }
      set { _endPoint = value; }
    }
    #endregion

    #region privates
    private IDiagramNode _futureParent = null;        // the future parent node of the node that has to be created
    private string _metaclassToCreate = null;         // metaclass to create
    private Point  _startPoint = Point.Empty;         // start point of the rubber band rectangle
    private Point  _endPoint = Point.Empty;           // end point of the rubber band rectangle
    private IActionContext _actionContext = null;
    private IAction _action = null;
    #endregion
  }
}
