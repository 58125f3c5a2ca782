namespace Elrevia.Eco.Internal.BoldDefs
{
	/// <summary>
	/// The category of an error raised with a formatted message; it sets those constructors apart from the others.
	/// </summary>
	public enum afv
	{
		aInternal
	}
}
