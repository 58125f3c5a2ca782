namespace com.tormera.modules.nlayout.graph
{
	/// <summary> Union of trees in a single graph </summary>
	/// <see cref="com.tormera.modules.nlayout.graph.Tree"> </see>
	public interface Forest
	{
		void addTree(Tree tree);

		/// <summary>
		/// Each tree is looked up by the id of its entry vertex.
		/// </summary>
		Tree getTree(com.tormera.modules.nlayout.identification.GraphElementId entryVertexId);
		
		java.util.Iterator getEntryVerticesIds();
	}
}
