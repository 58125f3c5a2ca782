/*
 * Provides the class factory for the abstract TIdSMTPBase. Its shared instance links to the
 * TIdMessageClient factory, so subclass factories such as TIdSMTP_CFC can name it as their parent.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdMessageClient;

namespace IdSMTPBase
{
	public abstract partial class TIdSMTPBase : TIdMessageClient
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdSMTPBase_CFC : TIdMessageClient.TIdMessageClient_CFC
		{
			public TIdSMTPBase_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdSMTPBase).TypeHandle;
				FClassParent = TIdMessageClient.TIdMessageClient_CFC.Instance;
			}
			
			static TIdSMTPBase_CFC()
			{
				Instance = new TIdSMTPBase_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdSMTPBase).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				// new cannot name an abstract class, so Activator.CreateInstance is used instead.
				// For an abstract type that call throws MemberAccessException rather than
				// returning an object.
				return Activator.CreateInstance(typeof(IdSMTPBase.TIdSMTPBase), AOwner);
			}
			
			public override object Create()
			{
				return Activator.CreateInstance(typeof(IdSMTPBase.TIdSMTPBase));
			}
		}
		#endregion
	}
}
