using System.Resources;
using Elrevia.Together.OpenAPI3.Resources;


namespace Elrevia.Together.DesignPatterns
{

/// <summary> 
/// Container Class for the application resources.
/// </summary> 
    internal class DPResources 
    {
        private DPResources()
        {
        }

        /// <summary>
        /// The provider is resolved once when the class is first used, so every lookup reads the
        /// resources of the assembly that was current at that point.
        /// </summary>
        private static IResProvider s_provider = ResourcesAccess.ResManager.CallerResourceProvider();
        private static string s_prefix = "";
        internal static string GetString(string key)
        {
            return s_prefix + s_provider.GetString(key);
        }

        /// <summary>
        /// The text fetched for the key serves as the format string, so a key whose text has no {0}
        /// drops the argument silently.
        /// </summary>
        internal static string GetString(string key, string arg0)
        {
            return s_prefix + string.Format(s_provider.GetString(key), arg0);
        }

        internal static string GetString(string key, string arg0, string arg1)
        {
            return s_prefix + string.Format(s_provider.GetString(key), arg0, arg1);
        }

        internal static string GetString(string key, string arg0, string arg1, string arg2)
        {
            return s_prefix + string.Format(s_provider.GetString(key), arg0, arg1, arg2);
        }

        /// <summary>
        /// The text of the key formatted with the arguments, under the names the dialogs and
        /// executors call it by.
        /// </summary>
        internal static string FormatString(string key, params object[] args)
        {
            return s_prefix + string.Format(s_provider.GetString(key), args);
        }

        internal static string get(string key, params object[] args) { return FormatString(key, args); }
        internal static string getString(string key, params object[] args) { return FormatString(key, args); }
        internal static string loadString(string key, params object[] args) { return FormatString(key, args); }

        /// <summary>
        /// The same texts, reached as the class's resources.
        /// </summary>
        internal static class Resources
        {
            internal static string GetString(string key, params object[] args) { return FormatString(key, args); }
        }

    }
}
