/*
 * Declares an exception type that carries no message or other state and has only a default
 * constructor.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry {
    public class CannotShiftException : java.lang.Exception {

        public CannotShiftException() {
        }

        /// <summary>
        /// Returns a shallow copy taken from base.MemberwiseClone.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions(
            "1;java/lang/CloneNotSupportedException;")]
        public new System.Object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
