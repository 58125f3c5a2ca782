#region
using System;
using java.awt;
using com.ms.vjsharp.cor;
using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
#endregion

namespace com.tormera.modules.impl.nlayout.graph
{
    [JavaInterfaces("1;com/tormera/modules/nlayout/graph/Vertex;")]
    public class VertexImpl : GraphElementImpl, Vertex
    {
        public static readonly Point DEFAULT_POSITION = new Point(0, 0);
        /// <summary>
        /// Used whenever a null position or size is passed, so a vertex always has a 10 by 10 box
        /// at the origin by default.
        /// </summary>
        public static readonly Dimension DEFAULT_SIZE = new Dimension(10, 10);
        private int x;
        private int y;
        private int width;
        private int height;
        private int childNo;

        public VertexImpl ( GraphElementId id ) : this(id, DEFAULT_POSITION, DEFAULT_SIZE)
        {
        }

        public VertexImpl ( GraphElementId id, Point position, Dimension size ) : base(id)
        {
            this.childNo = 0;
            // Null is swapped for the shared default point; only its coordinates are copied, so
            // DEFAULT_POSITION itself is never changed.
            if (position == null)
            {
                position = DEFAULT_POSITION;
            }
            setPosition(position);
            if (size == null)
            {
                size = DEFAULT_SIZE;
            }
            setSize(size);
        }

        /**
         * Method setPosition.Sets position of this element to the point representing the stated position.
      
         */
        public virtual void setPosition ( Point position )
        {
            if (position == null)
            {
                position = DEFAULT_POSITION;
            }
            x = position.x;
            y = position.y;
        }

        /**
         * Method setPosition.Sets position of this element to the specified coordinates.
      
         */
        public virtual void setPosition ( int x, int y )
        {
            this.x = x;
            this.y = y;
        }

        /**
         * Method getPositionTo.Gets position of this element.
        */
        public virtual Point getPositionTo ( Point positionStorage )
        {
            // With a null storage a new Point is returned; otherwise the given object is filled
            // in, so callers can reuse it.
            if (positionStorage == null)
            {
                return new Point(x, y);
            }
            positionStorage.x = this.x;
            positionStorage.y = this.y;
            return positionStorage;
        }

        /**
         * Method getX.Gets x-coordinate of this vertex.
      
         */
        public virtual int getX ()
        {
            return x;
        }

        /**
         * Method setX.Sets x-coordinate of this vertex.
      
         */
        public virtual void setX ( int x )
        {
            this.x = x;
        }

        /**
         * Method getY.Gets y-coordinate of this vertex.
      
         */
        public virtual int getY ()
        {
            return y;
        }

        /**
         * Method setY.Sets y-coordinate of this vertex.
      
         */
        public virtual void setY ( int y )
        {
            this.y = y;
        }

        /**
         * Method setSize.Sets size of this vertex.
      
         */
        public virtual void setSize ( Dimension size )
        {
            if (size == null)
            {
                size = DEFAULT_SIZE;
            }
            this.width = size.width;
            this.height = size.height;
        }

        /**
         * Method setSize.Sets size of this vertex to the specified width and height dimensions.
      
         */
        public virtual void setSize ( int width, int height )
        {
            this.width = width;
            this.height = height;
        }


        /**
         * Method getSizeTo.Gets size of vertex.
      
         */
        public virtual Dimension getSizeTo ( Dimension sizeStorage )
        {
            if (sizeStorage == null)
            {
                // The new Dimension is a copy, so the shared DEFAULT_SIZE is never changed by the
                // writes below.
                sizeStorage = new Dimension(DEFAULT_SIZE);
            }
            sizeStorage.width = width;
            sizeStorage.height = height;
            return sizeStorage;
        }

        /**
         * Method getWidth.Gets width of this vertex.
      
         */
        public virtual int getWidth ()
        {
            return width;
        }

        /**
         * Method setWidth.Sets width of this vertex.
      
         */
        public virtual void setWidth ( int width )
        {
            this.width = width;
        }

        /**
         * Method getHeight.Gets height of this vertex.
      
         */
        public virtual int getHeight ()
        {
            return height;
        }

        /**
         * Method setHeight.Sets height of this vertex.
      
         */
        public virtual void setHeight ( int height )
        {
            this.height = height;
        }

        public override Rectangle getBounds ()
        {
            // A new Rectangle is built on every call; changing it does not move or resize the
            // vertex.
            return new Rectangle(x, y, width, height);
        }

        /**
         * Method getInfo.
      
         */
        public virtual VertexInfo getInfo ()
        {
            // The info record carries id, bounds, parent id and childNo; scanInfo reads back
            // everything except the id and the parent.
            VertexInfo info = (VertexInfo) new VertexInfoImpl(myId);
            info.setPosition(x, y);
            info.setSize(width, height);
            ((GraphElementInfo) info).setParentId(myParent != null
                ? ((GraphElement) myParent).getId()
                : null);
            info.setChildNo(childNo);
            return info;
        }

        /**
         * Method getChildNo.Gets number of children.
      
         */
        public virtual int getChildNo ()
        {
            return childNo;
        }

        /**
         * Method setChildNo.Sets number of children.
      
         */
        public virtual void setChildNo ( int childNo )
        {
            this.childNo = childNo;
        }

        /**
         * Method scanInfo.
      
         */
        public virtual void scanInfo ( VertexInfo info )
        {
            if (info == null)
            {
                return;
            }
            setPosition(info.getX(), info.getY());
            setSize(info.getWidth(), info.getHeight());
            setChildNo(info.getChildNo());
        }

        /**
         * Method scan.Takes the position, size and childNo of the given vertex.
         */
        public override void scan ( GraphElement elementToScan )
        {
            scanInfo(((Vertex) elementToScan).getInfo());
        }

        /**
         * Method applyParallelTranslation.Override to move element in directed space by specified translate vector.
      
         */
        public override void applyParallelTranslation ( Point moveVector )
        {
            // A null moveVector throws here; there is no null check.
            x += moveVector.x;
            y += moveVector.y;
        }

        /**
         * Method isValid.Override to truth the element you need.
         */
        public override bool isValid ()
        {
            return true;
        }

        /**
         * Method getCopy.
      
         */
        public override GraphElement getCopy ()
        {
            // The copy keeps the same id, and its parent is not copied.
            Vertex obj = new VertexImpl(this.myId);
            obj.setPosition(x, y);
            obj.setSize(width, height);
            ((GraphElement) obj).setData(((GraphElementImpl) this).getData());
            obj.setChildNo(getChildNo());
            return obj;
        }

        /**
         * Method ToString.
      
         * @return returns a String object representation of this vertex.
         */
        public override String ToString ()
        {
            return "Vertex:[Id = " + myId + "; " + "data = " + myData + " " + ";position = (" + x + ", " + y + ")" +
                   " ;size = " + "(" + width + ", " + height + ")" + " ; parentId = " + (myParent != null
                ? ((GraphElement) myParent).getId()
                : null) + ";" + "]" + "\n";
        }

        public override void paint ( Graphics g )
        {
            if (g == null)
            {
                return;
            }
            // Debug drawing: the box outline, the id at a quarter of the size in, and position and
            // size lines below it.
            g.drawRect(x, y, width, height);
            g.drawString("" + myId, x + width/4, y + height/4);
            Color savedColor = g.getColor();
            Font savedFont = g.getFont();
            g.setColor(new Color(128, 0, 64));
            g.setFont(new Font("Serif", 0, 9));
            g.drawString("" + x + "," + y, x + width/4, y + height/2);
            g.drawString("" + width + ", " + height, x + width/4, y + height/2 + 12);
            // Colour and font are put back so the caller's Graphics state is unchanged after
            // painting.
            g.setColor(savedColor);
            g.setFont(savedFont);
        }
    }
}
