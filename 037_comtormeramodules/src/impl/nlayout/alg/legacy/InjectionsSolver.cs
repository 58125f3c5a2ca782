/*
 * Assigns each injection an integer offset along a line from 0 to totalSize while keeping required
 * gaps between neighbours. solve sorts the injections, derives the gaps from icon spaces and
 * option minimums, shrinks them to fit fixed offsets, and turns them into a [minOffsets,
 * maxOffsets] range per injection. Placement then goes by priority: fixed offsets, best offsets,
 * attractors, then the rest spread evenly. All of it goes through setOffset, which narrows the
 * ranges of unplaced neighbours. setSize must run before solve, and results are written into each
 * Injection's offset.
 */
using System;
using System.Collections.Generic;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    using com.tormera.modules.impl.nlayout.alg.legacy;

    public sealed class InjectionsSolver
    {
        private Optioner options;
        private List<Injection> injections;
        private int totalSize;
        /// <summary>
        /// setSize overwrites this, so setMaxOutermostSpace only takes effect when called after
        /// setSize.
        /// </summary>
        private int maxOutermostSpace;
        /// <summary>
        /// gaps[0] lies before the first injection, gaps[i] between injections i-1 and i, and the
        /// last entry after the last injection, so there is one more gap than injections.
        /// </summary>
        private int[] gaps;
        /// <summary>
        /// Lowest and highest offset each injection may still take; rebuilt by every solve and
        /// narrowed by setOffset.
        /// </summary>
        private int[] minOffsets;
        private int[] maxOffsets;

        public InjectionsSolver(Optioner optioner)
        {
            options = optioner;
            injections = new List<Injection>();
            totalSize = -1;
            maxOutermostSpace = -1;
            gaps = null;
            minOffsets = null;
            maxOffsets = null;
        }

        public void resetInjections()
        {
            injections.Clear();
        }

        public void setSize(int size)
        {
            totalSize = size;
            maxOutermostSpace = size * options.nOutermostSpacePercents / 100;
        }

        public void setMaxOutermostSpace(int space)
        {
            maxOutermostSpace = space;
        }

        public void addInjection(Injection inj)
        {
            injections.Add(inj);
        }

        public int getInjectionCount()
        {
            return injections.Count;
        }

        public Injection getInjection(int i)
        {
            return injections[i];
        }

        public void solve()
        {
            // Returning early matters, because calcGaps reads injections[0] unconditionally.
            if (injections.Count == 0)
            {
                return;
            }
            int i;
            for (i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                // Clamping happens in place, so the caller's Injection objects keep the narrowed
                // bounds.
                injection.minBound = Math.Max(0, injection.minBound);
                injection.maxBound = Math.Min(totalSize, injection.maxBound);
            }
            // Each step needs the previous one: gaps need sorted order, ranges need fitted gaps,
            // and each placement pass sees ranges narrowed by earlier ones.
            this.sortInjections();
            this.calcGaps();
            this.fitGapsToFixedOffsets();
            this.calcOffsetRanges();
            this.placeAtBestOffsets();
            this.placeAttractors();
            this.placeFreeInjections();
        }

        /// <summary>
        /// Exchange sort over all pairs: two fixed injections compare by offset, any other pair by
        /// bary1 and then bary2, and pairs out of order are swapped.
        /// </summary>
        private void sortInjections()
        {
            int i;
            for (i = 0; i < injections.Count - 1; i++)
            {
                for (int j = i + 1; j < injections.Count; j++)
                {
                    Injection first = injections[i];
                    Injection second = injections[j];
                    if (first.offset != -1 && second.offset != -1)
                    {
                        if (first.offset <= second.offset)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (first.bary1 < second.bary1)
                        {
                            continue;
                        }
                        if (first.bary1 == second.bary1 && first.bary2 <= second.bary2)
                        {
                            continue;
                        }
                    }
                    injections[i] = second;
                    injections[j] = first;
                }
            }
        }

        /// <summary>
        /// Example with nIconsSpace 5 and nLinesSpace 10: a right icon space of 8 next to a left
        /// space of -1 gives 5 + 8 = 13, while two -1 spaces give 0, which is then raised to 10.
        /// </summary>
        private void calcGaps()
        {
            this.gaps = new int[injections.Count + 1];
            int i;
            for (i = 0; i < gaps.Length; i++)
            {
                int gap = 0;
                if (i == 0)
                {
                    int leftIconSpace = injections[0].leftIconSpace;
                    if (leftIconSpace >= 0)
                    {
                        gap = options.nIconsSpace + leftIconSpace;
                    }
                }
                else if (i == gaps.Length - 1)
                {
                    int rightIconSpace = injections[i - 1].rightIconSpace;
                    if (rightIconSpace >= 0)
                    {
                        gap = options.nIconsSpace + rightIconSpace;
                    }
                }
                else
                {
                    int prevRightSpace = injections[i - 1].rightIconSpace;
                    int nextLeftSpace = injections[i].leftIconSpace;
                    // An icon space of 0 still brings in nIconsSpace, though only positive spaces
                    // add their own width.
                    if (prevRightSpace >= 0 || nextLeftSpace >= 0)
                    {
                        gap = options.nIconsSpace;
                        if (prevRightSpace > 0)
                        {
                            gap += prevRightSpace;
                        }
                        if (nextLeftSpace > 0)
                        {
                            gap += nextLeftSpace;
                        }
                    }
                }
                gap = Math.Max(gap, options.nLinesSpace);
                gaps[i] = gap;
            }
        }

        /// <summary>
        /// Fits gaps segment by segment between consecutive fixed injections, with -1 standing for
        /// the start of the line and the count for its end.
        /// </summary>
        private void fitGapsToFixedOffsets()
        {
            int lastFixed = -1;
            int i;
            for (i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                if (injection.offset != -1)
                {
                    this.shrinkGaps(lastFixed, i);
                    lastFixed = i;
                }
            }
            this.shrinkGaps(lastFixed, injections.Count);
        }

        private void shrinkGaps(int first, int last)
        {
            int total = 0;
            int k;
            for (k = first + 1; k < last + 1; k++)
            {
                total += gaps[k];
            }
            int start = (first == -1) ? 0 : injections[first].offset;
            int end = (last == injections.Count) ? totalSize : injections[last].offset;
            int available = end - start;
            // A single gap between two anchors is set to the span exactly, even when that widens
            // it.
            if (last - first == 1)
            {
                gaps[first + 1] = available;
                return;
            }
            // Trims the largest gap to one below the second largest, or by the remaining excess if
            // that is smaller; among equal gaps the later one loses 1. Example, gaps 20, 12, 10
            // fitted into 30: 20 becomes 11, then 12 becomes 10, then 11 becomes 10.
            while (total > available)
            {
                int largest = int.MinValue;
                int largestIndex = -1;
                int secondLargest = int.MinValue;
                for (int m = first + 1; m < last + 1; m++)
                {
                    int gap = gaps[m];
                    if (gap > secondLargest)
                    {
                        if (gap >= largest)
                        {
                            secondLargest = largest;
                            largest = gap;
                            largestIndex = m;
                        }
                        else
                        {
                            secondLargest = gap;
                        }
                    }
                }
                int reduction = Math.Min(total - available, largest - secondLargest + 1);
                gaps[largestIndex] -= reduction;
                total -= reduction;
            }
        }

        /// <summary>
        /// Example: totalSize 100 and gaps 10, 20, 10 give injection 0 the range [10, 70] and
        /// injection 1 the range [30, 90].
        /// </summary>
        private void calcOffsetRanges()
        {
            this.minOffsets = new int[injections.Count];
            int offset = 0;
            int i;
            for (i = 0; i < minOffsets.Length; i++)
            {
                offset += gaps[i];
                minOffsets[i] = offset;
            }
            this.maxOffsets = new int[injections.Count];
            offset = totalSize;
            for (i = maxOffsets.Length - 1; i >= 0; i += -1)
            {
                offset -= gaps[i + 1];
                maxOffsets[i] = offset;
            }
            for (i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                if (injection.offset != -1)
                {
                    offset = injection.offset;
                    // Cleared first because setOffset stops narrowing at any placed injection,
                    // this one included; otherwise the fixed injection would not tighten its
                    // neighbours' ranges.
                    injection.offset = -1;
                    this.setOffset(i, offset);
                    // setOffset clamps into the range, so a changed value means the fixed offset
                    // cannot keep the required gaps.
                    if (injection.offset != offset)
                    {
                        throw new java.lang.RuntimeException("IJSL001");
                    }
                }
            }
        }

        /// <summary>
        /// Runs left to right, so when best offsets conflict the earlier injection keeps its own
        /// and later ranges shrink around it.
        /// </summary>
        private void placeAtBestOffsets()
        {
            for (int i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                int bestOffset = injection.bestOffset;
                if (this.isInRange(i, bestOffset))
                {
                    this.setOffset(i, bestOffset);
                }
            }
        }

        /// <summary>
        /// Low attractors go first, left to right, then high ones right to left, then the rest at
        /// attractorOffset, which setOffset may still clamp.
        /// </summary>
        private void placeAttractors()
        {
            this.placeLowAttractors();
            this.placeHighAttractors();
            this.placeInnerAttractors();
        }

        /// <summary>
        /// Example: minBound 0, maxBound 200, previous injection at 30, 10 percent capped at 50:
        /// low is 30, plus 20, giving 50 before setOffset's clamp.
        /// </summary>
        private void placeLowAttractors()
        {
            for (int i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                if (injection.offset == -1 && injection.attractorFlag && injection.attractorOffset < injection.minBound)
                {
                    int low = injection.minBound;
                    if (i != 0)
                    {
                        int prevOffset = injections[i - 1].offset;
                        low = Math.Max(low, (prevOffset == -1) ? minOffsets[i - 1] : prevOffset);
                    }
                    this.setOffset(i, low + this.outermostSpace(injection.maxBound - injection.minBound));
                }
            }
        }

        private void placeHighAttractors()
        {
            for (int i = injections.Count - 1; i >= 0; i += -1)
            {
                Injection injection = injections[i];
                if (injection.offset == -1 && injection.attractorFlag && injection.attractorOffset >= injection.maxBound)
                {
                    int high = injection.maxBound;
                    if (i != injections.Count - 1)
                    {
                        int nextOffset = injections[i + 1].offset;
                        high = Math.Min(high, (nextOffset == -1) ? maxOffsets[i + 1] : nextOffset);
                    }
                    this.setOffset(i, high - this.outermostSpace(injection.maxBound - injection.minBound));
                }
            }
        }

        private void placeInnerAttractors()
        {
            for (int i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                if (injection.offset == -1 && injection.attractorFlag)
                {
                    this.setOffset(i, injection.attractorOffset);
                }
            }
        }

        /// <summary>
        /// Runs left to right, so the injection before the current one is already placed when
        /// placeBetween reads its offset.
        /// </summary>
        private void placeFreeInjections()
        {
            for (int i = 0; i < injections.Count; i++)
            {
                Injection injection = injections[i];
                if (injection.offset == -1)
                {
                    this.placeBetween(i, injection.minBound, injection.maxBound);
                }
            }
        }

        /// <summary>
        /// low is the previous offset (0 at the start) raised to minBound, and high is the next
        /// placed offset (totalSize at the end) lowered to maxBound; the span is split into one
        /// share more than the run of unplaced injections holds. Example: low 0, high 100,
        /// injections 2 to 4 unplaced: 2 goes to 25, then 3 to 25 + 75 / 3 = 50, then 4 to 50 + 50
        /// / 2 = 75.
        /// </summary>
        private void placeBetween(int index, int minBound, int maxBound)
        {
            int low = (index == 0) ? 0 : injections[index - 1].offset;
            low = Math.Max(low, minBound);
            int next;
            for (next = index + 1; next < injections.Count; next++)
            {
                if (injections[next].offset != -1)
                {
                    break;
                }
            }
            int high = (next == injections.Count) ? totalSize : injections[next].offset;
            high = Math.Min(high, maxBound);
            int offset = low + (high - low) / (next - index + 1);
            offset = Math.Max(offset, minOffsets[index]);
            offset = Math.Min(offset, maxOffsets[index]);
            // If clamping leaves the offset outside [low, high], the call is repeated with
            // minBound and maxBound dropped.
            if (low <= offset && offset <= high)
            {
                this.setOffset(index, offset);
                return;
            }
            this.placeBetween(index, int.MinValue, int.MaxValue);
        }

        private bool isInRange(int index, int offset)
        {
            int inRange;
            if (minOffsets[index] > offset || offset > maxOffsets[index])
            {
                inRange = 0;
            }
            else
            {
                inRange = 1;
            }
            return inRange != 0;
        }

        /// <summary>
        /// Moving the minimums of this and later unplaced injections up, and the maximums of this
        /// and earlier ones down, by the same amount keeps the gaps intact; each walk stops at a
        /// placed injection. Example: ranges [10, 70] and [30, 90] with injection 0 placed at 50
        /// become [50, 50] and [70, 90].
        /// </summary>
        private void setOffset(int index, int offset)
        {
            offset = Math.Max(offset, minOffsets[index]);
            offset = Math.Min(offset, maxOffsets[index]);
            int shiftRight = offset - minOffsets[index];
            if (shiftRight > 0)
            {
                for (int k = index; k < minOffsets.Length; k++)
                {
                    if (injections[k].offset != -1)
                    {
                        break;
                    }
                    minOffsets[k] += shiftRight;
                }
            }
            int shiftLeft = maxOffsets[index] - offset;
            if (shiftLeft > 0)
            {
                for (int k = index; k >= 0; k += -1)
                {
                    if (injections[k].offset != -1)
                    {
                        break;
                    }
                    maxOffsets[k] -= shiftLeft;
                }
            }
            injections[index].offset = offset;
        }

        /// <summary>
        /// Truncated and capped: range 200 at 10 percent gives 20, or 15 with a cap of 15.
        /// </summary>
        private int outermostSpace(int range)
        {
            int space = range * options.nOutermostSpacePercents / 100;
            space = Math.Min(space, maxOutermostSpace);
            return space;
        }
    }
}
