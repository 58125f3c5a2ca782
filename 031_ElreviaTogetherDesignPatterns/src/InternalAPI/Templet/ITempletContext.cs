using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using System.Drawing;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This interface implements pattern execution context.
	/// </summary>
	internal interface ITempletContext
	{
		/// <summary>
		/// Gets related pattern UPID.
		/// </summary>
		string UPID { get; }
		
		/// <summary>
		/// Gets base template object.
		/// </summary>
		ITemplet Templet { get; }
		
		/// <summary>
		/// These untyped slots are set by the caller before Execute. Their meaning is up to the
		/// engine implementation.
		/// </summary>
		object ApplyFor { get; set; }
		
		object Client { get; set; }

		object Supplier { get; set; }

		object ClassDiagram { get; set; }
		
		Rectangle InvocationRectangle { get; set; }

		/// <summary>
		/// Set input paramete value.
		/// </summary>
		/// <param name="sName">Parameter name.</param>
		/// <param name="objValue">Parameter value.</param>
		void setInputParameter( string sName, object objValue );

		/// <summary>
		/// Gets output parameter by name.
		/// </summary>
		/// <param name="sName">Parameter name.</param>
		/// <returns>Value of the parameter.</returns>
		object getOutputParameter( string sName );

		/// <summary>
		/// This is the element produced by the run, for the caller to read afterwards.
		/// </summary>
		Element CreatedElement { get; }

		/// <summary>
		/// This is the template reached through a Call statement, as distinct from the base
		/// Templet.
		/// </summary>
		ITemplet CalledTemplet { get; }
		/// <summary>
		/// Determines wheter context has loaded and template object has
		/// been created.
		/// </summary>
		/// <value>
		/// true if template has been loaded.
		/// </value>
		bool IsLoaded { get; }
		
		/// <summary>
		/// Determines whether template already compiled or not.
		/// </summary>
		/// <value>
		/// true if template has been compiled.
		/// </value>
		bool IsCompiled { get; }
		
		/// <summary>
		/// Collection of errors.
		/// </summary>
		int ErrorCount { get; }
		/// <summary>
		/// The index runs from 0 to ErrorCount - 1. Each entry records whether it came from the
		/// loader, compiler or executor.
		/// </summary>
		ITempletError getError( int nIndex );
	}
}
