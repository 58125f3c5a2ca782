/*
 * Lets the user drag one end of an existing diagram link onto another node and reattach it there.
 * setData supplies the grabbed handle and the link, and MouseDown records both end nodes and which
 * end moves. MouseMove XOR-draws a rubber line from the attached end to the cursor and highlights
 * the nearest node the link may be routed to. MouseUp ends the tool through deactivate and, if a
 * drag happened and a target is highlighted, rewrites one link participant in the model. Because
 * XOR drawing twice restores the pixels, erase and redraw calls come in pairs.
 */
using System;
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
    public class BaseRouteLinkTool : BaseTool
    {
        protected Point GluePoint
        {
            get { return myGluePoint; }
            set { myGluePoint = value; }
        }
        protected Point DragPoint
        {
            get { return myDragPoint; }
            set { myDragPoint = value; }
        }

        /// <summary>
        /// Asks the end that stays attached for its connection point: when the destination moves
        /// the start node is used, otherwise the end node, so the rubber line runs from that fixed
        /// node to the cursor.
        /// </summary>
        protected Point defineGluePoint(Point dragPoint)
        {
            IDiagramElement moveNode = myChangeDest ? myStartNode : myEndNode;
            return moveNode.Shape.getConnectionPoint(dragPoint);
        }

        protected IHandle myHandle;
        protected IDiagramLink myDiagramLink;
        /// <summary>
        /// Set by a plus or minus key; the next MouseMove then skips its erase draw once and resets
        /// the flag.
        /// </summary>
        protected bool myDgrSizeChanged = false;
        /// <summary>
        /// Becomes true once the cursor leaves the 5-pixel box around the press point and stays
        /// true for the rest of the gesture; drawPolyLine draws nothing before that.
        /// </summary>
        protected bool myDragStarted = false;

        protected IDiagramElement myStartNode = null;
        protected IDiagramElement myEndNode = null;
        /// <summary>
        /// Highlighted target node, swapped by HighlightUtil.highlightNode; routeLink reattaches
        /// the link to it, and MouseUp routes only when it is not null.
        /// </summary>
        protected IDiagramNode myNewNode = null;
        protected bool myChangeDest = true;
        protected Point myDragPoint = Point.Empty;
        protected Point myGluePoint = Point.Empty;
        protected System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black);


        protected IDiagramElement StartNode
        {
            get { return myStartNode; }
        }
        protected IDiagramElement EndNode
        {
            get { return myEndNode; }
        }

        public BaseRouteLinkTool()
            : base("Route_Link")
        {
        }

        /// <summary>
        /// Expects the handle at index 0 and the link at index 1; both must be set before
        /// MouseDown, which reads them without null checks.
        /// </summary>
        public override void setData(object[] data)
        {
            myHandle = data[0] as IHandle;
            myDiagramLink = data[1] as IDiagramLink;
        }

        public override void MouseDown(MouseEventArgs evt)
        {
            base.MouseDown(evt);

            // Ends and direction are captured only before a drag begins, so a press during a drag
            // keeps the first choice. A handle whose Type equals 13 moves the destination end; any
            // other value moves the source end.
            if (!myDragStarted)
            {
                myStartNode = myDiagramLink.Source;
                myEndNode = myDiagramLink.Destination;
                myChangeDest = myHandle.Type == 13;
            }
        }

        public override void MouseMove(MouseEventArgs evt)
        {
            base.MouseMove(evt);
            // Exceptions from any step below are caught and ignored, leaving the last drawn line
            // and highlight in place.
            try
            {
                // Nothing happens until the cursor is more than 5 pixels from the press point on
                // either axis; e.g. anchor (100,100) and cursor (104,106) starts the drag because
                // the Y distance is 6.
                if (myDragStarted || (Math.Abs(evt.X - getAnchor().X) > 5 ||
                                     Math.Abs(evt.Y - getAnchor().Y) > 5))
                {
                    if (!myDragStarted)
                    {
                        // one time event - drag started
                        myDragStarted = true;
                    }

                    // This first draw XOR-erases the line left by the previous move, before the
                    // points change and the line is drawn again at the new position.
                    if (!myDgrSizeChanged)
                    {
                        drawPolyLine();
                    }
                    else
                    {
                        myDgrSizeChanged = false;
                    }
                    DragPoint = new Point(evt.X, evt.Y);
                    GluePoint = defineGluePoint(DragPoint);
                    findAndHighlightTargetNode(evt.X, evt.Y);
                    drawPolyLine();
                }
            }
            catch (Exception)
            {
            }
        }

        public override void MouseDrag(MouseEventArgs evt)
        {
            MouseMove(evt);
        }

        public override void MouseUp(MouseEventArgs evt)
        {
            // The end points come from the release position; routing runs after deactivate, only
            // when a drag happened and a target is highlighted.
            DragPoint = new Point(evt.X, evt.Y);
            GluePoint = defineGluePoint(DragPoint);
            deactivate();
            if (myDragStarted && myNewNode != null)
            {
                routeLink();
            }

        }

        public override void KeyDown(KeyEventArgs evt)
        {
            base.KeyDown(evt);
            // Escape ends the tool without touching the model; the zoom keys only set the flag
            // that suppresses the next erase draw.
            if (evt.KeyCode == Keys.Escape)
            {
                deactivate();
                return;
            }
            else if (evt.KeyCode == Keys.Add || evt.KeyCode == Keys.Subtract)
            {
                // zoom event
                myDgrSizeChanged = true;
            }
        }

        public override void deactivate()
        {
            // Drawing the rubber line once more XOR-erases it; the target highlight is removed,
            // but myNewNode keeps its value.
            Activatable = false;
            drawPolyLine();
            if (myNewNode != null)
            {
                HighlightUtil.removeHighlidht(DiagramView, myNewNode);
            }
        }

        /// <summary>
        /// Replaces one participant of the link with the model element of myNewNode: the Supplier
        /// role loses the old destination when the destination end moved, otherwise the Client role
        /// loses the old source. A link whose two ends are the same element, which is also its
        /// parent, gets the same calls.
        /// </summary>
        protected virtual void routeLink()
        {
            Entity link = myDiagramLink.ElementEntity;
            bool success = false;
            if (EndNode.ElementEntity == StartNode.ElementEntity && StartNode.ElementEntity == ((Element)link).getParent())
            {
                if (myChangeDest)
                {
                    ((Link)link).setParticipant("Supplier", (Element)EndNode.ElementEntity,
                        (Element)((IDiagramElement)myNewNode).ElementEntity);
                    success = true;
                }
                else
                {
                    ((Link)link).setParticipant("Client", (Element)StartNode.ElementEntity,
                       (Element)((IDiagramElement)myNewNode).ElementEntity);
                    success = true;
                }
            }
            else if (myChangeDest)
            {
                ((Link) link).setParticipant("Supplier", (Element)EndNode.ElementEntity,
                    (Element)((IDiagramElement) myNewNode).ElementEntity);
                success = true;
            }
            else
            {
                ((Link) link).setParticipant("Client",
                    (Element)StartNode.ElementEntity,
                    (Element)((IDiagramElement) myNewNode).ElementEntity);
                success = true;
            }
            if (!success)
            {
                IModelClipboard modelClipboard = ModelAccess.getInstance().getModelClipboard();
                bool isCuttingPossible = modelClipboard.CanCut((Element)link);
                if (isCuttingPossible)
                {
                    modelClipboard.Cut((Element)link);
                    bool isPastingPossible = modelClipboard.CanPaste(((IDiagramElement) myNewNode).ElementEntity, (Entity)null);
                    if (isPastingPossible)
                    {
                        modelClipboard.Paste(((IDiagramElement) myNewNode).ElementEntity, (Entity)null);
                    }
                    else modelClipboard.Clear();
                }
            }
        }

        /// <summary>
        /// Asks the link, without changing it, whether the role replacement routeLink would make is
        /// allowed with node as the new end; findNextValidNode climbs past nodes that fail this.
        /// </summary>
        protected virtual bool canRouteLink(IDiagramNode node)
        {
            bool result = false;
            Entity link = myDiagramLink.ElementEntity;
            bool isLinkRouted = false;
            if (EndNode.ElementEntity == StartNode.ElementEntity && StartNode.ElementEntity == ((Element)link).getParent())
            {
                if (myChangeDest)
                {
                    result = ((Link) link).canSetParticipant("Supplier", (Element)EndNode.ElementEntity,
                        (Element)((IDiagramElement) node).ElementEntity);
                    isLinkRouted = true;
                }
                else
                {
                    result = ((Link) link).canSetParticipant("Client", (Element)StartNode.ElementEntity,
                        (Element)((IDiagramElement) node).ElementEntity);
                    isLinkRouted = true;
                }
            }
            else if (myChangeDest)
            {
                result = ((Link) link).canSetParticipant("Supplier", (Element)EndNode.ElementEntity, 
                    (Element)((IDiagramElement) node).ElementEntity);
                isLinkRouted = true;
            }
            else
            {
                result = ((Link) link).canSetParticipant("Client", (Element)StartNode.ElementEntity,
                    (Element)((IDiagramElement) node).ElementEntity);
                isLinkRouted = true;
            }
            if (!isLinkRouted)
            {
                IModelClipboard modelClipboard = ModelAccess.getInstance().getModelClipboard();
                bool isCuttingPossible = modelClipboard.CanCut((Element)link);
                if (isCuttingPossible)
                {
                    result = modelClipboard.CanPaste(((IDiagramElement)node).ElementEntity, (Element)link, (Entity)null);
                }
            }
            return result;
        }

        protected virtual void drawPolyLine()
        {
            if (myDragStarted)
            {
                DiagramView.DiagramGraphics.DrawXORLine(pen, myDragPoint, myGluePoint);
            }
        }
        /// <summary>
        /// Finds an appropriate target node for the link end and highlights it
        /// </summary>
        private void findAndHighlightTargetNode(int x, int y)
        {
            try
            {
                // A null node clears the old highlight, sets myNewNode to null and shows the No
                // cursor; a different node takes over the highlight and shows the Cross cursor.
                IDiagramNode node = findNextValidNode(x, y);
                HighlightUtil.highlightNode(DiagramView, node, ref myNewNode);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds an element under mouse and checks whether it is of IDiagramNode type 
        /// and a valid target for the link end, if not, returns the first valid parent node
        /// </summary>
        /// <param name="x">mouse pointer x coordinate</param>
        /// <param name="y">mouse pointer y coordinate</param>
        /// <returns>a valid node or null</returns>
        private IDiagramNode findNextValidNode(int x, int y)
        {
            // A link or empty spot under the cursor gives null here; otherwise the search climbs
            // ContainerHolder until a connectable node passes canRouteLink, or returns null past
            // the top.
            IDiagramNode node = DiagramService.findElement(x, y, false) as IDiagramNode;

            while (node != null &&
                ((node.NodeShape == null || node.NodeShape.Connectable == false) ||
                !canRouteLink(node)))
            {
                node = node.ContainerHolder;
            }
            return node;
        }


    }
}
