/*
 * A fixed-length byte field whose record storage is exactly Size bytes; new instances are typed
 * ftBytes with Size 16. Its factory chains to the binary-field factory and creates instances.
 */
using System;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
using Unit = Elrevia.Vcl.Db.Unit;

namespace Elrevia.Vcl.Db {

  public partial class TBytesField : TBinaryField {
    protected internal override int GetDataSize() {
      int result;
      // No length prefix is kept, so Size 16 takes 16 bytes, unlike the Size + 2 used by
      // TVarBytesField.
      result = this.Size;
      return result;
    }

    public TBytesField(Component AOwner)
      : base(AOwner) {
      this.SetDataType(TFieldType.ftBytes);
      this.Size = 16;
    }

    static TBytesField() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class BytesFieldFactory : TBinaryField.BinaryFieldFactory {
      public BytesFieldFactory() {
        this.FInstanceTypeHandle = typeof(TBytesField).TypeHandle;
        // Links to the binary-field factory, matching the TBinaryField base class.
        this.FClassParent = TBinaryField.BinaryFieldFactory.Instance;
      }

      public static BytesFieldFactory Instance;
      static BytesFieldFactory() {
        Instance = new TBytesField.BytesFieldFactory();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBytesField).TypeHandle);
      }

      public override object CreateField(Component AOwner) {
        return new TBytesField(AOwner);
      }
    }
  }
}
