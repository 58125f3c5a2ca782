using System;

namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// This enum represents operation type.
	/// </summary>
	internal enum TempletOperationType
	{
		// operation over default input parameters
		CreateInput			= 0,	// CreateElement.Input
		/// <summary>
		/// The numbers are not in declaration order. Input values are even and output values odd,
		/// so keep the numbers when reordering or adding members.
		/// </summary>
		CallInput			= 2,	// CallElement.Input

		// operation over default output parameters
		CreateOutput		= 1,	// CreateElement.Output
		CallOutput			= 3,	// CallElement.Output
		// operation over any parameters
		LetSource			= 4,	// Let point.Value
		/// <summary>
		/// Source and destination have separate codes so the same Let statement can refer to both
		/// sides.
		/// </summary>
		LetDestination		= 5,	// Let point.Value
		ForeachEnumeration	= 6,	// Foreach point.Enumeration
		ForeachCurrent		= 7,	// Foreach point.Current
		IfdefValue			= 8		// Ifdef point.value

	} // end of enum TemplateOperationType


	/// <summary>
	/// This interface represents operation.
	/// </summary>
	internal interface ITempletOperation
	{
		/// <summary>
		/// Gets operation type.
		/// </summary>
		TempletOperationType Type { get; }
		
		/// <summary>
		/// Gets name of the parameter.
		/// If Input() or Ouput() method of pattern or element is invoked,
		/// st returns null.
		/// </summary>
		string Name { get; }
		
		/// <summary>
		/// Gets value of the parameter.
		/// </summary>
		ITempletExpression Value { get; }
		
	} // end of interface ITemplateOperation

} // end of namespace
