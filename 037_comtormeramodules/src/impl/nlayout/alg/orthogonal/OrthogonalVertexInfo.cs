/*
 * Per-vertex lattice data. Besides the inherited row and column it keeps four incidence lists, one
 * per side, chosen by a side code, plus counters of rows and columns added for the vertex. The
 * lists start as null and are stored by reference, so callers share the list objects with this
 * class.
 */
using CollectionUtil = com.tormera.modules.impl.nlayout.util.operation.CollectionUtil;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
    public class OrthogonalVertexInfo: Lattice.Pair  // ~ VertexInfo
    {
        /// <summary>
        /// Side codes naming the incidence lists: GO_UP holds the left edges, GO_DOWN the right
        /// ones, GO_RIGHT the upper ones and GO_LEFT the lower ones.
        /// </summary>
        public const sbyte GO_UP = 18;
        public const sbyte GO_DOWN = 14;
        public const sbyte GO_RIGHT = 12;
        public const sbyte GO_LEFT = 16;

        public java.util.ArrayList myLeftIns;
        public java.util.ArrayList myRightIns;
        public java.util.ArrayList myTopOuts;
        public java.util.ArrayList myBottomOuts;
        /// <summary>
        /// Counters set by callers; this class only stores them and prints them in ToString.
        /// </summary>
        public int myAddedRows;
        public int myAddedColomns;
        
        public OrthogonalVertexInfo() : this(null, null)
        {
        }
        
        public OrthogonalVertexInfo(Lattice.Element row, Lattice.Element colomn) : base(row, colomn)
        {
            myLeftIns = null;
            myRightIns = null;
            myTopOuts = null;
            myBottomOuts = null;
            myAddedRows = 0;
            myAddedColomns = 0;
        }
        
        public virtual int getAddedColomns()
        {
            return myAddedColomns;
        }
        
        public virtual void setAddedColomns(int addedColomns)
        {
            this.myAddedColomns = addedColomns;
        }
        
        public virtual int getAddedRows()
        {
            return myAddedRows;
        }
        
        public virtual void setAddedRows(int addedRows)
        {
            myAddedRows = addedRows;
        }
        
        /// <summary>
        /// The case labels equal the GO_ constants. Any other code returns null, as does a side
        /// whose list was never set.
        /// </summary>
        public virtual java.util.ArrayList getIncidences(sbyte side)
        {
            switch (side)
            {
                case 18:
                    return myLeftIns;
                case 12:
                    return myTopOuts;
                case 14:
                    return myRightIns;
                case 16:
                    return myBottomOuts;
            }

            return null;
        }
        
        /// <summary>
        /// Returns 0 for an unknown side or an unset list, so callers need no null check.
        /// </summary>
        public virtual int getIncidencesSize(sbyte side)
        {
            java.util.ArrayList incidences = getIncidences(side);
            return (incidences != null) ? incidences.size() : 0;
        }
        
        /// <summary>
        /// Stores the given list itself, not a copy. An unknown side code is ignored without error.
        /// </summary>
        public virtual void setIncidence(java.util.ArrayList incidences, sbyte side)
        {
            switch (side)
            {
                case 18:
                    myLeftIns = incidences;
                    break;
                case 12:
                    myTopOuts = incidences;
                    break;
                case 14:
                    myRightIns = incidences;
                    break;
                case 16:
                    myBottomOuts = incidences;
                    break;
            }
        }
        
        /// <summary>
        /// Grows the row element's size by addToWidth and the column element's size by addToHeight.
        /// Both elements must be non-null.
        /// </summary>
        public virtual void increaseLastElementSizes(int addToWidth, int addToHeight)
        {
            myRow.setSize(myRow.getSize() + addToWidth);
            myColomn.setSize(myColomn.getSize() + addToHeight);
        }
        
        public override string ToString()
        {
            java.lang.StringBuffer buf = new java.lang.StringBuffer(base.ToString());
            com.tormera.modules.impl.nlayout.util.operation.GraphElementPrinter gep = new com.tormera.modules.impl.nlayout.util.operation.GraphElementPrinter();
            buf.append(" l=(");
            buf.append(CollectionUtil.printArray(myLeftIns, gep));
            buf.append(")\tr=(");
            buf.append(CollectionUtil.printArray(myRightIns, gep));
            buf.append(")\tt=(");
            buf.append(CollectionUtil.printArray(myTopOuts, gep));
            buf.append(")\tb=(");
            buf.append(CollectionUtil.printArray(myBottomOuts, gep));
            buf.append(")\t added[r, c] (");
            buf.append(myAddedRows);
            buf.append(", ");
            buf.append(myAddedColomns);
            buf.append(")");
            return buf.ToString();
        }
    }
}
