using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBTables
{
  public partial class TDBError
  {
    /// <summary>
    /// The upper byte of the 16-bit code gives the category. For example, 0x2704 gives category
    /// 0x27.
    /// </summary>
    internal byte GetCategory()
    {
      byte Result;
      Result = (byte)(this.ErrorCodeValue >> 8);
      return Result;
    }

    /// <summary>
    /// The lower byte of the 16-bit code gives the subcode. For example, 0x2704 gives subcode 0x04.
    /// </summary>
    internal byte GetSubCode()
    {
      byte Result;
      Result = (byte)(this.ErrorCodeValue & 255);
      return Result;
    }

    /// <summary>
    /// Adds itself to the owner's ErrorList before any field is set, so the owner must not be null.
    /// The owner's Dispose frees the error later.
    /// </summary>
    public TDBError(EDBEngineError Owner, ushort ErrorCode, int NativeError, string Message)
    {
      Owner.ErrorList.Add(this);
      this.ErrorCodeValue = ErrorCode;
      this.NativeErrorValue = NativeError;
      this.MessageText = Message;
    }

    /// <summary>
    /// Category and SubCode are both derived from this value, so it is the only place the code is
    /// stored.
    /// </summary>
    internal ushort ErrorCodeValue;
    internal int NativeErrorValue;
    internal string MessageText;

    [BrowsableAttribute(false)]
    public byte Category
    {
      get
      {
        byte Result = this.GetCategory();
        return Result;
      }
    }

    [BrowsableAttribute(false)]
    public ushort ErrorCode
    {
      get
      {
        ushort Result = this.ErrorCodeValue;
        return Result;
      }
    }

    [BrowsableAttribute(false)]
    public byte SubCode
    {
      get
      {
        byte Result = this.GetSubCode();
        return Result;
      }
    }

    [BrowsableAttribute(false)]
    public string Message
    {
      get
      {
        string Result = this.MessageText;
        return Result;
      }
    }

    [BrowsableAttribute(false)]
    public int NativeError
    {
      get
      {
        int Result = this.NativeErrorValue;
        return Result;
      }
    }

    public void Free()
    {
      Elrevia.Delphi.System.TObjectHelper.Free(this);
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public Elrevia.Delphi.System.ClassReference ClassType()
    {
      object Result = Elrevia.Delphi.System.TObjectHelper.ClassType(this);
      return (Elrevia.Delphi.System.ClassReference)Result;
    }

    public static string ClassName(DBErrorRef Self)
    {
      string Result = Elrevia.Delphi.System.TObjectHelper.ClassName(Self);
      return Result;
    }

    public static bool ClassNameIs(DBErrorRef Self, [In] string Name)
    {
      bool Result = Elrevia.Delphi.System.TObjectHelper.ClassNameIs(Self, Name);
      return Result;
    }

    [return: TAliasTypeAttribute(typeof(Elrevia.Delphi.System.TClass))]
    public static Elrevia.Delphi.System.ClassReference ClassParent(DBErrorRef Self)
    {
      object Result = Elrevia.Delphi.System.TObjectHelper.ClassParent(Self);
      return (Elrevia.Delphi.System.ClassReference)Result;
    }

    public static System.Type ClassInfo(DBErrorRef Self)
    {
      System.Type Result = Elrevia.Delphi.System.TObjectHelper.ClassInfo(Self);
      return Result;
    }

    public static bool InheritsFrom(DBErrorRef Self, Elrevia.Delphi.System.ClassReference AClass)
    {
      bool Result = Elrevia.Delphi.System.TObjectHelper.InheritsFrom(Self, AClass);
      return Result;
    }

    public static System.Reflection.MemberInfo MethodAddress(DBErrorRef Self, [In] string AName)
    {
      System.Reflection.MemberInfo Result = Elrevia.Delphi.System.TObjectHelper.MethodAddress(Self, AName);
      return Result;
    }

    public static string MethodName(DBErrorRef Self, System.Reflection.MemberInfo ACode)
    {
      string Result = Elrevia.Delphi.System.TObjectHelper.MethodName(Self, ACode);
      return Result;
    }

    public object FieldAddress([In] string AName)
    {
      object Result = Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
      return Result;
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
