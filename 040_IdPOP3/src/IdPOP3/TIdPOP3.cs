/*
 * Provides the class factory for the TIdPOP3 client component. Its shared instance links to the
 * TIdMessageClient factory and builds TIdPOP3 objects with or without an owning Component. The
 * static constructor sets Instance before it runs TIdPOP3's own static constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdMessageClient;

namespace IdPOP3
{
	public partial class TIdPOP3 : TIdMessageClient
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdPOP3_CFC : TIdMessageClient.TIdMessageClient_CFC
		{
			public TIdPOP3_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdPOP3).TypeHandle;
				FClassParent = TIdMessageClient.TIdMessageClient_CFC.Instance;
			}
			
			static TIdPOP3_CFC()
			{
				Instance = new TIdPOP3_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdPOP3).TypeHandle);
			}
			
			public override object Create(System.ComponentModel.Component AOwner)
			{
				return new IdPOP3.TIdPOP3(AOwner);
			}
			
			public override object Create()
			{
				return new IdPOP3.TIdPOP3();
			}
		}
		#endregion
	}
}
