/*
 * Builds a read-only, indexable collection of enumeration literals from a CLR enum type. The
 * constructor creates one TBoldEnumLitteral per enum member, and Count and the indexer are then
 * served from that array. The remaining members forward to TObjectHelper, as in the literal type.
 */
using Elrevia.Delphi.System;
using Elrevia.Eco.UmlRt;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ListType = System.Collections.IList;
namespace Elrevia.Eco.Internal.BoldSystemRT
{
  public partial class TBoldEnumerationLiteralList: 
    IEnumerationLiteralCollection
  {
    internal TBoldEnumLitteral[] literals;
    /// <summary>
    /// Reports 0 when literals is null; the constructor shown always assigns it.
    /// </summary>
    public int get_Count() {;
      return literals != null ? literals.Length : 0;
    }
    int IEnumerationLiteralCollection.Count { get { return get_Count(); } }
    /// <summary>
    /// There is no bounds check, so an Index outside 0..Count-1 throws IndexOutOfRangeException
    /// from the array access.
    /// </summary>
    public IEnumerationLiteral get_Item(int Index) {;
      return literals[Index] as IEnumerationLiteral;
    }
    IEnumerationLiteral IEnumerationLiteralCollection.this[int Index] { get { return get_Item(Index); } }
    public TBoldEnumerationLiteralList(System.Type enumType)
    {
      // Enum.GetNames and Enum.GetValues list members in the same order, sorted by value, which
      // lets one index pair each name with its value. A non-enum type throws ArgumentException.
      string[] names = Enum.GetNames(enumType);
      ListType values = Enum.GetValues(enumType) as ListType;
      literals = new TBoldEnumLitteral[values.Count];
      for (int index = 0; index < values.Count; index++)
      {
        // The member name is used as both name and expression name. For example, enum { Low = 1,
        // High = 5 } yields the literals (Low, 1) and (High, 5). Convert.ToInt32 throws
        // OverflowException for a value outside int range, such as a ulong member above
        // int.MaxValue.
        literals[index] = new TBoldEnumLitteral(names[index], names[index], Convert.ToInt32(values[index]));
      }
    }
    public void Free() {;
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(TClass))]
    public __na21253d601aa31a4612b438b ClassType() {;
      return TObjectHelper.ClassType(this);
    }
    public static string ClassName(pr Self) {
      return TObjectHelper.ClassName(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static bool ClassNameIs(pr Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(((__na21253d601aa31a4612b438b)(Self)), Name);
    }
    [return: TAliasType(typeof(TClass))]
    public static __na21253d601aa31a4612b438b ClassParent(pr Self) {
      return TObjectHelper.ClassParent(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static System.Type ClassInfo(pr Self) {
      return TObjectHelper.ClassInfo(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static bool InheritsFrom(pr Self, __na21253d601aa31a4612b438b AClass) {
      return TObjectHelper.InheritsFrom(((__na21253d601aa31a4612b438b)(Self)), AClass);
    }
    public static MemberInfo MethodAddress(pr Self, [In] string AName) {
      return TObjectHelper.MethodAddress(((__na21253d601aa31a4612b438b)(Self)), AName);
    }
    public static string MethodName(pr Self, MemberInfo ACode) {
      return TObjectHelper.MethodName(((__na21253d601aa31a4612b438b)(Self)), ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Forces the BoldSystemRT Unit static setup to run before this class is first used.
    /// </summary>
    static TBoldEnumerationLiteralList() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
    }
  }
}
