using System;
namespace com.tormera.modules.impl.nlayout
{
	using System;
	using System.Text;
	/// <summary> represents a functionality for collecting debug informations in unified manner.
	/// 
	/// </summary>
	public class Debug
	{
		/// <summary> defines a need of logging error information.</summary>
		public const bool LOG_ERROR = false;
		
		/// <summary> defines a need of logging one string.</summary>
		public const bool LOG_ONE_STRING = false;
		
		/// <summary> defines a need of logging of requests to LM from selected it algorithm.</summary>
		public const bool LOG_LM_SELECTED_REQUEST = false;
		
		/// <summary> defines a need of logging of responses to LM from selected it algorithm.</summary>
		public const bool LOG_LM_SELECTED_RESPONSE = false;
		
		/// <summary> defines a need of logging of creation of graph with elements on the basis of which it began.</summary>
		/// <seealso cref="LOG_SIMPLE_EDGE_IMPL">
		/// </seealso>
		public const bool LOG_LM_SELECTED_SHOWGRAPH = false;
		
		/// <summary> defines a need of logging of errors in selected it algorithm.</summary>
		public const bool LOG_LM_SELECTED_ERRORS = false;
		
		/// <summary> makes a need of logging the updating of graph info to be layouted.</summary>
		/// <seealso cref="LOG_LM_UPDATE_REQUEST_COMPOSER">
		/// </seealso>
		public const bool LOG_LM_SELECTED_UPDATE = false;
		
		/// <summary> makes a need of logging the structure of request to update the graph structure.</summary>
		/// <seealso cref="LOG_LM_SELECTED_UPDATE">
		/// </seealso>
		public const bool LOG_LM_UPDATE_REQUEST_COMPOSER = false;
		
		/// <summary> makes a need of logging the full entire layout results.</summary>
		/// <seealso cref="LOG_LM_LAYOUT_INNER">
		/// </seealso>
		public const bool LOG_LM_LAYOUT = false;
		
		/// <summary> makes a need of logging the first inner layout that is called by "doLayoutSteps" function.</summary>
		/// <seealso cref="LOG_LM_LAYOUT">
		/// </seealso>
		public const bool LOG_LM_LAYOUT_INNER = false;
		
		/// <summary> makes a need of logging the remaining layout of children graph.</summary>
		public const bool LOG_LM_LAYOUT_THE_REST = true;
		
		/// <summary> defines a need of logging the full entire layout results.</summary>
		/// <seealso cref="LOG_LM_LAYOUT_INNER">
		/// </seealso>
		public const bool LOG_LM_LAYOUT_ARRANGE_VERTICES = false;
		
		/// <summary> defines a need of logging the layout of the least part of the building.</summary>
		public const bool LOG_LM_PARTIAL_LAYOUT = false;
		
		/// <summary> defines a need of logging the perfomances of layout.</summary>
		public const bool LOG_LM_LAYOUT_TIME_STAMPS = false;
		
		/// <summary> defines a need of logging the information on labels of edges of graph.</summary>
		public const bool LOG_LM_LABELS = false;
		
		/// <summary> defines a need of logging the work of algorithm of vertex scanning method.</summary>
		/// <seealso cref="LogKeysIT">
		/// </seealso>
		public const bool LOG_LM_VERTEX_SCANNING = false;
		
		/// <summary> defines a need of logging the interface calls of Layout Managed for Layout Manager.</summary>
		public const bool LOG_LM_CALLS = false;
		
		/// <summary> defines a need of logging the calcultation of new body for graph element.</summary>
		public const bool LOG_GRAPH_CASCADE_UPDATE = false;
		
		/// <summary> defines a need of logging the calculation of default body of edge.</summary>
		public const bool LOG_ORTHOGONAL_E_R_U = false;
		
		/// <summary> defines a need of logging the calculation of default body of edge.</summary>
		public const bool LOG_LINEAR_E_R_U = false;
		
		/// <summary> defines a need of logging the calculation of default body of edge.</summary>
		public const bool LOG_LINEAR_E_R_U_BEND = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_SIMPLE_EDGE_IMPL = false;
		
		/// <summary> defines a need of logging vertex moving.</summary>
		public const bool LOG_MOVE_VERTEX = false;
		
		/// <summary> defines a need of logging vertex resizeing.</summary>
		public const bool LOG_VERTEX_RESHAPE = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_GRAPH_CORRECTSHAPE = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_GRAPHSUBSET = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_EDGE_CREATION = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_SEMI_EDGE_CREATION = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_SEMI_EDGE_PROGERSS = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_EDGE_BODY_PROGRESS = false;
		
		/// <summary> defines a need of logging the default body calculation.</summary>
		/// <seealso cref="DefaultEdgeBodyCalculator">
		/// </seealso>
		public const bool LOG_DEFAULT_EDGE_BODY_CALCULATION = false;
		
		/// <summary> defines a need of logging the default body prediction during editing.</summary>
		public const bool LOG_BODY_PREDICTION_UTIL = false;
		
		/// <summary> defines a need of logging the RotatedBox functionality.</summary>
		public const bool LOG_ROTATED_BOX = false;
		
		/// <summary> defines a need of logging the iteration order searching functionality.</summary>
		public const bool LOG_ITERATION_ORDER = false;
		
		/// <summary> defines a need of logging the edge to vertex attching functionality.</summary>
		public const bool LOG_EDGE_ATTACHER = false;
		
		/// <summary> defines a need of logging the functionality of transformation of string like int,string,int,int,int,double,int  into  Hashtable</summary>
		public const bool LOG_ADD_EDGES_TO_GRAPH_UTIL = false;
		
		/// <summary> defines a need of logging the graph spliting to components functionality.</summary>
		public const bool LOG_EDGE_HELPER = false;
		
		/// <summary> EdgeHelperImpl
		/// LOG_LSM
		/// </summary>
		public const bool LOG_LSM = false;
		
		/// <summary> 
		/// PRINT_TRACE
		/// </summary>
		public const bool PRINT_TRACE = true;
		
		/// <summary> defines the special atom that plays inteligent separator function.</summary>
		public const System.String SUPER_SEPARATOR = "*************************************************************";
		
		
		/// <summary> prints the given string into std(need to do realy a small size of method).
		/// 
		/// </summary>
		/// <param name="info">            - string iformation that need to be printed.
		/// </param>
		/// <param name="toLogOrNotToLogThatIsTheQuestion">
		/// </param>
		public static void logMe(System.String info, bool toLogOrNotToLogThatIsTheQuestion)
		{
			// The body is empty, so no value of either argument produces output; every logMe call
			// in these files has no effect whatever its flag says.
			bool state = true;
			if ((toLogOrNotToLogThatIsTheQuestion == state))
			{
			}
		}
		
		/// <summary> forms the parametrezed separator.
		/// 
		/// </summary>
		/// <param name="atom">  - atom of part of constructed separator.
		/// </param>
		/// <param name="amount">- parameter represents a lenght of a new begining that will be bulded.
		/// 
		/// </param>
		public static System.String getSeparator(System.String atom, int amount)
		{
			// A zero or negative amount gives an empty string rather than one atom, since the
			// builder below starts with one copy.
			if (amount <= 0)
			{
				return "";
			}
			else
			{
				// A null atom is not checked here; what the builder and Append do with it is left
				// to the library.
				System.Text.StringBuilder separ = new System.Text.StringBuilder(atom);
				// The builder already holds one atom, so the loop adds amount - 1 more; for
				// example, ("#", 20) yields twenty '#' characters.
				for (int i = 0; i < amount - 1; i++)
				{
					separ.Append(atom);
				}
				return separ.ToString();
			}
		}
	}
}
