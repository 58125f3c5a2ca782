/*
 * Hands out six factories, each created on first request and kept in a field of this instance, so
 * repeated calls on one instance return the same object. Separate instances build separate
 * factories, though every LayoutFactoryImpl shares its static service map and algorithms keeper.
 */
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.structure;
using com.tormera.modules.nlayout.identification;
using com.tormera.modules.impl.nlayout.adjustment.property;
using com.tormera.modules.impl.nlayout.@event;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.structure;
using com.tormera.modules.impl.nlayout.identification;

namespace com.tormera.modules.impl.nlayout
{
	public class LayoutFactoryManagerImpl : LayoutFactoryManager
	{
		public LayoutFactoryManagerImpl()
		{
			this.layoutFactory = null;
			this.graphElementFactory = null;
			this.traversalFactory = null;
			this.identificationFactory = null;
			this.propertyDescriptorFactory = null;
			this.eventFactory = null;
		}
		/// <summary>
		/// Each field stays null until its getter first runs; the layout factory is held as
		/// LayoutFactoryImpl while its getter returns it as LayoutFactory.
		/// </summary>
		private LayoutFactoryImpl layoutFactory;
		private GraphElementFactory graphElementFactory;
		private TraversalFactory traversalFactory;
		private IdentificationFactory identificationFactory;
		private PropertyDescriptorFactory propertyDescriptorFactory;
		private EventFactory eventFactory;
		public virtual GraphElementFactory getGraphElementFactory()
		{
			if (this.graphElementFactory == null)
			{
				this.graphElementFactory = new GraphElementFactoryImpl();
			}
			return this.graphElementFactory;
		}
		public virtual TraversalFactory getTraversalFactory()
		{
			if (this.traversalFactory == null)
			{
				this.traversalFactory = new TraversalFactoryImpl();
			}
			return this.traversalFactory;
		}
		public virtual IdentificationFactory getIdentificationFactory()
		{
			if (this.identificationFactory == null)
			{
				// Identifiers come from LongIdentificationFactory.
				this.identificationFactory = new LongIdentificationFactory();
			}
			return this.identificationFactory;
		}
		/// <summary>
		/// The returned factory loads its layout services on its first createLayoutManager call,
		/// not here.
		/// </summary>
		public virtual LayoutFactory getLayoutFactory()
		{
			if (this.layoutFactory == null)
			{
				this.layoutFactory = new LayoutFactoryImpl();
			}
			return this.layoutFactory;
		}
		public virtual PropertyDescriptorFactory getPropertyDescriptorFactory()
		{
			if (this.propertyDescriptorFactory == null)
			{
				this.propertyDescriptorFactory = new PropertyDescriptorFactoryImpl();
			}
			return this.propertyDescriptorFactory;
		}
		public virtual EventFactory getEventFactory()
		{
			if (this.eventFactory == null)
			{
				this.eventFactory = new EventFactoryImpl();
			}
			return this.eventFactory;
		}
	}
}
