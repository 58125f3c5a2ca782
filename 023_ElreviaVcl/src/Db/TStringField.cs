/*
 * Implements a text field whose value is stored as bytes followed by one zero byte. Each typed
 * getter reads the text through GetAsString and parses it. Each typed setter turns its value into
 * text and stores it through SetAsString, which can pass the text through DataSet.Translate first.
 * Size starts at 20 when unset, and the data size is Size + 1.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.MaskUtils;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.SysConst;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using System;
using System.ComponentModel;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
  public partial class TStringField : TField
  {
    protected internal override TBcd GetAsBCD()
    {
      TBcd bcd = new TBcd();
      bcd.__Initialize__();
      bcd = TBcd.Parse(this.GetAsString());
      bcd.CloneDigits();
      return bcd;
    }

    protected internal override bool GetAsBoolean()
    {
      string asString = this.GetAsString();
      if ((asString != null ? asString.Length : 0) > 0)
      {
        // Only the first character decides: text starting with T, t, Y or y is true, and anything
        // else, including empty text, is false. Example: "yes" gives true, "1" gives false.
        switch (asString[0])
        {
          case 'T':
          case 'Y':
          case 't':
          case 'y':
            return true;
        }
      }
      return false;
    }

    protected internal override Elrevia.Delphi.System.TDateTime GetAsDateTime() => Elrevia.Vcl.SysUtils.Unit.StrToDateTime(this.GetAsString());

    protected internal override double GetAsFloat() => Elrevia.Vcl.SysUtils.Unit.StrToFloat(this.GetAsString());

    protected internal override int GetAsInteger() => Elrevia.Vcl.SysUtils.Unit.StrToInt(this.GetAsString());

    protected internal override TSQLTimeStamp GetAsSqlTimeStamp() => TSQLTimeStamp.Parse(this.GetAsString());

    protected internal override string GetAsString()
    {
      string s = null;
      // A field with no value reads as empty text here, but as Null through GetAsVariant.
      if (!this.GetValue(ref s))
        s = "";
      return s;
    }

    [return: Variant]
    protected internal override object GetAsVariant()
    {
      object result;
      string s = null;
      if (this.GetValue(ref s))
      {
        result = VariantHelper.op_Implicit(s);
      }
      else
      {
        result = Elrevia.Vcl.Variants.Unit.Null();
      }
      return result;
    }

    /// <summary>
    /// Example: the default Size of 20 gives a data size of 21.
    /// </summary>
    protected internal override int GetDataSize() => this.Size + 1;

    protected internal override int GetDefaultWidth() => this.Size;

    protected internal override void GetText(ref string Text, bool DisplayText)
    {
      // The edit mask is applied only for display text, and only when one is set.
      if (DisplayText && Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(this.EditMaskPtr, "") != 0)
        Text = Elrevia.Vcl.MaskUtils.Unit.FormatMaskText(this.EditMaskPtr, this.GetAsString());
      else
        Text = this.GetAsString();
    }

    protected internal override void SetAsBCD([In] TBcd Value) => this.SetAsString(Value.ToString());

    protected internal override void SetAsBoolean(bool Value) => this.SetAsString(Elrevia.Delphi.System.Unit.__n433a4fb8f6cf7cb9320e9275(Unit.ByteRows[Value ? 1 : 0]));

    protected internal override void SetAsDateTime(Elrevia.Delphi.System.TDateTime Value) => this.SetAsString(Elrevia.Vcl.SysUtils.Unit.DateTimeToStr(Value));

    protected internal override void SetAsFloat(double Value) => this.SetAsString(Elrevia.Vcl.SysUtils.Unit.FloatToStr(Value));

    protected internal override void SetAsInteger(int Value) => this.SetAsString(Elrevia.Vcl.SysUtils.Unit.IntToStr(Value));

    protected internal override void SetAsSQLTimeStamp([In] TSQLTimeStamp Value) => this.SetAsString(Value.ToString(""));

    protected internal override void SetAsString([In] string Value)
    {
      string empty = string.Empty;
      int size = this.Size;
      string text = size <= empty.Length ? empty.Substring(0, size) : empty.PadRight(size);
      // With Transliterate on, DataSet.Translate fills text from Value; otherwise Value is stored
      // unchanged.
      if (this.Transliterate)
        this.DataSet.Translate(Value, ref text, true);
      else
        text = Value;
      byte[] source = Elrevia.Delphi.System.Unit.BytesOf(text);
      // The buffer is one byte longer than the encoded text, so its last byte stays zero.
      byte[] buffer = new byte[(source != null ? source.Length : 0) + 1];
      if (source != null && source.Length > 0)
        Array.Copy((Array) source, (Array) buffer, source.Length);
      // The bytes reach SetData through unmanaged memory, and the finally releases that memory
      // even if SetData throws.
      IntPtr data = Marshal.AllocHGlobal(buffer.Length);
      Marshal.Copy(buffer, 0, data, buffer.Length);
      try
      {
        this.SetData(data, true);
      }
      finally
      {
        Marshal.FreeHGlobal(data);
      }
    }

    protected internal override void SetVarValue([In, Variant] object Value) => this.SetAsString(VariantHelper.op_Implicit(Value));

    public TStringField(Component AOwner)
      : base(AOwner)
    {
      this.SetDataType(TFieldType.ftString);
      // When Size is still 0, ej gets 20, the same number given as the DefaultValue of Size.
      if (this.Size == 0)
        this.ej = 20;
      this.Transliterate = true;
    }

    public override bool IsValidChar(char InputChar)
    {
      bool valid = base.IsValidChar(InputChar);
      // In a Far East locale, characters above U+00FF are accepted even when the base check
      // rejects them.
      if (!valid && Elrevia.Vcl.SysUtils.Unit.SysLocale.FarEast)
        valid = InputChar > '\x00FF';
      return valid;
    }

    [Browsable(false)]
    public string Value
    {
      get => this.GetAsString();
      [param: In] set => this.SetAsString(value);
    }

    [TEditMask]
    [Browsable(true)]
    public new string EditMask
    {
      [return: TEditMask] get => base.EditMask;
      [param: In, TEditMask] set => base.EditMask = value;
    }

    [Browsable(true)]
    [DefaultValue((short) 0)]
    public bool FixedChar
    {
      get => this.a;
      set => this.a = value;
    }

    [Browsable(true)]
    [DefaultValue(20)]
    public new int Size
    {
      get => base.Size;
      set => base.Size = value;
    }

    [Browsable(true)]
    [DefaultValue((short) -1)]
    public bool Transliterate
    {
      get => this.b;
      set => this.b = value;
    }

    static TStringField() => RuntimeHelpers.RunClassConstructor(typeof (global::Elrevia.Vcl.Db.Unit).TypeHandle);

    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class StringFieldFactory : TField.FieldClass
    {
      public StringFieldFactory()
      {
        this.FInstanceTypeHandle = typeof (TStringField).TypeHandle;
        this.FClassParent = TField.FieldClass.Instance;
      }

      public static StringFieldFactory nn;
      static StringFieldFactory()
      {
        // Creates the shared factory instance and ensures TStringField's static setup has run.
        TStringField.StringFieldFactory.nn = new TStringField.StringFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof (TStringField).TypeHandle);
      }

      protected internal override void CheckTypeSize(int Value)
      {
        // Negative sizes are reported as SInvalidFieldSize, while a size of 0 passes.
        if (Value < 0)
          Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof (DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidFieldSize"), null);
      }

      public override object CreateField(Component AOwner) => (object) new TStringField(AOwner);
    }
  }
}
