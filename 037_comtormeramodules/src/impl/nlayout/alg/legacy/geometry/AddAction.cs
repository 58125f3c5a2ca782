/*
 * Implements CellAction to place one Element into each cell it is handed. Callers set the Lattice
 * and the Element and then call process once per cell. getContinueFlag is always true, so this
 * action never asks its caller to stop.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry {
    [com.ms.vjsharp.cor.JavaInterfaces(
        "1;com/tormera/modules/impl/nlayout/alg/legacy/geometry/CellAction;")
    ]
    [com.ms.vjsharp.cor.JavaFlags(48)]
    public sealed class AddAction : CellAction {
        private Lattice latt;
        private Element elem;

        /// <summary>
        /// Both references start null, and process dereferences latt, so setLattice must run before
        /// process.
        /// </summary>
        public AddAction() {
            this.latt = null;
            this.elem = null;
        }

        public void setLattice(Lattice lattice) {
            this.latt = lattice;
        }

        public void setElement(Element element) {
            this.elem = element;
        }

        /// <summary>
        /// Passes the stored element and the given coordinates to Lattice.add, so repeated calls
        /// add the same element to many cells.
        /// </summary>
        public void process(int row, int col) {
            this.latt.add(this.elem, row, col);
        }

        public bool getContinueFlag() {
            return true;
        }

        public Lattice getLattice() {
            return this.latt;
        }

        /// <summary>
        /// The shallow copy shares the same Lattice and Element references as the original.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions(
            "1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227076)]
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
