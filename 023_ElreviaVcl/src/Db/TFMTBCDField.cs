using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.Variants;
namespace Elrevia.Vcl.Db
{
	/// <summary>Specifies the precision and range of numeric decimal field values from an SQL server or other database.</summary>
	/// <remarks>
	/// <para>
	/// <B>TFMTBcdField</B>
	/// specifies the precision and range of numeric decimal field values in a dataset from an SQL server or other database that support such BCD values. Use the
	/// <B>Precision</B>
	/// and
	/// <B>Size</B>
	/// properties of
	/// <B>TFMTBcdField</B>
	/// objects to specify the precision.
	/// </para>
	/// </remarks>
	public partial class TFMTBCDField : TNumericField
	{
		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks>
		/// <para>Raises a database error that reports a value outside the field's range.</para>
		/// </remarks>
		/// <param name="r">[Not supported in .NET]</param>
		/// <param name="s">[Not supported in .NET]</param>
		/// <param name="t">[Not supported in .NET]</param>
		internal void RaiseRangeError([Variant] object r, string s, string t)
		{
			// The message is formatted with the offending value, the field name, then the lower
			// and upper bound, in that order.
			string by = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBcdFieldRangeError");
			object[] @as = new object[4];
			@as[0] = r;
			@as[1] = FieldName;
			@as[2] = s;
			@as[3] = t;
			Unit.DatabaseErrorFmt(by, @as, null);
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks>
		/// <para>Raises a database error that reports a BCD value outside the field's range.</para>
		/// </remarks>
		/// <param name="r">[Not supported in .NET]</param>
		/// <param name="s">[Not supported in .NET]</param>
		/// <param name="t">[Not supported in .NET]</param>
		internal void RaiseBcdRangeError(TBcd r, string s, string t)
		{
			// The digits are cloned before ToString so the message reflects this value's own digit
			// buffer.
			r.CloneDigits();
			string by = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBcdFieldRangeError");
			object[] @as = new object[4];
			@as[0] = r.ToString();
			@as[1] = FieldName;
			@as[2] = s;
			@as[3] = t;
			Unit.DatabaseErrorFmt(by, @as, null);
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks><para>Sets whether the field formats its value as currency.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetCurrency(bool r)
		{
			// PropertyChanged runs only on a real change, so setting the same currency flag again
			// does not notify the dataset.
			if (kj != r)
			{
				kj = r;
				PropertyChanged(false);
			}
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks><para>Sets the highest valid value of the field.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetMaxValue(string r)
		{
			km = r;
			// Recomputing kk here keeps the range check on as long as either bound is a nonempty
			// string.
			UpdateCheckRange();
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks><para>Sets the lowest valid value of the field.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetMinValue(string r)
		{
			kl = r;
			UpdateCheckRange();
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks><para>Sets the precision of the field, limited to the range 0 to 64. The dataset must be inactive.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetPrecision(int r)
		{
			// The dataset must be inactive before the precision changes; a field with no dataset
			// skips that check.
			if (DataSet != null)
			{
				DataSet.CheckInactive();
			}
			// Precision is clamped rather than rejected, so -5 becomes 0 and 80 becomes 64.
			if (r < 0)
			{
				r = 0;
			}
			if (r > 64)
			{
				r = 64;
			}
			if (kn != r)
			{
				kn = r;
				PropertyChanged(false);
			}
		}

		/// <summary>[Not supported in .NET - for internal use]</summary>
		/// <remarks><para>Enables the range check when a minimum or a maximum value is set.</para></remarks>
		internal void UpdateCheckRange()
		{
			// kk is true when MinValue or MaxValue is nonempty; SetAsBCD reads it to decide
			// whether to parse and compare the bounds.
			kk = Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(kl, "") != 0 || Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(km, "") != 0;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Copies the 34 bytes of a BCD value from Source to Dest.</para></remarks>
		/// <param name="Source">[Not supported in .NET]</param>
		/// <param name="Dest">[Not supported in .NET]</param>
		protected internal override void CopyData(IntPtr Source, IntPtr Dest)
		{
			// A BCD value occupies exactly 34 bytes, matching GetDataSize; both pointers must
			// address at least that many.
			for (int r = 0; r < 34; r++)
			{
				Marshal.WriteByte(Dest, r, Marshal.ReadByte(Source, r));
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override Elrevia.Delphi.System.Currency GetAsCurrency()
		{
			// The currency value goes through double, so digits beyond double precision may be
			// lost.
			return (Elrevia.Delphi.System.Currency)GetAsFloat();
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override TBcd GetAsBCD()
		{
			TBcd r = default(TBcd);
			r.__Initialize__();
			// A null field yields an empty BCD rather than raising.
			if (!GetValue(ref r))
			{
				r = TBcd.Empty();
				r.CloneDigits();
			}
			return r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override double GetAsFloat()
		{
			TBcd r = default(TBcd);
			r.__Initialize__();
			if (!GetValue(ref r))
			{
				return 0d;
			}
			// Null reads as 0 here, so callers cannot tell null from zero through AsFloat.
			return (double)r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetAsInteger()
		{
			// The checked long conversion throws on values beyond the long range; the later int
			// cast truncates without a check.
			return (int)checked((long)System.Math.Round(GetAsFloat()));
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override string GetAsString()
		{
			TBcd r = default(TBcd);
			r.__Initialize__();
			if (GetValue(ref r))
			{
				return r.ToString();
			}
			// Null reads as an empty string.
			return "";
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			TBcd r = default(TBcd);
			r.__Initialize__();
			if (GetValue(ref r))
			{
				return Elrevia.Vcl.FMTBcd.Unit.VarFMTBcdCreate(r);
			}
			// Null maps to a Null variant, unlike AsFloat, which maps it to 0.
			return Elrevia.Vcl.Variants.Unit.Null();
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetDataSize()
		{
			return 34;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <returns>[Not supported in .NET]</returns>
		protected internal override int GetDefaultWidth()
		{
			// One extra column is reserved beyond the precision, so a precision of 10 gives a
			// default width of 11.
			if (kn > 0)
			{
				return kn + 1;
			}
			return base.GetDefaultWidth();
		}

		/// <summary>
		/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
		/// Retrieves the field value as text.
		/// </summary>
		/// <param name="Text">[Not supported in .NET]</param>
		/// <param name="DisplayText">[Not supported in .NET]</param>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			TBcd value = default(TBcd);
			value.__Initialize__();
			try
			{
				if (GetValue(ref value))
				{
					string format;
					// Edit text falls back to DisplayFormat when EditFormat is empty.
					if (DisplayText || Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(EditFormat, "") == 0)
					{
						format = DisplayFormat;
					}
					else
					{
						format = EditFormat;
					}
					if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(format, "") == 0)
					{
						Elrevia.Vcl.SysUtils.TFloatFormat floatFormat;
						int digits;
						// Currency formatting uses ffCurrency for display and ffFixed for editing,
						// so edited text carries no currency symbol.
						if (kj)
						{
							if (DisplayText)
							{
								floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffCurrency;
							}
							else
							{
								floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffFixed;
							}
							digits = Elrevia.Vcl.SysUtils.Unit.CurrencyDecimals;
						}
						else
						{
							floatFormat = Elrevia.Vcl.SysUtils.TFloatFormat.ffGeneral;
							digits = 0;
						}
						// Precision kn is passed as the total digit count; a precision of 0 leaves
						// it to ToString.
						Text = value.ToString(floatFormat, kn, digits);
					}
					else
					{
						Text = value.Format(format);
					}
				}
				else
				{
					Text = "";
				}
			}
			catch (Exception)
			{
				Text = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SBcdOverflow");
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsCurrency(Elrevia.Delphi.System.Currency Value)
		{
			TBcd r = default(TBcd);
			r.__Initialize__();
			// Currency is converted with precision 18 and scale 4.
			r = new TBcd(Value, 18, 4);
			r.CloneDigits();
			SetAsBCD(r);
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsBCD([In] TBcd Value)
		{
			// Value must lie in [MinValue, MaxValue]. Only a nonempty bound is parsed and
			// compared, so an empty bound leaves that side unchecked.
			if (kk && ((Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(km, "") != 0 && TBcd.Compare(Value, TBcd.Parse(km)) > 0) || (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(kl, "") != 0 && TBcd.Compare(Value, TBcd.Parse(kl)) < 0)))
			{
				RaiseBcdRangeError(Value, kl, km);
			}
			// The 34-byte buffer matches GetDataSize; it is freed in finally even when SetData
			// raises.
			IntPtr r = Marshal.AllocHGlobal(34);
			try
			{
				byte[] s = TBcd.ToBytes(Value);
				Marshal.Copy(s, 0, r, s != null ? s.Length : 0);
				SetData(r, true);
			}
			finally
			{
				Marshal.FreeHGlobal(r);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsFloat(double Value)
		{
			// Floats go through Currency, so they are rounded to four decimal places before being
			// stored as BCD.
			SetAsCurrency((Elrevia.Delphi.System.Currency)Value);
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsInteger(int Value)
		{
			SetAsCurrency((Elrevia.Delphi.System.Currency)Value);
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetAsString([In] string Value)
		{
			// An empty string clears the field instead of being parsed.
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Value, "") == 0)
			{
				Clear();
			}
			else
			{
				SetAsBCD(TBcd.Parse(Value));
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <param name="Value">[Not supported in .NET]</param>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsBCD(TBcd.op_Implicit(Value));
		}

		/// <summary>Indicates whether a character is valid for the field; the decimal separator is accepted as well.</summary>
		/// <param name="InputChar">The character to check.</param>
		/// <returns><B>True</B> if the character is valid for the field.</returns>
		public override bool IsValidChar(char InputChar)
		{
			bool r = base.IsValidChar(InputChar);
			if (!r)
			{
				// The locale decimal separator is accepted in addition to what the base class
				// allows.
				r = Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Elrevia.Delphi.System.Unit.__n52585a4b315c98648166f32b(InputChar), Elrevia.Vcl.SysUtils.Unit.DecimalSeparator) == 0;
			}
			return r;
		}

		#region Property implementors
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>Specifies the value of the field as a BCD value.</para>
		/// </remarks>
		[Browsable(false)]
		public TBcd Value
		{
			get
			{
				TBcd r = default(TBcd);
				r.__Initialize__();
				// The digits are cloned so the caller gets its own copy of the digit buffer.
				r = this.GetAsBCD();
				r.CloneDigits();
				return r;
			}

			[param: In]
			set
			{
				this.SetAsBCD(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the value of the MaxValue property, if one has been set.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Use
		/// <B>MaxValue</B>
		/// to access a string representing the highest valid value for the field. To set the
		/// <B>MaxValue</B>
		/// property, use
		/// <B>SetRange</B>
		/// .
		/// </para>
		/// <para>
		/// For more information about the
		/// <B>MaxValue</B>
		/// property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmotbcdfield_propmaxvalue.htm'>MaxValue</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[Browsable(true)]
		public string MaxValue
		{
			get
			{
				return km;
			}

			set
			{
				// Setting a bound recomputes whether range checking applies.
				km = value;
				this.UpdateCheckRange();
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the value of the MinValue property, if one has been set.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Use
		/// <B>MinValue</B>
		/// to access a string representing the lowest valid value for the field. To set the
		/// <B>MinValue</B>
		/// property, use
		/// <B>SetRange</B>
		/// or
		/// <B>TField.SetMinValue</B>
		/// .
		/// </para>
		/// <para>
		/// For more information about the
		/// <B>MinValue</B>
		/// property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmotbcdfield_propminvalue.htm'>MinValue</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[Browsable(true)]
		public string MinValue
		{
			get
			{
				return kl;
			}

			set
			{
				kl = value;
				this.UpdateCheckRange();
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Indicates whether a numeric data field of type ftBCD or ftFMTBcd uses the currency symbol for formatting.
		/// </summary>
		/// <remarks>
		/// <para>
		/// If
		/// <B>currency</B>
		/// is
		/// <B>True</B>
		/// , the field uses the currency symbol for formatting.
		/// </para>
		/// <para>
		/// For more information about the
		/// <B>currency</B>
		/// property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmotbcdfield_propcurrency.htm'>Currency</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool currency
		{
			get
			{
				return kj;
			}

			set
			{
				this.SetCurrency(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the precision used for the value of the field.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <B>Precision</B>
		/// is limited to the range 0 to 64.
		/// </para>
		/// <para>
		/// For more information about the
		/// <B>Precision</B>
		/// property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmotbcdfield_propprecision.htm'>Precision</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[Browsable(true)]
		[DefaultValue(0)]
		public int Precision
		{
			get
			{
				return kn;
			}

			set
			{
				this.SetPrecision(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the number of digits that can be stored in a true BCD value.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <B>Size</B>
		/// specifies the number of digits that can be stored in the true BCD value stored in the field.
		/// </para>
		/// <para>
		/// For more information about the
		/// <B>Size</B>
		/// property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmotbcdfield_propsize.htm'>Size</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[DefaultValue(8)]
		[Browsable(true)]
		public new int Size
		{
			get
			{
				return base.Size;
			}

			set
			{
				base.Size = value;
			}
		}
		#endregion

		static TFMTBCDField()
		{
			// Running the unit's class constructor first ensures unit-level initialization
			// precedes any use of this type.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>Meta-class of <B>TFMTBcdField</B>.</para>
		/// </remarks>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class FMTBCDFieldFactory : TNumericField.NumericFieldFactory
		{
			public FMTBCDFieldFactory()
			{
				FInstanceTypeHandle = typeof(TFMTBCDField).TypeHandle;
				FClassParent = TNumericField.NumericFieldFactory.Instance;
			}

			public static FMTBCDFieldFactory og;
			static FMTBCDFieldFactory()
			{
				// The singleton factory is created before the field's class constructor is forced
				// to run.
				og = new TFMTBCDField.FMTBCDFieldFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TFMTBCDField).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Raises a database error when the field size exceeds 64.
			/// </summary>
			protected internal override void CheckTypeSize(int Value)
			{
				// Sizes above 64 are rejected, the same upper limit that is applied to precision.
				if (Value > 64)
				{
					Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidFieldSize"), null);
				}
			}

			public override object CreateField(Component AOwner)
			{
				return new TFMTBCDField(AOwner);
			}
		}
	}
}
