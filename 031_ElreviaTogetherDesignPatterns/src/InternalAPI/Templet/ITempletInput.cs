using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This interface represents input parameters collection.
	/// </summary>
	internal interface IInputParameters
	{
		/// <summary>
		/// Gets count of input parameters.
		/// </summary>
		int InputParametersCount { get; }
			
		/// <summary>
		/// Gets input parameter by index.
		/// </summary>
		/// <param name="nIndex">Parameter index.</param>
		/// <returns>
		/// ITempletParameter interface.
		/// </returns>
		ITempletInputParameter getInputParameter(int nIndex);

		/// <summary>
		/// Gets input parameter by name.
		/// </summary>
		/// <param name="sName">Parameter name.</param>
		/// <returns>
		/// ITempletParameter interface.
		/// </returns>
		ITempletInputParameter getInputParameter(string sName);
		
	} // end of interface IInputParameters

    /// <summary>
    /// This interface presents templet input parameter. 
    /// </summary>
    internal interface ITempletInputParameter: ITempletVariable
	{		
		/// <summary>
		/// Gets parameter display name.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// Gets parameter description.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// Gets parameter default value.
		/// </summary>
		object DefaultValue { get; }
		
		/// <summary>
		/// Gets parameter validation expression value.
		/// </summary>
		string Validation { get; }
		
	} // end of interface ITempletInputParameter

} // end of namespace
