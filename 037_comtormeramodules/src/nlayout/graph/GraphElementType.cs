namespace com.tormera.modules.nlayout.graph
{
	/// <summary>Kinds of graph elements, with the same codes as the cases of <code>GraphSubset</code>.</summary>
	public sealed class GraphElementType
	{
		public const sbyte VERTEX = GraphSubset.VERTEX_CASE;
		public const sbyte SIMPLE_EDGE = GraphSubset.SIMPLE_EDGE_CASE;
	}
}
