/*
 * Implements CellAction to test, using Geometer.mayCombine, whether an Element may combine with
 * every element already present in each visited cell. Callers set the mark, the Geometer, the
 * Lattice and the Element, call start to clear the previous result, and then call process once per
 * cell. The first conflicting element is kept as the reason and turns the continue flag false. An
 * element that passes is stamped with the current mark, and stamped elements are skipped
 * afterwards, so an element met in several cells is checked once per mark.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry {
    [com.ms.vjsharp.cor.JavaFlags(48)]
    [com.ms.vjsharp.cor.JavaInterfaces(
        "1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CellAction;")
    ]
    public sealed class CheckAction : CellAction {
        private int mark;
        private Geometer geom;
        private Lattice latt;
        private Element elem;
        private Element reason;

        public CheckAction() {
            this.geom = null;
            this.latt = null;
            this.elem = null;
            this.reason = null;
        }

        public void setCurrentMark(int mark) {
            this.mark = mark;
        }

        public void setGeometer(Geometer geometer) {
            this.geom = geometer;
        }

        public void setLattice(Lattice lattice) {
            this.latt = lattice;
        }

        public void setElement(Element element) {
            this.elem = element;
        }

        /// <summary>
        /// Call this before each new check; otherwise a reason left from the last check keeps
        /// getContinueFlag false.
        /// </summary>
        public void start() {
            this.reason = null;
        }

        public void process(int row, int col) {
            // A null cell means there is nothing at that position and counts as no conflict.
            Cell c = this.latt.getCell(row, col);
            if (c != null) {
                for (Element e = c.getFirst(); e != null; e = c.getNext()) {
                    if (e.mark == this.mark) {
                        continue;
                    }
                    // On the first refusal the conflicting element is stored and the loop stops.
                    // That element is not stamped, so a later check with the same mark tests it
                    // again.
                    if (!this.geom.mayCombine(this.elem, e)) {
                        this.reason = e;
                        break;
                    }
                    e.mark = this.mark;
                }
            }
        }

        public bool getContinueFlag() {
            // The expression reads as (reason != null) == false, so it is true only while no
            // reason has been recorded. process never clears reason, so once it is set the flag
            // stays false until start runs.
            return this.reason != null == false;
        }

        public Lattice getLattice() {
            return this.latt;
        }

        public Element getReason() {
            return this.reason;
        }

        /// <summary>
        /// The shallow copy shares the Geometer, Lattice, Element and reason references with the
        /// original.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
        [com.ms.vjsharp.cor.JavaThrownExceptions(
            "1;java/lang/CloneNotSupportedException;")]
        public new object MemberwiseClone() {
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
