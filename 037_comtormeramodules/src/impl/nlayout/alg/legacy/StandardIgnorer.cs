using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    /// <summary>
    /// Decides which overlaps between layout elements are expected and so not counted as conflicts.
    /// </summary>
    public sealed class StandardIgnorer : ConflictIgnorer
    {
        public bool ignoreConflict(Element e1, Element e2)
        {
            bool result = true;
            object obj = e1.getObject();
            object obj2 = e2.getObject();

            // Two pieces of the same edge never conflict; pieces of different edges always do.
            if (obj is Edge && obj2 is Edge)
            {
                return obj == obj2;
            }

            // Normalise so that any icon is in obj.
            if (obj2 is Icon)
            {
                object obj3 = obj;
                obj = obj2;
                obj2 = obj3;
            }

            if (obj is Icon)
            {
                Icon icon = (Icon) obj;

                if (obj2 is Edge)
                {
                    // An icon only tolerates touching its own edge.
                    if (icon.getParent() != obj2)
                    {
                        return false;
                    }

                    Edge edge = (Edge) obj2;
                    int segment = icon.getSegment();
                    Point pointAt = edge.getPointAt(segment);
                    Point pointAt2 = edge.getPointAt(segment + 1);
                    // Picks the element that belongs to the edge, not to the icon.
                    Element element = (e1.getObject() != obj2) ? e2 : e1;

                    if (element is Line)
                    {
                        Line line = (Line) element;
                        bool flag = line.getX1() == pointAt.x && line.getY1() == pointAt.y;
                        bool flag2 = line.getX2() == pointAt2.x && line.getY2() == pointAt2.y;

                        // The icon's own segment, in either direction, is always tolerated.
                        if (flag && flag2)
                        {
                            return true;
                        }

                        bool flag3 = line.getX1() == pointAt2.x && line.getY1() == pointAt2.y;
                        bool flag4 = line.getX2() == pointAt.x && line.getY2() == pointAt.y;

                        if (flag3 && flag4)
                        {
                            return true;
                        }

                        // Other segments are tolerated only if they share an end with the icon's
                        // segment and do not cross the icon's rectangle.
                        return (flag || flag3 || flag4 || flag2) && Geometer.lineCrossGRectangle(line, icon) != result;
                    }

                    if (element is Point)
                    {
                        return element.Equals(pointAt) || element.Equals(pointAt2);
                    }

                    throw new Exception("STDI001");
                }

                // An icon next to its source or destination end may overlap that vertex; other
                // horizontal positions fall through to the vertex-edge test below, which fails for
                // an icon.
                if (obj2 is Vertex)
                {
                    int horPos = icon.getHorPos();

                    if (horPos == 1)
                    {
                        return icon.getParent().vertex1 == obj2;
                    }

                    if (horPos == 2)
                    {
                        return icon.getParent().vertex2 == obj2;
                    }
                }
                else
                {
                    return false;
                }
            }

            Vertex vertex;
            Edge edge2;

            if (obj is Vertex && obj2 is Edge)
            {
                vertex = (Vertex) obj;
                edge2 = (Edge) obj2;
            }
            else
            {
                if (!(obj is Edge && obj2 is Vertex))
                {
                    return false;
                }

                vertex = (Vertex) obj2;
                edge2 = (Edge) obj;
            }

            // An edge may touch the vertices it connects.
            if (vertex == edge2.vertex1 || vertex == edge2.vertex2)
            {
                return true;
            }

            return false;
        }
    }
}
