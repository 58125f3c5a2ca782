namespace Elrevia.Eco.Handles
{
	using System;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Subscription;
	using System.ComponentModel;
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.Persistence;

	/// <summary>
	/// A EcoSpace.
	/// </summary>
	/// <include file="Doc/EcoSpace.xml" path="//member[@name='']/*"/>
	[ToolboxItem(false)]
	public abstract class EcoSpace : Component, IEcoServiceProvider
	{
		/// <summary>
		/// This method overrides the <b>Component</b> method and provides the Eco service provider functionality.
		/// Services are first looked up with <b>GetEcoService</b>; if none is found, the <b>Component</b> lookup is used.
		/// </summary>
		/// <include file="Doc/EcoSpace.xml" path="//member[@name='M:GetService(Type)']/*"/>
		/// <param name="serviceType">The type of service to be retrieved.</param>
		/// <return>Returns the service being provided by the EcoSpace, or by the component.</return>
		protected override object GetService(Type serviceType)
		{
			// Eco services take precedence, so a service registered by the EcoSpace hides any
			// service of the same type supplied by the component's site.
			object res = GetEcoService(serviceType);
			// A null from GetEcoService means the EcoSpace has no such service; only then is the
			// site-based Component lookup tried, which may also return null.
			if(res == null)
				res = base.GetService(serviceType);
			return res;
		}


		/// <summary>
		/// This method returns an instance of a Service that implements <b>serviceType</b> or null if no such
		/// "Service" is found.
		/// </summary>
		/// <include file="Doc/EcoSpace.xml" path="//member[@name='M:GetService(Type)']/*"/>
		/// <param name="serviceType">The type of service to be retrieved.</param>
		/// <return>Returns an instance of an object that implements the <b>serviceType</b> type.</return>
		public abstract object GetEcoService(Type serviceType);

		/// <summary>
		/// Hidden from the property grid so the active state is not edited or shown at design time.
		/// </summary>
		[Browsable(false)]
		/// <summary>
		/// Access to the active state of the EcoSpace.
		/// </summary>
		/// <include file="Doc/EcoSpace.xml" path="//member[@name='P:Active']/*"/>
		public abstract bool Active { get; set; }
		
		/// <summary>
		/// The TypeSystem of the EcoSpace.
		/// </summary>
		/// <include file="Doc/EcoSpace.xml" path="//member[@name='P:TypeSystem']/*"/>
		public abstract IEcoTypeSystem TypeSystem { get; }

		/// <summary>
		/// Get informed when an EcoSpace has been made active.
		/// </summary>
		/// <include file="Doc/EcoSpace.xml" path="//member[@name='M:SubscribeToActive(ISubscriber)']/*"/>
		/// <param name="subscriber">The subscriber.</param>
		public abstract void SubscribeToActive(ISubscriber subscriber);
	}
}
