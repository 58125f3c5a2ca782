/*
 * Defines a node type whose getObject returns null unless a subclass overrides it, together with a
 * shallow clone and a text form built by the runtime helper.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.gate {
    public class DiagramNode {

        public DiagramNode() {
        }

        public virtual object getObject() {
            return null;
        }

        /// <summary>
        /// The copy returned comes from base.MemberwiseClone, which is shallow, and the result of
        /// the helper call is discarded.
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
