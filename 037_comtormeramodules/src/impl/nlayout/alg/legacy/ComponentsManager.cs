/*
 * Splits a graph's vertices and edges into connected components and then works on one chosen
 * component at a time. The calls must come in order: start stores the full lists,
 * countAdjacentLinks fills each vertex's link count, selectComponents numbers the components,
 * chooseComponent copies one component into the arrays that every later method reads, and
 * buildLinksList turns the counts into per-vertex link arrays. The remaining methods measure,
 * place, shift, transpose or check that current component, writing into the shared Vertex, Edge
 * and Optioner objects.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

//fix reference to ambigious Rectangle class
using Rectangle = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle;

namespace com.tormera.modules.impl.nlayout.alg.legacy
{
public  sealed class ComponentsManager
{
	private Optioner optioner;

	java.util.Vector vertices;
	java.util.Vector edges;
	private int myComponentsCount;

	/// <summary>
	/// Filled by chooseComponent and read by every later per-component method, so they always hold
	/// the last chosen component.
	/// </summary>
	Vertex[] componentVertices;
	Edge[] componentEdges;

	public ComponentsManager(Optioner optioner)
	{
		vertices = null;
		edges = null;
		componentVertices = null;
		componentEdges = null;
		this.optioner = optioner;
	}
	
	public void start(java.util.Vector verticesArray, java.util.Vector edgesArray)
	{
		vertices = verticesArray;
		edges = edgesArray;
	}

	/// <summary>
	/// A self-loop adds one link to its vertex, not two, matching the single Link that
	/// buildLinksList makes for it.
	/// </summary>
	public void countAdjacentLinks()
	{
		// Init
		for (int i = 0; i < vertices.size(); i++)
		{
			Vertex v = (Vertex) vertices.elementAt(i);
			v.myNumberOfLinks = 0;
		}
		// Core
		for (int j = 0; j < edges.size(); j++)
		{
			Edge e = (Edge) edges.elementAt(j);
			e.vertex1.myNumberOfLinks++;
			if (e.vertex1 != e.vertex2) e.vertex2.myNumberOfLinks++;
		}
	}

	public void selectComponents()
	{
		// Init
		int i;
		// Each vertex starts with its own index as label; the loop below pushes the smaller label
		// across every edge until a whole pass changes nothing, so each component ends labelled
		// with the smallest index among its vertices.
		for (i = 0; i < vertices.size(); i++)
		{
			((Vertex) vertices.elementAt(i)).myComponent = i;
		}
		// Core 
		bool changeFlag = true;
		while (changeFlag)
		{
			changeFlag = false;
			for (int j = 0; j < edges.size(); j++)
			{
				Edge e = (Edge) edges.elementAt(j);
				Vertex v1 = e.vertex1;
				Vertex v2 = e.vertex2;
				int c1 = v1.myComponent;
				int c2 = v2.myComponent;
				if (c1 != c2)
				{
					if (c1 < c2)
					{
						v2.myComponent = c1;
					}
					else
					{
						v1.myComponent = c2;
					}
					changeFlag = true;
				}
			}
		}
		// Ready
		myComponentsCount = 0;
		// Renumbers components 0, 1, 2 in vertex order and gives vertices without links -1; a
		// label below the count was already renumbered and is skipped. Example: four vertices with
		// one edge 1–3 give labels 0,1,2,1; vertices 0 and 2 get -1, label 1 becomes 0, and the
		// count is 1.
		for (i = 0; i < vertices.size(); i++)
		{
			Vertex v = (Vertex) vertices.elementAt(i);
			if (v.myNumberOfLinks == 0)
			{
				v.myComponent = -1;
			}
			else 
			{
				int c = v.myComponent;
				if (c >= myComponentsCount)
				{
					if (c > myComponentsCount)
					{
						for (int j = i; j < vertices.size(); j++)
						{
							Vertex vv = (Vertex) vertices.elementAt(j);
							if (vv.myComponent == c)
							{
								vv.myComponent = myComponentsCount;
							}
						}
					}
					myComponentsCount++;
				}
			}
		}
	}

	public int getComponentCount()
	{
		return myComponentsCount;
	}

	/// <summary>
	/// Each part counts members first so the array is sized exactly, then fills it; v.index becomes
	/// the vertex's position in componentVertices.
	/// </summary>
	public void chooseComponent(int i_Component)
	{
		// Part 1: initializing array of vertices which belong to component
		// a: count vertices that belong to component
		int iCount = 0;
		int i;
		for (i = 0; i < vertices.size(); i++)
		{
			if (((Vertex) vertices.elementAt(i)).myComponent == i_Component) iCount++;
		}
		componentVertices = new Vertex [iCount];
		// b: association vertices with array
		int j = 0;
		for (i = 0; i < vertices.size(); i++)
		{
			Vertex v = (Vertex) vertices.elementAt(i);
			if (v.myComponent == i_Component)
			{
				componentVertices[j] = v;
				v.index = j;
				j++;
			}
		}
		// Part 2: initializing array of edges which belong to component
		// a: counting edges that belong to component
		iCount = 0;
		// An edge is picked by its first vertex alone, since after selectComponents both ends of
		// an edge share a label.
		for (i = 0; i < edges.size(); i++)
		{
			if (((Edge) edges.elementAt(i)).vertex1.myComponent == i_Component) iCount++;
		}			
		componentEdges = new Edge [iCount];
		// b: association edges with array
		j = 0;
		for (i = 0; i < edges.size(); i++)
		{
			Edge e = (Edge) edges.elementAt(i);
			if (e.vertex1.myComponent == i_Component)
			{
				componentEdges[j++] = e;
			}
		}
	}

	public Vertex[] getVertices()
	{
		return componentVertices;
	}

	public Edge[] getEdges()
	{
		return componentEdges;
	}

	/// <summary>
	/// Needs the counts from countAdjacentLinks, with tempInt as each vertex's fill cursor. Each
	/// edge gives vertex1 a Link to vertex2 marked 1 (0 for a self-loop) and vertex2 a Link back
	/// marked -1, which fills each array to its count.
	/// </summary>
	public void buildLinksList()
	{
		int i;
		for (i = 0; i < (componentVertices.Length); i++)
		{
			Vertex v = componentVertices[i];
			int vLinksCount = componentVertices[i].myNumberOfLinks;
			
			v.myLinks = new Link [vLinksCount];
			componentVertices[i].tempInt = 0;
		}
		
		for (i = 0; i < (componentEdges.Length); i++)
		{
			Edge e = componentEdges[i];
			Vertex v = e.vertex1;
			Vertex u = e.vertex2;
			Link l = new Link();
			v.myLinks[v.tempInt++] = l;
			l.myVertex = u;
			l.myEdge = e;
			l.iDirected = (v == u) ? 0 : 1;
			if (v != u)
			{
				l = new Link();
				u.myLinks[u.tempInt++] = l;
				l.myVertex = v;
				l.myEdge = e;
				l.iDirected = -1;
			}
		}
	}
	
	/// <summary>
	/// Takes the extremes over vertex rectangles, edge points and edge icon rectangles and returns
	/// them as x, y, width, height.
	/// </summary>
	public Rectangle calculateComponentBoundingRect()
	{
		int iMinX = Int32.MaxValue;
		int iMaxX = Int32.MinValue;
		int iMinY = Int32.MaxValue;
		int iMaxY = Int32.MinValue;

		for (int i = 0; i < componentVertices.Length; i++)
		{
			Vertex v = componentVertices[i];
			iMinX = java.lang.Math.min(iMinX, ((Rectangle)v).getLeft());
			iMaxX = java.lang.Math.max(iMaxX, ((Rectangle)v).getRight());
			iMinY = java.lang.Math.min(iMinY, ((Rectangle)v).getTop());
			iMaxY = java.lang.Math.max(iMaxY, ((Rectangle)v).getBottom());			
		}
		for (int i = 0; i < componentEdges.Length; i++)
		{
			Edge e = componentEdges[i];
			for (int j = 0; j < e.getPointCount(); j++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p = 
					e.getPointAt(j);
				iMinX = java.lang.Math.min(iMinX, p.x);
				iMaxX = java.lang.Math.max(iMaxX, p.x);
				iMinY = java.lang.Math.min(iMinY, p.y);
				iMaxY = java.lang.Math.max(iMaxY, p.y);
			}
			for (int j = 0; j < e.getIconCount(); j++)
			{
				Icon icon = e.getIconAt(j);
				iMinX = java.lang.Math.min(iMinX,
					((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle) icon).getLeft());
				iMaxX = java.lang.Math.max(iMaxX,
					((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle) icon).getRight());
				iMinY = java.lang.Math.min(iMinY,
					((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle) icon).getTop());
				iMaxY = java.lang.Math.max(iMaxY,
					((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle) icon).getBottom());
			}
		}
		
		return new Rectangle(iMinX, iMinY, iMaxX-iMinX, iMaxY-iMinY);
	}

	public void calculateNewRightBound(RightBound old)
	{
		for (int i = 0; i < (componentVertices.Length); i++)
		{
			old.add(componentVertices[i]);
		}
		for (int i = 0; i < (componentEdges.Length); i++)
		{
			Edge e = componentEdges[i];
			old.add(e);
			for (int j = 0; j < e.getIconCount(); j++)
			{
				old.add(e.getIconAt(j));
			}
		}		
	}
	
	/// <summary>
	/// Takes the largest shift any element needs against startX. A negative shift with positive
	/// whereTo, or a positive one with negative whereTo, is returned without moving anything. With
	/// paging on, the shift rounds up to whole page widths: 250 with width 100 gives 300, and -250
	/// gives -200.
	/// </summary>
	public int adjustComponent(RightBound startX, int whereTo)
	{
		int shiftX = Int32.MinValue;
		for (int i = 0; i < (componentVertices.Length); i++)
		{
			shiftX = java.lang.Math.max(shiftX, startX.calculateShift(componentVertices[i]));
		}
		for (int i = 0; i < (componentEdges.Length); i++)
		{
			Edge e = componentEdges[i];
			shiftX = java.lang.Math.max(shiftX, startX.calculateShift(e));
			for (int j = 0; j < e.getIconCount(); j++)
			{
				shiftX = java.lang.Math.max(shiftX, startX.calculateShift(e.getIconAt(j)));
			}
		}
		
		int width = optioner.pageWidth;
		if (whereTo > 0 && shiftX < 0) return shiftX;
		if (whereTo < 0 && shiftX > 0) return shiftX;
		if (optioner.pagingFlag)
		{
			shiftX = Utilities.doubleToInt(java.lang.Math.ceil((double)((float)shiftX / (float)width))) * width;
		}

		if (shiftX != 0)
		{
			shiftComponent(shiftX, 0);
			return shiftX;
		}
		return 0;
	}

	public void shiftComponent(int shiftx, int shifty)
	{
		Service.shift(componentVertices, componentEdges, shiftx, shifty);
	}

	/// <summary>
	/// Swaps page width with height and startX with startY so the page settings follow the
	/// transposed coordinates.
	/// </summary>
	public void transponateComponent()
	{
		Service.transponate(componentVertices, componentEdges);
		
		// Transponate page settings
		int i = optioner.pageWidth;
		int j = optioner.pageHeight;
		optioner.pageWidth = j;
		optioner.pageHeight = i;
		i = optioner.startX;
		j = optioner.startY;
		optioner.startX = j;
		optioner.startY = i;
	}

	/// <summary>
	/// Returns false on the first vertex, segment, inner bend point or icon the lines manager
	/// rejects; an edge's first and last points are tested only as segment ends.
	/// </summary>
	public bool isCorrectWith(com.tormera.modules.impl.nlayout.alg.legacy.geometry.LinesManager linesManager)
	{
		for (int i = 0; i < (componentVertices.Length); i++)
		{
			Vertex v = componentVertices[i];
			if (!linesManager.isCorrect((Rectangle) v)) return false;
		}
		for (int i = 0; i < (componentEdges.Length); i++)
		{
			Edge e = componentEdges[i];
			int pc = e.getPointCount();
			for (int j = 0; j < pc - 1; j++)
			{
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p1 = 
					e.getPointAt(j);
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point p2 = 
					e.getPointAt(j + 1);
				if (j != 0)
				{
					if (!linesManager.isCorrect(p1)) 
						return false;
				}
				com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line l = 
					new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Line(
					p1.x, p1.y, p2.x, p2.y, e);
				if (!linesManager.isCorrect(l)) 
					return false;
			}
			for (int j = 0; j < e.getIconCount(); j++)
			{
				Icon icon = e.getIconAt(j);
				if (!linesManager.isCorrect((com.tormera.modules.impl.nlayout.alg.legacy.geometry.GRectangle) icon)) return false;
			}
		}
		return true;
	}
}
}
