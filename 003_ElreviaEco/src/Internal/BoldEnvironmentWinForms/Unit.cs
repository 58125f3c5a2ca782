namespace Elrevia.Eco.Internal.BoldEnvironmentWinForms
{
	/// <summary>The unit's initialization, which the units that use it start first; it has nothing of its own to set up.</summary>
	public class Unit
	{
	}
}
