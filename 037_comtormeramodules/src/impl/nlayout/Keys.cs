namespace com.tormera.modules.impl.nlayout
{
	using System;
	using java.awt;
	using com.tormera.modules.nlayout;
	/// <summary> Interface Keys is the collection of keys that are preserved in a system.
	/// 
	/// </summary>
	public abstract class Keys
	{
		/// <summary> represents an access's name of prefernce value of type of layout that is assigned to am algorithm.</summary>
		/// <seealso cref="Cluster.LMAlgorithmArranger#location">
		/// </seealso>
		public const System.String AS_LAYTOU_QUALITY_PN = "layoutquality";
		
		/// <summary> represents an access's name of prefernce value of type of layout that is assigned to am algorithm.</summary>
		/// <seealso cref="Cluster.LMAlgorithmArranger#location">
		/// </seealso>
		public const System.String AS_LAYTOU_TYPE_PN = "layouttype";
		
		/// <summary> represents an access's name of prefernce value that is assigned to am algorithm.</summary>
		/// <seealso cref="Cluster.LMAlgorithmArranger#location">
		/// </seealso>
		public const System.String AS_ALGORITHM_NAME = "algname";
		
		/// <summary> represents a special substing that is using to add the suffix's name to the algorithms name.</summary>
		public const System.String AS_SEPARATOR = " ";
		
		
		/// <summary> includes a name of layout preference that tells what type of diagram can be layouted by
		/// LM module layout(prefernce "layouttype")
		/// </summary>
		public const System.String LMS_DIAGRAM_TYPE_NAME = "layouttype";
		
		/// <summary> represents a visible indication of opportunity of resizing of vertex using LM module.</summary>
		public const System.String CLO_VERTEX_RESIZE_AVAILABLE_ON = "auto-resize vertex";
		
		/// <summary> represents a displayed description of opportunity of resizing of vertex using LM module.</summary>
		public const System.String CLO_VERTEX_RESIZE_AVAILABLE_OD = "all vertices can be resized by Layout in automatic way";
		
		/// <summary> permit the auto-resizing of vertexes by LM.</summary>
		public const bool CLO_VERTEX_RESIZE_AVAILABLE_OV_DF = true;
		
		/// <summary> represents a visible indication of default width of vertex's structure.</summary>
		public const System.String CLO_DEFAULT_VERTEX_WIDTH_ON = "vertex width";
		
		/// <summary> represents a displayed description of default width of vertex's structure.</summary>
		public const System.String CLO_DEFAULT_VERTEX_WIDTH_OD = "default width of vertex";
		
		/// <summary> initiates a default width of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_DF = 20;
		
		/// <summary> initiates a minimal width value of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_MIN = 1;
		
		/// <summary> initiates a maximal width value of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_WIDTH_OV_MAX = 300;
		
		/// <summary> represents a visible indication of default height of vertex's structure.</summary>
		public const System.String CLO_DEFAULT_VERTEX_HEIGHT_ON = "vertex height";
		
		/// <summary> represents a displayed description of default height of vertex's structure.</summary>
		public const System.String CLO_DEFAULT_VERTEX_HEIGHT_OD = "default height of vertex";
		
		/// <summary> initiates a default height of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_DF = 30;
		
		/// <summary> initiates a minimal height value of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_MIN = 1;
		
		/// <summary> initiates a maximal height value of vertex's structure.</summary>
		public const int CLO_DEFAULT_VERTEX_HEIGHT_OV_MAX = 500;
		
		/// <summary> represents a visible indication of resulting list.</summary>
		public const System.String CLO_AVAILABLE_ALGORUITHMS_ON = "algorithms";
		
		/// <summary> represents a displayed description of resulting list.</summary>
		public const System.String CLO_AVAILABLE_ALGORUITHMS_OD = "available algorithms";
		
		/// <summary> is tthe default background color for dialogs.</summary>
		public static readonly Color HV_DIALOG_BACKGROUND_COLOR = new Color(200, 200, 200);
		
		/// <summary> is the tdefault text color for dialogs in background <code>HV_DIALOG_BACKGROUND_COLOR</code>.</summary>
		public static readonly Color HV_DIALOG_TEXT_COLOR = new Color(0, 0, 0);
		
		/// <summary> represents the vertical offset value of vertical offset separator.</summary>
		public const int DO_VERTICAL_OFFSET = 10;
		
		/// <summary> represents the horizontal offset value of vertical offset separator.</summary>
		public const int DO_HORIZONTAL_OFFSET = 10;
		
		/// <summary> represents the horizontal coord value of position of granma's graph.</summary>
		public const int GC_GRAPH_POSITION_X = DO_HORIZONTAL_OFFSET;
		
		/// <summary> represents the vertical coord value of position of granma's graph.</summary>
		public const int GC_GRAPH_POSITION_Y = DO_VERTICAL_OFFSET;
		
		/// <summary> represents the width's value of size of granma's graph.</summary>
		public const int GC_GRAPH_SIZE_W = 15;
		
		/// <summary> represents the height's value of size of granma's graph.</summary>
		public const int GC_GRAPH_SIZE_H = 12;
	}
}
