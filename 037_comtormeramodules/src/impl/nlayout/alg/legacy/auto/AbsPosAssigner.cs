/*
 * Places the vertices of a layered graph into per-level arrays and reorders each level by
 * barycenter values from Bary. assignAbsPos stores the vertices in hp. a() then buckets them into
 * hq by their level field, and b() prepares per-vertex link data before running downward and
 * upward sweeps of orderLevel. Throughout, each vertex's absPos must equal its index in hq[level].
 * orderLevel relies on that to find and shift vertices, and countSwapGain reads it to measure how
 * far apart same-level linked vertices sit.
 */
using System;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary> Class which assigns absolute positions for all vertices (i.e. the
	/// number of places to go from the left positions inside a level) </summary>
	public sealed partial class AbsPosAssigner
	{
        // user parameters
		private Optioner options;
		
		// whether levels contain links between their own vertices
		private bool[] levelHasInnerLinks;
		
		// the vertices, and the levels built from them
		private Vertex[] hp;
		/// <summary>
		/// hq[i] holds the vertices of level i, kept so that hq[i][k].absPos equals k.
		/// </summary>
		private Vertex[][] hq;
		
		/// <summary> Constructor of class </summary>
		public AbsPosAssigner(Optioner optioner)
		{
			// Fields hp and hq are set by assignAbsPos; until then getLevels returns null.
			hp = null;
			hq = null;
			levelHasInnerLinks = null;
			
			options = optioner;
		}
		
		/// <summary> Returns two-dimensional array of levels; each
		/// level contains all vertices in ascending order of their
		/// absolute positions </summary>
		public Vertex[][] getLevels()
		{
			return hq;
		}
        /// <summary> Sorts the vertices (whose levels are assigned) into levelCount levels and
        /// orders each level by the barycenter method </summary>
        public void assignAbsPos(Vertex[] vertices, Edge[] edges, int levelCount)
        {
            hp = vertices;
            hq = new Vertex[levelCount][];
            // a() must run before b(), because b() and orderLevel index hq and rely on the absPos
            // values a() assigns.
            a();
            b();
        }

        /// <summary>
        /// Uses two passes per level, one to count and one to fill, so each level array has exact
        /// size; the cost grows as levels times vertices. Vertices keep their input order within a
        /// level and get absPos 0, 1, 2 in that order. A vertex whose level lies outside
        /// 0..hq.Length-1 lands in no level, and an empty level gets a zero-length array.
        /// </summary>
        private void a()
        {
            // create array for levels initially
            for (int i = 0; i < hq.Length; i++)
            {
                // find vertices belonging to i-th level
                int count = 0;
                for (int j = 0; j < hp.Length; j++)
                {
                    if (hp[j].level == i)
                    {
                        count++;
                    }
                }

                // put them in the level
                Vertex[] level =  new Vertex[count];
                int idx = 0;
                for (int j = 0; j < hp.Length; j++)
                {
                    if (hp[j].level == i)
                    {
                        hp[j].absPos = idx;
                        level[idx] = hp[j];
                        idx++;
                    }
                }
                hq[i] = level;
            }
        }
        /// <summary>
        /// Gives every vertex a fresh Bary and a tempInt marking where its same-level links start,
        /// then runs the ordering sweeps.
        /// </summary>
        private void b()
        {
            // create the array indicating which levels contain links
            // between their own vertices
            levelHasInnerLinks = new bool[hq.Length];
            int i;

            for (i = 0; i < levelHasInnerLinks.Length; i++)
            {
                levelHasInnerLinks[i] = false;
            }

            for (i = 0; i < hp.Length; i++)
            {
                Vertex node = hp[i];

                node.myBary = new Bary();

                Link[] links = node.myLinks;

                // set the 'tempInt' field to the index of first link leading
                // to another vertex of the same level; if there is no such link,
                // then set 'tempInt' field to -1
                int level = node.level;
                int j = 0;
                for (; j < links.Length; j++)
                {
                    Vertex another = links[j].myVertex;
                    // Self-links are excluded, so a vertex whose only same-level link goes to
                    // itself gets tempInt -1 and does not mark its level.
                    if (another.level == level && another != node)
                    {
                        break;
                    }
                }
                // Example: a level-3 vertex whose links lead to levels 2, 3 and 3 gets tempInt 1.
                // Links after that index may still leave the level, so countSwapGain checks each
                // one.
                if (j == links.Length)
                {
                    node.tempInt = -1;
                }
                else
                {
                    node.tempInt = j;
                    levelHasInnerLinks[node.level] = true;
                }
            }

            // Each phase i makes a downward sweep and then an upward one. The HOrdering and Mixing
            // arrays are read with the same i, so they need at least as many entries as
            // BCMethodPhasesDirected. With zero levels no sweep runs.
            if (hq.Length != 1)
            {
                // going to iterate barycenter method
                for (i = 0; i < options.BCMethodPhasesDirected.Length; i++)
                {
                    bool bDirected = options.BCMethodPhasesDirected[i];
                    bool bHOrdering = options.BCMethodPhasesHOrdering[i];
                    bool bMixing = options.BCMethodPhasesMixing[i];

                    for (int j = 0; j < hq.Length; j++)
                    {
                        // Directed phases pass -1 going down and +1 going up to Bary.calculateFor,
                        // and undirected phases pass 0. Seeds 2i and 2i+1 give each sweep a fixed
                        // random sequence, so the tie-breaking draws repeat from run to run.
                        orderLevel(j, bDirected ? -1 : 0, bHOrdering, bMixing, 2 * i);
                    }

                    for (int j = hq.Length - 1; j >= 0; j--)
                    {
                        orderLevel(j, bDirected ? 1 : 0, bHOrdering, bMixing, 2 * i + 1);
                    }
                }
            }
            else
            {
                // going to iterate barycenter method
                orderLevel(0, 0, true, false, 0);
            }
        }
        
		/// <summary> Orders the vertices of a level basing on the barycenter method;
		/// returns whether the order was changed. </summary>
        private bool orderLevel(int index, int direction, bool bHOrdering, bool bMixing, int seed)
        {
            // Runs a selection sort by barycenter. Then, only if bHOrdering or bMixing is set,
            // each vertex may move within its run of equal barycenters.
            Vertex[] level = (Vertex[]) hq[index];

            if (level.Length <= 1)
            {
                return false;
            }

            bool bChanged = false;

            int i;
            for (i = 0; i < level.Length; i++)
            {
                // All barycenters are computed before sorting, so moving vertices during the sort
                // does not recompute them.
                level[i].myBary.calculateFor(level[i], direction);
            }

            // sort the contents
            for (i = 0; i < level.Length-1; i++)
            {
                // find nearest
                Vertex nearest = level[i];
                int j;
                for (j = i + 1; j < level.Length; j++)
                {
                    Vertex next = level[j];
                    // lessThan is strict, so among equal barycenters the earliest keeps its place.
                    // bChanged turns true only when a later vertex beats the current candidate,
                    // which then leads to a move.
                    if (next.myBary.lessThan(nearest.myBary))
                    {
                        nearest = next;
                        bChanged = true;
                    }
                }

                // move it to this position
                int nearPos = nearest.absPos;
                // Shifts positions i..nearPos-1 one step right and updates absPos as it goes.
                // Example: with i 1 and nearest at 4, the vertices at 1..3 move to 2..4 and
                // nearest takes 1.
                for (j = nearPos; j > i; j--)
                {
                    Vertex temp = (Vertex) level[j - 1];
                    level[j] = temp;
                    temp.absPos = j;
                }
                level[i] = nearest;
                nearest.absPos = i;
            }

            // mixing
            if (!bHOrdering && !bMixing)
            {
                return bChanged;
            }

            // make a copy of the level

            Vertex[] levelCopy = new Vertex[level.Length];
            for (i = 0; i < level.Length; i++)
            {
                // levelCopy fixes the visiting order, so each vertex is handled once while level
                // is rearranged. Its current position is read back from absPos.
                levelCopy[i] = (Vertex) (level[i]);
            }


            int[] barysEqualityPowers = new int[level.Length];
            java.util.Random rnd = new java.util.Random(seed);
            rnd.nextInt();
            for (i = 0; i < levelCopy.Length; i++)
            {
                int idx = levelCopy[i].absPos;
                Bary bary = level[idx].myBary;

                // prev and next become the ends of the contiguous run whose barycenter equals this
                // vertex's. A run of one is skipped before any random draw.
                int prev = idx - 1;
                for (; prev >= 0; prev--)
                {
                    Vertex prevConsidered = level[prev];

                    if (!(bary.equalTo(prevConsidered.myBary)))
                    {
                        break;
                    }
                }
                prev++;

                int next = idx + 1;
                for (; next < level.Length; next++)
                {
                    Vertex nextConsidered = (Vertex)level[next];
                    if (!(bary.equalTo(nextConsidered.myBary)))
                    {
                        break;
                    }
                }
                next--;

                if (prev == next)
                {
                    continue;
                }

                int max;
                int maxWeight;

                if (bHOrdering)
                {
                    // Scores moving this vertex to each position j of the run. Left of idx the
                    // score is the gain of swapping block [j, idx-1] with [idx, idx]; right of idx
                    // it is the gain of swapping [idx, idx] with [idx+1, j]. Staying put scores 0,
                    // so max is never negative.
                    for (int j = prev; j < idx; j++)
                    {
                        barysEqualityPowers[j] = countSwapGain(index, j, idx - 1, idx, idx);
                    }
                    barysEqualityPowers[idx] = 0;
                    for (int j = idx + 1; j <= next; j++)
                    {
                        barysEqualityPowers[j] = countSwapGain(index, idx, idx, idx + 1, j);
                    }

                    max = Int32.MinValue;
                    maxWeight = 0;

                    // maxWeight counts the positions tied at max. Example: scores 1, 0, 1, -2 over
                    // positions 2..5 with idx 3 give max 1 and maxWeight 2.
                    for (int j = prev; j <= next; j++)
                    {
                        int power = barysEqualityPowers[j];

                        if (power > max)
                        {
                            max = power;
                            maxWeight = 1;
                        }
                        else if (power == max)
                        {
                            maxWeight++;
                        }
                    }
                }
                else
                {
                    max = 0;
                    maxWeight = next - prev + 1;
                }

                int randomInt = rnd.nextInt();

                // A positive max moves the vertex to a best position. A max of 0 moves it only
                // when mixing is on and the draw is negative.
                if (max <= 0 && (max != 0 || !bMixing || randomInt >= 0))
                {
                    continue;
                }

                // In the example above, an even draw picks position 2 and an odd draw picks
                // position 4.
                int algIndex = java.lang.Math.abs(randomInt) % maxWeight;

                int newIndex;
                if (bHOrdering)
                {
                    int count = 0;
                    newIndex = prev;
                    for (; newIndex <= next; newIndex++)
                    {
                        if (barysEqualityPowers[newIndex] == max)
                        {
                            if (count == algIndex)
                            {
                                break;
                            }
                            count++;
                        }
                    }
                }
                else
                {
                    newIndex = prev + algIndex;
                }
                // If the chosen position is idx nothing moves. Otherwise the vertices in between
                // shift one step toward idx, keeping absPos in step.
                if (newIndex < idx)
                {
                    Vertex nearest = level[idx];
                    for (int j = idx; j > newIndex; j--)
                    {
                        Vertex temp = (Vertex) level[j - 1];
                        level[j] = temp;
                        temp.absPos = j;
                    }
                    level[newIndex] = nearest;
                    nearest.absPos = newIndex;
                    bChanged = true;
                }
                else if (newIndex > idx && newIndex <= next)
                {
                    Vertex nearest = level[idx];
                    for (int j = idx; j < newIndex; j++)
                    {
                        Vertex temp = (Vertex) level[j + 1];
                        level[j] = temp;
                        temp.absPos = j;
                    }
                    level[newIndex] = nearest;
                    nearest.absPos = newIndex;
                    bChanged = true;
                }
            }

            return bChanged;
        }
		
		/// <summary> Returns the gain of exchanging the adjacent blocks of positions
		/// [lb, rm] and [rb, minSpan] in a level, counted by the links between
		/// vertices of that level </summary>
		private int countSwapGain(int index, int lb, int rm, int rb, int minSpan)
		{
            // Sums, over same-level links of vertices in both blocks, how many positions shorter
            // the links become if the blocks are swapped; a positive result means shorter.
            // orderLevel always passes rb as rm+1, so the left block moves right by minSpan-rm and
            // the right block moves left by rb-lb.
            if (rm >= rb)
            {
                throw new java.lang.RuntimeException("APA001");
            }

            if (!(levelHasInnerLinks[index]))
            {
                return 0;
            }

			Vertex[] level = (Vertex[]) hq[index];
			int obustr = 0;

			for (int i = lb; i <= rm; i++)
			{
				Vertex vertex = level[i];
				int count = vertex.tempInt;
				if (count < 0)
				{
					continue;
				}

                Link[] alinks = vertex.myLinks;

				// Starts at tempInt, because b() found that the earlier links leave the level or
				// return to the vertex itself.
				for (; count < alinks.Length; count++)
				{
					Vertex another = alinks[count].myVertex;
					if (another.level != index)
					{
						continue;
					}

					int bpos = another.absPos;
					if (bpos < lb)
					{
                        obustr -= minSpan - rm;
					}
					else if (bpos <= rm)
					{
                        continue;
                    }
					else if (bpos < rb)
					{
                        obustr -= (rb - lb) + (i - bpos) * 2;
                    }
					else if (bpos <= minSpan)
					{
						// For a partner in the right block, the two cross over. Example: lb=rm=2,
						// rb=3, minSpan=4, partner at 4. The vertex moves to 4 and the partner to
						// 3, so the distance goes from 2 to 1 and obustr grows by 1.
						obustr -= (rb - lb) + (minSpan - rm) + (i - bpos) * 2;
					}
					else
					{
                        obustr += minSpan - rm;
                    }
                }
			}

			// Links into the left block are left to the first loop, and links within the right
			// block keep their length.
			for (int i = rb; i <= minSpan; i++)
			{
				Vertex vertex = level[i];
				int count = vertex.tempInt;

				if (count < 0)
				{
					continue;
				}

                Link[] alinks = vertex.myLinks;

				for (; count < alinks.Length; count++)
				{
					Vertex another = alinks[count].myVertex;
					if (another.level != index)
					{
						continue;
					}

					int bpos = another.absPos;
					if (bpos < lb)
					{
						obustr += rb - lb;
					}
					else if (bpos <= rm)
					{
						continue;
					}
					else if (bpos < rb)
					{
						obustr -= (minSpan - rm) + (bpos - i) * 2;
                    }
					else if (bpos > minSpan)
					{
						// Example: lb=rm=2, rb=3, minSpan=4, a vertex at 3 linked to one at 6. The
						// vertex moves to 2, the distance grows by 1, and obustr drops by 1.
						obustr -= rb - lb;
					}
				}
			}

			return obustr;
		}
	}
}
