/*
 * Defines a link type whose getPointsArray gives back an empty java.awt.Point array, together with
 * a shallow clone and a text form built by the runtime helper.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.gate {
    public class GraphLink {

        public GraphLink() {
        }

        public virtual java.awt.Point[] getPointsArray() {
            // count is fixed at 0, so the negative-size branch never runs and each call returns a
            // new zero-length array, never null.
            int count = 0;
            if (count >= 0) {
            } else {
                throw new java.lang.NegativeArraySizeException();
            }
            return new java.awt.Point[count];
        }

        /// <summary>
        /// The copy comes from base.MemberwiseClone, which is shallow, and the helper's result is
        /// discarded.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions(
            "1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(
                this);
        }
    }
}
