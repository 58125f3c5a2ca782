/*
 * A handle that takes its element from another handle, its root, and takes its activity, type
 * system and services from that root too. The nested deriver calls the subclass's
 * DeriveAndSubscribe, subscribing to the root's element as well, and reports a stale result
 * through ElementChanged. Reads go through EnsureCurrent, and setting a new RootHandle marks the
 * subscription out of date so that the next read derives again.
 */
namespace Elrevia.Eco.Handles
{
	using System;
	using System.ComponentModel;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Services;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.Support.Deriver;
	using Elrevia.Eco.ObjectRepresentation;

	/// <summary>
	/// A handle whose element is derived from the element of another handle, its root: it is derived again when it is
	/// read after the root's element, or what the derivation subscribed to, has changed.
	/// </summary>
	[Designer("Elrevia.Eco.Handles.Design.RootedHandleDesigner, Elrevia.Eco.Handles.Design", typeof(System.ComponentModel.Design.IDesigner))]
	public abstract class RootedHandle : ElementHandle
	{
		ElementHandle rootHandle;
		readonly HandleDeriver deriver;

		/// <summary>The handle's deriver: derives through DeriveAndSubscribe, subscribing to the root's element too.</summary>
		class HandleDeriver : AbstractDeriver
		{
			readonly RootedHandle handle;

			public HandleDeriver(RootedHandle handle)
			{
				this.handle = handle;
			}

			protected override void DoDeriveAndSubscribe(bool subscribe)
			{
				// The root's element is subscribed with the same resubscribe subscriber the
				// derivation is given, so a change of the root's element is handled like a change
				// to what the derivation depends on.
				if (subscribe && handle.rootHandle != null)
					handle.rootHandle.SubscribeToElement(ResubscribeSubscriber);
				// When not subscribing, both subscribers passed are null, so DeriveAndSubscribe in
				// every subclass must accept null subscribers.
				handle.DeriveAndSubscribe(subscribe ? ReevaluateSubscriber : null, subscribe ? ResubscribeSubscriber : null);
			}

			protected override void DoNotifyOutOfDate()
			{
				handle.ElementChanged();
			}
		}

		/// <summary>No root: nothing to type an expression with.</summary>
		class NoContext : IStaticContext
		{
			public IEcoTypeSystem TypeSystem { get { return null; } }
			public IOclTypeService OclTypeService { get { return null; } }
			public IExternalVariableList VariableList { get { return null; } }
			public IClassifier StaticUmlType { get { return null; } }
		}

		protected RootedHandle()
		{
			deriver = new HandleDeriver(this);
		}

		[LocalizableCategory("sCategoryOCL")]
		public ElementHandle RootHandle
		{
			get { return rootHandle; }
			set
			{
				if (value != rootHandle)
				{
					rootHandle = value;
					// Only a different root marks the subscription out of date; setting the same
					// root again does nothing.
					MarkSubscriptionOutOfDate();
				}
			}
		}

		protected abstract void DeriveAndSubscribe(ISubscriber valueChangeSubscriber, ISubscriber resubscribeSubscriber);

		public void MarkSubscriptionOutOfDate()
		{
			deriver.MarkSubscriptionOutOfDate();
		}

		protected override void EnsureCurrent()
		{
			deriver.EnsureCurrent();
		}

		protected override bool RefersToComponent(object Component)
		{
			// Null is never reported as referred to, even while no root is set.
			return Component != null && Component == rootHandle;
		}

		[Browsable(false)]
		public IStaticContext EffectiveRootStaticContext
		{
			// Without a root, a fresh NoContext answers null for every part of the static context,
			// so TypeSystem below is null as well.
			get { return rootHandle != null ? (IStaticContext)rootHandle : new NoContext(); }
		}

		public IElement EffectiveRootValue()
		{
			return rootHandle != null ? rootHandle.Element : null;
		}

		public override bool Active
		{
			get { return rootHandle != null && rootHandle.Active; }
		}

		public override IEcoTypeSystem TypeSystem
		{
			get { return EffectiveRootStaticContext.TypeSystem; }
		}

		public override object GetEcoService(Type serviceType)
		{
			return rootHandle != null ? rootHandle.GetEcoService(serviceType) : null;
		}
	}
}
