/*
 * Registers the design-patterns module with the host. In setup mode only the action provider is
 * registered; otherwise the diagram, model, action and resource providers are registered, together
 * with the pattern icons. The parameterless constructor uses normal mode.
 */
using System.Reflection;
using Elrevia.Together.OpenAPI3.ModuleManager.Basics;
using Elrevia.Together.OpenAPI3.Resources;

using Elrevia.Together.DesignPatterns.Model.Performers;
using Elrevia.Together.DesignPatterns.Model.ViewMaps;
using Elrevia.Together.DesignPatterns.InternalAPI.Registry;
using Elrevia.Together.DesignPatterns.Actions;

namespace Elrevia.Together.DesignPatterns
{
    public class PatternModule : BaseModule
    {
        public PatternModule()
            : this(false)
        {
        }

        // 构造方法
        public PatternModule(bool blnSetupMode)
            : base("Module.DesignPatterns.Model")
        {
            // Both branches register a PatternActionExtensionProvider. The other providers and the
            // icons are added only outside setup mode.
            if (blnSetupMode)
            {
                // 这部分代码用于Together Action的注册
                this.registerExtensionProvider("Module.ExtType.Action", new PatternActionExtensionProvider());
            }
            else
            {
                // 通知图结点扩展实现类
                this.registerExtensionProvider("Module.ExtType.Diagram", new PatternDiagramExtensionProvider());

                // 模型结点扩展实现类
                this.registerExtensionProvider("Module.ExtType.Model", new PatternModelExtensionProvider());

                // Together Action扩展类
                this.registerExtensionProvider("Module.ExtType.Action", new PatternActionExtensionProvider());

                // Together Action扩展资源类
                ResourceExtensionProvider provider = new ResourceExtensionProvider();
                // The same provider instance is passed to each registerResource call below, so
                // this registered provider serves every pattern icon.
                this.registerExtensionProvider("Module.ExtType.Resource", provider);

                // 模型节点的图标
                this.registerResource("Pattern", BitmapType.BIG, "tran_pattern", provider);
                // Pattern and Pattern Link each use one bitmap name for both the big and the small
                // size.
                this.registerResource("Pattern Link", BitmapType.BIG, "tran_patternlink", provider);

                // 通知节点的图标
                this.registerResource("Pattern", BitmapType.SMALL, "tran_pattern", provider);
                this.registerResource("Pattern Link", BitmapType.SMALL, "tran_patternlink", provider);
            }
        }
    }
}
