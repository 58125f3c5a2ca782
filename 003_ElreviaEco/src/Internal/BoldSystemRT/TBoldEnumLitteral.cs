/*
 * Represents one enumeration literal as a model element: the constructor sets a name, an
 * expression name and an integer value once, and the IModelElement, IEnumerationLiteral and
 * IEcoEnumerationLiteral members read them back. Free, ClassType and the static members taking
 * Self each forward to TObjectHelper.
 */
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldBase;
using Elrevia.Eco.UmlRt;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Elrevia.Eco.Internal.BoldSystemRT
{
  public partial class TBoldEnumLitteral: 
    IEnumerationLiteral, IEcoEnumerationLiteral, IModelElement
  {
    internal string name;
    /// <summary>
    /// Read by get_Name, so this value, not name, is what callers see as the literal's Name.
    /// </summary>
    internal string expressionName;
    /// <summary>
    /// Returned only through the explicit IEcoEnumerationLiteral.IntegerValue.
    /// </summary>
    internal int intValue;
    /// <summary>
    /// Value is turned back into its implementing object by ObjectForInterface, and that object is
    /// compared with this literal via object.Equals.
    /// </summary>
    public bool IsSame(IModelElement Value) {
      return object.Equals(Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(Value), this);
    }
    public string get_Name() {
      return expressionName;
    }
    string IModelElement.Name { get { return get_Name(); } }
    /// <summary>
    /// Builds a new TBoldConstraintRTInfoList on every call, so callers get a fresh collection each
    /// time rather than one held by the literal.
    /// </summary>
    public IConstraintCollection get_Constraints() {
      return new TBoldConstraintRTInfoList() as IConstraintCollection;
    }
    IConstraintCollection IModelElement.Constraints { get { return get_Constraints(); } }
    /// <summary>
    /// Likewise creates a new adapter on each call and passes null as its argument; the literal
    /// keeps no tagged values of its own.
    /// </summary>
    public ITaggedValueCollection get_TaggedValues() {
      return new TBoldTaggedValueCollectionAdapter(null) as ITaggedValueCollection;
    }
    ITaggedValueCollection IModelElement.TaggedValues { get { return get_TaggedValues(); } }
    /// <summary>
    /// The literal is its own Eco view, so this cast returns the same object.
    /// </summary>
    public IEcoEnumerationLiteral get_EcoEnumerationLiteral() {
      return this as IEcoEnumerationLiteral;
    }
    IEcoEnumerationLiteral IEnumerationLiteral.EcoEnumerationLiteral { get { return get_EcoEnumerationLiteral(); } }
    int IEcoEnumerationLiteral.IntegerValue {
      get {
        return intValue;
      }
    }
    /// <summary>
    /// Stores the three values exactly as given, with no checks, so a null name is kept as null.
    /// </summary>
    public TBoldEnumLitteral(string Name, string ExpressionName, int integerValue)
    {
      name = Name;
      expressionName = ExpressionName;
      intValue = integerValue;
    }
    public void Free() {
      TObjectHelper.Free(this);
    }
    [return: TAliasType(typeof(TClass))]
    public __na21253d601aa31a4612b438b ClassType() {
      return TObjectHelper.ClassType(this);
    }
    public static string ClassName(ps Self) {
      return TObjectHelper.ClassName(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static bool ClassNameIs(ps Self, [In] string Name) {
      return TObjectHelper.ClassNameIs(((__na21253d601aa31a4612b438b)(Self)), Name);
    }
    [return: TAliasType(typeof(TClass))]
    public static __na21253d601aa31a4612b438b ClassParent(ps Self) {
      return TObjectHelper.ClassParent(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static System.Type ClassInfo(ps Self) {
      return TObjectHelper.ClassInfo(((__na21253d601aa31a4612b438b)(Self)));
    }
    public static bool InheritsFrom(ps Self, __na21253d601aa31a4612b438b AClass) {
      return TObjectHelper.InheritsFrom(((__na21253d601aa31a4612b438b)(Self)), AClass);
    }
    public static MemberInfo MethodAddress(ps Self, [In] string AName) {
      return TObjectHelper.MethodAddress(((__na21253d601aa31a4612b438b)(Self)), AName);
    }
    public static string MethodName(ps Self, MemberInfo ACode) {
      return TObjectHelper.MethodName(((__na21253d601aa31a4612b438b)(Self)), ACode);
    }
    public object FieldAddress([In] string AName) {
      return TObjectHelper.FieldAddress(this, AName);
    }
    public void Dispatch(ref object Message) {
      TObjectHelper.Dispatch(this, ref Message);
    }
    /// <summary>
    /// Runs the BoldSystemRT Unit class constructor before this type is first used, so the unit's
    /// static setup happens first whichever member is reached.
    /// </summary>
    static TBoldEnumLitteral() {
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
    }
  }
}
