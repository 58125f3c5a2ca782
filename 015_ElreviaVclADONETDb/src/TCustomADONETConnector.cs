using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.ADONETDb
{
  /// <summary>
  /// A data set over an ADO.NET DataTable. The records are the rows of a DataView on the table,
  /// ordered by IndexFieldNames (the view's sort) and narrowed by Filter and by the master
  /// record; a record buffer is a TDataRowInfo that holds the row, and while a record is edited
  /// or inserted, the row that receives the field values (FieldBuffer). ApplyUpdates hands the
  /// table's changes to DataAdapter.
  /// </summary>
  public partial class TCustomADONETConnector : TDataSet
  {
    DataTable dataTable;
    DataView dataView;
    DbDataAdapter dataAdapter;
    string indexFieldNames = "";
    readonly TMasterDataLink masterLink;
    // The record buffers: buffer handle N is entry N - 1; freed entries are reused.
    readonly List<TDataRowInfo> rowInfos = new List<TDataRowInfo>();
    // The cursor: a position in the view, -1 before the first row, the view's count after the last.
    int current = -1;
    // Bookmarks hold a row's number in this list.
    readonly List<DataRow> bookmarkRows = new List<DataRow>();
    readonly Dictionary<DataRow, int> bookmarkIds = new Dictionary<DataRow, int>();
    TDataSetNotifyEvent beforeApplyUpdates;
    TDataSetNotifyEvent afterApplyUpdates;
    TADONETUpdateErrorEvent beforeUpdateError;

    public TCustomADONETConnector(Component AOwner) : base(AOwner)
    {
      masterLink = new TMasterDataLink(this);
      masterLink.set_OnMasterChange(MasterChanged);
      masterLink.set_OnMasterDisable(MasterChanged);
    }

    static TCustomADONETConnector()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
    }

    /// <summary>The table whose rows are the records; it can be changed only while the connector is closed.</summary>
    [Browsable(false)]
    public DataTable DataTable
    {
      get { return dataTable; }
      set
      {
        CheckInactive();
        dataTable = value;
        FieldDefs.Updated = false;
      }
    }

    /// <summary>The adapter that ApplyUpdates hands the table's changes to.</summary>
    [Browsable(false)]
    public DbDataAdapter DataAdapter
    {
      get { return dataAdapter; }
      set { dataAdapter = value; }
    }

    /// <summary>
    /// The view's sort, as DataView.Sort takes it ("[a b] DESC, c"); its fields, in order, are the
    /// ones a detail matches against MasterFields.
    /// </summary>
    public string IndexFieldNames
    {
      get { return indexFieldNames; }
      set
      {
        indexFieldNames = value ?? "";
        if (Active) RefreshView();
      }
    }

    /// <summary>The master's fields, ';'-separated, that the detail's index fields take their values from.</summary>
    public string MasterFields
    {
      get { return masterLink.FieldNames; }
      set { masterLink.SetFieldNames(value); }
    }

    public bool stored_FieldDefs() => dataTable == null && FieldDefs.Count > 0;

    protected internal override TDataSource GetDataSource() => masterLink.DataSource;

    protected internal void SetDataSource(TDataSource Value)
    {
      if (IsLinkedTo(Value))
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SCircularDataLink"), this);
      masterLink.DataSource = Value;
    }

    void MasterChanged(object Sender)
    {
      if (!Active) return;
      CheckBrowseMode();
      RefreshView();
    }

    /// <summary>Each index field with the value of the master field at its place.</summary>
    List<KeyValuePair<string, object>> MasterValues()
    {
      var values = new List<KeyValuePair<string, object>>();
      string names = Unit.NormalizeFieldNames(indexFieldNames);
      int index = 1;
      for (int i = 0; i < masterLink.Fields.Count; i++)
        values.Add(new KeyValuePair<string, object>(Unit.ReadNextItem(names, ref index), ((TField)masterLink.Fields.get_Items(i)).Value));
      return values;
    }

    /// <summary>The master's link fields and the index fields that take their values (for a provider, which writes the detail nested).</summary>
    public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
    {
      MasterFields.Clear();
      DetailFields.Clear();
      if (!masterLink.Active) return;
      for (int i = 0; i < masterLink.Fields.Count; i++) MasterFields.Add(masterLink.Fields.get_Items(i));
      foreach (KeyValuePair<string, object> item in MasterValues()) DetailFields.Add(FieldByName(item.Key));
    }

    /// <summary>The detail's condition: each index field equals the value of the master field at its place.</summary>
    string MasterFilter()
    {
      if (!masterLink.Active || masterLink.Fields.Count == 0) return "";
      string filter = "";
      foreach (KeyValuePair<string, object> item in MasterValues())
        filter += (filter == "" ? "" : " AND ") + Unit.QuoteIdentifier(item.Key)
          + (item.Value == null || item.Value is DBNull ? " IS NULL" : " = " + Literal(item.Value));
      return filter;
    }

    /// <summary>A value as a DataView expression writes it.</summary>
    static string Literal(object value)
    {
      if (value is string || value is char || value is Guid)
        return "'" + value.ToString().Replace("'", "''") + "'";
      if (value is TDateTime)
        value = ((TDateTime)value).ToDateTime();
      if (value is DateTime)
        return "#" + ((DateTime)value).ToString("MM/dd/yyyy HH:mm:ss.fff", CultureInfo.InvariantCulture) + "#";
      if (value is bool)
        return (bool)value ? "true" : "false";
      return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The view's filter: Filter when Filtered, and the master's condition.</summary>
    string ViewFilter()
    {
      string filter = Filtered && !string.IsNullOrEmpty(Filter) ? "(" + Filter + ")" : "";
      string master = MasterFilter();
      return master == "" ? filter : filter == "" ? master : filter + " AND " + master;
    }

    /// <summary>Sets the view's sort and filter, then goes to the first record.</summary>
    void RefreshView()
    {
      dataView.Sort = indexFieldNames;
      dataView.RowFilter = ViewFilter();
      First();
    }

    protected internal override void SetFiltered(bool Value)
    {
      base.SetFiltered(Value);
      if (Active) RefreshView();
    }

    protected internal override void SetFilterText([In] string Value)
    {
      base.SetFilterText(Value);
      if (Active && Filtered) RefreshView();
    }

    protected internal override void SetOnFilterRecord([In] TFilterRecordEvent Value)
    {
      base.SetOnFilterRecord(Value);
      if (Active && Filtered) RefreshView();
    }

    /// <summary>False for a row that OnFilterRecord refuses while Filtered; the handler reads the row through the temporary buffer.</summary>
    bool Accepted(DataRow Row)
    {
      TFilterRecordEvent handler = get_OnFilterRecord();
      if (!Filtered || handler == null) return true;
      TDataRowInfo info = Info(TempBuffer());
      info.DataRow = Row;
      info.FieldBuffer = null;
      SetInfo(TempBuffer(), info);
      bool accept = true;
      TDataSetState state = SetTempState(TDataSetState.dsFilter);
      try { handler(this, ref accept); }
      finally { RestoreState(state); }
      return accept;
    }

    protected internal override void SetFilterOptions(TFilterOptions Value)
    {
      if (Value != 0)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), Unit.SNoFilterOptions), this);
    }

    protected internal override void InternalOpen()
    {
      if (dataTable == null)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), Unit.SNoDataTable), this);
      InternalInitFieldDefs();
      if (DefaultFields) CreateFields();
      BindFields(true);
      // The table's primary key is the key a provider finds a record by.
      foreach (DataColumn column in dataTable.PrimaryKey)
      {
        TField key = FindField(column.ColumnName);
        if (key != null) key.ProviderFlags |= TProviderFlags.pfInKey;
      }
      BookmarkSize = 4;
      dataView = new DataView(dataTable);
      dataView.Sort = indexFieldNames;
      dataView.RowFilter = ViewFilter();
      current = -1;
    }

    protected internal override void InternalClose()
    {
      BindFields(false);
      if (DefaultFields) DestroyFields();
      dataView = null;
      bookmarkRows.Clear();
      bookmarkIds.Clear();
    }

    protected internal override bool IsCursorOpen() => dataView != null;

    /// <summary>A definition for each column of the table: its field type, size and whether it may be null.</summary>
    protected internal override void InternalInitFieldDefs()
    {
      if (dataTable == null) return;
      FieldDefs.Clear();
      foreach (DataColumn column in dataTable.Columns)
      {
        TFieldType fieldType = column.AutoIncrement ? TFieldType.ftAutoInc : Unit.ToFieldType(column.DataType);
        if (fieldType == TFieldType.ftUnknown)
          Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), Unit.SUsupportedFieldType),
            new object[] { column.DataType.Name, column.ColumnName }, this);
        int size = 0;
        if (fieldType == TFieldType.ftWideString || fieldType == TFieldType.ftString)
          size = column.MaxLength > 0 ? column.MaxLength : Elrevia.Vcl.Db.Unit.dsMaxStringSize;
        else if (fieldType == TFieldType.ftBCD)
          size = 4;
        FieldDefs.Add(column.ColumnName, fieldType, size, !column.AllowDBNull && !column.AutoIncrement);
        if (column.ReadOnly || column.AutoIncrement)
          FieldDefs[FieldDefs.Count - 1].Attributes |= TFieldAttributes.faReadonly;
      }
    }

    /// <summary>The connector's own field classes, which read and write the row's values as objects.</summary>
    protected internal override TField.FieldClass GetFieldClass(TFieldType FieldType)
    {
      switch (FieldType)
      {
        case TFieldType.ftString:
        case TFieldType.ftMemo:
        case TFieldType.ftFixedChar:
        case TFieldType.ftWideString:
          return TADONETStringField.StringFieldFactory.be;
        case TFieldType.ftSmallint:
        case TFieldType.ftInteger:
        case TFieldType.ftWord:
        case TFieldType.ftAutoInc:
        case TFieldType.ftLargeint:
          return TADONETIntegerField.IntegerFieldFactory.bh;
        case TFieldType.ftFloat:
        case TFieldType.ftCurrency:
        case TFieldType.ftBCD:
        case TFieldType.ftFMTBcd:
          return TADONETFloatField.FloatFieldFactory.bf;
        case TFieldType.ftBoolean:
          return TADONETBooleanField.BooleanFieldFactory.bc;
        case TFieldType.ftDate:
        case TFieldType.ftTime:
        case TFieldType.ftDateTime:
        case TFieldType.ftTimeStamp:
          return TADONETDateTimeField.DateTimeFieldFactory.bd;
        case TFieldType.ftBytes:
        case TFieldType.ftVarBytes:
          return TADONETBinaryField.BinaryFieldFactory.bi;
        case TFieldType.ftGuid:
          return TADONETGuidField.GuidFieldFactory.bj;
        default:
          return TADONETObjectField.ObjectFieldFactory.bk;
      }
    }

    // Record buffers.

    protected internal override nint AllocRecordBuffer()
    {
      int index = rowInfos.FindIndex(info => !info.InUse);
      if (index < 0)
      {
        rowInfos.Add(default(TDataRowInfo));
        index = rowInfos.Count - 1;
      }
      rowInfos[index] = new TDataRowInfo { InUse = true, RecordNumber = -1, CalcBuffer = new TCalcValue[CalcFieldsCount()] };
      return (nint)(index + 1);
    }

    protected internal override void FreeRecordBuffer(ref nint Buffer)
    {
      if (Buffer != IntPtr.Zero) rowInfos[(int)Buffer - 1] = default(TDataRowInfo);
      Buffer = IntPtr.Zero;
    }

    int CalcFieldsCount()
    {
      int count = 0;
      for (int i = 0; i < Fields.Count; i++)
        if (Fields[i].FieldKind != TFieldKind.fkData) count++;
      return count;
    }

    TDataRowInfo Info(nint Buffer)
    {
      if (Buffer == IntPtr.Zero || (int)Buffer > rowInfos.Count || !rowInfos[(int)Buffer - 1].InUse)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), Unit.SInvalidRecordBuffer), this);
      return rowInfos[(int)Buffer - 1];
    }

    void SetInfo(nint Buffer, TDataRowInfo Value) => rowInfos[(int)Buffer - 1] = Value;

    protected internal override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
    {
      int count = dataView.Count;
      // A row that OnFilterRecord refuses is passed over, or is no current record.
      bool accepted;
      do
      {
        switch (GetMode)
        {
          case TGetMode.gmNext:
            if (current < count) current++;
            if (current >= count) return TGetResult.grEOF;
            break;
          case TGetMode.gmPrior:
            if (current >= 0) current--;
            if (current < 0) return TGetResult.grBOF;
            break;
          default:
            // A deleted last row leaves the cursor past the end: the record before it is current.
            if (current >= count) current = count - 1;
            if (current < 0) return TGetResult.grError;
            break;
        }
        accepted = Accepted(dataView[current].Row);
      }
      while (!accepted && GetMode != TGetMode.gmCurrent);
      if (!accepted) return TGetResult.grError;
      TDataRowInfo info = Info(Buffer);
      info.DataRow = dataView[current].Row;
      info.FieldBuffer = null;
      info.RecordNumber = current;
      info.BookmarkFlag = TBookmarkFlag.bfCurrent;
      SetInfo(Buffer, info);
      GetCalcFields(Buffer);
      return TGetResult.grOK;
    }

    protected internal override int GetRecordCount()
    {
      CheckActive();
      return dataView.Count;
    }

    protected internal override int GetRecNo()
    {
      CheckActive();
      if (State == TDataSetState.dsInsert || IsEmpty()) return -1;
      return Info(ActiveBuffer()).RecordNumber + 1;
    }

    protected internal override void SetRecNo(int Value)
    {
      CheckBrowseMode();
      if (Value < 1 || Value > dataView.Count || Value == RecNo) return;
      DoBeforeScroll();
      current = Value - 1;
      Resync(TResyncMode.rmCenter);
      DoAfterScroll();
    }

    public override bool IsSequenced() => true;

    protected internal override void InternalFirst() => current = -1;

    protected internal override void InternalLast() => current = dataView.Count;

    int IndexOfRow(DataRow Row)
    {
      for (int i = 0; i < dataView.Count; i++)
        if (ReferenceEquals(dataView[i].Row, Row)) return i;
      return -1;
    }

    protected internal override void InternalSetToRecord(nint Buffer)
    {
      int index = IndexOfRow(Info(Buffer).DataRow);
      if (index >= 0) current = index;
    }

    // Bookmarks.

    int BookmarkId(DataRow Row)
    {
      int id;
      if (!bookmarkIds.TryGetValue(Row, out id))
      {
        id = bookmarkRows.Count;
        bookmarkRows.Add(Row);
        bookmarkIds[Row] = id;
      }
      return id;
    }

    DataRow BookmarkRow(nint Bookmark)
    {
      int id = Marshal.ReadInt32(Bookmark);
      return id >= 0 && id < bookmarkRows.Count ? bookmarkRows[id] : null;
    }

    protected internal override void GetBookmarkData(nint Buffer, ref nint Bookmark)
    {
      Marshal.WriteInt32(Bookmark, BookmarkId(Info(Buffer).DataRow));
    }

    protected internal override void SetBookmarkData(nint Buffer, [In] nint Bookmark)
    {
      TDataRowInfo info = Info(Buffer);
      info.DataRow = BookmarkRow(Bookmark);
      SetInfo(Buffer, info);
    }

    protected internal override TBookmarkFlag GetBookmarkFlag(nint Buffer) => Info(Buffer).BookmarkFlag;

    protected internal override void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value)
    {
      TDataRowInfo info = Info(Buffer);
      info.BookmarkFlag = Value;
      SetInfo(Buffer, info);
    }

    protected internal override void InternalGotoBookmark([In] nint Bookmark)
    {
      DataRow row = BookmarkRow(Bookmark);
      int index = row == null ? -1 : IndexOfRow(row);
      if (index < 0)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Unit), Unit.SRowNotInTable), this);
      current = index;
    }

    public override bool BookmarkValid([In] nint Bookmark)
    {
      DataRow row = Bookmark == IntPtr.Zero || !Active ? null : BookmarkRow(Bookmark);
      return row != null && IndexOfRow(row) >= 0;
    }

    public override int CompareBookmarks([In] nint Bookmark1, [In] nint Bookmark2)
    {
      if (Bookmark1 == IntPtr.Zero || Bookmark2 == IntPtr.Zero)
        return (Bookmark1 == IntPtr.Zero ? 0 : 1) - (Bookmark2 == IntPtr.Zero ? 0 : 1);
      return System.Math.Sign(IndexOfRow(BookmarkRow(Bookmark1)) - IndexOfRow(BookmarkRow(Bookmark2)));
    }

    // Editing: an inserted record's values go into a new row of the table, an edited record's into
    // its own row, held in an edit until Post or Cancel.

    protected internal override void InternalInitRecord(nint Buffer)
    {
      TDataRowInfo info = Info(Buffer);
      info.DataRow = null;
      info.FieldBuffer = dataTable.NewRow();
      info.CalcBuffer = new TCalcValue[info.CalcBuffer.Length];
      // A new detail record belongs to the master record.
      if (masterLink.Active && masterLink.Fields.Count > 0)
        foreach (KeyValuePair<string, object> item in MasterValues())
          info.FieldBuffer[item.Key] = item.Value ?? DBNull.Value;
      SetInfo(Buffer, info);
    }

    protected internal override void InternalEdit()
    {
      TDataRowInfo info = Info(ActiveBuffer());
      info.DataRow.BeginEdit();
      info.FieldBuffer = info.DataRow;
      SetInfo(ActiveBuffer(), info);
    }

    protected internal override void InternalPost()
    {
      base.InternalPost();
      TDataRowInfo info = Info(ActiveBuffer());
      DataRow row = info.FieldBuffer;
      if (row.RowState == DataRowState.Detached) dataTable.Rows.Add(row);
      else row.EndEdit();
      info.DataRow = row;
      info.FieldBuffer = null;
      SetInfo(ActiveBuffer(), info);
      int index = IndexOfRow(row);
      if (index >= 0) current = index;
    }

    /// <summary>A record given whole (AppendRecord, InsertRecord) is posted as an inserted one; the view places it.</summary>
    protected internal override void InternalAddRecord(nint Buffer, bool Append) => InternalPost();

    protected internal override void InternalCancel()
    {
      TDataRowInfo info = Info(ActiveBuffer());
      if (info.FieldBuffer != null && info.FieldBuffer.RowState != DataRowState.Detached) info.FieldBuffer.CancelEdit();
      info.FieldBuffer = null;
      SetInfo(ActiveBuffer(), info);
    }

    protected internal override void InternalDelete()
    {
      Info(ActiveBuffer()).DataRow.Delete();
    }

    // Field values.

    nint ValueBuffer()
    {
      if (State == TDataSetState.dsCalcFields) return CalcBuffer;
      if (State == TDataSetState.dsFilter) return TempBuffer();
      if (IsEmpty() && State != TDataSetState.dsInsert) return IntPtr.Zero;
      return ActiveBuffer();
    }

    /// <summary>
    /// The field's value in the current record: a calculated or lookup field's from the record's
    /// own values, a data field's from the row being edited or else the record's row (its
    /// original version in dsOldValue). False when there is no record or the value is null.
    /// </summary>
    public bool GetFieldData(TField Field, ref object Value)
    {
      Value = null;
      nint buffer = ValueBuffer();
      if (buffer == IntPtr.Zero) return false;
      TDataRowInfo info = Info(buffer);
      if (Field.FieldKind != TFieldKind.fkData)
      {
        foreach (TCalcValue calc in info.CalcBuffer)
          if (calc.Field == Field) Value = calc.Value;
      }
      else
      {
        DataRow row = info.FieldBuffer ?? info.DataRow;
        if (row == null) return false;
        DataColumn column = Column(Field);
        if (row.RowState == DataRowState.Deleted || (State == TDataSetState.dsOldValue && row.HasVersion(DataRowVersion.Original)))
          Value = row[column, DataRowVersion.Original];
        else
          Value = row[column];
      }
      return Value != null && !(Value is DBNull);
    }

    /// <summary>
    /// Stores the value (null clears it) in the record being edited, converted to the column's
    /// type; the field's OnValidate runs first, and the field change is announced after.
    /// </summary>
    public void SetFieldData(TField Field, object Value)
    {
      TDataSetState state = State;
      if (state != TDataSetState.dsEdit && state != TDataSetState.dsInsert && state != TDataSetState.dsCalcFields)
        Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SNotEditing"), this);
      nint buffer = ValueBuffer();
      TDataRowInfo info = Info(buffer);
      if (Field.FieldKind != TFieldKind.fkData)
      {
        int slot = Array.FindIndex(info.CalcBuffer, calc => calc.Field == Field);
        if (slot < 0) slot = Array.FindIndex(info.CalcBuffer, calc => calc.Field == null);
        info.CalcBuffer[slot].Field = Field;
        info.CalcBuffer[slot].Value = Value;
      }
      else
      {
        if (Field is TADONETField) ((TADONETField)Field).ValidateValue(Value);
        DataColumn column = Column(Field);
        info.FieldBuffer[column] = Value == null || Value is DBNull ? DBNull.Value : Unit.ConvertValue(Value, Field.DataType, column.DataType);
      }
      if (state != TDataSetState.dsCalcFields) DataEvent(TDataEvent.deFieldChange, Field);
    }

    DataColumn Column(TField Field)
    {
      DataColumn column = dataTable.Columns[Field.FieldName];
      if (column == null)
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SFieldNotFound"),
          new object[] { Field.FieldName }, this);
      return column;
    }

    protected internal override void ClearCalcFields(nint Buffer)
    {
      TDataRowInfo info = Info(Buffer);
      info.CalcBuffer = new TCalcValue[info.CalcBuffer.Length];
      SetInfo(Buffer, info);
    }

    /// <summary>
    /// Goes to the first record whose KeyFields (';'-separated) hold KeyValues (one value, or an
    /// array with one per field); text compares without case under loCaseInsensitive and by its
    /// start under loPartialKey.
    /// </summary>
    public override bool Locate([In] string KeyFields, [In] object KeyValues, TLocateOptions Options)
    {
      CheckBrowseMode();
      int index = FindRow(KeyFields, KeyValues, Options);
      if (index < 0) return false;
      DoBeforeScroll();
      current = index;
      Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
      DoAfterScroll();
      return true;
    }

    /// <summary>
    /// The ResultFields' values (one value, or an array for several fields) of the first record
    /// whose KeyFields hold KeyValues, read through the temporary buffer without moving the cursor;
    /// Null when none matches.
    /// </summary>
    public override object Lookup([In] string KeyFields, [In] object KeyValues, [In] string ResultFields)
    {
      CheckBrowseMode();
      int index = FindRow(KeyFields, KeyValues, 0);
      if (index < 0) return Elrevia.Vcl.Variants.Unit.Null();
      TDataRowInfo info = Info(TempBuffer());
      info.DataRow = dataView[index].Row;
      info.FieldBuffer = null;
      SetInfo(TempBuffer(), info);
      SetTempState(TDataSetState.dsCalcFields);
      try
      {
        CalculateFields(TempBuffer());
        return get_FieldValues(ResultFields);
      }
      finally { RestoreState(TDataSetState.dsBrowse); }
    }

    /// <summary>The view position of the first shown record whose KeyFields hold KeyValues, or -1.</summary>
    int FindRow(string KeyFields, object KeyValues, TLocateOptions Options)
    {
      TObjectList fields = new TObjectList(false);
      GetFieldList(fields, KeyFields);
      object[] values = fields.Count == 1 && !(KeyValues is object[]) ? new object[] { KeyValues } : (object[])KeyValues;
      for (int i = 0; i < dataView.Count; i++)
      {
        bool match = true;
        for (int f = 0; f < fields.Count && match; f++)
          match = Matches(dataView[i].Row[Column((TField)fields.get_Items(f))], values[f], Options);
        if (match && Accepted(dataView[i].Row)) return i;
      }
      return -1;
    }

    static bool Matches(object value, object key, TLocateOptions Options)
    {
      bool valueNull = value == null || value is DBNull, keyNull = key == null || key is DBNull;
      if (valueNull || keyNull) return valueNull && keyNull;
      if (value is string)
      {
        string text = (string)value, wanted = Convert.ToString(key, CultureInfo.InvariantCulture);
        StringComparison comparison = (Options & TLocateOptions.loCaseInsensitive) != 0 ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        return (Options & TLocateOptions.loPartialKey) != 0 ? text.StartsWith(wanted, comparison) : string.Equals(text, wanted, comparison);
      }
      if (key is TDateTime) key = ((TDateTime)key).ToDateTime();
      try { return value.Equals(value is Guid && key is string ? new Guid((string)key) : Convert.ChangeType(key, value.GetType(), CultureInfo.InvariantCulture)); }
      catch (Exception) { return false; }
    }

    // Applying the changes.

    public TDataSetNotifyEvent get_BeforeApplyUpdates() => beforeApplyUpdates;
    public void set_BeforeApplyUpdates(TDataSetNotifyEvent Value) => beforeApplyUpdates = Value;
    public event TDataSetNotifyEvent BeforeApplyUpdates
    {
      add { set_BeforeApplyUpdates(value); }
      remove { if (ReferenceEquals(get_BeforeApplyUpdates(), value)) set_BeforeApplyUpdates(null); }
    }

    public TDataSetNotifyEvent get_AfterApplyUpdates() => afterApplyUpdates;
    public void set_AfterApplyUpdates(TDataSetNotifyEvent Value) => afterApplyUpdates = Value;
    public event TDataSetNotifyEvent AfterApplyUpdates
    {
      add { set_AfterApplyUpdates(value); }
      remove { if (ReferenceEquals(get_AfterApplyUpdates(), value)) set_AfterApplyUpdates(null); }
    }

    public TADONETUpdateErrorEvent get_BeforeUpdateError() => beforeUpdateError;
    public void set_BeforeUpdateError(TADONETUpdateErrorEvent Value) => beforeUpdateError = Value;
    public event TADONETUpdateErrorEvent BeforeUpdateError
    {
      add { set_BeforeUpdateError(value); }
      remove { if (ReferenceEquals(get_BeforeUpdateError(), value)) set_BeforeUpdateError(null); }
    }

    /// <summary>
    /// Posts a pending edit and hands the table's changes to DataAdapter (without an adapter the
    /// table keeps them as its own). A row the adapter refuses goes to BeforeUpdateError, whose
    /// action decides: abort raises the row's error (the default), revert drops the change, accept
    /// keeps it as applied, apply sends it once more.
    /// </summary>
    public void ApplyUpdates()
    {
      CheckActive();
      CheckBrowseMode();
      if (beforeApplyUpdates != null) beforeApplyUpdates(this);
      if (dataAdapter == null)
        dataTable.AcceptChanges();
      else
      {
        bool continueOnError = dataAdapter.ContinueUpdateOnError;
        dataAdapter.ContinueUpdateOnError = true;
        try { dataAdapter.Update(dataTable); }
        finally { dataAdapter.ContinueUpdateOnError = continueOnError; }
        foreach (DataRow row in dataTable.GetErrors())
        {
          TUpdateKind kind = row.RowState == DataRowState.Added ? TUpdateKind.ukInsert
            : row.RowState == DataRowState.Deleted ? TUpdateKind.ukDelete : TUpdateKind.ukModify;
          TBeforeUpdateAction action = TBeforeUpdateAction.buaAbort;
          bool clearError = true;
          if (beforeUpdateError != null) beforeUpdateError(this, row, kind, ref action, ref clearError);
          string error = row.RowError;
          if (clearError) row.ClearErrors();
          switch (action)
          {
            case TBeforeUpdateAction.buaRevert: row.RejectChanges(); break;
            case TBeforeUpdateAction.buaAccept: row.AcceptChanges(); break;
            case TBeforeUpdateAction.buaApply: dataAdapter.Update(new DataRow[] { row }); break;
            default:
              if (!IsEmpty()) InternalSetToRecord(ActiveBuffer());
              Resync(0);
              Elrevia.Vcl.Db.Unit.DatabaseError(error, this);
              break;
          }
        }
      }
      if (!IsEmpty()) InternalSetToRecord(ActiveBuffer());
      Resync(0);
      if (afterApplyUpdates != null) afterApplyUpdates(this);
    }

    public override void Dispose()
    {
      masterLink.Dispose();
      base.Dispose();
    }
  }
}
