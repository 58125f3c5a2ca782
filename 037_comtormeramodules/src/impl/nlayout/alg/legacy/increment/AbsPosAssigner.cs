/*
 * Orders the vertices of each level row in an incremental layout and sets absPos, a vertex's index
 * in its row. Rows are first built by level and sorted with precedes. Unselected vertices go left
 * to right by horizontal centre or, for dummy vertices, by where their origin edge crosses the
 * level. Selected vertices sink to the row's tail with absPos -1. Each selected vertex is then
 * inserted, in vertices-array order, at its cheapest slot by calculateCost, and moveVertex shifts
 * the row. getLevels returns these same row arrays, reordered in place.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.increment {
  using System;
  public sealed partial class AbsPosAssigner {
    private Vertex[] vertices;
    private int levelCount;
    private Vertex[][] levels;
    private int[] levelCenters;
    public AbsPosAssigner() : base() {
    vertices = null;
    levelCount = -1;
    levels = null;
    levelCenters = null;
    }
    /// <summary>
    /// Only levels 0 to n_Levels-1 get a row, so a vertex whose level falls outside that range ends
    /// up in no row.
    /// </summary>
    public void assignAbsPos(Vertex[] vertices, Edge[] edges, int n_Levels) {
      AbsPosAssigner self = this;
      this.vertices = vertices;
      levelCount = n_Levels;
      // The order matters: computeLevelCenters reads the rows that a() builds, and sortLevel reads
      // levelCenters through precedes.
      self.a();
      self.computeLevelCenters();
      {
        int level = 0;
        while (level < levelCount) {
          self.sortLevel(level);
          level += 1;
        }
      }
      {
        // Selected vertices are placed one at a time, so each later one is costed against those
        // already inserted, whose absPos is no longer -1.
        int index = 0;
        while (index < this.vertices.Length) {
          Vertex vertex = this.vertices[index];
          if (vertex.isSelected()) self.placeSelectedVertex(vertex);
          index += 1;
        }
      }
    }
    /// <summary>
    /// Sorts the vertices into levelCount levels by their level field, keeping their order, and
    /// sets absPos to the index within the level.
    /// </summary>
    private void a() {
      levels = new Vertex[levelCount][];
      for (int level = 0; level < levelCount; level++) {
        int count = 0;
        for (int i = 0; i < vertices.Length; i++) if (vertices[i].level == level) count++;
        levels[level] = new Vertex[count];
        int index = 0;
        for (int i = 0; i < vertices.Length; i++) {
          if (vertices[i].level == level) {
            vertices[i].absPos = index;
            levels[level][index++] = vertices[i];
          }
        }
      }
    }
    public Vertex[][] getLevels() {
      return levels;
    }
    /// <summary>
    /// Stores for each level the vertical midpoint of the span covered by its unselected, non-dummy
    /// vertices. For example, tops 10 and 40 with bottoms 30 and 60 give the span 10 to 60 and a
    /// centre of 35.
    /// </summary>
    private void computeLevelCenters() {
      AbsPosAssigner self = this;
      int level, top, bottom;
      int count = levels.Length;
      self.levelCenters = new int[count];
      {level = 0;
      while (level < levels.Length) {
        top = System.Int32.MaxValue;
        bottom = System.Int32.MinValue;
        {
          Vertex[] row = levels[level];
          int rowIndex = 0;
          while (rowIndex < row.Length) {
            Vertex vertex = row[rowIndex];
            if (!vertex.isSelected()) {
            if (!vertex.isDummy) {
              top = System.Math.Min(top, vertex.getTop());
              bottom = System.Math.Max(bottom, vertex.getBottom());
            }}
            rowIndex += 1;
          }
        }
        // A level with no such vertex keeps top at Int32.MaxValue and is marked Int32.MinValue,
        // which makes precedes return false for two dummies there.
        levelCenters[level] = ((top == System.Int32.MaxValue)) ? System.Int32.MinValue : (top + bottom) / 2;
        level += 1;
      }}
    }
    /// <summary>
    /// Exchange sort: each later vertex that precedes row[i] is swapped into slot i. Because
    /// precedes ranks selected vertices below all others, they gather at the row's tail.
    /// </summary>
    private void sortLevel(int level) {
      AbsPosAssigner self = this;
      Vertex[] row = levels[level];
      {
        int i = 0;
        while (i < row.Length - 1) {
          {
            int j = i + 1;
            while (j < row.Length) {
              if (self.precedes(row[j], row[i])) {
                Vertex swap = row[i];
                row[i] = row[j];
                row[j] = swap;
              }
              j += 1;
            }
          }
          i += 1;
        }
      }
      {
        // absPos -1 marks a selected vertex not yet placed; later steps treat absPos >= 0 as
        // placed.
        int position = 0;
        while (position < row.Length) {
          Vertex vertex = row[position];
          if (!vertex.isSelected()) {
            vertex.absPos = position;
          }else {
            vertex.absPos = -1;
          }
          position += 1;
        }
      }
    }
    /// <summary>
    /// Returns whether first should stand left of second. A selected first never precedes, and an
    /// unselected first always precedes a selected second.
    /// </summary>
    private bool precedes(Vertex first, Vertex second) {
      if (first.isSelected()) return false;
      if (second.isSelected()) return true;
      if (!first.isDummy && !second.isDummy) {
        // Comparing left+right compares centres without halving. For example, a vertex spanning 10
        // to 30 (sum 40) precedes one spanning 20 to 40 (sum 60).
        return first.getLeft() + first.getRight() < second.getLeft() + second.getRight();
      }else if (first.isDummy && second.isDummy) {
        int levelY = levelCenters[first.level];
        if (levelY == System.Int32.MinValue) return false;
        Edge firstOrigin = auto.DummyVerticesManager.getOrigin(first);
        Edge secondOrigin = auto.DummyVerticesManager.getOrigin(second);
        if (firstOrigin.getPointCount() < 2 || secondOrigin.getPointCount() < 2) throw new System.Exception("IAPAS002");
        geometry.Point start = null;
        geometry.Point end = null;
        int segment = 0;
        // Takes the first segment whose y range contains levelY and uses its x at levelY, or 0
        // when that segment is horizontal.
        while (segment < firstOrigin.getPointCount() - 1) {
          start = firstOrigin.getPointAt(segment);
          end = firstOrigin.getPointAt(segment + 1);
          if (System.Math.Min(start.y, end.y) <= levelY && levelY <= System.Math.Max(start.y, end.y)) break;
          segment += 1;
        }
        int firstX = 0;
        if (start.y != end.y) firstX = geometry.Geometer.calculateIntersectionWithHorizontal(start.x, start.y, end.x, end.y, levelY);
        segment = 0;
        while (segment < secondOrigin.getPointCount() - 1) {
          start = secondOrigin.getPointAt(segment);
          end = secondOrigin.getPointAt(segment + 1);
          if (System.Math.Min(start.y, end.y) <= levelY && levelY <= System.Math.Max(start.y, end.y)) break;
          segment += 1;
        }
        int secondX = 0;
        if (start.y != end.y) secondX = geometry.Geometer.calculateIntersectionWithHorizontal(start.x, start.y, end.x, end.y, levelY);
        return firstX < secondX;
      }else {
        // Mixed case: the real vertex is moved into first, so the code below always measures the
        // dummy's edge against the real vertex's centre; swapped records this so the answer can be
        // flipped.
        bool swapped = false;
        if (first.isDummy) {
          Vertex temp = first;
          first = second;
          second = temp;
          swapped = true;
        }
        int centerX = (first.getLeft() + first.getRight()) / 2;
        {
          int centerY = (first.getTop() + first.getBottom()) / 2;
          Edge origin = auto.DummyVerticesManager.getOrigin(second);
          if (origin.getPointCount() < 2) throw new System.Exception("IAPAS003");
          int segment;
          geometry.Point start = null;
          geometry.Point end = null;
          {
            segment = 0;
            while (segment < origin.getPointCount() - 1) {
              start = origin.getPointAt(segment);
              end = origin.getPointAt(segment + 1);
              if (System.Math.Min(start.y, end.y) <= centerY && centerY <= System.Math.Max(start.y, end.y)) break;
              segment += 1;
            }
          }
          {
            int crossX = 0;
            if (start.y != end.y) crossX = geometry.Geometer.calculateIntersectionWithHorizontal(start.x, start.y, end.x, end.y, centerY);
            // Unswapped, the real vertex precedes when the edge crosses right of its centre.
            // Swapped, the dummy precedes when the edge crosses left of it. For example, centre x
            // 20 and a crossing at x 50 put the real vertex first.
            return (!swapped) ? (crossX > centerX) : (crossX < centerX);
          }
        }
      }
    }
    /// <summary>
    /// On equal costs the earliest slot wins, because only a strictly lower cost replaces the best.
    /// </summary>
    private void placeSelectedVertex(Vertex vertex) {
      AbsPosAssigner self = this;
      {
        int level = vertex.level;
        Vertex[] row = levels[level];
        int bestCost = System.Int32.MaxValue;
        int bestPosition = -1;
        {
          int position = 0;
          // Tries each slot from 0 up to and including the first unplaced selected slot. This
          // relies on the row holding at least one unplaced vertex after the placed ones, and the
          // vertex being placed is itself still there.
          while (position == 0 || row[position - 1].absPos >= 0) {
            // bestCost is passed as the limit so that calculateCost can stop as soon as a slot is
            // already worse.
            int cost = self.calculateCost(vertex, position, bestCost);
            if (cost < bestCost) {
              bestCost = cost;
              bestPosition = position;
            }
            position += 1;
          }
        }
        self.moveVertex(vertex, bestPosition);
      }
    }
    /// <summary>
    /// Cost of putting the vertex at position. A same-level neighbour that is not adjacent adds
    /// distance+3. Each crossing with the links of positioned vertices in the row adds 10.
    /// Same-level links from vertices on the left that reach past position add 1, or 4 when they
    /// land exactly on it.
    /// </summary>
    private int calculateCost(Vertex vertex, int position, int limit) {
      {
        int level = vertex.level;
        Vertex[] row = levels[level];
        Link[] links = vertex.myLinks;
        int cost = 0;
        {
          int linkIndex = 0;
          while (linkIndex < links.Length) {
            Vertex neighbour = links[linkIndex].myVertex;
            // Links to unplaced selected vertices (absPos -1) and self-links add nothing.
            if (neighbour.absPos >= 0 && neighbour != vertex) {
              int neighbourLevel = neighbour.level;
              int neighbourPos = neighbour.absPos;
              if (neighbourLevel == level) {
                // Inserting at position moves a same-level neighbour at or right of it one step
                // right. For example, at position 2 a neighbour at 2 ends up at distance 1 and
                // costs 0, while one at 5 ends up at distance 4 and costs 7.
                if (neighbourPos >= position) neighbourPos += 1;
                {
                  int distance = System.Math.Abs(neighbourPos - position);
                  cost += ((distance != 1)) ? distance + 3 : 0;
                }
              }else {
                {
                  int other = 0;
                  // Walks the placed prefix of the row and stops at the first vertex with absPos
                  // -1.
                  while (row[other].absPos >= 0) {
                    Vertex otherVertex = row[other];
                    {
                      Link[] otherLinks = otherVertex.myLinks;
                      int otherLinkIndex = 0;
                      while (otherLinkIndex < otherLinks.Length) {
                        Vertex target = otherLinks[otherLinkIndex].myVertex;
                        {
                          if (target.level == neighbourLevel) {
                            // A link from left of the slot to a target right of the neighbour
                            // would cross the new link. So would the mirror case.
                            if ((other < position && target.absPos > neighbourPos) || (other >= position && target.absPos < neighbourPos)) {
                              cost += 10;
                            }
                          }
                        }
                        otherLinkIndex += 1;
                      }
                    }
                    other += 1;
                  }
                }
              }
              // Cost only grows, so once it passes the limit this slot cannot beat the best, and
              // the remaining links are skipped.
              if (cost > limit) return cost;
            }
            linkIndex += 1;
          }
        }
        // This part runs only when position lies inside the placed prefix. At the end slot,
        // row[position] is unplaced and it is skipped.
        if (position > 0 && row[position].absPos >= 0) {
          {
            int left = 0;
            while (left < position) {
              Vertex leftVertex = row[left];
              links = leftVertex.myLinks;
              {
                int leftLinkIndex = 0;
                while (leftLinkIndex < links.Length) {
                  Vertex sameLevelVertex = links[leftLinkIndex].myVertex;
                  {
                    if (sameLevelVertex.level == level) {
                      int offset = sameLevelVertex.absPos - position;
                      if (offset >= 0) {
                        cost += ((offset != 0)) ? 1 : 4;
                      }
                    }
                  }
                  leftLinkIndex += 1;
                }
              }
              left += 1;
            }
          }
        }
        return cost;
      }
    }
    /// <summary>
    /// Takes the vertex out of the selected tail at the row's end and shifts the row right so the
    /// vertex sits at position, renumbering absPos of the shifted vertices that are placed. The
    /// shifted vertices include earlier-placed selected ones; those still to be placed keep -1.
    /// </summary>
    private void moveVertex(Vertex vertex, int position) {
      {
        int level = vertex.level;
        Vertex[] row = levels[level];
        int current = row.Length - 1;
        // Searches backward through the selected tail. Reaching an unselected vertex first ends
        // the loop, and the check below throws.
        while (row[current].isSelected()) {
          if (row[current] == vertex) break;
          current += -1;
        }
        if (row[current] != vertex) throw new System.Exception("IAPAS004");
        {
          int index = current;
          while (index > position) {
            row[index] = row[index - 1];
            if (row[index].absPos >= 0) row[index].absPos = index;
            index += -1;
          }
        }
        row[position] = vertex;
        vertex.absPos = position;
      }
    }
  }
}
