/*
 * Draws dashed XOR outlines of the shapes being moved and, on mouse release, moves every selected
 * shape by the distance from the drag anchor. setData records which display boxes to outline: the
 * nodes of a list, or the single element given.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;

namespace Elrevia.Together.DiagramBasics.Tool {

    public class BaseMoveTool : BaseTool {
        /// <summary>
        /// Black dashed pen used for the XOR outlines.
        /// </summary>
        Pen pen;
        Point dragOld;
        bool bDragging = false;
        bool bDrawn = false;
        /// <summary>
        /// Copies of display boxes; Rectangle is a value type, so changing entries here does not
        /// touch the shapes.
        /// </summary>
        ArrayList movingRects;

        public BaseMoveTool(String toolType) : base(toolType) {
            pen = new Pen(Color.Black);
            pen.DashStyle = DashStyle.Dash;
        }

        /// <summary>
        /// A list keeps only its IDiagramNode entries, so links in a mixed selection get no
        /// outline; a single element is outlined whatever its kind.
        /// </summary>
        public override void setData(Object[] data) {
            movingRects = new ArrayList();
            if (data[0] is IList) {
                IList diagNodes = data[0] as IList;
                foreach (object node in diagNodes) {
                    IDiagramNode diagNode = node as IDiagramNode;
                    if (diagNode != null) {
                        IShape shape = diagNode.Shape;
                        movingRects.Add(shape.DisplayBox);
                    }
                }
            } else if (data[0] is IDiagramElement) {
                movingRects.Add(((IDiagramElement) data[0]).Shape.DisplayBox);
            }
        }

        public override void MouseUp(MouseEventArgs evt) {
            base.MouseUp(evt);
            if (bDragging) {
                // Outlines are drawn again at their stored places before the move, which under XOR
                // takes them off.
                drawRectangles();
                // Offset is the release point minus the anchor: anchor (10,20) and release (40,25)
                // move every selected shape by (30,5), outlined or not.
                Point point = new Point(evt.X - getAnchor().X, evt.Y - getAnchor().Y);
                IEnumerator iter = DiagramSelection.SelectedEnumerator;
                while (iter.MoveNext()) {
                    IDiagramElement diagElem = iter.Current as IDiagramElement;
                    IShape diagShape = diagElem.Shape;
                    diagShape.moveBy(point);
                }
            }
            bDrawn = false;
        }

        private void showSelection(Point point) {
            // calc moving rect
            for (int i=0; i<movingRects.Count; i++) {
                Rectangle rect = (Rectangle)movingRects[i];
                if (bDrawn) {
                    drawMoveRect(rect);
                }
                rect = new Rectangle(new Point(rect.X+point.X, rect.Y+point.Y), rect.Size);
                drawMoveRect(rect);
                movingRects[i] = rect;
            }
            bDrawn = true;
        }

        private void drawRectangles() {
            for (int i=0; i<movingRects.Count; i++) {
                drawMoveRect((Rectangle)movingRects[i]);
            }
        }

        private void drawMoveRect(Rectangle rect) {
            DiagramView.DiagramGraphics.DrawXORRectangle(pen, rect);
        }
    }
}
