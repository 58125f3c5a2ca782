namespace Elrevia.Eco.Persistence
{
	/// <summary>
	///  Implemented by PersistenceMapper if you want to help control what is displayed
	///  by default ECO error dialogs.
	/// </summary>
	/// <seealso cref="PersistenceMapper"/>
	public interface IMessageDisplay
	{
		/// <summary>
		///  Adds a message to be displayed to the end user.
		/// </summary>
		void AddMessage(string message);
		
		/// <summary>
		///  Adds a title and message to be displayed to the end user.
		/// </summary>
		void AddMessage(string title, string message);
	}
}
