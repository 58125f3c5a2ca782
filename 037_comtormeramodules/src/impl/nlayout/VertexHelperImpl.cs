/*
 * Builds new vertices from VertexInfo records, or copies an info's location onto an existing
 * vertex, and can run overlap correction through ShapeCorrector.correctVertexShape. Both entry
 * methods reset lastElementIsChanged first and set it before returning. As a result,
 * lastElementWasUpdated reports only on the most recent call and must be read before the next one.
 */
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.graph;

namespace com.tormera.modules.impl.nlayout
{
/**
 * Is not thread - safe
 */
public class VertexHelperImpl : VertexHelper
{
  private bool lastElementIsChanged = false;

  /// <summary>
  /// Returns null when the info or its id is null, or when a parent id is given but not found in
  /// parentGraph; a vertex with no parent id is attached to the graph itself. An invalid position
  /// becomes (10,10) and an invalid size becomes VertexImpl.DEFAULT_SIZE, and either replacement
  /// counts as a change.
  /// </summary>
  public virtual Vertex createVertexFromInfo(Graph parentGraph, VertexInfo vertexInfo,
    bool avoidOverlapping, bool placeNullPositionedVertexWithoutOverlapping)
  {
    lastElementIsChanged = false;

    if(vertexInfo == null)
      return null;

    GraphElementId id = vertexInfo.getId();

    if(id == null)
      return null;

    GraphElementId parentId = vertexInfo.getParentId();

    Vertex parentVertex = parentGraph.getVertex(parentId);

    if(parentId != null && parentVertex == null)
      return null;

    int x = vertexInfo.getX();
    int y = vertexInfo.getY();
    int width = vertexInfo.getWidth();
    int height = vertexInfo.getHeight();

    Vertex vertex = new VertexImpl(id);

    vertex.setPosition(x, y);
    vertex.setSize(width, height);

    if(parentVertex != null)
      vertex.setParent(parentVertex);
    else
      vertex.setParent(parentGraph);

    bool wasPreparedForOverlapCorrecting = false;

    if(vertexInfo.positionIsInvalid())
    {
      vertex.setPosition(10, 10);
      wasPreparedForOverlapCorrecting = true;

      lastElementIsChanged = true;
    }

    if(vertexInfo.sizeIsInvalid())
    {
      vertex.setSize(VertexImpl.DEFAULT_SIZE);

      lastElementIsChanged = true;
    }

    bool overlapWasRemoved = false;

    // Because && binds tighter than ||, correction runs whenever avoidOverlapping is set, and
    // otherwise only when the position was invalid and placeNullPositionedVertexWithoutOverlapping
    // is set.
    if(avoidOverlapping || placeNullPositionedVertexWithoutOverlapping && wasPreparedForOverlapCorrecting)
    {
      overlapWasRemoved = ShapeCorrector.correctVertexShape(
        parentGraph, vertex, false);
    }

    lastElementIsChanged = lastElementIsChanged || overlapWasRemoved;

    return vertex;
  }

  /// <summary>
  /// Copies only the valid parts of the info onto the vertex already in the graph, and returns that
  /// vertex only when its position or size actually differed. It returns null for an unknown id,
  /// for unchanged values, and for a vertex moved by overlap correction alone.
  /// </summary>
  public virtual Vertex scanVertexLocationParametersFromInfo(
    Graph parentGraph, VertexInfo vertexInfo, bool avoidOverlapping)
  {
    lastElementIsChanged = false;

    if(vertexInfo == null)
      return null;

    GraphElementId id = vertexInfo.getId();

    Vertex vertex = parentGraph.getVertex(id);

    if(vertex == null)
      return null;

    int x = vertexInfo.getX();
    int y = vertexInfo.getY();
    int width = vertexInfo.getWidth();
    int height = vertexInfo.getHeight();

    bool positionWasChanged = false;
    bool sizeWasChanged = false;

    if(!vertexInfo.positionIsInvalid())
    {
      if(vertex.getX() != x || vertex.getY() != y)
      {
        vertex.setPosition(x, y);
        positionWasChanged = true;
      }
    }

    if(!vertexInfo.sizeIsInvalid())
    {
      if(vertex.getWidth() != width || vertex.getHeight() != height)
      {
        vertex.setSize(width, height);
        sizeWasChanged = true;
      }
    }

    bool elementWasUpdated = false;
    if(avoidOverlapping)
    {
      elementWasUpdated = ShapeCorrector.correctVertexShape(
        parentGraph, vertex, true);
    }

    // Here the flag holds only the overlap-correction outcome; a copied position or size change is
    // reported through the return value instead.
    lastElementIsChanged = elementWasUpdated;

    return positionWasChanged || sizeWasChanged
      ? vertex
      : null;
  }

  public virtual bool lastElementWasUpdated()
  {
    return lastElementIsChanged;
  }
}
}
