namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	/// <summary>General Layout Manager interface </summary>
	public interface Layouter
	{
		/// <summary>
		/// Receives nodes and links as untyped Vectors. Their elements are expected to be layout
		/// nodes and layout links.
		/// </summary>
		void  doLayout(java.util.Vector nodesArray, java.util.Vector linksArray);
	}
}
