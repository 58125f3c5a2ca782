/*
 * Keeps an ordered list of fields for a data set or an object field. Every edit to its membership
 * or order ends in Changed, which also raises OnChange for any listener. Fields are looked up by
 * plain name, then by full nested name, by number or by position. The Check methods report a
 * missing or duplicate name, an unknown name in a list, or a disallowed kind as database errors.
 * Clear frees each field, and Dispose clears the list and then drops it.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using SystemUnit = Elrevia.Delphi.System.Unit;
using SysUtilsUnit = Elrevia.Vcl.SysUtils.Unit;

namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// The fields of a dataset (or of an object field), in order. A field joins the list through
    /// Add, which makes the list its FFields; every change of the list is told to the dataset as
    /// a field-list change.
    /// </summary>
    public partial class TFields
    {
        internal TList ho = new TList();
        internal TDataSet dataSet;
        internal int sparseFields;
        /// <summary>
        /// By default all four kinds are allowed; CheckFieldKind tests against this set.
        /// </summary>
        internal TFieldKinds validFieldKinds = TFieldKinds.fkData | TFieldKinds.fkCalculated | TFieldKinds.fkLookup | TFieldKinds.fkInternalCalc;
        internal TNotifyEvent onChange;

        public TFields(TDataSet ADataSet)
        {
            dataSet = ADataSet;
        }

        public TDataSet DataSet => dataSet;
        public int Count => ho.Count;

        [Browsable(false)]
        public TField get_Fields(int Index) => this[Index];

        public TField this[int Index]
        {
            get => (TField)ho.get_Items(Index);
            // Setting an item copies Value into the field already at Index through Assign; the
            // list entry itself is not replaced.
            set => ((TField)ho.get_Items(Index)).Assign(value);
        }

        /// <summary>Element count of a sparse array field; 0 when the list is not sparse.</summary>
        public int SparseFields { get => sparseFields; set => sparseFields = value; }
        public TFieldKinds ValidFieldKinds { get => validFieldKinds; set => validFieldKinds = value; }
        public TNotifyEvent OnChange { get => onChange; set => onChange = value; }

        public void Add(TField Field)
        {
            ho.Add(Field);
            // The back-reference set here is cleared again by Remove.
            Field.FFields = this;
            Changed();
        }

        public void Remove(TField Field)
        {
            // A field that is not in the list leaves it unchanged and raises no notice.
            if (ho.Remove(Field) < 0) return;
            Field.FFields = null;
            Changed();
        }

        /// <summary>Frees every field; each one leaves the list as it goes.</summary>
        public void Clear()
        {
            while (ho.Count > 0)
            {
                TField field = (TField)ho.Last();
                // The field's data-set link is cleared before the field is freed.
                field.FDataSet = null;
                field.Free();
                // This remove lets the loop end even when freeing left the field in the list.
                ho.Remove(field);
            }
            // One notice covers the whole clear, and it is raised even when the list was already
            // empty.
            Changed();
        }

        public int IndexOf(TField Field) => ho.IndexOf(Field);

        /// <summary>Case-insensitive match on the field name, then on the full name of a nested field.</summary>
        public TField FindField(string FieldName)
        {
            // Plain names are tried on every field before any full name, so a plain-name match
            // anywhere in the list wins over an earlier nested field's full-name match.
            for (int i = 0; i < ho.Count; i++)
            {
                TField field = (TField)ho.get_Items(i);
                if (SysUtilsUnit.WideCompareText(field.FieldName, FieldName) == 0) return field;
            }
            for (int i = 0; i < ho.Count; i++)
            {
                TField field = (TField)ho.get_Items(i);
                // Only nested fields, those with a parent, are matched by their full name.
                if (field.FParentField != null && SysUtilsUnit.WideCompareText(field.FullName, FieldName) == 0) return field;
            }
            return null;
        }

        public TField FieldByName(string FieldName)
        {
            TField field = FindField(FieldName);
            if (field == null)
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SFieldNotFound), new object[] { FieldName }, dataSet);
            return field;
        }

        /// <summary>
        /// A linear search that returns the first field with that number, or null when none has it.
        /// </summary>
        public TField FieldByNumber(int FieldNo)
        {
            for (int i = 0; i < ho.Count; i++)
            {
                TField field = (TField)ho.get_Items(i);
                if (field.FieldNo == FieldNo) return field;
            }
            return null;
        }

        public void CheckFieldName(string FieldName)
        {
            // The empty-name check comes first; the duplicate check matches names without regard
            // to case, as FindField does.
            if (string.IsNullOrEmpty(FieldName))
                Unit.DatabaseError(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SFieldNameMissing), dataSet);
            if (FindField(FieldName) != null)
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SDuplicateFieldName), new object[] { FieldName }, dataSet);
        }

        /// <summary>Every name of a ';'-separated list must be a field of this list.</summary>
        public void CheckFieldNames(string FieldNames)
        {
            // pos is one-based and ExtractFieldName moves it past each name, so 'A;B' checks A and
            // then B, and a null or empty list checks nothing.
            int pos = 1;
            while (pos <= (FieldNames?.Length ?? 0))
                FieldByName(Unit.ExtractFieldName(FieldNames, ref pos));
        }

        public void CheckFieldKind(TFieldKind FieldKind, TField Field)
        {
            // Each kind maps to the bit 1 shifted left by its ordinal; the kind with ordinal 2
            // tests the bit with value 4.
            if ((validFieldKinds & (TFieldKinds)(1 << (int)FieldKind)) == 0)
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SInvalidFieldKind), new object[] { Field.DisplayName }, dataSet);
        }

        /// <summary>Moves Field to Value, clipped to the list.</summary>
        public void SetFieldIndex(TField Field, int Value)
        {
            int cur = ho.IndexOf(Field);
            if (cur < 0) return;
            int count = ho.Count;
            // With 5 fields, a Value of -3 becomes 0 and a Value of 9 becomes 4.
            if (Value < 0) Value = 0;
            if (Value >= count) Value = count - 1;
            // No move means no notice to the field or the list.
            if (Value == cur) return;
            // After the delete and the insert the count is back to its starting value, so the
            // clipped Value is the field's final index.
            ho.Delete(cur);
            ho.Insert(Value, Field);
            // The field is told of its move before the list-wide notice goes out.
            Field.PropertyChanged(true);
            Changed();
        }

        public void GetFieldNames(TStrings List)
        {
            // The update bracket batches the refill, and finally makes sure EndUpdate runs even if
            // adding a name throws.
            List.BeginUpdate();
            try
            {
                List.Clear();
                for (int i = 0; i < ho.Count; i++) List.Add(((TField)ho.get_Items(i)).FieldName);
            }
            finally { List.EndUpdate(); }
        }

        protected internal void Changed()
        {
            // Skips the data set's notice while the data set is being destroyed; OnChange is
            // raised in either case.
            if (dataSet != null && (TComponentHelper.get_ComponentState(dataSet) & TComponentState.csDestroying) == 0)
                dataSet.DataEvent(TDataEvent.deFieldListChange, null);
            onChange?.Invoke(this);
        }

        public void Dispose()
        {
            // A second Dispose returns at once because ho is null after the first.
            if (ho == null) return;
            Clear();
            ho = null;
        }

        public void Free() => TObjectHelper.Free(this);
    }
}
