/*
 * Accepts or rejects line segments by comparing their length with a minimum given at construction.
 */
namespace com.tormera.modules.impl.nlayout.graph.edge {
    using System;
    using com.tormera.modules.nlayout.geometry;
    [com.ms.vjsharp.cor.JavaInterfaces(
         "1;com/tormera/modules/nlayout/geometry/LineSegmentFilter;"
     )
    ]
    public class LineSegmentLengthFilter : LineSegmentFilter {
        /// <summary>
        /// a is the required minimum length.
        /// </summary>
        private int a;
        public LineSegmentLengthFilter(int requiredLength) {
            a = requiredLength;

        } //end LineSegmentLengthFilter()

        /// <summary>
        /// A null segment passes. Otherwise a segment passes when its length is at least a, so with
        /// a = 10 a length of 9 fails and a length of 10 passes.
        /// </summary>
        public virtual bool checkCondition(LineSegment segment) {
            if (segment == null) {
                return true;

            } //end if

            if (segment.getLength() < a) {
                return false;

            } //end if

            return true;
        } //end checkCondition


        [com.ms.vjsharp.cor.JavaThrownExceptions(
             "1;java/lang/CloneNotSupportedException;")
        ]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            // Returns the shallow copy from base.MemberwiseClone; the result of ObjectImpl.clone
            // is not kept.
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override String ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
} //end namespace
