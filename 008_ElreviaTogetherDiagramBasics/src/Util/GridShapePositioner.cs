/*
 * Finds a free place for a shape by scanning candidate positions 2 apart along a row, wrapping to
 * the next row 2 lower at the width limit. Each padded box is tested against every other node
 * shape from the enumerator. The box is the preferred size plus 10 (100×100 for shapes that are
 * not node shapes), and the result is inset by 5. The enumerator is Reset before each new
 * candidate, and any exception gives Point.Empty.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using System.Drawing;

namespace Elrevia.Together.DiagramBasics.Util
{
    public class GridShapePositioner
    {
        /// <summary>
        /// The constructor replaces this default.
        /// </summary>
        private int _maxWidth = 500;
        public GridShapePositioner(int maxWidth)
        {
            _maxWidth = maxWidth;
        }

        public System.Drawing.Point locateShape(IShape shape, IEnumerator shapeEnum)
        {

            System.Drawing.Point loc;
            try
            {
                Rectangle box = new Rectangle(0, 0, 100, 100);
                if (shape is INodeShape)
                {
                    box = new Rectangle(System.Drawing.Point.Empty, (shape as INodeShape).getPreferredSize());
                    box.Width += 10;
                    box.Height += 10;
                }

                int x = 0, y = 0;
                while (true)
                {
                    if (x == _maxWidth)
                    {
                        x = 0; y += 2;
                    }
                    bool isfree = true;
                    box = new Rectangle(x, y, box.Width, box.Height);
                    while (shapeEnum.MoveNext())
                    {
                        INodeShape sh = shapeEnum.Current as INodeShape;
                        // The shape being placed is skipped, so its current position does not
                        // block a candidate.
                        if (sh != null && sh != shape)
                        { //avoid the floated shape
                            if (box.IntersectsWith(sh.DisplayBox))
                            {
                                isfree = false;
                                break;
                            }
                        }
                    }
                    if (isfree)
                    {
                        // Example: a free box at (4,0) for a preferred size of 80×30 (box 90×40)
                        // returns (9,5), centring the 10-unit margin.
                        loc = new System.Drawing.Point(box.Location.X + 5, box.Location.Y + 5);
                        break;
                    }
                    shapeEnum.Reset();
                    x += 2;
                }
            }
            catch (Exception)
            {
                loc = System.Drawing.Point.Empty;
            }
            return loc;
        }
    }
}
