/*
 * Per-edge lattice data: the inherited row and column give a bend point, and createBodyWithOneBend
 * turns that point into a two-segment body for the edge.
 */
using ArrayList = java.util.ArrayList;
using Point = java.awt.Point;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
    public class OrthogonalEdgeInfo: Lattice.Pair  // ~ EdgeInfo
    {
        public OrthogonalEdgeInfo() : base()
        {
        }
        
        public OrthogonalEdgeInfo(Lattice.Element row, Lattice.Element colomn) : base(row, colomn)
        {
        }
        
        /// <summary>
        /// The bend is at the column's position as x and the row's position as y, and both segments
        /// use (0, 0) as their other end. Row and column must be set before the call. updateEnds
        /// runs after setBody.
        /// </summary>
        public virtual void createBodyWithOneBend(com.tormera.modules.nlayout.graph.Edge edge)
        {
            com.tormera.modules.nlayout.graph.GraphElementFactory gef = com.tormera.modules.nlayout.LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
            int x1 = myColomn.getPosition();
            int y1 = myRow.getPosition();
            ArrayList newBody = new ArrayList();
            newBody.add(gef.createEdgeSegmentLine(new Point(0, 0), new Point(x1, y1)));
            newBody.add(gef.createEdgeSegmentLine(new Point(x1, y1), new Point(0, 0)));
            edge.setBody(newBody);
            edge.updateEnds();
        }
        
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
