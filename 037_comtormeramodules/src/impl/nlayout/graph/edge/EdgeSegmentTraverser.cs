/*
 * Abstract base for actions run over edge segments. Subclasses supply doAction, which receives the
 * segment iterator along with the current segment, and getResult. By default checkCondition admits
 * any non-null segment, and subclasses can override it to filter.
 */
using com.tormera.modules.nlayout;

namespace com.tormera.modules.impl.nlayout.graph.edge 
{
    using EdgeSegment = com.tormera.modules.nlayout.graph.edge.EdgeSegment;
    using EdgeSegmentActor = com.tormera.modules.nlayout.graph.edge.EdgeSegmentActor;

    public abstract class EdgeSegmentTraverser : EdgeSegmentActor
    {
        public abstract void doAction(java.util.Iterator segmentsIterator, EdgeSegment curSegment);

        public abstract object getResult();

        public virtual bool checkCondition(EdgeSegment segment)
        {
            return segment != null;
        }
    }
}
