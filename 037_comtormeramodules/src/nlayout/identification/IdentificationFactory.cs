namespace com.tormera.modules.nlayout.identification
{
	/// <summary> 
	/// @pattern FACTORY
	/// @see GraphElementId
	/// @see IdGenerator
	/// </summary>
	public interface IdentificationFactory
	{
		/// <summary>
		/// Makes the id generator that graphs use for new elements.
		/// </summary>
		IdGenerator createIdGenerator();
	}
}
