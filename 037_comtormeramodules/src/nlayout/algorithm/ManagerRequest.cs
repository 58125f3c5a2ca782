namespace com.tormera.modules.nlayout.algorithm
{
	/// <summary> Used as template for method <code>
	/// doLayout
	/// </code>.
	/// <code>
	/// Request
	/// </code>
	/// is a set of  attributes to be exchanged by <code>
	/// LayoutManager
	/// </code>
	/// and  <code>
	/// MonitorInstance
	/// </code>
	/// </summary>
	public interface ManagerRequest
	{
		/// <summary>
		/// Bundles the graph, options, print settings and diagram type for one algorithm run.
		/// </summary>
		void setPropertyManager(com.tormera.modules.nlayout.adjustment.PropertyManager propertyManager);
		com.tormera.modules.nlayout.adjustment.PropertyManager getPropertyManager();
		
		void setGraph(com.tormera.modules.nlayout.graph.Graph graph);
		com.tormera.modules.nlayout.graph.Graph getGraph();
		
		void setPrintOptions(com.tormera.modules.nlayout.@event.PrintOptions printOptions);
		com.tormera.modules.nlayout.@event.PrintOptions getPrintOptions();
		
		com.tormera.modules.nlayout.uml.DiagramType getDiagramType();
		
		void setDiagramType(com.tormera.modules.nlayout.uml.DiagramType diagramType);
		
		/// <summary>
		/// The proportion is a double copied from LayoutRequest.
		/// </summary>
		double getVisibleAreaProportion();
		
		void setVisibleAreaProportion(double visibleAreaProportion);
	}
}
