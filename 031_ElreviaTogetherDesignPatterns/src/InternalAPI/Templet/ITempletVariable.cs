using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This enum represents templet variable data types. 
	/// </summary>
	internal enum TempletVariableType
	{
		/// <summary>
		/// Unknown is 0, so the enum's default value is Unknown.
		/// </summary>
		TVT_Unknown,// unknown data type.
		TVT_String,
		TVT_ModelElement
	}//	end ot enum TempletVariableType

	/// <summary>
	/// This interface represents templet variable.
	/// </summary>
	internal interface ITempletVariable
	{
		/// <summary>
		/// Gets variable name.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Gets variable value type.
		/// </summary>
		TempletVariableType Type { get; }

		/// <summary>
		/// Gets variable value assigned to it.
		/// If value not assinged yet, returns null.
		/// </summary>
		object Value { get; set; }
		
		/// <summary>
		/// Determines wheter variable is assigned.
		/// </summary>
		/// <value>Return TRUE if value assigned.</value>
		bool IsAssigned { get; }
		
	} // end of interface ITempletVariable

} // end of namespace
