/*
 * Describes one column by its type, size, precision, attribute flags and number, with child
 * definitions for object types, and builds the TField that matches it. Every property setter
 * except FieldNo's reports to the owning collection through Changed(false). The field class is
 * asked of the owning data set and otherwise comes from a default table indexed by type.
 * CreateField configures a new field from the definition, then calls itself for each child
 * definition, so one call builds a whole tree of fields.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using SystemUnit = Elrevia.Delphi.System.Unit;

namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// A field definition: the name, type, size and attributes of a column, and child definitions
    /// for object types. CreateField makes the field that matches it.
    /// </summary>
    public partial class TFieldDef
    {
        internal TFieldType FDataType;
        internal int FSize;
        internal int FPrecision;
        internal int FFieldNo;
        internal bool FInternalCalcField;
        internal TFieldAttributes FAttributes;
        internal TFieldDefs FChildDefs;

        public TFieldDef(TCollection Collection) : base(Collection)
        {
            // FieldNo is one-based: the item at Index 0 gets FieldNo 1.
            FFieldNo = Index + 1;
        }

        public TFieldDef(TFieldDefs Owner, string Name, TFieldType DataType, int Size, bool Required, int FieldNo) : base(Owner)
        {
            this.Name = Name;
            FDataType = DataType;
            FSize = Size;
            if (Required) FAttributes |= TFieldAttributes.faRequired;
            FFieldNo = FieldNo;
        }

        public TDataSet DataSet => (Collection as TDefCollection)?.DataSet;
        public TFieldDef ParentDef => (Collection as TFieldDefs)?.ParentDef;

        public TFieldType DataType { get => FDataType; set { FDataType = value; Changed(false); } }
        public int Size { get => FSize; set { FSize = value; Changed(false); } }
        public int Precision { get => FPrecision; set { FPrecision = value; Changed(false); } }
        /// <summary>
        /// Unlike the other setters, FieldNo's raises no change notice.
        /// </summary>
        public int FieldNo { get => FFieldNo; set => FFieldNo = value; }
        public bool InternalCalcField { get => FInternalCalcField; set { FInternalCalcField = value; Changed(false); } }
        public TFieldAttributes Attributes { get => FAttributes; set { FAttributes = value; Changed(false); } }

        public bool Required
        {
            get => (FAttributes & TFieldAttributes.faRequired) != 0;
            // Goes through Attributes so the change is announced; clearing Required when
            // FAttributes holds faRequired and faReadonly leaves only faReadonly.
            set => Attributes = value ? FAttributes | TFieldAttributes.faRequired : FAttributes & ~TFieldAttributes.faRequired;
        }

        /// <summary>
        /// Made on first read, so reading ChildDefs of a definition with no children creates an
        /// empty list; HasChildDefs checks without creating one.
        /// </summary>
        public TFieldDefs ChildDefs => FChildDefs ?? (FChildDefs = new TFieldDefs(this));
        public bool HasChildDefs() => FChildDefs != null && FChildDefs.Count > 0;

        /// <summary>
        /// The default table is used both when there is no data set and when the data set returns
        /// null for this type.
        /// </summary>
        public TField.FieldClass FieldClass => DataSet?.GetFieldClass(FDataType) ?? Unit.DefaultFieldClasses[(int)FDataType];

        public override void Assign(MarshalByRefObject Source)
        {
            if (Source is TFieldDef def)
            {
                Name = def.Name;
                // FFieldNo is not copied, so the target keeps its own number.
                FDataType = def.FDataType;
                FSize = def.FSize;
                FPrecision = def.FPrecision;
                FAttributes = def.FAttributes;
                FInternalCalcField = def.FInternalCalcField;
                // Child definitions are copied only when the source has some; otherwise this
                // definition keeps the children it already has.
                if (def.HasChildDefs()) ChildDefs.Assign(def.ChildDefs);
                // One notice covers the whole copy, since the fields above were set directly and
                // not through the notifying setters.
                Changed(false);
            }
            else base.Assign(Source);
        }

        /// <summary>
        /// Makes the field of this definition's type, named FieldName (or the definition's name),
        /// under ParentField or else in the data set; object types get their children too. A field
        /// that cannot be set up is freed.
        /// </summary>
        public TField CreateField(Component Owner, TObjectField ParentField, string FieldName, bool CheckName)
        {
            TField.FieldClass fieldClass = FieldClass;
            if (fieldClass == null)
                Unit.DatabaseErrorFmt(SystemUnit.LoadResString(typeof(DBConsts.Unit), DBConsts.Unit.SUnknownFieldType), new object[] { Name }, DataSet);
            // From here until the return, a failure anywhere in the setup frees this field and
            // rethrows the exception.
            TField field = (TField)fieldClass.CreateField(Owner);
            try
            {
                field.Size = FSize;
                field.SetFieldType(FDataType);
                // A null or empty FieldName falls back to the definition's own Name.
                field.FieldName = string.IsNullOrEmpty(FieldName) ? Name : FieldName;
                field.Required = (FAttributes & TFieldAttributes.faRequired) != 0;
                field.ReadOnly = (FAttributes & TFieldAttributes.faReadonly) != 0;
                if (FInternalCalcField) field.FieldKind = TFieldKind.fkInternalCalc;
                // Only BCD and FMT BCD fields receive FPrecision; other field types ignore it.
                if (field is TBCDField bcd) bcd.Precision = FPrecision;
                else if (field is TFMTBCDField fmt) fmt.Precision = FPrecision;
                // A child field is attached to its parent object field instead of directly to the
                // data set.
                if (ParentField != null) field.ParentField = ParentField;
                else field.DataSet = DataSet;
                // Each child definition makes its field under objectField and passes an empty
                // FieldName, so the child is named by its own definition.
                if (field is TObjectField objectField && HasChildDefs())
                    for (int i = 0; i < FChildDefs.Count; i++)
                        FChildDefs[i].CreateField(Owner, objectField, "", CheckName);
            }
            catch
            {
                // A failure while building a child also reaches this handler, so this field is
                // freed as well.
                field.Free();
                throw;
            }
            return field;
        }
    }
}
