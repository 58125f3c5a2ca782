/*
 * Holds the resource keys looked up for the XMI export and import menu texts.
 */
namespace  Elrevia.Together.XMIExchange.Actions
{
    public class XMIItemText
    {
        public const string EXPORT_PROJECT_TO_XMI = "xmi_menu_text_export_project_to_xmi";
        public const string IMPORT_PROJECT_FROM_XMI = "xmi_menu_text_import_project_from_xmi";
    }
}
