using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
namespace Elrevia.Vcl.Db
{
	/// <summary>Represents a signed integer value.</summary>
	/// <remarks>
	/// TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.
	/// </remarks>
	public partial class TIntegerField : TNumericField
	{
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// Raises a range error if Value lies outside the range from Min to Max.
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		/// <param name="Min">[Not supported in .NET]</param>
		/// <param name="Max">[Not supported in .NET]</param>
		internal void CheckRange(int Value, int Min, int Max)
		{
			// The range is inclusive; for example, 5 in [0, 5] passes.
			if (Value < Min || Value > Max)
			{
				RangeError(Value, Min, Max);
			}
		}
		
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		internal void SetMaxValue(int Value)
		{
			// A new MaxValue must itself lie in the type range kr..ks.
			this.CheckRange(Value, kr, ks);
			d = Value;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		internal void SetMinValue(int Value)
		{
			// A new MinValue must itself lie in the type range.
			this.CheckRange(Value, kr, ks);
			c = Value;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override double GetAsFloat()
		{
			return GetAsInteger();
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// <para>Note that the value returned from GetAsInteger does not take into account the MinValue and MaxValue properties.</para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetAsInteger()
		{
			int r = default(int);
			if (!GetValue(ref r))
			{
				// Null reads as 0.
				r = 0;
			}
			return r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override string GetAsString()
		{
			int r = default(int);
			if (GetValue(ref r))
			{
				return Elrevia.Vcl.SysUtils.Unit.IntToStr(r);
			}
			else
			{
				return "";
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			object r;
			int s = default(int);
			if (GetValue(ref s))
			{
				r = (object)VariantHelper.op_Implicit(s);
			}
			else
			{
				r = Elrevia.Vcl.Variants.Unit.Null();
			}
			return r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetDataSize()
		{
			return 4;
		}

		/// <summary>
		/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
		/// Retrieves the integer field data as text.
		/// </summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <param name="Text">[Not supported in .NET]</param>
		/// <param name="DisplayText">[Not supported in .NET]</param>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			int r = default(int);
			if (GetValue(ref r))
			{
				string s;
				// Edit text falls back to DisplayFormat when EditFormat is empty.
				if (DisplayText || Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(EditFormat, "") == 0)
				{
					s = DisplayFormat;
				}
				else
				{
					s = EditFormat;
				}
				if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(s, "") == 0)
				{
					Text = Elrevia.Vcl.SysUtils.Unit.IntToStr(r);
				}
				else
				{
					// Formats apply through FormatFloat, so float format patterns work on
					// integers.
					Text = Elrevia.Vcl.SysUtils.Unit.FormatFloat(s, (double)r);
				}
			}
			else
			{
				Text = "";
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		/// <returns>[Not supported in .NET]</returns>
		protected internal virtual bool GetValue(ref int Value)
		{
			bool r;
			IntPtr s = Marshal.AllocHGlobal(4);
			try
			{
				r = GetData(s, true);
				if (r)
				{
					Value = Marshal.ReadInt32(s);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(s);
			}
			return r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsFloat(double Value)
		{
			// Rounding happens first; values beyond long throw, and beyond int the cast truncates
			// before the range check.
			SetAsInteger((int)checked((long)System.Math.Round(Value)));
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// <para>The value is checked against MinValue and MaxValue if either is set, and against the range of the field type otherwise.</para>
		/// </remarks>
		protected internal override void SetAsInteger(int Value)
		{
			// Setting only one bound, for example MaxValue 100 with MinValue 0, makes the range
			// [0, 100].
			if (c != 0 || d != 0)
			{
				CheckRange(Value, c, d);
			}
			else
			{
				CheckRange(Value, kr, ks);
			}
			IntPtr r = Marshal.AllocHGlobal(4);
			try
			{
				Marshal.WriteInt32(r, Value);
				SetData(r, true);
			}
			finally
			{
				Marshal.FreeHGlobal(r);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// <para>Actual integers represented by strings may be passed to SetAsString. In order to perform this conversion, SetAsString uses the TryStrToInt function. An empty string clears the field.</para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		/// <exception cref="EDatabaseError">[Not supported in .NET] Raised if Value does not contain a valid integer expression.</exception>
		protected internal override void SetAsString([In] string Value)
		{
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, "") == 0)
			{
				Clear();
			}
			else
			{
				int r;
				// An invalid string raises a database error naming the value and the field.
				if (!Elrevia.Vcl.SysUtils.Unit.TryStrToInt(Value, out r))
				{
					string t = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidIntegerValue");
					object[] s = new object[2];
					s[0] = Value;
					s[1] = DisplayName;
					Unit.DatabaseErrorFmt(t, s, null);
				}
				SetAsInteger(r);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>TIntegerField represents four byte signed integers within the range -2,147,483,648 to 2,147,483,647. The GetValue method reads integers from the database and the SetAsInteger method writes integers to the database.</para>
		/// </remarks>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsInteger(VariantHelper.op_Implicit(Value));
		}
		#region Property implementors
		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the value of the field's own AsInteger property.
		/// </summary>
		/// <remarks>
		/// <para>If the TIntegerField is the actual field component allocated for <B>TIntegerField.AsInteger</B>, Value accesses the value of the field's own <B>AsInteger</B> property.</para>
		/// <para>For more information about the <B>Value</B> property, see <help url='v7_clientdataset_delphi.chm::/doref/dbmointegerfield_propvalue.htm'>Value</help> in Delphi.</para>
		/// </remarks>
		[Browsable(false)]
		public int Value
		{
			get
			{
				return GetAsInteger();
			}

			set
			{
				SetAsInteger(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the value of the MaxValue property, if one has been set.
		/// </summary>
		/// <remarks>
		/// <para>MaxValue specifies the highest valid value for the field, if one has been set.</para>
		/// <para>For more information about the MaxValue property, see <help url='v7_clientdataset_delphi.chm::/doref/mxmaxvalue.htm'>MaxValue</help> in MtE.</para>
		/// </remarks>
		[DefaultValue(0)]
		[Browsable(true)]
		public int MaxValue
		{
			get
			{
				return d;
			}

			set
			{
				this.SetMaxValue(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the value of the MinValue property, if one has been set.
		/// </summary>
		/// <remarks>
		/// <para>MinValue specifies the lowest valid value for the field, if one has been set.</para>
		/// <para>For more information abour the MinValue property, see <help url='v7_clientdataset_delphi.chm::/doref/mxmininvalue.htm'>MinValue</help> in MtE.</para>
		/// </remarks>
		[Browsable(true)]
		[DefaultValue(0)]
		public int MinValue
		{
			get
			{
				return c;
			}

			set
			{
				this.SetMinValue(value);
			}
		}
		#endregion

		static TIntegerField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		#region Nested type: IntegerFieldFactory
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>Meta-class of TIntegerField.</para>
		/// </remarks>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class IntegerFieldFactory : TNumericField.NumericFieldFactory
		{
			public IntegerFieldFactory()
			{
				FInstanceTypeHandle = typeof(TIntegerField).TypeHandle;
				FClassParent = TNumericField.NumericFieldFactory.Instance;
			}

			public static IntegerFieldFactory ok;
			static IntegerFieldFactory()
			{
				// The base factory singleton must exist before the derived factories reference it
				// as parent.
				ok = new TIntegerField.IntegerFieldFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TIntegerField).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns an instance of type TIntegerField.
			/// </summary>
			/// <param name="AOwner">[not supported in .NET]</param>
			/// <returns>An instance of type TIntegerField.</returns>
			public override object CreateField(Component AOwner)
			{
				return new TIntegerField(AOwner);
			}
		}
		#endregion
	}
}
