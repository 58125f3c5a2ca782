/*
 * Moves diagram nodes by dragging and, when they are dropped into a different container,
 * re-parents their model elements. setData records the elements, the metaclasses and display boxes
 * of the nodes, and the container of the first element. drawOutlines and clearOutlines XOR-draw
 * shifted rectangles, and findAndHighlightParentNode marks a drop target. moveElements shifts
 * movable shapes; when isDoCutAndPaste reports a new parent, cutAndPasteElements saves locations
 * relative to that parent and moves the elements through the model clipboard.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.DiagramBasics.Util;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.DiagramBasics.Tool
{
  public class NodeDragTool : BaseDragTool
  {
    protected IList Elements
    {
      get { return myElements; }
      set { myElements = value; }
    }
    protected IList Metaclasses
    {
      get { return myMetaclasses; }
      set { myMetaclasses = value; }
    }
    protected IDiagramNode CurrentParent
    {
      get { return myCurrentParent; }
      set { myCurrentParent = value; }
    }
    protected IDiagramNode FutureParent
    {
      get { return myFutureParent; }
      set { myFutureParent = value; }
    }

    public NodeDragTool()
      : base("Move_Node_Element")
    {
    }

    /// <summary>
    /// A list gives every element to Elements, but only nodes add a metaclass and, with an
    /// INodeShape, a bounds rectangle. The first element's container becomes CurrentParent. A
    /// single element records only its bounds, leaving Metaclasses empty so canCreateNode refuses
    /// every target.
    /// </summary>
    public override void setData(object[] data)
    {
      myNodeBounds = new ArrayList();
      Elements = new ArrayList();
      Metaclasses = new ArrayList();
      if (data[0] is IList)
      {
        IEnumerator iE = ((IList)(data[0])).GetEnumerator();
        while (iE.MoveNext())
        {
          IDiagramElement element = iE.Current as IDiagramElement;
          Elements.Add(element);
          if (element is IDiagramNode)
          {
            Metaclasses.Add(element.Metaclass);
            INodeShape shape = element.Shape as INodeShape;
            if (shape != null)
            {
              myNodeBounds.Add(shape.DisplayBox);
            }
          }
        }
        if (Elements.Count > 0)
        {
          IDiagramElement element = Elements[0] as IDiagramElement;
          CurrentParent = element.ContainerHolder;
        }
      }
      else if (data[0] is IDiagramElement)
      {
        myNodeBounds.Add(((IDiagramElement) data[0]).Shape.DisplayBox);
      }
    }

    protected override void findAndHighlightParentNode(int x, int y)
    {
      try
      {
        IDiagramNode node = findNextValidNode(x, y);
        // Pointing back at the current parent is an ordinary move: any target highlight is removed
        // and the move cursor shown instead of the Cross cursor.
        if (node != null && myCurrentParent.EntityId == node.EntityId)
        {
          HighlightUtil.removeHighlidht(DiagramView, myFutureParent);
          myFutureParent = null;
          DiagramView.Cursor = Cursors.SizeAll;
        }
        else HighlightUtil.highlightNode(DiagramView, node, ref myFutureParent);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Finds an element under mouse and checks whether it is of IDiagramNode type 
    /// and a valid node for the moved node, if not, returns the first valid parent node
    /// </summary>
    /// <param name="x">mouse pointer x coordinate</param>
    /// <param name="y">mouse pointer y coordinate</param>
    /// <returns>a valid node or null</returns>
    private IDiagramNode findNextValidNode(int x, int y)
    {
      IDiagramNode node = null;
      node = DiagramService.findElement(x, y, false) as IDiagramNode;
      // An empty spot or a non-node element falls back to the diagram root, which is checked like
      // any other candidate before climbing further.
      if (node == null)
      {
        node = DiagramService.RootDiagramNode;
      }

      while (node != null && !canCreateNode(node.ElementEntity))
      {
        node = node.ContainerHolder;
      }
      return node;
    }

    /// <summary>
    /// Checks whether the moved elements can be created in a new node
    /// </summary>
    /// <param name="parent">the new parent node</param>
    /// <returns>The result of check</returns>
    protected virtual bool canCreateNode(Entity parent)
    {
      //is empty?
      if (Metaclasses == null || Metaclasses.Count == 0)
      {
        return false;
      }
      //read only element?
      string diagramReadOnly = ((PropertyMap)parent).getPropertyValue("ReadOnly");
      // Only the exact text of bool.TrueString marks a read-only parent; other casing or a missing
      // property does not.
      bool isReadonlyElement = (diagramReadOnly != null
            && bool.TrueString.Equals(diagramReadOnly));
      if (isReadonlyElement)
      {
        return false;
      }
      // The current parent is accepted without asking the clipboard, so dropping back where the
      // nodes came from passes once the two checks above pass.
      int uniqueName = ((Element) parent).getUniqueName().getID();
      //is the current parent?
      if (uniqueName == myCurrentParent.EntityId)
      {
        return true;
      }
      //is one of the moved elements?
      foreach (IDiagramElement element in myElements)
      {
        if (uniqueName == element.EntityId)
        {
          return false;
        }
      }
      //check whether paste action is possible
      bool isPastingPossible = true;
      // Every moved element must be pasteable into parent; the first refusal ends the loop and
      // rejects the target.
      foreach (IDiagramElement element in myElements)
      {
        isPastingPossible = ModelAccess.getInstance().getModelClipboard().CanPaste(parent, (Element)element.ElementEntity, (Entity)null);
        if (!isPastingPossible)
          break;
      }
      return isPastingPossible;
    }

    protected override void moveElements(object[] data)
    {
      Point delta = (Point)data[0];
      foreach (IDiagramElement element in Elements)
      {
        IShape shape = element.Shape;
        // Shapes that are not Movable keep their place; all others get the same delta.
        if (shape.Movable)
        {
          shape.moveBy(delta);
        }
      }
    }

    protected override bool isDoCutAndPaste()
    {
      // True only when a target is highlighted and it is not the node the elements came from.
      return FutureParent != null && FutureParent.EntityId != CurrentParent.EntityId;
    }

    protected override void cutAndPasteElements(object[] data)
    {
      Point delta = (Point)data[0];
      IModelClipboard modelClipboard = ModelAccess.getInstance().getModelClipboard();
      Entity parent = null;
      bool isOperation = false;
      ArrayList list = new ArrayList();
      for (int i = 0; i < Elements.Count; i++)
      {
        IDiagramElement element = Elements[i] as IDiagramElement;
        // Operations and packages set a flag that blocks the clipboard move below; their locations
        // are still saved.
        if (Metaclass.IsOperation(element.Metaclass) ||
          Metaclass.IsPackage(element.Metaclass))
        {
          isOperation = true;
        }
        if (element is IDiagramNode)
        {
          list.Add(element.ElementReference);
          // The paste parent is fixed from the first node only; a source-code element whose target
          // is a ReferenceCollection is pasted into that collection's parent instead.
          if (parent == null)
          {
            parent = FutureParent.ElementEntity;
            if (((Element)element.ElementEntity).IsSourceCodeElement() && parent is ReferenceCollection)
            {
              parent = ((Element)parent).getParent();
            }
          }
          IShape shape = element.Shape;
          Point location = shape.DisplayBox.Location;
          location.Offset(delta.X, delta.Y);
          // Under a non-root parent the saved location is relative to the parent's box; e.g. a
          // node at (100,50) moved by (20,10) lands at (120,60), and with the parent at (80,40),
          // (40,20) is saved.
          if (FutureParent.ContainerHolder != null)
          {
            Point parentLocation = FutureParent.Shape.DisplayBox.Location;
            location = new Point(location.X - parentLocation.X, location.Y - parentLocation.Y);
          }
          DesignPropUtil.SaveNodeLocation(element as IDiagramNode, location);
        }
      }
      // With no node among the elements there is nothing to cut, so the clipboard is not touched.
      if (list.Count == 0)
      {
        return;
      }
      Element[] elements = new Element[list.Count];
      list.CopyTo(elements);
     
      bool isCuttingPossible = modelClipboard.CanCut(elements);
      // Locations are already saved above even when this move is blocked; if the clipboard refuses
      // the paste after the cut, it is cleared.
      if (!isOperation && isCuttingPossible)
      {
        modelClipboard.Cut(elements);
        bool isPastingPossible = modelClipboard.CanPaste(parent, (Entity)null);
        if (isPastingPossible)
        {
          modelClipboard.Paste(parent, (Entity)null);
        }
        else modelClipboard.Clear();
      }
    }

    public override void deactivate()
    {
      base.deactivate();
      // Also drops the target highlight; removeHighlidht does nothing for a null node.
      HighlightUtil.removeHighlidht(DiagramView, myFutureParent);
    }

    protected override void drawOutlines(Point delta)
    {
      // Each rectangle is stored after shifting, so successive deltas add up; e.g. (10,10,40,20)
      // moved by (5,0) is kept as (15,10,40,20).
      for (int i = 0; i < myNodeBounds.Count; i++)
      {
        Rectangle bounds = (Rectangle)myNodeBounds[i];
        bounds = new Rectangle(new Point(bounds.X + delta.X, bounds.Y + delta.Y), bounds.Size);
        draw(bounds);
        myNodeBounds[i] = bounds;
      }
    }

    protected override void clearOutlines()
    {
      // Drawing the stored rectangles again XOR-erases them, so this must use the same bounds the
      // last drawOutlines left.
      for (int i = 0; i < myNodeBounds.Count; i++)
      {
        draw((Rectangle)myNodeBounds[i]);
      }
    }

    private void draw(Rectangle bounds)
    {
      DiagramView.DiagramGraphics.DrawXORRectangle(Pen, bounds);
    }

    /// <summary>
    /// Outline rectangles for the dragged nodes, shifted in place by drawOutlines.
    /// </summary>
    private ArrayList myNodeBounds;
    private IList myElements = null;
    private IList myMetaclasses = null;

    private IDiagramNode myFutureParent = null;
    private IDiagramNode myCurrentParent = null;
  }
}
