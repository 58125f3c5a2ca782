/*
 * Stores diagram layout as string properties and restores it: node bounds as Left, Top, Width,
 * Height and UserSize, and link routes as a comma-separated LinkPoints list. A nested node's
 * position is saved relative to its container's content shape (or the container's own shape) and
 * LoadNode adds that offset back, so the container must be laid out the same way when loading.
 * Reference bounds are stored relative to the parent reference, and LoadAbsoluteReferenceBounds
 * resolves them recursively. The Load methods report whether stored geometry was applied, and
 * numeric properties that are missing or cannot be parsed read as 0 through GetInt.
 */
using System;
using System.Collections;
using System.Text;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Diagram;
using Elrevia.Together.OpenAPI3.Diagram.Element;
using Elrevia.Together.OpenAPI3.Diagram.Shape;
using Elrevia.Together.OpenAPI3.Model.Elements;
namespace Elrevia.Together.DiagramBasics.Util
{
    public class DesignPropUtil
    {
        public static void SaveNode(IDiagramNode node)
        {
            // Only save bounds info when the shape can be resized or moved
            if (node == null || node.Shape == null || !node.Shape.Resizable && !node.Shape.Movable) return;

            // Example: a node displayed at (150,220) inside a container whose content box starts
            // at (100,200) is saved with Left=50 and Top=20.
            Rectangle rect = node.Shape.DisplayBox;
            if (!DEUtil.isTopLevelElement(node))
            {
                // An IContainerNodeShape container uses its content shape as the origin; LoadNode
                // makes the same choice so the two offsets cancel.
                IShape shape = node.ContainerHolder.Shape;
                if (shape is Shapes.Common.IContainerNodeShape)
                {
                    shape = (shape as Shapes.Common.IContainerNodeShape).ContentShape;
                }
                Rectangle cb = shape.DisplayBox;
                rect.X -= cb.X;
                rect.Y -= cb.Y;
            }

            SaveNodeBounds(node, rect);
        }

        public static void SaveNodeBounds(IDiagramNode node, Rectangle rect)
        {
            SaveNodeLocation(node, rect.Location);
            SaveNodeSize(node, rect.Size);
        }

        public static void SaveNodeLocation(IDiagramNode node, Point loc)
        {
            node.setProperty("Left", Convert.ToString(loc.X));
            node.setProperty("Top", Convert.ToString(loc.Y));
        }

        public static void SaveNodeSize(IDiagramNode node, Size size)
        {
            node.setProperty("Width", Convert.ToString(size.Width));
            node.setProperty("Height", Convert.ToString(size.Height));
            // UserSize comes from the live shape, not from the size argument, so node.NodeShape
            // must be non-null here.
            node.setProperty("UserSize", Convert.ToString(node.NodeShape.UserSize));
        }

        /// <summary>
        /// Turns an absolute rectangle into a parent-relative one unless the parent is null or a
        /// ReferenceCollection. Example: absRect (300,120,80,40) with the parent at absolute
        /// (250,100) is stored as Left=50, Top=20, Width=80, Height=40.
        /// </summary>
        public static void SaveReferenceBounds(Reference reference, Rectangle absRect)
        {
            Rectangle relativeRect = absRect;
            Reference parentRef = reference.getParentReference();
            if (parentRef != null && !(parentRef is ReferenceCollection))
            {
                Rectangle parentBounds = DesignPropUtil.LoadAbsoluteReferenceBounds(parentRef);
                relativeRect.Offset(-parentBounds.X, -parentBounds.Y);
            }
            reference.setPropertyValue("Left", Convert.ToString(relativeRect.X));
            reference.setPropertyValue("Top", Convert.ToString(relativeRect.Y));
            reference.setPropertyValue("Width", Convert.ToString(relativeRect.Width));
            reference.setPropertyValue("Height", Convert.ToString(relativeRect.Height));
            // UserSize is set to true only for a positive width or height; otherwise any stored
            // UserSize keeps its value.
            if (relativeRect.Width > 0 || relativeRect.Height > 0)
            {
                reference.setPropertyValue("UserSize", Convert.ToString(true));
            }
        }

        /// <summary>
        /// Returns true only when non-empty bounds were applied and both Left and Top are stored.
        /// </summary>
        public static bool LoadNode(IDiagramNode node)
        {
            bool hasUserSize = false;

            // Only load bounds info when the shape can be resized or moved
            if (node == null || node.NodeShape == null || !node.NodeShape.Resizable && !node.NodeShape.Movable) return hasUserSize;

            INodeShape nodeShape = node.NodeShape;
            string prop = node.getProperty("UserSize");
            if (prop != null)
            {
                // Convert.ToBoolean throws on text other than True or False, unlike the numeric
                // properties, which fall back to 0.
                nodeShape.UserSize = Convert.ToBoolean(prop);
            }

            // With no stored properties all four values are 0, giving Rectangle.Empty, so the
            // shape is left where it is.
            Rectangle bounds = new Rectangle(GetInt(node.getProperty("Left")), GetInt(node.getProperty("Top")), GetInt(node.getProperty("Width")), GetInt(node.getProperty("Height")));
            if (bounds != Rectangle.Empty)
            {
                if (!DEUtil.isTopLevelElement(node))
                {
                    IDiagramNode container = node.ContainerHolder;
                    IShape containerShape = container.Shape;
                    if (containerShape is Shapes.Common.IContainerNodeShape)
                    {
                        containerShape = (containerShape as Shapes.Common.IContainerNodeShape).ContentShape;
                    }
                    Rectangle containerBounds = containerShape.DisplayBox;
                    // Undoes the relative offset from SaveNode, using the container's content
                    // shape when it has one, as SaveNode does.
                    bounds.Offset(containerBounds.X, containerBounds.Y);
                }
                // Location is always applied, but size only when non-zero, so a stored location
                // alone does not shrink the shape to 0×0.
                nodeShape.Location = bounds.Location;
                if (bounds.Size != Size.Empty)
                {
                    nodeShape.Size = bounds.Size;
                }
                hasUserSize = true;
            }
            // Example: only Width=80 and Height=40 stored gives non-empty bounds, so the shape
            // moves to the origin and is resized, yet the result is false.
            if (node.getProperty("Left") == null || node.getProperty("Top") == null)
            {
                hasUserSize = false;
            }
            return hasUserSize;
        }

        /// <summary>
        /// Adds each ancestor's stored Left and Top until a null or ReferenceCollection parent,
        /// keeping the reference's own size. Example: child Left=50, Top=20 under a root parent at
        /// (250,100) gives (300,120).
        /// </summary>
        public static Rectangle LoadAbsoluteReferenceBounds(Reference reference)
        {
            Rectangle bounds = new Rectangle(GetInt(reference.getPropertyValue("Left")), GetInt(reference.getPropertyValue("Top")), GetInt(reference.getPropertyValue("Width")), GetInt(reference.getPropertyValue("Height")));
            Reference parentRef = reference.getParentReference();
            if (parentRef != null && !(parentRef is ReferenceCollection))
            {
                bounds.Offset(LoadAbsoluteReferenceBounds(parentRef).Location);
            }
            return bounds;
        }

        /// <summary>
        /// Elements that are neither nodes nor links are ignored.
        /// </summary>
        public static void Save(IDiagramElement elem)
        {
            if (elem is IDiagramNode)
            {
                SaveNode(elem as IDiagramNode);
            }
            else if (elem is IDiagramLink)
            {
                SaveLink(elem as IDiagramLink);
            }
        }

        public static bool Load(IDiagramElement elem)
        {
            bool hasUserSize = false;
            if (elem is IDiagramNode)
            {
                hasUserSize = LoadNode(elem as IDiagramNode);
            }
            else if (elem is IDiagramLink)
            {
                hasUserSize = LoadLink(elem as IDiagramLink);
            }
            return hasUserSize;
        }

        public static void Save(IEnumerator elemEnum)
        {
            while (elemEnum.MoveNext())
            {
                Save((IDiagramElement)elemEnum.Current);
            }
        }

        /// <summary>
        /// Every item must be an IDiagramElement or the cast throws; the per-element results are
        /// discarded.
        /// </summary>
        public static void Load(IEnumerator elemEnum)
        {
            while (elemEnum.MoveNext())
            {
                IDiagramElement elem = (IDiagramElement)elemEnum.Current;
                if (elem is IDiagramNode)
                {
                    LoadNode(elem as IDiagramNode);
                }
                else if (elem is IDiagramLink)
                {
                    LoadLink(elem as IDiagramLink);
                }
            }
        }

        /// <summary>
        /// Writes points as a flat x,y list: (10,20),(30,40) becomes "10,20,30,40". With no points
        /// the property is not written, and UserSize is set only when there are more than two
        /// points.
        /// </summary>
        public static void SaveLink(IDiagramLink link)
        {
            if (link == null || link.Shape == null) return;

            ILinkShape linkShape = link.LinkShape;
            StringBuilder pts = new StringBuilder();
            for (int i = 0; i < linkShape.pointCount(); i++)
            {
                Point pt = linkShape.getPointAt(i);
                if (pts.Length > 0)
                {
                    pts.Append(",");
                }
                pts.Append(pt.X.ToString()).Append(",").Append(pt.Y.ToString());
            } //for	
            if (pts.Length > 0)
            {
                link.setProperty("LinkPoints", pts.ToString());
            }
            if (linkShape.pointCount() > 2)
            {
                link.setProperty("UserSize", Convert.ToString(true));
            }
        }


        /// <summary>
        /// Same format as SaveLink, from a list whose items must be boxed Points; a null list
        /// writes nothing.
        /// </summary>
        public static void SaveReferencePoints(Reference reference, IList points)
        {
            if (points == null)
            {
                return;
            }

            StringBuilder pts = new StringBuilder();
            for (int i = 0; i < points.Count; i++)
            {
                Point pt = (Point)points[i];
                if (pts.Length > 0)
                {
                    pts.Append(",");
                }
                pts.Append(pt.X.ToString()).Append(",").Append(pt.Y.ToString());
            } //for	
            if (pts.Length > 0)
            {
                reference.setPropertyValue("LinkPoints", pts.ToString());
            }
            if (points.Count > 2)
            {
                reference.setPropertyValue("UserSize", Convert.ToString(true));
            }
        }

        public static bool LoadLink(IDiagramLink link)
        {
            bool hasUserSize = false;

            if (link == null || link.Shape == null) return hasUserSize;

            ILinkShape linkShape = link.LinkShape;
            string prop = link.getProperty("UserSize");
            if (prop != null)
            {
                linkShape.UserSize = Convert.ToBoolean(prop);
            }

            try
            {
                // Existing points are cleared before parsing. If a value fails to parse or lacks
                // its Y partner, the exception is caught, the points added so far stay, and the
                // result is false.
                string prop2 = link.getProperty("LinkPoints");
                if (prop2 != null)
                {
                    string[] values = prop2.Split(new char[] { ',' });
                    linkShape.removePoints();
                    for (int i = 0; i < values.Length; i += 2)
                    {
                        Point pt = new Point(Convert.ToInt32(values[i]), Convert.ToInt32(values[i + 1]));
                        linkShape.addPoint(pt);
                    } //for
                    hasUserSize = true;
                }
            }
            catch (Exception) { } // just eat the exception

            return hasUserSize;
        }

        /// <summary>
        /// Depth-first and pre-order: each child is saved before its own children are visited.
        /// </summary>
        public static void SaveRecursively(IDiagramNode node, IDiagramService diagram)
        {
            IEnumerator it = node.ElementEnumerator;
            while (it.MoveNext())
            {
                IDiagramElement de = it.Current as IDiagramElement;
                Save(de);
                if (de is IDiagramNode)
                {
                    SaveRecursively(de as IDiagramNode, diagram);
                }
            }
        }

        //-------------------------

        static private int GetInt(string str)
        {
            // Null, non-numeric or out-of-range text gives 0, because FormatException and
            // OverflowException are both SystemExceptions.
            int result = 0;
            try
            {
                if (str != null)
                {
                    result = Convert.ToInt32(str);
                }
            }
            catch (SystemException) { }
            return result;
        }
    }
}
