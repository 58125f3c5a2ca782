// Stand-in for the IDE's globalization library (Elrevia.Globalization): the resource-string manager reads the
// calling assembly's resources under the given name; a key with no text there is its own text.
using System.Reflection;
using System.Resources;

namespace Elrevia.Globalization
{
    public class ResourceStringManager
    {
        readonly ResourceManager manager;

        public ResourceStringManager(string baseName, Assembly assembly)
        {
            manager = new ResourceManager(baseName, assembly);
        }

        public string GetString(string key)
        {
            try { return manager.GetString(key) ?? key; }
            catch (MissingManifestResourceException) { return key; }
        }

        public string GetString(string key, string p1) => string.Format(GetString(key), p1);
    }
}
