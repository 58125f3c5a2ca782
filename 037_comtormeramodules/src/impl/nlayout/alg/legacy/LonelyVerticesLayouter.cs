namespace com.tormera.modules.impl.nlayout.alg.legacy{
using System;
using com.tormera.modules.impl.nlayout.alg.legacy;

/// <summary>A fast adhoc algorithm of layouting single nodes (the nodes with zero links).
	/// The major drawback is that the final layout may not be connected.</summary>
public sealed class LonelyVerticesLayouter
{
	private Optioner optioner;
	private java.util.Vector vertices;
	private RightBound rightBound;
	private geometry.LinesManager linesManager;
	private Paging paging;
	private int maxX;
	
	private int bottom;
	private int step;
	
	/// <summary>
	/// When paging is enabled, one Paging helper is created here and shared by all placements.
	/// </summary>
	public LonelyVerticesLayouter(Optioner optioner)
	{
		vertices = null;
		rightBound = null;
		linesManager = null;
		paging = null;
		this.optioner = optioner;
		step = this.optioner.rightBoundStep;
		if (this.optioner.pagingFlag)
		{
			paging = new Paging(this.optioner);
		}
	}
	
	/// <summary>
	/// Full placement: every unlinked vertex is given a new position, and no LinesManager is used.
	/// </summary>
	public void layoutLonelyVertices(java.util.Vector verticesArray, RightBound startX)
	{
		vertices = verticesArray;
		rightBound = startX;
		linesManager = null;
		layout(false);
	}
	
	/// <summary>
	/// Incremental placement: selected vertices are placed again, while other vertices only move
	/// right if linesManager reports them as incorrect. linesManager must not be null here.
	/// </summary>
	public void layoutLonelyVerticesForIncremental(java.util.Vector verticesArray, RightBound startX, geometry.LinesManager linesManager)
	{
		vertices = verticesArray;
		rightBound = startX;
		this.linesManager = linesManager;
		layout(true);
	}
	
	/// <summary>
	/// Only vertices with myNumberOfLinks == 0 are handled; the others are skipped.
	/// </summary>
	private void  layout(bool incremental)
	{
		//	2nd phase: layout lonely vertices (the ones that have 0 top links)
		for (int i = 0; i < vertices.size(); i++)
		{
			Vertex vertex = (Vertex) vertices.elementAt(i);
			
			//	Layout if not a component and is not linked at the top.
			//	Normally it should already be linked, but left right loops
			//	may lead to actually isolated vertices
			
			if (vertex.myNumberOfLinks == 0)
			{
				if ((incremental) && !(vertex.isSelected()))
				{
					if (!linesManager.isCorrect(vertex))
					{
						// Only a positive shift moves the vertex, and only to the right; its Y
						// coordinate is kept.
						int rightShift = rightBound.calculateShift(vertex);
						if (rightShift > 0)
						{
							//  shift node to the right with the respect to the paging
							int posX = vertex.getLeft() + rightShift;
							if (optioner.pagingFlag)
							{
								// The lower bound lets the page snap pull the vertex back by at
								// most nComponentsSpace - nMinComponentsSpace, but never left of
								// startX. With the defaults, 20 - 10 = 10.
								int minBound = System.Math.Max(optioner.startX, posX - optioner.nComponentsSpace + optioner.nMinComponentsSpace);
								posX = paging.paginate(posX, vertex.getWidth(), minBound, int.MaxValue, false);
							}
							vertex.setX(posX);
						}
					}
				}
				else
				{
					// The bounds are recomputed for every vertex because rightBound.add grows them
					// after each placement.
					maxX = rightBound.getMaxX(0, int.MaxValue);
					bottom = System.Math.Max(rightBound.getBottom(), optioner.startY);
					layoutSingleVertex(vertex);
				}
				
				//	It is sufficient to set the horizontal right bound boundary for
				//	these vertices: their vertical partition can be safely merged
				//	into the adjacent ones (if any), since they are not connected.
				
				rightBound.add(vertex);
				// Each placed vertex is registered so that later vertices avoid it.
				if (linesManager != null)
					linesManager.add(vertex);
			}
		}
	}
	
	/// <summary>Pick up a good place for a given node and assign its coordinates.</summary>
	/// <param name="vertex"><code>Vertex</code>, node.
	/// </param>
	private void  layoutSingleVertex(Vertex vertex)
	{
		// Rows from startY toward the bottom are tried in steps of rightBoundStep. The first row
		// where the vertex fits inside both maxX and bottom, with nComponentsSpace to spare, wins.
		int height = vertex.getHeight();
		int width = vertex.getWidth();
		
		//   We guess here that these "free" nodes should go down.
		//   This is true if bottom > maxX.
		//   Technically, we try to put them to the positions
		//   of x == 0, y == startY+k*space until there is a free space
		
		//   We track a best choice of the position y such that
		//   degOut is min
		
		int bestCoord = Int32.MinValue;
		int bestY = Int32.MinValue;
		int degOut = Int32.MaxValue;
		// Paging can move y forward past the next step, so the loop may test fewer rows than
		// (bottom - startY) / step.
		for (int y = optioner.startY; y < bottom + step; y += step)
		{
			if (optioner.pagingFlag)
			{
				y = paging.paginate(y, height, y, int.MaxValue, true);
			}
			vertex.setY(y);
			vertex.setX(0);
			int curX = rightBound.calculateShift(vertex);
			
			//   Horizontal limit of layout: must not go beyond the page, if paging is turned on
			if (optioner.pagingFlag)
			{
				int minBound = System.Math.Max(optioner.startX, curX - optioner.nComponentsSpace + optioner.nMinComponentsSpace);
				curX = paging.paginate(curX, width, minBound, int.MaxValue, false);
			}
			// Overshoot past the right bound. Example: curX=100, width=50, space=20, maxX=200
			// gives -30, so the vertex fits.
			int curDegOut = curX + width + optioner.nComponentsSpace - maxX;
			int curDegOutVert = y + height + optioner.nComponentsSpace - bottom;
			if ((curDegOut < 0) && (curDegOutVert < 0))
			{
				vertex.setX(curX);
				return ;
			}
			// Without a fit, the overshoot along the larger extent is minimised: horizontal if the
			// layout is wider than it is tall, otherwise vertical.
			if (maxX > bottom)
			{
				if (degOut > curDegOut)
				{
					degOut = curDegOut;
					bestCoord = curX;
					bestY = y;
				}
			}
			else
			{
				if (degOut > curDegOutVert)
				{
					degOut = curDegOutVert;
					bestCoord = curX;
					bestY = y;
				}
			}
		}
		//	Not moved: the "free" node is assigned lowest (rightmost vertical) possible position
		//  or lowest vertical free space that is not out of the right horizontal boader
		vertex.setX(bestCoord);
		vertex.setY(bestY);
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
