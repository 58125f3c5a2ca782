// Stand-in for the IDE's tools API (Elrevia.Studio.ToolsAPI): the message view's service, the file notifications of
// the IDE's general service and a project's builder, as the object framework's designers call them.
using System;

namespace Elrevia.Studio.ToolsAPI
{
    public interface IOTAMessageGroup
    {
    }

    /// <summary>The message view: named groups of lines.</summary>
    public interface IOTAMessageService
    {
        IOTAMessageGroup GetGroup(string groupName);
        IOTAMessageGroup AddMessageGroup(string groupName);
        void ShowMessageView(IOTAMessageGroup group);
        void AddTitleMessage(string messageStr, IOTAMessageGroup group);
        void ClearMessageGroup(IOTAMessageGroup group);
        void RemoveMessageGroup(IOTAMessageGroup group);
    }

    public enum OTAFileNotification
    {
        fnFileOpened,
        fnFileClosing
    }

    public class FileNotificationEventArgs : EventArgs
    {
        public FileNotificationEventArgs(OTAFileNotification notifyCode, string fileName)
        {
            NotifyCode = notifyCode;
            FileName = fileName;
        }

        public OTAFileNotification NotifyCode { get; }
        public string FileName { get; }
    }

    public delegate void FileNotificationHandler(object Sender, FileNotificationEventArgs Args);

    public enum OTACompileMode
    {
        Make
    }

    /// <summary>Builds a project: ShouldBuild tells whether its files changed since it was last built.</summary>
    public interface IOTAProjectBuilder
    {
        bool ShouldBuild { get; }
        bool BuildProject(OTACompileMode compileMode, bool wait);
    }
}
