/*
 * Provides the class factory for TIdUserPassProvider, which derives from TIdBaseComponent rather
 * than from a client class. Its shared instance links to the TIdBaseComponent factory, and its
 * Create overloads build the component with or without an owning Component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdBaseComponent;

namespace IdUserPassProvider
{
	public partial class TIdUserPassProvider : TIdBaseComponent
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdUserPassProvider_CFC : TIdBaseComponent.TIdBaseComponent_CFC
		{
			public TIdUserPassProvider_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdUserPassProvider).TypeHandle;
				FClassParent = TIdBaseComponent.TIdBaseComponent_CFC.Instance;
			}
			
			static TIdUserPassProvider_CFC()
			{
				Instance = new TIdUserPassProvider_CFC();
				// Instance is already set when TIdUserPassProvider's static constructor runs here.
				RuntimeHelpers.RunClassConstructor(typeof(TIdUserPassProvider).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new IdUserPassProvider.TIdUserPassProvider(AOwner);
			}
			
			public override object Create()
			{
				return new IdUserPassProvider.TIdUserPassProvider();
			}
		}
		#endregion
	}
}
