namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// Error from.
	/// </summary>
	internal enum TempletErrorType
	{
		/// <summary>
		/// Error raised from loader.
		/// </summary>
		Loader = 0,
		/// <summary>
		/// Error raised from compiler.
		/// </summary>
		Compiler = 1,
		/// <summary>
		/// Error raised from executor.
		/// </summary>
		Executor = 2
	} // end of enum TempletErrorType

	
	/// <summary>
	/// This interface presents error occured in template loader, compiler or executor. 
	/// </summary>
	internal interface ITempletError
	{
		/// <summary>
		/// Gets error source.
		/// </summary>
		TempletErrorType From { get; }
		
		/// <summary>
		/// Gets upid of the last executed template.
		/// </summary>
		string UPID { get; }
		
		/// <summary>
		/// Gets encapsulated error description.
		/// </summary>
		string Message { get; }
		
		/// <summary>
		/// Gets error source name.
		/// </summary>
		string Source { get; }
		
		/// <summary>
		/// Gets error detail description.
		/// </summary>
		string Detail { get; }
		
	} // end of inerface ITempletError

} // end of namespace
