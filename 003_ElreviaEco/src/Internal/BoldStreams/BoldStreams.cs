namespace Elrevia.Eco.Internal.BoldStreams
{
	/// <summary>
	/// Marks what a streamer can write and read: ids, values, object contents, conditions.
	/// </summary>
	public interface IBoldStreamable
	{
	}

	/// <summary>
	/// A streamable that names its streamer; the registry finds the streamer under this name.
	/// </summary>
	public interface IBoldNamedStreamable : IBoldStreamable
	{
		string StreamName { get; }
	}
}
