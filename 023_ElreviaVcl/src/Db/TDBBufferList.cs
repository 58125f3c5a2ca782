/*
 * Tracks unmanaged memory blocks so they can be released together. Each allocation or string
 * conversion goes through Marshal, and the returned pointer is appended to an internal TList
 * before it is handed back. FreeHGlobal releases one block early and drops it from the list.
 * Dispose, guarded by Disposed_, releases every block still listed and then the list itself, so
 * callers only need to free blocks they want gone sooner.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  public partial class TDBBufferList : IDisposable {
    internal TList buffers;
    protected internal bool Disposed_;

    /// <summary>
    /// The blocks are freed before the list because their pointers are read from it. The ref
    /// variable is copied back so that buffers reflects whatever FreeAndNil left in it.
    /// </summary>
    protected void FreeList() {
      if (buffers != null) {
        // Example: after AllocHGlobal(16), AllocHGlobal(32) and FreeHGlobal on the first pointer,
        // only the second pointer is listed, so this loop frees exactly one block.
        for (int index = 0; index < buffers.Count; index++) {
          System.Runtime.InteropServices.Marshal.FreeHGlobal((IntPtr) buffers.get_Items(index));
        }
        object listObject = buffers as object;
        Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref listObject);
        buffers = listObject as TList;
      }
    }

    public TDBBufferList() {
      buffers = new TList();
    }

    public virtual void Dispose() {
      if (!Disposed_) {
        FreeList();
        GC.SuppressFinalize(this);
        Disposed_ = true;
      }
    }

    public IntPtr AllocHGlobal(int Size) {
      IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(Size);
      buffers.Add(buffer);
      return buffer;
    }

    /// <summary>
    /// The block is freed first and then removed from the list by value, so Dispose will not free
    /// it a second time.
    /// </summary>
    public void FreeHGlobal(IntPtr Ptr) {
      System.Runtime.InteropServices.Marshal.FreeHGlobal(Ptr);
      buffers.Remove(Ptr);
    }

    /// <summary>
    /// Copies the string into a new unmanaged buffer as ANSI bytes. Like every allocator here, it
    /// lists the pointer so that Dispose frees it.
    /// </summary>
    public IntPtr StringToHGlobalAnsi(string S) {
      IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(S);
      buffers.Add(buffer);
      return buffer;
    }

    /// <summary>
    /// Auto uses the platform's default character width, while Uni always copies UTF-16 characters.
    /// </summary>
    public IntPtr StringToHGlobalAuto(string S) {
      IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(S);
      buffers.Add(buffer);
      return buffer;
    }

    public IntPtr StringToHGlobalUni(string S) {
      IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(S);
      buffers.Add(buffer);
      return buffer;
    }

    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(BufferListClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName((ClassReference) Self);
    }

    public static bool ClassNameIs(BufferListClassRef Self, [In] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    }

    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(BufferListClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent((ClassReference) Self);
    }

    public static System.Type ClassInfo(BufferListClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo((ClassReference) Self);
    }

    public static bool InheritsFrom(BufferListClassRef Self, ClassReference AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    }

    public static MemberInfo MethodAddress(BufferListClassRef Self, [In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress((ClassReference) Self, AName);
    }

    public static string MethodName(BufferListClassRef Self, MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName((ClassReference) Self, ACode);
    }

    public object FieldAddress([In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    static TDBBufferList() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
