/*
 * Lays out a graph one component at a time. The components manager splits the vertices and edges
 * into components, and each one is laid out in turn against a shared RightBound that moves forward
 * after every component. Vertices handled by LonelyVerticesLayouter are placed last, against the
 * final bound.
 */
using java.util;
using com.tormera.modules.impl.nlayout.alg.legacy;

namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
public sealed partial class Layouter : AbstractLayouter
{
    private Vertex[] myVertexArray;
  private Optioner mySettings;
  private ComponentsManager myComponentsManager;
  private ComponentLayouter myComponentLayouter;
  private LonelyVerticesLayouter myLonelyVerticesLayouter;
  private Vector myVerticesArray;
  private Vector myEdgesArray;
  private Edge[] myEdgeArray;

public Layouter(Optioner options)
  {
    myVerticesArray = null;
    myEdgesArray = null;
    myVertexArray = null;
    myEdgeArray = null;

    mySettings = options;
    myComponentsManager = new ComponentsManager(mySettings);
    myComponentLayouter = new ComponentLayouter(mySettings);
    myLonelyVerticesLayouter = new LonelyVerticesLayouter(mySettings);
  }
public void doLayout(Vector verticesArray, Vector edgesArray)
  {
    myVerticesArray = verticesArray;
    myEdgesArray    = edgesArray;

    myComponentsManager.start(myVerticesArray, myEdgesArray);
    myComponentsManager.countAdjacentLinks();
    myComponentsManager.selectComponents();

    int orientation = mySettings.orientation;
    // Only orientation 1 or 2 counts as vertical; any other value takes the transposed path below.
    bool orientationIsVertical = ( orientation == 2 
                                   || orientation == 1 );

    RightBound rightBound = new RightBound(mySettings, mySettings.startX);
    int startY = mySettings.startY;
    for ( int i = 0; i != myComponentsManager.getComponentCount(); ++i )
    {
      myComponentsManager.chooseComponent(i);
      myComponentsManager.buildLinksList();
      myVertexArray = myComponentsManager.getVertices();
      myEdgeArray   = myComponentsManager.getEdges();
      
      if ( !orientationIsVertical )
      {
        // Swapping axes lets the component layouter do horizontal layouts with its vertical logic.
        myComponentsManager.transponateComponent();
      }
      
      if ( orientationIsVertical )
      {
        myComponentLayouter.doLayout(myVertexArray, myEdgeArray, rightBound, startY);
      }
      else
      {
        // In the transposed frame, a fresh bound starts at startY, and the largest x of the shared
        // bound over the full range becomes the start coordinate.
        myComponentLayouter.doLayout(myVertexArray, myEdgeArray, new RightBound(mySettings,startY), rightBound.getMaxX(0,int.MaxValue));
      }
      
      if ( !orientationIsVertical )
      {
        // Transposes back before adjustComponent and calculateNewRightBound run, so both see the
        // component in its own orientation.
        myComponentsManager.transponateComponent();
      }
      
      if ( mySettings.adjustComponents )
      {
        myComponentsManager.adjustComponent(rightBound, 0);
      }

      // Moves the shared bound past this component, so the next one is placed beyond it.
      myComponentsManager.calculateNewRightBound(rightBound);
    }
    myLonelyVerticesLayouter.layoutLonelyVertices(myVerticesArray, rightBound);
  }
}
}
