using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

namespace Elrevia.Together.DesignPatterns.Actions
{
	/// <summary>
	/// The design patterns' actions: creating elements by a pattern chosen in the wizard, and the
	/// submenu of a pattern element that adds participants through the patterns handling it.
	/// </summary>
	internal class PatternActionExtensionProvider : ActionExtensionProvider
	{
		public PatternActionExtensionProvider()
		{
			AddAction(new CreateByPatternAction());
			// The submenu adds its own groups to this provider.
			AddAction(new AddParticipanSubmenu(this));
		}
	}
}
