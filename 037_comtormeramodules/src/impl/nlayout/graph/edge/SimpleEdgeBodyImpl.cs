/*
 * Holds an edge body as an ordered list of segments and answers editing, geometry and validity
 * queries on it. Most queries create a small actor object and hand it to processSegments, which
 * walks the list once, calls the actor's doAction on each segment whose checkCondition passes, and
 * then reads the actor's getResult. Some actors also delete null entries through the live iterator
 * as they go. Line segments (LINE_TYPE) are the core of the body and rotated boxes
 * (ROTATED_BOX_TYPE) are adornments; separateSceleton, getTemplate and the two complete methods
 * strip the adornments and put them back next to the lines. The list is null after the default
 * constructor and is created by the first add, so the methods treat a null list as an empty body.
 */
using System;
using ms=com.ms.vjsharp;
using System.Runtime;
using String=System.String;

namespace com.tormera.modules.impl.nlayout.graph.edge
{
	/// <summary>Implementation of the SimpleEdgeBody interface.</summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/SimpleEdgeBody;")]
	public class SimpleEdgeBodyImpl : com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody
	{
		/// <summary>
		/// Type code that getType() returns for a straight line segment; only segments of this type
		/// count as core, and only these are merged, measured or used for attach segments.
		/// </summary>
		private const sbyte LINE_TYPE = 5;
		/// <summary>
		/// Type code of a rotated box segment, the only kind segmentIsAdornment accepts and the
		/// only kind the complete methods attach to lines.
		/// </summary>
		private const sbyte ROTATED_BOX_TYPE = 17;
		/// <summary>
		/// Value of getAffixment() for a box placed before its line: completeBody inserts it just
		/// ahead of the last line, and completeAbstractBody pairs it with the next line of the
		/// template.
		/// </summary>
		private const int HEAD_AFFIXMENT = 1;
		/// <summary>
		/// Value of getAffixment() for a box placed after its line; completeAbstractBody accepts it
		/// only once a template line has been seen, and inserts it one place after that line.
		/// </summary>
		private const int TAIL_AFFIXMENT = 2;

		/// <summary>The collection of segments that form
		/// the body of the edge. The segments are stored in the order of
		/// folling from the very first segment to the very last one of the body.</summary>
		private java.util.ArrayList bodySegments;
		/// <summary>
		/// Leaves the segment list null; the first addSegment call creates it, and until then the
		/// body reports itself as empty.
		/// </summary>
		public SimpleEdgeBodyImpl()
		{
		} //SimpleEdgeBodyImpl
		
		/// <summary>The parameterised constructor of the class.</summary>
		/// <param name="bodyStructure">
		/// The collection of input segments that form
		/// the body of the edge. The segments are stored in the order of
		/// folling from the very first segment to the very last one of the body.</param>
		public SimpleEdgeBodyImpl(java.util.ArrayList bodyStructure)
		{
			// Keeps the caller's list itself, not a copy, so changes made through this body show
			// up in that list and the other way round; a null list gives an empty body.
			this.bodySegments = bodyStructure;
		} //SimpleEdgeBodyImpl
		
		/// <summary>Get an iterator on the segments in the order
		/// of following from the very first segment to the very last one of
		/// the body.</summary>
		public virtual java.util.Iterator segments()
		{
			// Returns null rather than an empty iterator for a missing or empty list, so callers
			// must test the result before walking it, as processSegments and the core iterator do.
			if (bodySegments == null || bodySegments.size() == 0)
			{
				return null;
			}
			return bodySegments.iterator();
		} //segments
		
		/// <summary>Test whether there exist any segments in the body or not.</summary>
		/// <returns>true, if there are no any segments in a body,
		/// <code>false</code> - otherwise.</returns>
		public virtual bool isEmpty()
		{
			// True for a null list as well as for a list with no entries.
			return !(this.bodySegments != null && this.bodySegments.size() != 0);
		} //isEmpty
		
		/// <summary>Remove all segments from the body.</summary>
		public virtual void clear()
		{
			// A body that never held a list stays null here; clear does not create one.
			if (this.bodySegments == null)
			{
				return ;
			}
			this.bodySegments.clear();
		} //clear
		
		/// <summary>Put the segment at the specified position into
		/// the body.</summary>
		/// <param name="segment">The segment to be put into the body.</param>
		/// <param name="index">The position to be taken by the segment. If
		/// the index has a value that is less than zero or more than the amount
		/// of the existing segments in the body, segment will be appended to
		/// the end of the body.</param>
		public virtual void  addSegment(int index, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			this.AddSegment(index, segment);
		} //addSegment
		
		/// <summary>Put the segment at the end of the body.</summary>
		/// <param name="segment">The segment to be put into the body.</param>
		public virtual void  addSegment(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			// Passes -2, which fails the index > -1 test in AddSegment, so the segment always goes
			// to the end.
			this.AddSegment(- 2, segment);
		} //addSegment
		
		/// <summary>Put the segment at the specified position into
		/// the body.</summary>
		/// <param name="segment">The segment to be put into the body.</param>
		/// <param name="index">The position to be taken by the segment. If
		/// the index has a value that is less than zero or more than the amount
		/// of the existing segments in the body, segment will be appended to
		/// the end of the body.</param>
        private void AddSegment(int index, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			// A null segment is dropped silently, so this path never adds null entries to the
			// list.
			if (segment == null)
			{
				return ;
			}
			if (this.bodySegments == null)
			{
				// Creates the list on demand for bodies built with the default constructor.
				this.bodySegments = new java.util.ArrayList();
			}
			// Only indices 0 to size-1 insert in place, shifting the old entry and those after it
			// one step right; any other index, including size itself, appends. Example: with three
			// segments, index 1 puts the new one second, while 3 or -2 put it last.
			if (index > - 1 && index < this.bodySegments.size())
			{
                this.bodySegments.add(index, segment);
			}
			else
			{
                this.bodySegments.add(segment);
			}
		} //addSegment
		
		/// <summary>Remove the segments, whose indices are between the
		/// given bounds from the body.</summary>
		/// <param name="removeNos">The range of indices of segments
		/// to be removed from the body.</param>
		public virtual void  removeSegments(com.tormera.modules.nlayout.geometry.LineSegment removeNos)
		{
			// A null range removes nothing.
			if (removeNos == null)
			{
				return ;
			}
			// The float bounds of the range are turned into list indices with floatToInt.
			int min = com.ms.vjsharp.util.Utilities.floatToInt(removeNos.getMin());
			int max = com.ms.vjsharp.util.Utilities.floatToInt(removeNos.getMax());
			// Both ends must be existing indices, or nothing at all is removed; a range with min
			// above max passes this test, but the loop below then runs zero times.
			if (!checkIndex(min) || !checkIndex(max))
			{
				return ;
			}
			// Removes from the top index down, so each removal leaves the indices still to be
			// removed in place. Example: min 1 and max 3 on five segments removes indices 3, 2 and
			// 1, leaving the first and the last segment.
			for (int i = max; i >= min; i += - 1)
			{
				bodySegments.remove(i);
			}
		} //removeSegments
		
		/// <summary>Remove the segment by the given index from the body.</summary>
		/// <param name="index">index The index of the segment to be removed from the
		/// body.</param>
		public virtual void  removeSegment(int index)
		{
			// Out-of-range indices and a null list are ignored instead of raising an exception.
			if (!checkIndex(index))
			{
				return ;
			}
			bodySegments.remove(index);
		} //removeSegment
		
		/// <summary>Remove the segment from the body.</summary>
		/// <param name="segment">The segment to be removed from the body.</param>
		public virtual void  removeSegment(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			if (segment == null || bodySegments == null)
			{
				return ;
			}
			// The cast picks the remove-by-object overload instead of remove-by-index; the first
			// equal entry is removed, and a segment not in the body changes nothing.
			bodySegments.remove((System.Object) segment);
		} //removeSegment
		
		/// <summary>Check the validity of the geometry of the body.</summary>
		/// <returns><code>true</code> if geometry of the body is valid,
		/// <code>false</code> - otherwise.</returns>
		public virtual bool isValid()
		{
			// The checker reports true only when every visited segment passes its own isValid and
			// at least one line was seen, so an empty body is invalid. The walk also deletes null
			// entries from the list.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor checkActor = new _ValidityChecker(this);
            processSegments(checkActor);
			return ((java.lang.Boolean) checkActor.getResult()).booleanValue();
		} //isValid
		
		/// <summary>Get the amount of core segments in the body.
		/// Here the term "core" is used in the means discribed in
		/// the EdgeBodyStructureBuilder comments.</summary>
		public virtual int getCoreSegmentsAmount()
		{
			// Counts only LINE_TYPE segments; an empty body yields 0 because processSegments never
			// calls the counter.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor counter = new _CoreSegmentsAmountCounter(this);
            processSegments(counter);
			return ((java.lang.Integer) counter.getResult()).intValue();
		} //getCoreSegmentsAmount
		
		/// <summary>Get the amount of all segments in the body.</summary>
		public virtual int getSegmentsAmount()
		{
            // Counts every entry, adornments included, unlike getCoreSegmentsAmount.
            return bodySegments != null ? bodySegments.size() : 0;
		} //getSegmentsAmount
		
		/// <summary>Get an iterator on the core segments in the body of the
		/// given edge.</summary>
		public virtual java.util.Iterator coreSegments()
		{
			// The returned iterator advances inside hasNext, so each next call must follow exactly
			// one hasNext call; its remove does nothing.
			return new _CoreSegmentsIterator(this);
		} //coreSegments
		
		/// <summary>Get the collection of the core segments in the body.</summary>
		/// <returns>The collection of the core segments in the body.</returns>
		public virtual java.util.ArrayList getCoreSegments()
		{
			// Builds a new list on each call with the line segments in body order; it is empty,
			// not null, for an empty body.
			EdgeSegmentTraverser traverser = new _CoreSegmentsTraverser(this);
            processSegments(traverser);
			return (java.util.ArrayList) traverser.getResult();
		} //getCoreSegments
		
		/// <summary>
		/// Hands every null or non-line segment to the action inherited from EdgeSegmentRemover and
		/// leaves line segments alone; an empty body returns early.
		/// </summary>
		public virtual void  separateSceleton()
		{
			java.util.Iterator it = segments();
			if (it == null)
			{
				return ;
			}
			processSegments(new _SceletonSeparator(this));
		} //separateSceleton
		
		public virtual java.util.ArrayList getTemplate()
		{
			// Collects each segment's getTemplate() result in body order, adornments included; the
			// complete methods take a template list and read its line and rotated box entries.
			EdgeSegmentTraverser templateCreator = new _SegmentTemplateCreator(this);
            processSegments(templateCreator);
			return (java.util.ArrayList) templateCreator.getResult();
		} //getTemplate

        /// <summary>
        /// Puts the rotated boxes of a template back around the lines of this body: boxes at the
        /// end of the template go next to the last line, and all other boxes go before the first
        /// line. The inserted boxes are the template objects themselves, each attached to its line
        /// with attachToLineSegment.
        /// </summary>
        public virtual void completeBody(java.util.ArrayList template)
		{
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() \n" + "*************************************************************" + "\n", false);
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() - template = \n" + template, false);
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() - myBodySegments = \n" + bodySegments, false);
			// A null template or a body without a list changes nothing.
			if (template == null || bodySegments == null)
			{
				return ;
			}
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine firstLine = null;
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine lastLine = null;
			int firstLineIndex = - 1;
			int lastLineIndex = - 1;
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg;
			// Finds the first and last LINE_TYPE entries; both indices refer to the list as it was
			// before any box was inserted and are not updated afterwards.
			for (int i = 0; i < bodySegments.size(); i++)
			{
                seg = (com.tormera.modules.nlayout.graph.edge.EdgeSegment)bodySegments.get(i);
				if (seg.getType() == LINE_TYPE)
				{
					if (firstLine == null)
					{
						firstLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) seg;
						firstLineIndex = i;
					}
					lastLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) seg;
					lastLineIndex = i;
				}
			}
			// With no line in the body there is nothing to attach boxes to, so the template is
			// ignored.
			if (firstLine == null)
			{
				return ;
			}
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() - firstLineIndex = " + firstLineIndex + "\n", false);
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() - lastLineIndex = " + lastLineIndex + "\n", false);
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox box;
            bool isReverse = true;
            // Walks the template backwards, so the trailing run of boxes is handled first. Boxes
            // with the same affixment are all inserted at the same spot, so walking backwards
            // keeps them in template order.
            for (int i = template.size() - 1; i > -1; i += - 1)
			{
                seg = (com.tormera.modules.nlayout.graph.edge.EdgeSegment)template.get(i);
				if (seg.getType() == ROTATED_BOX_TYPE)
				{
                    if (isReverse)
					{
						box = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox) seg;
						box.attachToLineSegment(lastLine);
						// HEAD_AFFIXMENT lowers the insert position by one, so the box lands just
						// before the last line; any other affixment puts it just after.
						sbyte offset = 0;
						if (box.getAffixment() == HEAD_AFFIXMENT)
						{
							offset = - 1;
						}
						int index = lastLineIndex + offset;
						// Appends when the computed position would be past the end. Example: body
						// [L0, L1, L2] with lastLineIndex 2: a tail box gives index 2, which
						// equals size-1, so it is appended; a head box gives index 1 and is
						// inserted at 2, giving [L0, L1, box, L2].
						if (index >= bodySegments.size() - 1)
						{
							bodySegments.add(box);
						}
						else
						{
							bodySegments.add(index + 1, box);
						}
						Debug.logMe("SimpleEdgeBodyImpl::completeBody() - myBodySegments(last box added) = \n" + bodySegments, false);
						// Every box of the trailing run stays on the last line. Only a non-box
						// entry ends the run and sends later boxes to the first-line branch.
					}
					else
					{
						// Every box met after a non-box entry goes in front of the first line,
						// whatever its affixment; repeated insertion at firstLineIndex keeps these
						// boxes in template order ahead of that line.
						box = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox) seg;
						box.attachToLineSegment(firstLine);
						bodySegments.add(firstLineIndex, box);
						Debug.logMe("SimpleEdgeBodyImpl::completeBody() - myBodySegments(first box added) = \n" + bodySegments, false);
					}
				}
                else
                {
                    isReverse = false;
                }
			}
			Debug.logMe("SimpleEdgeBodyImpl::completeBody() - myBodySegments(after) = \n" + bodySegments, false);
		} //completeBody

        /// <summary>
        /// Reinserts the rotated boxes of a template into a body holding the lines, pairing each
        /// box with a line by counting the line entries of the template. The n-th template line is
        /// matched to body entry n, so body entries at those indices are expected to be line
        /// segments; they are cast to EdgeSegmentLine below.
        /// </summary>
        public virtual void completeAbstractBody(java.util.ArrayList template)
		{
			if (template == null || bodySegments == null)
			{
				return ;
			}
			// Three parallel lists: entry k of boxes, lineSegments and indices together describe
			// one pending insertion.
			java.util.ArrayList boxes = new java.util.ArrayList();
			java.util.ArrayList lineSegments = new java.util.ArrayList();
			java.util.ArrayList indices = new java.util.ArrayList();
			// Example: body [A, B] and template [H1, line, T1, line] record (H1, A, 0) and (T1, A,
			// 0); inserting T1 at 1 and then H1 at 0 gives [H1, A, T1, B].
			java.util.Iterator templateIterator = template.iterator();
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg;
			// Body size before any insertion; it caps lineCount, so a template with more lines
			// than the body never indexes past the end.
			int segAmount = bodySegments.size();
			int lineCount = 0;
			while (templateIterator.hasNext())
			{
                seg = (com.tormera.modules.nlayout.graph.edge.EdgeSegment)templateIterator.next();
				if (segmentIsCore(seg))
				{
					// lineCount is the number of template lines seen so far, never above
					// segAmount. Example: segAmount 2 and a template with three lines leaves
					// lineCount at 2 after the third.
					lineCount = Math.Min(lineCount + 1, segAmount);
				}
				else if (segmentIsAdornment(seg))
				{
					com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox box = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox) seg;
					// A head box belongs to the next line, body entry lineCount, which exists only
					// while lineCount is below segAmount; head boxes after the last usable line
					// are dropped.
					if (box.getAffixment() == HEAD_AFFIXMENT)
					{
						if (lineCount + 1 <= segAmount)
						{
							boxes.add(box);
                            lineSegments.add(bodySegments.get(lineCount));
							indices.add(new java.lang.Integer(lineCount));
						}
					}
					else if (box.getAffixment() == TAIL_AFFIXMENT && lineCount > 0)
					{
						// Reached only after at least one template line, so lineCount-1 is a valid
						// body index; a tail box before any line, or a box with any other
						// affixment, is dropped.
						boxes.add(box);
						lineSegments.add(bodySegments.get(lineCount - 1));
						indices.add(new java.lang.Integer(lineCount - 1));
					}
				}
			}
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox box_3;
            com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine ss;
            int lineInd;
            // Each box's final position works out to the number of template lines before it (head:
            // lineCount, tail: lineCount-1 plus one), so positions never decrease along the lists.
            // Inserting from the last pair back means each insertion shifts only entries at or
            // after the positions still pending, and boxes sharing a position end up in template
            // order.
            for (int i = boxes.size() - 1; i >= 0; i += -1)
            {
                box_3 = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox) boxes.get(i);
                // Pairs whose box or body entry is null are skipped without inserting anything.
                if (box_3 == null)
                {
                    continue;
                }
                ss = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) lineSegments.get(i);
                if (ss == null)
                {
                    continue;
                }
                box_3.attachToLineSegment(ss);
                lineInd = ((java.lang.Integer)indices.get(i)).intValue();
                // A tail box goes one place after its line; a head box takes the line's own index
                // and pushes the line one step right.
                if (box_3.getAffixment() == TAIL_AFFIXMENT)
                {
                    ++lineInd;
                }
                // A position equal to the list size means after the last entry, so the box is
                // appended.
                if (lineInd >= bodySegments.size())
                {
                    bodySegments.add(box_3);
                }
                else
                {
                    bodySegments.add(lineInd, box_3);
                }
            }
		} //completeAbstractBody

        public virtual bool intersectsWithRectangle(java.awt.Rectangle rect)
		{
			// A null rectangle counts as no intersection; so does an empty body, because the
			// detector then sees no segment.
			if (rect == null)
			{
				return false;
			}
			// The detector stops acting after the first segment that intersects, so later segments
			// are not tested, though the walk still passes over them.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor intersector = new _IntersectionDetector(this, rect);
            processSegments(intersector);
			return ((java.lang.Boolean) intersector.getResult()).booleanValue();
		} //intersectsWithRectangle
		
		/// <summary>Return <code>true</code>, if given guide tracks the body,
		/// <code>false</code> - otherwise.</summary>
		public virtual bool dealsWithPoint(java.awt.Point guide)
		{
			// A null point or an empty body never matches.
			if (guide == null || isEmpty())
			{
				return false;
			}
			// Tests only line segments, each from its out point to its in point, and ignores
			// boxes; hasNext is called once before each next, as the core iterator requires.
			java.util.Iterator coreSegIter = coreSegments();
			while (coreSegIter.hasNext())
			{
				com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine coreSeg = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) coreSegIter.next();
				if (com.tormera.modules.nlayout.geometry.PlaneSegment.pointBelongToSegment(coreSeg.getOutPoint(), coreSeg.getInPoint(), guide, 2))
				{
					return true;
				}
			}
			return false;
		} //dealsWithPoint
		
		/// <summary>Get bounding rectangle of the edge representation.</summary>
		/// <returns>Bounding rectangle.</returns>
		public virtual java.awt.Rectangle getBounds()
		{
			// Collects the bounds of each non-null segment that has bounds, adornments included,
			// and joins them with BoxInfo.joinBoxes.
			EdgeSegmentTraverser traverser = new _EdgeSegmentBoundCreator(this);
            processSegments(traverser);
            return com.tormera.modules.nlayout.geometry.BoxInfo.joinBoxes((java.util.ArrayList)traverser.getResult());
		} //getBounds
		
		public virtual com.tormera.modules.nlayout.graph.edge.SimpleEdgeBody getCopy()
		{
			// Unlike MemberwiseClone, the copy gets its own new list filled by each segment's
			// getCopy; null entries are left out of it.
			return new SimpleEdgeBodyImpl(this.getStructureCopy());
		} //getCopy
		
		/// <summary>Translate the body on the given vector.</summary>
		/// <param name="moveVector">The vector on which the body
		/// should be moved.</param>
		public virtual void  applyParallelTranslation(java.awt.Point moveVector)
		{
			if (moveVector == null)
			{
				return ;
			}
			// Moves each non-null segment through its own applyParallelTranslation; a null vector
			// leaves the body unchanged.
			processSegments(new _SegmentTransformer(this, moveVector));
		} //applyParallelTranslation
		
		/// <summary>Get the ArrayList of the body segments. These segments are
		/// the clones of body segments.</summary>
		/// <returns>The structure ArrayList of body segments.</returns>
		public virtual java.util.ArrayList getStructureCopy()
		{
			EdgeSegmentTraverser copier = new _SegmentCloner(this);
            processSegments(copier);
			// Returns a fresh list on every call; it is empty, not null, for an empty body.
			return (java.util.ArrayList) copier.getResult();
		} //getStructureCopy
		
		/// <summary>Get the body segment by the given index.</summary>
		/// <param name="edgeSegmentNo">edgeSegmentNo The index of the segment, which is
		/// required to be returned.</param>
		public virtual com.tormera.modules.nlayout.graph.edge.EdgeSegment getSegmentWithNo(int edgeSegmentNo)
		{
			// Returns null for a null list or an index outside 0 to size-1; mergeOneLineSegments
			// skips such null results.
			if (!checkIndex(edgeSegmentNo))
			{
				return null;
			}
            return (com.tormera.modules.nlayout.graph.edge.EdgeSegment)bodySegments.get(edgeSegmentNo);
		} //getSegmentWithNo
		
		/// <summary>Get the segments incident to the point, whose index is specified in
		/// a given reviewing actor.</summary>
		/// <param name="pointNo">pointNo The point index.</param>
		/// <returns>
		/// The collection of edge segments incident to the point.</returns>
		public virtual java.util.ArrayList getSegmentsIncidentToPoint(int pointNo)
		{
			// The actor counts valid line segments while its counter is at most pointNo+1 and
			// deletes null entries from the body as it walks; the list returned is the one the
			// actor created.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor rev = new _EdgeSegmentTransformer(this, pointNo);
            processSegments(rev);
			return (java.util.ArrayList) rev.getResult();
		} //getSegmentsIncidentToPoint
		
		/// <summary>Find a core segment that has a maximal length.</summary>
		/// <returns>Edge line segment that has a maximal length.</returns>
		public virtual com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine getLongestLineSegment()
		{
			// Compares lengths as integers from doubleToInt and keeps the first line on a tie; the
			// result is null when the body has no line.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor longestLineFinder = new _LongestLineFinder(this);
            processSegments(longestLineFinder);
			return (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) longestLineFinder.getResult();
		} //getLongestLineSegment

        public virtual com.tormera.modules.nlayout.geometry.PlaneSegment[] getStartAttachSegment()
		{
			// Null for an empty body or one without lines; otherwise the out segments of the first
			// line.
			if (isEmpty())
			{
				return null;
			}
			// Finding the first line may delete null entries that come before it in the body.
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg = getFirstCoreSegment();
			if (seg == null)
			{
				return null;
			}
			return seg.getOutSegments();
		} //getStartAttachSegment

        public virtual com.tormera.modules.nlayout.geometry.PlaneSegment[] getEndAttachSegment()
		{
			if (isEmpty())
			{
				return null;
			}
			// The last line is found by a full walk of the body, which deletes every null entry it
			// passes.
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg = getLastCoreSegment();
			if (seg == null)
			{
				return null;
			}
			return seg.getInSegments();
		} //getEndAttachSegment
		
		/// <summary>Force to null the attach segment of the first segment in the body.</summary>
		public virtual void  nullStartAttachSegment()
		{
			if (isEmpty())
			{
				return ;
			}
			// getFirstCoreSegment returns only a LINE_TYPE segment or null, so the cast holds, and
			// setOutPoint ignores null.
			setOutPoint((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) getFirstCoreSegment(), true);
		} //nullStartAttachSegment
		
		/// <summary>Force to null the attach segment of the last segment in the body.</summary>
		public virtual void  nullEndAttachSegment()
		{
			if (isEmpty())
			{
				return ;
			}
			// Passes false, so setOutPoint clears the in point of the last line, not its out
			// point.
			setOutPoint((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) getLastCoreSegment(), false);
		} //nullEndAttachSegment
		
		/// <summary>Clear the start or the end point of the specified segment.</summary>
		/// <param name="lineSeg"></param>
		/// <param name="updateStartToAttachSeg">true - if updates on the start attach
		/// segment are required, false - for updates on the end attach segment
		/// required.</param>
        private void setOutPoint(com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine lineSeg, bool updateStartToAttachSeg)
		{
			// Clears the out point when the flag is true and the in point when it is false; a null
			// line is ignored.
			if (lineSeg == null)
			{
				return ;
			}
			if (updateStartToAttachSeg)
			{
				lineSeg.setOutPoint(null);
			}
			else
			{
				lineSeg.setInPoint(null);
			}
		} //setOutPoint
		
		/// <summary>
		/// Clears the out point of the first line and the in point of the last line as the flags
		/// ask; a body without lines is left as it is.
		/// </summary>
		public virtual void  nullAppropriateAttachSegments(bool startUpdateRequired, bool endUpdateRequired)
		{
			java.util.ArrayList lineSegs = getCoreSegments();
			if (lineSegs == null || lineSegs.size() == 0)
			{
				return ;
			}
			// One line is both first and last, so both of its ends are cleared here whatever the
			// two flags say.
			if (lineSegs.size() == 1)
			{
				com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine ss = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) lineSegs.get(0);
				setOutPoint(ss, true);
				setOutPoint(ss, false);
			}
			else
			{
				if (startUpdateRequired)
				{
					setOutPoint((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) lineSegs.get(0), true);
				}
				if (endUpdateRequired)
				{
					setOutPoint((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) lineSegs.get(lineSegs.size() - 1), false);
				}
			}
		} //nullAppropriateAttachSegments

		/// <summary>Get the first segment in the body.</summary>
		/// <returns>the first segment in the body</returns>
		public virtual com.tormera.modules.nlayout.graph.edge.EdgeSegment getFirstCoreSegment()
		{
			// In first mode the finder acts only until it holds a line, so the first line wins;
			// null entries reached before that line are deleted.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor firstCoreFinder = getProximateSegmentByType(true);
            processSegments(firstCoreFinder);
			return (com.tormera.modules.nlayout.graph.edge.EdgeSegment) firstCoreFinder.getResult();
		} //getFirstSegment
		
		/// <summary>Get the last segment in the body.</summary>
		/// <returns>the last segment in the body</returns>
		public virtual com.tormera.modules.nlayout.graph.edge.EdgeSegment getLastCoreSegment()
		{
			// Without the first flag the finder acts on every segment and each line replaces the
			// one before, so the result is the final line; null entries anywhere in the body are
			// deleted on the way.
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor firstCoreFinder = getProximateSegmentByType(false);
            processSegments(firstCoreFinder);
			return (com.tormera.modules.nlayout.graph.edge.EdgeSegment) firstCoreFinder.getResult();
		} //getLastSegment
		
		/// <summary>Get the edge segment reviewer, whereby we get the appropriate segment.</summary>
		/// <param name="first">If first is true, we need to get the first segment, otherwise - the
		/// last one.</param>
		/// <returns>The first or last line segment depending on the given criteria.</returns>
        private com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor getProximateSegmentByType(bool first)
		{
			// A new finder on each call, because its result field is filled during one walk.
			return new _FirstLastSegmentFinder(this, first);
		} //getProximateSegmentByType
		
		/// <summary>
		/// Joins neighbouring line segments whose slopes, as given by PlaneLine.tgPHY, differ by
		/// less than 0.01, extending the earlier line to the later line's in point. Example:
		/// tangents 0.500 and 0.505 differ by 0.005, so the two lines become one; 0.50 and 0.52
		/// stay separate.
		/// </summary>
		public virtual void  mergeOneLineSegments()
		{
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg;
			com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine line;
			double EPS = 0.01;
			double prevGrad = System.Double.NegativeInfinity;
			double grad;
			bool skipFlag=true;
			// Repeats the whole pass after each merge, because removing a segment shifts the
			// indices. The flag is cleared at the start of every pass and set again only when a
			// merge happened, so the loop ends after a pass that merges nothing.
			for (; skipFlag; )
			{
				skipFlag = false;
				// grad holds the tangent of the previous line in the pass and starts at negative
				// infinity, so the first line of a pass never matches for a finite tangent.
				grad = System.Double.NegativeInfinity;
				prevGrad = System.Double.NegativeInfinity;
				for (int i = 0; i < getSegmentsAmount(); i++)
				{
					seg = getSegmentWithNo(i);
					if (seg == null || seg.getType() != LINE_TYPE)
					{
						continue;
					}
					line = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) seg;
                    com.tormera.modules.nlayout.geometry.PlaneLine planeLine =new com.tormera.modules.nlayout.geometry.PlaneLine(
                        line.getOutPoint(), line.getInPoint());
                    // prevGrad holds the tangent of the current line here, not the previous one.
                    prevGrad=planeLine.tgPHY();
					if (Math.Abs(grad - prevGrad) < EPS)
					{
						// Merges the previous entry with this line. If a non-line segment sits
						// between the two lines, mergeWithNextSegment finds a non-line pair and
						// changes nothing, and the pass goes on with the next line.
						int amountBefore = getSegmentsAmount();
						// i-1 is never -1 here, because at i = 0 grad is still negative infinity.
						mergeWithNextSegment(i - 1);
						skipFlag = getSegmentsAmount() < amountBefore;
						if (skipFlag)
							break;
					}
					// Carries this tangent forward, past any non-line entries, as the previous
					// tangent for the next line.
					grad = prevGrad;
				}
			}
		} //mergeOneLineSegments
		
		/// <summary>
		/// Only first is range-checked, so callers must make sure first+1 is a valid index too;
		/// mergeOneLineSegments always passes the index just before an entry it has visited.
		/// </summary>
		private void  mergeWithNextSegment(int first)
		{
			if (!checkIndex(first))
			{
				return ;
			}
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg1 = getSegmentWithNo(first);
			com.tormera.modules.nlayout.graph.edge.EdgeSegment seg2 = getSegmentWithNo(first + 1);
			// Both neighbours must be lines; a box or any other segment between them stops the
			// merge.
			if (seg1.getType() != LINE_TYPE || seg2.getType() != LINE_TYPE)
			{
				return ;
			}
			((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) seg1).setInPoint(((com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) seg2).getInPoint());
			// seg1 now runs from its own out point to seg2's in point, so seg2 is removed.
			removeSegment(first + 1);
		} //mergeWithNextSegment
		
		/// <summary>
		/// Core means exactly LINE_TYPE, and null is never core; the counter, the core traverser
		/// and the first/last finder rely on this test.
		/// </summary>
		public static bool segmentIsCore(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			if (segment == null)
			{
				return false;
			}
			sbyte type = segment.getType();
			return type == LINE_TYPE;
		} //segmentIsCore
		
		/// <summary>
		/// Adornment means exactly ROTATED_BOX_TYPE; completeAbstractBody casts these segments to
		/// EdgeSegmentRotatedBox.
		/// </summary>
		public static bool segmentIsAdornment(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
		{
			if (segment == null)
			{
				return false;
			}
			sbyte type = segment.getType();
			return type == ROTATED_BOX_TYPE;
		} //segmentIsAdornment
		
		/// <summary>Apply the given actor to every segment of the current body
		/// that satisfies the actor's condition.</summary>
		/// <param name="segmentActor">The actor determines the edge segment,
		/// the body is reviewing by.</param>
		public virtual void  processSegments(com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor segmentActor)
		{
			// With a null actor or an empty body nothing is called, so the actor's getResult then
			// returns whatever its constructor set.
			if (segmentActor == null)
			{
				return ;
			}
			java.util.Iterator iter = this.segments();
			if (iter == null)
			{
				return ;
			}
			// Every entry is offered to checkCondition, even after an actor has stopped acting,
			// and doAction receives the live iterator so an actor may delete the current entry
			// with its remove.
			while (iter.hasNext())
			{
				com.tormera.modules.nlayout.graph.edge.EdgeSegment seg = (com.tormera.modules.nlayout.graph.edge.EdgeSegment) iter.next();
				if (segmentActor.checkCondition(seg))
				{
					segmentActor.doAction(iter, seg);
				}
			}
		} //processSegments
		
        private bool checkIndex(int index)
		{
            // Valid means 0 <= index < size on an existing list.
            if (bodySegments != null && index > -1 && index < bodySegments.size())
			{
				return true;
			}
			return false;
		} //checkIndex
		
		/// <summary>Convert the object into the string representation.</summary>
		/// <returns>String representation of the object.</returns>
		public override System.String ToString()
		{
            return "SimpleEdgeBody.segments = \n " + bodySegments;
		} //toString
		
        /// <summary>
        /// Draws the segments in body order; every non-null segment must be an EdgeSegmentImpl,
        /// because each is cast to that type before its paint is called.
        /// </summary>
        public virtual void paint(java.awt.Graphics g)
		{
			processSegments(new _TraversalPainter(this, g));
		} //paint
		
		/// <summary>
		/// Returns a shallow copy from base.MemberwiseClone that shares this body's segment list,
		/// unlike getCopy, which builds a new one.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		} //clone

        /// <summary>
        /// Actor for isValid: valid starts true and is ANDed with each segment's isValid, validMain
        /// records whether a line was seen, and go stays true during a walk from processSegments,
        /// so every segment is checked.
        /// </summary>
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class _ValidityChecker : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private System.Boolean valid;
            private System.Boolean go;
            private System.Boolean validMain;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                return this.go;
            }

            public virtual void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segments == null)
                {
                    this.valid = false;
                    this.go = false;
                    return;
                }
                // Null entries are removed from the body through the iterator and do not affect
                // the result.
                if (segment == null)
                {
                    segments.remove();
                }
                else
                {
                    if (SimpleEdgeBodyImpl.segmentIsCore(segment))
                    {
                        this.validMain = true;
                    }
                    this.valid = this.valid && segment.isValid();
                }
            }

            public virtual System.Object getResult()
            {
                // Both conditions must hold: no invalid segment and at least one line.
                return new java.lang.Boolean(this.valid && this.validMain);
            }

            public _ValidityChecker(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.valid = true;
                this.go = true;
                this.validMain = false;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }

	    /// <summary>
	    /// Actor for getCoreSegmentsAmount; checkCondition admits only lines, so doAction just
	    /// increments the counter.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
	    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
        public class _CoreSegmentsAmountCounter : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private System.Int32 counter;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (SimpleEdgeBodyImpl.segmentIsCore(segment))
                {
                    return true;
                }
                return false;
            }

            public virtual void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                counter++;
            }

            public virtual System.Object getResult()
            {
                return new java.lang.Integer(counter);
            }

            public _CoreSegmentsAmountCounter(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.counter = 0;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Iterator behind coreSegments; it reads the body's own iterator and skips every entry
	    /// that is not a line.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
	    [com.ms.vjsharp.cor.JavaInterfaces("1;java/util/Iterator;")]
        public class _CoreSegmentsIterator : java.util.Iterator
        {
            /// <summary>
            /// The line found by the last hasNext call, or null once the body is exhausted.
            /// </summary>
            private com.tormera.modules.nlayout.graph.edge.EdgeSegment cur;
            /// <summary>
            /// Null for an empty body, in which case hasNext always answers false.
            /// </summary>
            private java.util.Iterator bodyIterator;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public virtual System.Boolean hasNext()
            {
                // Advancing happens here, not in next, so calling hasNext twice skips a line.
                this.shift();
                return this.cur != null ? true : false;
            }

            public virtual System.Object next()
            {
                // Returns the segment found by the last hasNext without moving on; before any
                // hasNext call it is null.
                return this.cur;
            }

            public virtual void remove()
            {
            }

            /// <summary>
            /// Moves past the current entry and then on to the next LINE_TYPE entry, leaving cur
            /// null at the end of the body.
            /// </summary>
            private void shift()
            {
                if (this.bodyIterator == null)
                {
                    return;
                }

                this.shiftOnce();
                while (this.cur != null)
                {
                    if (this.cur.getType() == LINE_TYPE)
                    {
                        return;
                    }
                    this.shiftOnce();
                }
            }

            private void shiftOnce()
            {
                if (this.bodyIterator.hasNext())
                {
                    this.cur = (com.tormera.modules.nlayout.graph.edge.EdgeSegment) this.bodyIterator.next();
                }
                else
                {
                    this.cur = null;
                }
            }

            public _CoreSegmentsIterator(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.cur = null;
                // Takes the body's iterator once, at construction.
                this.bodyIterator = this.__EdgeBodyWrapper.segments();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Traverser for getCoreSegments that adds each line it is given to its own list; which
	    /// segments reach doAction depends on the inherited checkCondition.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _CoreSegmentsTraverser : EdgeSegmentTraverser
        {
            private java.util.ArrayList coreSegments;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment curSegment)
            {
                if (SimpleEdgeBodyImpl.segmentIsCore(curSegment))
                {
                    this.coreSegments.add(curSegment);
                }
            }

            public override System.Object getResult()
            {
                return this.coreSegments;
            }

            public _CoreSegmentsTraverser(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.coreSegments = new java.util.ArrayList();
            }
        }


	    /// <summary>
	    /// Selects null entries and every non-line segment for the inherited EdgeSegmentRemover
	    /// action used by separateSceleton.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _SceletonSeparator : EdgeSegmentRemover
        {
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public override System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment semgnet)
            {
                if (semgnet != null && SimpleEdgeBodyImpl.segmentIsCore(semgnet))
                {
                    return false;
                }
                return true;
            }

            public _SceletonSeparator(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
            }
        }


	    /// <summary>
	    /// Traverser for getTemplate; it adds the getTemplate result of each segment it is given to
	    /// a new list.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _SegmentTemplateCreator : EdgeSegmentTraverser
        {
            private java.util.ArrayList template;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment curSegment)
            {
                this.template.add(curSegment.getTemplate());
            }

            public override System.Object getResult()
            {
                return this.template;
            }

            public _SegmentTemplateCreator(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.template = new java.util.ArrayList();
            }
        }


	    /// <summary>
	    /// Actor for intersectsWithRectangle; once a segment reports an intersection, go turns
	    /// false and checkCondition rejects the rest.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _IntersectionDetector : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private System.Boolean intersect;
            private System.Boolean go;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.awt.Rectangle rect;
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                return this.go;
            }

            public virtual void doAction(java.util.Iterator segmentsIterator, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null)
                {
                    return;
                }
                System.Boolean __intersect = segment.intersectsWithRectangle(rect);
                // intersect only ever goes from false to true, so one hit decides the result.
                this.intersect = this.intersect || __intersect;
                this.go = !this.intersect;
            }

            public virtual System.Object getResult()
            {
                return new java.lang.Boolean(this.intersect);
            }

            public _IntersectionDetector(SimpleEdgeBodyImpl __EdgeBodyWrapper, java.awt.Rectangle rect)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.rect = rect;
                this.intersect = false;
                this.go = true;
            }

            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Traverser for getBounds that keeps only non-null rectangles.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _EdgeSegmentBoundCreator : EdgeSegmentTraverser
        {
            private java.util.ArrayList bounds;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null)
                {
                    return;
                }
                java.awt.Rectangle __bounds = segment.getBounds();
                if (__bounds != null)
                {
                    bounds.add(__bounds);
                }
            }

            public override System.Object getResult()
            {
                return this.bounds;
            }

            public _EdgeSegmentBoundCreator(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.bounds = new java.util.ArrayList();
            }
        }


	    /// <summary>
	    /// Reviewer for applyParallelTranslation that holds the move vector.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _SegmentTransformer : EdgeSegmentReviewer
        {
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.awt.Point dir;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null)
                {
                    return;
                }
                segment.applyParallelTranslation(dir);
            }

            public _SegmentTransformer(SimpleEdgeBodyImpl __EdgeBodyWrapper, java.awt.Point dir)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.dir = dir;
            }
        }


	    /// <summary>
	    /// Traverser for getStructureCopy; its bodySegments list is new and separate from the outer
	    /// body's field of the same name.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _SegmentCloner : EdgeSegmentTraverser
        {
            private java.util.ArrayList bodySegments;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null)
                {
                    return;
                }
                this.bodySegments.add(segment.getCopy());
            }

            public override System.Object getResult()
            {
                return this.bodySegments;
            }

            public _SegmentCloner(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.bodySegments = new java.util.ArrayList();
            }
        }


	    /// <summary>
	    /// Actor for getSegmentsIncidentToPoint; segIndex counts the valid lines seen, and point is
	    /// the number passed in.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
	    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
        public class _EdgeSegmentTransformer : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private System.Int32 segIndex;
            private java.util.ArrayList resSeg;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly System.Int32 point;
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                // Stops acting once segIndex passes point+1. Example: with point 0 it acts while
                // segIndex is 0 or 1 and stops after the second valid line.
                if (this.segIndex > this.point + 1)
                {
                    return false;
                }
                return true;
            }

            public virtual void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                // Null entries are deleted from the body; only valid lines advance the counter.
                if (segment == null)
                {
                    segments.remove();
                }
                else if (segment.getType() == LINE_TYPE && segment.isValid())
                {
                    this.segIndex++;
                }
            }

            public virtual System.Object getResult()
            {
                return this.resSeg;
            }

            public _EdgeSegmentTransformer(SimpleEdgeBodyImpl __EdgeBodyWrapper, System.Int32 point)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.point = point;
                this.segIndex = 0;
                this.resSeg = new java.util.ArrayList();
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Actor for getLongestLineSegment; curMax starts at -1, so even a line of length 0 is
	    /// taken.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _LongestLineFinder : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine longestLine;
            private System.Int32 curMax;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null || segment.getType() != LINE_TYPE)
                {
                    return false;
                }
                return true;
            }

            public virtual void doAction(java.util.Iterator segmentsIterator, com.tormera.modules.nlayout.graph.edge.EdgeSegment curSegment)
            {
                com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine curLine = (com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine) curSegment;
                // Lengths are compared after doubleToInt, so lines whose lengths convert to the
                // same integer count as equal and the first one stays.
                System.Int32 curSegLength = com.ms.vjsharp.util.Utilities.doubleToInt(curLine.getLength());
                if (curSegLength > this.curMax)
                {
                    this.curMax = curSegLength;
                    this.longestLine = curLine;
                }
            }

            public virtual System.Object getResult()
            {
                return this.longestLine;
            }

            public _LongestLineFinder(SimpleEdgeBodyImpl __EdgeBodyWrapper)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.longestLine = null;
                this.curMax = - 1;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Actor for getFirstCoreSegment and getLastCoreSegment; resSeg holds the latest line it
	    /// acted on.
	    /// </summary>
	    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/EdgeSegmentActor;")]
	    [com.ms.vjsharp.cor.JavaFlags(32)]
	    [com.ms.vjsharp.cor.InnerAttribute]
        public class _FirstLastSegmentFinder : com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor
        {
            private com.tormera.modules.nlayout.graph.edge.EdgeSegment resSeg;
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly System.Boolean firstSegmentIsRequired;
            /// <summary>
            /// In first mode the actor closes once it holds a line; in last mode it stays open to
            /// the end.
            /// </summary>
            public virtual System.Boolean checkCondition(com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (this.firstSegmentIsRequired)
                {
                    return this.resSeg == null;
                }
                return true;
            }

            public virtual void doAction(java.util.Iterator segmentsIterator, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment == null)
                {
                    // Null entries are deleted from the body and are not treated as lines.
                    segmentsIterator.remove();
                    return;
                }
                if (SimpleEdgeBodyImpl.segmentIsCore(segment))
                {
                    this.resSeg = segment;
                }
            }

            public virtual System.Object getResult()
            {
                return this.resSeg;
            }

            public _FirstLastSegmentFinder(SimpleEdgeBodyImpl __EdgeBodyWrapper, System.Boolean firstSegmentIsRequired)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.firstSegmentIsRequired = firstSegmentIsRequired;
                this.resSeg = null;
            }

            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            [com.ms.vjsharp.cor.JavaFlags(4227076)]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }

            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }


	    /// <summary>
	    /// Reviewer for paint that holds the Graphics to draw on.
	    /// </summary>
	    [com.ms.vjsharp.cor.InnerAttribute]
	    [com.ms.vjsharp.cor.JavaFlags(32)]
        public class _TraversalPainter : EdgeSegmentReviewer
        {
            private SimpleEdgeBodyImpl __EdgeBodyWrapper;
            [com.ms.vjsharp.cor.JavaFlags(16)]
            public readonly java.awt.Graphics g;
            public override void doAction(java.util.Iterator segments, com.tormera.modules.nlayout.graph.edge.EdgeSegment segment)
            {
                if (segment != null)
                {
                    com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentImpl segImpl = (com.tormera.modules.impl.nlayout.graph.edge.EdgeSegmentImpl) segment;
                    segImpl.paint(g);
                }
            }

            public _TraversalPainter(SimpleEdgeBodyImpl __EdgeBodyWrapper, java.awt.Graphics g)
            {
                this.__EdgeBodyWrapper = __EdgeBodyWrapper;
                com.ms.vjsharp.lang.ObjectImpl.getClass(__EdgeBodyWrapper);
                this.g = g;
            }
        }
	}
}
