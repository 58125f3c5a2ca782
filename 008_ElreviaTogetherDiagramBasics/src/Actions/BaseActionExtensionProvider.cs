/*
 * Registers one action info for each action id in a fixed list of nine, for one metaclass or for
 * each metaclass in an array. Every entry passes null as its third argument.
 */
namespace Elrevia.Together.DiagramBasics.Actions
{
    using Elrevia.Together.OpenAPI3.Actions.Utils;
    using Elrevia.Together.OpenAPI3.ModuleManager.Basics;

    public class BaseActionExtensionProvider : ActionExtensionProvider
    {
        public BaseActionExtensionProvider(string metaclass)
        {
            foreach (string action in m_Actions)
            {
                base.AddActionInfo(new ActionInfo(action, metaclass, null));
            }
        }

        public BaseActionExtensionProvider(string[] metaclasses)
        {
            foreach (string metaclass in metaclasses)
            {
                foreach (string action in m_Actions)
                {
                    base.AddActionInfo(new ActionInfo(action, metaclass, null));
                }
            }
        }

        /// <summary>
        /// Both constructors share this list. The array constructor adds 9·n entries for n
        /// metaclasses, so three metaclasses give 27.
        /// </summary>
        private static string[] m_Actions = new string[] { "$do_full_layout", "$optimize_all_size", "$fit_in_window", "$to_actual_size", "$zoom_in", "$zoom_out", "$print", "$save_as_image", "$shortcuts" };
    }
}
