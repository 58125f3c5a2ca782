/*
 * Holds an edge label as an axis-aligned box, with position a, b and size c, d, plus an optional
 * rotation about that position, and converts it to and from LabelInfo. When the label is marked
 * oriented (ue), getNativeBounds and paint turn its four corners through rotatePoint using the cos
 * and sin pair held in ug, and calculateRotation can derive that pair from a guide segment. The
 * affixment settings (group uh, edge-relative flag ui and ordering number e) travel with getInfo,
 * scanInfo and getCopy. setAffixment stores only the groups that affixmentGroupIsValid accepts.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge {
    using System;
    using util = com.ms.vjsharp.util.Utilities;
    using ArrayList = java.util.ArrayList;
    using Dimension = java.awt.Dimension;
    using Graphics = java.awt.Graphics;
    using Point = java.awt.Point;
    using Rectangle = java.awt.Rectangle;
    using com.tormera.modules.impl.nlayout.graph.info;
    using com.tormera.modules.nlayout.geometry;
    using com.tormera.modules.nlayout.graph.edge;
    using com.tormera.modules.nlayout.graph.info;
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/tormera/modules/nlayout/graph/edge/Label;")]
    public class LabelImpl : com.tormera.modules.nlayout.graph.edge.Label {
        /// <summary>
        /// a and b are the label's x and y, as returned by getX and getY, and they are the pivot
        /// that rotatePoint turns corners around.
        /// </summary>
        private int a;
        private int b;
        /// <summary>
        /// c and d are width and height; getBounds builds its rectangle from a, b, c and d in that
        /// order.
        /// </summary>
        private int c;
        private int d;
        /// <summary>
        /// ue is the oriented flag: when it is true, getNativeBounds and paint rotate the corners,
        /// and it also lets calculateRotation overwrite ug.
        /// </summary>
        private bool ue;
        /// <summary>
        /// uf is the calculate-rotation flag; either it or ue is enough for calculateRotation to
        /// change ug.
        /// </summary>
        private bool uf;
        /// <summary>
        /// ug holds the cos and sin pair; rotatePoint returns points unchanged when it is null.
        /// </summary>
        private Rotation ug;
        /// <summary>
        /// uh is the affixment group; getAffixmentGroupName names 1 start, 2 end, and anything
        /// else, including the default 4, no.
        /// </summary>
        private sbyte uh;
        /// <summary>
        /// ui is the edge-relative positioning flag, named over when true and under when false.
        /// </summary>
        private bool ui;
        private int e;
        /// <summary>
        /// Both setters ignore null, so this label stays at (0, 0) with size 0 by 0 until it is
        /// set.
        /// </summary>
        public LabelImpl()
            : this((Point)null, (Dimension)null) {
        }
        public LabelImpl(Dimension size)
            : this((Point)null, size) {
        }
        /// <summary>
        /// Defaults are set first: not oriented, no calculated rotation, a fresh Rotation, group 4
        /// and edge-relative positioning on. Size and position are then applied, and each is
        /// skipped if null.
        /// </summary>
        public LabelImpl(Point position, Dimension size) {
            ue = false;
            uf = false;
            ug = new Rotation();
            uh = 4;
            ui = true;
            setSize(size);
            setPosition(position);

        } //end LabelImpl()

        public virtual void setSize(Dimension size) {
            if (size != null) {
                c = size.width;
                d = size.height;
            } //end if

        } //end setSize()

        public virtual void setSize(int width, int height) {
            c = width;
            d = height;

        } //end setSize()

        public virtual int getWidth() {
            return c;

        } //end getWidth()

        public virtual int getHeight() {
            return d;

        } //end getHeight()

        public virtual void setPosition(Point position) {
            if (position != null) {
                a = position.x;
                b = position.y;
            } //end if

        } //end setPosition()

        public virtual void setPosition(int x, int y) {
            a = x;
            b = y;

        } //end setPosition()

        public virtual int getX() {
            return a;

        }

        public virtual int getY() {
            return b;

        }

        public virtual Rectangle getBounds() {
            return new Rectangle(a, b, c, d);

        }

        public virtual Rectangle getNativeBounds() {
            // An unrotated label's native bounds equal getBounds. Otherwise the four corners are
            // rotated about (a, b) and the box that BoxInfo.getCoverBox builds over them is
            // returned.
            Rectangle rect = getBounds();
            if (ue) {
                ArrayList pointList = new ArrayList();
                pointList.add(rotatePoint(BoxInfo.getCorner(rect, 11)));
                pointList.add(rotatePoint(BoxInfo.getCorner(rect, 13)));
                pointList.add(rotatePoint(BoxInfo.getCorner(rect, 15)));
                pointList.add(rotatePoint(BoxInfo.getCorner(rect, 17)));
                return BoxInfo.getCoverBox(pointList);
            } //end if
            else {
                return rect;
            } //end if

        } //end getNativeBounds()

        public virtual LabelInfo getInfo() {
            // Every setting goes into a new LabelInfoImpl; ug itself is passed to setRotation, not
            // a getCopy of it.
            LabelInfo info = new LabelInfoImpl();
            info.setPosition(a, b);
            info.setSize(c, d);
            info.setOriented(ue);
            info.setRotation(ug);
            info.setCalculateRotation(uf);
            info.setAffixment(getAffixmentGroup(), getEdgeRelativePositioning()
                , getOrderingNoInGroup());
            return info;

        } //end getInfo()

        public virtual void scanInfo(LabelInfo info) {
            // A null info leaves the label unchanged.
            if (info == null) {
                return;
            } //end if

            a = info.getX();
            b = info.getY();
            c = info.getWidth();
            d = info.getHeight();
            // An invalid group in info is ignored by setAffixment, so the previous group stays,
            // while the edge-relative flag and ordering number are still taken.
            setAffixment(info.getAffixmentGroup(), info.getEdgeRelativePositioning(),
                info.getOrderingNoInGroup());
            setOriented(info.isOriented());
            // The values are written into the existing ug rather than replacing it, so a Rotation
            // obtained earlier from getRotation also sees them.
            ug.setCos(info.getCos());
            ug.setSin(info.getSin());
            uf = info.getCalculateRotation();

        } //end scanInfo()

        public virtual void setAffixment(sbyte affixmentGroup, bool edgeRelativePositioning
                , int orderingNo) {
            // Only groups 1, 2 and 4 are stored; any other value keeps the current group, while
            // the other two arguments are always applied.
            if (affixmentGroupIsValid(affixmentGroup)) {
                uh = affixmentGroup;

            } //end if

            ui = edgeRelativePositioning;
            e = orderingNo;

        } //end setAffixment()

        public virtual bool isOriented() {
            return ue;

        } //end isOriented()

        public virtual void setOriented(bool orientation) {
            ue = orientation;

        } //end setOriented()

        public virtual Rotation getRotation() {
            return ug;

        } //end getRotation()

        public virtual void setRotation(Rotation rotation) {
            ug = rotation;

        } //end setRotation()

        public virtual void setCalculateRotation(bool calculateRotation) {
            uf = calculateRotation;

        } //end setCalculateRotation()

        public virtual bool getCalculateRotation() {
            return uf;

        } //end getCalculateRotation()

        public virtual void calculateRotation(Point startPointOfGuideSegment, Point
                endPointOfGuideSegment) {
            PlaneLine guideSegLine = new PlaneLine(startPointOfGuideSegment, endPointOfGuideSegment)
                ;
            // A guide segment that PlaneLine reports as invalid leaves ug untouched.
            if (!guideSegLine.isValid()) {
                return;
            } //end if

            // The stored pair is the guide line's (cosPHY, sinPHY) pair turned a quarter turn: cos
            // = -sinPHY and sin = cosPHY. For example, a line with cosPHY 1 and sinPHY 0 gives cos
            // 0 and sin 1.
            if (uf||ue) {
                ug.setCos( - (double)(1 )*guideSegLine.sinPHY());
                ug.setSin(guideSegLine.cosPHY());
            } //end if

        } //end calculateRotation()

        /// <summary>
        /// Rotates about (a, b): with relX and relY as the offset from it, the result is (relX*cos
        /// + relY*sin, relY*cos - relX*sin) shifted back by (a, b). Example: with cos 0 and sin 1,
        /// the point (a + 10, b) has offset (10, 0) and becomes (a, b - 10).
        /// </summary>
        public virtual Point rotatePoint(Point point) {
            if (ug == null) {
                return point;
            } //end if

            int relX = point.x - a;
            int relY = point.y - b;
            double cos = ug.getCos();
            double sin = ug.getSin();
            return new Point(util.doubleToInt(relX*cos+relY*sin)+a, util.doubleToInt(
                relY*cos-relX*sin)+b);

        } //end rotatePoint()

        /// <summary>
        /// Accepts exactly 1, 2 and 4, the groups that setAffixment will store.
        /// </summary>
        public static bool affixmentGroupIsValid(sbyte affixmentGroup) {
            return affixmentGroup==1||affixmentGroup==4||affixmentGroup==2;

        } //end affixmentGroupIsValid()

        public override String ToString() {
            // uh and ui are printed through the name helpers, not as raw values.
            return "Label = [; " + "position = (" + a + ", " + b + "); " + "size = (" +
                c + ", " + d + "); " + "affGroup = " + getAffixmentGroupName(uh) + "; " +
                "affEdgeRelPositioning = " + getEdgeRelativePositioningName(ui) + "; " +
                "affOrderingNo = " + e + "]\n";

        } //end toString()

        public virtual sbyte getAffixmentGroup() {
            return uh;

        }

        public virtual bool getEdgeRelativePositioning() {
            return ui;

        }

        public virtual int getOrderingNoInGroup() {
            return e;

        }

        public virtual void applyParallelTranslation(Point moveVector) {
            // Only the position moves; size and rotation stay. A null vector does nothing.
            if (moveVector != null) {
                a += moveVector.x;
                b += moveVector.y;
            } //end if

        } //end applyParallelTranslation()

        public virtual Label getCopy() {
            // Every setting is transferred to a new label, with the rotation given as ug.getCopy()
            // instead of ug itself.
            Label lab = new LabelImpl();
            lab.setPosition(a, b);
            lab.setSize(c, d);
            lab.setAffixment(uh, ui, e);
            lab.setOriented(ue);
            lab.setRotation(ug.getCopy());
            lab.setCalculateRotation(uf);
            return lab;

        } //end getCopy()

        /// <summary>
        /// Draws the outline as four lines joining the corners in turn, rotated about (a, b) when
        /// ue is true; a null Graphics draws nothing.
        /// </summary>
        public virtual void paint(Graphics g) {
            bool oriented = true;
            if (g == null) {
                return;
            } //end if

            Rectangle rect = getBounds();
            if (rect == null) {
                return;
            } //end if

            Point nextCorner = BoxInfo.getCorner(rect, 11);
            Point rightCorner = BoxInfo.getCorner(rect, 13);
            Point prevCorner = BoxInfo.getCorner(rect, 15);
            Point leftCorner = BoxInfo.getCorner(rect, 17);
            // oriented is always true here, so the corners are rotated exactly when ue is set.
            if (ue == oriented) {
                nextCorner = rotatePoint(nextCorner);
                rightCorner = rotatePoint(rightCorner);
                prevCorner = rotatePoint(prevCorner);
                leftCorner = rotatePoint(leftCorner);
            } //end if

            g.drawLine(nextCorner.x, nextCorner.y, rightCorner.x, rightCorner.y);
            g.drawLine(rightCorner.x, rightCorner.y, prevCorner.x, prevCorner.y);
            g.drawLine(prevCorner.x, prevCorner.y, leftCorner.x, leftCorner.y);
            g.drawLine(leftCorner.x, leftCorner.y, nextCorner.x, nextCorner.y);

        } //end paint()

        /// <summary>
        /// Any value other than 1 or 2, including the accepted group 4, is named no.
        /// </summary>
        public static String getAffixmentGroupName(sbyte affixmentGroup) {
            if (affixmentGroup==1) {
                return "start";

            } //end if

            if (affixmentGroup==2) {
                return "end";

            } //end if

            return "no";

        } //end getAffixmentGroupName()

        public static String getEdgeRelativePositioningName(bool edgeRelPos) {
            bool overPos = true;
            if (edgeRelPos == overPos) {
                return "over";

            } else {
                return "under";

            } //end if

        } //end getEdgeRelativePositioningName()


        [com.ms.vjsharp.cor.JavaThrownExceptions(
             "1;java/lang/CloneNotSupportedException;")
        ]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            // The object returned is the shallow copy from base.MemberwiseClone, so it shares ug
            // with this label; the result of ObjectImpl.clone is not kept.
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
} //end namespace
