using Elrevia.Eco.Internal.BoldMeta;

namespace Elrevia.Eco.MoldModelProvider
{
	/// <summary>
	/// Hands out the model that a type system was built from.
	/// </summary>
	public interface IMoldModelProvider
	{
		TMoldModel MoldModel { get; }
	}
}
