using System;

using Elrevia.Together.OpenAPI3.Notify;

namespace Elrevia.Together.Platform.Command
{
	#region CommandParamParser
	/// <summary>
	/// Command param parser
	/// </summary>
	internal class CommandParamParser
	{
		//diagram UIN, create element type X Y
		//"filexxxxxx;a;x;y"
		public const char PARAM_DELIMITER=';';

		//UIN
		private string m_strDiagramUIN;
		//Element Type
		private DIAGRAM_CREATEELEMENT_TYPE m_nType;
		//Position X
		private int m_nX;
		//Position Y
		private int m_nY;
		
		
		#region Constructor
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="sParamStr">parameter string</param>
		public CommandParamParser(string sParamStr)
		{
			//parser parameter
			ParseParamString(sParamStr);
		}//end CommandParamParser
	
		#endregion

		#region property list
		/// <summary>
		/// UIN
		/// </summary>
		public string DiagramUIN
		{
			get
			{
				return m_strDiagramUIN;
			}//end get DiagramUIN
		}//end DiagramUIN

		/// <summary>
		/// Element Type
		/// </summary>
		public DIAGRAM_CREATEELEMENT_TYPE ElementType
		{
			get
			{
				return m_nType;
			}//end get ElementType
		}//end ElementType

		/// <summary>
		/// Position X
		/// </summary>
		public int X
		{
			get
			{
				return m_nX;
			}//end X
		}//end X

		/// <summary>
		/// Position Y
		/// </summary>
		public int Y
		{
			get
			{
				return m_nY;
			}//end Y
		}//end Y
		#endregion

		#region method list
		/// <summary>
		/// parser param
		/// </summary>
		/// <param name="sParamStr"></param>
		private void ParseParamString(string sParamStr)
		{
			string strDiagramUIN="";//diagram UIN
			string strType="0";	//Element Type
			string strX="0";	//Position X
			string strY="0";	//Position Y
			string strParamStr=sParamStr;
			// Expects "diagramUIN;type;x;y". Fields after the fourth are ignored. Missing trailing
			// fields keep their defaults: "" for the UIN and 0 for the numbers. For example,
			// "d1;2" gives type 2 with X and Y both 0.
			string[] table = strParamStr.Split(PARAM_DELIMITER);

			int len=table.Length;
			for(int n=0;n<len;n++)
			{
				switch(n){
					case 0: strDiagramUIN=table[n];break;
					case 1: strType=table[n];break;
					case 2: strX=table[n];break;
					case 3: strY=table[n];break;
				}
			}//end for
			//now set the value
			m_strDiagramUIN=strDiagramUIN;
			// Int32.Parse throws on empty or non-numeric fields, so "d1;;5;5" fails. The cast
			// accepts any integer, even one with no enum member.
			m_nType=(DIAGRAM_CREATEELEMENT_TYPE)Int32.Parse(strType);
			m_nX=Int32.Parse(strX);
			m_nY=Int32.Parse(strY);
		}//end ParseParamString
		#endregion
	}//end CommandParamParser
	#endregion
}
