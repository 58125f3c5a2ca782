/*
 * Declares an abstract SQL variable description whose public properties each pair a getter and a
 * setter with an abstract accessor. Subclasses therefore decide where the type, scale, length,
 * data and indicator pointers, and the column, relation, owner and alias names are stored. Only
 * SqlDef adds logic of its own, deriving a masked type from SqlType. The remaining members forward
 * class-metadata queries and lifetime calls to TObjectHelper.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.IBSQL
{
  public abstract partial class TSQLVAR
  {
    protected internal abstract string GetAliasName();
    protected internal abstract string GetOwnName();
    protected internal abstract string GetRelName();
    protected internal abstract nint GetSqlData();
    protected internal abstract nint GetSqlInd();
    protected internal abstract short GetSqlLen();
    protected internal abstract string GetSqlName();
    protected internal abstract short GetSqlPrecision();
    protected internal abstract short GetSqlScale();
    protected internal abstract short GetSqlSubtype();
    protected internal abstract short GetSqlType();
    protected internal abstract nint GetSQLVAR();
    protected internal abstract void SetAliasName([In] string Value);
    protected internal abstract void SetOwnName([In] string Value);
    protected internal abstract void SetRelName([In] string Value);
    protected internal abstract void SetSqlName([In] string Value);
    protected internal abstract void SetSqlData([In] nint Value);
    protected internal abstract void SetSqlInd([In] nint Value);
    protected internal abstract void SetSqlLen([In] short Value);
    protected internal abstract void SetSqlPrecision([In] short Value);
    protected internal abstract void SetSqlScale([In] short Value);
    protected internal abstract void SetSqlSubtype([In] short Value);
    protected internal abstract void SetSqlType([In] short Value);
    protected internal abstract void SetSQLVAR([In] nint Value);
    /// <summary>
    /// Both resize methods receive the old and the new size, and the subclass decides how the
    /// storage behind SqlData and SqlInd changes.
    /// </summary>
    public abstract void SetDataSize(int oldsize, int newsize);
    public abstract void SetIndSize(int oldsize, int newsize);
    /// <summary>
    /// Masking with 65534 clears only the lowest bit of SqlType and keeps the rest. For example,
    /// 453 becomes 452 and 452 stays 452. The result is cast back to short, so a negative value
    /// keeps its sign.
    /// </summary>
    internal short GetBaseSqlType() => (short) (SqlType & 65534);

    [Browsable(false)]
    public IntPtr XSqlVar { get => GetSQLVAR(); [param: In] set => SetSQLVAR(value); }
    [Browsable(false)]
    public short SqlType { get => GetSqlType(); [param: In] set => SetSqlType(value); }
    /// <summary>
    /// Read-only: there is no setter, so changing the type means writing SqlType.
    /// </summary>
    [Browsable(false)]
    public short SqlDef => GetBaseSqlType();
    [Browsable(false)]
    public short SqlScale { get => GetSqlScale(); [param: In] set => SetSqlScale(value); }
    [Browsable(false)]
    public short SqlPrecision { get => GetSqlPrecision(); [param: In] set => SetSqlPrecision(value); }
    [Browsable(false)]
    public short SqlSubtype { get => GetSqlSubtype(); [param: In] set => SetSqlSubtype(value); }
    [Browsable(false)]
    public short SqlLen { get => GetSqlLen(); [param: In] set => SetSqlLen(value); }
    /// <summary>
    /// SqlData and SqlInd are raw addresses. This class neither allocates nor frees them, because
    /// all storage lives in subclasses.
    /// </summary>
    [Browsable(false)]
    public IntPtr SqlData { get => GetSqlData(); [param: In] set => SetSqlData(value); }
    [Browsable(false)]
    public IntPtr SqlInd { get => GetSqlInd(); [param: In] set => SetSqlInd(value); }
    [Browsable(false)]
    public string SqlName { get => GetSqlName(); [param: In] set => SetSqlName(value); }
    [Browsable(false)]
    public string RelName { get => GetRelName(); [param: In] set => SetRelName(value); }
    [Browsable(false)]
    public string OwnName { get => GetOwnName(); [param: In] set => SetOwnName(value); }
    [Browsable(false)]
    public string AliasName { get => GetAliasName(); [param: In] set => SetAliasName(value); }
    
    /// <summary>
    /// Free, ClassType, FieldAddress and Dispatch pass the instance itself to TObjectHelper, unlike
    /// the static helpers, which take a class reference.
    /// </summary>
    public void Free() => TObjectHelper.Free(this);
    
    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() => TObjectHelper.ClassType(this);
    
    /// <summary>
    /// The static members take the class reference as their first argument and cast it to ClassReference
    /// before passing it on, so they can be called without an instance.
    /// </summary>
    public static string ClassName(TSQLVARSelf Self) => TObjectHelper.ClassName((ClassReference) Self);
    
    /// <summary>
    /// Compares the class name of the given reference with Name through TObjectHelper.
    /// </summary>
    public static bool ClassNameIs(TSQLVARSelf Self, [In] string Name) => TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    
    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(TSQLVARSelf Self) => TObjectHelper.ClassParent((ClassReference) Self);
    
    public static System.Type ClassInfo(TSQLVARSelf Self) => TObjectHelper.ClassInfo((ClassReference) Self);
    
    public static bool InheritsFrom(TSQLVARSelf Self, ClassReference AClass) => TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    
    public static System.Reflection.MemberInfo MethodAddress(TSQLVARSelf Self, [In] string AName) => TObjectHelper.MethodAddress((ClassReference) Self, AName);
    
    public static string MethodName(TSQLVARSelf Self, System.Reflection.MemberInfo ACode) => TObjectHelper.MethodName((ClassReference) Self, ACode);
    
    public object FieldAddress([In] string AName) => TObjectHelper.FieldAddress(this, AName);
    
    public void Dispatch(ref object Message) => TObjectHelper.Dispatch(this, ref Message);
  }
}
