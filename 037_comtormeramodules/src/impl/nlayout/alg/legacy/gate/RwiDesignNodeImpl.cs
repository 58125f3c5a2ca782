/*
 * Defines a node type whose getShapeType returns null unless a subclass overrides it, together
 * with a shallow clone and a text form built by the runtime helper.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.gate {
    public class RwiDesignNodeImpl {

        public RwiDesignNodeImpl() {
        }

        public virtual object getShapeType() {
            return null;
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
