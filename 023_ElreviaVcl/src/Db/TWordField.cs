using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
namespace Elrevia.Vcl.Db
{
	/// <summary>Represents an unsigned integer value within the range of 0 to 65535.</summary>
	/// <remarks>
	/// <para>A TWordField is a two byte unsigned integer within the range of 0 to 65535.
	/// </para>
	/// </remarks>
	public partial class TWordField : TIntegerField
	{
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>A TWordField is a two byte unsigned integer within the range of 0 to 65535.
		/// </para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetDataSize()
		{
			return 2;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>A TWordField is a two byte unsigned integer within the range of 0 to 65535.
		/// </para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsInteger(int Value)
		{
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
				// The value is range checked against 0..65535 before the cast to unsigned 16 bits.
				Marshal.WriteInt16(r, (short)(ushort)Value);
				SetData(r, true);
			}
			finally
			{
				Marshal.FreeHGlobal(r);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>A TWordField is a two byte unsigned integer within the range of 0 to 65535.
		/// </para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override bool GetValue(ref int Value)
		{
			bool r;
			IntPtr s = Marshal.AllocHGlobal(2);
			try
			{
				r = GetData(s, true);
				if (r)
				{
					// The read is zero extended, so stored bits 0xFFFF read back as 65535.
					Value = (ushort)Marshal.ReadInt16(s);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(s);
			}
			return r;
		}
		
		#region Native VCL Constructors
		/// <summary>Creates a new instance of TWordField.</summary>
		/// <remarks>The constructor is not intended to be used directly from your code. Instead you will use the corresponding meta-class</remarks>
		public TWordField(Component AOwner) : base(AOwner)
		{
			SetDataType(TFieldType.ftWord);
			// Default range is 0 to 65535 when no MinValue or MaxValue is set.
			kr = 0;
			ks = 65535;
		}
		#endregion

		static TWordField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		#region Nested type: WordFieldFactory
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class WordFieldFactory : TIntegerField.IntegerFieldFactory
		{
			public WordFieldFactory()
			{
				FInstanceTypeHandle = typeof(TWordField).TypeHandle;
				FClassParent = TIntegerField.IntegerFieldFactory.ok;
			}

			public static WordFieldFactory ol;
			static WordFieldFactory()
			{
				ol = new TWordField.WordFieldFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TWordField).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns an instance of type TWordField.
			/// </summary>
			/// <param name="AOwner">[not supported in .NET]</param>
			/// <returns>An instance of type TWordField.</returns>
			public override object CreateField(Component AOwner)
			{
				return new TWordField(AOwner);
			}
		}
		#endregion
	}
}
