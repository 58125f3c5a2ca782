/*
 * Holds a mutable width and height, read through w and h and replaced together by justResize, plus
 * a resize flag that setToAdjust writes.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.gate {
    public class Item {
        private int height;
        private int width;
        private bool shouldResize;

        /// <summary>
        /// The constructor takes width first and then height; shouldResize starts false as the bool
        /// default.
        /// </summary>
        public Item(int w, int h) {
            this.width = w;
            this.height = h;
        }

        public virtual object getMainProperty() {
            return null;
        }

        public virtual int w() {
            return this.width;
        }

        public virtual int h() {
            return this.height;
        }

        /// <summary>
        /// The parameters come in the reverse order of the constructor, height then width, so
        /// justResize(10, 20) leaves h() at 10 and w() at 20.
        /// </summary>
        public virtual void justResize(int h, int w) {
            this.width = w;
            this.height = h;
        }

        public virtual void setToAdjust(bool b) {
            this.shouldResize = b;
        }

        /// <summary>
        /// The copy is shallow and comes from base.MemberwiseClone.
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
