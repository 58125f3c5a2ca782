/*
 * Assigns horizontal positions to vertices already split into level rows; their bottoms must
 * already be set, because the level starts are read from the previous row's bottoms. assignXCoords
 * runs four steps in order: it works out a start abscissa for each level from the right bound,
 * labels vertices connected across levels as components, packs each row to the left, then runs
 * repeated down and up sweeps. The sweeps pull vertex groups toward the centres of their
 * neighbours on adjacent levels and slide whole components toward the side with more same-level
 * links. normalize re-anchors the layout to levelStartX after each change and, when paging is on,
 * paginates again; the balancing methods share their running group and sums through fields.
 */
using java.lang;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/**
	 * Vertices' abscissa assigner.
	 */
	public sealed class XCoordsAssigner
	{
		private Optioner optioner;
		private Vertex[] allVertices;
		private Vertex[][] layers;
		private RightBound rightBound;
		/// <summary>
		/// Minimum left edge of each level, counting the first vertex's leftExt; first taken from
		/// the right bound, then reset after the initial placement to where normalize and paging
		/// left each row.
		/// </summary>
		private int[] levelStartX;
		private Paging paging;
		/// <summary>
		/// Number of labels given out by markVerticalComponents; labels run from 1 to
		/// componentCount, and 0 means not yet labelled.
		/// </summary>
		private int componentCount;
		/// <summary>
		/// Working state shared by balanceLevel, balanceVertex and shiftGroup. direction -1 looks
		/// at level - 1, 1 at level + 1 and 0 at both. groupFirst..groupLast is the run of row
		/// positions moving together and is empty while groupFirst &gt; groupLast. shiftSum and
		/// neighbourCount add up the centre offsets of the group's neighbours.
		/// </summary>
		private int currentLevel;
		private int direction;
		private int groupFirst;
		private int groupLast;
		private int shiftSum;
		private int neighbourCount;
	
		/**
		 * Public constructor.
		 * @param optioner user and default options keeper.
		 */
		public XCoordsAssigner(Optioner optioner)
		{
			allVertices = null;
			layers = null;
			rightBound = null;
			levelStartX = null;
			paging = null;
			componentCount = 0;
			currentLevel = -1;
			this.optioner = optioner;
			// Paging stays null unless pagingFlag is set, and every use of it is guarded by the
			// same flag.
			if (this.optioner.pagingFlag)
			{
				paging = new Paging(this.optioner);
			}
		}
		/**
		 * Assigns abscissae to vertices.
		 * @param vertices vertices array.
		 * @param edges edges array.
		 * @param levels the 2D array of vertices.
		 * @param startX minimal abscissa with bounds.
		 */
		public void assignXCoords(Vertex[] vertices, Edge[] edges, Vertex[][] levels, RightBound startX)
		{
			allVertices = vertices;
			layers = levels;
			rightBound = startX;
			// Order matters: placeInitially needs levelStartX, and improvePositions needs the
			// component labels.
			computeLevelStarts();
			markVerticalComponents();
			placeInitially();
			improvePositions();
		}
		/**
		 * Returns length of horizontal space which should be separate two vertices.
		 * @param v1 left vertex.
		 * @param v2 right vertex.
		 * @return minimal value of space between the specified vertices.
		 */
		public int getNodesHSpace(Vertex v1, Vertex v2)
		{
			// Only two vertices side by side in one row, with v2 directly right of v1, are
			// accepted; anything else throws XCAS001.
			if (v1.level != v2.level || v2.absPos != v1.absPos + 1)
			{
				throw new RuntimeException("XCAS001");
			}
			int space;
			// Two dummies use nDummiesSpaceH, exactly one dummy uses nDummySpaceH, and two real
			// vertices use nSpaceH.
			if (v1.isDummy)
			{
				space = !v2.isDummy ? optioner.nDummySpaceH : optioner.nDummiesSpaceH;
			}
			else
			{
				if (v2.isDummy)
				{
					space = optioner.nDummySpaceH;
				}
				else
				{
					space = optioner.nSpaceH;
				}
			}
			// Example: two real vertices with nSpaceH 10, v1 extensions 2 and 3 and v2.leftExt 4
			// need 19 between v1's right edge and v2's body.
			return space + v1.rightExt + v1.rightMediumExt + v2.leftExt;
		}
		private void placeInitially()
		{
			for (int level = 0; level < layers.Length; level++)
			{
				Vertex[] row = layers[level];
				if (row.Length > 0)
				{
					// The first body starts leftExt past the level start, and each later body sits
					// the required spacing after the previous right edge.
					row[0].setX(levelStartX[level] + row[0].leftExt);
				}
				for (int j = 1; j < row.Length; j++)
				{
					Vertex current = row[j];
					Vertex previous = row[j - 1];
					current.setX(previous.getRight() + getNodesHSpace(previous, current));
				}
			}
			// normalize may shift everything and paginate, so level starts are read again from the
			// first vertices afterwards; later normalize calls measure offsets against these
			// values.
			normalize(-1);
			for (int level = 0; level < layers.Length; level++)
			{
				Vertex[] row = layers[level];
				if (row.Length >= 1)
				{
					Vertex first = row[0];
					levelStartX[level] = first.getLeft() - first.leftExt;
				}
			}
		}
	
		private void improvePositions()
		{
			int phase1 = optioner.nXCoordsPhase1Iterations;
			int phase2 = optioner.nXCoordsPhase2Iterations;
			// Phase-one iterations balance against one side only (level - 1 on the downward sweep,
			// level + 1 on the upward sweep); phase-two iterations use both adjacent levels.
			for (int iteration = 0; iteration < phase1 + phase2; iteration++)
			{
				// The downward sweep starts at level 1 and the upward one at the second-to-last
				// level, because in phase one the first and last level have no level on the side
				// being looked at.
				for (int level = 1; level < layers.Length; level++)
				{
					balanceLevel(level, iteration < phase1 ? -1 : 0);
					normalize(level);
				}
				alignComponents();
				for (int level = layers.Length - 2; level >= 0; level += -1)
				{
					balanceLevel(level, iteration < phase1 ? 1 : 0);
					normalize(level);
				}
				alignComponents();
			}
		}
	
		private void balanceLevel(int level, int direction)
		{
			currentLevel = level;
			this.direction = direction;
			Vertex[] row = layers[level];
			// Vertices are visited right to left, each starting a fresh group with fresh sums; a
			// group grows only when it runs into a neighbour in the row.
			for (int k = row.Length - 1; k >= 0; k += -1)
			{
				shiftSum = 0;
				neighbourCount = 0;
				groupFirst = 0;
				groupLast = -1;
				balanceVertex(row[k]);
			}
		}
	
		private void balanceVertex(Vertex vertex)
		{
			Vertex[] row = layers[currentLevel];
			int position = vertex.absPos;
			if (groupFirst > groupLast)
			{
				groupFirst = groupLast = position;
			}
			else
			{
				groupFirst = Math.min(groupFirst, position);
				groupLast = Math.max(groupLast, position);
			}
			foreach (Link link in vertex.myLinks)
			{
				Vertex neighbour = link.myVertex;
				// direction 0 passes both tests, so neighbours on both adjacent levels count.
				if (direction >= 0 && neighbour.level == currentLevel + 1 || direction <= 0 && neighbour.level == currentLevel - 1)
				{
					// Half the difference of the edge sums is the difference of the centres: a
					// neighbour centred at 50 and a vertex centred at 40 add 10.
					shiftSum += (neighbour.getLeft() + neighbour.getRight() - vertex.getLeft() - vertex.getRight()) / 2;
					neighbourCount++;
				}
			}
			// A group with no counted neighbour stays where it is.
			if (neighbourCount == 0)
			{
				return;
			}
			// Integer division truncates toward zero, so an average offset below one unit gives no
			// move.
			int shift = shiftSum / neighbourCount;
			if (shift > 0)
			{
				if (groupLast < row.Length - 1)
				{
					Vertex last = row[groupLast];
					Vertex next = row[groupLast + 1];
					// This is the free room past the minimum spacing to the next vertex. When the
					// wanted shift is larger, the group moves only that far, takes in the next
					// vertex and averages again with that vertex's neighbours added. Example:
					// shift 10 with room 4 moves the group 4, then the larger group averages
					// again.
					int gap = next.getLeft() - last.getRight();
					gap -= getNodesHSpace(last, next);
					if (gap < shift)
					{
						shiftGroup(gap);
						balanceVertex(next);
						return;
					}
				}
			}
			else
			{
				if (shift < 0 && groupFirst > 0)
				{
					Vertex first = row[groupFirst];
					Vertex previous = row[groupFirst - 1];
					// Mirror case for a shift to the left, measured against the previous vertex.
					int gap = first.getLeft() - previous.getRight();
					gap -= getNodesHSpace(previous, first);
					if (gap < -shift)
					{
						shiftGroup(-gap);
						balanceVertex(previous);
						return;
					}
				}
			}
			// Reached when the shift fits in the free room, or when the group is at the row end on
			// the side it moves toward.
			shiftGroup(shift);
		}
	
		private void shiftGroup(int shift)
		{
			if (shift == 0)
			{
				return;
			}
			Vertex[] row = layers[currentLevel];
			for (int j = groupFirst; j <= groupLast; j++)
			{
				Vertex vertex = row[j];
				vertex.setX(vertex.getLeft() + shift);
			}
			// Each counted neighbour's offset drops by the shift, so the sum drops by shift times
			// count: a sum of 20 over 2 neighbours becomes 12 after a shift of 4.
			shiftSum -= shift * neighbourCount;
		}
	
		private void normalize(int level)
		{
			// Moves every vertex by the smallest offset of any non-empty row's first box from its
			// level start. Before paging, no row then starts left of its start and at least one
			// starts on it. Example: offsets 5, 3 and 8 become 2, 0 and 5.
			int minOffset = 2147483647;
			for (int j = 0; j < layers.Length; j++)
			{
				Vertex[] row = layers[j];
				if (row.Length != 0)
				{
					Vertex first = row[0];
					int start = levelStartX[j];
					int offset = first.getLeft() - first.leftExt - start;
					minOffset = Math.min(minOffset, offset);
				}
			}
			if (minOffset != 0)
			{
				for (int o = 0; o < layers.Length; o++)
				{
					foreach (Vertex vertex in layers[o])
					{
						vertex.setX(vertex.getLeft() - minOffset);
					}
				}
				// After a global shift every level is paginated; otherwise only the given level
				// is, or all levels when level is negative.
				if (optioner.pagingFlag)
				{
					for (int v = 0; v < layers.Length; v++)
					{
						paginateLevel(v);
					}
				}
			}
			else
			{
				if (optioner.pagingFlag)
				{
					if (level >= 0)
					{
						paginateLevel(level);
					}
					else
					{
						for (int w = 0; w < layers.Length; w++)
						{
							paginateLevel(w);
						}
					}
				}
			}
		}
	
		private void paginateLevel(int level)
		{
			Vertex[] row = layers[level];
			for (int j = 0; j < row.Length; j++)
			{
				Vertex vertex = row[j];
				int minLeft;
				if (j == 0)
				{
					// The first box may not start left of optioner.startX, nor left of the level
					// start adjusted by the two component spacings. Each later box may not start
					// before the previous right edge plus the required spacing, and that previous
					// vertex is already paginated because the row is walked left to right.
					minLeft = Math.max(optioner.startX, levelStartX[level] - optioner.nComponentsSpace + optioner.nMinComponentsSpace);
				}
				else
				{
					Vertex previous = row[j - 1];
					minLeft = previous.getRight() + getNodesHSpace(previous, vertex) - vertex.leftExt;
				}
				int left = vertex.getLeft() - vertex.leftExt;
				int width = vertex.getWidth() + vertex.leftExt + vertex.rightExt;
				// Pagination works on the box including both side extensions, so leftExt is added
				// back to get the body position.
				left = paging.paginate(left, width, minLeft, 2147483647, false);
				vertex.setX(left + vertex.leftExt);
			}
		}
	
		private void markVerticalComponents()
		{
			// Labels are cleared first; then each still-unlabelled vertex, in array order, seeds a
			// new label starting at 1.
			for (int j = 0; j < allVertices.Length; j++)
			{
				allVertices[j].myVerticalComponent = 0;
			}
			int i = 0;
			int count = 0;
			while (i < allVertices.Length)
			{
				if (allVertices[i].myVerticalComponent == 0)
				{
					markComponent(++count, allVertices[i]);
				}
				i++;
			}
			componentCount = count;
		}
	
		private void markComponent(int component, Vertex vertex)
		{
			// Depth-first marking follows only links to other levels, so vertices joined only by
			// same-level links can get different labels; recursion depth grows with the size of
			// the component.
			vertex.myVerticalComponent = component;
			Link[] links = vertex.myLinks;
			for (int k = 0; k < links.Length; k++)
			{
				if (vertex.level != links[k].myVertex.level && links[k].myVertex.myVerticalComponent == 0)
				{
					markComponent(component, links[k].myVertex);
				}
			}
		}
		private void alignComponents()
		{
			// With one component nothing can move; component 1 is never moved, because each pass
			// starts at 2.
			if (componentCount == 1)
			{
				return;
			}
			bool moved = true;
			// Passes repeat until one ends with moved false.
			while (moved)
			{
				moved = false;
				for (int i = 2; i <= componentCount; i++)
				{
					moved = alignComponent(i);
				}
			}
			normalize(-1);
		}
	
		private bool alignComponent(int component)
		{
			// leftLimit and rightLimit bound the shifts that keep the required spacing to
			// neighbours from other components. leftLimit is the largest, usually negative, room
			// on the left, and rightLimit the smallest room on the right. The int extremes mean no
			// bound on a side with no such neighbour.
			int leftLimit = -2147483648;
			int rightLimit = 2147483647;
			int leftLinks = 0;
			int rightLinks = 0;
			for (int m = 0; m < allVertices.Length; m++)
			{
				Vertex vertex = allVertices[m];
				if (vertex.myVerticalComponent == component)
				{
					int level = vertex.level;
					Vertex[] row = layers[level];
					int position = vertex.absPos;
					if (position > 0)
					{
						Vertex previous = row[position - 1];
						if (previous.myVerticalComponent != component)
						{
							leftLimit = Math.max(leftLimit, previous.getRight() + getNodesHSpace(previous, vertex) - vertex.getLeft());
						}
					}
					if (position < row.Length - 1)
					{
						Vertex next = row[position + 1];
						if (next.myVerticalComponent != component)
						{
							rightLimit = Math.min(rightLimit, next.getLeft() - getNodesHSpace(vertex, next) - vertex.getRight());
						}
					}
					foreach (Link link in vertex.myLinks)
					{
						Vertex linked = link.myVertex;
						if (linked.level == level && linked.myVerticalComponent != component)
						{
							if (linked.absPos < position)
							{
								leftLinks++;
							}
							else
							{
								rightLinks++;
							}
						}
					}
				}
			}
			// A positive leftLimit or a negative rightLimit means a neighbour from another
			// component already sits too close, and XCAS002 is thrown.
			if (leftLimit > 0 || rightLimit < 0)
			{
				throw new RuntimeException("XCAS002");
			}
			int shift;
			// The component slides all the way to the bound on the side with more same-level links
			// to other components, and a tie leaves it in place. Example: leftLinks 2, rightLinks
			// 1 and leftLimit -6 move it 6 to the left.
			if (leftLinks > rightLinks)
			{
				shift = leftLimit;
			}
			else
			{
				if (rightLinks > leftLinks)
				{
					shift = rightLimit;
				}
				else
				{
					shift = 0;
				}
			}
			if (shift == 0)
			{
				return false;
			}
			for (int at = 0; at < allVertices.Length; at++)
			{
				Vertex vertex = allVertices[at];
				if (vertex.myVerticalComponent == component)
				{
					vertex.setX(vertex.getLeft() + shift);
				}
			}
			return true;
		}
	
		private void computeLevelStarts()
		{
			int count = layers.Length;
			levelStartX = new int[count];
			// Level 0 uses rightBound.getMaxX at ordinate 0. Each later level uses it at the
			// lowest bottom, bottomExt included, of the previous row; an empty previous row leaves
			// that bottom at int.MinValue.
			levelStartX[0] = rightBound.getMaxX(0, 2147483647);
			for (int i = 1; i < layers.Length; i++)
			{
				Vertex[] row = layers[i - 1];
				int bottom = -2147483648;
				for (int l = 0; l < row.Length; l++)
				{
					Vertex vertex = row[l];
					bottom = Math.max(bottom, vertex.getBottom() + vertex.bottomExt);
				}
				levelStartX[i] = rightBound.getMaxX(bottom, 2147483647);
			}
		}
	}
}
