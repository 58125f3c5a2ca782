/*
 * Adds a create-by-pattern wizard command to the diagram menu and the toolbar. It is offered on
 * each diagram kind and container node kind listed in PatternConstants, and when applied to a
 * subject that is not read-only it opens the pattern wizard through PatternManager.
 */
using System;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.UI;

namespace Elrevia.Together.DesignPatterns.Actions
{
	internal class CreateByPatternAction : BasePatternAction
    {
        internal CreateByPatternAction()
        {
        }

        protected override void FillInitializer(AbstractAction.ActionInitializer objInitializer)
        {
            base.FillInitializer(objInitializer);
            objInitializer.Id = "$create_by_pattern";
            objInitializer.Kind = ActionKind.WIZARD;
            objInitializer.UIDescriptor[ActionUIResource.PROP_TEXT] = "dcm_text_create_by_pattern";
            objInitializer.UIDescriptor[ActionUIResource.TOOLTIP_TEXT] = "tb_text_create_by_pattern";
            objInitializer.UIDescriptor[ActionUIResource.TOOLBAR_ICON_NAME] = "tb_create_by_pattern16";
            objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM);
            objInitializer.UseAreas.Add(ActionUseArea.TOOLBAR);
            objInitializer.MenuPriority = 20;
            objInitializer.ToolbarPriority = 30;
            // Each diagram metaclass is added both as a diagram the action appears on and as a
            // subject, so the command also works on the diagram background.
            foreach (string diagramMetaclass in PatternConstants.DiagramMetaclasses)
            {
                objInitializer.Diagrams.Add(diagramMetaclass);
                objInitializer.Subjects.Add(diagramMetaclass);
            }
            foreach (string containerNodeMetaclass in PatternConstants.ContainerNodeMetaclasses)
            {
                objInitializer.Subjects.Add(containerNodeMetaclass);
            }
        }

        protected override bool DoCanApply(IActionContext objContext)
        {
            bool canApply = false;
            if (base.DoCanApply(objContext))
            {
                Element element = objContext.Subject;
                // The subject counts as read-only only when its ReadOnly property is exactly
                // "True". A missing property or any other value, such as "true", lets the action
                // apply.
                if (element != null && !bool.TrueString.Equals(element.getPropertyValue("ReadOnly")))
                {
                    canApply = true;
                }
            }
            return canApply;
        }

        protected override bool DoApply(IActionContext objContext)
        {
            // CanApply is checked again here, so the wizard opens only when the same tests pass.
            // True means the wizard was shown.
            if (CanApply(objContext))
            {
                PatternManager.ShowWizard(objContext);
                return true;
            }
            return false;
        }
    }
}
