/*
 * Tracks the rightmost x already taken in a stack of horizontal bands, so later objects can be
 * pushed right just far enough to clear it. Each band is optioner.rightBoundStep tall, and the
 * stack starts at y = 0. The add overloads widen vertices, icons and edge segments by
 * optioner.nComponentsSpace and raise every band they touch. getMaxX reads the maximum over a y
 * range, and the calculateShift overloads turn that into the distance an object's left side must
 * move. Negative y values are clamped to 0 throughout, and one cached range speeds repeated
 * getMaxX queries.
 */
using System;
using System.Collections;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public sealed class RightBound
    {
        private Optioner optioner;
        /// <summary>
        /// Base x of the bound: new cells start at it, and no getMaxX result is ever below it.
        /// </summary>
        private int left;
        private int step;
        /// <summary>
        /// One MyInteger per band, where index k covers y from k*step up to (k+1)*step; getCell
        /// grows the list on demand.
        /// </summary>
        private System.Collections.ArrayList cells = null;
        /// <summary>
        /// Largest value in any cell, or left when there are none; addSegment keeps it current so a
        /// query over all bands needs no scan.
        /// </summary>
        private int maxRight;
        /// <summary>
        /// First band of the last getMaxX range, or -1 when no cached value is valid; addSegment
        /// resets it to -1.
        /// </summary>
        private int cacheFrom;
        private int cacheTo;
        private int cacheMax;

        public RightBound(Optioner optioner, int startX)
        {
            this.cells = new System.Collections.ArrayList();
            this.optioner = optioner;
            this.left = startX;
            this.step = this.optioner.rightBoundStep;
            this.maxRight = this.left;
            this.cacheFrom = - 1;
        }

        /// <summary>
        /// Moves the whole bound horizontally; the cached maximum moves too, so a valid cache stays
        /// correct without a rescan.
        /// </summary>
        public void shift(int shiftx)
        {
            for (int i = 0; i < this.cells.Count; i++)
            {
                MyInteger myInteger = (MyInteger) this.cells[i];
                myInteger.value += shiftx;
            }

            this.left += shiftx;
            this.maxRight += shiftx;

            if (this.cacheFrom >= 0)
            {
                this.cacheMax += shiftx;
            }
        }

        /// <summary>
        /// Records the vertex's right side, extended by its rightExt, topExt and bottomExt margins,
        /// as a vertical segment.
        /// </summary>
        public void add(Vertex v)
        {
            int right = v.getRight() + v.rightExt;
            int top = v.getTop() - v.topExt;
            int bottom = v.getBottom() + v.bottomExt;
            this.addSegment(right, top, right, bottom);
        }

        /// <summary>
        /// Each consecutive pair of points becomes one segment, so an edge with fewer than two
        /// points adds nothing.
        /// </summary>
        public void add(Edge e)
        {
            for (int i = 0; i < e.getPointCount() - 1; i++)
            {
                Point pointAt = e.getPointAt(i);
                Point pointAt2 = e.getPointAt(i + 1);
                this.addSegment(pointAt.x, pointAt.y, pointAt2.x, pointAt2.y);
            }
        }

        public void add(Icon i)
        {
            int right = i.getRight();
            int top = i.getTop();
            int bottom = i.getBottom();
            this.addSegment(right, top, right, bottom);
        }

        /// <summary>
        /// Returns the largest recorded right x over the bands touched by y1..y2, given in either
        /// order, and never less than left; for example, with step 10, y1 = 35 and y2 = 12 select
        /// bands 1..3.
        /// </summary>
        public int getMaxX(int y1, int y2)
        {
            y1 = Math.Max(y1, 0);
            y2 = Math.Max(y2, 0);
            int yMin = Math.Min(y1, y2);
            int yMax = Math.Max(y1, y2);
            int fromBand = yMin / this.step;
            int toBand = yMax / this.step;

            // A range that starts at band 0 and reaches the last existing band covers every cell,
            // so maxRight answers directly.
            if (fromBand == 0 && toBand >= this.cells.Count - 1)
            {
                return this.maxRight;
            }

            // Nothing has been recorded at this depth, so only the base x applies.
            if (fromBand >= this.cells.Count)
            {
                return this.left;
            }

            // Bands past the end hold no cells and would only contribute left, which is already
            // the floor.
            toBand = Math.Min(toBand, this.cells.Count - 1);

            if (this.cacheFrom == fromBand && this.cacheTo == toBand)
            {
                return this.cacheMax;
            }

            // Incremental path for ranges wider than 4 bands that overlap the cached range in more
            // than half their width: only the bands outside the cached range are scanned, and the
            // overlap only when needed.
            if (toBand - fromBand > 4 && this.cacheFrom >= 0)
            {
                // If overlapFrom..overlapTo is empty, 2*(overlapTo-overlapFrom) is negative and the
                // incremental path is skipped.
                int overlapFrom = Math.Max(fromBand, this.cacheFrom);
                int overlapTo = Math.Min(toBand, this.cacheTo);

                if (2*(overlapTo - overlapFrom) > toBand - fromBand)
                {
                    int incrementalMax = this.left;

                    for (int j = fromBand; j < this.cacheFrom; j++)
                    {
                        MyInteger myInteger = (MyInteger) this.cells[j];
                        incrementalMax = Math.Max(incrementalMax, myInteger.value);
                    }

                    for (int k = this.cacheTo + 1; k <= toBand; k++)
                    {
                        MyInteger myInteger2 = (MyInteger) this.cells[k];
                        incrementalMax = Math.Max(incrementalMax, myInteger2.value);
                    }

                    // The overlap lies inside the cached range, so its maximum is at most
                    // cacheMax; it is scanned only when the outside bands fall short, and the scan
                    // stops as soon as cacheMax is matched.
                    if (incrementalMax < this.cacheMax)
                    {
                        for (int l = overlapFrom;l <= overlapTo; l++)
                        {
                            MyInteger myInteger3 = (MyInteger) this.cells[l];
                            incrementalMax = Math.Max(myInteger3.value, incrementalMax);

                            if (incrementalMax == this.cacheMax)
                            {
                                break;
                            }
                        }
                    }

                    this.cacheFrom = fromBand;
                    this.cacheTo = toBand;
                    this.cacheMax = incrementalMax;
                    return incrementalMax;
                }
            }

            int max = this.left;

            for (int m = fromBand; m <= toBand; m++)
            {
                MyInteger myInteger4 = (MyInteger) this.cells[m];
                max = Math.Max(max, myInteger4.value);
            }

            this.cacheFrom = fromBand;
            this.cacheTo = toBand;
            this.cacheMax = max;
            return max;
        }

        /// <summary>
        /// Distance the vertex must move right for its left side to reach the bound over its own
        /// height; the result is negative when the vertex is already clear.
        /// </summary>
        public int calculateShift(Vertex v)
        {
            int top = v.getTop();
            int bottom = v.getBottom();
            return this.getMaxX(top, bottom) - v.getLeft();
        }

        /// <summary>
        /// Takes the worst case over all segments; an edge with fewer than two points yields
        /// int.MinValue.
        /// </summary>
        public int calculateShift(Edge e)
        {
            int shift = int.MinValue;

            for (int i = 0; i < e.getPointCount() - 1; i++)
            {
                Point pointAt = e.getPointAt(i);
                Point pointAt2 = e.getPointAt(i + 1);
                shift = Math.Max(shift, this.segmentShift(pointAt.x, pointAt.y, pointAt2.x, pointAt2.y));
            }

            return shift;
        }

        public int calculateShift(Icon i)
        {
            int top = i.getTop();
            int bottom = i.getBottom();
            return this.getMaxX(top, bottom) - i.getLeft();
        }

        /// <summary>
        /// The y just past the last band, i.e. band count times step.
        /// </summary>
        public int getBottom()
        {
            return this.cells.Count * this.step;
        }

        public int getLeft()
        {
            return this.left;
        }

        /// <summary>
        /// For each band the segment crosses, finds the segment's smallest x inside that band,
        /// never below leftX, and returns the largest bound minus that x; a horizontal segment
        /// checks only its one band against its leftmost x.
        /// </summary>
        private int segmentShift(int x1, int y1, int x2, int y2)
        {
            y1 = Math.Max(y1, 0);
            y2 = Math.Max(y2, 0);
            int leftX = Math.Min(x1, x2);

            if (y1 == y2)
            {
                int band = y1 / this.step;
                int bound = this.cellValue(band);
                return bound - leftX;
            }

            if (y1 > y2)
            {
                int swap;
                swap = y1;
                y1 = y2;
                y2 = swap;
                swap = x1;
                x1 = x2;
                x2 = swap;
            }

            int fromBand = y1 / this.step;
            int toBand = y2 / this.step;
            int shift = int.MinValue;

            for (int k = fromBand; k <= toBand; k++)
            {
                // After ordering by y, a segment heading right (x2 >= x1) is furthest left at the
                // band's top edge, and one heading left is furthest left at the band's bottom
                // edge.
                int bandY = (x2 >= x1) ? (k * this.step) : ((k + 1)* this.step);
                // Linear interpolation of x at y = bandY; y2 > y1 here so the division is never by
                // zero.
                int x = ((bandY - y1)* x2 + (y2 - bandY)*x1)/(y2 - y1);
                x = Math.Max(x, leftX);
                int bound = this.cellValue(k);
                shift = Math.Max(shift, bound - x);
            }

            return shift;
        }

        /// <summary>
        /// Pads the segment by nComponentsSpace: right in x, and up and down in y, extrapolating x
        /// along the slope to the new ends. It then raises each touched band to the segment's
        /// largest x there. Example with padding 5 and step 10: a vertical line at x = 100 from y =
        /// 12 to 27 becomes x = 105 from 7 to 32, raising bands 0..3 to 105.
        /// </summary>
        private void addSegment(int x1, int y1, int x2, int y2)
        {
            y1 = Math.Max(y1, 0);
            y2 = Math.Max(y2, 0);
            // Writing cells may change any cached maximum, so the cache is dropped first.
            this.cacheFrom = - 1;
            x1 += this.optioner.nComponentsSpace;
            x2 += this.optioner.nComponentsSpace;
            int rightX = Math.Max(x1, x2);

            // A horizontal segment has no slope to extend along, so it becomes a vertical one at
            // its right end, padded above and below.
            if (y1 == y2)
            {
                y1 = Math.Max(0, y1 - this.optioner.nComponentsSpace);
                y2 += this.optioner.nComponentsSpace;
                x1 = x2 = Math.Max(x1, x2);
            }
            else
            {
                if (y2 < y1)
                {
                    int swap;
                    swap = y1;
                    y1 = y2;
                    y2 = swap;
                    swap = x1;
                    x1 = x2;
                    x2 = swap;
                }

                int top = Math.Max(0, y1 - this.optioner.nComponentsSpace);
                int bottom = y2 + this.optioner.nComponentsSpace;
                int newX1 = ((top - y1)*x2 + (y2 - top)*x1)/(y2 - y1);
                int newX2 = ((bottom - y1)*x2 + (y2 - bottom)*x1)/(y2 - y1);
                x1 = newX1;
                x2 = newX2;
                y1 = top;
                y2 = bottom;
            }

            int fromBand = y1 / this.step;
            int toBand = y2 / this.step;

            for (int k = fromBand; k <= toBand; k++)
            {
                int x;

                if (x1 == x2)
                {
                    x = x1;
                }
                else
                {
                    // Mirrors segmentShift by using the band edge where x is largest. Example with
                    // padding 0 and step 10, x from 0 to 20 over y 0 to 20: band 0 gets 10 and
                    // band 1 gets 20. Band 2 evaluates to 30 at y 30, which rightX caps to 20.
                    int bandY = ((x2 <= x1) ? (k * this.step) : ((k + 1)* this.step));
                    x = ((bandY - y1)* x2 + (y2 - bandY)*x1)/(y2 - y1);
                    x = Math.Min(x, rightX);
                }

                MyInteger myInteger = this.getCell(k);

                if (x > myInteger.value)
                {
                    myInteger.value = x;
                    this.maxRight = Math.Max(this.maxRight, x);
                }
            }
        }

        /// <summary>
        /// Appends cells set to left until index exists, so bands skipped by earlier segments read
        /// as the base x.
        /// </summary>
        private MyInteger getCell(int index)
        {
            while (index >= this.cells.Count)
            {
                this.cells.Add(new MyInteger(this.left));
            }

            return (MyInteger) this.cells[index];
        }

        /// <summary>
        /// Read-only counterpart of getCell: missing bands read as left and the list is not grown.
        /// </summary>
        private int cellValue(int index)
        {
            return (index >= this.cells.Count) ? this.left : ((MyInteger) this.cells[index]).value;
        }
    }
}
