// TCustomClientDataSet's members that its other files call and no file holds: opening the cursor on the engine base
// (field definitions, fields, the calculated-field callback, the record buffer layout, key buffers, the selected index,
// filters, aggregates and the master range), reading an engine index descriptor back into index definition terms, and
// the detail's link fields.
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DSIntf;

namespace Elrevia.Vcl.DBClient
{
    public partial class TCustomClientDataSet
    {
        protected internal override void InternalOpen()
        {
            DSCursor = CreateCursorClone(null);
            FieldDefs.Updated = false;
            FieldDefs.Update();
            // A base that lacks the persistent internal calculated fields (a provider's packet) gets them before the fields are bound.
            bool lacking = false;
            for (int i = 0; i < FieldCount; i++) lacking |= Fields[i].FieldKind == TFieldKind.fkInternalCalc && FieldDefs.IndexOf(Fields[i].FieldName) < 0;
            if (CloneOrigin == null && lacking)
            {
                RegisterFieldsWithProvider(true);
                FieldDefs.Updated = false;
                FieldDefs.Update();
            }
            if (DefaultFields) CreateFields();
            BindFields(true);
            if (CloneOrigin == null)
            {
                ValidateConstraints();
                if (InternalCalcFields)
                {
                    Check(DSBase.SetFieldCalculation(0u, new pfDSCalcField(CalculateFieldsSafe)));
                    DSBaseHolder.fn = true;
                }
            }
            ReadFieldProperties();
            IntPtr value = Marshal.AllocHGlobal(4);
            try
            {
                DSBase.GetProp(DSProp.dspropREADONLY, value);
                IsWritable = Marshal.ReadInt32(value) == 0 && !IsReadOnly;
            }
            finally { Marshal.FreeHGlobal(value); }
            if (!string.IsNullOrEmpty(ActiveIndexName))
            {
                if (DescendingOrder) CreateSortedIndex(DSCursor, ActiveIndexName, false, false);
                else SwitchToIndex(ActiveIndexName);
            }
            else GetIndexInfo("");
            AggregatesBuilt = false;
            RebuildAggregates(AggregatesEnabled);
            InitBufferLayout(true);
            AllocKeyBuffers();
            if (Filtered) ActivateFilters();
            if (MasterLink.Active && MasterLink.Fields.Count > 0) { SetLinkRanges(MasterLink.Fields); SetCursorRange(); }
        }

        /// <summary>The master's link fields and the index fields that take their values (for a provider, which writes the detail nested).</summary>
        public override void GetDetailLinkFields(Elrevia.Vcl.Contnrs.TObjectList MasterFields, Elrevia.Vcl.Contnrs.TObjectList DetailFields)
        {
            MasterFields.Clear();
            DetailFields.Clear();
            if (!MasterLink.Active) return;
            for (int i = 0; i < MasterLink.Fields.Count; i++)
            {
                MasterFields.Add(MasterLink.Fields.get_Items(i));
                DetailFields.Add(get_IndexFields(i));
            }
        }

        /// <summary>The field's value read in State through the state's record buffer (TDataSet's reading, not this class's).</summary>
        internal object BaseStateFieldValue(TDataSetState State, TField Field) => base.GetStateFieldValue(State, Field);

        /// <summary>An engine index descriptor as the field lists and options of an index definition.</summary>
        internal void DecodeIndexDesc(DSIDXDesc IndexDesc, ref string Name, ref string Fields, ref string DescFields, ref string CaseInsFields, ref TIndexOptions Options)
        {
            Name = IndexDesc.szName;
            Fields = DescFields = CaseInsFields = "";
            Options = IndexDesc.bUnique ? TIndexOptions.ixUnique : 0;
            bool allDescending = IndexDesc.iFields > 0, allCaseInsensitive = IndexDesc.iFields > 0;
            for (int i = 0; i < IndexDesc.iFields; i++)
            {
                string fieldName = FieldDefs[IndexDesc.iKeyFields[i] - 1].Name;
                Fields = Fields + (Fields == "" ? "" : ";") + fieldName;
                if (IndexDesc.bDescending[i] != 0) DescFields = DescFields + (DescFields == "" ? "" : ";") + fieldName;
                else allDescending = false;
                if (IndexDesc.bCaseInsensitive[i] != 0) CaseInsFields = CaseInsFields + (CaseInsFields == "" ? "" : ";") + fieldName;
                else allCaseInsensitive = false;
            }
            if (allDescending) { Options |= TIndexOptions.ixDescending; DescFields = ""; }
            if (allCaseInsensitive) { Options |= TIndexOptions.ixCaseInsensitive; CaseInsFields = ""; }
        }
    }
}
