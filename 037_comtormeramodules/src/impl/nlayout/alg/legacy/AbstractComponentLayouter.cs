namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>Lays out one connected component, right of the bound and from startY down.</summary>
	public interface AbstractComponentLayouter
	{
		void doLayout(Vertex[] vertices, Edge[] edges, RightBound startX, int startY);
	}
}
