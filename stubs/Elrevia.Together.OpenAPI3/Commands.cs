// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), notification namespace, the
// command half: a command (category, message, parameters) sent by the IDE's menus and toolbox, the
// listeners a plug-in subscribes to the commands of a category, and the element kinds of the toolbox's
// create-element command. The notification controller (Notify.cs) hands each command to the listeners of
// its category.
namespace Elrevia.Together.OpenAPI3.Notify
{
	public interface CommandListener
	{
		/// <summary>Non-zero when the command was carried out.</summary>
		int Execute(TgCommand objCommand);
	}

	public class TgCommand
	{
		public TgCommand(int nCategory, int nMessage, object objParameters)
		{
			Category = nCategory;
			Message = nMessage;
			Parameters = objParameters;
		}

		public int Category { get; private set; }
		public int Message { get; private set; }
		public object Parameters { get; private set; }
	}

	/// <summary>The element a toolbox item creates (the create-element command's second parameter).</summary>
	public enum DIAGRAM_CREATEELEMENT_TYPE
	{
		INTERFACE,
		PACKAGE,
		ENTITY,
	}
}
