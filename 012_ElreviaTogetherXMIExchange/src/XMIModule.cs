using Elrevia.Together.XMIExchange.Actions;
using OI  = Elrevia.Together.OpenAPI3;

namespace  Elrevia.Together.XMIExchange
{
    /// <summary>
    /// Implements a OpenTogether3 UML module.
    /// </summary>
    public class XMIModule : OI.ModuleManager.Basics.BaseModule
    {
        /// <summary>
        /// Constructors.
        /// </summary>
        public XMIModule():base("Module.XMIExchange")
        {
            // The provider receives the group before the actions; each action names XMI_GROUP as
            // its menu group.
            OI.ModuleManager.Basics.ActionExtensionProvider actionProvider = 
                new OI.ModuleManager.Basics.ActionExtensionProvider();
            XMIActions.RegisterActionGroup(actionProvider);
            XMIActions.RegisterActions(actionProvider);

            // Both actions become visible to the host only through this registration under the
            // action extension type.
            registerExtensionProvider ("Module.ExtType.Action", actionProvider);
        }

        /// <summary>
        /// Field to be used for XMILite export.
        /// </summary>
        public static string sessionExportFileName   = null;
        /// <summary>
        /// Field to be used for XMILite import.
        /// </summary>
        public static string sessionImportFileName   = null;
    }
}
