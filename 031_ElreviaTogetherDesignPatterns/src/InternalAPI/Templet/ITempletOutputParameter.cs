namespace Elrevia.Together.DesignPatterns.InternalAPI.Templet
{
	/// <summary>
	/// An output parameter of a templet: a variable the templet sets for its caller.
	/// </summary>
	internal interface ITempletOutputParameter : ITempletVariable
	{
	}
}
