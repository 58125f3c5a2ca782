/*
 * Holds the menu group identifier that both XMI actions join.
 */
namespace  Elrevia.Together.XMIExchange.Actions
{
    public class XMIActionGroup
    {
        public const string XMI_GROUP = "$group_for_xmi_operations";
    }
}
