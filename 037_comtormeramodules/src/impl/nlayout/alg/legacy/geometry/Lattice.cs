/*
 * Stores elements in a sparse square grid of cells whose row and column indices may be negative.
 * The first row ever added becomes the origin: rows at or after it go in rows at offset row -
 * firstRow, and rows before it go in negativeRows at index -offset - 1. Each slot holds a Row that
 * uses the same scheme for columns. Callers turn pixel coordinates into cell indices with the
 * calculate methods, then call add, remove or getCell.
 */
using java.lang;
using java.util;

namespace com.tormera.modules.impl.nlayout.alg.legacy.geometry
{
    /// <summary>
    ///  lattice for lines
    /// </summary> 
    public sealed class Lattice
    {

        /// <summary>
        /// Side length of every cell, so cell width and height are both this value.
        /// </summary>
        private int size;
        private Vector negativeRows;
        private Vector rows;
        /// <summary>
        /// Set by the first add after construction or clear, and meaningless while rows is null.
        /// </summary>
        private int firstRow;
        public Lattice(int cellSize)
        {
            negativeRows = null;
            rows = null;
            size = cellSize;
        }
        public int calculateCol(int x)
        {
            // Floor division, so negative coordinates land in negative cells: with size 10, x = -1
            // and x = -10 both give -1 and x = -11 gives -2, where plain integer division would
            // put -1 in cell 0.
            return x < 0 ? -((-x - 1) / size) - 1 : (x / size);
        }
        public int calculateRow(int y)
        {
            return y < 0 ? -((-y - 1) / size) - 1 : y / size;
        }
        public int calculateInnerX(int x)
        {
            // Keeps the offset in 0..size-1 for negative x as well: with size 10, x = -1 gives 9
            // and x = -10 gives 0.
            return x < 0 ? size - 1 - (-x - 1) % size : x % size;
        }
        public int calculateInnerY(int y)
        {
            return y < 0 ? size - 1 - (-y - 1) % size : y % size;
        }
        public int getCellWidth()
        {
            return size;
        }
        public int getCellHeight()
        {
            return size;
        }
        public void clear()
        {
            negativeRows = null;
            rows = null;
        }
        public bool isEmpty()
        {
            // True only until the first add after construction or clear; removing elements never
            // makes the lattice empty again.
            return rows == null;
        }
        public void add(Element element, int row, int col)
        {
            if (rows == null)
            {
                rows = new Vector();
                firstRow = row;
            }
            row -= firstRow;
            if (row >= 0)
            {
                while (rows.size() <= row)
                {
                    rows.addElement(null);
                }
                if (rows.elementAt(row) == null)
                {
                    rows.setElementAt(new Row(), row);
                }
                Row r = (Row)rows.elementAt(row);
                r.add(element, col);
            }
            else
            {
                // Example: with firstRow 5, row 3 gives offset -2 and is stored at negativeRows
                // index 1; offset -1 maps to index 0.
                row = -row - 1;
                if (negativeRows == null)
                {
                    negativeRows = new Vector();
                }
                while (negativeRows.size() <= row)
                {
                    negativeRows.addElement(null);
                }
                if (negativeRows.elementAt(row) == null)
                {
                    negativeRows.setElementAt(new Row(), row);
                }
                Row r = (Row)negativeRows.elementAt(row);
                r.add(element, col);
            }
        }
        public void remove(Element element, int row, int col)
        {
            Cell cell = getCell(row, col);
            if (cell == null)
            {
                // No cell was ever created at this row and column.
                throw new RuntimeException("LATT001");
            }
            cell.remove(element);
        }
        public Cell getCell(int row, int col)
        {
            if (rows == null)
            {
                return null;
            }
            row -= firstRow;
            if (row >= 0)
            {
                if (row >= rows.size())
                {
                    return null;
                }
                Row r = (Row)rows.elementAt(row);
                if (r == null)
                {
                    return null;
                }
                return r.getCell(col);
            }
            else
            {
                if (negativeRows == null)
                {
                    return null;
                }
                row = -row - 1;
                if (row >= negativeRows.size())
                {
                    return null;
                }
                Row r = (Row)negativeRows.elementAt(row);
                if (r == null)
                {
                    return null;
                }
                return r.getCell(col);
            }
        }
    }
}
