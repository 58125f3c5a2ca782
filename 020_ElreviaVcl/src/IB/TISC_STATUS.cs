/*
 * Owns an unmanaged buffer of 20 pointer-sized slots. The constructor allocates it, Dispose
 * releases it once, and StatusVector exposes its address. The static and instance helpers forward
 * class-metadata queries to TObjectHelper.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.IB
{
  internal partial class TISC_STATUS : IDisposable
  {
    /// <summary>
    /// Address of the unmanaged slots, 20 * 8 = 160 bytes in a 64-bit process. The field keeps its
    /// value after Dispose, so callers must not use the address once Disposed_ is true.
    /// </summary>
    internal IntPtr StatusBuffer;
    protected internal bool Disposed_;
    
    public unsafe TISC_STATUS() => StatusBuffer = Marshal.AllocHGlobal(20 * sizeof (IntPtr));
    
    public virtual void Dispose()
    {
      // The flag turns a second Dispose into a no-op, so the same memory is not freed twice.
      if (!Disposed_)
      {
        Marshal.FreeHGlobal(StatusBuffer);
        Disposed_ = true;
      }
    }
    
    [Browsable(false)]
    public IntPtr StatusVector => StatusBuffer;
    
    public void Free() => TObjectHelper.Free(this);
    
    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() => TObjectHelper.ClassType(this);
    
    /// <summary>
    /// The static forwarders cast the Self reference to ClassReference, so they can be called
    /// without an instance.
    /// </summary>
    public static string ClassName(TISCStatusSelf Self) => TObjectHelper.ClassName((ClassReference) Self);
    
    public static bool ClassNameIs(TISCStatusSelf Self, [In] string Name) => TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    
    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(TISCStatusSelf Self) => TObjectHelper.ClassParent((ClassReference) Self);
    
    public static System.Type ClassInfo(TISCStatusSelf Self) => TObjectHelper.ClassInfo((ClassReference) Self);
    
    public static bool InheritsFrom(TISCStatusSelf Self, ClassReference AClass) => TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    
    public static System.Reflection.MemberInfo MethodAddress(TISCStatusSelf Self, [In] string AName) => TObjectHelper.MethodAddress((ClassReference) Self, AName);
    
    public static string MethodName(TISCStatusSelf Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName((ClassReference) Self, ACode);
    
    public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
    
    public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
  }
}
