namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// Indicates statement property kind.
	/// </summary>
	internal enum TempletStatementPropertyKind
	{
		/// <summary>
		/// In is 0 and Out is 1 implicitly, matching the getInProperty and getOutProperty split.
		/// </summary>
		In,
		Out
	}


	/// <summary>
	/// This interface presents statement property.
	/// </summary>
	internal interface ITempletStatementProperty
	{
		/// <summary>
		/// Gets property name.
		/// </summary>
		string Name { get; }
	
		/// <summary>
		/// Gets property value name.
		/// </summary>
		string Value { get; }
		
		/// <summary>
		/// Gets property kind.
		/// </summary>
		TempletStatementPropertyKind Kind { get; }

		/// <summary>
		/// Gets operation assigned to the property.
		/// If no operation assigned, null returned.
		/// </summary>
		ITempletOperation Operation { get; }												 

	} // end of interface ITemplateStatementProperty

} // end of namespace
