/*
 * Class-factory objects for TIdHashMessageDigest4, TIdHashMessageDigest5 and TIdHashSHA1: each
 * nested _CFC class records its outer type's handle, links to its parent class's factory through
 * FClassParent, and returns a new outer-class object from Create. The factory chain follows the
 * class chain, so TIdHashMessageDigest5_CFC derives from TIdHashMessageDigest4_CFC. Each static
 * constructor stores a shared factory in Instance and then forces the outer type's static
 * constructor to run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IdHash;

namespace IdHashMessageDigest
{
	public partial class TIdHashMessageDigest4 : TIdHashMessageDigest
	{
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdHashMessageDigest4_CFC : TIdHashMessageDigest.TIdHashMessageDigest_CFC
		{
			/// <summary>
			/// base() runs first and sets both fields for the parent class, and the lines below
			/// replace those values. For TIdHashMessageDigest5_CFC the values this constructor
			/// writes are overwritten again.
			/// </summary>
			public TIdHashMessageDigest4_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdHashMessageDigest4).TypeHandle;
				FClassParent = TIdHashMessageDigest.TIdHashMessageDigest_CFC.Instance;
			}
			
			static TIdHashMessageDigest4_CFC()
			{
				Instance = new TIdHashMessageDigest4_CFC();
				// Instance is assigned before this call, so the outer type's static constructor
				// finds the factory already set if it reads it. RunClassConstructor does nothing
				// when that constructor has already run.
				RuntimeHelpers.RunClassConstructor(typeof(TIdHashMessageDigest4).TypeHandle);
			}
			
			public override object Create()
			{
				return new IdHashMessageDigest.TIdHashMessageDigest4();
			}
		}
	}
	
	public partial class TIdHashMessageDigest5 : TIdHashMessageDigest4
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdHashMessageDigest5_CFC : IdHashMessageDigest.TIdHashMessageDigest4.TIdHashMessageDigest4_CFC
		{
			/// <summary>
			/// The TIdHashMessageDigest4_CFC constructor first points the fields at its own type;
			/// these lines then retarget them to TIdHashMessageDigest5 and to that parent factory.
			/// </summary>
			public TIdHashMessageDigest5_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdHashMessageDigest5).TypeHandle;
				FClassParent = IdHashMessageDigest.TIdHashMessageDigest4.TIdHashMessageDigest4_CFC.Instance;
			}
			
			static TIdHashMessageDigest5_CFC()
			{
				Instance = new TIdHashMessageDigest5_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdHashMessageDigest5).TypeHandle);
			}
			
			public override object Create()
			{
				return new IdHashMessageDigest.TIdHashMessageDigest5();
			}
		}
		#endregion
	}
}

namespace IdHashSHA1
{
	public partial class TIdHashSHA1 : TIdHash160
	{
		#region Class Factory
		
		[ComVisible(false), CLSCompliant(false)]
		public partial class TIdHashSHA1_CFC : TIdHash160.TIdHash160_CFC
		{
			public TIdHashSHA1_CFC() : base()
			{
				FInstanceTypeHandle = typeof(TIdHashSHA1).TypeHandle;
				FClassParent = TIdHash160.TIdHash160_CFC.Instance;
			}
			
			static TIdHashSHA1_CFC()
			{
				Instance = new TIdHashSHA1_CFC();
				RuntimeHelpers.RunClassConstructor(typeof(TIdHashSHA1).TypeHandle);
			}
			
			public override object Create()
			{
				return new IdHashSHA1.TIdHashSHA1();
			}
		}
		#endregion
	}
}
