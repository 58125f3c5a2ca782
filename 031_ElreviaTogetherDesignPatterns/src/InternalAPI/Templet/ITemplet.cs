using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This interface presents a complete information about template content.
	/// </summary>
	internal interface ITemplet: IInputParameters
	{
		/// <summary>
		/// Gets related registry item object.
		/// </summary>
		IPatternRegistryItem RegistryItem { get; }

		#region OueputParameters
		/// <summary>
		/// Gets count of ouput parameters.
		/// </summary>
		int OutputParametersCount { get; }
		/// <summary>
		/// Gets output parameter by index.
		/// </summary>
		/// <param name="nIndex">Parameter index.</param>
		/// <returns>ITempletOuputParameter object.</returns>
		ITempletOutputParameter getOutputParameter( int nIndex );
		/// <summary>
		/// Gets output parameter by name.
		/// </summary>
		/// <param name="sName">
		/// Parameter name.
		/// </param>
		/// <returns>ITempletOuputParameter object.</returns>
		ITempletOutputParameter getOutputParameter( string sName );
		#endregion

		#region Variables
		/// <summary>
		/// Gets count of internal variables.
		/// </summary>
		int VariableCount { get; }
		/// <summary>
		/// Gets internal variable by index.
		/// </summary>
		/// <param name="nIndex">Variable index.</param>
		/// <returns>ITempletVariable object.</returns>
		ITempletVariable getVariable( int nIndex );
		/// <summary>
		/// Gets internal variable by name.
		/// </summary>
		/// <param name="sName">Parameter name.</param>
		/// <returns>ITempletVariable object.</returns>
		ITempletVariable getVariable( string sName );
		#endregion

		#region Statements
		/// <summary>
		/// Gets count of statements.
		/// </summary>
		int StatementCount { get; }
		/// <summary>
		/// Gets statement by index.
		/// </summary>
		/// <param name="nIndex">Statement index.</param>
		/// <returns>ITemplateStatement object.</returns>
		ITempletStatement getStatement( int nIndex );
		#endregion
		
	} // end of interface ITemplet

} // end of namespace
