/*
 * Holds a raw byte value in the record buffer and exposes it as a byte array, a string or a
 * variant. Strings are converted with BytesOf and StringOf. SetAsString pads or truncates the
 * bytes to Size before passing them to SetAsByteArray, and SetText always fails. The nested
 * factory refuses a size of 0, creates instances, and is the parent that the bytes-field factory
 * links to.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Unit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.Db {
  public partial class TBinaryField : TField {
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class BinaryFieldFactory : TField.FieldClass {
      public BinaryFieldFactory() {
        this.FInstanceTypeHandle = typeof(TBinaryField).TypeHandle;
        // Links to the general field factory, matching the TField base class.
        this.FClassParent = TField.FieldClass.Instance;
      }

      public static BinaryFieldFactory Instance;
      static BinaryFieldFactory() {
        Instance = new TBinaryField.BinaryFieldFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBinaryField).TypeHandle);
      }

      protected internal override void CheckTypeSize(int Value) {
        // A size of 0 raises SInvalidFieldSize; any other value passes.
        if (Value == 0) {
          Unit.DatabaseError(
            Elrevia.Delphi.System.Unit.ResStringConst(
              typeof(Elrevia.Vcl.DBConsts.Unit),
              "Elrevia.Vcl.DBConsts:SInvalidFieldSize")
            , null);
        }
      }

      public override object CreateField(Component AOwner) {
        return new TBinaryField(AOwner);
      }
    }

    protected internal override void CopyData(
      IntPtr Source,
      IntPtr Dest) {
      {
        int scope3;
        int endscope3;
        endscope3 = this.DataSize - 1;
        // Copies DataSize bytes one at a time, so each subclass sets the amount through its
        // GetDataSize.
        for (scope3 = 0; scope3 <= endscope3; scope3++) {
          Marshal.WriteByte(Dest, scope3, Marshal.ReadByte(Source, scope3));
        }
      }
    }

    protected internal override string GetAsString() {
      var _ = this.GetAsByteArray();
      // A null or empty array gives "" rather than calling StringOf.
      if ((_ != null ? _.Length : 0) == 0) {
        return "";
      }
      else {
        return Elrevia.Delphi.System.Unit.StringOf(_);
      }

    }

    protected internal override void GetText(
          ref string Text,
          bool DisplayText) {
      // The base call is non-virtual, so it runs the inherited GetAsString, not the override
      // above.
      Text = base.GetAsString();
    }

    [return: Elrevia.Vcl.Variants.Variant]
    protected internal override object GetAsVariant() {
      object result;
      result = VariantHelper.op_Implicit(this.GetAsByteArray());
      return result;
    }

    protected internal override void SetAsString(string Value) {
      if (Elrevia.Delphi.System.Unit.CompareString(Value, "") == 0) {
        this.Clear();
        return;
      }
      var vAny = Elrevia.Delphi.System.Unit.BytesOf(Value);
      // Byte arrays of exactly Size bytes are passed on unchanged; other lengths are resized
      // first.
      if ((vAny != null ? vAny.Length : 0) != this.Size) {
        {
          var scope4 = vAny;
          int lenscope4;
          byte[] ascope4;
          int length = this.Size;
          if ((object)scope4 == null) {
            lenscope4 = 0;
          }
          else {
            lenscope4 = scope4.Length;
          }
          if (length < 0) {
            length = 0;
          }
          // With Size 16, the text "abc" keeps its 3 bytes followed by 13 zero bytes, and a
          // 20-byte string is cut to 16.
          vAny = new byte[length];
          ascope4 = vAny;
          if (this.Size > 0 && scope4 != null) {
            int jendscope4;
            if ((jendscope4 = lenscope4) > this.Size) {
              jendscope4 = this.Size;
            }
            if (jendscope4 > 0) {
              System.Array.Copy(scope4, ascope4, jendscope4);
            }
          }
        }
      }
      this.SetAsByteArray(vAny);
    }

    protected internal override void SetText(string Value) {
      // Text assignment is refused for binary fields.
      throw AccessError("Text");
    }

    protected internal override void SetVarValue(
          [Elrevia.Vcl.Variants.Variant] object Value) {
      // Only array variants are accepted; anything else raises SInvalidVarByteArray naming the
      // field.
      if (Elrevia.Vcl.Variants.Unit.VarIsArray(Value)) {
        this.SetAsByteArray(Value as byte[]);
      }
      else {
        Unit.DatabaseErrorFmt(
          Elrevia.Delphi.System.Unit.ResStringConst(
            typeof(Elrevia.Vcl.DBConsts.Unit),
            "Elrevia.Vcl.DBConsts:SInvalidVarByteArray"),
          new object[]{ this.DisplayName }
          , null);
      }
    }

    public TBinaryField(Component AOwner)
      : base(AOwner) {
    }

    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.DefaultValue(((int)16))]
    public new int Size {
      get {
        return base.Size;
      }
      set {
        base.Size = value;
      }
    }

    static TBinaryField() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
