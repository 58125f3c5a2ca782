/*
 * Holds static helpers for in-place editing that write a property value only when the entity
 * allows it and otherwise show an error box with captions from the core resources.
 */
using System.Windows.Forms;
using Elrevia.Together.OpenAPI3.Model.Elements;
using static Elrevia.Together.OpenAPI3.Resources.ResourcesAccess;

namespace Elrevia.Together.DiagramBasics.InplaceEditor
{
    public class InplaceUtils
    {
        public static void showErrorSettingPropValueBox(string val)
        {
            MessageBox.Show(ResManager.CoreResourceProvider().GetString("CannotSetPropertyValue.Error.Text"),
                            ResManager.CoreResourceProvider().GetString("CannotSetPropertyValue.Error.Caption"));
        }
        
        /// <summary>
        /// If the entity accepts the value, it is set. If it refuses, the error box appears only
        /// when the stored value is null or differs, so refusing to write a value that is already
        /// there stays silent; e.g. stored "A" with new "A" shows nothing.
        /// </summary>
        public static void setPropertyValue(Entity entity, string propName, string propValue)
        {
            string oldValue = entity.getPropertyValue(propName);
            if (!entity.canSetPropertyValue(propName, propValue))
            {
                //This ensures that the oldValue is overwritten
                if (oldValue == null || (oldValue != null && !oldValue.Equals(propValue)))
                {
                    showErrorSettingPropValueBox(propValue);
                    return;
                }
            }
            else
            {
                entity.setPropertyValue(propName, propValue);
            }
        }
    }
}
