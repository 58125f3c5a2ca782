/*
 * Plain holder pairing a Vertex with an Edge and an integer iDirected; the no-argument constructor
 * leaves both references null and iDirected zero.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy{
using com.tormera.modules.impl.nlayout.alg.legacy;

/// <summary>
	/// Used by LayoutDB.
	/// </summary>
public sealed partial class Link
{
	public Vertex myVertex;
	public Edge myEdge;
	public int iDirected;
	
	public Link()
	{
		myVertex = null;
		myEdge = null;
	}
	
	public Link(Vertex v, Edge e, int i_Directed)
	{
		myVertex = null;
		myEdge = null;
		
		myVertex = v;
		myEdge = e;
		iDirected = i_Directed;
	}
}
} // end of namespace com.tormera.modules.impl.nlayout.alg.legacy
