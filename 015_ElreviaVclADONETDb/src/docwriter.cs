/*
 * Field classes that read and write one typed value per field by converting whatever object the
 * base field's GetData returns and handing a single normalized object to SetData. Each field
 * funnels its setters through one path: booleans through SetAsBoolean, date/time values through
 * SetAsFloat (stored as DateTime), strings through SetAsString (truncated to Size), and numerics
 * through SetAsDecimal or SetAsBCD, where range and precision checks sit. Getters convert in the
 * opposite direction and return an empty or zero value when the field has no data. Byte-array
 * setters accept only the lengths their matching getters produce and report anything else through
 * DatabaseErrorFmt. The two record structs describe a per-record buffer: a data row, a
 * field-buffer row and calculated field/value pairs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.MaskUtils;
using Elrevia.Vcl.Variants;
using Elrevia.Delphi.System;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.DBConsts;

namespace Elrevia.Vcl.ADONETDb
{
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TDataRowInfo
	{
		public bool InUse;
		public Elrevia.Vcl.Db.TBookmarkFlag BookmarkFlag;
		public int RecordNumber;
		public DataRow DataRow;
		public DataRow FieldBuffer;
		public Elrevia.Vcl.ADONETDb.TCalcValue[] CalcBuffer;

		/// <summary>
		/// Forces the Unit class's static constructor to run before this type is first used, so
		/// unit-level initialization is in place; every type in this file does the same.
		/// </summary>
		static TDataRowInfo()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TCalcValue
	{
		public Elrevia.Vcl.Db.TField Field;
		public object Value;

		static TCalcValue()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
	}

	public partial class TADONETBooleanField : Elrevia.Vcl.ADONETDb.TADONETField
	{
		/// <summary>
		/// Index 0 holds the text shown for false and index 1 the text for true; GetAsString,
		/// SetAsString and GetDefaultWidth all read this pair.
		/// </summary>
		internal string[] boolTexts = new string[2];
		/// <summary>
		/// The raw string last passed to DisplayValues; null or empty means the default texts from
		/// DBConsts are in use.
		/// </summary>
		internal string displayValues;
					
		internal void LoadBoolTexts()
		{
			this.boolTexts[(int)0] = Elrevia.Vcl.DBConsts.Unit.STextFalse;
			this.boolTexts[(int)1] = Elrevia.Vcl.DBConsts.Unit.STextTrue;
		}
		
		internal void ApplyDisplayValues([In] string value)
		{
			// Null and empty compare equal, so switching between them changes nothing and raises
			// no PropertyChanged.
			if (!string.Equals(this.displayValues ?? "", value ?? ""))
			{
				this.displayValues = value;
				if (string.IsNullOrEmpty(value))
				{
					this.LoadBoolTexts();
				}
				else
				{
					// Pos is 1-based and returns 0 when there is no semicolon. With "Yes;No",
					// separator is 4, the true text is the first 3 characters "Yes" and the false
					// text starts at character 5, giving "No". Without a semicolon, separator
					// becomes 256, so the true text takes up to 255 characters from the start and
					// the false text starts past character 256.
					int separator = Elrevia.Delphi.System.Unit.Pos(";", value);
					if (separator == 0)
						separator = 256;
					this.boolTexts[(int)0] = Elrevia.Delphi.System.Unit.Copy(value, separator + 1, (int)(255));
					this.boolTexts[(int)1] = Elrevia.Delphi.System.Unit.Copy(value, 1, (int)(separator - 1));
				}
				base.PropertyChanged(true);
			}
		}
		
		static TADONETBooleanField() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
		
		public TADONETBooleanField(Component AOwner) : base(AOwner)
		{
			base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftBoolean);
			this.LoadBoolTexts();
		}
		
		/// <summary>
		/// Width is the longer of the two texts; with "Yes;No" both are compared, 2 against 3, and
		/// 3 is returned. A null text counts as length 0.
		/// </summary>
		protected internal override int GetDefaultWidth()
		{
			string falseText = this.boolTexts[(int)0];
			int falseLength = falseText != null ? falseText.Length : 0;
			string trueText = this.boolTexts[(int)1];
			if (falseLength > (trueText != null ? trueText.Length : 0))
				return falseLength;
			else
				return trueText != null ? trueText.Length : 0;
		}
		
		/// <summary>
		/// A missing value reads as false rather than raising.
		/// </summary>
		protected internal override bool GetAsBoolean()
		{
			object value = default;
			if (base.GetData(ref value))
				return System.Convert.ToBoolean(value);
			else
				return false;
		}
		
		protected internal override byte[] GetAsByteArray()
		{
			return System.BitConverter.GetBytes(this.GetAsBoolean());
		}
		
		/// <summary>
		/// A stored bool indexes the text pair directly; any other stored type is first converted
		/// to bool through the variant conversion. No data gives an empty string, not the false
		/// text.
		/// </summary>
		protected internal override string GetAsString()
		{
			object variant;
			string text;
			object value = default;
			if (base.GetData(ref value))
			{
				if (value.GetType().Equals(typeof(System.Boolean)))
				{
					text = this.boolTexts[((bool)value) ? (int)1 : (int)0];
				}
				else
				{
					variant = value;
					text = this.boolTexts[((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(variant)) ? (int)1 : (int)0)];
				}
			}
			else
			{
				text = "";
			}
			return text;
		}
		
		protected internal override int GetDataSize()
		{
			return 2;
		}
		
		protected internal override void SetAsBoolean(bool Value)
		{
			base.SetData(Value);
		}
		
		/// <summary>
		/// Accepts a 1-, 2- or 4-byte integer and stores true for any nonzero value, so {0,0} gives
		/// false and {1,0,0,0} gives true. GetAsByteArray produces a single byte from BitConverter,
		/// which the 1-byte case reads back.
		/// </summary>
		protected internal override void SetAsByteArray([In] byte[] Value)
		{
			int number = 0;
			switch ((Value != null ? Value.Length : 0))
			{
				case (int)1:
					number = (int)(byte)(Value[0]);
					break;
				case (int)2:
					number = System.BitConverter.ToInt16(Value, 0);
					break;
				case (int)4:
					number = System.BitConverter.ToInt32(Value, 0);
					break;
				default:
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SInvalidVarByteArray, new object[]{this.DisplayName}, (System.ComponentModel.Component)null);
					break;
			}
			base.SetData(number != 0);
		}
		
		/// <summary>
		/// Empty input becomes false if the false text is empty, otherwise true if the true text is
		/// empty, otherwise a cleared field. Non-empty input must be a case-insensitive prefix of a
		/// text: with "Yes;No", "n" gives false and "ye" gives true. The false text is tested
		/// first, so a prefix that fits both texts gives false; input longer than both texts fails
		/// both tests and reaches the invalid-value error.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			int length = Value != null ? Value.Length : 0;
			if (length == 0)
			{
				string falseText = this.boolTexts[(int)0];
				if ((falseText != null ? falseText.Length : 0) == 0)
					this.SetAsBoolean(false);
				else
				{
					string trueText = this.boolTexts[(int)1];
					if ((trueText != null ? trueText.Length : 0) == 0)
						this.SetAsBoolean(true);
					else
						base.Clear();
				}
			}
			else if (Elrevia.Vcl.SysUtils.Unit.SameText(Value, Elrevia.Delphi.System.Unit.Copy(this.boolTexts[(int)0], 1, length))) 
				this.SetAsBoolean(false);
			else if (Elrevia.Vcl.SysUtils.Unit.SameText(Value, Elrevia.Delphi.System.Unit.Copy(this.boolTexts[(int)1], 1, length))) 
				this.SetAsBoolean(true);
			else
				Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SInvalidBoolValue, new object[]{Value, this.DisplayName}, (System.ComponentModel.Component)null);
		}
		
		protected internal override void SetVarValue([In] [Elrevia.Vcl.Variants.Variant] object Value)
		{
			this.SetAsBoolean(((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
		}
		
		[Browsable(false)]
		public bool Value 
		{
			get
			{
				return this.GetAsBoolean();
			}
			set
			{
				this.SetAsBoolean(value);
			}
		}
		
		[Browsable(true)]
		public string DisplayValues 
		{
			get
			{
				return this.displayValues;
			}
			set
			{
				this.ApplyDisplayValues(value);
			}
		}
	}

	public partial class TADONETDateTimeField : Elrevia.Vcl.ADONETDb.TADONETField
	{
		/// <summary>
		/// Delphi-style format used only when display text is requested; edit text and GetAsString
		/// ignore it.
		/// </summary>
		internal string displayFormat;
		
		/// <summary>
		/// Accepts a stored TDateTime, a TSQLTimeStamp, or anything Convert.ToDateTime understands.
		/// When there is no data it returns false and leaves result unchanged, which callers use to
		/// pick their empty value.
		/// </summary>
		internal bool TryGetDateTime(ref System.DateTime result)
		{
			bool found;
			object value = default;
			found = base.GetData(ref value);
			if (found)
				if (value is Elrevia.Delphi.System.TDateTime)
					result = (System.DateTime)((Elrevia.Delphi.System.TDateTime)(value));
				else if (value is Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)
					result = (System.DateTime)((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)(value));
				else
					result = System.Convert.ToDateTime(value);
			return found;
		}
		
		internal void SetDisplayFormat([In] string value)
		{
			if (!string.Equals(this.displayFormat ?? "", value ?? ""))
			{
				this.displayFormat = value;
				base.PropertyChanged(false);
			}
		}
		
		/// <summary>
		/// Timestamp fields give the serialized TSQLTimeStamp; other types give the 8 bytes of the
		/// float value, which SetAsByteArray reads back for non-timestamp types.
		/// </summary>
		protected internal override byte[] GetAsByteArray()
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
				return Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.ToBytes(this.GetAsSqlTimeStamp());
			else
				return System.BitConverter.GetBytes(this.GetAsFloat());
		}
		
		/// <summary>
		/// No data gives a zero TDateTime instead of raising.
		/// </summary>
		protected internal override Elrevia.Delphi.System.TDateTime GetAsDateTime()
		{
			System.DateTime value = default;
			if (this.TryGetDateTime(ref value))
				return (Elrevia.Delphi.System.TDateTime)value;
			else
				return (Elrevia.Delphi.System.TDateTime)0;
		}
		
		protected internal override double GetAsFloat()
		{
			return (double)this.GetAsDateTime();
		}
		
		protected internal override Elrevia.Vcl.SqlTimSt.TSQLTimeStamp GetAsSqlTimeStamp()
		{
			System.DateTime value = default;
			if (this.TryGetDateTime(ref value))
				return ((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)(value));
			else
				return Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.Empty();
		}
		
		/// <summary>
		/// Uses edit text (DisplayText false), so the string follows the type-based format and
		/// never displayFormat.
		/// </summary>
		protected internal override string GetAsString()
		{
			string text = default;
			this.GetText(ref text, false);
			return text;
		}
		
		/// <summary>
		/// No data gives a variant Null rather than a zero date.
		/// </summary>
		[return: Elrevia.Vcl.Variants.Variant]
		protected internal override object GetAsVariant()
		{
			object result;
			System.DateTime value = default;
			if (this.TryGetDateTime(ref value))
			{
				result = Elrevia.Vcl.Variants.VariantHelper.op_Implicit(value);
			}
			else
			{
				result = Elrevia.Vcl.Variants.Unit.Null();
			}
			return result;
		}
		
		protected internal override int GetDataSize()
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
				return (int)(System.Runtime.InteropServices.Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)));
			else
				return (int)8;
		}
		
		/// <summary>
		/// Types that carry both date and time get 20 characters; date-only and time-only types get
		/// 10.
		/// </summary>
		protected internal override int GetDefaultWidth()
		{
			Elrevia.Vcl.Db.TFieldType fieldType = this.DataType;
			if (fieldType == Elrevia.Vcl.Db.TFieldType.ftDateTime || fieldType == Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
				return (int)20;
			else
				return (int)10;
		}
		
		/// <summary>
		/// Display text with a non-empty displayFormat uses that format. Otherwise ftDate uses
		/// ShortDateFormat and ftTime uses LongTimeFormat, while ftDateTime and ftTimeStamp leave
		/// format empty and fall back to DateTime.ToString(). A Delphi format string is translated
		/// to .NET syntax before use.
		/// </summary>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			string format = default;
			System.DateTime value = default;
			if (this.TryGetDateTime(ref value))
			{
				if (DisplayText && !string.IsNullOrEmpty(this.displayFormat))
					format = this.displayFormat;
				else
				{
					switch (this.DataType)
					{
						case Elrevia.Vcl.Db.TFieldType.ftDate:
							format = Elrevia.Vcl.SysUtils.Unit.ShortDateFormat;
							break;
						case Elrevia.Vcl.Db.TFieldType.ftTime:
							format = Elrevia.Vcl.SysUtils.Unit.LongTimeFormat;
							break;
					}
				}
				if (string.IsNullOrEmpty(format))
					Text = (string)(value.ToString());
				else
					Text = (string)(value.ToString(Elrevia.Vcl.SysUtils.Unit.ConvertDelphiDateTimeFormat(format)));
			}
			else
				Text = "";
		}
		
		/// <summary>
		/// Timestamp fields accept only a buffer exactly the size of TSQLTimeStamp; other types
		/// accept only 8 bytes read as a double. Every other length goes to the invalid byte-array
		/// error.
		/// </summary>
		protected internal override void SetAsByteArray([In] byte[] Value)
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
				if ((Value != null ? Value.Length : 0) == (System.Runtime.InteropServices.Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)))) 
				{
					this.SetAsSQLTimeStamp(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.FromBytes(Value));
					return;
				}
			if (this.DataType != Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
				if ((Value != null ? Value.Length : 0) == 8) 
				{
					this.SetAsFloat(System.BitConverter.ToDouble(Value, 0));
					return;
				}
			Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SInvalidVarByteArray, new object[]{this.DisplayName}, (System.ComponentModel.Component)null);
		}
		
		/// <summary>
		/// SetAsFloat converts the number with DateTime.FromOADate, so the stored object is a
		/// DateTime, not a TDateTime.
		/// </summary>
		protected internal override void SetAsDateTime(Elrevia.Delphi.System.TDateTime Value)
		{
			this.SetAsFloat(((double)(Value)));
		}
		
		protected internal override void SetAsFloat(double Value)
		{
			base.SetData(System.DateTime.FromOADate(Value));
		}
		
		protected internal override void SetAsSQLTimeStamp([In] Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value)
		{
			base.SetData((System.DateTime)(Value));
		}
		
		/// <summary>
		/// Empty input clears the field. ftDate and ftTime are parsed with StrToDate and StrToTime;
		/// ftDateTime and ftTimeStamp store the string itself through SetData.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (string.IsNullOrEmpty(Value))
				base.Clear();
			else
			{
				switch (this.DataType)
				{
					case Elrevia.Vcl.Db.TFieldType.ftDate:
						this.SetAsDateTime(Elrevia.Vcl.SysUtils.Unit.StrToDate(Value));
						return;
					case Elrevia.Vcl.Db.TFieldType.ftTime:
						this.SetAsDateTime(Elrevia.Vcl.SysUtils.Unit.StrToTime(Value));
						return;
				}
				base.SetData(Value);
			}
		}
		
		/// <summary>
		/// Only a TDateTime variant takes the numeric path; every other variant is turned into a
		/// string and parsed by SetAsString.
		/// </summary>
		protected internal override void SetVarValue([In] [Elrevia.Vcl.Variants.Variant] object Value)
		{
			if (Value is Elrevia.Delphi.System.TDateTime)
			{
				this.SetAsDateTime(((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
			}
			else
			{
				this.SetAsString(((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
			}
		}
		
		[Browsable(false)]
		public Elrevia.Delphi.System.TDateTime Value 
		{
			get
			{
				return this.GetAsDateTime();
			}
			set
			{
				this.SetAsDateTime(value);
			}
		}
		
		[Browsable(true)]
		public string DisplayFormat 
		{
			get
			{
				return this.displayFormat;
			}
			set
			{
				this.SetDisplayFormat(value);
			}
		}
		
		[Elrevia.Vcl.MaskUtils.TEditMask]
		[Browsable(true)]
		public string EditMask 
		{
			[return: Elrevia.Vcl.MaskUtils.TEditMask]
			get
			{
				return base.EditMask;
			}
			[param: Elrevia.Vcl.MaskUtils.TEditMask]
			set
			{
				base.EditMask = value;
			}
		}
		
		static TADONETDateTimeField() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
		
		public TADONETDateTimeField(Component AOwner) : base(AOwner)
		{
			base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftDateTime);
		}
		
		/// <summary>
		/// Accepts any type from ftDate through ftDateTime in enum order, plus ftTimeStamp. Other
		/// values are ignored without error, so the data type stays as it was.
		/// </summary>
		public override void SetFieldType(Elrevia.Vcl.Db.TFieldType Value)
		{
			if (Value >= Elrevia.Vcl.Db.TFieldType.ftDate)
				if (Value <= Elrevia.Vcl.Db.TFieldType.ftDateTime || Value == Elrevia.Vcl.Db.TFieldType.ftTimeStamp)
					base.SetDataType(Value);
		}
	}

	public partial class TADONETStringField : Elrevia.Vcl.ADONETDb.TADONETField
	{
		protected internal override Elrevia.Vcl.FMTBcd.TBcd GetAsBCD()
		{
			Elrevia.Vcl.FMTBcd.TBcd bcd = default;
			bcd.__Initialize__();
			bcd = Elrevia.Vcl.FMTBcd.TBcd.Parse(this.GetAsString());
			bcd.CloneDigits();
			return bcd;
		}
		
		/// <summary>
		/// True only when the text starts with T, t, Y or y, so "yes" gives true and "1" or an
		/// empty string gives false.
		/// </summary>
		protected internal override bool GetAsBoolean()
		{
			string text = this.GetAsString();
			if ((text != null ? text.Length : 0) > 0)
				switch (text[0])
				{
					case 'T':
					case 'Y':
					case 't':
					case 'y':
						return true;
				}
			return false;
		}
		
		/// <summary>
		/// Wide strings use WideBytesOf and others BytesOf; SetAsByteArray applies the matching
		/// decoder for the same data type.
		/// </summary>
		protected internal override byte[] GetAsByteArray()
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftWideString)
				return (byte[])(Elrevia.Delphi.System.Unit.WideBytesOf(this.GetAsString()));
			else
				return (byte[])(Elrevia.Delphi.System.Unit.BytesOf(this.GetAsString()));
		}
		
		/// <summary>
		/// These numeric and date getters parse the stored text on every call, so the text must be
		/// in a form the SysUtils parsers accept.
		/// </summary>
		protected internal override Elrevia.Delphi.System.TDateTime GetAsDateTime()
		{
			return Elrevia.Vcl.SysUtils.Unit.StrToDateTime(this.GetAsString());
		}
		
		protected internal override double GetAsFloat()
		{
			return (double)(Elrevia.Vcl.SysUtils.Unit.StrToFloat(this.GetAsString()));
		}
		
		protected internal override int GetAsInteger()
		{
			return Elrevia.Vcl.SysUtils.Unit.StrToInt(this.GetAsString());
		}
		
		protected internal override Elrevia.Vcl.SqlTimSt.TSQLTimeStamp GetAsSqlTimeStamp()
		{
			return ((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.Parse(this.GetAsString())));
		}
		
		protected internal override string GetAsString()
		{
			string text = default;
			if (!this.GetValue(ref text))
				text = "";
			return text;
		}
		
		/// <summary>
		/// One more than Size, or 256 when Size is not positive, doubled for wide strings: Size 20
		/// with ftWideString gives (20 + 1) × 2 = 42.
		/// </summary>
		protected internal override int GetDataSize()
		{
			int size;
			if (this.Size > 0)
				size = this.Size + 1;
			else
				size = 256;
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftWideString)
				size <<= 1;
			return size;
		}
		
		protected internal override int GetDefaultWidth()
		{
			return this.Size;
		}
		
		/// <summary>
		/// An edit mask is applied only to display text; edit text returns the raw string.
		/// </summary>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			if (DisplayText && !string.IsNullOrEmpty(this.EditMaskPtr))
				Text = (string)(Elrevia.Vcl.MaskUtils.Unit.FormatMaskText(this.EditMaskPtr, this.GetAsString()));
			else
				Text = (string)(this.GetAsString());
		}
		
		/// <summary>
		/// Converts any stored object with VarToStr and leaves Value untouched when there is no
		/// data.
		/// </summary>
		protected internal bool GetValue(ref string Value)
		{
			bool found;
			object data = default;
			found = base.GetData(ref data);
			if (found)
				Value = (string)(Elrevia.Vcl.Variants.Unit.VarToStr(data));
			return found;
		}
		
		protected internal override void SetAsBCD([In] Elrevia.Vcl.FMTBcd.TBcd Value)
		{
			this.SetAsString(Value.ToString());
		}
		
		protected internal override void SetAsBoolean(bool Value)
		{
			// Each literal is length-prefixed: the first byte is the character count, and the text
			// is read from the bytes after it with the system default encoding. Index 1 is used
			// for true and 0 for false.
			byte[] literal = BooleanLiteralBytes.Literals[Value ? (int)1 : (int)0];
			this.SetAsString(System.Text.Encoding.Default.GetString(literal, 1, literal[0]));
		}
		
		protected internal override void SetAsByteArray([In] byte[] Value)
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftWideString)
				this.SetAsString(Elrevia.Delphi.System.Unit.WideStringOf(Value));
			else
				this.SetAsString(Elrevia.Delphi.System.Unit.StringOf(Value));
		}
		
		protected internal override void SetAsDateTime(Elrevia.Delphi.System.TDateTime Value)
		{
			this.SetAsString(Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(Value));
		}
		
		protected internal override void SetAsFloat(double Value)
		{
			this.SetAsString(Elrevia.Vcl.SysUtils.Unit.FloatToStr(Value));
		}
		
		protected internal override void SetAsInteger(int Value)
		{
			this.SetAsString(Elrevia.Vcl.SysUtils.Unit.IntToStr(Value));
		}
		
		protected internal override void SetAsSQLTimeStamp([In] Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value)
		{
			string text = default;
			text = Value.ToString(@"");
			this.SetAsString(text);
		}
		
		/// <summary>
		/// Strings longer than Size are cut to their first Size characters, so with Size 20 a
		/// 25-character value keeps characters 1–20. Shorter strings, and null, are stored
		/// unchanged.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if ((Value != null ? Value.Length : 0) <= this.Size)
				base.SetData(Value);
			else
			{
				string truncated;
				truncated = Elrevia.Delphi.System.Unit.Copy(Value, 1, this.Size);
				base.SetData(truncated);
			}
		}
		
		protected internal override void SetVarValue([In] [Elrevia.Vcl.Variants.Variant] object Value)
		{
			this.SetAsString(((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
		}
		
		static TADONETStringField() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
		
		/// <summary>
		/// New string fields default to ftWideString with 20 characters, matching the DefaultValue
		/// on Size.
		/// </summary>
		public TADONETStringField(Component AOwner) : base(AOwner)
		{
			base.SetDataType(Elrevia.Vcl.Db.TFieldType.ftWideString);
			if (this.Size == 0)
				this.Size = (int)20;
		}
		
		/// <summary>
		/// Accepts ftString, ftMemo, and any type from ftFixedChar through ftWideString in enum
		/// order; other values are ignored and the current type stays.
		/// </summary>
		public override void SetFieldType(Elrevia.Vcl.Db.TFieldType Value)
		{
			switch (Value)
			{
				case Elrevia.Vcl.Db.TFieldType.ftString:
				case Elrevia.Vcl.Db.TFieldType.ftMemo:
					break;
				default:
					if (Value < Elrevia.Vcl.Db.TFieldType.ftFixedChar || Value > Elrevia.Vcl.Db.TFieldType.ftWideString)
						return;
					break;
			}
			base.SetDataType(Value);
		}
		
		[Browsable(false)]
		public string Value 
		{
			get
			{
				return this.GetAsString();
			}
			set
			{
				this.SetAsString(value);
			}
		}
		
		[Elrevia.Vcl.MaskUtils.TEditMask]
		[Browsable(true)]
		public string EditMask 
		{
			[return: Elrevia.Vcl.MaskUtils.TEditMask]
			get
			{
				return base.EditMask;
			}
			[param: Elrevia.Vcl.MaskUtils.TEditMask]
			set
			{
				base.EditMask = value;
			}
		}
		
		[DefaultValue(20)]
		[Browsable(true)]
		public int Size 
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
	}

	/// <summary>
	/// Carries no instance data; the struct exists only to hold the static Literals table used by
	/// TADONETStringField.SetAsBoolean.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, Size=1)]
	internal struct BooleanLiteralBytes
	{
		internal static byte[][] Literals;
		
		static BooleanLiteralBytes() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
			unchecked
			{
				Literals = new byte[][]{new byte[]{(byte)(1), (byte)(70)}, new byte[]{(byte)(1), (byte)(84)}};
			}
		}
	}

	public partial class TADONETFloatField : Elrevia.Vcl.ADONETDb.TADONETNumericField
	{
		/// <summary>
		/// Set only through the currency property; PropertyChanged is raised only when the value
		/// actually changes.
		/// </summary>
		internal bool useCurrency;
		/// <summary>
		/// Derived by UpdateRangeFlag from the two bounds and never set directly; it gates the
		/// range checks in SetAsBCD and SetAsDecimal.
		/// </summary>
		internal bool hasRange;
		internal int precisionDigits;
		internal decimal minimumValue;
		internal decimal maximumValue;	
		
		internal void SetCurrency(bool value)
		{
			if (this.useCurrency != value)
			{
				this.useCurrency = value;
				base.PropertyChanged(false);
			}
		}

		internal void SetMaxValue(decimal value)
		{
			this.maximumValue = value;
			this.UpdateRangeFlag();
		}
		
		internal void SetMinValue(decimal value)
		{
			this.minimumValue = value;
			this.UpdateRangeFlag();
		}
		
		/// <summary>
		/// Clamped to 1..64, so 0 becomes 1 and 100 becomes 64. Until this is called
		/// precisionDigits stays 0, and GetDefaultWidth falls back to the base width.
		/// </summary>
		internal void SetPrecision(int value)
		{
			if (value < 1)
				value = (int)1;
			if (value > 64)
				value = (int)64;
			if (this.precisionDigits != value)
			{
				this.precisionDigits = value;
				base.PropertyChanged(false);
			}
		}
		
		/// <summary>
		/// Range checking is on unless both bounds are zero: min 0 and max 100 turn it on, and
		/// setting both back to 0 turns it off.
		/// </summary>
		internal void UpdateRangeFlag()
		{
			if (this.minimumValue == 0.0M && this.maximumValue == 0.0M)
				this.hasRange = false;
			else
				this.hasRange = true;
		}
		
		/// <summary>
		/// Converts whichever representation was stored (BCD, double, Currency or another type) to
		/// a TBcd; no data gives an empty BCD.
		/// </summary>
		protected internal override Elrevia.Vcl.FMTBcd.TBcd GetAsBCD()
		{
			Elrevia.Vcl.FMTBcd.TBcd bcd = default;
			object value = default;
			bcd.__Initialize__();
			if (!base.GetData(ref value))
			{
				bcd = Elrevia.Vcl.FMTBcd.TBcd.Empty();
				bcd.CloneDigits();
			}
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
			{
				bcd = (Elrevia.Vcl.FMTBcd.TBcd)(value);
				bcd.CloneDigits();
			}
			else if (value is System.Double)
			{
				bcd = (Elrevia.Vcl.FMTBcd.TBcd)((System.Double)(value));
				bcd.CloneDigits();
			}
			else if (value is Elrevia.Delphi.System.Currency)
			{
				bcd = (Elrevia.Vcl.FMTBcd.TBcd)((Elrevia.Delphi.System.Currency)(value));
				bcd.CloneDigits();
			}
			else
			{
				bcd = Elrevia.Vcl.FMTBcd.TBcd.op_Implicit(value);
				bcd.CloneDigits();
			}
			return bcd;
		}
		
		/// <summary>
		/// ftFloat and ftCurrency give an 8-byte double; BCD types give the serialized TBcd.
		/// SetAsByteArray reads these back by length.
		/// </summary>
		protected internal override byte[] GetAsByteArray()
		{
			if (this.DataType == Elrevia.Vcl.Db.TFieldType.ftFloat || this.DataType == Elrevia.Vcl.Db.TFieldType.ftCurrency)
				return System.BitConverter.GetBytes(this.GetAsFloat());
			else
				return (byte[])(Elrevia.Vcl.FMTBcd.TBcd.ToBytes(this.GetAsBCD()));
		}
		
		/// <summary>
		/// Types not matched here, such as the decimal that SetAsDecimal stores, fall through to
		/// GetAsDecimal.
		/// </summary>
		protected internal override Elrevia.Delphi.System.Currency GetAsCurrency()
		{
			object value = default;
			if (!base.GetData(ref value))
				return (Elrevia.Delphi.System.Currency)0;
			else if (value is Elrevia.Delphi.System.Currency)
				return (Elrevia.Delphi.System.Currency)value;
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
				return (Elrevia.Delphi.System.Currency)((Elrevia.Vcl.FMTBcd.TBcd)(value));
			else if (value is double)
				return (Elrevia.Delphi.System.Currency)((double)(value));
			return (Elrevia.Delphi.System.Currency)(this.GetAsDecimal());
		}
		
		/// <summary>
		/// Stored BCD values are converted by printing them and parsing the text with
		/// decimal.Parse.
		/// </summary>
		protected internal decimal GetAsDecimal()
		{
			object value = default;
			Elrevia.Vcl.FMTBcd.TBcd bcd = default;
			bcd.__Initialize__();
			if (!base.GetData(ref value))
				return 0.0M;
			else if (value is System.Decimal)
				return (decimal)((System.Decimal)(value));
			else if (value is Elrevia.Delphi.System.Currency)
				return (decimal)((Elrevia.Delphi.System.Currency)(value));
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
			{
				bcd = (Elrevia.Vcl.FMTBcd.TBcd)(value);
				bcd.CloneDigits();
				return decimal.Parse(bcd.ToString());
			}
			else
				return System.Convert.ToDecimal(value);
		}
		
		protected internal override double GetAsFloat()
		{
			object value = default;
			if (!base.GetData(ref value))
				return 0;
			else if (value is double)
				return (double)(((double)(value)));
			else if (value is Elrevia.Delphi.System.Currency)
				return (double)((Elrevia.Delphi.System.Currency)(value));
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
				return (double)((Elrevia.Vcl.FMTBcd.TBcd)(value));
			else
				return System.Convert.ToDouble(value);
		}
		
		/// <summary>
		/// Currency is rounded, and BCD is rounded through AsCurrency, which reads the value again.
		/// Other types use Convert.ToInt32, which rounds halves to even, so a stored 2.5m gives 2.
		/// </summary>
		protected internal override int GetAsInteger()
		{
			object value = default;
			if (!base.GetData(ref value))
				return 0;
			else if (value is Elrevia.Delphi.System.Currency)
				return (int)(Elrevia.Delphi.System.Currency.op_Round((Elrevia.Delphi.System.Currency)(value)));
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
				return (int)(Elrevia.Delphi.System.Currency.op_Round(this.AsCurrency));
			else
				return System.Convert.ToInt32(value);
		}
		
		protected internal override string GetAsString()
		{
			object value = default;
			Elrevia.Vcl.FMTBcd.TBcd bcd = default;
			bcd.__Initialize__();
			if (!base.GetData(ref value))
				return "";
			else if (value is Elrevia.Vcl.FMTBcd.TBcd)
			{
				bcd = (Elrevia.Vcl.FMTBcd.TBcd)(value);
				bcd.CloneDigits();
				return (string)(bcd.ToString());
			}
			else
				return Elrevia.Vcl.Variants.Unit.VarToStr(value);
		}
		
		/// <summary>
		/// BCD types take 2 + Precision / 2 with integer division, so Precision 15 gives 2 + 7 = 9;
		/// Precision 0 gives 34. Float and currency take 8.
		/// </summary>
		protected internal override int GetDataSize()
		{
			Elrevia.Vcl.Db.TFieldType fieldType = this.DataType;
			if (fieldType == Elrevia.Vcl.Db.TFieldType.ftBCD || fieldType == Elrevia.Vcl.Db.TFieldType.ftFMTBcd)
				if (this.Precision > 0)
					return (int)(2 + this.Precision / 2);
				else
					return (int)34;
			else
				return (int)8;
		}
		
		/// <summary>
		/// One extra column beyond the digit count, so Precision 15 gives width 16.
		/// </summary>
		protected internal override int GetDefaultWidth()
		{
			if (this.precisionDigits > 0)
				return this.precisionDigits + 1;
			else
				return base.GetDefaultWidth();
		}
		
		/// <summary>
		/// For BCD types an overflow is raised when Precision is set and the significant digits
		/// exceed it, or, independently, when the scale exceeds Size: with Precision 5, 123456 has
		/// 6 digits and overflows. With a range active the value is stored as a checked decimal;
		/// without one the TBcd is stored unchanged.
		/// </summary>
		protected internal override void SetAsBCD([In] Elrevia.Vcl.FMTBcd.TBcd Value)
		{
			decimal number;
			Elrevia.Vcl.Db.TFieldType fieldType = this.DataType;
			if (fieldType == Elrevia.Vcl.Db.TFieldType.ftBCD || fieldType == Elrevia.Vcl.Db.TFieldType.ftFMTBcd)
				if (this.Precision > 0 && Value.SignificantDigits() > this.Precision || Value.Scale() > base.Size)
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SBcdOverflow, this);
			if (this.hasRange)
			{
				number = decimal.Parse(Value.ToString());
				if (number < this.minimumValue || number > this.maximumValue)
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SFieldRangeError, new object[]{number, this.DisplayName, this.minimumValue, this.maximumValue}, (System.ComponentModel.Component)null);
				base.SetData(number);
			}
			else
				base.SetData(Value);
		}
		
		/// <summary>
		/// 8 bytes are read as a double and 34 bytes, the BCD size GetDataSize reports when
		/// Precision is 0, as a TBcd; every other length is an error.
		/// </summary>
		protected internal override void SetAsByteArray([In] byte[] Value)
		{
			int length = Value != null ? Value.Length : 0;
			if (length == 8) 
			{
				this.SetAsFloat(System.BitConverter.ToDouble(Value, 0));
				return;
			}
			if (length == 34) 
			{
				this.SetAsBCD(Elrevia.Vcl.FMTBcd.TBcd.FromBytes(Value));
				return;
			}
			Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SInvalidVarByteArray, new object[]{this.DisplayName}, (System.ComponentModel.Component)null);
		}
		
		/// <summary>
		/// Currency, float and integer setters all funnel into SetAsDecimal so they share one range
		/// check. new decimal(double) keeps at most 15 significant digits.
		/// </summary>
		protected internal override void SetAsCurrency(Elrevia.Delphi.System.Currency Value)
		{
			this.SetAsDecimal(((decimal)(Value)));
		}
		
		/// <summary>
		/// The range check runs first. BCD types are then rounded to Size decimal places with
		/// decimal.Round, which rounds halves to even: with Size 2, 1.005 becomes 1.00 and 1.015
		/// becomes 1.02. Size must be within 0..28 or decimal.Round throws.
		/// </summary>
		protected internal void SetAsDecimal(decimal Value)
		{
			object[] args;
			if (this.hasRange)
				if (Value < this.minimumValue || Value > this.maximumValue)
				{
					args = new object[]{Value, this.DisplayName, this.minimumValue, this.maximumValue};
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SFieldRangeError, args, (System.ComponentModel.Component)null);
				}
			Elrevia.Vcl.Db.TFieldType fieldType = this.DataType;
			if (fieldType == Elrevia.Vcl.Db.TFieldType.ftBCD || fieldType == Elrevia.Vcl.Db.TFieldType.ftFMTBcd)
				base.SetData(decimal.Round(Value, base.Size));
			else
				base.SetData(Value);
		}
		
		protected internal override void SetAsFloat(double Value)
		{
			this.SetAsDecimal(new decimal(Value));
		}
		
		protected internal override void SetAsInteger(int Value)
		{
			this.SetAsDecimal(new decimal(Value));
		}
		
		/// <summary>
		/// Empty input clears the field; anything else is parsed with decimal.Parse using the
		/// current culture and then passes through the range and rounding rules.
		/// </summary>
		protected internal override void SetAsString([In] string Value)
		{
			if (string.IsNullOrEmpty(Value))
				base.Clear();
			else
				this.SetAsDecimal(decimal.Parse(Value));
		}
		
		/// <summary>
		/// Variants are converted to a string first, so they take the same parse path as
		/// SetAsString.
		/// </summary>
		protected internal override void SetVarValue([In] [Elrevia.Vcl.Variants.Variant] object Value)
		{
			this.SetAsString(((Elrevia.Vcl.Variants.VariantHelper.op_Implicit(Value))));
		}
		
		/// <summary>
		/// Accepts any type from ftFloat through ftBCD in enum order, plus ftFMTBcd; other values
		/// are ignored.
		/// </summary>
		public override void SetFieldType(Elrevia.Vcl.Db.TFieldType Value)
		{
			if (Value >= Elrevia.Vcl.Db.TFieldType.ftFloat)
				if (Value <= Elrevia.Vcl.Db.TFieldType.ftBCD || Value == Elrevia.Vcl.Db.TFieldType.ftFMTBcd)
					base.SetDataType(Value);
		}
		
		/// <summary>
		/// Adds the decimal separator to the characters the base numeric field accepts, so typing
		/// the separator is allowed even when the base rejects it.
		/// </summary>
		public override bool IsValidChar(char InputChar)
		{
			bool result = base.IsValidChar(InputChar);
			if (!result)
				result = Elrevia.Delphi.System.Unit.Pos(InputChar.ToString(), Elrevia.Vcl.SysUtils.Unit.DecimalSeparator) > 0;
			return result;
		}
		
		[Browsable(false)]
		public decimal Value 
		{
			get
			{
				return this.GetAsDecimal();
			}
			set
			{
				this.SetAsDecimal(value);
			}
		}
		
		[DefaultValue((Int16)0)]
		[Browsable(true)]
		public bool currency 
		{
			get
			{
				return this.useCurrency;
			}
			set
			{
				this.SetCurrency(value);
			}
		}
		
		[Browsable(true)]
		public decimal MaxValue 
		{
			get
			{
				return this.maximumValue;
			}
			set
			{
				this.SetMaxValue(value);
			}
		}
		
		[Browsable(true)]
		public decimal MinValue 
		{
			get
			{
				return this.minimumValue;
			}
			set
			{
				this.SetMinValue(value);
			}
		}
		
		[DefaultValue(15)]
		[Browsable(true)]
		public int Precision 
		{
			get
			{
				return this.precisionDigits;
			}
			set
			{
				this.SetPrecision(value);
			}
		}
		
		static TADONETFloatField() 
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ADONETDb.Unit).TypeHandle);
		}
	}
}
