/*
 * Models an edge segment drawn as a box turned about its center point, which can be fixed at
 * either end of a line segment. The box keeps an unrotated size and center, and getBounds gives
 * the axis-aligned rectangle around that center. Corners, in and out sides and painting all take
 * points of that rectangle and pass them through rotatePoint. The effective angle is the
 * Rotation's angle minus default_rotation, formed with the angle-difference identities.
 * attachToLineSegment sets the rotation from the line's direction, then moves the center so the
 * box sits at the chosen end.
 */
using System;

using com.tormera.modules.nlayout;

namespace com.tormera.modules.impl.nlayout.graph.edge 
{
    using Point = java.awt.Point;
    using Dimension = java.awt.Dimension;
    using Rectangle = java.awt.Rectangle;
    using Graphics = java.awt.Graphics;
    using Rotation = com.tormera.modules.nlayout.geometry.Rotation;
    using BoxInfo = com.tormera.modules.nlayout.geometry.BoxInfo;
    using PlaneSegment = com.tormera.modules.nlayout.geometry.PlaneSegment;
    using PlaneLine = com.tormera.modules.nlayout.geometry.PlaneLine;
    using EdgeSegment = com.tormera.modules.nlayout.graph.edge.EdgeSegment;
    using EdgeSegmentLine = com.tormera.modules.nlayout.graph.edge.EdgeSegmentLine;
    using EdgeSegmentRotatedBox = com.tormera.modules.nlayout.graph.edge.EdgeSegmentRotatedBox;

    public class EdgeSegmentRotatedBoxImpl : EdgeSegmentBoxImpl, EdgeSegmentRotatedBox
    {
        /// <summary>
        /// Center of the box. It stays null until it is set by the constructor, setCeneter or
        /// attachToLineSegment, and several methods return null or 0, or do nothing, while it is
        /// null.
        /// </summary>
        private Point center = null;
        private Rotation rotation = new Rotation();
        /// <summary>
        /// Extra angle in radians, since it is passed to Math.cos and Math.sin. It is subtracted
        /// from the rotation's angle in getCosRA, getSinRA and rotatePoint.
        /// </summary>
        private double default_rotation = 0.0D;
        /// <summary>
        /// Selects which end of a line segment attachToLineSegment fixes the box to: 1 is reported
        /// as start and 2 as end. setAffixment accepts only these two values, so the field never
        /// holds another.
        /// </summary>
        private sbyte affixment = 2;

        public EdgeSegmentRotatedBoxImpl() : base(17, null)
        {
        }

        public EdgeSegmentRotatedBoxImpl(Point center, Dimension size)
            : base(17, size)
        {
            this.center = center;
        }

        public virtual void setCeneter(Point center)
        {
            this.center = center;
        }

        public virtual Point getCenter()
        {
            return this.center;
        }

        /// <summary>
        /// Unrotated rectangle centered on center, with the halves computed by integer division.
        /// For width 5 and center.x 10 the left edge is 8 and the box spans 8 to 13. Returns null
        /// when center or size is missing.
        /// </summary>
        public override Rectangle getBounds()
        {
            if (center == null || mySize == null)
                return null;
            return new Rectangle(center.x - mySize.width / 2, center.y - mySize.height / 2, mySize.width, mySize.height);
        }

        /// <summary>
        /// Keeps the size, a copy of the rotation, default_rotation and affixment, but leaves the
        /// center null, so the result has a shape and no position.
        /// </summary>
        public override EdgeSegment getTemplate()
        {
            EdgeSegmentRotatedBox copy;
            copy = (EdgeSegmentRotatedBox)new EdgeSegmentRotatedBoxImpl(null, new Dimension(this.getSize()));
            copy.setRotation((Rotation)this.rotation.getCopy());
            copy.setDefaultRotation(this.default_rotation);
            copy.setAffixment(this.affixment);
            return copy;
        }

        public virtual int getX()
        {
            if (center == null || mySize == null)
                return 0;
            return center.x - mySize.width / 2;
        }

        public virtual int getY()
        {
            if (center == null || mySize == null)
                return 0;
            return center.y - mySize.height / 2;
        }

        /// <summary>
        /// cos r·cos d + sin r·sin d equals cos(r − d), where r is the Rotation's angle and d is
        /// default_rotation. getSinRA gives sin(r − d) the same way, and rotatePoint computes the
        /// same pair inline.
        /// </summary>
        public virtual double getCosRA()
        {
            return (rotation.getCos() * java.lang.Math.cos(default_rotation)) + (rotation.getSin() * java.lang.Math.sin(default_rotation));
        }

        public virtual double getSinRA()
        {
            return (rotation.getSin() * java.lang.Math.cos(default_rotation)) - (rotation.getCos() * java.lang.Math.sin(default_rotation));
        }

        public virtual void setRotation(Rotation rotation)
        {
            this.rotation = rotation;
        }

        public virtual void setDefaultRotation(double angle)
        {
            this.default_rotation = angle;
        }

        public virtual double getDefaultRotation()
        {
            return this.default_rotation;
        }

        /// <summary>
        /// Values other than 1 and 2 are ignored without notice, and the current affixment stays in
        /// place.
        /// </summary>
        public virtual void setAffixment(sbyte affixment)
        {
            if (checkAffixmentValidity(affixment))
                this.affixment = affixment;
        }

        public virtual sbyte getAffixment()
        {
            return this.affixment;
        }

        private bool checkAffixmentValidity(sbyte affixment)
        {
            return affixment == 1 || affixment == 2;
        }

        public override bool intersectsWithRectangle(Rectangle rect)
        {
            return false;
        }

        /// <summary>
        /// The corner is taken from the unrotated bounds and then rotated about the center, so it
        /// matches the outline that paint draws.
        /// </summary>
        public override Point getCorner(sbyte cornerName)
        {
            Point corner;
            corner = BoxInfo.getCorner(this.getBounds(), cornerName);
            this.rotatePoint(corner);
            return corner;
        }

        /// <summary>
        /// Only the center moves, so the box keeps its orientation. Requires a non-null center.
        /// </summary>
        public override void applyParallelTranslation(Point moveVector)
        {
            center.translate(moveVector.x, moveVector.y);
        }

        /// <summary>
        /// Unlike getTemplate, the copy gets its own Point and Dimension objects, so moving the
        /// copy does not move this box. Null fields stay null.
        /// </summary>
        public override EdgeSegment getCopy()
        {
            EdgeSegmentRotatedBox copy;
            copy = (EdgeSegmentRotatedBox)new EdgeSegmentRotatedBoxImpl((center == null ? null : new Point(center)), (mySize == null ? null : new Dimension(mySize)));
            copy.setRotation((rotation == null ? null : rotation.getCopy()));
            copy.setDefaultRotation(default_rotation);
            copy.setAffixment(affixment);
            return copy;
        }

        /// <summary>
        /// The box is invalid if center, size or rotation is missing, or if the rotation fails its
        /// own isValid check.
        /// </summary>
        public override bool isValid()
        {
            return !(center == null || mySize == null || rotation == null || !rotation.isValid());
        }

        /// <summary>
        /// The in side is the rotated left edge of the box, the out side its rotated right edge.
        /// </summary>
        public override PlaneSegment[] getInSegments()
        {
            Point o1, o2;
            PlaneSegment[] segments;
            // Both ends of the left edge are built from the unrotated box and then turned about
            // the center. Center and size must be set, and the array always holds one segment.
            o1 = new Point(center.x - mySize.width / 2, center.y - mySize.height / 2);
            o2 = new Point(center.x - mySize.width / 2, center.y + mySize.height / 2);
            rotatePoint(o1);
            rotatePoint(o2);
            segments = new PlaneSegment[1];
            segments[0] = new PlaneSegment(o1, o2);
            return segments;
        }

        public override PlaneSegment[] getOutSegments()
        {
            Point o1, o2;
            PlaneSegment[] segments;
            // Same construction as getInSegments, but on the right edge, where x is center.x +
            // width/2.
            o1 = new Point(center.x + mySize.width / 2, center.y - mySize.height / 2);
            o2 = new Point(center.x + mySize.width / 2, center.y + mySize.height / 2);
            rotatePoint(o1);
            rotatePoint(o2);
            segments = new PlaneSegment[1];
            segments[0] = new PlaneSegment(o1, o2);
            return segments;
        }

        public override void paint(Graphics g)
        {
            Rectangle rect;
            Point p1, p2, p3, p4;
            rect = this.getBounds();
            if (rect == null)
                return;
            p1 = BoxInfo.getCorner(rect, 11);
            p2 = BoxInfo.getCorner(rect, 13);
            p3 = BoxInfo.getCorner(rect, 17);
            p4 = BoxInfo.getCorner(rect, 15);
            rotatePoint(p1);
            rotatePoint(p2);
            rotatePoint(p3);
            rotatePoint(p4);
            // Each corner is rotated separately, and the lines join p1, p2, p4, p3 and back to p1
            // as a closed outline. Nothing is drawn while the bounds are null.
            g.drawLine(p1.x, p1.y, p2.x, p2.y);
            g.drawLine(p2.x, p2.y, p4.x, p4.y);
            g.drawLine(p4.x, p4.y, p3.x, p3.y);
            g.drawLine(p3.x, p3.y, p1.x, p1.y);
        }

        /// <summary>
        /// Derives the rotation from the segment's direction: the new cosine is the line's sinPHY
        /// and the new sine is minus its cosPHY. A line that fails isValid leaves the rotation
        /// unchanged. The Rotation object is changed in place, so any other holder of the same
        /// object sees the change.
        /// </summary>
        private void updateRotation(PlaneSegment segment)
        {
            PlaneLine line;
            line = new PlaneLine(segment.getStartPoint(), segment.getEndPoint());
            if (!line.isValid())
                return;
            rotation.setCos(line.sinPHY());
            rotation.setSin((-1.0D) * line.cosPHY());
        }

        public virtual void attachToLineSegment(EdgeSegmentLine lineSegment)
        {
            Point seg_out, seg_in;
            PlaneSegment segment;
            double coef;
            seg_out = lineSegment.getOutPoint();
            seg_in = lineSegment.getInPoint();
            if (seg_out == null || seg_in == null)
                return;
            // A missing center is created so that the placement below has an object to write into.
            if (center == null)
                center = new Point(0, 0);
            segment = new PlaneSegment(seg_out, seg_in);
            updateRotation(segment);
            // coef is the box's half width as a fraction of the segment length, capped at 1, and
            // it requires a set size. Example: out (0,0), in (100,0) and width 20 give coef 0.1,
            // so affixment 1 puts the center at (10,0) and affixment 2 at (90,0). When the segment
            // is no longer than half the width, coef is 1, so affixment 1 lands on the in point
            // and affixment 2 on the out point.
            coef = java.lang.Math.min((this.mySize.width / 2.0D) / segment.getLength(), 1.0D);
            if (affixment == 1)
            {
                center.x = com.ms.vjsharp.util.Utilities.doubleToInt(seg_out.x * (1.0D - coef) + seg_in.x * coef);
                center.y = com.ms.vjsharp.util.Utilities.doubleToInt(seg_out.y * (1.0D - coef) + seg_in.y * coef);
            }
            else if (affixment == 2)
            {
                center.x = com.ms.vjsharp.util.Utilities.doubleToInt(seg_out.x * coef + seg_in.x * (1.0D - coef));
                center.y = com.ms.vjsharp.util.Utilities.doubleToInt(seg_out.y * coef + seg_in.y * (1.0D - coef));
            }
        }

        /// <summary>
        /// Turns p in place about the center: it is shifted to center-relative coordinates, rotated
        /// by the combined angle and shifted back. Example: center (10,10), cos 0, sin 1 and p
        /// (20,10) give relative (10,0), which rotates to (0,10) and is returned as (10,20). A null
        /// p or center leaves p unchanged.
        /// </summary>
        public virtual void rotatePoint(Point p)
        {
            double cos, sin, tmp_x, tmp_y;
            if (p == null)
                return;
            if (center == null)
                return;
            p.x = p.x - center.x;
            p.y = p.y - center.y;
            // With default_rotation 0 the combined values equal the Rotation's own cosine and
            // sine, so the trigonometry is skipped.
            if (default_rotation == 0.0D)
            {
                cos = rotation.getCos();
                sin = rotation.getSin();
            }
            else
            {
                cos = (rotation.getCos() * java.lang.Math.cos(default_rotation)) + (rotation.getSin() * java.lang.Math.sin(default_rotation));
                sin = (rotation.getSin() * java.lang.Math.cos(default_rotation)) - (rotation.getCos() * java.lang.Math.sin(default_rotation));
            }
            tmp_x = p.x * cos - p.y * sin;
            tmp_y = p.y * cos + p.x * sin;
            p.x = com.ms.vjsharp.util.Utilities.doubleToInt(tmp_x) + center.x;
            p.y = com.ms.vjsharp.util.Utilities.doubleToInt(tmp_y) + center.y;
        }

        public override string ToString()
        {
            string centerAsString;
            string sizeAsString;
            centerAsString = (center == null) ? null : "(" + center.x + "," + center.y + ")";
            sizeAsString = (mySize == null) ? null : "(" + mySize.width + "," + mySize.height + ")";
            return new java.lang.StringBuffer().append("EdgeSegmentRotatedBox:center=").append(centerAsString)
            .append(", size=").append(sizeAsString)
            .append(", rotation=").append(rotation)
            .append(", defRotation=").append(default_rotation)
            .append(", affixment=").append(affixmentAsString(affixment))
            .append(".\n").ToString();
        }

        /// <summary>
        /// Used only by ToString; values outside 1 and 2 print as unknown.
        /// </summary>
        private string affixmentAsString(sbyte affixment)
        {
            switch (affixment)
            {
                case 1:
                    return "start";
                case 2:
                    return "end";
                default:
                    return "unknown";
            }
        }
    }
}
