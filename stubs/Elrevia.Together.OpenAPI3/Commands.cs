// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), notification namespace: the
// commands the host sends (its menus and toolbox), handed by the notification controller to the
// listeners subscribed to their category.
namespace Elrevia.Together.OpenAPI3.Notify
{
	public interface CommandListener
	{
		/// <summary>Non-zero when the command was carried out.</summary>
		int Execute(TgCommand objCommand);
		string GetCommandListenerID();
		int GetCommandListenerKind();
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
}
