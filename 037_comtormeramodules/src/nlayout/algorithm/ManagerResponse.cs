namespace com.tormera.modules.nlayout.algorithm
{
	/// <summary> Stores a response to MM layout requests. It means that it should provide its operations
	/// with return positions in diagram and MM sizes...(see Response class) through
	/// invoking all the setting methods.Response interface inherited by this interface
	/// means just Response instance is returned but does NOT imply that all the methods
	/// providing return values of an algorithm for specified request are ONLY CHANGED IN
	/// Response INSTANCE!
	/// One important note! Response instance should NOT return ALL data older that it
	/// is going to return. It IS to return ONLY DATA THAT HAS BEEN ALREADY CHANGED
	/// and then returned only! It is to update the only values needed for algorithms
	/// interface. If vertex positions, edge structure points or edge positions were not
	/// changed in algorithm you must invoke "setVertexPositionsChanged(false)",
	/// "setVertexSizesChanged(false)" or "setEdgeStructuresChanged(false)" respectively.
	/// </summary>
	public interface ManagerResponse
	{
		/// <summary>
		/// Only changed data is reported. An algorithm that leaves positions, sizes or edge bodies
		/// alone must clear the matching flag so those values are not applied.
		/// </summary>
		void setGraph(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Graph getGraph();
		
		/// <summary> Adds vertex positions checking...</summary>
		bool wereVertexPositionsChanged();
		
		/// <summary> Adds vertex sizes checking...</summary>
		bool wereVertexSizesChanged();
		
		/// <summary> Adds link structure checking...</summary>
		bool wereEdgeStructuresChanged();
		
		/// <param name="vertexPositionsChanged">- <code>
		/// true
		 /// </code>means some positions are changed, not such
		/// means they are all OK. 
		/// </param>
		void  setVertexPositionsChanged(bool vertexPositionsChanged);
		
		/// <param name="vertexSizesChanged">- <code>
		/// true
		/// </code>means some sizes are changed, not such means
		/// they are all OK. 
		/// </param>
		void  setVertexSizesChanged(bool vertexSizesChanged);
		
		/// <param name="edgeStructuresChanged">- <code>
		/// true
		/// </code>means some link structures are changed, not such
		/// means they are all OK. 
		/// </param>
		void  setEdgeStructuresChanged(bool edgeStructuresChanged);
		
		/// <summary> Adapter value tells about success...</summary>
		bool  isResult();
		
		/// <param name="result">-  Denotes whether in (semi)automatic mode <code>
		/// true
		/// </code>
		/// LayoutAdapter was able to do layout upon all input data
		/// or <code>
		/// false
		/// </code>
		/// the layout can not be done with incoming data
		/// such a configurations. 
		/// </param>
		void setResult(bool result);
	}
}
