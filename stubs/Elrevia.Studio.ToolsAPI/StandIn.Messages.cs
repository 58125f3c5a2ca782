// Stand-in for the IDE itself (a host that can't be had): its message view, groups of lines kept by name.
using System.Collections.Generic;
using System.Linq;

namespace Elrevia.Studio.ToolsAPI.StandIn
{
    public class MessageGroup : IOTAMessageGroup
    {
        internal MessageGroup(string name) { Name = name; }
        public string Name { get; }
        public List<string> Lines { get; } = new List<string>();
    }

    public class MessageService : IOTAMessageService
    {
        public List<MessageGroup> Groups { get; } = new List<MessageGroup>();

        public IOTAMessageGroup GetGroup(string groupName) => Groups.FirstOrDefault(g => g.Name == groupName);

        public IOTAMessageGroup AddMessageGroup(string groupName)
        {
            MessageGroup group = new MessageGroup(groupName);
            Groups.Add(group);
            return group;
        }

        /// <summary>No message view is shown.</summary>
        public void ShowMessageView(IOTAMessageGroup group) { }
        public void AddTitleMessage(string messageStr, IOTAMessageGroup group) => ((MessageGroup)group).Lines.Add(messageStr);
        public void ClearMessageGroup(IOTAMessageGroup group) => ((MessageGroup)group).Lines.Clear();

        public void RemoveMessageGroup(IOTAMessageGroup group) => Groups.Remove((MessageGroup)group);
    }
}
