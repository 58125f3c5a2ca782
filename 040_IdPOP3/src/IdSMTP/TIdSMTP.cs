/*
 * Builds TIdSMTP components through a class factory whose shared instance links to the TIdSMTPBase
 * factory. Unlike the factory of that abstract base, it constructs objects with new, with or
 * without an owning Component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IdSMTP
{
	public partial class TIdSMTP : IdSMTPBase.TIdSMTPBase
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdSMTP_CFC : IdSMTPBase.TIdSMTPBase.TIdSMTPBase_CFC
		{
			public TIdSMTP_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdSMTP).TypeHandle;
				FClassParent = IdSMTPBase.TIdSMTPBase.TIdSMTPBase_CFC.Instance;
			}
			
			static TIdSMTP_CFC()
			{
				Instance = new TIdSMTP_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdSMTP).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new IdSMTP.TIdSMTP(AOwner);
			}
			
			public override object Create()
			{
				return new IdSMTP.TIdSMTP();
			}
		}
		#endregion
	}
}
