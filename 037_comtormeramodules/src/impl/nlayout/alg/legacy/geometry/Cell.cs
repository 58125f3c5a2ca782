/*
 * Keeps the Elements stored at one lattice position in a Vector and offers a cursor-style walk:
 * getFirst resets the cursor to the start, getNext moves it forward, and both return null once
 * past the end.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry {
    [com.ms.vjsharp.cor.JavaFlags(48)]
    public sealed class Cell {
        private java.util.Vector v;
        /// <summary>
        /// index is the one cursor shared by getFirst and getNext, so two walks over the same Cell
        /// that run interleaved disturb each other.
        /// </summary>
        private int index;

        [com.ms.vjsharp.cor.JavaFlags(0)]
        public Cell() {
            this.v = new java.util.Vector();
            this.index = 0;
        }

        /// <summary>
        /// Appends with no duplicate check, so the same element can appear twice.
        /// </summary>
        public void add(Element obj) {
            this.v.addElement(obj);
        }

        /// <summary>
        /// removeElement drops only the first equal entry, and removing an element that isn't
        /// present throws a RuntimeException carrying "CELL001".
        /// </summary>
        public void remove(Element obj) {
            if (!this.v.removeElement(obj)) {
                throw new java.lang.RuntimeException("CELL001");
            }
        }

        public Element getFirst() {
            this.index = 0;
            return !this.v.isEmpty() ? (Element)this.v.elementAt(0) : null;
        }

        /// <summary>
        /// Example with two elements: getFirst returns the first and sets index to 0, getNext
        /// returns the second at index 1, and the next getNext returns null at index 2. Calling
        /// getNext without getFirst carries on from wherever the cursor was left.
        /// </summary>
        public Element getNext() {
            this.index++;
            return this.index >= this.v.size() ? null : (Element)this.v.elementAt(this.index);
        }

        /// <summary>
        /// The shallow copy shares the same Vector, so a change made through either object shows in
        /// both.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions(
            "1;java/lang/CloneNotSupportedException;")]
        public object MemberwiseClone() {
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
