/*
 * Models a grid as two separate ordered lists of Element objects, one for rows and one for
 * columns, where each element keeps its index, a size and an absolute position. Inserting elements
 * before an existing one renumbers every element from that point on, so references callers hold
 * stay valid but may report new numbers. setPositionsToElements lays out positions along one axis
 * as running sums of sizes, and width and height are the sums of column and row sizes. Pair binds
 * one row to one column and is the base for per-vertex and per-edge lattice data.
 */
using ArrayList = java.util.ArrayList;

namespace com.tormera.modules.impl.nlayout.alg.orthogonal
{
    public class Lattice
    {
        /// <summary>
        /// One row or column. A role of true means row, no is its index in the owning list, and
        /// size and position start at 0 until callers set them.
        /// </summary>
        public class Element
        {
            public const bool ROW = true;
            public const bool COLOMN = false;
            
            /// <summary>
            /// A number of -1 marks an element not yet placed in a list; insertElementsBefore
            /// relies on updatePositions to give it its real index.
            /// </summary>
            public Element(bool role) : this(role, -1)
            {
            }
            public Element(bool role, int no)
            {
                size = 0;
                position = 0;
                myRole = role;
                setNo(no);
            }
            public virtual int getNo()
            {
                return no;
            }
            public virtual void setNo(int no)
            {
                this.no = no;
            }
            public virtual int getSize()
            {
                return size;
            }
            public virtual void setSize(int size)
            {
                this.size = size;
            }
            public virtual int getPosition()
            {
                return position;
            }
            public virtual void setPosition(int position)
            {
                this.position = position;
            }
            public virtual bool getRole()
            {
                return myRole;
            }
            public override string ToString()
            {
                return getRoleName(myRole) + "#" + no + "(size=" + size + ", pos=" + position + ")";
            }
            public static string getRoleName(bool role)
            {
                return role == ROW ? "row" : "col";
            }
            
            private int no;
            private int size;
            private int position;
            bool myRole;
            
        } // inner class Element
        
        /// <summary>
        /// One row paired with one column; either may be null, and ToString prints "null" for a
        /// missing one.
        /// </summary>
        public class Pair
        {
            public Pair() : this(null, null)
            {
            }
            
            public Pair(Element row, Element colomn)
            {
                myColomn = colomn;
                myRow = row;
            }
            
            public virtual Element getColomn()
            {
                return myColomn;
            }
            
            public virtual void setColomn(Element colomn)
            {
                myColomn = colomn;
            }
            
            public virtual Element getRow()
            {
                return myRow;
            }
            
            public virtual void setRow(Element row)
            {
                myRow = row;
            }
            
            public virtual void setLatticeElement(Element element, bool role)
            {
                if (role == Element.ROW)
                {
                    setRow(element);
                }
                else
                {
                    setColomn(element);
                }
            }
            
            /// <summary>
            /// Any role other than ROW selects the column.
            /// </summary>
            public virtual Element getLatticeElement(bool role)
            {
                return (role != Element.ROW ? getColomn() : getRow());
            }
            
            public override string ToString()
            {
                return "(" + ((myRow != null) ? myRow.ToString() : "null") + ", " + ((myColomn != null) ? myColomn.ToString() : "null") + ")";
            }
            
            public Element myRow;
            public Element myColomn;
        } // inner class Pair
        
        public Lattice() : this(0, 0)
        {
        }
        
        public Lattice(int squareSize) : this(squareSize, squareSize)
        {
        }
        
        /// <summary>
        /// Negative counts are clamped to 0. Rows are numbered 0 to rowsAmount - 1, and columns
        /// likewise.
        /// </summary>
        public Lattice(int rowsAmount, int colomnsAmount)
        {
            myRows = new ArrayList();
            myColomns = new ArrayList();
            createElements(java.lang.Math.max(0, rowsAmount), true);
            createElements(java.lang.Math.max(0, colomnsAmount), false);
        }
        
        /// <summary>
        /// no is the list index, not the number stored in the element. An index out of range makes
        /// ArrayList.get throw IndexOutOfBoundsException.
        /// </summary>
        public virtual Element getElement(int no, bool role)
        {
            return (Element) getArray(role).get(no);
        }
        
        /// <summary>
        /// Appends elements numbered from the current list size, so repeated calls continue the
        /// numbering.
        /// </summary>
        void createElements(int colomnsAmount, bool role)
        {
            ArrayList matrix = getArray(role);

            int startColomn = matrix.size();
            for (int i = startColomn; i < startColomn + colomnsAmount; i++)
                matrix.add(new Element(role, i));
        }
        
        public virtual void insertElementBefore(Element guidElement)
        {
            insertElementsBefore(guidElement, 1);
        }
        
        public virtual void insertElementsBefore(Element guidElement, int elementsToaddAmount)
        {
            // Only zero returns early. A negative count inserts nothing but still renumbers from
            // the guide element.
            if (elementsToaddAmount == 0)
            {
                return;
            }
            
            bool role = guidElement.getRole();
            int insertNo = guidElement.getNo();

            ArrayList elements = getArray(role);

            // Each add at insertNo pushes the earlier new elements and the guide one step right,
            // so all new elements end up before the guide.
            for (int i = 0; i < elementsToaddAmount; i++)
            {
                elements.add(insertNo, new Element(role));
            }
            
            // New elements carry -1 and everything from insertNo on has moved, so renumbering
            // gives each element its list index again.
            updatePositions(elements, insertNo);
        }
        
        ArrayList getArray(bool role)
        {
            return role == Element.ROW ? myRows : myColomns;
        }
        
        /// <summary>
        /// Sets each element's number to its index from changedPosition to the end. A start past
        /// the end does nothing, and a negative start is treated as 0.
        /// </summary>
        void updatePositions(ArrayList elements, int changedPosition)
        {
            if (changedPosition > elements.size())
                return;

            changedPosition = java.lang.Math.max(0, changedPosition);
            for (int i = changedPosition; i < elements.size(); i++)
            {
                Element el = (Element) elements.get(i);
                el.setNo(i);
            }
        }
        
        /// <summary>
        /// Positions are running sums of sizes from start. For example, sizes 10, 20 and 5 with
        /// start 100 give positions 100, 110 and 130.
        /// </summary>
        public virtual void setPositionsToElements(bool role, int start)
        {
            ArrayList array = getArray(role);
            int position = 0;

            for (int i = 0; i < array.size(); i++)
            {
                Element el = (Element) array.get(i);
                el.setPosition(start + position);
                position += el.getSize();
            }
        }
        
        public virtual int getWidth()
        {
            return getSize(myColomns);
        }
        
        public virtual int getHeight()
        {
            return getSize(myRows);
        }
        
        /// <summary>
        /// Sum of the sizes of all elements in the list; an empty list gives 0.
        /// </summary>
        int getSize(ArrayList matrix)
        {
            int length = 0;
            for (int i = 0; i < matrix.size(); i++)
                length += ((Element) matrix.get(i)).getSize();
            return length;
        }
        
        public override string ToString()
        {
            java.lang.StringBuffer buf = new java.lang.StringBuffer("Lattice:");
            buf.append("\n\t ROWS:\n");
            buf.append(com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.printArray(myRows));
            buf.append("\n\t COLOMNS:\n");
            buf.append(com.tormera.modules.impl.nlayout.util.operation.CollectionUtil.printArray(myColomns));
            buf.append("\n");
            return buf.ToString();
        }
        
        /// <summary>
        /// With 10 rows, inserting 5 before row 3 puts the new rows at indices 3 to 7. el, formerly
        /// row 4, then prints as row #9 while el2 stays row #1, which shows that held references
        /// are renumbered in place.
        /// </summary>
        static public void main(string[] s)
        {
            Lattice lattice = new Lattice(10, 10);
            
            Element el = lattice.getElement(4, Lattice.Element.ROW);
            Element el2 = lattice.getElement(1, Lattice.Element.ROW);
            
            java.lang.System.err.println(lattice);
            java.lang.System.err.println("@#$@#$@#$@#$! " + el);
            java.lang.System.err.println("@#$@#$@#$@#$! " + el2);
            
            java.lang.System.err.println("---------- INSERT------------");
            lattice.insertElementsBefore(lattice.getElement(3, Lattice.Element.ROW), 5);
            java.lang.System.err.println(lattice);
            java.lang.System.err.println("@#$@#$@#$@#$! " + el);
            java.lang.System.err.println("@#$@#$@#$@#$! " + el2);
        }
        
        public const int DISTANCE_BETWEEN_ELEMENTS = 30;
        
        private ArrayList /*of Element*/ myRows;
        private ArrayList /*of Element*/ myColomns;
    }
}
