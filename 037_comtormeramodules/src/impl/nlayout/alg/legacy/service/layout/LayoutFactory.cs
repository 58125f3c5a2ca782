/*
 * Abstract factory for the legacy layout service: subclasses create the options, layouters, nodes,
 * links, icons and points, and one shared instance is kept in a static field.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
    public abstract class LayoutFactory
    {
        public LayoutFactory()
        {
        }
        
        public abstract LayoutOptions createOptions(int layoutType, int linksType);
        
        public abstract Layouter createLayouter(LayoutOptions options);
        
        public abstract LayoutNode createNode();
        
        public abstract LayoutLink createLink();
        
        public abstract LayoutIcon createIcon();
        
        public abstract LayoutPoint createPoint(int x, int y);
        
        /// <summary>
        /// Returns null until setInstance has stored a factory.
        /// </summary>
        static public LayoutFactory getInstance()
        {
            return instance;
        }
        
        /// <summary>
        /// Set-once registration: once a non-null factory is stored, every later call throws.
        /// Passing null leaves the field unset, so setInstance can still be called after that.
        /// </summary>
        public static void setInstance(LayoutFactory instance)
        {
            if (LayoutFactory.instance != null)
            {
                throw new java.lang.RuntimeException();
            }
            else
            {
                LayoutFactory.instance = instance;
                return;
            }
        }
        
        private static LayoutFactory instance;
    }
}
