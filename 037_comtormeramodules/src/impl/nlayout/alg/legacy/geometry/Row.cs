/*
 * Holds one lattice row as a sparse list of Cells indexed by column, using Lattice's origin
 * scheme. The first column added becomes firstCell, later columns at or after it go in cells at
 * offset cell - firstCell, and earlier ones go in negativeCells at index -offset - 1. add creates
 * missing cells on demand, and getCell returns null for any column never added.
 */
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
    /// <summary>
    ///  row of cells
    /// </summary>
    /// <seealso cref="Cell">Cell</seealso>
    public sealed class Row
    {
        private Vector negativeCells;
        private Vector cells;
        private int firstCell;
        public Row()
        {
            negativeCells = null;
            cells = null;
        }
        public void add(Element element, int cell)
        {
            if (cells == null)
            {
                cells = new Vector();
                firstCell = cell;
            }
            cell -= firstCell;
            if (cell >= 0)
            {
                while (cells.size() <= cell)
                {
                    cells.addElement(null);
                }
                if (cells.elementAt(cell) == null)
                {
                    cells.setElementAt(new Cell(), cell);
                }
                Cell c = (Cell)cells.elementAt(cell);
                c.add(element);
            }
            else
            {
                // Example: with firstCell 5, column 3 gives offset -2 and is stored at index 1.
                cell = -cell - 1;
                if (negativeCells == null)
                {
                    negativeCells = new Vector();
                }
                while (negativeCells.size() <= cell)
                {
                    negativeCells.addElement(null);
                }
                if (negativeCells.elementAt(cell) == null)
                {
                    negativeCells.setElementAt(new Cell(), cell);
                }
                Cell c = (Cell)negativeCells.elementAt(cell);
                c.add(element);
            }
        }
        public Cell getCell(int cell)
        {
            if (cells == null)
            {
                return null;
            }
            cell -= firstCell;
            if (cell >= 0)
            {
                // Slots padded with null while the list grew also read back as null.
                return cell >= cells.size() ? null : (Cell) cells.elementAt(cell);
            }
            if (negativeCells == null)
            {
                return null;
            }
            cell = -cell - 1;
            return cell >= negativeCells.size() ? null : (Cell) negativeCells.elementAt(cell);
        }
    }
}
