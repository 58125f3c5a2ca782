/*
 * A plain data node for an expression structure. Each instance links to other TExprNode instances
 * through FNext, FLeft and FRight and holds an argument list in FArgs. It also carries an
 * operator, a kind, a payload in FData, and that payload's field type and size. All fields are
 * public and no method here reads or writes them, so whatever builds or walks the nodes sets them
 * directly. The remaining members forward object-model queries to TObjectHelper, either for this
 * instance or for a class reference passed as Self.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Delphi;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DBCommon {
  public partial class TExprNode {
    public TExprNode FNext;
    public TExprNodeKind FKind;
    public bool FPartial;
    public TCANOperator FOperator;
    public object FData;
    public TExprNode FLeft;
    public TExprNode FRight;
    public TFieldType FDataType;
    public int FDataSize;
    public TList FArgs;
    public TExprScopeKind FScopeKind;

    public void Free() {
      TObjectHelper.Free(this);
    }

    [return: TAliasType(typeof (TClass))]
    public ClassReference ClassType() {
      return Elrevia.Delphi.System.TObjectHelper.ClassType(this);
    }

    /// <summary>
    /// Class-level helpers take the class reference as Self and cast it to ClassReference, the
    /// general type that TObjectHelper works on.
    /// </summary>
    public static string ClassName(ExprNodeClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassName((ClassReference) Self);
    }

    public static bool ClassNameIs(ExprNodeClassRef Self, [In] string Name) {
      return Elrevia.Delphi.System.TObjectHelper.ClassNameIs((ClassReference) Self, Name);
    }

    [return: TAliasType(typeof (TClass))]
    public static ClassReference ClassParent(ExprNodeClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassParent((ClassReference) Self);
    }

    public static System.Type ClassInfo(ExprNodeClassRef Self) {
      return Elrevia.Delphi.System.TObjectHelper.ClassInfo((ClassReference) Self);
    }

    public static bool InheritsFrom(ExprNodeClassRef Self, ClassReference AClass) {
      return Elrevia.Delphi.System.TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
    }

    public static MemberInfo MethodAddress(ExprNodeClassRef Self, [In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.MethodAddress((ClassReference) Self, AName);
    }

    public static string MethodName(ExprNodeClassRef Self, MemberInfo ACode) {
      return Elrevia.Delphi.System.TObjectHelper.MethodName((ClassReference) Self, ACode);
    }

    public object FieldAddress([In] string AName) {
      return Elrevia.Delphi.System.TObjectHelper.FieldAddress(this, AName);
    }

    public void Dispatch(ref object Message) {
      Elrevia.Delphi.System.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Forces the Unit type's static constructor to run before this type is first used, so that
    /// initialization is already in place.
    /// </summary>
    static TExprNode() {
      RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);
    }
  }
}
