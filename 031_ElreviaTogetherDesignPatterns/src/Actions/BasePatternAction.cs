/*
 * Common base for the design-pattern actions. It makes this assembly the source of their
 * resources, gives them one shared default action group, and offers helpers that turn a selected
 * element into an entity and test whether that entity is a pattern.
 */
using System;
using System.Reflection;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.Model.Elements;

using Elrevia.Together.DiagramBasics.Actions;

namespace Elrevia.Together.DesignPatterns.Actions
{
    internal abstract class BasePatternAction : BaseDiagramAction, ICreateElementAction, IAction
    {
        /// <summary>
        /// Creates the "$patterns" group on first use and reuses it afterwards, so every action
        /// built with the parameterless constructor shares one group object.
        /// </summary>
        private static IActionGroup GetDefaultActionGroup()
        {
            if (m_defaultActionGroup == null)
            {
                m_defaultActionGroup = new ActionGroup("$patterns",40);
            }
            return m_defaultActionGroup;
        }
        public BasePatternAction() : base(BasePatternAction.ResourceAssembly, BasePatternAction.GetDefaultActionGroup(), BasePatternAction.GetDefaultActionGroup())
        {
        }
        public BasePatternAction(string groupName) : base(BasePatternAction.ResourceAssembly, groupName, groupName)
        {
        }
        public BasePatternAction(AbstractAction.ActionInitializer initializer, string groupName) : base(initializer, BasePatternAction.ResourceAssembly, groupName, groupName)
        {
        }
        protected static Assembly ResourceAssembly
        {
            get
            {
                return typeof(BasePatternAction).Assembly;
            }
        }

        #region ICreateElementAction 成员
        public string ElementMetaclass
        {
            get
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// A reference is followed to its entity. Any other kind of element, or null, yields null.
        /// </summary>
        protected internal Entity getReferenceEntity(Element element)
        {
            Entity entity = null;
            if (element is Entity)
            {
                entity = element as Entity;
            }
            else if (element is Reference)
            {
                entity = ((Reference)element).getEntity();
            }
            return entity;
        }

        protected static bool IsPattern(Entity entity)
        {
            // A null entity gives false without any call into it. Otherwise the metaclass from the
            // entity's unique name must equal "Pattern" exactly, case included.
            return entity != null && "Pattern".Equals(entity.getUniqueName().getMetaclass());
        }

        private static IActionGroup m_defaultActionGroup = null;
    }
}
