/*
 * Assigns each vertex of a layout graph an integer level along its vertical edges, with the
 * orientation deciding which link direction leads to a parent. assignLevels sets vertical cycles
 * aside and gives parentless vertices level 0, each child going one level further. It then groups
 * vertices joined by one-level vertical links into numbered components and moves components, and
 * optionally single vertices, within shift bounds picked by a link-length penalty. All steps share
 * the vertex arrays, the minLevel and maxLevel range, and the shift and penalty scratch fields, so
 * each bounds call must come before the penalty and best-shift calls that read its results.
 */
using com.ms.vjsharp.cor;
using java.lang;
using com.tormera.modules.impl.nlayout.alg.legacy;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	
	
	/// <summary> Class encapsulates the features of separating a graph vertices into parts 
	/// (levels) along the graph orientation direction. 
	/// </summary>
	public partial class LevelsAssigner
	{
		[JavaFlags(4)]
		public Vertex[] myVertices;
		[JavaFlags(4)]
		public Optioner myOptioner;
		
		[JavaFlags(4)]
		public Edge[] myEdges;
		
		private VerticalCyclesManager cyclesManager = new VerticalCyclesManager();
		
		// real number of levels, must be assigned just before return from assignLevels()
		private int levelCount = - 1;
		
		// orientation-sensitive inheritance directions
		[JavaFlags(4)]
		public bool inverseInheritances = false;
		
		// minimum level computed
		[JavaFlags(4)]
		public int minLevel;
		
		// maximum level computed
		[JavaFlags(4)]
		public int maxLevel;
		
		/// <summary>
		/// Stays -1 until step2 numbers the components from 1 up to this count.
		/// </summary>
		[JavaFlags(4)]
		public int oneSpanComponentCount = - 1;
		
		/// <summary>
		/// Lowest and highest level shift allowed for the component or vertex now being placed, set
		/// by a bounds method and then read by the penalty and best-shift methods.
		/// </summary>
		[JavaFlags(4)]
		public int minShift;
		
		[JavaFlags(4)]
		public int maxShift;
		
		/// <summary>
		/// Both arrays are indexed by shift minus minShift: linkCounts holds how many links have
		/// each level difference, and penalties holds the extra cost of each shift.
		/// </summary>
		[JavaFlags(4)]
		public int[] linkCounts = null;
		
		[JavaFlags(4)]
		public int[] penalties = null;
		
		public LevelsAssigner(Optioner optioner)
		{
			myVertices = null;
			myEdges = null;
			myOptioner = optioner;
			// Orientations 2 and 4 flip the sign of iDirected that marks a parent link, and every
			// direction test below checks this flag.
			switch (myOptioner.orientation)
			{
				
				case 2:
				case 4:
					inverseInheritances = true;
					break;
				
				default:
					inverseInheritances = false;
					break;
				
			}
		}
		
		
		/// <summary> Main method for assigning levels to graph verices 
		/// </summary>
		public virtual void  assignLevels(Vertex[] vertices, Edge[] edges)
		{
			// Cycles are set aside first because step1 keeps propagating levels along vertical
			// links until a pass assigns nothing, which would not end while a directed vertical
			// cycle remained.
			myVertices = vertices;
			myEdges = edges;
			cyclesManager.removeVerticalCycles(myVertices, myEdges);
			step1_AssignRawLevels();
			step2_FindOneSpanComponents();
			step3_ReorderBadOneSpanComponents();
			if (myOptioner.fineTuneLevels)
			{
				step4_FineTuneLevels();
			}
			// adjustLevels runs after every move, so gaps left by shifted components or vertices
			// are closed before the cycles are restored.
			adjustLevels();
			cyclesManager.restoreVerticalCycles();
		}
		
		[JavaFlags(17)]
		public int getLevelCount()
		{
			// Returns -1 until adjustLevels has run.
			return levelCount;
		}
		
		[JavaFlags(18)]
		private void  step1_AssignRawLevels()
		{
			int i, k;
			Link[] links;
			// first, assign zero level to 
			// all nodes without parents (straight inheritance)
			for (i = 0; i < myVertices.Length; i++)
			{
				links = myVertices[i].myLinks;
				for (k = 0; k < links.Length; k++)
				{
					if (links[k].myEdge.isVertical())
					{
						if (inverseInheritances?links[k].iDirected < 0:links[k].iDirected > 0)
						{
							break;
						}
					}
				}
				// k reaches links.Length only if no vertical parent link broke the loop, so such
				// roots get level 0 and every other vertex gets -1 until it is reached.
				myVertices[i].level = (k == links.Length)?0:- 1;
			}
			// then assign all other levels
			int done = 1;
			int currentLevel = 0;
			while (done > 0)
			{
				done = 0;
				for (int nodeno = 0; nodeno < myVertices.Length; nodeno++)
				{
					// Each pass walks only the current level and places its vertical children one
					// level further. A vertex reached again later is overwritten, so it ends one
					// level after its deepest parent.
					if (myVertices[nodeno].level == currentLevel)
					{
						Link[] links1 = myVertices[nodeno].myLinks;
						for (int link = 0; link < links1.Length; link++)
						{
							if (links1[link].myEdge.isVertical())
							{
								if (inverseInheritances?links1[link].iDirected > 0:links1[link].iDirected < 0)
								{
									links1[link].myVertex.level = currentLevel + 1;
									done++;
								}
							}
						}
					}
				}
				currentLevel++;
			}
			minLevel = 0;
			// The last pass found nothing on currentLevel - 1, so the deepest used level is one
			// less than that. For example, with levels 0 to 2 used, the loop stops with
			// currentLevel 3 and maxLevel becomes 2.
			maxLevel = currentLevel - 1;
		}
		
		
		[JavaFlags(20)]
		public void  adjustLevels()
		{
			int realLevel = 0;
			for (int level = minLevel; level <= maxLevel; level++)
			{
				int nodesOnLevel = 0;
				for (int vertex = 0; vertex < myVertices.Length; vertex++)
				{
					Vertex vertex1 = myVertices[vertex];
					if (vertex1.level == level)
					{
						// Occupied levels are first renamed to values above maxLevel, so the outer
						// loop, which stops at maxLevel, never matches a renamed vertex again.
						// Empty levels do not advance realLevel.
						vertex1.level = maxLevel + 1 + realLevel;
						nodesOnLevel++;
					}
				}
				if (nodesOnLevel > 0)
				{
					realLevel++;
				}
			}
			for (int nodeno = 0; nodeno < myVertices.Length; nodeno++)
			{
				// Subtracting the offset gives consecutive levels from 0. For example, levels {-1,
				// 0, 2} with minLevel -1 and maxLevel 2 become 3, 4 and 5, and then 0, 1 and 2,
				// with levelCount 3.
				myVertices[nodeno].level = myVertices[nodeno].level - (maxLevel + 1);
			}
			levelCount = realLevel; // real number of levels for this layout
		}
		
		[JavaFlags(18)]
		private void  step2_FindOneSpanComponents()
		{
			int i, currentComponent;
			for (i = 0; i < myVertices.Length; i++)
			{
				// 0 marks a vertex that is not yet in a component, so component numbers start at
				// 1.
				myVertices[i].myOneSpanComponent = 0;
			}
			currentComponent = 0;
			for (i = 0; i < myVertices.Length; i++)
			{
				if (myVertices[i].myOneSpanComponent == 0)
				{
					expandOneSpanComponent(++currentComponent, myVertices[i]);
				}
			}
			oneSpanComponentCount = currentComponent;
		}
		
		[JavaFlags(18)]
		private void  expandOneSpanComponent(int componentNo, Vertex vertex)
		{
			vertex.myOneSpanComponent = componentNo;
			Link[] links = vertex.myLinks;
			for (int link = 0; link < links.Length; link++)
			{
				// Only vertical links whose ends differ by exactly one level join a component. The
				// recursion depth grows with the size of the component.
				if (links[link].myEdge.isVertical() && Math.abs(vertex.level - links[link].myVertex.level) == 1 && links[link].myVertex.myOneSpanComponent == 0)
				{
					expandOneSpanComponent(componentNo, links[link].myVertex);
				}
			}
		}
		
		[JavaFlags(18)]
		private void  step3_ReorderBadOneSpanComponents()
		{
			int i, k;
			int[] holeCounts, componentNos;
			// first - compute node count for each 
			// one-span component
			holeCounts = new int[oneSpanComponentCount];
			componentNos = new int[oneSpanComponentCount];
			for (i = 1; i <= oneSpanComponentCount; i++)
			{
				holeCounts[i - 1] = 0;
				componentNos[i - 1] = i;
			}
			for (k = 0; k < myVertices.Length; k++)
			{
				// Components are numbered from 1, so component n is counted at index n - 1.
				holeCounts[myVertices[k].myOneSpanComponent - 1] = holeCounts[myVertices[k].myOneSpanComponent - 1] + 1;
			}
			// sort by vertex count
			Service.sortBiIntArray(holeCounts, componentNos);
			// now process all one-span components except the last one
			for (k = 0; k < oneSpanComponentCount - 1; k++)
			{
				// search the best location for current component
				int currentComponent = componentNos[k];
				// The last entry in the order left by sortBiIntArray is never moved. Each other
				// component gets its bounds, then its best shift within them, and then the shift
				// is applied.
				computeBoundsForOneSpanComponent(currentComponent);
				int shift = bestOneSpanComponentShift(currentComponent);
				shiftOneSpanComponent(currentComponent, shift);
			}
		}
		
		[JavaFlags(18)]
		private void  step4_FineTuneLevels()
		{
			int level, maxLevel0;
			// first, move all vertices to wrong levels
			for (maxLevel0 = maxLevel, level = minLevel; level <= maxLevel0; level++)
			{
				for (int vertex = 0; vertex < myVertices.Length; vertex++)
				{
					Vertex vertex1 = myVertices[vertex];
					if (vertex1.level == level)
					{
						// Int32.MinValue marks a vertex as unplaced, and the bounds and penalty
						// methods skip neighbours carrying it.
						vertex1.level = System.Int32.MinValue;
					}
				}
				// second pass - determine level for each vertex
				for (int vertex = 0; vertex < myVertices.Length; vertex++)
				{
					Vertex vertex1 = myVertices[vertex];
					if (vertex1.level != System.Int32.MinValue)
					{
						continue;
					}
					// Each vertex is put back on its old level and then moved by the best shift
					// its placed neighbours allow. maxLevel0 keeps the sweep to the original
					// levels even when shifts widen the range.
					vertex1.level = level;
					calculateNodeLevelShiftBounds(vertex1);
					int shift = getOptimumNodeLevelShift(vertex1);
					if (shift != 0)
					{
						int dummyLevel = vertex1.level;
						dummyLevel += shift;
						vertex1.level = dummyLevel;
						minLevel = Math.min(minLevel, dummyLevel);
						maxLevel = Math.max(maxLevel, dummyLevel);
					}
				}
			}
			// fine tune all other vertices
			bool doit = true;
			// Re-evaluates every vertex against all its neighbours, none of them now unplaced, and
			// extends minLevel and maxLevel for any vertex moved.
			while (doit)
			{
				doit = false;
				for (int vertex = 0; vertex < myVertices.Length; vertex++)
				{
					Vertex vertex1 = myVertices[vertex];
					calculateNodeLevelShiftBounds(vertex1);
					int shift = getOptimumNodeLevelShift(vertex1);
					if (shift != 0)
					{
						int dummyLevel = vertex1.level;
						dummyLevel += shift;
						vertex1.level = dummyLevel;
						minLevel = Math.min(minLevel, dummyLevel);
						maxLevel = Math.max(maxLevel, dummyLevel);
					}
				}
			}
		}
		
		[JavaFlags(18)]
		private int bestOneSpanComponentShift(int oneSpanComponent)
		{
			// An empty range gives no move, and a range of one value is taken without scoring.
			if (minShift > maxShift)
			{
				return 0;
			}
			if (minShift == maxShift)
			{
				return minShift;
			}
			
			resetCountersAndPenalties();
			
			for (int vertex = 0; vertex < myVertices.Length; vertex++)
			{
				if (myVertices[vertex].myOneSpanComponent == oneSpanComponent)
				{
					Vertex vertex1 = myVertices[vertex];
					for (int l = 0; l < myVertices[vertex].myLinks.Length; l++)
					{
						Link link = myVertices[vertex].myLinks[l];
						// Only links leaving the component are scored, because links inside the
						// component move along with it.
						if (link.myVertex.myOneSpanComponent != oneSpanComponent)
						{
							calculatePenaltiesForLink(vertex1, link);
						}
					}
				}
			}
			
			return findBestShiftValue();
		}
		
		[JavaFlags(20)]
		public int getOptimumNodeLevelShift(Vertex vertex)
		{
			if (minShift > maxShift)
			{
				return 0;
			}
			if (minShift == maxShift)
			{
				return minShift;
			}
			
			resetCountersAndPenalties();
			
			int l;
			for (l = 0; l < vertex.myLinks.Length; l++)
			{
				Link link = vertex.myLinks[l];
				Vertex vertex1 = link.myVertex;
				// Self-loops and unplaced neighbours are not scored. Unlike the bounds, the
				// penalties also count non-vertical links.
				if (vertex1 == vertex)
				{
					continue;
				}
				if (vertex1.level == System.Int32.MinValue)
				{
					continue;
				}
				calculatePenaltiesForLink(vertex, link);
			}
			
			return findBestShiftValue();
		}
		
		[JavaFlags(18)]
		private void  resetCountersAndPenalties()
		{
			// The arrays are rebuilt for every call with one slot per allowed shift. Callers only
			// reach this point when minShift < maxShift, so at least two slots exist.
			int i = maxShift - minShift + 1;
			if (i < 0)
				throw new NegativeArraySizeException();
			linkCounts = new int[i];
			for (int k = 0; k < linkCounts.Length; k++)
			{
				linkCounts[k] = 0;
			}
			i = maxShift - minShift + 1;
			if (i < 0)
				throw new NegativeArraySizeException();
			penalties = new int[i];
			for (int k = 0; k < penalties.Length; k++)
			{
				penalties[k] = 0;
			}
		}
		
		[JavaFlags(18)]
		private void  calculatePenaltiesForLink(Vertex firstVertex, Link link)
		{
			Vertex secondVertex = link.myVertex;
			// dlevel is the level difference across the link, clamped into the allowed shift
			// range. Only an unclamped difference gets the smartLevels penalty: one, plus each
			// neighbour of either end that lies on the second vertex's level, leaving out the two
			// ends themselves.
			int dlevel = secondVertex.level - firstVertex.level;
			if (dlevel < minShift)
			{
				dlevel = minShift;
			}
			else if (dlevel > maxShift)
			{
				dlevel = maxShift;
			}
			else if (myOptioner.smartLevels)
			{
				int backlinksFirst = 0;
				int l;
				for (l = 0; l < firstVertex.myLinks.Length; l++)
				{
					Vertex vertex1 = firstVertex.myLinks[l].myVertex;
					if (vertex1.level == secondVertex.level && vertex1 != secondVertex && vertex1 != firstVertex)
					{
						backlinksFirst++;
					}
				}
				int backlinksSecond = 0;
				for (l = 0; l < secondVertex.myLinks.Length; l++)
				{
					Vertex vertex1 = secondVertex.myLinks[l].myVertex;
					if (vertex1.level == secondVertex.level && vertex1 != secondVertex && vertex1 != firstVertex)
					{
						backlinksSecond++;
					}
				}
				penalties[dlevel - minShift] = penalties[dlevel - minShift] + (backlinksFirst + backlinksSecond + 1);
			}
			linkCounts[dlevel - minShift] = linkCounts[dlevel - minShift] + 1;
		}
		
		[JavaFlags(18)]
		private int findBestShiftValue()
		{
			int bestShift = maxShift + 1;
			int minPenalty = System.Int32.MaxValue;
			for (int shift = minShift; shift <= maxShift; shift++)
			{
				int currentPenalty = penalties[shift - minShift];
				for (int i = minShift; i <= maxShift; i++)
				{
					// The cost of a shift is its penalty plus twice each link count times the
					// distance from that link's difference to the shift. The inner loop stops once
					// the cost exceeds the best so far, since that shift can no longer win.
					currentPenalty += 2 * linkCounts[i - minShift] * Math.abs(i - shift);
					if (currentPenalty > minPenalty)
					{
						break;
					}
				}
				if (currentPenalty < minPenalty)
				{
					minPenalty = currentPenalty;
					bestShift = shift;
				}
				else if (currentPenalty == minPenalty && Math.abs(shift) >= Math.abs(bestShift))
				{
					bestShift = shift;
				}
			}
			return bestShift;
		}
		
		[JavaFlags(18)]
		private void  computeBoundsForOneSpanComponent(int oneSpanComponent)
		{
			// 1) compute minimum and maximum level for the component
			int minLevel1 = this.minLevel;
			int maxLevel1 = this.maxLevel;
			for (int vertex = 0; vertex < myVertices.Length; vertex++)
			{
				if (myVertices[vertex].myOneSpanComponent == oneSpanComponent)
				{
					int level = myVertices[vertex].level;
					minLevel = Math.min(minLevel1, level);
					maxLevel = Math.max(maxLevel1, level);
				}
			}
			
			// 2) determine the shift in which the component will have no 
			// vertices in hole between minimum and maximum level
			minShift = minLevel - maxLevel1 - 1;
			// The range starts wide enough to take the component one level past either end of the
			// occupied levels.
			maxShift = maxLevel - minLevel1 + 1;
			
			// 3) refine shift using links to the parts which are not in the 
			// component.
			for (int vertex = 0; vertex < myVertices.Length; vertex++)
			{
				if (myVertices[vertex].myOneSpanComponent == oneSpanComponent)
				{
					int vertexLevel = myVertices[vertex].level;
					for (int l = 0; l < myVertices[vertex].myLinks.Length; l++)
					{
						Link link = myVertices[vertex].myLinks[l];
						if (link.myEdge.isVertical())
						{
							Vertex otherVertex = link.myVertex;
							if (otherVertex.myOneSpanComponent != oneSpanComponent)
							{
								// A vertical link to a child outside the component caps the shift,
								// and a link to a parent raises its floor, so at least one level
								// stays between the two ends. For example, a vertex at level 2
								// with a child at 5 and a parent at 0 allows shifts from -1 to 2.
								if (link.iDirected < 0 && !inverseInheritances || link.iDirected > 0 && inverseInheritances)
								{
									maxShift = Math.min(maxShift, otherVertex.level - vertexLevel - 1);
								}
								else
								{
									minShift = Math.max(minShift, otherVertex.level - vertexLevel + 1);
								}
							}
						}
					}
				}
			}
		}
		
		[JavaFlags(20)]
		public void  calculateNodeLevelShiftBounds(Vertex vertex)
		{
			int vertexLevel = vertex.level;
			// This is the same rule as the component bounds, applied to a single vertex and
			// skipping unplaced neighbours.
			minShift = minLevel - vertexLevel - 1;
			maxShift = maxLevel - vertexLevel + 1;
			int l;
			for (l = 0; l < vertex.myLinks.Length; l++)
			{
				Link link = vertex.myLinks[l];
				
				if (link.myEdge.isVertical())
				{
					Vertex otherVertex = link.myVertex;
					if (otherVertex.level == System.Int32.MinValue)
					{
						continue;
					}
					if (link.iDirected < 0 && !inverseInheritances || link.iDirected > 0 && inverseInheritances)
					{
						maxShift = Math.min(maxShift, otherVertex.level - vertexLevel - 1);
					}
					else
					{
						minShift = Math.max(minShift, otherVertex.level - vertexLevel + 1);
					}
				}
			}
		}
		
		[JavaFlags(18)]
		private void  shiftOneSpanComponent(int oneSpanComponent, int shift)
		{
			// A zero shift leaves every level as it is. Otherwise every vertex of the component
			// moves by the same amount, and the level range is widened to fit.
			if (shift == 0)
			{
				return;
			}
			for (int vertex = 0; vertex < myVertices.Length; vertex++)
			{
				if (myVertices[vertex].myOneSpanComponent == oneSpanComponent)
				{
					int dummyLevel = myVertices[vertex].level;
					dummyLevel += shift;
					myVertices[vertex].level = dummyLevel;
					minLevel = Math.min(minLevel, dummyLevel);
					maxLevel = Math.max(maxLevel, dummyLevel);
				}
			}
		}
	}
}
