/*
 * Decides whether an overlap between two layout elements should be disregarded, based on the
 * layout objects behind them. An edge is ignored only against itself, and a vertex against an edge
 * attached to it. An icon is ignored against its own edge's segment, that segment's end points,
 * and its edge's vertex1 (horPos 1) or vertex2 (horPos 2). The remaining pairings return false.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
    public sealed class StandardIgnorer : ConflictIgnorer
    {
        public bool ignoreConflict(Element e1, Element e2)
        {
            object o1 = e1.getObject();
            object o2 = e2.getObject();

            if (o1 is Edge && o2 is Edge)
            {
                return o1 == o2;
            }

            // Normalise so that any icon is in o1.
            if (o2 is Icon)
            {
                object swap = o1;
                o1 = o2;
                o2 = swap;
            }

            if (o1 is Icon)
            {
                Icon icon = (Icon) o1;

                if (o2 is Edge)
                {
                    if (icon.getParent() != o2)
                    {
                        return false;
                    }

                    Edge edge = (Edge) o2;
                    int segment = icon.getSegment();
                    Point pointAt = edge.getPointAt(segment);
                    Point pointAt2 = edge.getPointAt(segment + 1);
                    // After the swap o1 is the icon, so this selects whichever element stands for
                    // the edge.
                    Element element = (e1.getObject() != o2) ? e2 : e1;

                    if (element is Line)
                    {
                        Line line = (Line) element;
                        bool startAtStart = line.getX1() == pointAt.x && line.getY1() == pointAt.y;
                        bool endAtEnd = line.getX2() == pointAt2.x && line.getY2() == pointAt2.y;

                        if (startAtStart && endAtEnd)
                        {
                            return true;
                        }

                        bool startAtEnd = line.getX1() == pointAt2.x && line.getY1() == pointAt2.y;
                        bool endAtStart = line.getX2() == pointAt.x && line.getY2() == pointAt.y;

                        if (startAtEnd && endAtStart)
                        {
                            return true;
                        }

                        // A line sharing only one end with the icon's segment is ignored only when
                        // it does not cross the icon's rectangle.
                        return (startAtStart || startAtEnd || endAtStart || endAtEnd) && !Geometer.lineCrossGRectangle(line, icon);
                    }

                    if (element is Point)
                    {
                        return element.Equals(pointAt) || element.Equals(pointAt2);
                    }

                    throw new Exception("STDI001");
                }

                // Other horPos values fall through to the vertex and edge test below, which
                // returns false because o1 is an icon.
                if (o2 is Vertex)
                {
                    int horPos = icon.getHorPos();

                    if (horPos == 1)
                    {
                        return icon.getParent().vertex1 == o2;
                    }

                    if (horPos == 2)
                    {
                        return icon.getParent().vertex2 == o2;
                    }
                }
                else
                {
                    return false;
                }
            }

            Vertex vertex;
            Edge edge2;

            if (o1 is Vertex && o2 is Edge)
            {
                vertex = (Vertex) o1;
                edge2 = (Edge) o2;
            }
            else
            {
                if (!(o1 is Edge && o2 is Vertex))
                {
                    return false;
                }

                vertex = (Vertex) o2;
                edge2 = (Edge) o1;
            }

            // The vertex must be one of the edge's two endpoints; being merely near the edge is
            // not enough.
            if (vertex == edge2.vertex1 || vertex == edge2.vertex2)
            {
                return true;
            }

            return false;
        }
    }
}
