namespace com.tormera.modules.nlayout.graph
{
	using java.util;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.geometry;
	
	/// <summary> The class representing an Edge with all its basic qualities.
	/// 
	/// </summary>
	/// <seealso cref="com.tormera.modules.nlayout.graph.GraphElement">
	/// </seealso>
	public interface Edge:GraphElement
	{
		
		/// <summary>
		/// These are the two values of getDirection. RIGHT_DIRECTION is true and BACK_DIRECTION is
		/// false.
		/// </summary>
		const bool RIGHT_DIRECTION = true;
		const bool BACK_DIRECTION = false;
		
		/// <summary> Gets the start GraphElement of an edge.
		/// 
		/// </summary>
		/// <returns> visual object this edge starts from. 
		/// </returns>
		GraphElement getStart();
		
		/// <summary> Gets new end GraphElement of an edge.
		/// 
		/// </summary>
		/// <returns> new visual object this edge goes to. 
		/// </returns>
		GraphElement getEnd();
		
		/// <summary>
		/// Returns the end that is not the vertex with the given id.
		/// </summary>
		GraphElement getAnotherEndPoint(GraphElementId antiGuideVertexId);
		
		/// <summary> Checks if edge's start is a GraphElement with specified id.
		/// 
		/// </summary>
		/// <param name="id">a == true if edges start is specified GraphElement,
		/// a == false otherwise.
		/// </param>
		bool  startsWith(GraphElementId id);
		
		/// <summary> Checks if edge's end is a GraphElement with specified id.
		/// 
		/// </summary>
		/// <param name="id">a == true if edges end is specified GraphElement,
		/// a == false otherwise.
		/// </param>
		bool  endsWith(GraphElementId id);
		
		/// <summary>
		/// isLoop covers an edge that returns to the same element. isSemi is a separate test.
		/// </summary>
		bool isLoop();
		bool isSemi();
		
		BoxAttachPermission getStartAttachPermission();
		void setStartAttachPermission(BoxAttachPermission startAttachpermission);
		
		BoxAttachPermission getEndAttachPermission();
		void setEndAttachPermission(BoxAttachPermission endAttachpermission);
		
		/// <summary>
		/// getBody returns the body held by the edge, while getBodyCopy returns a copy.
		/// </summary>
		SimpleEdgeBody getBody();
		void setBody(java.util.ArrayList body);
		/// <summary>
		/// After devastateBody, bodyIsEmpty reports the body as empty. bodyIsValid and
		/// bodyIsValidLogically are separate checks.
		/// </summary>
		void devastateBody();
		bool bodyIsEmpty();
		
		bool bodyIsValid();
		bool bodyIsValidLogically();
		
		SimpleEdgeBody getBodyCopy();
		
		void calculateDefaultBody();
		/// <summary>
		/// segmentNo and movedElementNo index into the body. The result says whether the change was
		/// applied.
		/// </summary>
		bool bend(java.awt.Point bendPoint, int segmentNo);
		bool movePoint(java.awt.Point actionPoint, int movedElementNo);
		void updateBody(java.util.ArrayList newBody);
		void updateEnds();
		void updateStart();
		void updateEnd();
		void reduceBody();
		void positionAdornments();
		/// <summary>
		/// getLabels returns the label objects, while getLabelsInfos returns their info records.
		/// </summary>
		java.util.ArrayList getLabels();

		java.util.ArrayList getLabelsInfos();
		void setLabels(java.util.ArrayList labels);
		
		void scanLabels(java.util.ArrayList labelInfos);
		
		void positionLabels();
		
		/// <summary>
		/// getDirection gives the orientation as one of the constants above, while isDirected says
		/// whether the edge has a direction at all.
		/// </summary>
		bool getDirection();
	
		void setDirection(bool direction);
		
		bool isDirected();
		
		void setDirected(bool directed);
		
		void setRepresentation(sbyte newRepresentation);
		sbyte getRepresentation();
		
		/// <summary>
		/// Reads an EdgeInfo into the edge, and getInfo exports it back.
		/// </summary>
		void scanInfo(com.tormera.modules.nlayout.graph.info.EdgeInfo edgeInfo);
		com.tormera.modules.nlayout.graph.info.EdgeInfo getInfo();  
	}
}
