namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This interface presents templet engine.
	/// </summary>
	internal interface ITempletEngine
	{
		/// <summary>
		/// Create templet context.
		/// </summary>
		/// <param name="sUPID">
		/// Registry item UPID.
		/// </param>
		/// <returns>ITempletContext interface.</returns>
		ITempletContext CreateContext( string sUPID );

		/// <summary>
		/// Compile all templet statements.
		/// </summary>
		/// <param name="objContext">Templet context.</param>
		/// <returns>TRUE if compilation finished with OK.</returns>
		bool Compile( ITempletContext objContext );
		
		/// <summary>
		/// Execute pattern template.
		/// </summary>
		/// <param name="objContext">Templet context.</param>
		/// <returns>TRUE if execution has been finished succesfully.</returns>
		bool Execute( ITempletContext objContext );

		/// <summary>
		/// This builds a context from a template file name instead of a registry UPID.
		/// </summary>
		ITempletContext CreateTemporaryContext(string sFileName);
	}
}
