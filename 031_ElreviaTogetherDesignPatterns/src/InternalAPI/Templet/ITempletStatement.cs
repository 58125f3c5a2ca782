using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This enum represents statement action code.
	/// </summary>
	internal enum TempletStatementAction
	{
		/// <summary>
		/// The values are implicit, starting at 0 in declaration order. Inserting a member
		/// renumbers every later one.
		/// </summary>
		Let,			// Let.value assign value from resource
		Foreach,			// Foreach var do getInvocationTarget.Input()
		/// <summary>
		/// Endforeach and Endifdef close the nearest open Foreach or Ifdef. The compiler reports
		/// unmatched pairs as BAD_ENDFOREACH or BAD_ENDIFDEF.
		/// </summary>
		Endforeach,		// EndForeach.
		Ifdef,			// If expression then
		Endifdef,			// EndIf...
		Create,			// Add ....
		Modify,			// Modify
		/// <summary>
		/// This is distinct from Create. It is the creation form reached through a deep source.
		/// </summary>
		CreateDeepSource, // Create deep.
		Call			// Call template	

	} // end of enum TemplateStatementAction



	/// <summary>
	/// Pattern template statement.
	/// </summary>
	internal interface ITempletStatement
	{
		/// <summary>
		/// Gets statement action code.
		/// </summary>
		TempletStatementAction Action { get; }
		
		/// <summary>
		/// Gets logical number of the statement.
		/// </summary>
		string Number { get; }
		/// <summary>
		/// Determines wheter element has to be created
		/// or existing element may be used.
		/// </summary>
		bool UseExistent { get; }
		
		/// <summary>
		/// Gets count of incoming properties.
		/// </summary>
		int InPropertyCount { get; }
		/// <summary>
		/// Gets incoming properties by index.
		/// </summary>
		/// <param name="nIndex">Properti index.</param>
		/// <returns>
		/// ITempltStatementProperty interface.
		/// </returns>
		ITempletStatementProperty getInProperty( int nIndex );
		/// <summary>
		/// Gets incoming properties by name.
		/// </summary>
		/// <param name="sName">Properti name.</param>
		/// <returns>
		/// ITempltStatementProperty interface.
		/// </returns>
		ITempletStatementProperty getInProperty( string sName );

		/// <summary>
		/// Gets count of outgoing properties.
		/// </summary>
		int OutPropertyCount { get; }
		/// <summary>
		/// Gets outgoing properties by index.
		/// </summary>
		/// <param name="nIndex">Properti index.</param>
		/// <returns>
		/// ITempltStatementProperty interface.
		/// </returns>
		ITempletStatementProperty getOutProperty( int nIndex );
		/// <summary>
		/// Gets outgoing properties by name.
		/// </summary>
		/// <param name="sName">Properti name.</param>
		/// <returns>
		/// ITempltStatementProperty interface.
		/// </returns>
		ITempletStatementProperty getOutProperty( string sName );
		
	} // end of interface ITemplateStatement

} // end of namespace
