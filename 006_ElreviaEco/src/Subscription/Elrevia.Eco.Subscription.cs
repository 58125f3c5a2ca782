using System;
namespace Elrevia.Eco.Subscription
{
	/// <summary>
	/// The interface for subscribers.
	/// </summary>
	public interface ISubscriber
	{
		/// <summary>
		/// Send a notification message to the subscriber.
		/// </summary>
		/// <param name="sender">The notifying party.</param>
		/// <param name="e">A set of event arguments.</param>
		bool Receive(object sender, EventArgs e);
		/// <summary>
		/// Checks if a subscriber is alive.
		/// </summary>
		bool IsAlive();
	}
}
