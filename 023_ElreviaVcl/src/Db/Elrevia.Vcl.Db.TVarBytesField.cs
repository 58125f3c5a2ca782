/*
 * A variable-length byte field whose record storage is Size plus 2 bytes and whose byte-array
 * length is tracked in FDataLength. SetAsByteArray records that length. GetAsByteArray then reads
 * that many bytes back through a temporary unmanaged buffer, or returns an empty array when there
 * is no data. New instances are typed ftVarBytes with Size 16.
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
  public partial class TVarBytesField : TBytesField {
    protected internal override int GetDataSize() {
      int result;
      // Two bytes beyond Size are reserved, so Size 16 gives 18 bytes of storage.
      result = this.Size + 2;
      return result;
    }

    protected internal override void SetAsByteArray(byte[] Value) {
      int lenValue;
      // FDataLength is recorded before either write path runs, and GetAsByteArray later reads back
      // exactly that many bytes.
      this.FDataLength = lenValue = (Value != null ? Value.Length : 0);
      // An array exactly DataSize long is copied into unmanaged memory and passed to SetData with
      // true. Arrays of any other length go to the inherited setter.
      if (lenValue == this.DataSize) {
        var P = Marshal.AllocHGlobal(this.DataSize);
        try {
          Marshal.Copy(Value, 0, P, this.DataSize);
          this.SetData(P, true);
        }
        finally {
          Marshal.FreeHGlobal(P);
        }
      }
      else {
        base.SetAsByteArray(Value);
      }
    }

    protected internal override byte[] GetAsByteArray() {
      byte[] Result = default;
      // The buffer is sized to DataSize and freed in finally whether or not data was found.
      var P = Marshal.AllocHGlobal(this.DataSize);
      try {
        if (this.GetData(P, false)) {
          {
            var scope1 = Result;
            int lenscope1;
            byte[] ascope1;
            int length = this.FDataLength;
            if ((object)scope1 == null) {
              lenscope1 = 0;
            }
            else {
              lenscope1 = scope1.Length;
            }
            if (length < 0) {
              length = 0;
            }
            // The result is sized to FDataLength, so if the last array set was 5 bytes, 5 bytes
            // come back.
            Result = new byte[length];
            ascope1 = Result;
            if (this.FDataLength > 0 && scope1 != null) {
              int jendscope1;
              if ((jendscope1 = lenscope1) > this.FDataLength) {
                jendscope1 = this.FDataLength;
              }
              if (jendscope1 > 0) {
                System.Array.Copy(scope1, ascope1, jendscope1);
              }
            }
          }
          // Copies from the start of the buffer.
          Marshal.Copy(P, Result, 0, this.FDataLength);
        }
        else {
          {
            var scope2 = Result;
            byte[] ascope2;
            // With no data, an empty array is returned rather than null.
            Result = new byte[0];
            ascope2 = Result;
            if (scope2 != null) {
              int jendscope2;
              if ((jendscope2 = scope2.Length) > 0) {
                jendscope2 = 0;
              }
              if (jendscope2 > 0) {
                System.Array.Copy(scope2, ascope2, jendscope2);
              }
            }
          }
        }
      }
      finally {
        Marshal.FreeHGlobal(P);
      }
      return Result;
    }

    public TVarBytesField(Component AOwner)
      : base(AOwner) {
      this.SetDataType(TFieldType.ftVarBytes);
      this.Size = 16;
    }

    static TVarBytesField() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class VarBytesFieldFactory : TBytesField.BytesFieldFactory {
      public VarBytesFieldFactory() {
        this.FInstanceTypeHandle = typeof(TVarBytesField).TypeHandle;
        // Links to the bytes-field factory, matching the TBytesField base class.
        this.FClassParent = TBytesField.BytesFieldFactory.Instance;
      }

      public static VarBytesFieldFactory Instance;
      static VarBytesFieldFactory() {
        Instance = new TVarBytesField.VarBytesFieldFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVarBytesField).TypeHandle);
      }

      public override object CreateField(Component AOwner) {
        return new TVarBytesField(AOwner);
      }
    }
  }
}
