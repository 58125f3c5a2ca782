/*
 * Reapplies shape correction to a given list of child vertices and collects in a GraphSubset every
 * element whose bounds changed. Each child goes through ShapeCorrector.correctShape. When the
 * returned rectangle differs from the child's bounds, the child takes the new bounds and is added
 * to res under key 1. Unless the parent is the graph itself, the parent is also grown right and
 * down to cover the child's new far corner. After the loop, the elements res yields under key 1
 * are passed to CascadeUpdater.cascadeEdgeUpdate, and the results are merged back into res.
 */
using System;
using java.awt;
using java.util;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph;

namespace com.tormera.modules.impl.nlayout
{
public abstract class PartialLayoutUtil
{
   public static GraphSubset doPartialLayout(GraphImpl parentGraph, Vertex parentVertex, ArrayList childrenToLayout, bool parentVertexIsAllowedToBeResized) {
    GraphSubset res = new GraphSubsetImpl();
    // When the graph itself is passed as the parent, there is no parent box to grow, so
    // parentPosition and parentSize stay null and the growth step below is skipped.
    bool parentVertexIsGraph = parentGraph.Equals(parentVertex);
    Point parentPosition = null;
    Dimension parentSize = null;
    if(!parentVertexIsGraph)
    {
     // The parent's position is captured once here; the growth check pairs this fixed origin with
     // the parent's current width and height.
     parentPosition = new Point(parentVertex.getX(), parentVertex.getY());
     parentSize = new Dimension(parentVertex.getWidth(), parentVertex.getHeight());
    }
    bool parentIsAdded = false;
    com.tormera.modules.impl.nlayout.Debug.logMe("\n\t parentVertexIsGraph = " + (parentVertexIsGraph ? "true" : "false"), false);
    com.tormera.modules.impl.nlayout.Debug.logMe("\n\t parentPosition  = " + (parentPosition == null ? "null" : parentPosition.ToString()), false);
    com.tormera.modules.impl.nlayout.Debug.logMe("\n\t parentSize = " + (parentSize == null ? "null" : parentSize.ToString()), false);
    com.tormera.modules.impl.nlayout.Debug.logMe("\n\t parentVertexIsAllowedToBeResized  = " + (parentVertexIsAllowedToBeResized ? "true" : "false"), false);


    for(int i = 0; i < childrenToLayout.size(); i++)
    {
      Vertex curVertex = (Vertex)childrenToLayout.get(i);
      com.tormera.modules.impl.nlayout.Debug.logMe("\n\t child id = = " + curVertex.getId(), false);
      
      // The old bounds are saved before correction so that only a real change marks the child as
      // updated; an unchanged child is neither added to res nor cascaded.
      int oldX = curVertex.getX();
      int oldY = curVertex.getY();
      int oldW = curVertex.getWidth();
      int oldH = curVertex.getHeight();
      com.tormera.modules.impl.nlayout.Debug.logMe("\n\t old vertex bound = " + curVertex.getBounds(), false);

      Rectangle newVertexBound =
        ShapeCorrector.correctShape(parentGraph, curVertex, parentVertexIsAllowedToBeResized);
      com.tormera.modules.impl.nlayout.Debug.logMe("\n\t new vertex bound = " + newVertexBound, false);

      if(newVertexBound.x != oldX ||
         newVertexBound.y != oldY ||
         newVertexBound.width != oldW ||
         newVertexBound.height != oldH)
      {
        com.tormera.modules.impl.nlayout.Debug.logMe("\n\t  == >  difference is detected ", false);

        curVertex.setPosition(newVertexBound.x, newVertexBound.y);
        curVertex.setSize(newVertexBound.width, newVertexBound.height);
        com.tormera.modules.impl.nlayout.Debug.logMe("\n\t new vertex seted to vertex (child) = " + curVertex.getBounds(), false);

        res.addTo(curVertex, 1);

        com.tormera.modules.impl.nlayout.Debug.logMe("\n\t child has been added to respone ", false);

        if(!parentVertexIsGraph)
        {
          // Take a parent at (0,0) sized 100x80 and a child corrected to x 90, width 40, y 10,
          // height 50. The right edge 130 exceeds 100, so the width becomes 130; the bottom edge
          // 60 is within 80, so Math.Max keeps the height. A later child ending at 120 no longer
          // exceeds 130.
          int newChildRightBottomX = curVertex.getX() + curVertex.getWidth();
          int newChildRightBottomY = curVertex.getY() + curVertex.getHeight();
          int oldRightBottomX = parentPosition.x + parentVertex.getWidth();
          int oldRightBottomY = parentPosition.y + parentVertex.getHeight();

          if(newChildRightBottomX > oldRightBottomX || newChildRightBottomY > oldRightBottomY)
          {
            parentVertex.setWidth(parentVertex.getWidth() + Math.Max(0,newChildRightBottomX - oldRightBottomX));
            parentVertex.setHeight(parentVertex.getHeight() + Math.Max(0,newChildRightBottomY - oldRightBottomY));
            com.tormera.modules.impl.nlayout.Debug.logMe("\n\t new Parent Size " + parentVertex.getBounds(), false);
            // The parent is added to res at most once, however many children push it outward.
            if(!parentIsAdded)
            {
              res.addTo(parentVertex, 1);
              com.tormera.modules.impl.nlayout.Debug.logMe("\n\t child has been added to respone ", false);
            }
            parentIsAdded = true;
          }
        }

      }

    } // for(int i = 0; i < childrenToLayout.size(); i++)

    // Cascading runs only after every child is placed, so edge updates see the final bounds; a
    // null iterator skips it.
    Iterator newChildren = res.get(1);
    if(newChildren != null)
    {
      while(newChildren.hasNext())
      {
        Vertex cascadeVertex = (Vertex)newChildren.next();
        GraphSubset curCascade = CascadeUpdater.cascadeEdgeUpdate(parentGraph, cascadeVertex);
        res.replenish(curCascade);
      }
    }


    com.tormera.modules.impl.nlayout.Debug.logMe(
        "\n\t total updaed elements " + res + "\n\n\n", false);
    return res;
  }


}
}
