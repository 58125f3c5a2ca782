/*
 * Models an edge segment drawn as an unrotated box whose top-left corner is position and whose
 * size comes from the base class. Bounds, corners and in and out sides are read straight from the
 * axis-aligned rectangle through BoxInfo, and moving the box translates the position point in
 * place.
 */
using com.tormera.modules.nlayout;

namespace com.tormera.modules.impl.nlayout.graph.edge 
{
    using Point = java.awt.Point;
    using Dimension = java.awt.Dimension;
    using Rectangle = java.awt.Rectangle;
    using Graphics = java.awt.Graphics;
    using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
    using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
    using EdgeSegment = com.tormera.modules.nlayout.graph.edge.EdgeSegment;
    using EdgeSegmentStableBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentStableBox;

    public class EdgeSegmentStableBoxImpl : EdgeSegmentBoxImpl, EdgeSegmentStableBox
    {
        private Point position = null;

        public EdgeSegmentStableBoxImpl()
            : base(3, null)
        {
        }

        public EdgeSegmentStableBoxImpl(Point position, Dimension size)
            : base(3, size)
        {
            this.position = position;
        }

        public virtual void setPosition(Point position)
        {
            this.position = position;
        }

        public virtual Point getPosition()
        {
            return this.position;
        }

        /// <summary>
        /// java.awt.Rectangle takes the point as its location, so position is the top-left corner
        /// and not a center.
        /// </summary>
        public override Rectangle getBounds()
        {
            return new Rectangle(this.position, this.mySize);
        }

        /// <summary>
        /// Only the size is kept, so the template has no position.
        /// </summary>
        public override EdgeSegment getTemplate()
        {
            EdgeSegmentStableBox stableBox;
            stableBox = (EdgeSegmentStableBox)new EdgeSegmentStableBoxImpl(null, new Dimension(this.getSize()));
            return stableBox;
        }

        public override bool intersectsWithRectangle(Rectangle rect)
        {
            return false;
        }

        public override Point getCorner(sbyte cornerName)
        {
            return (Point)BoxInfo.getCorner(this.getBounds(), cornerName);
        }

        public override void applyParallelTranslation(Point moveVector)
        {
            position.translate(moveVector.x, moveVector.y);
        }

        /// <summary>
        /// Position and size are copied into new objects, so both must be set before copying.
        /// </summary>
        public override EdgeSegment getCopy()
        {
            EdgeSegmentStableBox segment;
            segment = (EdgeSegmentStableBox)new EdgeSegmentStableBoxImpl(new Point(getPosition()), new Dimension(this.getSize()));
            return segment;
        }

        public override bool isValid()
        {
            return !(position == null || mySize == null);
        }

        /// <summary>
        /// The in and out sides are picked from the bounds by the side codes passed to
        /// BoxInfo.getSide. Each array holds one segment.
        /// </summary>
        public override PlaneSegment[] getInSegments()
        {
            PlaneSegment[] segments;
            segments = new PlaneSegment[1];
            segments[0] = (PlaneSegment)BoxInfo.getSide(this.getBounds(), 18);
            return segments;
        }

        public override PlaneSegment[] getOutSegments()
        {
            PlaneSegment[] segments;
            segments = new PlaneSegment[1];
            segments[0] = (PlaneSegment)BoxInfo.getSide(this.getBounds(), 14);
            return segments;
        }

        /// <summary>
        /// Draws the box outline without rotation. Requires both position and size to be set.
        /// </summary>
        public override void paint(Graphics g)
        {
            g.drawRect(position.x, position.y, mySize.width, mySize.height);
        }
    }
}
