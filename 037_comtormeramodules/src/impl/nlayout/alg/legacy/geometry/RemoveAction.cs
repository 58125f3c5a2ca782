/*
 * Removes one element from every cell that a LinesManager walk visits in the target lattice.
 * getContinueFlag always returns true, so the walk covers the whole footprint. setLattice and
 * setElement must be called first, and Lattice.remove throws on any visited cell that was never
 * created.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
    /// <summary>
    ///  class providing remove action for LinesManager
    /// </summary>
    /// <seealso cref="CellAction">CellAction</seealso>
    /// <seealso cref="Geometer">Geometer</seealso>
    /// <seealso cref="AddAction">AddAction</seealso>
    /// <seealso cref="CheckAction">CheckAction</seealso>
    public sealed partial class RemoveAction : CellAction
    {
        private Element ox;

        private Lattice targetLattice;
        public RemoveAction()
        {
            targetLattice = null;
            ox = null;
        }
        public void setLattice(Lattice lattice)
        {
            targetLattice = lattice;
        }
        public void setElement(Element element)
        {
            ox = element;
        }
        public void process(int row, int col)
        {
            targetLattice.remove(ox, row, col);
        }
        public bool getContinueFlag()
        {
            return true;
        }
        public Lattice getLattice()
        {
            return targetLattice;
        }
    }
}
