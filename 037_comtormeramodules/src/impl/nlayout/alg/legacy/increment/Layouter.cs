/*
 * Drives incremental layout over every component of a graph. Components are found, then renumbered
 * by the average horizontal centre of their unselected linked vertices. Each is placed against a
 * RightBound that is advanced after every component. Its lines are added to a LinesManager, which
 * later components and the lonely vertices are checked against. Components with nothing selected
 * keep their layout; the rest go to one of two layouters, with coordinates transposed for
 * orientations other than 1 and 2.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.increment {
  using System;
  public sealed class Layouter : AbstractLayouter {
    private Optioner optioner;
    private ComponentsManager componentsManager;
    private LonelyVerticesLayouter lonelyVerticesLayouter;
    private auto.ComponentLayouter autoComponentLayouter;
    private ComponentLayouter componentLayouter;
    private geometry.LinesManager linesManager;
    private java.util.Vector verticesArray;
    private java.util.Vector edgesArray;
    private Vertex[] vertices;
    private Edge[] edges;
    public Layouter(Optioner optioner) : base() {
    verticesArray = null;
    edgesArray = null;
    vertices = null;
    edges = null;
    this.optioner = optioner;
    componentsManager = new ComponentsManager(this.optioner);
    lonelyVerticesLayouter = new LonelyVerticesLayouter(this.optioner);
    autoComponentLayouter = new auto.ComponentLayouter(this.optioner);
    componentLayouter = new ComponentLayouter(this.optioner);
    linesManager = new geometry.LinesManager(this.optioner);
    }
    public void doLayout(java.util.Vector verticesArray, java.util.Vector edgesArray) {
      Layouter self = this;
      this.verticesArray = verticesArray;
      this.edgesArray = edgesArray;
      componentsManager.start(verticesArray, edgesArray);
      componentsManager.countAdjacentLinks();
      componentsManager.selectComponents();
      // orderComponents reads the component count and myComponent numbers, so it runs after
      // selectComponents and before the loop.
      self.orderComponents();
      {
        // For other orientations the component is transposed before layout and back after it, so
        // the same layouters serve both cases.
        bool transpose = 2 != optioner.orientation && 1 != optioner.orientation;
        linesManager.clear();
        {
          RightBound bound = new RightBound(optioner, optioner.startX);
          int startY = optioner.startY;
          {
            int component = 0;
            while (component < componentsManager.getComponentCount()) {
              componentsManager.chooseComponent(component);
              vertices = componentsManager.getVertices();
              edges = componentsManager.getEdges();
              int selectedCount = 0;
              int totalCount = 0;
              {
                int index = 0;
                while (index < vertices.Length) {
                  if (vertices[index].isSelected()) selectedCount += 1;
                  totalCount += 1;
                  index += 1;
                }
              }
              if (selectedCount == 0) {
                // A component with nothing selected is only adjusted, in mode 1, when it fails the
                // check against lines already added.
                if (!componentsManager.isCorrectWith(linesManager)) {
                  componentsManager.adjustComponent(bound, 1);
                }
              }else {
                componentsManager.buildLinksList();
                if (transpose) componentsManager.transponateComponent();
                {
                  // If at most one vertex is unselected, the auto layouter lays out the whole
                  // component. Otherwise the incremental ComponentLayouter is used.
                  AbstractComponentLayouter layouter = (totalCount - selectedCount <= 1) ? (AbstractComponentLayouter)autoComponentLayouter : componentLayouter;
                  if (!transpose) {
                    layouter.doLayout(vertices, edges, bound, startY);
                  }else {
                    // Transposed, x and y swap roles: the bound is rebuilt from startY, and the
                    // start coordinate is bound.getMaxX over 0 to Int32.MaxValue.
                    layouter.doLayout(vertices, edges, new RightBound(optioner, startY), bound.getMaxX(0, System.Int32.MaxValue));
                  }
                }
                if (transpose) componentsManager.transponateComponent();
                if (optioner.adjustComponents) {
                  componentsManager.adjustComponent(bound, 0);
                }
              }
              Service.addToLinesManager(linesManager, vertices, edges, true);
              // The bound is advanced for every component, selected or not, so the next one is
              // placed against the updated bound.
              componentsManager.calculateNewRightBound(bound);
              component += 1;
            }
          }
          // Lonely vertices come last, against the final bound and every component's lines.
          lonelyVerticesLayouter.layoutLonelyVerticesForIncremental(verticesArray, bound, linesManager);
        }
      }
    }
    /// <summary>
    /// Renumbers components by the mean left+right sum of their unselected linked vertices. It also
    /// sorts the vertices without links among themselves by the same measure.
    /// </summary>
    private void orderComponents() {
      int vertexCount = verticesArray.size();
      int componentCount = componentsManager.getComponentCount();
      int[] keys = new int[componentCount];
      int[] counts = new int[componentCount];
      int[] order;
      int[] newNumbers;
      {
        int component = 0;
        while (component < componentCount) {
          keys[component] = 0;
          counts[component] = 0;
          component += 1;
        }
      }
      {
        int index = 0;
        while (index < vertexCount) {
          Vertex vertex = (Vertex)verticesArray.elementAt(index);
          if (vertex.myNumberOfLinks != 0) {
          if (!vertex.isSelected()) {
            int component = vertex.myComponent;
            keys[component] = keys[component] + vertex.getLeft() + vertex.getRight();
            counts[component] = counts[component] + 1;
          }}
          index += 1;
        }
      }
      {
        int component = 0;
        while (component < componentCount) {
          if (counts[component] != 0) {
            // Sums are scaled by 100 before integer division; 300 over 2 vertices gives 15000. A
            // component with no unselected linked vertex gets Int32.MaxValue and sorts last.
            keys[component] = 100 * keys[component] / counts[component];
          }else {
            keys[component] = System.Int32.MaxValue;
          }
          component += 1;
        }
      }
      order = new int[componentCount];
      {
        int index = 0;
        while (index < order.Length) {
          order[index] = index;
          index += 1;
        }
      }
      {
        int i = 0;
        while (i < keys.Length - 1) {
          {
            int j = i + 1;
            while (j < keys.Length) {
              if (keys[j] < keys[i]) {
                int swap = keys[i];
                keys[i] = keys[j];
                keys[j] = swap;
                swap = order[i];
                order[i] = order[j];
                order[j] = swap;
              }
              j += 1;
            }
          }
          i += 1;
        }
      }
      newNumbers = new int[componentCount];
      {
        int index = 0;
        while (index < order.Length) {
          // Inverts the sorted order. For example, keys 500, 200 and MaxValue give order 1, 0, 2,
          // so old component 1 becomes 0 and old component 0 becomes 1.
          newNumbers[order[index]] = index;
          index += 1;
        }
      }
      {
        int index = 0;
        while (index < vertexCount) {
          Vertex vertex = (Vertex)verticesArray.elementAt(index);
          if (vertex.myNumberOfLinks != 0) {
            vertex.myComponent = newNumbers[vertex.myComponent];
          }
          index += 1;
        }
      }
      {
        // Only slots holding link-less vertices are exchanged, and linked vertices keep their
        // places. Selected link-less vertices count as Int32.MaxValue and move behind unselected
        // ones. first is re-read on each j, so after a swap the new occupant of slot i is
        // compared.
        int i = 0;
        while (i < vertexCount - 1) {
          for (int j = i + 1; j < vertexCount; j += 1) {
            Vertex first = (Vertex)verticesArray.elementAt(i);
            if (first.myNumberOfLinks != 0) {
              continue;
            }
            Vertex second = (Vertex)verticesArray.elementAt(j);
            if (second.myNumberOfLinks != 0) {
              continue;
            }
            int firstX = (!first.isSelected()) ? first.getLeft() + first.getRight() : System.Int32.MaxValue;
            int secondX = (!second.isSelected()) ? second.getLeft() + second.getRight() : System.Int32.MaxValue;
            if (secondX < firstX) {
              verticesArray.setElementAt(second, i);
              verticesArray.setElementAt(first, j);
            }
          }
          i += 1;
        }
      }
    }
  }
}
