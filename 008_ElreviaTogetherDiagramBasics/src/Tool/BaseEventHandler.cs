/*
 * Routes mouse, drag-and-drop and keyboard events from a diagram view either to the tool held in
 * myCurrentTool or, when none is active, into its own selection logic. MouseDown decides which
 * tool a gesture starts: a link-routing, link-moving or resize tool over an outer handle, a
 * shape's inner-handle tool, a move tool for the selection, or an area-selection tool on empty
 * space. Later move, drag and release events go to that tool while it reports Activatable. A tool
 * whose Activatable turns false is dropped on the next MouseUp or DragDrop. Snap-to-grid is reread
 * from the options at each MouseDown and applied to forwarded mouse coordinates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Diagram.View;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Utils;
using Elrevia.Together.OpenAPI3.Actions.ToolBox;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.DiagramBasics.Actions;
using Elrevia.Together.DiagramBasics.Util;

namespace Elrevia.Together.DiagramBasics.Tool {

    /// <summary>
    /// Tools built through createTool receive this handler's DiagramView before any event is passed
    /// to them.
    /// </summary>
    public class BaseEventHandler : BaseTool {
        /// <summary>
        /// Whether forwarded mouse coordinates are snapped; reset from the options at every
        /// MouseDown and forced off for inner handles and non-top-level elements.
        /// </summary>
        bool snapToGrid = false;
        /// <summary>
        /// Tool handling the current gesture; null when no gesture or creation tool is in progress.
        /// </summary>
        ITool myCurrentTool = null;
        /// <summary>
        /// Tool factory cached by the ToolFactory property after its first lookup.
        /// </summary>
        IToolFactory facTool = null;

        /// <summary>
        /// Registers under the tool type name Handle_Event.
        /// </summary>
        public BaseEventHandler() : base("Handle_Event") {
        }

        public override void MouseDown(MouseEventArgs evt) {
            DiagramView.requestFocus();
            // set current state of snap-to-grid
            retrieveGrid();
            // retrieveGrid must run first so this copy uses the current option; the raw evt is
            // still used for hit testing, so handles and elements are found at the actual pointer
            // position.
            MouseEventArgs gridEventArgs = snapMouseEvent(evt);

            // find current element
            IDiagramElement diagElem = null;
  
            // A right-button press only adjusts the selection and cancels a running tool; it never
            // starts a new tool.
            if (evt.Button.Equals(MouseButtons.Right)) {
                diagElem = DiagramService.findElement(evt.X, evt.Y, true);

                // clear selection or change selected element
                if (diagElem == null) {
                    DiagramSelection.clearSelection();
                }
                else if (!isInSelected(diagElem)) {
                    DiagramSelection.setSelection(diagElem);
                }

                // deactivate event handler
                if (myCurrentTool != null && myCurrentTool.Activatable) {
                    myCurrentTool.deactivate();
                    myCurrentTool = null;
                    DiagramView.Cursor = Cursors.Default;
                    // Tells the toolbox that the running action ended, after the tool was dropped
                    // and the cursor restored.
                    ActionsAccess.ToolboxManager.ActionCompleted();
                }
		    
            }
		    // if current tool is active, pass control to this tool
		    else if (myCurrentTool != null && myCurrentTool.Activatable) {
                // An active tool receives every non-right press with snapped coordinates.
                myCurrentTool.MouseDown(gridEventArgs);
            } else {
                // find out if mouse is over a handle
                IHandle handle = DiagramService.findOuterHandle(evt.X, evt.Y);
                // Outer handles are tested before elements, so a handle lying over a neighbouring
                // element takes the press.
                if (handle != null && handle.Enabled) {
                    diagElem = DiagramService.findDiagramElement(((IElementShape)handle.Owner).ID);
                    if (diagElem is IDiagramLink) {
                        if ((handle.Type == HandleType.SOURCE_ANCHOR) || (handle.Type == HandleType.TARGET_ANCHOR)) {
                            // Dragging either end anchor of a link reroutes it; this tool receives
                            // {handle, element} below.
                            myCurrentTool = createTool("Route_Link");
                        } else if (handle.Type == HandleType.LABEL_LINK) {
                            // A link's label handle moves the label; this tool gets {element,
                            // handle}, the reverse order of the other handle tools, and returns
                            // here directly.
                            myCurrentTool = createTool("Move_Link_Element");
                            if (myCurrentTool != null) {
                                myCurrentTool.setData(new Object[] { diagElem, handle });
                                // set cursor
                                DiagramView.Cursor = Cursors.SizeAll;
                                myCurrentTool.MouseDown(gridEventArgs);
                                return;
                            }
                        }
                    } else {
                        // Any enabled handle on a non-link element starts a resize; Resize_Element
                        // is also the type name BaseResizeTool registers, and that class reads the
                        // handle from data[0].
                        myCurrentTool = createTool("Resize_Element");
                    } 
                    if (myCurrentTool != null) {
                        myCurrentTool.setData(new Object[] { handle, diagElem });
                        myCurrentTool.MouseDown(gridEventArgs);
                    }
                    // Returns whether or not a tool was created, so a press on an enabled handle
                    // never falls through to selection.
                    return;
                }

                // find out if mouse is over a diagram element
                diagElem = DiagramService.findElement(evt.X, evt.Y, true);
                // discover if ctrl or shift has been pressed
                bool mulSel =
                    ((int) Control.ModifierKeys == (int) Keys.Shift) ||
                    ((int) Control.ModifierKeys == (int) Keys.Control);
                // mulSel compares ModifierKeys for equality, so it is true only for Shift alone or
                // Control alone; Shift+Control together gives false.
                if (diagElem != null) {
                    INodeShape nodeShape = diagElem.Shape as INodeShape;
                    if (nodeShape != null) {
                        // A node's inner handles take priority over selecting or moving that node.
                        IList inh = nodeShape.getInnerHandles();
                        if (inh != null) {
                            for (int i=0; i<inh.Count; i++) {
                                IHandle h = inh[i] as IHandle;
                                if (h.containsPoint(evt.X, evt.Y)) {
                                    // set inner-handle tool
                                    myCurrentTool = h.Tool;
                                    if (myCurrentTool != null) {
                                        // Inner-handle tools get raw coordinates: snapping is
                                        // switched off and the unsnapped evt is passed, and
                                        // snapToGrid stays off until the next MouseDown rereads
                                        // the option.
                                        doGrid(false);
                                        myCurrentTool.MouseDown(evt);
                                    }
                                    return;
                                }
                            }
                        }
                    }

                    // open in built-in editors
                    if (evt.Clicks == 2) {
                        // A double-click on an already selected model element or note opens the
                        // in-place editor unless a multi-selection modifier is held; if no editor
                        // is shown, handling continues below.
                        if (Metaclass.IsEcoElement(diagElem.Metaclass) || diagElem.Metaclass.Equals("Note")) {
                            if (DiagramSelection.isSelected(diagElem)) {
                                if (!evt.Button.Equals(MouseButtons.Right) && !mulSel) {
                                    bool shown = DiagramManagerAccess.Manager.showInplaceEditor(
                                        DiagramView, diagElem, new Point(evt.X, evt.Y));
                                    if (shown) {
                                        return;
                                    }
                                }
                            }
                        }

                        // Packages open their default class diagram if ModelSearchHelper finds
                        // one; every other element runs the $open_source action when it applies.
                        if (Metaclass.IsPackage(diagElem.Metaclass)) {
                            ReferenceCollection refCol = ModelSearchHelper.FindDefaultClassDiagram(diagElem.ElementEntity);
                            if (refCol != null) {
                                DiagramManagerAccess.Manager.openDiagram(refCol.getUniqueName().getID());
                                return;
                            }
                        } else {
                            // Use open_source action
                            Elrevia.Together.OpenAPI3.Actions.IAction objAction = 
                                ActionsAccess.ActionRegistry.GetAction("$open_source");
                            if (objAction != null) {
                                IActionContext cxt = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.DIAGRAM);
                                if (objAction.IsApplicable(cxt) && objAction.CanApply(cxt)) {
                                    objAction.Apply(cxt);
                                }
                            }
                        }
                        // Every double-click on an element ends here, so it never changes the
                        // selection or starts a move.
                        return;
                    }

                    // Modifier clicks toggle: a selected element is removed, an unselected one
                    // added; a plain click on an unselected element replaces the selection, and on
                    // a selected one leaves it as is so the whole selection moves below.
                    if (DiagramSelection.isSelected(diagElem)) {
                        // if shift or ctrl pressed, remove selected elem
                        if (mulSel) {
                            DiagramSelection.removeSelection(diagElem);
                        }
                    }
                    else {
                        // canSelect may refuse the element, which then stays unselected and the
                        // move step below is skipped.
                        if (canSelect(diagElem, mulSel)) {
                            if (mulSel) {
                                DiagramSelection.addSelection(diagElem);
                            } else {
                                DiagramSelection.setSelection(diagElem);
                            }
                        }
                    }
						// Elements DEUtil does not report as top level move with unsnapped
						// coordinates; snapping also stays off for the drag events that follow
						// until the next MouseDown.
						if (! DEUtil.isTopLevelElement(diagElem))
						{
						doGrid(false);
						gridEventArgs = evt;
					}
                }

                // if there's no element selected
                if (diagElem == null) {
                    // A press on empty space clears the selection and starts the Select_Area tool
                    // with the snapped event.
                    DiagramSelection.clearSelection();
                    myCurrentTool = createTool("Select_Area");
                    if (myCurrentTool != null) {
                        myCurrentTool.MouseDown(gridEventArgs);
                    }
                    return;
                }
                // if diagram element is selected : so move it
                if (DiagramSelection.isSelected(diagElem)) {
                    IList diagElemToM = getSelectedToMove();
                    if (diagElemToM.Count > 0) {
                        // A lone selected link gets the link move tool with just that link;
                        // anything else, including mixed selections, hands the whole list to the
                        // node move tool.
                        if (diagElemToM.Count == 1 && diagElemToM[0] is IDiagramLink) {
                            myCurrentTool = createTool("Move_Link_Element");
                            if (myCurrentTool != null) {
                                myCurrentTool.setData(new Object[] { diagElemToM[0] });
                            }
                        } else {
                            myCurrentTool = createTool("Move_Node_Element");
                            if (myCurrentTool != null) {
                                myCurrentTool.setData(new Object[] {diagElemToM});
                            }
                        }
                        if (myCurrentTool != null) {
                            DiagramView.Cursor = Cursors.SizeAll;
                            myCurrentTool.MouseDown(gridEventArgs);
                        }
                    }
                }
            }
        }

        public override void MouseDrag(MouseEventArgs evt) {
            // Drags reach only an active tool; without one they are ignored.
            if (myCurrentTool != null && myCurrentTool.Activatable) {
                myCurrentTool.MouseDrag(snapMouseEvent(evt));
                return;
            }
        }

        public override void MouseEnter(EventArgs evt) {
        }

        public override void MouseMove(MouseEventArgs evt) {
            // An active tool takes the move; otherwise a toolbox create action that is selected
            // becomes a creation tool here, so hovering over the diagram arms it before any click.
            if (myCurrentTool != null && myCurrentTool.Activatable) {
                myCurrentTool.MouseMove(snapMouseEvent(evt));
                return;
            }

            // doCreationTool returns null when no create-element action is selected, leaving only
            // the cursor update.
            myCurrentTool = doCreationTool();
            if (myCurrentTool != null) {
                myCurrentTool.MouseMove(snapMouseEvent(evt));
                return;
            } 

            setCursorOverHandle(evt.X, evt.Y);
        }

        public override void MouseUp(MouseEventArgs evt) {
            // A tool signals it is done by clearing Activatable; the second check runs after
            // forwarding, so a tool that finishes during this MouseUp is released in the same call
            // with cursor and focus restored.
            if (myCurrentTool != null && myCurrentTool.Activatable) {
                myCurrentTool.MouseUp(snapMouseEvent(evt));
                // The cursor is refreshed after the tool ran, as the shape under the pointer may
                // have changed.
                setCursorOverHandle(evt.X, evt.Y);
            }

            if (myCurrentTool != null && !myCurrentTool.Activatable) {
                myCurrentTool = null;
                DiagramView.Cursor = Cursors.Default;
                DiagramView.requestFocus();
            }
        }

        public override void DragDrop(DragEventArgs evt) {
            // A finished tool is only released here; the drop is not offered to anything else.
            if (myCurrentTool != null) {
                if (myCurrentTool.Activatable) {
                    myCurrentTool.DragDrop(evt);
                } else {
                    myCurrentTool = null;
                    DiagramView.Cursor = Cursors.Default;
                    DiagramView.requestFocus();
                }
            }
        }

        public override void DragOver(DragEventArgs evt) {
            // As in MouseMove, a drag over the view while a toolbox create action is selected
            // builds the creation tool.
            if (myCurrentTool != null && myCurrentTool.Activatable) {
                myCurrentTool.DragOver(evt);
                return;
            }

            myCurrentTool = doCreationTool();
            if (myCurrentTool != null) {
                myCurrentTool.DragOver(evt);
            }
        }

        /// <summary>
        /// Keyboard shortcuts registered for the diagram area come first; the built-in keys and the
        /// active tool see the key only when no action ran.
        /// </summary>
        public override void KeyDown(KeyEventArgs evt) {
            bool actionDone = false;
            // While an in-place editor is open, no shortcut actions run.
            if (!DiagramView.IsInplaceEditorShown) {
                Elrevia.Together.OpenAPI3.Actions.IAction[] actions =
                    ActionsAccess.ActionRegistry.GetActions((int) evt.KeyData, ActionUseArea.DIAGRAM);
                if (actions.Length > 0) {
                    IActionContext cxt = ActionsAccess.ContextCreator.CreateContext(ActionUseArea.DIAGRAM);
                    Point location = DiagramView.LastClick;

                    Hashtable parameters = new Hashtable();
                    // adding diagram identifier 
                    parameters["$diagram"] = DiagramView.DiagramService.DiagramReference;
                    // set position to the element that mouse pointer was over on right-click event
                    parameters["$bounds"] = new Rectangle(location, Size.Empty);
                    // $bounds is a zero-size rectangle at the view's last click point and $diagram
                    // identifies the diagram; both are merged into the context before
                    // applicability is tested.
                    ActionsAccess.ContextCreator.AddContextParameters(cxt, parameters);
                
                    // Only the first action that is both applicable and able to apply runs; later
                    // matches are skipped.
                    for (int i = 0; i < actions.Length; i++) {
                        if (actions[i].IsApplicable(cxt) && actions[i].CanApply(cxt)) {
                            actions[i].Apply(cxt);
                            evt.Handled = true;
                            actionDone = true;
                            break;
                        }
                    }
                }
            }
            
            if (!actionDone) {
                // Escape cancels the current tool and resets the selected toolbox pane.
                if (evt.KeyCode == Keys.Escape) {
                    DiagramView.Cursor = Cursors.Default;
                
                    deactivateCurrentTool();
                    deselectTool();
                } else if (evt.KeyData == (Keys.Control | Keys.A)) {
                    DiagramSelection.selectAll();
                }

                // After Escape myCurrentTool is already null, so only other keys reach an active
                // tool.
                if (myCurrentTool != null && myCurrentTool.Activatable) {
                    myCurrentTool.KeyDown(evt);
                }
            }
        }

        /// <summary>
        /// Losing focus cancels the gesture in progress.
        /// </summary>
        public override void LostFocus(EventArgs evt) {
            deactivateCurrentTool();
        }

        public override void MenuPopup(EventArgs args) {
            // Opening a context menu cancels the gesture in progress.
            deactivateCurrentTool();
        }

        private void deactivateCurrentTool() {
            // deactivate is called only on an active tool, but the reference is dropped in every
            // case.
            if (myCurrentTool != null && myCurrentTool.Activatable) {
                myCurrentTool.deactivate();
            }
            myCurrentTool = null;
        }

        protected virtual bool canMove(IDiagramNode diagNode) {
            return diagNode.NodeShape.Movable;
        }

        /// <summary>
        /// Returns every selected element in selection index order as a new list, which the move
        /// tools receive.
        /// </summary>
        protected virtual IList getSelectedToMove() {
            ArrayList toMove = new ArrayList();
            for (int i=0; i<DiagramSelection.SelectedCount; i++) {
                IDiagramElement diagElem = DiagramSelection.getSelectedElement(i);
                    toMove.Add(diagElem);
            }
            return toMove;
        }

        /// <summary>
        /// isCtrl is the Shift-or-Control flag from MouseDown. Adding a node to a non-empty
        /// selection is refused when its ContainerHolder differs from that of the first selected
        /// element; plain clicks and links are always accepted.
        /// </summary>
        protected virtual bool canSelect(IDiagramElement diagElem, bool isCtrl) {
            if (isCtrl) {
                if ((diagElem is IDiagramNode) && (DiagramSelection.SelectedCount > 0)) {
                    IDiagramElement selElem = DiagramSelection.getSelectedElement(0);
                    if (selElem.ContainerHolder != diagElem.ContainerHolder)
                        return false;
                }
            }
            return true;
        }

        //////////////////////////////
        // Snap to grid functionality
        //////////////////////////////

        /// <summary>
        /// Retrieves the value of the options parameter Diagram->SnapToGrid
        /// and sets the mode of this event handler 
        /// </summary>
        private void retrieveGrid() {
            // This local shadows the field; doGrid stores the value in the field.
            bool snapToGrid = Convert.ToBoolean(
                DiagramService.Options.getOption("Diagram.SnapToGrid"));
            doGrid(snapToGrid);
        }

        /// <summary>
        /// Sets the mode of this event handler
        /// </summary>
        /// <param name="doSnapToGrid">bool - sets the tool 
        /// to a snap to grid state</param>
        private void doGrid(bool doSnapToGrid) {
            snapToGrid = doSnapToGrid;
        }

        /// <summary>
        /// This method lies between the OpenAPI3 MouseEventArgs object
        /// which is passed on by the environment and the eventhandler and
        /// any chosen tool. It maniputales the MouseEventArgs by changing
        /// its X and Y coordinates to a grid enabled point 
        /// if the tools is in snap to grid mode.
        /// </summary>
        /// <param name="evt">MouseEventArgs - the mouse event arguments</param>
        /// <returns>MouseEventArgs - if tool is set to snap to grid, 
        /// with changed X and Y coordinates, else the passed mouse event 
        /// arguments</returns>
        private MouseEventArgs snapMouseEvent(MouseEventArgs evt) {
            // Button, click count and delta are copied unchanged; only X and Y move to the nearest
            // grid point.
            if (snapToGrid) {
                Point p = DiagramService.getNearestGridPoint(evt.X, evt.Y);
                return new MouseEventArgs(evt.Button, evt.Clicks, p.X, p.Y, evt.Delta);
            } else {
                return evt;
            }
        }

        // get tool factory
        protected virtual IToolFactory ToolFactory {
            get {
                // Fetched on first use, after DiagramView is set, and kept for the handler's
                // lifetime, keyed by the diagram's metaclass at that time.
                if (facTool == null) {
                    facTool = DiagramManagerAccess.Manager.Facilities.getToolFactory(DiagramView.DiagramService.DiagramMetaclass);
                }
                return facTool;
            }
        }

        protected virtual ITool createTool(String toolType) {
            // Returns null when the factory knows no tool of that type; callers check for null
            // before use.
            ITool tool = ToolFactory.createTool(toolType);
            if (tool != null) {
                tool.DiagramView = DiagramView;
            }
            return tool;
        }

        protected virtual ITool doCreationTool() {
            // Builds a new creation tool on each call while a create-element action is selected;
            // the tool gets the toolbox context and the action as data and is marked Activatable
            // so later events are forwarded to it.
            ITool curTool = null;
            ICreateElementAction objAction = ActionsAccess.ToolboxManager.SelectedAction as ICreateElementAction;
            if (objAction != null) {
                // create context
                IActionContext cxt = ActionsAccess.ContextCreator.CreateDiagramContextForToolbox(DiagramView.DiagramService.DiagramReference);

                curTool = getCreationTool(objAction);

                if (curTool != null) {
                    curTool.DiagramView = DiagramView;
                    DiagramView.Cursor = Cursors.Cross;
                    curTool.setData(new Object[] {cxt, objAction});
                    curTool.Activatable = true;
                    DiagramView.requestFocus();
                    // Application.DoEvents processes pending window messages before the first
                    // event reaches the tool.
                    Application.DoEvents();
                }
            }
        
            return curTool;
        }

        protected virtual ITool getCreationTool(Elrevia.Together.OpenAPI3.Actions.IAction objAction) {
            ITool curTool = null;
            // Only node and link creation kinds map to a tool; any other kind yields null.
            if (ActionKind.NODE_CREATION == objAction.Kind) {
                curTool = createTool("Create_Node");
            } else if (ActionKind.LINK_CREATION == objAction.Kind) {
                curTool = createTool("Create_Link");
            }
            return curTool;
        }

        private void deselectTool() {
            IToolboxPane objCurrentPane = ActionsAccess.ToolboxManager.SelectedPane;
            // Does nothing when no toolbox pane is selected.
            if (objCurrentPane != null) {
                objCurrentPane.Reset();
            }
        }

        // Assumes that x, y is a valid location!!!
        private void setCursorOverHandle(int x, int y) {
            // Starts from the default cursor, so positions without an enabled handle, and handle
            // types not listed, reset it.
            Cursor cursor = Cursors.Default;
            IHandle handle = DiagramView.DiagramService.findHandle(x, y);
            if (handle != null && handle.Enabled) {
                // Each _I inner type maps to the same cursor as the outer type listed before it,
                // e.g. NECORNER_I to SizeNS like N; anchors show a hand and label handles a
                // four-way arrow.
                switch (handle.Type) {
                    case HandleType.N: cursor = Cursors.SizeNS; break;
                    case HandleType.NECORNER_I: cursor = Cursors.SizeNS; break;
                    case HandleType.W: cursor = Cursors.SizeWE; break;
                    case HandleType.WCORNER_I: cursor = Cursors.SizeWE; break;
                    case HandleType.NE: cursor = Cursors.SizeNESW; break;
                    case HandleType.NWCORNER_I: cursor = Cursors.SizeNESW; break;
                    case HandleType.SE: cursor = Cursors.SizeNWSE; break;
                    case HandleType.SWCORNER_I: cursor = Cursors.SizeNWSE; break;
                    case HandleType.TARGET_ANCHOR: cursor = Cursors.Hand; break;
                    case HandleType.SOURCE_ANCHOR: cursor = Cursors.Hand; break;
                    case HandleType.LABEL: cursor = Cursors.SizeAll; break;
                    case HandleType.LABEL_LINK: cursor = Cursors.SizeAll; break;
                    case HandleType.LABEL_LINK_SELECT: cursor = Cursors.SizeAll; break;
                }
            }
            DiagramView.Cursor = cursor;
        }

        private bool isInSelected(IDiagramElement diagElem) {
            // Linear scan of the selection using Equals; false for an empty selection.
            bool found = false;
            IEnumerator iter = DiagramSelection.SelectedEnumerator;
            while (iter.MoveNext()) {
                IDiagramElement selectedElement = iter.Current as IDiagramElement;
                if ((selectedElement != null) && selectedElement.Equals(diagElem)) {
                    found = true;
                    break;
                }
            }
            return found;
        }
    }
}
