/*
 * Creates this package's implementations of layout options, layouters, nodes, links, icons and
 * points, and hands itself to LayoutFactory.setInstance each time one is constructed.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	using com.tormera.modules.impl.nlayout.alg.legacy;
	using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
	using com.tormera.modules.impl.nlayout.alg.legacy.service.layout;
	public class LayoutFactoryImpl : com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutFactory
	{
		public const string oi_className = "com.tormera.modules.impl.nlayout.alg.legacy.LayoutFactoryImpl";

		public LayoutFactoryImpl()
		{
			com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutFactory.setInstance(this);
		}

		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutOptions createOptions(int layoutType, int linksType)
		{
			return new Optioner(layoutType, linksType);
		}

		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.Layouter createLayouter(com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutOptions options)
		{
			// The cast requires options that are an Optioner, such as those from createOptions;
			// any other LayoutOptions type throws InvalidCastException.
			return new Layouter((Optioner)options);
		}

		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutNode createNode()
		{
			return new Vertex();
		}

		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutLink createLink()
		{
			return new Edge();
		}

		public override com.tormera.modules.impl.nlayout.alg.legacy.service.layout.LayoutIcon createIcon()
		{
			return new Icon();
		}

		public override LayoutPoint createPoint(int x, int y)
		{
			return new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y);
		}
	}
}
