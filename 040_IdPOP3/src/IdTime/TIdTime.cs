/*
 * Creates TIdTime components through a class factory whose shared instance links to the
 * TIdTCPClientCustom factory, with or without an owning Component. The factory is ready only after
 * its static constructor has set Instance and run TIdTime's static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdTCPClient;

namespace IdTime
{
	public partial class TIdTime : TIdTCPClientCustom
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdTime_CFC : TIdTCPClientCustom.TIdTCPClientCustom_CFC
		{
			public TIdTime_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdTime).TypeHandle;
				FClassParent = TIdTCPClientCustom.TIdTCPClientCustom_CFC.Instance;
			}
			
			static TIdTime_CFC()
			{
				Instance = new TIdTime_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdTime).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new IdTime.TIdTime(AOwner);
			}
			
			public override object Create()
			{
				return new IdTime.TIdTime();
			}
		}
	}
}
