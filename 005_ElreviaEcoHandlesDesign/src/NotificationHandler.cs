/*
 * Keeps the ECO message group in step with the projects loaded in the IDE. The constructor
 * subscribes to the IDE service's file notifications. When a file that module services resolve to
 * a project or project group is closing, the whole group is removed. When such a file is opened,
 * the group's messages are cleared but the group is kept. Other notifications, and modules that
 * are neither projects nor project groups, are ignored.
 */
using Elrevia.Studio.ToolsAPI;

namespace Elrevia.Eco.Handles.Design
{
    public class NotificationHandler 
    {
        /// <summary>
        /// Removes the group itself; the next MessageHelper.AddMessage creates a fresh one.
        /// </summary>
        private void ClearMessageGroup()
        {
            IOTAMessageService messageService = ElreviaIDE.GetService(typeof(IOTAMessageService)) as IOTAMessageService;
            if (messageService != null)
            {
                IOTAMessageGroup messageGroup = messageService.GetGroup("ECO");
                if (messageGroup != null)
                {
                    messageService.RemoveMessageGroup(messageGroup);
                }
            }
        }

        /// <summary>
        /// Empties the group but leaves it in place, unlike ClearMessageGroup.
        /// </summary>
        private void NotifyCleanup()
        {
            IOTAMessageService messageService = ElreviaIDE.GetService(typeof(IOTAMessageService)) as IOTAMessageService;
            if (messageService != null)
            {
                IOTAMessageGroup messageGroup = messageService.GetGroup("ECO");
                if (messageGroup != null)
                {
                    messageService.ClearMessageGroup(messageGroup);
                }
            }
        }

        internal void Elrevia_Studio_ToolsAPI_IOTAService_FileNotification(object Sender, 
            FileNotificationEventArgs Args)
        {
            // Closing and opening are tested separately, so one notification triggers at most one
            // of the two actions.
            if (Args.NotifyCode == OTAFileNotification.fnFileClosing)
            {
                IOTAModuleServices modules = ElreviaIDE.GetService(typeof(IOTAModuleServices)) as IOTAModuleServices;
                // A null result, where no module matches the file name, skips the cleanup.
                IOTAModule module = modules.FindModule(Args.FileName);

                if (module != null)
                {
                    if ((module is IOTAProject) || (module is IOTAProjectGroup))
                    {
                        ClearMessageGroup();
                    }
                }
            }
            if (Args.NotifyCode == OTAFileNotification.fnFileOpened)
            {
                IOTAModuleServices modules = ElreviaIDE.GetService(typeof(IOTAModuleServices)) as IOTAModuleServices;
                IOTAModule module = modules.FindModule(Args.FileName);

                if (module != null)
                {
                    if ((module is IOTAProject) || (module is IOTAProjectGroup))
                    {
                        NotifyCleanup();
                    }
                }
            }
        }

        /// <summary>
        /// MessageHelper creates the single instance. The subscription below keeps this object
        /// referenced by the IDE service's event.
        /// </summary>
        internal NotificationHandler()
        {
            IOTAService service = ElreviaIDE.GetService(typeof(IOTAService)) as IOTAService;
            service.FileNotification += new FileNotificationHandler(this.Elrevia_Studio_ToolsAPI_IOTAService_FileNotification);
        }
    } 
}
