// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), notification namespace: the
// host's notification controller, which hands each event (and each command, Commands.cs) to the listeners
// subscribed to its category.
using System.Collections;

namespace Elrevia.Together.OpenAPI3.Notify
{
	public interface EventListener
	{
		int Notify(TgEvent objEvent);
	}

	public class TgEvent
	{
		public TgEvent(int nCategory, int nMessage, object objParameters, string sToolType)
		{
			Category = nCategory;
			Message = nMessage;
			Parameters = objParameters;
		}

		public int Category { get; private set; }
		public int Message { get; private set; }
		public object Parameters { get; private set; }
	}

	public interface INotificationController2
	{
		void SubscribeToNotifications(int nCategory, EventListener objListener);
		void SendNotification(TgEvent objEvent);
		void SubscribeToCommands(int nCategory, CommandListener objListener);
		/// <summary>The command goes to the listeners of its category, in the order they subscribed.</summary>
		void SendCommand(TgCommand objCommand);
	}

	public class NotificationControllerAccess
	{
		private static readonly INotificationController2 s_controller = new NotificationController();

		public static INotificationController2 GetInstance() { return s_controller; }

		private class NotificationController : INotificationController2
		{
			private readonly Hashtable m_listeners = new Hashtable();
			private readonly Hashtable m_commandListeners = new Hashtable();

			public void SubscribeToNotifications(int nCategory, EventListener objListener)
			{
				subscribe(m_listeners, nCategory, objListener);
			}

			private static void subscribe(Hashtable listenersByCategory, int nCategory, object objListener)
			{
				ArrayList listeners = listenersByCategory[nCategory] as ArrayList;
				if (listeners == null)
					listenersByCategory[nCategory] = listeners = new ArrayList();
				listeners.Add(objListener);
			}

			/// <summary>Listeners are called in the order they subscribed; a copy is walked, so a
			/// listener may subscribe others while it is notified.</summary>
			public void SendNotification(TgEvent objEvent)
			{
				ArrayList listeners = m_listeners[objEvent.Category] as ArrayList;
				if (listeners == null)
					return;
				foreach (EventListener listener in listeners.ToArray())
					listener.Notify(objEvent);
			}

			public void SubscribeToCommands(int nCategory, CommandListener objListener)
			{
				subscribe(m_commandListeners, nCategory, objListener);
			}

			public void SendCommand(TgCommand objCommand)
			{
				ArrayList listeners = m_commandListeners[objCommand.Category] as ArrayList;
				if (listeners != null)
					foreach (CommandListener listener in listeners.ToArray())
						listener.Execute(objCommand);
			}
		}
	}
}
