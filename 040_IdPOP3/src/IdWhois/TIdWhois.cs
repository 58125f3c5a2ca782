/*
 * Creates TIdWhois components through a class factory whose shared instance links to the
 * TIdTCPClientCustom factory, the same parent that TIdQOTD and TIdTime use. Objects are built with
 * or without an owning Component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdTCPClient;

namespace IdWhois
{
	public partial class TIdWhois : TIdTCPClientCustom
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdWhois_CFC : TIdTCPClientCustom.TIdTCPClientCustom_CFC
		{
			public TIdWhois_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdWhois).TypeHandle;
				FClassParent = TIdTCPClientCustom.TIdTCPClientCustom_CFC.Instance;
			}
			
			static TIdWhois_CFC()
			{
				Instance = new TIdWhois_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdWhois).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				// AOwner goes unchanged to the TIdWhois constructor.
				return new IdWhois.TIdWhois(AOwner);
			}
			
			public override object Create()
			{
				return new IdWhois.TIdWhois();
			}
		}
		#endregion
	}
}
