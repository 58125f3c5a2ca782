/*
 * Holds the identifier strings of the XMI export and import actions.
 */
namespace  Elrevia.Together.XMIExchange.Actions
{
    public class XMIAction
    {
        public const string XMI_EXPORT          = "$xmi_export_to_xmi";
        public const string XMI_IMPORT          = "$xmi_import_from_xmi";
    }
}
