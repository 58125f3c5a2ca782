/*
 * An 8-byte explicit-layout union in which Date, Time and DateTime all start at offset 0. Writing
 * one field overwrites the others, and Date and Time share the same first four bytes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.Db {
  [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
  public struct TDateTimeRec {
    [FieldOffset(0)]
    public int Date;
    [FieldOffset(0)]
    public int Time;
    [FieldOffset(0)]
    public double DateTime;

    static TDateTimeRec() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
