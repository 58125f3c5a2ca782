namespace com.tormera.modules.impl.nlayout.alg.legacy.auto
{
	/// <summary>Tidies the bends of routed edges, straight or orthogonal.</summary>
	public interface BendsOptimizer
	{
		void removeUselessPoints(Vertex[] vertices, Edge[] edges);
		void optimizeBends(Vertex[] vertices, Edge[] edges);
	}
}
