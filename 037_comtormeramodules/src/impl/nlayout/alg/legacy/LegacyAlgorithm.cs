/*
 * Runs a layout by copying the request graph into the legacy layout service's node and link
 * objects, running its layouter, and writing the results back onto the same graph. Vertices become
 * LayoutNodes carrying size and position, and simple edges become LayoutLinks between the nodes
 * mapped from their end vertices. After the layout, node geometry is copied back to the vertices,
 * and each link's point list is turned into straight edge segments that replace the edge body. Two
 * maps pair each layout object with its graph element so that the results can find their way back.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy{
using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.edge;

public class LegacyAlgorithm : Algorithm
{
	public virtual bool doLayout(ManagerRequest request, ManagerResponse response)
	{
		service.layout.LayoutFactory layoutFactory = service.layout.LayoutFactory.getInstance();
		if (layoutFactory == null)
		{
			layoutFactory = new LayoutFactoryImpl();
		}
		LayoutOptions layoutOptions = layoutFactory.createOptions(LayoutOptions.LAYOUTTYPE_AUTO, 1);
		layoutOptions.setLayoutQuality(3);
		service.layout.Layouter layouter = layoutFactory.createLayouter(layoutOptions);
		com.tormera.modules.nlayout.graph.Graph graph = request.getGraph();
		//  convert to Layout data structures
		java.util.Map nodesMap = new java.util.HashMap();
		java.util.Vector nodesList = new java.util.Vector(graph.getVerticesAmount());
		// This is the reverse of nodesMap: the edge loop uses it to find the LayoutNode for each
		// edge end, so the vertices must be converted before the edges.
		java.util.Map vertexesToNodesMap = new java.util.HashMap();
		for(java.util.Iterator iter = graph.vertices();iter.hasNext();)
		{
			//  current Vertex
			com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex) iter.next();
			
			//  create corresponding LayoutNode
			LayoutNode layoutNode = layoutFactory.createNode();
			layoutNode.setHeight(vertex.getHeight());
			layoutNode.setWidth(vertex.getWidth());
			layoutNode.setX(vertex.getX());
			layoutNode.setY(vertex.getY());
			
			nodesMap.put(layoutNode,vertex);
			vertexesToNodesMap.put(vertex,layoutNode);
			nodesList.addElement(layoutNode);
		}
		
		//  create all links as LayoutLinks
		java.util.Map linksMap = new java.util.HashMap();
		java.util.Vector linksList = new java.util.Vector(graph.getEdgesAmount());
		for(java.util.Iterator iter = graph.simpleEdges();iter.hasNext();)
		{
			//  current Link
			SimpleEdge link = (SimpleEdge) iter.next();
			
			//  create corresponding LayoutLink
			LayoutLink layoutLink = layoutFactory.createLink();
			
			LayoutNode layoutNode = (LayoutNode) vertexesToNodesMap.get(link.getStart());
			layoutLink.setFromNode(layoutNode);

			layoutNode = (LayoutNode) vertexesToNodesMap.get(link.getEnd());
			// A hierarchical edge is passed to the layouter as a vertical link.
			layoutLink.setVertical(link.isHierarchical());
			layoutLink.setToNode(layoutNode);
			
			linksMap.put(layoutLink, link);
			linksList.addElement(layoutLink);
		}
		
		//  invoke the layout
		layouter.doLayout(nodesList, linksList);
		
		//  gather the results of the layout
		for (java.util.Iterator iter = nodesMap.entrySet().iterator(); iter.hasNext(); )
		{
			//  LayoutNode
			java.util.Map.Entry de = (java.util.Map.Entry) iter.next();
			LayoutNode layoutNode = (LayoutNode) de.getKey();
			com.tormera.modules.nlayout.graph.Vertex vertex = (com.tormera.modules.nlayout.graph.Vertex) de.getValue();
			
			//  copy LayoutNode data to the Vertex
			vertex.setWidth(layoutNode.getWidth());
			vertex.setHeight(layoutNode.getHeight());
			vertex.setX(layoutNode.getX());
			vertex.setY(layoutNode.getY());
		}
		
		//  the edges
		
		GraphElementFactory graphElementFactory = LayoutAccess.getLayoutFactoryManager().getGraphElementFactory();
		java.util.ArrayList elementList = null;
		for (java.util.Iterator iter = linksMap.entrySet().iterator(); iter.hasNext(); )
		{
			
			//  LayoutLink
			java.util.Map.Entry de = (java.util.Map.Entry) iter.next();
			LayoutLink layoutLink = (LayoutLink) de.getKey();
			//  Link
			SimpleEdge link = (SimpleEdge) de.getValue();
			
			//  get number of points in the link
			int pointsCount = layoutLink.getPointCount();
			
			//  copy LayoutPoints into List of EdgeSegment
			elementList = new java.util.ArrayList();
			// Each pair of consecutive points becomes one line segment, so n points give n-1
			// segments; for example, points a, b, c yield a→b and b→c. With zero or one point no
			// segment is made, and the edge body becomes an empty list.
			LayoutPoint lastLayoutPoint = pointsCount > 0 ? layoutLink.getPoint(0) : null;
			for (int i = 1; i < pointsCount; i++)
			{
				EdgeSegmentLine edgeSegment = graphElementFactory.createEdgeSegmentLine();
				edgeSegment.setOutPoint(new java.awt.Point(lastLayoutPoint.getX(), lastLayoutPoint.getY()));
				LayoutPoint nextLayoutPoint = layoutLink.getPoint(i);
				edgeSegment.setInPoint(new java.awt.Point(nextLayoutPoint.getX(), nextLayoutPoint.getY()));
				elementList.add(edgeSegment);
				// The end of this segment becomes the start of the next, so the segments form one
				// unbroken chain.
				lastLayoutPoint = nextLayoutPoint;
			}
			
			//  copy all the data to the edge from its LayoutLink
			link.setBody(elementList);
		}
		// The response carries the same graph object that came with the request, now updated in
		// place.
		response.setGraph(graph);
		
		return true;
	}
}
}
