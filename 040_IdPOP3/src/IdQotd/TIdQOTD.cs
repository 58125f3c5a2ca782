/*
 * Creates TIdQOTD components through a class factory whose shared instance links to the
 * TIdTCPClientCustom factory, with or without an owning Component.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdTCPClient;

namespace IdQotd
{
	public partial class TIdQOTD : TIdTCPClientCustom
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdQOTD_CFC : TIdTCPClientCustom.TIdTCPClientCustom_CFC
		{
			public TIdQOTD_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdQOTD).TypeHandle;
				FClassParent = TIdTCPClientCustom.TIdTCPClientCustom_CFC.Instance;
			}
			
			static TIdQOTD_CFC()
			{
				Instance = new TIdQOTD_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdQOTD).TypeHandle);
			}
			
			/// <summary>
			/// AOwner is handed unchanged to the TIdQOTD constructor, which decides what ownership
			/// means.
			/// </summary>
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new IdQotd.TIdQOTD(AOwner);
			}
			
			public override object Create()
			{
				return new IdQotd.TIdQOTD();
			}
		}
	}
}
