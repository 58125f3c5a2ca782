/*
 * Assigns levels for incremental layout. Unselected vertices get levels from their current
 * vertical positions, then each selected vertex gets a level from the base class's shift search,
 * and adjustLevels runs last. While fixed levels are built, Int32.MinValue in the level field
 * marks a vertex as unassigned.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.increment {
  using System;
  public sealed class LevelsAssigner : auto.LevelsAssigner {
    public LevelsAssigner(Optioner optioner) : base(optioner) {
    }
    public override void assignLevels(Vertex[] vertices, Edge[] edges) {
      LevelsAssigner self = this;
      myVertices = vertices;
      myEdges = edges;
      self.assignFixedLevels();
      self.assignSelectedLevels();
      adjustLevels();
    }
    private void assignFixedLevels() {
      int unselectedCount = 0;
      {
        int index = 0;
        while (index < myVertices.Length) {
          Vertex vertex = myVertices[index];
          {
            vertex.level = System.Int32.MinValue;
            if (!vertex.isSelected()) unselectedCount += 1;
          }
          index += 1;
        }
      }
      int level = 0;
      int assigned = 0;
      // Each pass opens a level with the unassigned unselected vertex of smallest top. It then
      // adds each later-checked one whose top is at or above the running bottom, which shrinks to
      // the smallest bottom seen. For example, a first vertex spanning 0 to 50 takes one spanning
      // 40 to 45, dropping the bottom to 45. A vertex starting at 48 checked after that waits for
      // the next level.
      while (assigned < unselectedCount) {
        {
          int minTop = System.Int32.MaxValue;
          Vertex topmost = null;
          {
            int index = 0;
            while (index < myVertices.Length) {
              Vertex vertex = myVertices[index];
              if (!vertex.isSelected()) {
              if (vertex.level == System.Int32.MinValue) {
                int top = vertex.getTop();
                if (minTop > top) {
                  minTop = top;
                  topmost = vertex;
                }
              }}
              index += 1;
            }
          }
          topmost.level = level;
          assigned += 1;
          {
            int bottom = topmost.getBottom();
            {
              int index = 0;
              while (index < myVertices.Length) {
                Vertex vertex = myVertices[index];
                if (!vertex.isSelected()) {
                if (vertex.level == System.Int32.MinValue) {
                  int top = vertex.getTop();
                  int vertexBottom = vertex.getBottom();
                  if (top <= bottom) {
                    vertex.level = level;
                    assigned += 1;
                    bottom = System.Math.Min(bottom, vertexBottom);
                  }
                }}
                index += 1;
              }
            }
          }
        }
        level += 1;
      }
      // With no unselected vertices, maxLevel ends at -1, below minLevel.
      minLevel = 0;
      maxLevel = level - 1;
    }
    private void assignSelectedLevels() {
      LevelsAssigner self = this;
      {int index = 0;
      while (index < myVertices.Length) {
        {
          Vertex vertex = myVertices[index];
          if (vertex.isSelected()) self.assignLevel(vertex);
        }
        index += 1;
      }}
    }
    private void assignLevel(Vertex vertex) {
      int shift;
      vertex.level = 0;
      calculateNodeLevelShiftBounds(vertex);
      // An empty shift range is widened to one level beyond each end of the current range, so a
      // new level may open above or below.
      if (minShift > maxShift) {
        minShift = minLevel - 1;
        maxShift = maxLevel + 1;
      }
      shift = getOptimumNodeLevelShift(vertex);
      vertex.level = shift;
      // The range grows with each placement, so selected vertices handled later can reach one step
      // further.
      minLevel = System.Math.Min(minLevel, shift);
      maxLevel = System.Math.Max(maxLevel, shift);
    }
  }
}
