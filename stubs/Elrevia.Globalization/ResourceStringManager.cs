// Stand-in for the IDE's globalization library (Elrevia.Globalization): the resource texts are not here, so the
// resource-string manager answers each key with the key itself, as the runtime's lookup falls back to it.
using System.Reflection;

namespace Elrevia.Globalization
{
    public class ResourceStringManager
    {
        public ResourceStringManager(string baseName, Assembly assembly)
        {
        }

        public string GetString(string key) => key;

        /// <summary>Sets the thread's language to the IDE's: there are no texts to choose among here.</summary>
        public static void InitLocale()
        {
        }

        public string GetString(string key, string p1) => string.Format(key, p1);
    }
}
