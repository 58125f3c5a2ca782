/*
 * A name-and-value pair with an IncludeInDelta flag. Auto layout leaves the field order to the
 * runtime.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Db {
  [StructLayout(LayoutKind.Auto)]
  public struct TPacketAttribute {
    public string Name;
    public object Value;
    public bool IncludeInDelta;

    static TPacketAttribute() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
