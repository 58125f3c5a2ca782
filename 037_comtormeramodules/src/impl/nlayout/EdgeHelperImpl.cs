using System.Collections;
namespace com.tormera.modules.impl.nlayout
{
	using System.Collections;
	using com.tormera.modules.nlayout;
	using com.tormera.modules.nlayout.graph;
	using com.tormera.modules.nlayout.graph.edge;
	using com.tormera.modules.nlayout.graph.info;
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.impl.nlayout;
	using com.tormera.modules.impl.nlayout.graph;
	using com.tormera.modules.impl.nlayout.util.operation;
	/// <summary> Implementation of interface <code>NLayout.EdgeHelper</code>.
	/// performes necessury for edge managing operations.
	/// 
	/// </summary>
	public class EdgeHelperImpl:EdgeHelper
	{
		/// <summary> creates of <code>NLayout.Graph.Edge</code> from given
		/// <code>NLayout.Graph.Info.EdgeInfo</code> info.
		/// The created edge is set data as id-object of a given
		/// <code>EdgeInfo</code> info, parent graph of returned edge are set not
		/// null value. The given parent graph must have not null id.
		/// 
		/// </summary>
		/// <param name="parentGraph">      graph which will be set up in capacity of 
		/// graph parent of created element. Must be not null!!!
		/// 
		/// </param>
		/// <param name="edgeInfo">info {parameters} of edge that must be created.
		/// 
		/// </param>
		/// <returns> Edge built from given getEdgeInfo info parameters. 
		/// Returned results will be null in case when given
		/// <code>NLayout.Graph.Info.EdgeInfo</code> has not not null
		/// ids of "tail" and "head" objects or/and id of structure
		/// </returns>
		public virtual Edge createEdgeFromInfo(Graph parentGraph, EdgeInfo edgeInfo)
		{
			EdgeHelperImpl thisHelper = this;
			
			// A null info or null parent graph yields null instead of an exception, as callers
			// test the result for null.
			if (edgeInfo == null || parentGraph == null)
			{
				return null;
			}
			
			GraphElementId iden = edgeInfo.getId();
			// Without an id the edge could not be found again or matched to its description, so
			// nothing is built.
			if (iden == null)
			{
				return null;
			}
			
			// checks whether the ends are edges themselves
			bool sem0 = parentGraph.containsSimpleEdge(edgeInfo.getStartElementId());
			// An end that is itself an edge in the parent graph needs a semi edge, because a
			// simple edge accepts only vertices as its ends.
			bool sem1 = parentGraph.containsSimpleEdge(edgeInfo.getEndElementId());
			
			Edge super_Renamed = null;
			
			if (sem0 || sem1)
			{
				super_Renamed = thisHelper.createSemiEdge(parentGraph, edgeInfo, sem0, sem1);
			}
			else
			{
				super_Renamed = thisHelper.createSimpleEdge(parentGraph, edgeInfo);
			}
			
			// Null here means an end id was not found in the parent graph, and is passed on to the
			// caller unchanged.
			if (super_Renamed == null)
			{
				return null;
			}
			
			// set up the parent temporarily; it is reset to null before returning.
			// !!! we must not add created edge in parent's structure because
			// of graph will enable to hack structure from an external.
			super_Renamed.setParent(parentGraph);
			
			// An empty or invalid body is replaced whole by a default body; only a body that is
			// valid but not logically valid keeps its points and has its ends refitted.
			if (super_Renamed.bodyIsEmpty() || !super_Renamed.bodyIsValid())
			{
				Debug.logMe("\n\t#^^^#\t new body has jast been calculated. \t" + "  (bodyIsEmpty = " + super_Renamed.bodyIsEmpty() + " , bodyIsValid = " + super_Renamed.bodyIsValid() + ")", false);
				
				// this invokes the standard mechanism of checking
				// preferences of LModules and this in turn initializes calling of
				// getDefaultBody()
				super_Renamed.calculateDefaultBody();
			}
			else if (!super_Renamed.bodyIsValidLogically())
			{
				Debug.logMe("" + "\n\t#^^^#\t ends updated and adornments positioned. " + "\t" + "  (bodyIsValidLogically = " + super_Renamed.bodyIsValidLogically() + ")", false);
				// NOTE: see explanation for setParent(parentGraph) call
				super_Renamed.setParent(parentGraph);
				// The ends are refitted while the parent is still set, and the parent is cleared
				// before the adornments are placed.
				super_Renamed.updateEnds();
				super_Renamed.setParent(null);
				super_Renamed.positionAdornments();
			}
			else
			{
				Debug.logMe("\n\t#^^^#\t just adornments positioned. \t" + "  (ok case)", false);
				// Labels are positioned only on this path; the other two paths place adornments
				// only, or leave it to calculateDefaultBody.
				super_Renamed.positionAdornments();
				super_Renamed.positionLabels();
			}
			
			// NOTE: see explanation for setParent(parentGraph) call
			super_Renamed.setParent(null);
			
			// The parent is null again at this point, so the returned edge is not attached to any
			// graph.
			return super_Renamed;
		}
		
		/// <summary> Creates semi edge.
		/// </summary>
		/// <param name="parentGraph">
		/// </param>
		/// <param name="edgeInfo">
		/// </param>
		/// <param name="csEdge1">true if the start element is an edge.
		/// </param>
		/// <param name="csEdge2">true if the end element is an edge.
		/// </param>
		/// <returns>
		/// </returns>
		private SemiEdgeImpl createSemiEdge(Graph parentGraph, EdgeInfo edgeInfo, bool csEdge1, bool csEdge2)
		{
			GraphElement startElement = null;
			GraphElement endElement = null;
			
			// take a start element
			if (csEdge1)
			{
				startElement = parentGraph.getEdge(edgeInfo.getStartElementId());
			}
			else
			{
				startElement = parentGraph.getVertex(edgeInfo.getStartElementId());
			}
			
			// take an end element
			if (csEdge2)
			{
				endElement = parentGraph.getEdge(edgeInfo.getEndElementId());
			}
			else
			{
				endElement = parentGraph.getVertex(edgeInfo.getEndElementId());
			}
			
			// if the given parent graph hasn't elements with
			// such id's we cannot create a semi edge
			if (startElement == null || endElement == null)
			{
				// Either end may be missing from the graph, and an edge with a dangling end is
				// never built.
				return null;
			}
			
			// create an auxiliary semi edge
			SemiEdgeImpl semiEdge = new SemiEdgeImpl(edgeInfo.getId(), startElement, endElement, edgeInfo.getBody());
			
			// fill auxiliary edge in auxiliary parameters scanning method!!!
			semiEdge.scanInfo(edgeInfo);
			
			Debug.logMe("\n\tsemi edge creation result: \n" + semiEdge + "\n", false);
			
			return semiEdge;
		}
		
		/// <summary> Creates simple edge.
		/// </summary>
		/// <param name="parentGraph">
		/// </param>
		/// <param name="edgeInfo">
		/// </param>
		/// <returns>
		/// </returns>
		private SimpleEdgeImpl createSimpleEdge(Graph parentGraph, EdgeInfo edgeInfo)
		{
			// take a start element
			Vertex startVertex = parentGraph.getVertex(edgeInfo.getStartElementId());
			// take an end element
			Vertex endVertex = parentGraph.getVertex(edgeInfo.getEndElementId());
			if (startVertex == null || endVertex == null)
			{
				// A simple edge needs two vertices of the parent graph; an unknown id on either
				// end gives null.
				return null;
			}
			
			// create an auxiliary simple edge
			SimpleEdgeImpl simpleEdge = new SimpleEdgeImpl(edgeInfo.getId(), startVertex, endVertex, edgeInfo.getBody());
			
			// retrieves data members of auxiliary structures from
			// info structure.
			simpleEdge.scanInfo(edgeInfo);
			
			return simpleEdge;
		}
		
		/// <summary> scaan structure of edge defined by id in given interface,
		/// scanns information about size and position of edge.
		/// 
		/// </summary>
		/// <param name="parentGraph">   - graph structure whose parameter of edge will be updated according to incoming values supplied by
		/// getEdgeInfo structure.
		/// </param>
		/// <param name="edgeInfo">      - structure that contains information needable for updating parameters of an edge of a given id.
		/// </param>
		/// <param name="correctInvalidData">- if incoming body is empty a default body will be calculeted in correct case.
		/// </param>
		/// <returns> Graph with updated value or null if it is impossible to change values.
		/// 
		/// </returns>
		public virtual Edge scanEdgeLocationParametersFromInfo(Graph parentGraph, EdgeInfo edgeInfo, bool correctInvalidData)
		{
			if (edgeInfo == null)
			{
				return null;
			}
			
			GraphElementId id = edgeInfo.getId();
			// parentGraph is not checked for null, unlike in createEdgeFromInfo, so a null graph
			// throws here.
			Edge edge = parentGraph.getEdge(id);
			
			if (edge == null)
			{
				return null;
			}
			
			Debug.logMe("\n\t #$^^^^^^# scan: \n incoming info = " + edgeInfo, false);
			Debug.logMe("\n\t #$^^^^^^# scan: \n edge geted from graph = " + edge, false);
			
			java.util.ArrayList body = edgeInfo.getBody();
			// With correctInvalidData false, an empty or null body is still passed to updateBody
			// as it is.
			if ((body == null || body.size() == 0) && correctInvalidData)
			{
				Debug.logMe("\n\t #$^^^^^^# scan: \n" + "default body has been calculated ", false);
				edge.calculateDefaultBody();
			}
			else
			{
				Debug.logMe("\n\t #$^^^^^^# scan: \n incoming body has been scanned ", false);
				edge.updateBody(body);
				edge.positionAdornments();
			}
			Debug.logMe("\n\t #$^^^^^^# scan: \n edge after scanning = " + edge, false);
			return edge;
		}
	}
}
