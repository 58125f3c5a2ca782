using Elrevia.Together.DesignPatterns.InternalAPI.Templet;

namespace Elrevia.Together.DesignPatterns.Core.Templet.Engine.Executors
{
	/// <summary>
	/// This enum represents next statement state.
	/// </summary>
	internal enum TempletNextStatement
	{
		/// <summary>
		/// Continue makes the executor scan forward for a label instead of moving to the next
		/// statement.
		/// </summary>
		Next,		// Continue [normal] evaluation
		End,		// Stop execution
		Continue	// Seek for and jump to the specified label
	}

}
