/*
 * Works out how two rectangles lie relative to each other and records where an edge between them
 * should attach: the side or corner of each box, the direction along it, and a default coordinate
 * for the attach point. A caller supplies the boxes through the two-box constructor or init(start,
 * end), then reads the results through the getters, and getCase sorts the start group into side,
 * corner or invalid. init picks exactly one of four branches from the two intersections that
 * BoxInfo reports, and each branch writes only some of the fields. Attach permissions and
 * directions can also be set from outside.
 */
#region
using System;
using java.awt;
using java.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.graph.edge;
using Math=System.Math;
#endregion

namespace com.tormera.modules.impl.nlayout.graph
{
    /*
    * The class TwoBoxPositionalRelationship esteemed relative positional relationship of two rectangle and store the
    * information, that is needed for drawing edge between them.
    */
    public class TwoBoxPositionalRelationship
    {
        /// <summary>
        /// The three values getCase can return; they are distinct bit values 1, 2 and 4.
        /// </summary>
        public const sbyte SIDE_CASE = 1;
        public const sbyte CORNER_CASE = 2;
        public const sbyte INVALID_CASE = 4;
        /// <summary>
        /// The group is the side or corner an edge attaches to; the side is the one concrete side
        /// used within it. They are equal in the side cases, but a corner group such as
        /// BOTTOM_RIGHT_CORNER is paired with the side BOTTOM.
        /// </summary>
        private Rectangle startBox;
        private Rectangle endBox;
        private sbyte startAttachSide;
        private sbyte endAttachSide;
        private sbyte startAttachGroup;
        private sbyte endAttachGroup;
        private BoxAttachPermission startBoxAttachPermission;
        private BoxAttachPermission endBoxAttachPermission;
        private sbyte startDirection;
        private sbyte endDirection;
        /// <summary>
        /// Direction values that init stores in startDirection and endDirection, chosen from which
        /// box lies further right or further down.
        /// </summary>
        public const sbyte INCREASE = 1;
        public const sbyte DECREASE = 2;
        /// <summary>
        /// A coordinate along the attach group, such as the center of the shared overlap; it stays
        /// UNDEFINED_DEFAULT_POINT until a branch of init that sets it runs.
        /// </summary>
        private int defaultPointForStartGroup;
        private int defaultPointForEndGroup;
        public const int UNDEFINED_DEFAULT_POINT = Int32.MinValue;

        public TwoBoxPositionalRelationship ()
        {
            // With no boxes, setStandartValues gives both ends a TOP side and group, while the
            // default points stay undefined.
            startBox = null;
            endBox = null;
            startBoxAttachPermission = null;
            endBoxAttachPermission = null;
            startDirection = INCREASE;
            endDirection = INCREASE;
            defaultPointForStartGroup = UNDEFINED_DEFAULT_POINT;
            defaultPointForEndGroup = UNDEFINED_DEFAULT_POINT;
            setStandartValues();
        }

        /**
         * Create a new TwoBoxPositionalRelationship by using specified boxes.
      
         */
        public TwoBoxPositionalRelationship ( Rectangle startBox, Rectangle endBox )
        {
            // The fields are reset before init so that any fields init does not write still hold
            // known values. If either box is null, init returns at once and the side and group
            // fields keep their zero default.
            this.startBox = null;
            this.endBox = null;
            startBoxAttachPermission = null;
            endBoxAttachPermission = null;
            startDirection = INCREASE;
            endDirection = INCREASE;
            defaultPointForStartGroup = UNDEFINED_DEFAULT_POINT;
            defaultPointForEndGroup = UNDEFINED_DEFAULT_POINT;
            init(startBox, endBox);
        }

        /**
         * Method init.Initialize data structures according to specified boxes.
      
         */
        public virtual void init ( Rectangle startBox, Rectangle endBox )
        {
            // The boxes are replaced, but the fields the chosen branch does not write keep their
            // previous values. For example, the overlap branch leaves the directions and default
            // points from an earlier call.
            this.startBox = startBox;
            this.endBox = endBox;
            init();
        }

        /**
         * Method init.Initialize data structures according to specified boxes.
      
         */
        public virtual void init ()
        {
            // Nothing can be computed without both boxes, so every result field stays as it was.
            if (startBox == null || endBox == null)
            {
                return;
            }
            LineSegment boxesXIntersection = BoxInfo.getBoxesXIntersection(startBox, endBox);
            LineSegment boxesYIntersection = BoxInfo.getBoxesYIntersection(startBox, endBox);
            // Only the X intersection is present, so the boxes share a horizontal range and the
            // edge runs between a top side and a bottom side.
            if (boxesXIntersection != null && boxesYIntersection == null)
            {
                // A larger y means the start box is lower. For example, with start y=100 and end
                // y=10, the start attaches at TOP and the end at BOTTOM.
                if (startBox.y > endBox.y)
                {
                    startAttachSide = BoxInfo.TOP;
                    endAttachSide = BoxInfo.BOTTOM;
                }
                else
                {
                    startAttachSide = BoxInfo.BOTTOM;
                    endAttachSide = BoxInfo.TOP;
                }
                startAttachGroup = startAttachSide;
                endAttachGroup = endAttachSide;
                // Both ends move the same way: DECREASE when the start box is further right than
                // the end box, and INCREASE otherwise, including when the x values are equal.
                if (startBox.x > endBox.x)
                {
                    startDirection = DECREASE;
                    endDirection = DECREASE;
                }
                else
                {
                    startDirection = INCREASE;
                    endDirection = INCREASE;
                }
                // Both ends share the center of the X overlap, converted to int by
                // Utilities.floatToInt. An overlap whose center is 50 gives 50 for both default
                // points.
                defaultPointForStartGroup = Utilities.floatToInt(boxesXIntersection.getCenter());
                defaultPointForEndGroup = defaultPointForStartGroup;
            }
            else if (boxesXIntersection == null && boxesYIntersection != null)
            {
                if (startBox.x > endBox.x)
                {
                    startAttachSide = BoxInfo.LEFT;
                    endAttachSide = BoxInfo.RIGHT;
                }
                else
                {
                    startAttachSide = BoxInfo.RIGHT;
                    endAttachSide = BoxInfo.LEFT;
                }
                startAttachGroup = startAttachSide;
                endAttachGroup = endAttachSide;
                if (startBox.y > endBox.y)
                {
                    startDirection = DECREASE;
                    endDirection = DECREASE;
                }
                else
                {
                    startDirection = INCREASE;
                    endDirection = INCREASE;
                }
                defaultPointForStartGroup = Utilities.floatToInt(boxesYIntersection.getCenter());
                defaultPointForEndGroup = defaultPointForStartGroup;
            }
            else if (boxesXIntersection == null && boxesYIntersection == null)
            {
                // The offset runs from the start box's center to the end box's top-left corner,
                // and the halves use integer division. With start (0,0,20,20) and end at (50,40),
                // the center is (10,10) and the offset is (40,30).
                Point boxesOffset = new Point(endBox.x - (startBox.x + startBox.width/2),
                    endBox.y - (startBox.y + startBox.height/2));
                // If either component of the offset is exactly zero, none of the four branches
                // matches, and the groups, sides, directions and default points all keep their
                // earlier values.
                if (boxesOffset.x > 0 && boxesOffset.y > 0)
                {
                    startAttachGroup = BoxInfo.BOTTOM_RIGHT_CORNER;
                    endAttachGroup = BoxInfo.TOP_LEFT_CORNER;
                    startAttachSide = BoxInfo.BOTTOM;
                    endAttachSide = BoxInfo.LEFT;
                    startDirection = DECREASE;
                    endDirection = INCREASE;
                    // Continuing the example above, the start default is 0+20=20, the x of its
                    // right edge, and the end default is 40, the y of its top edge.
                    defaultPointForStartGroup = startBox.x + startBox.width;
                    defaultPointForEndGroup = endBox.y;
                }
                else if (boxesOffset.x > 0 && boxesOffset.y < 0)
                {
                    startAttachGroup = BoxInfo.TOP_RIGHT_CORNER;
                    endAttachGroup = BoxInfo.BOTTOM_LEFT_CORNER;
                    startAttachSide = BoxInfo.RIGHT;
                    endAttachSide = BoxInfo.BOTTOM;
                    startDirection = INCREASE;
                    endDirection = INCREASE;
                    defaultPointForStartGroup = startBox.y;
                    defaultPointForEndGroup = endBox.x;
                }
                else if (boxesOffset.x < 0 && boxesOffset.y > 0)
                {
                    startAttachGroup = BoxInfo.BOTTOM_LEFT_CORNER;
                    endAttachGroup = BoxInfo.TOP_RIGHT_CORNER;
                    startAttachSide = BoxInfo.LEFT;
                    endAttachSide = BoxInfo.TOP;
                    startDirection = DECREASE;
                    endDirection = DECREASE;
                    defaultPointForStartGroup = startBox.y + startBox.height;
                    defaultPointForEndGroup = endBox.x + endBox.width;
                }
                else if (boxesOffset.x < 0 && boxesOffset.y < 0)
                {
                    startAttachGroup = BoxInfo.TOP_LEFT_CORNER;
                    endAttachGroup = BoxInfo.BOTTOM_RIGHT_CORNER;
                    startAttachSide = BoxInfo.TOP;
                    endAttachSide = BoxInfo.RIGHT;
                    startDirection = INCREASE;
                    endDirection = DECREASE;
                    defaultPointForStartGroup = startBox.x;
                    defaultPointForEndGroup = endBox.y + endBox.height;
                }
            }
            else if (boxesXIntersection != null && boxesYIntersection != null)
            {
                // Every start side is paired with every end side. Only pairs that getSidesOffset
                // accepts are scored, keyed by their distance in a TreeMap sorted by key.
                TreeMap sideRatingMap = new TreeMap();
                for (Iterator iterator = BoxInfo.getSidesIterator(); iterator.hasNext();)
                {
                    java.lang.Byte startBoxSide = (java.lang.Byte) iterator.next();
                    for (Iterator iterator1 = BoxInfo.getSidesIterator(); iterator1.hasNext();)
                    {
                        java.lang.Byte endBoxSide = (java.lang.Byte) iterator1.next();
                        Point sidesPair = new Point(startBoxSide.intValue(), endBoxSide.intValue());
                        int sideOffset = getSidesOffset((sbyte) sidesPair.x, (sbyte) sidesPair.y);
                        if (sideOffset != -1)
                        {
                            // When two pairs have the same offset, put overwrites the earlier one,
                            // so the pair visited later in the iteration wins the tie.
                            sideRatingMap.put(new java.lang.Integer(sideOffset), sidesPair);
                        }
                    }
                }
                // firstKey is the smallest offset, which selects the side pair whose constant
                // coordinates lie closest together.
                java.lang.Integer bestOffset = (java.lang.Integer) sideRatingMap.firstKey();
                if (bestOffset == null)
                {
                    setStandartValues();
                    return;
                }
                Point sidesPairRecord = (Point) sideRatingMap.get(bestOffset);
                if (sidesPairRecord == null)
                {
                    setStandartValues();
                    return;
                }
                // This branch sets only the groups and sides, which are equal here. Directions and
                // default points keep their previous values.
                startAttachGroup = (sbyte) sidesPairRecord.x;
                endAttachGroup = (sbyte) sidesPairRecord.y;
                startAttachSide = startAttachGroup;
                endAttachSide = endAttachGroup;
            }
        }


        /**
         * Method setStandartValues.
      
         */
        private void setStandartValues ()
        {
            // Only the groups and sides are reset to TOP, while the directions and default points
            // are left unchanged.
            startAttachGroup = BoxInfo.TOP;
            endAttachGroup = BoxInfo.TOP;
            startAttachSide = BoxInfo.TOP;
            endAttachSide = BoxInfo.TOP;
        }

        /**
         * Method getSidesOffset.Give margin of inclusion for gruven box sides.
      
         */
        private int getSidesOffset ( sbyte side1, sbyte side2 )
        {
            // Two sides can be compared only if they fix the same kind of coordinate, as reported
            // by getSideConstantCoordinate. A mismatched pair returns -1, and init skips it.
            if (BoxInfo.getSideConstantCoordinate(side1) != BoxInfo.getSideConstantCoordinate(side2))
            {
                return -1;
            }
            // The score is the absolute distance between the two sides' fixed coordinates. A start
            // side at 10 and an end side at 25 give 15.
            return Math.Abs(BoxInfo.getSideConstantCoordinateValue(startBox, side1) -
                            BoxInfo.getSideConstantCoordinateValue(endBox, side2));
        }

        /**
         * Method getStartAttachSide.
      
         * @return Returns the startAttachSide.
         */
        public virtual sbyte getStartAttachSide ()
        {
            return startAttachSide;
        }

        /**
         * Method getEndAttachSide.
      
         * @return Returns the endAttachSide.
         */
        public virtual sbyte getEndAttachSide ()
        {
            return endAttachSide;
        }

        /**
         * Method getStartAttachGroup.
      
         * @return Returns the startAttachGroup.
         */
        public virtual sbyte getStartAttachGroup ()
        {
            return startAttachGroup;
        }

        /**
         * Method getEndAttachGroup.
      
         * @return Returns the endAttachGroup.
         */
        public virtual sbyte getEndAttachGroup ()
        {
            return endAttachGroup;
        }

        /**
         * Method getStartBox.
      
         * @return Returns the startBox.
         */
        public virtual Rectangle getStartBox ()
        {
            return startBox;
        }

        /**
         * Method getEndBox.
      
         * @return Returns the endBox.
         */
        public virtual Rectangle getEndBox ()
        {
            return endBox;
        }

        /**
         * Method isValid.
      
         */
        public virtual bool isValid ()
        {
            // This reports only whether both boxes are set. It does not check that init found a
            // case.
            return !(startBox == null || endBox == null);
        }

        /**
         * Method getCase.
      
         * @return Returns the twoBoxCase.
         */
        public virtual sbyte getCase ()
        {
            // Only the start group is examined, and it is tested as a corner first. The end group
            // has no effect on the result.
            if (BoxInfo.cornerIsValid(startAttachGroup))
            {
                return CORNER_CASE;
            }
            else if (BoxInfo.sideIsValid(startAttachGroup))
            {
                return SIDE_CASE;
            }
            return INVALID_CASE;
        }

        /**
         * Method setStartBoxAttachPermission.
      
         * @param startBoxAttachPermission the new startBoxAttachPermission.
         */
        public virtual void setStartBoxAttachPermission ( BoxAttachPermission startBoxAttachPermission )
        {
            this.startBoxAttachPermission = startBoxAttachPermission;
        }

        /**
         * Method setEndBoxAttachPermission.
      
         * @param endBoxAttachPermission the new endBoxAttachPermission.
         */
        public virtual void setEndBoxAttachPermission ( BoxAttachPermission endBoxAttachPermission )
        {
            this.endBoxAttachPermission = endBoxAttachPermission;
        }

        /**
         * Method getStartBoxAttachPermission.
      
         * @return Returns the startBoxAttachPermission.
         */
        public virtual BoxAttachPermission getStartBoxAttachPermission ()
        {
            return this.startBoxAttachPermission;
        }

        /**
         * Method getEndBoxAttachPermission.
      
         * @return Returns the endBoxAttachPermission.
         */
        public virtual BoxAttachPermission getEndBoxAttachPermission ()
        {
            return this.endBoxAttachPermission;
        }

        /**
         * Method setStartDirection.
      
         * @param direction the new startDirection.
         */
        public virtual void setStartDirection ( sbyte direction )
        {
            this.startDirection = direction;
        }

        /**
         * Method getStartDirection.
      
         * @return Returns the startDirection.
         */
        public virtual sbyte getStartDirection ()
        {
            return startDirection;
        }

        /**
         * Method setEndDirection.
      
         * @param direction the new endDirection.
         */
        public virtual void setEndDirection ( sbyte direction )
        {
            this.endDirection = direction;
        }

        /**
         * Method getEndDirection.
      
         * @return Returns the endDirection.
         */
        public virtual sbyte getEndDirection ()
        {
            return endDirection;
        }


        /**
         * Method getDefaultPointForStartGroup.
      
         * @return Returns the defaultPointForStartGroup.
         */
        public virtual int getDefaultPointForStartGroup ()
        {
            return this.defaultPointForStartGroup;
        }

        /**
         * Method getDefaultPointForEndGroup.
      
         * @return Returns the defaultPointForEndGroup.
         */
        public virtual int getDefaultPointForEndGroup ()
        {
            return this.defaultPointForEndGroup;
        }

        /// <summary>
        /// When no permission object is given, the full side list from BoxInfo.getSides is returned
        /// instead.
        /// </summary>
        private ArrayList getSidesAvailableToAttach ( BoxAttachPermission t )
        {
            if (t != null)
            {
                return t.getSidesAvailableToAttach();
            }
            return BoxInfo.getSides();
        }

        /**
         * Method ToString.
      
         * @return returns a String object representation of this TwoBoxPositionalRelationship.
         */
        public override String ToString ()
        {
            // Sides are named with getSideName and groups with getElementName, because a group may
            // be a corner.
            return "TwoBoxPositionalRelationship :\n" + "\t   startAttachSide = " +
                   BoxInfo.getSideName(startAttachSide) + "\n" + "\t     endAttachSide = " +
                   BoxInfo.getSideName(endAttachSide) + "\n" + "\t  startAttachGroup = " +
                   BoxInfo.getElementName(startAttachGroup) + "\n" + "\t    endAttachGroup = " +
                   BoxInfo.getElementName(endAttachGroup) + "." + "\n";
        }

        /// <summary>
        /// base.MemberwiseClone makes a shallow copy, so the copy shares the same Rectangle and
        /// BoxAttachPermission objects as the original.
        /// </summary>
        [JavaFlags(4227076)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual Object MemberwiseClone ()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
