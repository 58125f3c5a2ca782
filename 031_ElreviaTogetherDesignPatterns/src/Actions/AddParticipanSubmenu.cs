/*
 * Builds a dynamic submenu for Pattern elements in diagrams and the model tree, with one item for
 * each registry handler found for the selected pattern's UPID. The constructor registers the
 * submenu group and a section group nested inside it. Actions resolves the subject to an entity,
 * reads its PatternUPID property, asks the pattern registry for handlers, and wraps each one in an
 * AddParticipantAction whose text is the handler's Name. Choosing an item opens a
 * PatternActionWizard modally for that handler and the current context.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Actions.Utils;

using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.UI;

namespace Elrevia.Together.DesignPatterns.Actions
{
    internal class AddParticipanSubmenu : BasePatternAction, IDynamicAction
    {
        #region 构造器
        public AddParticipanSubmenu(ActionExtensionProvider provider)
        {
            // The submenu group takes its text from a resource key in this assembly. The section
            // group added next names the submenu's id as its parent, and every item built in
            // creatAction is placed in that section.
            provider.AddActionGroup(new ActionGroup("$add_participant.submenu",10, true, "dcm_text_add_participant_dynamic", BasePatternAction.ResourceAssembly));
            provider.AddActionGroup(new ActionGroup("$add_participant.dsect",100,"$add_participant.submenu"));
        }
        #endregion

        #region IDynamicAction 成员
        /// <summary>
        /// Runs each time the submenu is built. It returns an empty array, so the submenu has no
        /// items, when the subject is not a pattern, has no UPID, or the registry finds no
        /// handlers.
        /// </summary>
        public IAction[] Actions(IActionContext objContext)
        {
            ArrayList aList = new ArrayList();
            // The subject may be the pattern entity itself or a reference to it; both resolve to
            // the entity here.
            Entity entity = getReferenceEntity(objContext.Subject);
            if (entity != null)
            {
                string upid = getPatternUPID(entity);
                if (upid != null && upid.Length > 0)
                {
                    IPatternRegistryItem[] handlers
                        = PatternRegistryAccess.PatternRegistry.FindHandlers(upid);
                    if (handlers.Length >= 0)
                    {
                        for (int i = 0; i < handlers.Length; ++i)
                        {
                            IAction action = creatAction(handlers[i]);
                            if (action != null)
                            {
                                aList.Add(action);
                            }
                        }
                    }
                }
            }
            // The ArrayList is copied into a typed array because the interface returns IAction[].
            IAction[] actions = new IAction[aList.Count];
            aList.CopyTo(0, actions, 0, aList.Count);
            return actions;
        }
        #endregion

        #region internal methods
        /// <summary>
        /// Each id is made unique per handler by appending its UPID, so a UPID of abc gives
        /// "$add_participant.abc". A null item gives no action, and the caller skips it.
        /// </summary>
        IAction creatAction(IPatternRegistryItem item)
        {
            if (item != null)
            {
                AbstractAction.ActionInitializer ai = new AbstractAction.ActionInitializer();
                ai.Id = "$add_participant." + item.UPID;
                return new AddParticipantAction(ai, item);
            }
            return null;
        }
        class AddParticipantAction : BasePatternAction
        {
            public AddParticipantAction(AbstractAction.ActionInitializer initializer, IPatternRegistryItem regItem)
                : base(initializer, "$add_participant.dsect")
            {
                m_registryItem = regItem;
                // The item text is supplied on request through this handler rather than through
                // the initializer's UI descriptor.
                base.OnGetUIResource += new OnGetUIResourceHandler(this.getUIResource);
            }
            object getUIResource(IAction action, ActionUIResource resource)
            {
                if (resource == ActionUIResource.PROP_TEXT)
                {
                    return m_registryItem.Name;
                }
                return null;
            }
            /// <summary>
            /// Checks again that the subject is a pattern before opening the wizard. The wizard is
            /// disposed once its modal dialog closes, and false is returned whatever the user
            /// chose.
            /// </summary>
            protected override bool DoApply(IActionContext objContext)
            {
                Entity entity = getReferenceEntity(objContext.Subject);
                if (IsPattern(entity))
                {
                    Form c = new PatternActionWizard(m_registryItem, objContext);
                    c.ShowDialog();
                    c.Dispose();
                }
                return false;
            }
            protected override bool DoCanApply(IActionContext objContext)
            {
                return true;
            }
            protected override bool DoIsApplicable(IActionContext objContext)
            {
                return true;// false for invisiable
            }
            /// <summary>
            /// Set once in the constructor; it supplies both the menu text and the handler given to
            /// the wizard.
            /// </summary>
            IPatternRegistryItem m_registryItem;
        }
        /// <summary>
        /// Returns null for any entity that is not a pattern, including null, and Actions treats
        /// that the same as an empty UPID.
        /// </summary>
        static string getPatternUPID(Entity entity)
        {
            if (IsPattern(entity))
            {
                return entity.getPropertyValue(PatternProperties.UPID);
            }
            return null;
        }

        /// <summary>
        /// Applying the submenu entry itself does nothing; the work happens only in its child
        /// items.
        /// </summary>
        protected override bool DoApply(IActionContext objContext)
        {
            return false;
        }
        #endregion

        /// <summary>
        /// Marks this as a dynamic submenu, so the host calls Actions to fill it. It is limited to
        /// subjects of the Pattern metaclass in diagrams and the model tree.
        /// </summary>
        protected override void FillInitializer(AbstractAction.ActionInitializer objInitializer)
        {
            base.FillInitializer(objInitializer);
            objInitializer.Id = "$add_participant.dynamic";
            objInitializer.Kind = ActionKind.DYNAMIC_SUBMENU;
            objInitializer.UIDescriptor[ActionUIResource.PROP_TEXT] = "dcm_text_add_participant";
            objInitializer.UseAreas.Add(ActionUseArea.DIAGRAM);
            objInitializer.UseAreas.Add(ActionUseArea.MODELTREE);
            objInitializer.MenuPriority = 20;
            objInitializer.Subjects.Add("Pattern");
        }
    }
}
