/*
 * Builds the XMI export and import actions and registers them, along with their shared menu group,
 * with a module's action provider. XMIModule creates the provider, calls RegisterActionGroup
 * before RegisterActions, and then registers the provider as its action extension. Each action is
 * set up through an ActionInitializer. Its identifier, menu text key and subject list come from
 * XMIAction and XMIItemText, and it is placed in the group named by XMIActionGroup.XMI_GROUP.
 */
using OI  = Elrevia.Together.OpenAPI3;

namespace  Elrevia.Together.XMIExchange.Actions
{
    using System.Reflection;

    /// <summary>
    /// Contained the all controlled action instances and register they in the system.
    /// </summary>
    public class XMIActions
    {
        /// <summary>
        /// Register all managed actions of this module.
        /// </summary>
        /// <param name="provider"> action provider of a module </param>
        public static void RegisterActions( OI.ModuleManager.Basics.ActionExtensionProvider provider )
        {
            provider.AddAction(getXMIExportAction());
            provider.AddAction(getXMIImportAction());
        }

        public static void RegisterActionGroup( OI.ModuleManager.Basics.ActionExtensionProvider provider )
        {
            // The literal group id matches XMIActionGroup.XMI_GROUP, which both actions give as
            // their menu group. Changing one without the other points the actions at a different
            // group than the one added here.
            provider.AddActionGroup((OI.Actions.IActionGroup)(new OI.Actions.Utils.ActionGroup("$group_for_xmi_operations", 20, "$export")));
        }

        static System.Reflection.Assembly XMIActions_Class = null;
        private static OI.Actions.IAction getXMIExportAction()
        {
            OI.Actions.Utils.AbstractAction.ActionInitializer initializer = new OI.Actions.Utils.AbstractAction.ActionInitializer();
            initializer.Id = XMIAction.XMI_EXPORT;
            initializer.Kind = 0;
            initializer.UIDescriptor.SetResourceID(0, XMIItemText.EXPORT_PROJECT_TO_XMI);
            initializer.UseAreas.Add ((OI.Actions.ActionUseArea)4);
            initializer.MenuPriority = 1;
            // Export is offered for both Project and EcoPackage subjects, while import below lists
            // only Project.
            initializer.Subjects.Add ("Project");
            initializer.Subjects.Add ("EcoPackage");

            return new XMIExportAction (initializer, XMIActions_Class, XMIActionGroup.XMI_GROUP, null);
        }

        private static OI.Actions.IAction getXMIImportAction()
        {
            OI.Actions.Utils.AbstractAction.ActionInitializer initializer = new OI.Actions.Utils.AbstractAction.ActionInitializer();
            initializer.Id = XMIAction.XMI_IMPORT;
            initializer.Kind = 0;
            initializer.UIDescriptor.SetResourceID(0, XMIItemText.IMPORT_PROJECT_FROM_XMI);
            initializer.UseAreas.Add ((OI.Actions.ActionUseArea)4);
            initializer.MenuPriority = 2;
            initializer.Subjects.Add ("Project");

            return new XMIImportAction (initializer, XMIActions_Class, XMIActionGroup.XMI_GROUP, null);
        }
    }
}
