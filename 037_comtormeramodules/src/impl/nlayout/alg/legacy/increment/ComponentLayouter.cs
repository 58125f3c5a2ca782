/*
 * Lays out one component in incremental mode. Levels are assigned, dummy vertices are created, and
 * the rows are ordered with selected vertices inserted. The result then goes to
 * auto.ComponentLayouter.doLayoutForIncrement. The constructor gives one DummyVerticesManager to
 * both this class and the auto layouter.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.increment {
  public sealed class ComponentLayouter : AbstractComponentLayouter {
    private Optioner optioner;
    private LevelsAssigner levelsAssigner;
    private auto.DummyVerticesManager dummyVerticesManager;
    private AbsPosAssigner absPosAssigner;
    private auto.ComponentLayouter autoLayouter;
    private Vertex[] vertices;
    private Edge[] edges;
    private Vertex[][] levels;
    private RightBound rightBound;
    private int startY;
    public ComponentLayouter(Optioner optioner) : base() {
    vertices = null;
    edges = null;
    levels = null;
    rightBound = null;
    this.optioner = optioner;
    levelsAssigner = new LevelsAssigner(this.optioner);
    dummyVerticesManager = new auto.DummyVerticesManager();
    absPosAssigner = new AbsPosAssigner();
    autoLayouter = new auto.ComponentLayouter(this.optioner, dummyVerticesManager);
    }
    public void doLayout(Vertex[] vertices, Edge[] edges, RightBound startX, int startY) {
      this.vertices = vertices;
      this.edges = edges;
      rightBound = startX;
      this.startY = startY;
      {
        levelsAssigner.assignLevels(this.vertices, this.edges);
        dummyVerticesManager.start(this.vertices, this.edges);
        dummyVerticesManager.createDummyVertices();
        // From here the arrays are the manager's, dummy vertices included. AbsPosAssigner needs
        // these to order dummies by their origin edges.
        this.vertices = dummyVerticesManager.getVertices();
        this.edges = dummyVerticesManager.getEdges();
      }
      absPosAssigner.assignAbsPos(this.vertices, this.edges, levelsAssigner.getLevelCount());
      levels = absPosAssigner.getLevels();
      autoLayouter.doLayoutForIncrement(this.vertices, this.edges, levels, rightBound, this.startY);
    }
  }
}
