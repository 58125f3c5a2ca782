// Stand-in for the Variants unit's OLE variants and variant-array routines that the data units call. An OLE
// variant is a Variant (a plain object, arrays are .NET arrays) that crosses a COM interface.
using System;

namespace Elrevia.Vcl.Variants
{
    /// <summary>Marks a parameter, field or result that holds an OLE variant.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class OleVariantAttribute : Attribute { }

    public static class OleVariantHelper
    {
        public static VariantValue op_Implicit(object Value) => new VariantValue(Value);
        public static object get_Items(object V, int[] Indices) => VariantHelper.get_Items(V, Indices);
        public static void set_Items(object V, int[] Indices, object Value) => VariantHelper.set_Items(V, Indices, Value);
    }

    public partial class Unit
    {
        public static bool VarIsEmpty(object V) => V == null;

        /// <summary>A one-dimensional variant array [0..n-1] of the values.</summary>
        public static object VarArrayOf(params object[] Values) => (object[])Values.Clone();

        public static int VarArrayDimCount(object A) => A is Array a ? a.Rank : 0;
        public static int VarArrayLowBound(object A, int Dim) => ((Array)A).GetLowerBound(Dim - 1);

        /// <summary>The variant type of an array's elements (varVariant for an array of variants).</summary>
        public static int VarArrayElementsType(object V) => VarIsArray(V) ? VarType(V) & varTypeMask : varEmpty;
        public static bool VarArrayElementsIsType(object V, int AVarType) => VarIsArray(V) && VarArrayElementsType(V) == AVarType;
    }
}
