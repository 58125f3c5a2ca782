using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
namespace Elrevia.Vcl.Db
{
	/// <summary>Represents a signed integer value within the range of -32,768 to 32,767.</summary>
	/// <remarks>
	/// 
	/// <para>
	/// A TSmallintField is a two byte signed integer within the range of -32,768 to 32,767.
	/// </para>
	/// </remarks>
	public partial class TSmallintField : TIntegerField
	{
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>
		/// A TSmallintField is a two byte signed integer within the range of -32,768 to 32,767.
		/// </para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetDataSize()
		{
			return 2;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>
		/// A TSmallintField is a two byte signed integer within the range of -32,768 to 32,767.
		/// </para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsInteger(int Value)
		{
			// Nonzero MinValue or MaxValue overrides the type range; if both are 0, the field's
			// own range applies.
			if (c != 0 || d != 0)
			{
				CheckRange(Value, c, d);
			}
			else
			{
				CheckRange(Value, kr, ks);
			}
			IntPtr r = Marshal.AllocHGlobal(2);
			try
			{
				// The value is already range checked, so the cast to short cannot wrap for the
				// default range.
				Marshal.WriteInt16(r, (short)Value);
				SetData(r, true);
			}
			finally
			{
				Marshal.FreeHGlobal(r);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>
		/// A TSmallintField is a two byte signed integer within the range of -32,768 to 32,767.
		/// </para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override bool GetValue(ref int Value)
		{
			bool r;
			// The 4-byte buffer is larger than needed; only 2 bytes are read.
			IntPtr s = Marshal.AllocHGlobal(4);
			try
			{
				r = GetData(s, true);
				if (r)
				{
					// The value is sign extended from 16 bits.
					Value = Marshal.ReadInt16(s);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(s);
			}
			return r;
		}
		
		#region Native VCL Constructors
		/// <summary>Creates a new instance of TSmallintField.</summary>
		/// <remarks>The constructor is not intended to be used directly from your code. Instead you will use the corresponding meta-class</remarks>
		public TSmallintField(Component AOwner) : base(AOwner)
		{
			SetDataType(TFieldType.ftSmallint);
			// This is the default range used when MinValue and MaxValue are both 0.
			kr = -32768;
			ks = 32767;
		}
		#endregion

		static TSmallintField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		#region Nested type: SmallintFieldFactory
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>
		/// Meta-class of TSmallintField.
		/// </para>
		/// </remarks>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class SmallintFieldFactory : IntegerFieldFactory
		{
			public SmallintFieldFactory()
			{
				FInstanceTypeHandle = typeof(TSmallintField).TypeHandle;
				FClassParent = TIntegerField.IntegerFieldFactory.ok;
			}

			public static SmallintFieldFactory oj;
			static SmallintFieldFactory()
			{
				// The singleton factory is created before the class constructor runs.
				oj = new TSmallintField.SmallintFieldFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TSmallintField).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns an instance of type TSmallintField.
			/// </summary>
			/// <param name="AOwner">[not supported in .NET]</param>
			/// <returns>An instance of type TSmallintField.</returns>
			public override object CreateField(Component AOwner)
			{
				return new TSmallintField(AOwner);
			}
		}
		#endregion
	}
}
