/*
 * Sets up the design-pattern services and answers the host's pattern requests. The constructor
 * loads and synchronizes the pattern registry, loads the shortcut registry, and creates the
 * template engine, publishing each through its static access point before subscribing to host
 * commands. GetPattern turns a registry UPID into a pattern object according to the item's type.
 * The node methods prepare a pattern, write the container id into it, then test or apply it.
 * Execute maps command messages of one category to modal dialogs, and static helpers let actions
 * open the wizards.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3.Actions;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.DesignPatterns;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Actions.Utils;
using Elrevia.Together.OpenAPI3.ModuleManager;

using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.InternalAPI.Templet;
using Elrevia.Together.DesignPatterns.Core.Templet;
using Elrevia.Together.DesignPatterns.Core.Registry;
using Elrevia.Together.DesignPatterns.Core.Template;
using Elrevia.Together.DesignPatterns.Core.Templet.Engine;
using Elrevia.Together.DesignPatterns.Core.Pattern;
using Elrevia.Together.DesignPatterns.UI;
using Elrevia.Together.DesignPatterns.UI.Templet;

namespace Elrevia.Together.DesignPatterns
{
    public class PatternManager : IPatternManager, Elrevia.Together.OpenAPI3.Notify.CommandListener
    {
        /// <summary>
        /// The category init subscribes to; Execute ignores commands of any other category.
        /// </summary>
        private const int PluginCategory = 4;
        /// <summary>
        /// Message codes within PluginCategory; Execute opens one dialog for each of these four.
        /// </summary>
        private const int OrganizeMessage = 1;
        private const int PatternRegistryMessage = 2;
        private const int CreateUpidMessage = 3;
        private const int CreateTempletMessage = 4;

        public PatternManager()
        {
            PatternRegistry registry = new PatternRegistry();
            // Load runs before Synchronize, and both run before the registry is published, so
            // anyone reading it through PatternRegistryAccess gets the synchronized registry.
            registry.Load();
            registry.Synchronize();
            PatternRegistryAccess.SetPatternRegistry(registry);
            PatternShortcutRegistry shortcutRegistry = new PatternShortcutRegistry();
            shortcutRegistry.Load();
            PatternRegistryAccess.SetShortcutRegistry(shortcutRegistry);
            TempletEngine engine = new TempletEngine();
            TempletEngineAccess.Engine = engine;
            // The subscription comes last, so commands are handled only after the registries and
            // the engine are in place.
            this.init();
        }

        #region IPatternManager 成员
        public bool CanApplyPatternToLink(IPattern pattern, Entity container, Element source, Element destination)
        {
            return false;
        }


        /// <summary>
        /// An unknown UPID, or an item whose type is none of the three handled here, yields null.
        /// Otherwise each type comes from its own source: a new templet pattern, a tool smith, or a
        /// code template.
        /// </summary>
        public IPattern GetPattern(string UniquePatternID)
        {
            IPattern pattern = null;
            IPatternRegistryItem item = PatternRegistryAccess.PatternRegistry.FindItem(UniquePatternID);
            if (item != null)
            {
                switch (item.Type)
                {
                    case PatternType.DesignTemplate:
                        pattern = new TempletPatternImpl(UniquePatternID);
                        break;

                    case PatternType.CodePattern:
                        pattern = PatternToolSmithAccess.getToolSmith(UniquePatternID);
                        break;

                    case PatternType.CodeTemplate:
                        pattern = TemplateAccess.getTemplate(UniquePatternID);
                        break;
                }
            }
            return pattern;
        }

        public Element CreateLinkByPattern(IPattern pattern, Element source, Element destination)
        {
            return null;
        }


        public Element ApplyPatternToLink(IPattern pattern, Entity container, Element source, Element destination)
        {
            return null;
        }


        public bool CanApplyPatternToNode(IPattern pattern, Entity container)
        {
            return false;
        }


        public bool CanCreateLinkByPattern(IPattern pattern, Element source, Element destination)
        {
            return true;
        }

        public Element ApplyPatternToNode(IPattern pattern, Entity container)
        {
            return null;
        }


        /// <summary>
        /// Prepare runs first; if it fails, false is returned and the properties are left alone.
        /// Otherwise the container's id is written under "$container" before CanApply is asked, so
        /// the pattern keeps that value even when the check fails. A null container raises
        /// NullReferenceException once Prepare has succeeded.
        /// </summary>
        public bool CanCreateNodeByPattern(IPattern pattern, Entity container)
        {
            bool canCreate = false;
            if (pattern.Prepare())
            {
                IDictionary properties = pattern.GetProperties();
                properties["$container"] = container.getUniqueName().getID();
                if (pattern.CanApply())
                {
                    canCreate = true;
                }
            }
            return canCreate;
        }

        public bool CreateNodeByPattern(IPattern pattern, Entity parent)
        {
            bool created = false;
            if (pattern.Prepare())
            {
                IDictionary properties = pattern.GetProperties();
                properties["$container"] = parent.getUniqueName().getID();
                // The && stops early, so Apply runs only when CanApply returns true. The result is
                // true only if both succeed.
                if (pattern.CanApply() && pattern.Apply())
                {
                    created = true;
                }
            }
            return created;
        }
        #endregion

        #region CommandListener 成员
        /// <summary>
        /// Commands of any other category are ignored, as are unknown message codes in this
        /// category. The method returns 1 in every case.
        /// </summary>
        public int Execute(TgCommand objCommand)
        {
            int status = 1;
            if (objCommand.Category == PluginCategory)
            {
                switch (objCommand.Message)
                {
                    case PatternRegistryMessage:
                        this.ShowPatternRegistry();
                        break;

                    case OrganizeMessage:
                        this.ShowRegistryOrganizer();
                        break;

                    case CreateUpidMessage:
                         this.ShowCreateUpidDialog(); 
                        break;
                    case CreateTempletMessage:
                        ShowCreateTempletWizard();
                        break;
                }
            }
            return status;
        }

        public string GetCommandListenerID()
        {
            return this.GetType().FullName;
        }

        public int GetCommandListenerKind()
        {
            return 0;
        }
        #endregion

        private void init()
        {
            NotificationControllerAccess.GetInstance().SubscribeToCommands(PluginCategory, this);
        }

        /// <summary>
        /// Opens the pattern wizard modally on the action's context and disposes it when the dialog
        /// closes. CreateByPatternAction calls this after its checks pass.
        /// </summary>
        internal static void ShowWizard(IActionContext context)
        {
            Form w = new PatternWizard(context,PatternCategory.Unused);
            w.ShowDialog();
            w.Dispose();
        }

        void ShowPatternRegistry()
        {
            PatternRegistryDialog df = new PatternRegistryDialog();
            df.ShowDialog();
        }

        void ShowRegistryOrganizer()
        {
            RegistryOrganizer roz = new RegistryOrganizer();
            roz.ShowDialog();
        }
        void ShowCreateUpidDialog()
        {
            CreateUpidDialog c = new CreateUpidDialog();
            c.ShowDialog();
        }

        internal static void ShowCreateTempletWizard()
        {
            CreateTempletWizard c = new CreateTempletWizard();
            c.ShowDialog();
        }

    }
}
