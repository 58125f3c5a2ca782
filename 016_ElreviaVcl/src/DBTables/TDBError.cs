/*
 * Stores one engine error entry as a 16-bit code, a native error number and message text, all
 * exposed through read-only properties. The constructor puts the new object into its owner's
 * ErrorList before setting any field, and the owner's Dispose later frees it. Category and SubCode
 * split the code into its high and low bytes. The other members forward class and object queries
 * to TObjectHelper, and the static constructor makes Unit's class constructor run first.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
  public partial class TDBError
  {
    internal byte GetCategory()
    {
      byte Result;
      // The code shifted right by 8 gives the high byte, so a code of 0x2104 gives a category of
      // 0x21 (33).
      Result = (byte)(this.ErrorCodeValue >> 8);
      return Result;
    }

    internal byte GetSubCode()
    {
      byte Result;
      // Masking with 255 gives the low byte, so a code of 0x2104 gives a subcode of 0x04 (4).
      Result = (byte)(this.ErrorCodeValue & 255);
      return Result;
    }

    public TDBError(EDBEngineError Owner, ushort ErrorCode, int NativeError, string Message)
    {
      // Owner and its ErrorList must be non-null at this point. From here on, the owner's Dispose
      // is what frees this object.
      Owner.ErrorList.Add(this);
      this.ErrorCodeValue = ErrorCode;
      this.NativeErrorValue = NativeError;
      this.MessageText = Message;
    }

    internal ushort ErrorCodeValue;
    internal int NativeErrorValue;
    internal string MessageText;

    [BrowsableAttribute(false)]
    public byte Category
    {
      get
      {
        return this.GetCategory();
      }
    }

    [BrowsableAttribute(false)]
    public ushort ErrorCode
    {
      get
      {
        return this.ErrorCodeValue;
      }
    }

    [BrowsableAttribute(false)]
    public byte SubCode
    {
      get
      {
        return this.GetSubCode();
      }
    }

    [BrowsableAttribute(false)]
    public string Message
    {
      get
      {
        return this.MessageText;
      }
    }

    [BrowsableAttribute(false)]
    public int NativeError
    {
      get
      {
        return this.NativeErrorValue;
      }
    }

    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public Elrevia.Delphi.System.ClassReference ClassType()
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    public static string ClassName(DBErrorRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
    }

    public static bool ClassNameIs(DBErrorRef Self, [In] string Name)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public static Elrevia.Delphi.System.ClassReference ClassParent(DBErrorRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
    }

    public static System.Type ClassInfo(DBErrorRef Self)
    {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
    }

    public static bool InheritsFrom(DBErrorRef Self, Elrevia.Delphi.System.ClassReference AClass)
    {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
    }

    public static System.Reflection.MemberInfo MethodAddress(DBErrorRef Self, [In] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
    }

    public static string MethodName(DBErrorRef Self, System.Reflection.MemberInfo ACode)
    {
      return Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
    }

    public object FieldAddress([In] string AName)
    {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message)
    {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    static TDBError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }
  }
}
