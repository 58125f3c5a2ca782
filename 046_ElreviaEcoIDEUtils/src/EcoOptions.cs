/*
 * Holds process-wide ECO settings: an edition set through SetSku, which raises SkuSet for
 * listeners, and options read as text from the current user's registry under the IDE's base key
 * plus ECO\General, falling back to defaults when absent.
 */
using Elrevia.Studio.ToolsAPI;
using Microsoft.Win32;

namespace Elrevia.Eco.IDEUtils
{
    public delegate void SetSkuEventHandler();

    public class EcoOptions
    {
        private static string alwaysShowVisualisationDefault = true.ToString();

        /// <summary>
        /// Opens the key lazily and caches it; a null result (no IDE service or no subkey) is not
        /// cached, so later calls retry.
        /// </summary>
        private static RegistryKey generalKey()
        {
            if (generalkey == null)
            {
                IOTAService iss = (IOTAService)ElreviaIDE.GetService(typeof(IOTAService));
                if (iss != null)
                {
                    generalkey = Registry.CurrentUser.OpenSubKey(iss.BaseRegistryKey + "\\ECO\\General");
                }
            }
            return generalkey;
        }

        private static string getValue(string value, string defaultValue)
        {
            if (generalKey() != null)
            {
                object retobj = generalKey().GetValue(value);
                if (retobj != null)
                    return retobj.ToString();
            }
            return defaultValue;
        }

        private static RegistryKey generalkey = null;

        public static event SetSkuEventHandler SkuSet;

        private static SKU _Sku = SKU.UnInitialized;

        /// <summary>
        /// Handlers run after the field is updated, so Sku already returns the new edition inside
        /// them.
        /// </summary>
        public static void SetSku(SKU sku)
        {
            _Sku = sku;
            if (SkuSet != null)
                SkuSet();
        }

        public static SKU Sku
        {
            get
            {
                return _Sku;
            }
        }

        public enum SKU
        {
            UnInitialized,
            Enterprise,
            Architect,
            Cap,
            // The names the ECO diagrams (009) read: the edition whose diagrams show the ECO
            // elements, and the edition not known yet (not set).
            JTOGO_S,
            /// <summary>
            /// UNKNOWN shares UnInitialized's value, so the two compare equal.
            /// </summary>
            UNKNOWN = UnInitialized
        }

        public static bool AlwaysShowVisualisation
        {
            get
            {
                // A missing value yields true; any stored text other than exactly "True", even
                // lowercase "true", yields false.
                return getValue("AlwaysShowVisualisation", alwaysShowVisualisationDefault) == alwaysShowVisualisationDefault;
            }
        }
    }
}
