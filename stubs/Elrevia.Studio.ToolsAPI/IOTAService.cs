// Stand-in for the IDE's tools API (Elrevia.Studio.ToolsAPI): the IDE's general service, as its callers use it.
namespace Elrevia.Studio.ToolsAPI
{
    public interface IOTAService
    {
        /// <summary>The registry key, under HKEY_CURRENT_USER, where the IDE keeps its settings.</summary>
        string BaseRegistryKey { get; }

        /// <summary>The directory of the IDE's programs and the files shipped with them.</summary>
        string BinDirectory { get; }

        /// <summary>Raised as the IDE opens and closes files, projects and project groups.</summary>
        event FileNotificationHandler FileNotification;
    }
}
