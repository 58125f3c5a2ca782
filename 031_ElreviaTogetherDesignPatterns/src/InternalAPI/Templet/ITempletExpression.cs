using System;
using Elrevia.Together.DesignPatterns.Core.Templet;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This interface presents expression and set of values.
	/// </summary>
	internal interface ITempletExpression
	{
		/// <summary>
		/// Result value type.
		/// </summary>
		TempletVariableType ValueType { get; }

		/// <summary>
		/// Result value assigned to expression.
		/// </summary>
		object Value { get; set; }
		
		/// <summary>
		/// Set of values which value assigned to expression can be.
		/// </summary>
		object[] Values { get; }
		
		/// <summary>
		/// Determines wheter template engine can set the value.
		/// </summary>
		/// <param name="objValue">Value object.</param>
		/// <returns>true if value can put.</returns>
		bool CanSetValue( object objValue );
		
	} // end of interface ITempletExpression

} // end of namespace
