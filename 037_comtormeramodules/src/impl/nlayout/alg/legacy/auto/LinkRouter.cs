/*
 * Contract for routing one kind of link: LinksRouter hands over the levels, their bounds and the
 * pipe's queue through the setters, then calls route for each queued edge and remove before an
 * edge is routed again.
 */
using java.awt;
using java.util;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.geometry;
using com.tormera.modules.nlayout.uml;
using com.tormera.modules.impl.nlayout.alg.legacy;
using com.tormera.modules.impl.nlayout.alg.legacy.auto;
using com.tormera.modules.impl.nlayout.alg.legacy.collections;
namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	[com.ms.vjsharp.cor.JavaInterface()]
	[com.ms.vjsharp.cor.JavaFlags(1544)]
	public interface LinkRouter
	{
		/// <summary>
		/// LinksRouter catches both listed exceptions: one to reorder and reroute an edge, the
		/// other to expand the pipe.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/tormera/modules/impl/nlayout/alg/legacy/auto/RelayoutException;com/tormera/modules/impl/nlayout/alg/legacy/auto/ExpandHorizontalPipeException;")]
		void  route(Edge e);
		
		void  remove(Edge e);
		
		void  setLayoutingQueue(LayoutingQueue layoutingQueue);
		
		/// <summary>
		/// The vertices of each level, dummies included.
		/// </summary>
		void  setLevels(Vertex[][] levels);
		
		void  setLevelsTop(int[] levelsTop);
		
		void  setLevelsBottom(int[] levelsBottom);
	}
}
