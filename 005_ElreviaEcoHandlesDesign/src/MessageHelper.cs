/*
 * Writes messages to an "ECO" group in the IDE message view. Each AddMessage fetches the message
 * service again. It creates the NotificationHandler once, so the group is cleared or removed as
 * projects open and close. It then finds or creates the group and shows it. Without a message
 * service the message is dropped.
 */
using Elrevia.Studio.ToolsAPI;

namespace Elrevia.Eco.Handles.Design
{
    internal class MessageHelper
    {
        private static NotificationHandler _notificationHandler = null;

        private static IOTAMessageService _messageService;

        /// <summary>
        /// Returns null when no message service was found; otherwise the group is created on first
        /// use and the view brought to front.
        /// </summary>
        private static IOTAMessageGroup GetMessageGroup()
        {
            IOTAMessageGroup group = null;
            if (_messageService != null)
            {
                group = _messageService.GetGroup("ECO");

                if (group == null)
                {
                    group = _messageService.AddMessageGroup("ECO");
                }

                _messageService.ShowMessageView(group);
            }
            return group;
        }

        private static void ExecuteInitializations()
        {
            _messageService = ElreviaIDE.GetService(typeof(IOTAMessageService)) as IOTAMessageService;
            if (_notificationHandler == null)
            {
                _notificationHandler = new NotificationHandler();
            }
        }

        public static void AddMessage(string message)
        {
            ExecuteInitializations();
            // GetMessageGroup runs twice per message, so the view is shown twice; the second call
            // finds the group the first one made.
            if (GetMessageGroup() != null)
            {
                _messageService.AddTitleMessage(message, GetMessageGroup());
            }
        }

        public static void AddMessage(string title, string message)
        {
            // Joins with "| ", so "Build" and "done" become "Build| done".
            AddMessage(title + "| " + message);
        }
    } 
}
