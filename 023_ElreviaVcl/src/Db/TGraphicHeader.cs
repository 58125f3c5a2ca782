/*
 * Holds a count, a type code and a size. With Auto layout the runtime chooses the field order, so
 * no fixed byte layout applies.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Db {
  [StructLayout(LayoutKind.Auto)]
  internal struct TGraphicHeader {
    public ushort Count;
    public ushort HType;
    public int Size;

    static TGraphicHeader() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
