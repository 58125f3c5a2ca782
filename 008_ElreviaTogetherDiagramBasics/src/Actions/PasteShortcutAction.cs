/*
 * Pastes the model clipboard's content as shortcuts into the resolved subject of the context,
 * optionally at the position carried in the "$bounds" parameter. DoCanApply and DoApply both
 * resolve the parent through GetRealSubject and both build a fresh position template, so the
 * clipboard check and the paste see the same inputs.
 */
using System;
using System.Reflection;
using System.Drawing;
using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Model.Extension.ModelClipboard;

namespace Elrevia.Together.DiagramBasics.Actions
{
    class PasteShortcutAction : BaseDiagramAction
    {
        public PasteShortcutAction(ActionInitializer objInitializer, Assembly objAssembly, string sMenuGroup) :
            base(objInitializer, objAssembly, sMenuGroup, null)
        {
        }

        protected override bool DoCanApply(IActionContext objContext)
        {
            bool bCanApply = false;
            // The clipboard is queried only after the standard applicability check passes.
            if (StandardIsApplicable(objContext))
            {
                Entity objParent = GetRealSubject(objContext);
                // A parent whose "ReadOnly" property is "True" can't receive pasted shortcuts.
                if (objParent != null &&
                    !Boolean.TrueString.Equals(objParent.getPropertyValue("ReadOnly")))
                {
                    IModelClipboard objClip = ModelAccess.getInstance().getModelClipboard();
                    // An empty clipboard disables the action without asking it about the paste.
                    if (!objClip.IsEmpty)
                    {
                        // The result may be null when no bounds were passed, and the clipboard is
                        // then asked without a position.
                        Entity objContextPos = createNewEntityAtContextPos(objContext);
                        bCanApply = objClip.CanPasteShortcut(objParent, objContextPos);
                    }
                }
            }
            return bCanApply;
        }

        protected override bool DoApply(IActionContext objContext)
        {
            bool bApplied = false;
            if (CanApply(objContext))
            {
                Entity objParent = GetRealSubject(objContext);
                if (objParent != null)
                {
                    Entity objContextPos = createNewEntityAtContextPos(objContext);
                    bApplied = ModelAccess.getInstance().getModelClipboard().
                        PasteShortcut(objParent, objContextPos);
                }
            }
            return bApplied;
        }

        /// <summary>
        /// Returns null when "$bounds" is missing or is not a Rectangle. Otherwise it returns a new
        /// entity template that carries only the Location, so size is dropped; e.g. bounds (40, 60,
        /// 100, 50) yield Location (40, 60).
        /// </summary>
        private Entity createNewEntityAtContextPos(IActionContext context)
        {
            Rectangle bounds;
            Entity objContextPos = null;
            Object obj = context.GetParameter("$bounds");
            if (obj is Rectangle)
            {
                bounds = (Rectangle)obj;
                // just create an entity to memorize the target bounds
                objContextPos = ModelAccess.getInstance().createEntityTemplate();
                objContextPos.setObjectPropertyValue("Location", bounds.Location);
            }
            return objContextPos;
        }
    }
}
