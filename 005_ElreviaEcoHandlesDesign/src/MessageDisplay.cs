/*
 * Adapts IMessageDisplay to MessageHelper, so callers of that interface write into the IDE's ECO
 * message view.
 */
using Elrevia.Eco.Persistence;

namespace Elrevia.Eco.Handles.Design
{
    public class MessageDisplay : IMessageDisplay
    {
        public void AddMessage(string message) 
        {
            MessageHelper.AddMessage(message);
        }

        public void AddMessage(string title, string message)
        {
            MessageHelper.AddMessage(title, message);
        }

    } 
}
