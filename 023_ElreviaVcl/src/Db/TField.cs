/*
 * Represents one dataset column as a component: it holds metadata such as name, label, kind, size
 * and lookup settings, and keeps itself registered in its dataset's field list or in a parent
 * object field's list. Values pass through virtual As* accessors, most of which raise an access
 * error here so subclasses supply the conversions, while raw bytes flow through GetData and
 * SetData to the dataset's GetFieldData and SetFieldData. SetData and Validate share FValueBuffer
 * and FValidating so an OnValidate handler reads the pending value. Lookup fields take their value
 * from another dataset, either per call or from a TLookupList that RefreshLookupList fills.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.FMTBcd;
using SystemUnit = Elrevia.Delphi.System.Unit;

namespace Elrevia.Vcl.Db
{
    [RootDesignerSerializer("", "", false)]
    public partial class TField : Component, IDisposable, IComponentDesignHooks, IPersistentHooks
    {
        /// <summary>
        /// Recomputes a lookup field's Value from the current values of its KeyFields in the owning
        /// dataset. The cached path needs LookupList to have been filled beforehand, normally by
        /// RefreshLookupList during Bind. The uncached path queries the lookup dataset directly on
        /// every call.
        /// </summary>
        internal void UpdateLookupValue()
        {
            // With caching on, the key values are resolved in memory through
            // LookupList.ValueOfKey, and the lookup dataset is not touched at all.
            if (LookupCache)
            {
                Value = LookupList.ValueOfKey(DataSet.get_FieldValues(KeyFields));
            }
            else
            {
                // When there is no lookup dataset, or it is closed, Value is left as it was rather
                // than being cleared.
                if (LookupDataSet != null)
                {
                    if (LookupDataSet.Active)
                    {
                        // Lookup matches the values of this dataset's KeyFields against
                        // LookupKeyFields in the lookup dataset and returns LookupResultField from
                        // the matching row.
                        Value = LookupDataSet.Lookup(LookupKeyFields, DataSet.get_FieldValues(KeyFields), 
                            LookupResultField);
                    }
                }
            }
        }

        internal bool IsCalculated()
        {
            return FieldKind == TFieldKind.fkCalculated;
        }

        /// <summary>
        /// Backs the published DisplayLabel getter, so reading DisplayLabel gives back the field
        /// name whenever no explicit label has been set.
        /// </summary>
        internal string GetDisplayLabel()
        {
            return GetDisplayLabelOrName();
        }

        internal string GetDisplayLabelOrName()
        {
            // An empty FDisplayLabel means no label of its own; SetDisplayLabel and SetFieldName
            // store an empty string whenever the label equals the name, so this fallback covers
            // that case too.
            if (SystemUnit.CompareStrings(FDisplayLabel, "") != 0)
            {
                return FDisplayLabel;
            }
            else
            {
                return FFieldName;
            }
        }

        /// <summary>
        /// When an OnGetText handler is assigned it replaces GetText completely. The true flag
        /// requests the display form of the text, unlike GetTextValue, which passes false. Result
        /// starts empty, so a handler that never writes to it produces an empty string.
        /// </summary>
        internal string GetDisplayText()
        {
            string Result = "";

            if (FOnGetText != null)
            {
                FOnGetText(this, ref Result, true);
            }
            else
            {
                GetText(ref Result, true);
            }
            return Result;
        }

        /// <summary>
        /// A width of zero or below counts as unset and falls back to GetDefaultWidth, which is 10
        /// in this base class; for example, a stored 0 reads back as 10.
        /// </summary>
        internal int GetDisplayWidth()
        {
            if (FDisplayWidth > 0)
            {
                return FDisplayWidth;
            }
            else
            {
                return GetDefaultWidth();
            }
        }

        /// <summary>
        /// Produces the text used for editing: the same path as GetDisplayText, but with the
        /// DisplayText flag false, so GetText or the handler can return the editable rather than
        /// the formatted form.
        /// </summary>
        internal string GetTextValue()
        {
            string Result = "";

            if (FOnGetText != null)
            {
                FOnGetText(this, ref Result, false);
            }
            else
            {
                GetText(ref Result, false);
            }
            return Result;
        }

        /// <summary>
        /// A top-level field, or a field with no dataset, uses its plain FieldName; a nested field
        /// asks the dataset to build the qualified name through GetFieldFullName.
        /// </summary>
        internal string GetFullName()
        {
            if (ParentField == null || DataSet == null)
            {
                return FieldName;
            }
            else
            {
                return DataSet.GetFieldFullName(this);
            }
        }

        /// <summary>
        /// Gives the position in whichever list owns the field: the parent object field's Fields
        /// when nested, otherwise the dataset's FFields. A detached field reports -1.
        /// </summary>
        internal int GetFieldIndex()
        {
            if (FParentField != null)
            {
                return FParentField.Fields.IndexOf(this);
            }
            else
            {
                if (FDataSet != null)
                {
                    return DataSet.FFields.IndexOf(this);
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// Only top-level fields can be index fields here; a nested or detached field always
        /// reports false, without consulting any dataset.
        /// </summary>
        internal bool HasIndexField()
        {
            if (DataSet != null && ParentField == null)
            {
                return DataSet.GetIsIndexField(this);
            }
            else
            {
                return false;
            }
        }

        internal bool IsLookupField()
        {
            return FieldKind == TFieldKind.fkLookup;
        }

        /// <summary>
        /// The lookup list is created lazily on first access and kept in FLookupList until Dispose
        /// frees it.
        /// </summary>
        internal TLookupList GetLookupList()
        {
            if (this.FLookupList == null)
            {
                this.FLookupList = new TLookupList();
            }
            return FLookupList;
        }

        /// <summary>
        /// The three value getters read the same field from different record state buffers of the
        /// dataset (current, new and old), so they need DataSet to be assigned.
        /// </summary>
        internal object GetCurrentValue()
        {
            return DataSet.GetStateFieldValue(TDataSetState.dsCurValue, this);
        }

        internal object GetNewValue()
        {
            return DataSet.GetStateFieldValue(TDataSetState.dsNewValue, this);
        }

        internal object GetOldValue()
        {
            return DataSet.GetStateFieldValue(TDataSetState.dsOldValue, this);
        }

        /// <summary>
        /// The two stored checks drive persistence: a label or width is written only when it
        /// differs from the fallback that the getter would otherwise supply.
        /// </summary>
        internal bool IsDisplayLabelStored()
        {
            return SystemUnit.CompareStrings(FDisplayLabel, "") != 0;
        }

        internal bool IsDisplayWidthStored()
        {
            return FDisplayWidth > 0;
        }

        /// <summary>
        /// The reader and writer pairs below serve the pseudo-properties that DefineProperties
        /// registers with the filer.
        /// </summary>
        internal void ReadAttributeSet(TReader Reader)
        {
            FAttributeSet = Reader.ReadString();
        }

        /// <summary>
        /// Only a true value changes the kind; reading false leaves FFieldKind unchanged. The field
        /// is assigned directly, so no CheckFieldKind or CheckInactive check runs while loading.
        /// </summary>
        internal void ReadCalculated(TReader Reader)
        {
            if (Reader.ReadBoolean())
            {
                FFieldKind = TFieldKind.fkCalculated;
            }
        }

        internal void ReadLookup(TReader Reader)
        {
            if (Reader.ReadBoolean())
            {
                FFieldKind = TFieldKind.fkLookup;
            }
        }

        /// <summary>
        /// Alignment change notifies without the layout flag, since only how values are drawn
        /// changes, not the column layout.
        /// </summary>
        internal void SetAlignment(TAlignment Value)
        {
            if (FAlignment != Value)
            {
                FAlignment = Value;
                PropertyChanged(false);
            }
        }

        /// <summary>
        /// Clearing the flag only reverts the kind to fkData when the field is currently
        /// calculated; clearing it on a lookup or aggregate field leaves that kind intact.
        /// </summary>
        internal void SetCalculated(bool Value)
        {
            if (Value)
            {
                FieldKind = TFieldKind.fkCalculated;
            }
            else
            {
                if (FieldKind == TFieldKind.fkCalculated)
                {
                    FieldKind = TFieldKind.fkData;
                }
            }
        }

        /// <summary>
        /// A label equal to the field name is stored as empty, so it is not persisted and keeps
        /// following later renames. Example: for field name CUSTNO, assigning CUSTNO stores "", and
        /// DisplayName still reads CUSTNO.
        /// </summary>
        internal void SetDisplayLabel(string Value)
        {
            if (SystemUnit.CompareStrings(Value, FFieldName) == 0)
            {
                Value = "";
            }
            if (SystemUnit.CompareStrings(FDisplayLabel, Value) != 0)
            {
                FDisplayLabel = Value;
                PropertyChanged(true);
            }
        }

        /// <summary>
        /// Layout-affecting change; any value is accepted, and values of zero or less make
        /// GetDisplayWidth fall back to the default width.
        /// </summary>
        internal void SetDisplayWidth(int Value)
        {
            if (FDisplayWidth != Value)
            {
                FDisplayWidth = Value;
                PropertyChanged(true);
            }
        }

        /// <summary>
        /// Unlike the other setters, this one notifies even when the mask is unchanged.
        /// </summary>
        internal void SetEditMask(string Value)
        {
            FEditMask = Value;
            PropertyChanged(false);
        }

        /// <summary>
        /// An OnSetText handler takes over completely; without one, SetText passes the string to
        /// SetAsString, which in this base class raises an access error.
        /// </summary>
        internal void SetTextValue(string Value)
        {
            if (FOnSetText != null)
            {
                FOnSetText(this, Value);
            }
            else
            {
                SetText(Value);
            }
        }

        /// <summary>
        /// Renames the field. CheckInactive runs first, so renaming needs the dataset's inactive
        /// check to pass.
        /// </summary>
        internal void SetFieldName(string Value)
        {
            CheckInactive();
            // The uniqueness check is skipped when the new name differs only in letter case from
            // the current one, because SameText compares case-insensitively and a field cannot
            // clash with itself.
            if (FDataSet != null && !SysUtils.Unit.SameText(Value, FFieldName))
            {
                FFields.CheckFieldName(Value);
            }

            FFieldName = Value;
            // If the label had been made equal to the new name, it is emptied so it keeps tracking
            // the name.
            if (SystemUnit.CompareStrings(FDisplayLabel, Value) == 0)
            {
                FDisplayLabel = "";
            }
            // Notifies the dataset's field list so it can react to the new name.
            if (FDataSet != null)
            {
                FDataSet.FFields.Changed();
            }
        }

        /// <summary>
        /// Moving a field is delegated to the owning field list; a field that is not in a list
        /// ignores the request.
        /// </summary>
        internal void ChangeFieldIndex(int Value)
        {
            if (FFields != null)
            {
                FFields.SetFieldIndex(this, Value);
            }
        }

        /// <summary>
        /// Mirrors SetCalculated: turning the flag off only reverts a field that is currently a
        /// lookup field.
        /// </summary>
        internal void SetLookup(bool Value)
        {
            if (Value)
            {
                FieldKind = TFieldKind.fkLookup;
            }
            else
            {
                if (FieldKind == TFieldKind.fkLookup)
                {
                    FieldKind = TFieldKind.fkData;
                }
            }
        }

        /// <summary>
        /// A field cannot look up into its own dataset; that combination is reported as a circular
        /// data link before the assignment. Null is accepted and detaches the lookup source.
        /// </summary>
        internal void SetLookupDataSet(TDataSet Value)
        {
            CheckInactive();
            if (Value != null && object.Equals(Value, FDataSet))
            {
                Unit.DatabaseError(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                    "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
            }
            FLookupDataSet = Value;
        }

        /// <summary>
        /// The lookup and key settings below can only change while the owning dataset passes its
        /// inactive check, because they take effect when fields are bound on opening.
        /// </summary>
        internal void SetLookupKeyFields(string Value)
        {
            CheckInactive();
            FLookupKeyFields = Value;
        }

        internal void SetLookupResultField(string Value)
        {
            CheckInactive();
            FLookupResultField = Value;
        }

        internal void SetKeyFields(string Value)
        {
            CheckInactive();
            FKeyFields = Value;
        }

        internal void SetLookupCache(bool Value)
        {
            CheckInactive();
            FLookupCache = Value;
        }

        /// <summary>
        /// Writes into the dataset's new-value state buffer for this field rather than into the
        /// active record.
        /// </summary>
        internal void SetNewValue(object Value)
        {
            DataSet.SetStateFieldValue(TDataSetState.dsNewValue, this, Value);
        }

        /// <summary>
        /// Read-only and visibility changes both count as layout changes, so dataset listeners get
        /// the layout-affecting event.
        /// </summary>
        internal void SetReadOnly(bool Value)
        {
            if (FReadOnly != Value)
            {
                FReadOnly = Value;
                PropertyChanged(true);
            }
        }

        internal void SetVisible(bool Value)
        {
            if (FVisible != Value)
            {
                FVisible = Value;
                PropertyChanged(true);
            }
        }

        /// <summary>
        /// Validates lookup configuration. With Checking true, an error is reported when the lookup
        /// dataset, LookupKeyFields or LookupResultField is missing; by the grouping of the
        /// condition, an empty KeyFields is reported whatever Checking is.
        /// </summary>
        internal void PrepareLookup(bool Checking)
        {
            if (Checking && ((FLookupDataSet == null) || (SystemUnit.CompareStrings(FLookupKeyFields, "") == 0) ||
                (SystemUnit.CompareStrings(FLookupResultField, "") == 0)) || 
                (SystemUnit.CompareStrings(FKeyFields, "") == 0))
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit),
                    "Elrevia.Vcl.DBConsts:SLookupInfoError"), new object[] { DisplayName }, null);
            }

            // KeyFields must name fields of this dataset; the check runs in both modes.
            FFields.CheckFieldNames(FKeyFields);
            // In checking mode the lookup dataset is opened so its own field names can be
            // verified; FieldByName is called only for its check that the result field exists.
            if (Checking)
            {
                FLookupDataSet.Open();
                FLookupDataSet.FFields.CheckFieldNames(FLookupKeyFields);
                FLookupDataSet.FieldByName(FLookupResultField);
            }
        }

        internal void WriteAttributeSet(TWriter Writer)
        {
            Writer.WriteString(FAttributeSet);
        }

        /// <summary>
        /// Both writers emit a constant true; ReadCalculated and ReadLookup turn that back into the
        /// field kind.
        /// </summary>
        internal void WriteCalculated(TWriter Writer)
        {
            Writer.WriteBoolean(true);
        }

        internal void WriteLookup(TWriter Writer)
        {
            Writer.WriteBoolean(true);
        }

        /// <summary>
        /// Builds, but does not raise, the error used when a value is accessed as an unsupported
        /// type; callers throw the returned object, and subclasses may override the message.
        /// </summary>
        protected internal virtual EDatabaseError AccessError(string TypeName)
        {
            string res = SystemUnit.LoadResourceString(typeof(DBConsts.Unit),
                "Elrevia.Vcl.DBConsts:SFieldAccessError");
            return new EDatabaseError(SysUtils.Unit.Format(res, new object[] { DisplayName, TypeName }));
        }

        /// <summary>
        /// Called when fields are bound or unbound; only lookup fields react, and only when
        /// binding. A cached lookup fills its list now (RefreshLookupList also runs PrepareLookup);
        /// an uncached one only validates its settings.
        /// </summary>
        protected internal virtual void Bind(bool Binding)
        {
            if (FFieldKind == TFieldKind.fkLookup)
            {
                if (Binding)
                {
                    if (LookupCache)
                    {
                        RefreshLookupList();
                    }
                    else
                    {
                        PrepareLookup(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the owning dataset's CheckInactive; a detached field has nothing to check and
        /// passes.
        /// </summary>
        protected internal void CheckInactive()
        {
            if (FDataSet != null)
            {
                FDataSet.CheckInactive();
            }
        }

        /// <summary>
        /// Raises OnChange; subclasses may override to add work around it.
        /// </summary>
        protected internal virtual void Change()
        {
            if (FOnChange != null)
            {
                FOnChange(this);
            }
        }

        /// <summary>
        /// Broadcasts a field-change data event carrying this field, and needs FDataSet to be
        /// assigned.
        /// </summary>
        protected internal void DataChanged()
        {
            FDataSet.DataEvent(TDataEvent.deFieldChange, this);
        }

        /// <summary>
        /// Registers three pseudo-properties with the filer. Each is written only when its
        /// ShouldWrite check is true: a difference from the ancestor when inheriting, otherwise a
        /// non-default value.
        /// </summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            // The holder carries the filer into the static ShouldWrite checks, which need its
            // Ancestor.
            PersistentFilerHolder Holder = default(PersistentFilerHolder);
            Holder.Filer = Filer;
            Filer.DefineProperty("AttributeSet", new TReaderProc(ReadAttributeSet), new TWriterProc(WriteAttributeSet), 
                ShouldWriteAttributeSet(this, ref Holder));
            Filer.DefineProperty("Calculated", new TReaderProc(ReadCalculated), new TWriterProc(WriteCalculated), 
                ShouldWriteCalculated(this, ref Holder));
            Filer.DefineProperty("Lookup", new TReaderProc(ReadLookup), new TWriterProc(WriteLookup), 
                ShouldWriteLookup(this, ref Holder));
        }
        void IPersistentHooks.DefineProperties(TFiler Filer)
         {DefineProperties(Filer);}


        /// <summary>
        /// Empty hook for subclasses that keep buffers of their own.
        /// </summary>
        protected internal virtual void FreeBuffers()
        {
        }

        /// <summary>
        /// Base conversion to BCD goes through GetAsCurrency, which in turn goes through
        /// GetAsFloat, so a subclass that only implements float access still gets BCD and Currency
        /// reads.
        /// </summary>
        protected internal virtual TBcd GetAsBCD()
        {
            TBcd Result = default(TBcd);

            Result = (TBcd)GetAsCurrency();

            // CloneDigits is applied to the result before returning; the AsBCD getter does the
            // same again.
            Result.CloneDigits();
            return Result;
        }

        /// <summary>
        /// Type-specific getters and setters that just throw AccessError mark conversions the base
        /// class cannot perform; a typed subclass overrides the ones it supports.
        /// </summary>
        protected internal virtual bool GetAsBoolean()
        {
            throw AccessError("Boolean");
        }

        /// <summary>
        /// Returns the raw field bytes in non-native format through an unmanaged scratch buffer of
        /// DataSize bytes, freed in the finally block even when GetData throws.
        /// </summary>
        protected internal virtual byte[] GetAsByteArray()
        {
            byte[] Result = null;


            IntPtr tempPtr = Marshal.AllocHGlobal(DataSize);

            try
            {
                // A null field yields an empty array rather than null; otherwise exactly DataSize
                // bytes are copied, so with a DataSize of 0 the result is also empty.
                if (!GetData(tempPtr, false))
                {
                    Result = new byte[0];
                }
                else
                {
                    Result = new byte[DataSize];
                    Marshal.Copy(tempPtr, Result, 0, DataSize);

                }
            }
            finally
            {
                Marshal.FreeHGlobal(tempPtr);
            }
            return Result;

        }

        /// <summary>
        /// Currency is derived from the float value, so it inherits whatever GetAsFloat supports or
        /// rejects.
        /// </summary>
        protected internal virtual Currency GetAsCurrency()
        {
            return (Currency)GetAsFloat();
        }

        protected internal virtual TDateTime GetAsDateTime()
        {
            throw AccessError("DateTime");
        }

        protected internal virtual double GetAsFloat()
        {
            throw AccessError("Float");
        }

        protected internal virtual int GetAsInteger()
        {
            throw AccessError("Integer");
        }

        protected internal virtual TSQLTimeStamp GetAsSqlTimeStamp()
        {
            throw AccessError("SQLTimeStamp");
        }

        /// <summary>
        /// With no typed value to show, the base class returns its class description, such as a
        /// parenthesised type name.
        /// </summary>
        protected internal virtual string GetAsString()
        {
            return GetClassDesc();
        }

        protected internal virtual object GetAsVariant()
        {
            throw AccessError("Variant");
        }

        /// <summary>
        /// Only fields with a positive FieldNo, that is fields mapped to a dataset column, can be
        /// modified; calculated or lookup fields report false.
        /// </summary>
        protected internal virtual bool GetCanModify()
        {
            if (FieldNo > 0)
            {
                // Outside key-entry state a field is editable when it is not read-only and the
                // dataset itself allows modification.
                if (DataSet.State != TDataSetState.dsSetKey)
                {
                    return !ReadOnly && DataSet.CanModify;
                }
                else
                {
                    // While the dataset is in dsSetKey state only index fields can take key
                    // values, whatever ReadOnly says.
                    return IsIndexField;
                }
            }
            else
            {
                return false;
            }
        }

     

        /// <summary>
        /// Derives a short description from the runtime class name using length-prefixed byte
        /// strings, in which byte 0 holds the length and characters start at index 1.
        /// </summary>
        protected internal virtual string GetClassDesc()
        {
            int I = 0;
           int J = 0;
            string Result = "";
            byte[]Name = new byte[64];

            byte[] temp = new byte[256];
            // The class name is converted into a 255-character short string and then cut to at
            // most 63 characters in Name.
            SystemUnit.StringToShortString(ref temp, 255, ClassName(SystemUnit.GetClassOf(this) as FieldClass));
            SystemUnit.AssignShortString(ref Name, temp, 63);
            I = 1;
            J = (sbyte)Name[0];
            // When the first character has code 84, it is skipped by starting the copy at index 2.
            if (Name[1] == 84)
            {
                I = 2;
            }
            // A trailing FIELD suffix (compared case-insensitively) is removed when at least five
            // characters follow I. Example: a 10-character name that passes the check at 580 and
            // ends in Field gives I = 2 and J = 10 - 5 = 5, so characters 2 to 5 are kept.
            if ((J - I) >= 5)
            {
                byte[] temp2 = new byte[64];
                SystemUnit.CopyShortString(ref temp2, 64, Name, J - 4, 5);
                if (SysUtils.Unit.CompareText(SystemUnit.ShortStringToString(temp2), "FIELD") == 0)
                {
                    J -= 5;
                }

            }
            byte[] Desc = new byte[64];
            SystemUnit.CopyShortString(ref Desc, 64, Name, I, J + 1 - I);
            SysUtils.Unit.FmtStr(ref Result, "(%s)", new object[] { Desc });
            // The description is upper-cased only when the field holds a value, so a null field
            // keeps the original case.
            if (!IsNull)
            {
                Result = SysUtils.Unit.WideUpperCase(Result);
            }
            return Result;
        }

        /// <summary>
        /// The base class has no storage of its own; typed subclasses report their buffer size. A
        /// size of 0 makes CopyData and GetAsByteArray do no copying.
        /// </summary>
        protected internal virtual int GetDataSize()
        {
            return 0;
        }

        /// <summary>
        /// Copies exactly DataSize bytes one at a time; GetData uses it to hand out the pending
        /// validation buffer, and both pointers must cover at least DataSize bytes.
        /// </summary>
        protected internal virtual void CopyData(IntPtr Source, IntPtr Dest)
        {

            int I = 0;
            int Last2 = 0;

            for (I = 0, Last2 = DataSize - 1; I <= Last2; I++)
            {
                Marshal.WriteByte(Dest, I, Marshal.ReadByte(Source, I));
            }

        }

        protected internal virtual int GetDefaultWidth()
        {
            return 10;
        }

        /// <summary>
        /// Computes the column number, adjusting it for fields nested in object fields. Only
        /// non-blob data fields inside a parent are adjusted; the rest return FFieldNo unchanged.
        /// </summary>
        protected internal virtual int GetFieldNo()
        {
            int Result = FFieldNo;


            if ((FParentField != null) && !(SystemUnit.GetClassOf(this) as FieldClass).IsBlob() && (FieldKind == TFieldKind.fkData))
            {
                // A field with its own positive offset simply adds it; example: FFieldNo 3 and
                // Offset 2 give 5.
                if (Offset > 0)
                {
                    Result += Offset;
                }
                else
                {
                    // Otherwise the ancestor chain is walked upward to the first parent with a
                    // positive offset, which adds Offset * (Size + 1). Example: FFieldNo 3 with a
                    // parent of Offset 2 and Size 4 gives 3 + 2 * 5 = 13. The walk stops at the
                    // first such parent.
                    TObjectField AField = FParentField;
                    if (AField != null)
                    {
                        do
                        {
                            if (AField.Offset > 0)
                            {
                                Result += AField.Offset * (AField.Size + 1);
                                break;
                            }
                            AField = AField.ParentField;
                        }
                        while (!(AField == null));
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// A field has constraints when any of the custom constraint, imported constraint or
        /// default expression is non-empty.
        /// </summary>
        protected internal virtual bool GetHasConstraints()
        {
            if (SystemUnit.CompareStrings(CustomConstraint, "") == 0 &&
                SystemUnit.CompareStrings(ImportedConstraint, "") == 0 &&
                SystemUnit.CompareStrings(DefaultExpression, "") == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Asks for the data with a zero buffer, which only reports whether a value exists without
        /// copying anything; no value means null.
        /// </summary>
        protected internal virtual bool GetIsNull()
        {
            return !GetData(System.IntPtr.Zero, true);
        }

        protected internal virtual int GetSize()
        {
            return FSize;
        }

        /// <summary>
        /// Base text conversion ignores the DisplayText flag and uses AsString; typed subclasses
        /// may override to format differently for display and edit.
        /// </summary>
        protected internal virtual void GetText(ref string Text, bool DisplayText)
        {
            Text = GetAsString();
        }

        /// <summary>
        /// Besides the standard handling, drops the reference to a lookup dataset that is being
        /// removed, so the field never holds a reference to a removed component.
        /// </summary>
        protected internal virtual void Notification(Component AComponent, TOperation Operation)
        {
            TComponentHelper.Notification(this, AComponent, Operation);
            if (Operation == TOperation.opRemove)
            {
                if (object.Equals(AComponent, FLookupDataSet))
                {
                    FLookupDataSet = null;
                }
            }
        }
        void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation)  { Notification(AComponent, Operation); }

        /// <summary>
        /// Notifies listeners only while the dataset is active; a closed or missing dataset makes
        /// this do nothing. The layout flag picks entry 4 of DataEventTypes, otherwise entry 2.
        /// </summary>
        protected internal void PropertyChanged(bool LayoutAffected)
        {
            if (FDataSet != null)
            {
                if (FDataSet.Active)
                {
                    FDataSet.DataEvent(Unit.DataEventTypes[LayoutAffected ? 4 : 2], 0);
                }

            }
        }

        /// <summary>
        /// After the standard streaming, the reader's parent becomes this field's owner: an object
        /// field parent is set through ParentField, a dataset through DataSet. The setters perform
        /// the list registration.
        /// </summary>
        protected internal virtual void ReadState(TReader Reader)
        {
            TComponentHelper.ReadState(this, Reader);
            if (Reader.Parent is TObjectField)
            {
                ParentField = (TObjectField)Reader.Parent;
            }
            else
            {
                if (Reader.Parent is TDataSet)
                {
                    DataSet = (TDataSet)Reader.Parent;
                }
            }
        }
        void IComponentDesignHooks.ReadState(TReader Reader)  { ReadState(Reader); }


        /// <summary>
        /// BCD writes go through Currency and then Float, matching the read path, so a
        /// float-capable subclass accepts all three.
        /// </summary>
        protected internal virtual void SetAsBCD(TBcd Value)
        {
            SetAsCurrency((Currency)Value);
        }

        protected internal virtual void SetAsBoolean(bool Value)
        {
            throw AccessError("Boolean");
        }

        /// <summary>
        /// Writes raw bytes in non-native format. Input longer than DataSize is reported as an
        /// invalid byte array before any allocation.
        /// </summary>
        protected internal virtual void SetAsByteArray( byte[] Value)
        {
            IntPtr tempPtr;

            if ((Value != null ? Value.Length : 0) > DataSize)
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                    "Elrevia.Vcl.DBConsts:SInvalidVarByteArray"), new object[] { DisplayName }, null);
            }
            tempPtr = Marshal.AllocHGlobal(DataSize);
            try
            {
                // The scratch buffer is zero-filled first, so shorter input is padded: with
                // DataSize 8 and a 3-byte array, the last 5 bytes are zero. A null array writes an
                // all-zero buffer rather than clearing the field.
                Elrevia.Vcl.DBCommon.Unit.InitializeBuffer(tempPtr, DataSize, 0);
                if (Value != null)
                {
                    Marshal.Copy(Value, 0, tempPtr, Value.Length);
                }
                SetData(tempPtr, false);
            }
            finally
            {
                Marshal.FreeHGlobal(tempPtr);
            }

        }

        protected internal virtual void SetAsCurrency(Currency Value)
        {
            SetAsFloat((double)Value);
        }

        protected internal virtual void SetAsDateTime(TDateTime Value)
        {
            throw AccessError("DateTime");
        }

        protected internal virtual void SetAsFloat(double Value)
        {
            throw AccessError("Float");
        }

        protected internal virtual void SetAsInteger(int Value)
        {
            throw AccessError("Integer");
        }

        protected internal virtual void SetAsSQLTimeStamp(TSQLTimeStamp Value)
        {
            throw AccessError("SQLTimeStamp");
        }

        /// <summary>
        /// The base class accepts no string input, so Text assignment without an OnSetText handler
        /// also ends here.
        /// </summary>
        protected internal virtual void SetAsString(string Value)
        {
            throw AccessError("String");
        }

        /// <summary>
        /// A null variant clears the field; any other value goes to SetVarValue, and a variant
        /// conversion failure there is turned into a field-value error naming the field.
        /// </summary>
        protected internal virtual void SetAsVariant(object Value)
        {
            if (Variants.Unit.VarIsNull(Value))
            {
                Clear();
            }
            else
            {
                {
                    try
                    {
                        SetVarValue(Value);
                    }
                    catch (EVariantError E)
                    {
                        {
                            // The caught variant error is published as the current exception while
                            // the database error is reported, and reset afterwards.
                            SystemUnit.CurrentException = E;
                            Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit),
                                "Elrevia.Vcl.DBConsts:SFieldValueError"), new object[] { DisplayName }, null);
                            SystemUnit.CurrentException = null;
                        }
                    }
                }

            }

        }

        /// <summary>
        /// Moves the field to another dataset (or detaches it with null). Both the old and the new
        /// dataset must pass their inactive checks, and the name must be unique in the new list.
        /// </summary>
        protected internal virtual void SetDataSet(TDataSet ADataSet)
        {
            if (!object.Equals(ADataSet, FDataSet))
            {
                if (FDataSet != null)
                {
                    FDataSet.CheckInactive();
                }

                // Aggregate fields live in the dataset's FAggFields list, all other kinds in
                // FFields; the same split applies to the removal and addition below.
                if (ADataSet != null)
                {
                    ADataSet.CheckInactive();
                    if (FieldKind == TFieldKind.fkAggregate)
                    {
                        ADataSet.FAggFields.CheckFieldName(FFieldName);
                    }
                    else
                    {
                        ADataSet.FFields.CheckFieldName(FFieldName);
                    }
                }

                // A nested field whose parent belongs to another dataset is detached from that
                // parent. Otherwise it is removed from the old dataset's list, because a nested
                // field is registered only in its parent.
                if (FParentField != null && !object.Equals(FParentField.DataSet, ADataSet))
                {
                    FParentField.FFields.Remove(this);
                    FParentField = null;
                }
                else if (FDataSet != null)
                {
                    if (FieldKind == TFieldKind.fkAggregate)
                    {
                        FDataSet.FAggFields.Remove(this);
                    }
                    else
                    {
                        FDataSet.FFields.Remove(this);
                    }
                }

                // The field joins the new dataset's list only as a top-level field; one that still
                // has a parent in that dataset stays registered only with the parent.
                if (ADataSet != null && FParentField == null)
                {
                    if (FieldKind == TFieldKind.fkAggregate)
                    {
                        ADataSet.FAggFields.Add(this);
                    }
                    else
                    {
                        ADataSet.FFields.Add(this);
                    }
                }

                FDataSet = ADataSet;
            }
        }

        /// <summary>
        /// Sets the type directly, with no inactive check or notification.
        /// </summary>
        protected internal void SetDataType(TFieldType Value)
        {
            FDataType = Value;
        }

        /// <summary>
        /// Changes FieldKind after the owning list validates the new kind through CheckFieldKind.
        /// </summary>
        protected internal virtual void SetFieldKind(TFieldKind Value)
        {
            if (FFieldKind != Value)
            {
                if (FFields != null)
                {
                    FFields.CheckFieldKind(Value, this);
                }

                // With a dataset designer attached, the change is wrapped in BeginDesign and
                // EndDesign and the inactive check is skipped. Without a designer, CheckInactive
                // must pass first.
                if (DataSet != null && DataSet.FDesigner != null)
                {
                    TDataSetDesigner P = DataSet.Designer;
                    P.BeginDesign();
                    try
                    {
                        FFieldKind = Value;
                    }
                    finally
                    {
                        P.EndDesign();
                    }
                }
                else
                {
                    CheckInactive();
                    FFieldKind = Value;
                }
            }
        }

        /// <summary>
        /// Nests the field under an object field or, with null, promotes it to a top-level field of
        /// its dataset. The old and new datasets must pass their inactive checks.
        /// </summary>
        protected internal virtual void SetParentField(TObjectField AField)
        {
            if (!object.Equals(AField, FParentField))
            {
                if (FDataSet != null)
                {
                    FDataSet.CheckInactive();
                }

                if (AField != null)
                {
                    if (AField.DataSet != null)
                    {
                        AField.DataSet.CheckInactive();
                    }

                    // The name is checked against the new parent's children before the field is
                    // added there.
                    AField.Fields.CheckFieldName(FFieldName);
                    AField.Fields.Add(this);
                    if (FDataSet != null)
                    {
                        FDataSet.FFields.Remove(this);
                    }

                    // A nested field takes its parent's dataset and is removed from that dataset's
                    // top-level list, so it appears in only one list.
                    FDataSet = AField.DataSet;
                }
                else if (FDataSet != null)
                {
                    // Clearing the parent of an attached field re-registers it as a top-level
                    // field of its dataset.
                    FDataSet.FFields.Add(this);
                }

                // The old parent is detached last, after the new registration is in place.
                if (FParentField != null)
                {
                    FParentField.Fields.Remove(this);
                }
                FParentField = AField;
            }
        }

        /// <summary>
        /// Size can only change while inactive, and the class-level CheckTypeSize decides which
        /// sizes are legal; for the base class only 0 is accepted.
        /// </summary>
        protected internal virtual void SetSize(int Value)
        {
            CheckInactive();
            (SystemUnit.GetClassOf(this) as FieldClass).CheckTypeSize(Value);
            FSize = Value;
        }

        /// <summary>
        /// Text input is interpreted as a string value; subclasses may override to parse formatted
        /// text.
        /// </summary>
        protected internal virtual void SetText(string Value)
        {
            SetAsString(Value);
        }

        protected internal virtual void SetVarValue( object Value)
        {
            throw AccessError("Variant");
        }

        /// <summary>
        /// Changing how values are generated requires the dataset to pass its inactive check.
        /// </summary>
        protected internal void SetAutoGenerateValue(TAutoRefreshFlag Value)
        {
            CheckInactive();
            FAutoGenerateValue = Value;
        }

        /// <summary>
        /// Disposes once, guarded by Disposed_. An attached dataset is closed before the field
        /// leaves its field list, and the lookup list is freed.
        /// </summary>
        public virtual void Dispose()
        {
            if (Disposed_ == false)
            {
                if (FDataSet != null)
                {
                    FDataSet.Close();
                    if (FFields != null)
                    {
                        FFields.Remove(this);
                    }
                }

                // FreeAndNil takes an object by reference, so the list goes through a temporary
                // object variable and the result, null, is written back to FLookupList.
                object TempFLookupList = FLookupList as object;
                SysUtils.Unit.FreeAndNil(ref TempFLookupList);
                FLookupList = TempFLookupList as TLookupList;
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// A null source clears the field, another field copies its Value through the variant path,
        /// and anything else goes to the generic persistent assignment.
        /// </summary>
        public virtual void Assign(MarshalByRefObject Source)
        {
            if (Source == null)
            {
                Clear();
            }
            else if (Source is TField)
            {
                Value = ((TField)Source).Value;
            }
            else
            {
                TPersistentHelper.Assign(this, Source);
            }
        }

        /// <summary>
        /// Sends a variant to the typed setter that matches its VarType code. Codes not handled in
        /// the switch fall through to the array, SQL timestamp and FMTBcd checks below; anything
        /// left is reported as a value error.
        /// </summary>
        public void AssignValue( object Value)
        {
            int temp = Variants.Unit.VarType(Value);
            switch (temp)
            {
                // These two codes mean no value, so the field is cleared rather than assigned.
                case 0:
                case 1:
                    Clear();
                    return;
                
                // Each integer-like code, whatever its size, is narrowed to int through
                // Convert.ToInt32 before AsInteger is set.
                case 2:
                case 3:
                case 16:
                case 17:
                case 18:
                case 19:
                case 20:
                case 21:
                    AsInteger = Convert.ToInt32(Value);

                    return;
                
                case 4:
                case 5:
                    AsFloat = Convert.ToDouble(Value);
                    return;
                
                case 6:
                    AsCurrency = (Currency)Value;

                    return;
                
                case 7:
                case 23:
                    AsDateTime = VariantHelper.op_Implicit(Value);

                    return;
                
                case 8:
                case 22:
                    AsString = (string)Value;

                    return;
                
                // The codes that break here, like any code with no case, continue to the checks
                // after the switch.
                case 9:
                case 10:
                    break;
                
                case 11:
                    AsBoolean = (bool)Value;

                    return;
                
                case 12:
                    AsVariant = Value;

                    return;
                
                case 13:
                    break;
                
                case 14:
                    AsBCD = TBcd.op_Implicit(Value);

                    return;
                
                case 15:
                    break;
            }

            // Arrays go in as whole variants. The custom SQL timestamp and FMTBcd variant types
            // are tested by recomputing VarType and comparing it with their registered codes.
            if (Variants.Unit.VarIsArray(Value))
            {
                AsVariant = Value;
            }
            else if (Variants.Unit.VarType(Value) == SqlTimSt.Unit.VarSQLTimeStamp ())
            {
                AsDateTime = (TDateTime)Value;
            }
            else if (Variants.Unit.VarType(Value) == FMTBcd.Unit.VarFMTBcd ())
            {
                AsBCD = (TBcd)Value;
            }
            else
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                    "Elrevia.Vcl.DBConsts:SFieldValueError"), new object[] { DisplayName }, null);
            }
        }

        /// <summary>
        /// Only data and internal-calculated fields hold stored values, so only they are nulled by
        /// writing a zero buffer; other kinds ignore Clear.
        /// </summary>
        public virtual void Clear()
        {
            TFieldKind temp = FieldKind;

            if (temp == TFieldKind.fkData || temp == TFieldKind.fkInternalCalc)
            {
                SetData(IntPtr.Zero, true);
            }
        }

        /// <summary>
        /// Asks controls linked to the dataset to focus the one showing this field, but only while
        /// the dataset is active.
        /// </summary>
        public void FocusControl()
        {
            if (FDataSet != null && DataSet.Active)
            {
                TField Self = this;
                DataSet.DataEvent(TDataEvent.deFocusControl, Self);
            }
        }

        /// <summary>
        /// Reads the field's bytes into Buffer and reports whether the field has a value. A zero
        /// Buffer only tests for a value. A missing dataset is reported as an error first.
        /// </summary>
        public bool GetData(IntPtr Buffer, bool NativeFormat = true)
        {
            bool Result = false;
            if (FDataSet == null)
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                    "Elrevia.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName }, null);
            }

            // While OnValidate runs, reads come from the pending buffer set by SetData or
            // Validate, so a handler sees the value being written, not the stored one.
            if (FValidating)
            {
                // A zero pending buffer means the pending value is null; data is copied only when
                // there is both a value and a target buffer.
                Result = !(FValueBuffer == System.IntPtr.Zero);
                if (Result && Buffer != System.IntPtr.Zero)
                {

                    CopyData(FValueBuffer, Buffer);

                }
            }
            else
            {
                // Outside validation the dataset supplies the data, in native or display format as
                // NativeFormat requests.
                Result = FDataSet.GetFieldData(this, Buffer, NativeFormat);
            }

            return Result;
        }

        /// <summary>
        /// The owning object field takes precedence over the dataset as the streaming parent,
        /// matching how ReadState and SetParentComponent assign ownership.
        /// </summary>
        public virtual Component GetParentComponent()
        {
            if (ParentField != null)
            {
                return ParentField;
            }
            else
            {
                return DataSet;
            }
        }

        public virtual bool HasParent()
        {
            return true;
        }

        /// <summary>
        /// ValidChars is a 32-byte bit set, so it covers character codes 0 to 255.
        /// </summary>
        public virtual bool IsValidChar(char InputChar)
        {
            return SystemUnit.InSet(ValidChars, (int)InputChar, 32);
        }

        /// <summary>
        /// Rebuilds the cached lookup list by reading every row of the lookup dataset; each row
        /// adds one pair of key values and result value.
        /// </summary>
        public void RefreshLookupList()
        {
            if (LookupDataSet != null)
            {
                {
                    // This local shadows the DataSet property, so the loop below walks the lookup
                    // dataset, not the field's own dataset.
                    TDataSet DataSet = LookupDataSet;
                    bool OldActive = DataSet.Active;
                    // PrepareLookup(true) validates the settings and opens the lookup dataset,
                    // which is why its prior Active state is saved first.
                    PrepareLookup(true);
                    DataSet = LookupDataSet;
                    try
                    {
                        ((TList)LookupList).Clear();
                        // Controls are disabled during the scan so stepping through every record
                        // does not repaint bound controls; the finally block re-enables them.
                        DataSet.DisableControls();
                        try
                        {
                            DataSet.First();
                            while (!DataSet.Eof)
                            {
                                FLookupList.Add(DataSet.get_FieldValues(LookupKeyFields), 
                                    DataSet.get_FieldValues(LookupResultField));
                                DataSet.Next();
                            }
                        }
                        finally
                        {
                            DataSet.EnableControls();
                        }
                    }
                    finally
                    {
                        // Restores the lookup dataset's original state, so a dataset that was
                        // closed before the refresh is closed again.
                        DataSet.Active = OldActive;
                    }
                }

            }
            else
            {
                // Without a lookup dataset there is nothing to cache, but the field's own
                // KeyFields are still validated.
                PrepareLookup(false);
            }
        }

        /// <summary>
        /// Writes Buffer into the field through the dataset; a zero Buffer writes null. A missing
        /// dataset is reported as an error first.
        /// </summary>
        public void SetData(IntPtr Buffer, bool NativeFormat = true)
        {
            if (FDataSet == null)
            {
                Unit.DatabaseErrorFmt(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                    "Elrevia.Vcl.DBConsts:SDataSetMissing"), new object[] { DisplayName }, null);
            }

            // Publishing the buffer for the duration of the write lets Validate, if the dataset
            // triggers it, expose the incoming value through GetData; it is reset in the finally
            // block even when the write fails.
            FValueBuffer = Buffer;
            try
            {
                FDataSet.SetFieldData(this, Buffer, NativeFormat);
            }
            finally
            {
                FValueBuffer = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Empty in the base class; the type is fixed by the subclass.
        /// </summary>
        public virtual void SetFieldType (TFieldType Value)
        {
        }

        /// <summary>
        /// Ignored while the component is loading, because ReadState sets the parent then. Any
        /// parent that is not an object field is cast to TDataSet.
        /// </summary>
        public virtual void SetParentComponent(Component AParent)
        {
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
            {
                if (AParent is TObjectField)
                {
                    ParentField = (TObjectField)AParent;
                }
                else
                {
                    DataSet = (TDataSet)AParent;
                }
            }
        }

        /// <summary>
        /// Runs OnValidate with Buffer as the pending value when a handler exists; without one,
        /// nothing happens and Buffer is not recorded.
        /// </summary>
        public void Validate(IntPtr Buffer)
        {
            if (get_OnValidate() != null)
            {
                // A pending buffer already set by an enclosing SetData call is kept, so both paths
                // expose the same data.
                if (FValueBuffer == System.IntPtr.Zero)
                {
                    FValueBuffer = Buffer;
                }

                // FValidating switches GetData to the pending buffer for the duration of the
                // handler and is reset in the finally block even if the handler throws.
                FValidating = true;
                try
                {
                    get_OnValidate().Invoke(this);
                }
                finally
                {
                    FValidating = false;
                }
            }
        }

        /// <summary>
        /// The getter runs CloneDigits on the value returned by GetAsBCD, so the result goes
        /// through CloneDigits twice on the base path.
        /// </summary>
        [Browsable(false)]
        public TBcd AsBCD
        {
            get
            {
                TBcd Result = default(TBcd);

                Result = GetAsBCD();
                Result.CloneDigits();
                return Result;

            }
            set
            {
                SetAsBCD(value);
            }
        }

        /// <summary>
        /// The typed properties below forward directly to the virtual getters and setters, so
        /// overriding those changes every accessor path, including AssignValue.
        /// </summary>
        [Browsable(false)]
        public bool AsBoolean
        {
            get
            {
                return GetAsBoolean();
            }
            set
            {
                SetAsBoolean(value);
            }
        }

        [Browsable(false)]
        public Currency AsCurrency
        {
            get
            {
                return GetAsCurrency();
            }
            set
            {
                SetAsCurrency(value);
            }
        }

        [Browsable(false)]
        public TDateTime AsDateTime
        {
            get
            {
                return GetAsDateTime();
            }
            set
            {
                SetAsDateTime(value);
            }
        }

        [Browsable(false)]
        public TSQLTimeStamp AsSQLTimeStamp
        {
            get
            {
                return GetAsSqlTimeStamp();
            }
            set
            {
                SetAsSQLTimeStamp(value);
            }
        }

        [Browsable(false)]
        public double AsFloat
        {
            get
            {
                return GetAsFloat();
            }
            set
            {
                SetAsFloat(value);
            }
        }

        [Browsable(false)]
        public int AsInteger
        {
            get
            {
                return GetAsInteger();
            }
            set
            {
                SetAsInteger(value);
            }
        }

        [Browsable(false)]
        public string AsString
        {
            get
            {
                return GetAsString();
            }
            set
            {
                SetAsString(value);
            }
        }

        [Browsable(false)]
        public  object AsVariant
        {
            
            get 
            {
                return GetAsVariant(); 
            }
            set 
            { 
                SetAsVariant(value); 
            }
        }

        [Browsable(false)]
        public string AttributeSet
        {
            get
            {
                return FAttributeSet;
            }
            set
            {
                FAttributeSet = value;
            }
        }

        [Browsable(false)]
        public bool Calculated
        {
            get
            {
                return IsCalculated();
            }
            set
            {
                SetCalculated(value);
            }
        }

        /// <summary>
        /// Computed on each read from FieldNo, ReadOnly and the dataset state.
        /// </summary>
        [Browsable(false)]
        public bool CanModify
        {
            get
            {
                return GetCanModify();
            }
        }

        [Browsable(false)]
        public object CurValue
        {
            
            get 
            {
                return GetCurrentValue(); 
            }
        }

        /// <summary>
        /// Assignment goes through SetDataSet, which moves the field between field lists, not just
        /// the reference.
        /// </summary>
        public TDataSet DataSet
        {
            
            get 
            {
                return FDataSet; 
            }
            set 
            { 
                SetDataSet(value); 
            }
        }

        /// <summary>
        /// The dataset link is never streamed as a property; ReadState rebuilds it from the
        /// reader's parent.
        /// </summary>
        public bool stored_DataSet() {return false;} 

        [Browsable(false)]
        public int DataSize
        {
            get
            {
                return GetDataSize();
            }
        }

        [Browsable(false)]
        public TFieldType DataType
        {
            get
            {
                return FDataType;
            }
        }

        [Browsable(false)]
        public string DisplayName
        {
            get
            {
                return GetDisplayLabelOrName();
            }
        }

        [Browsable(false)]
        public string DisplayText
        {
            get
            {
                return GetDisplayText();
            }
        }

        [Browsable(false)]
        public string EditMask
        {
            
            get 
            {
                return FEditMask; 
            }
            set 
            { 
                SetEditMask(value); 
            }
        }

        /// <summary>
        /// Returns the same string as EditMask, read-only.
        /// </summary>
        [Browsable(false)]
        public string EditMaskPtr
        {
            get
            {
                return FEditMask;
            }
        }

        [Browsable(false)]
        public int FieldNo
        {
            get
            {
                return GetFieldNo();
            }
        }

        [Browsable(false)]
        public string FullName
        {
            get
            {
                return GetFullName();
            }
        }

        [Browsable(false)]
        public bool IsIndexField
        {
            get
            {
                return HasIndexField();
            }
        }

        /// <summary>
        /// Evaluated on each read by probing GetData with a zero buffer.
        /// </summary>
        [Browsable(false)]
        public bool IsNull
        {
            get
            {
                return GetIsNull();
            }
        }

        [Browsable(false)]
        public bool Lookup
        {
            get
            {
                return IsLookupField();
            }
            set
            {
                SetLookup(value);
            }
        }

        /// <summary>
        /// Reading this property creates the list if needed, so it is never null.
        /// </summary>
        [Browsable(false)]
        public TLookupList LookupList
        {
            get
            {
                return GetLookupList();
            }
        }

        [Browsable(false)]
        public object NewValue
        {
            
            get 
            {
                return GetNewValue(); 
            }
            set 
            { 
                SetNewValue(value); 
            }
        }

        [Browsable(false)]
        public int Offset
        {
            get
            {
                return FOffset;
            }
        }

        [Browsable(false)]
        public object OldValue
        {
            
            get 
            {
                return GetOldValue(); 
            }
        }

        [Browsable(false)]
        public TObjectField ParentField
        {
            get
            {
                return FParentField;
            }
            set
            {
                SetParentField(value);
            }
        }

        [Browsable(false)]
        public int Size
        {
            get
            {
                return GetSize();
            }
            set
            {
                SetSize(value);
            }
        }

        [Browsable(false)]
        public string Text
        {
            get
            {
                return GetTextValue();
            }
            set
            {
                SetTextValue(value);
            }
        }

        /// <summary>
        /// Both directions go through CopySet with a fixed length of 32 bytes.
        /// </summary>
        [Browsable(false)]
        public byte[] ValidChars
        {
            get
            {
                byte[] Result = default(byte[]);
                SystemUnit.CopySet(ref Result, FValidChars, 32);
                return Result;

            }
            set
            {
                SystemUnit.CopySet(ref FValidChars, value, 32);
            }
        }

        /// <summary>
        /// Value and AsVariant share the variant getter and setter; a null variant assigned here
        /// clears the field.
        /// </summary>
        [Browsable(false)]
        public object Value
        {
            
            get 
            {
                return GetAsVariant(); 
            }
            set 
            { 
                SetAsVariant(value); 
            }
        }

        [DefaultValue((short)0), Browsable(true)]
        public TAlignment Alignment
        {
            
            get 
            {
                return FAlignment; 
            }
            set 
            { 
                SetAlignment(value); 
            }
        }

        [DefaultValue((short)0), Browsable(true)]
        public TAutoRefreshFlag AutoGenerateValue
        {
            
            get 
            {
                return FAutoGenerateValue; 
            }
            set 
            { 
                SetAutoGenerateValue(value); 
            }
        }

        [Browsable(true)]
        public string CustomConstraint
        {
            
            get 
            {
                return FCustomConstraint; 
            }
            set 
            { 
                FCustomConstraint = value;
            }
        }

        [Browsable(true)]
        public string ConstraintErrorMessage
        {
            
            get 
            {
                return FConstraintErrorMessage; 
            }
            set 
            { 
                FConstraintErrorMessage = value;
            }
        }

        [Browsable(true)]
        public string DefaultExpression
        {
            
            get 
            {
                return FDefaultExpression; 
            }
            set 
            { 
                FDefaultExpression = value;
            }
        }

        /// <summary>
        /// Accessor methods for DisplayLabel and DisplayWidth: the getters apply the fallbacks and
        /// the stored methods tell the streaming code whether an explicit value exists.
        /// </summary>
        public string get_DisplayLabel() {return GetDisplayLabel();}
        public void set_DisplayLabel(string Value) {SetDisplayLabel(Value);}
        public bool stored_DisplayLabel() {return IsDisplayLabelStored();}
        public int get_DisplayWidth() {return GetDisplayWidth();}
        public void set_DisplayWidth(int Value) {SetDisplayWidth(Value);}
        public bool stored_DisplayWidth() {return IsDisplayWidthStored();}

        [Browsable(true), DefaultValue((short)0)]
        public TFieldKind FieldKind
        {
            
            get 
            {
                return FFieldKind; 
            }
            set 
            { 
                SetFieldKind(value); 
            }
        }

        [Browsable(true)]
        public string FieldName
        {
            
            get 
            {
                return FFieldName; 
            }
            set 
            { 
                SetFieldName(value); 
            }
        }

        [Browsable(true), DefaultValue((short)0)]
        public bool HasConstraints
        {
            
            get 
            {
                return GetHasConstraints(); 
            }
        }

        /// <summary>
        /// The index is computed from list position, never streamed, and setting it moves the field
        /// within its owning list.
        /// </summary>
        public int get_Index() {return GetFieldIndex();}
        public void set_Index(int Value) {ChangeFieldIndex(Value);}
        public bool stored_Index() {return false;}

        [Browsable(true)]
        public string ImportedConstraint
        {
            
            get 
            {
                return FImportedConstraint; 
            }
            set 
            { 
                FImportedConstraint = value;
            }
        }

        [Browsable(true)]
        public TDataSet LookupDataSet
        {
            
            get 
            {
                return FLookupDataSet; 
            }
            set 
            { 
                SetLookupDataSet(value); 
            }
        }

        [Browsable(true)]
        public string LookupKeyFields
        {
            
            get 
            {
                return FLookupKeyFields; 
            }
            set 
            { 
                SetLookupKeyFields(value); 
            }
        }

        [Browsable(true)]
        public string LookupResultField
        {
            
            get 
            {
                return FLookupResultField; 
            }
            set 
            { 
                SetLookupResultField(value); 
            }
        }

        [Browsable(true)]
        public string KeyFields
        {
            
            get 
            {
                return FKeyFields; 
            }
            set 
            { 
                SetKeyFields(value); 
            }
        }

        /// <summary>
        /// Changing the cache flag needs the inactive check because Bind reads it when the dataset
        /// opens.
        /// </summary>
        [Browsable(true), DefaultValue((short)0)]
        public bool LookupCache
        {
            
            get 
            {
                return FLookupCache; 
            }
            set 
            { 
                SetLookupCache(value); 
            }
        }

        [Browsable(true)]
        public string Origin
        {
            
            get 
            {
                return FOrigin; 
            }
            set 
            { 
                FOrigin = value;
            }
        }

        [DefaultValue((short)3), Browsable(true)]
        public TProviderFlags ProviderFlags
        {
            
            get 
            {
                return FProviderFlags; 
            }
            set 
            { 
                FProviderFlags = value;
            }
        }

        [Browsable(true), DefaultValue((short)0)]
        public bool ReadOnly
        {
            
            get 
            {
                return FReadOnly; 
            }
            set 
            { 
                SetReadOnly(value); 
            }
        }

        [DefaultValue((short)0), Browsable(true)]
        public bool Required
        {
            
            get 
            {
                return FRequired; 
            }
            set 
            { 
                FRequired = value;
            }
        }

        [Browsable(true), DefaultValue((short)(-1))]
        public bool Visible
        {
            
            get 
            {
                return FVisible; 
            }
            set 
            { 
                SetVisible(value); 
            }
        }

        /// <summary>
        /// The handler accessors are synchronized on the instance, so reads and writes of each
        /// handler field do not interleave across threads.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFieldNotifyEvent get_OnChange() 
        {
            return FOnChange; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChange(TFieldNotifyEvent Value)  
        { 
            FOnChange = Value; 
        }

        /// <summary>
        /// The field holds one handler: adding replaces any existing handler rather than combining
        /// them.
        /// </summary>
        public event TFieldNotifyEvent OnChange
        {
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            { 
                set_OnChange(value); 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            { 
                // Removal clears the handler only when the given delegate is the one stored;
                // removing any other delegate does nothing.
                if ((object)get_OnChange() == (object)value) set_OnChange(null); 
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFieldGetTextEvent get_OnGetText() 
        {
            return FOnGetText; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnGetText(TFieldGetTextEvent Value)  
        { 
            FOnGetText = Value; 
        }

        /// <summary>
        /// OnGetText, OnSetText and OnValidate follow the same single-handler pattern as OnChange.
        /// </summary>
        public event TFieldGetTextEvent OnGetText
        {
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            { 
                set_OnGetText(value); 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            { 
                if ((object)get_OnGetText() == (object)value) set_OnGetText(null); 
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFieldSetTextEvent get_OnSetText() 
        {
            return FOnSetText; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnSetText(TFieldSetTextEvent Value)  
        { 
            FOnSetText = Value; 
        }

        public event TFieldSetTextEvent OnSetText
        {
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            { 
                set_OnSetText(value); 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            { 
                if ((object)get_OnSetText() == (object)value) set_OnSetText(null); 
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public TFieldNotifyEvent get_OnValidate() 
        {
            return FOnValidate; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnValidate(TFieldNotifyEvent Value)  
        { 
            FOnValidate = Value; 
        }

        public event TFieldNotifyEvent OnValidate
        {
            
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            { 
                set_OnValidate(value); 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            { 
                if ((object)get_OnValidate() == (object)value) set_OnValidate(null); 
            }
        }

        /// <summary>
        /// Name, tag, ownership, streaming and design-time members from here pass straight to
        /// TComponentHelper, with the overridable ones behind protected virtual methods.
        /// </summary>
        protected internal string GetName() {return TComponentHelper.GetName(this);}
       
       public string get_Name () {return GetName ();}
        protected internal virtual void SetName(string NewName) 
        {
            TComponentHelper.SetName(this, NewName);
        }
        void IComponentDesignHooks.SetName(string NewName)  { SetName(NewName); }
        public void set_Name (string NewName) {SetName (NewName);}
        public bool stored_Name() {return TComponentHelper.stored_Name(this);}
        protected internal object GetTag()
        {
            return TComponentHelper.GetTag(this); 
        }
        [Browsable(true)]
        public object Tag
        {
            
            get 
            {
                return GetTag(); 
            }
            set 
            { 
                SetTag(value); 
            }
        }
        protected internal void SetTag(object Value) {TComponentHelper.SetTag(this, Value);}
        protected internal void ChangeName(string NewName) {TComponentHelper.ChangeName(this, NewName);}
        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) 
        {
            TComponentHelper.GetChildren(this, Proc, Root);
        }
        void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root)  { GetChildren(Proc, Root); }
        protected internal virtual Component GetChildOwner()
        {
            return TComponentHelper.GetChildOwner(this);
        }
        Component IComponentDesignHooks.GetChildOwner()  
        {
            return GetChildOwner();
        }
        protected internal virtual Component GetChildParent()
        {
            return TComponentHelper.GetChildParent(this);
        }
        Component IComponentDesignHooks.GetChildParent()  
        {
            return GetChildParent();
        }
        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TComponentHelper.GetOwner(this);
        }
        MarshalByRefObject IPersistentHooks.GetOwner()  
        {
            return GetOwner();
        }
        protected internal TComponentSite GetSiteObject() {return TComponentHelper.GetSiteObject(this);}
        protected internal void HandleDisposed(object Sender, EventArgs Args) 
        {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        protected internal virtual void Loaded() 
        {
            TComponentHelper.Loaded(this);
        }
        void IComponentDesignHooks.Loaded()  { Loaded(); }
        protected internal virtual void PaletteCreated() 
        {
            TComponentHelper.PaletteCreated(this);
        }
        void IComponentDesignHooks.PaletteCreated()  { PaletteCreated(); }
        protected internal void SetAncestor( bool Value)
        {
             TComponentHelper.SetAncestor(this, Value);
        }
        protected internal void SetDesigning(bool Value, bool SetChildren = true)
        {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value) 
        {
            TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value) 
        {
            TComponentHelper.SetDesignInstance(this, Value);
        }
        protected internal virtual void SetChildOrder(Component Child, int Order) 
        {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void IComponentDesignHooks.SetChildOrder(Component Child, int Order)
        {
            SetChildOrder(Child, Order);
        }
        protected internal virtual void Updating()
        {
            TComponentHelper.Updating(this);
        }
        void IComponentDesignHooks.Updating()  { Updating(); }
        protected internal virtual void Updated(){TComponentHelper.Updated(this);}
        void IComponentDesignHooks.Updated()  { Updated(); }
        protected internal virtual void ValidateRename 
                 (Component AComponent, string  CurName, string  NewName) 
        {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName) 
                       { ValidateRename(AComponent, CurName, NewName); }
        protected internal virtual void ValidateContainer(Component AComponent)
        {
            TComponentHelper.ValidateContainer(this, AComponent);
        }
        void IComponentDesignHooks.ValidateContainer(Component AComponent)  { ValidateContainer(AComponent); }
        protected internal virtual void ValidateInsert(Component AComponent)
        {
            TComponentHelper.ValidateInsert(this, AComponent);
        }
        void IComponentDesignHooks.ValidateInsert(Component AComponent)  { ValidateInsert(AComponent); }
        protected internal virtual void WriteState(TWriter Writer) 
        {
            TComponentHelper.WriteState(this, Writer);
        }
        void IComponentDesignHooks.WriteState(TWriter Writer)  { WriteState(Writer); }
        public void DestroyComponents()
        {
            TComponentHelper.DestroyComponents(this);
        }
        public void Destroying()
        {
            TComponentHelper.Destroying(this);
        }
        public virtual bool ExecuteAction(TBasicAction Action) 
        {
            return TComponentHelper.ExecuteAction(this, Action);
        }
        public Component FindComponent(string AName)
        {
            return TComponentHelper.FindComponent(this, AName);
        }
        public void FreeNotification(Component AComponent) 
        {
            TComponentHelper.FreeNotification(this, AComponent);
        }
        public void RemoveFreeNotification(Component AComponent) 
        {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        public virtual string GetNamePath()
        {
            return TComponentHelper.GetNamePath(this);
        }
        public void InsertComponent(Component AComponent) 
        {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        public void RemoveComponent(Component AComponent)
        {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        public void SetSubComponent(bool IsSubComponent)
        {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        public virtual bool UpdateAction(TBasicAction Action)
        {
            return TComponentHelper.UpdateAction(this, Action);
        }
        public bool IsImplementorOf(object I)
        {
            return TComponentHelper.IsImplementorOf(this, I);
        }
        public bool ReferenceInterface(object I, TOperation Operation)
        {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        public static void ChangeComponentName(Component Instance, string NewName) 
        {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        public static void SetComponentParent(Component Instance, Component Parent) 
        {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        /// <summary>
        /// Assignment to other objects and root designer lookup delegate to TPersistentHelper.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void IPersistentHooks.AssignTo(MarshalByRefObject Dest)  { AssignTo(Dest); }
        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }
        /// <summary>
        /// Free and the class-reference helpers below delegate to TObjectHelper, converting a
        /// FieldClass to its ClassReference where needed.
        /// </summary>
        public void Free()
        {
            {TObjectHelper.Free( this);return;}
        }
        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        public static string ClassName(FieldClass Self)
        {
            return TObjectHelper.ClassName((ClassReference)Self);
        }
        public static bool ClassNameIs(FieldClass Self, string Name)
        {
            return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
        }

        public static ClassReference ClassParent(FieldClass Self)
        {
            return TObjectHelper.ClassParent((ClassReference)Self);
        }
        public static Type ClassInfo (FieldClass Self)
        {
            return TObjectHelper.ClassInfo ((ClassReference)Self);
        }
        public static bool InheritsFrom(FieldClass Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
        }

        public static MemberInfo MethodAddress(FieldClass Self, string AName)
        {
            return TObjectHelper.MethodAddress((ClassReference)Self, AName);
        }

        public static string MethodName(FieldClass Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName((ClassReference)Self, ACode);
        }

        public object FieldAddress(string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Runs the class constructor of Unit before TField is first used, so that unit's static
        /// state is ready.
        /// </summary>
        static TField() {RuntimeHelpers.RunClassConstructor(typeof (Unit).TypeHandle);}

        /// <summary>
        /// Compared case-insensitively against the ancestor when inheriting, otherwise written
        /// whenever non-empty.
        /// </summary>
        private static bool ShouldWriteAttributeSet(TField Field, ref PersistentFilerHolder Holder)
        {
            if (Holder.Filer.Ancestor != null)
            {
                return SysUtils.Unit.CompareText(Field.FAttributeSet, ((TField)Holder.Filer.Ancestor).FAttributeSet) != 0;
            }
            else
            {
                return SystemUnit.CompareStrings(Field.FAttributeSet, "") != 0;
            }
        }

        /// <summary>
        /// The calculated and lookup flags are written when they differ from the ancestor, or when
        /// set with no ancestor.
        /// </summary>
        private static bool ShouldWriteCalculated(TField Field, ref PersistentFilerHolder Holder)
        {
            if (Holder.Filer.Ancestor != null)
            {
                return Field.Calculated != ((TField)Holder.Filer.Ancestor).Calculated;
            }
            else
            {
                return Field.Calculated;
            }
        }

        private static bool ShouldWriteLookup(TField Field, ref PersistentFilerHolder Holder)
        {
            if (Holder.Filer.Ancestor != null)
            {
                return Field.Lookup != ((TField)Holder.Filer.Ancestor).Lookup;
            }
            else
            {
                return Field.Lookup;
            }
        }

        [ComVisible(false), CLSCompliant(false)]
        public partial class FieldClass : ClassReference
        {
            /// <summary>
            /// Class-reference object for TField: it records TField's type handle and provides
            /// class-level operations that subclasses of FieldClass can override.
            /// </summary>
            public FieldClass()
            {
                FInstanceTypeHandle = typeof (TField).TypeHandle;
            }
            /// <summary>
            /// Shared instance created once by the static constructor.
            /// </summary>
            public static FieldClass Instance;
            /// <summary>
            /// Creating the instance also forces TField's class constructor, so Unit is initialized
            /// before the class reference is used.
            /// </summary>
            static FieldClass()
            {
                Instance = new FieldClass();
                RuntimeHelpers.RunClassConstructor(typeof (TField).TypeHandle);
            }
            /// <summary>
            /// Rejects any nonzero size unless the class is a blob class; subclasses can override
            /// to accept the sizes their type allows.
            /// </summary>
            protected internal virtual void CheckTypeSize(int Value)
            {
                if ((Value != 0) && !IsBlob())
                {
                    Unit.DatabaseError(SystemUnit.LoadResourceString(typeof(DBConsts.Unit), 
                        "Elrevia.Vcl.DBConsts:SInvalidFieldSize"), null);
                }
            }

            /// <summary>
            /// Factory for instances of this class reference; subclasses return their own field
            /// type.
            /// </summary>
            public virtual object CreateField(Component AOwner)
            {
                return new TField(AOwner);
            }

            /// <summary>
            /// Not a blob in the base class, which also makes GetFieldNo adjust nested field
            /// numbers and CheckTypeSize accept only 0.
            /// </summary>
            public virtual bool IsBlob()
            {
                return false;
            }

            /// <summary>
            /// Registry updates for the class are delegated to TComponentHelper, passing this class
            /// reference.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, string ClassID, string ProgID)
            {
                TComponentHelper.UpdateRegistry((ClassReference)this, Register, ClassID, ProgID);
            }
        }
    }
}
