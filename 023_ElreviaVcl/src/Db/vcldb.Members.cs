/*
 * Adds key lookup for lookup lists, equality of parameters, and TParams constructors that take an
 * owner or an item class.
 */
using System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using VariantsUnit = Elrevia.Vcl.Variants.Unit;

namespace Elrevia.Vcl.Db
{
    public partial class TDataSetDesigner
    {
        internal TDataSet a;
    }

    public abstract partial class TFlatList
    {
        internal TDataSet a;
    }

    public partial class TLookupList
    {
        /// <summary>The value stored under AKey (each element matching, for a key of several fields); Null when none is.</summary>
        public object ValueOfKey(object AKey)
        {
            // A null or unassigned key matches nothing, not even an entry whose own key is null.
            if (VariantsUnit.VarIsNull(AKey) || VariantsUnit.VarIsClear(AKey)) return VariantsUnit.Null();
            // A linear scan, so when keys repeat, the first matching entry wins.
            for (int i = 0; i < Count; i++)
            {
                TLookupListEntry entry = (TLookupListEntry)get_Items(i);
                if (KeysEqual(entry.Key, AKey)) return entry.Value;
            }
            return VariantsUnit.Null();
        }

        static bool KeysEqual(object A, object B)
        {
            // Array keys match element by element from each array's lower bound and recurse into
            // nested arrays, so [1,'A'] equals [1,'A'] but not [1,'A',2].
            if (A is Array a && B is Array b)
            {
                if (a.Length != b.Length) return false;
                for (int i = 0; i < a.Length; i++)
                    if (!KeysEqual(a.GetValue(a.GetLowerBound(0) + i), b.GetValue(b.GetLowerBound(0) + i))) return false;
                return true;
            }
            // Boxed values of different types do not match: int 1 and long 1 compare unequal.
            return object.Equals(A, B);
        }
    }

    public partial class TParams
    {
        public TParams(MarshalByRefObject Owner) : this() { DataSetOwner = Owner; }
        public TParams(TCollectionItem.CollectionItemClass ItemClass) : base(ItemClass) { }
    }

    public partial class TParam
    {
        /// <summary>Same value (of the same variant type), name, data type, parameter type, null state and binding.</summary>
        public bool IsEqual(TParam Value)
        {
            // Values are compared only when their variant types match, and two clear values count
            // as equal.
            return VariantsUnit.VarType(variantValue) == VariantsUnit.VarType(Value.variantValue)
                && (VariantsUnit.VarIsClear(variantValue) || object.Equals(variantValue, Value.variantValue))
                && Name == Value.Name && DataType == Value.DataType && ParamType == Value.ParamType
                && IsNull == Value.IsNull && Bound == Value.Bound;
        }
    }
}
