/*
 * Wraps one engine table as a dataset: it opens a cursor on the table by name and type, manages
 * the current index (by name or by field list), and keeps master/detail ranges, key searches,
 * lookup cursors and table-level operations in step with that cursor. Index choice is stored in
 * IndexSpec with IndexUsesFields telling which kind it holds; ResolveIndexSpec turns either kind
 * into native index name and tag strings for the Dbi calls. Work done while the table is closed
 * brackets the call with SetDBFlag(3, true/false), and work on names or definitions switches to
 * the table's language driver with SwitchLocale and puts it back with RestoreLocale. CreateTable
 * fills a TableCreateInfo in Build* steps whose native buffers are all freed in finally blocks.
 */
namespace Elrevia.Vcl.DBTables;

using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.WinUtils;
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;
using Array = System.Array;
using ValueType = System.ValueType;

public partial class TTable : TDBDataSet
{
    /// <summary>
    /// Whether FieldDefs and IndexDefs are streamed; DefChanged turns it on whenever a definition
    /// changes.
    /// </summary>
    internal bool StoreDefsFlag;

    /// <summary>
    /// The index definition list returned by IndexDefs; created in the constructor and freed in
    /// Dispose.
    /// </summary>
    internal TIndexDefs OwnIndexDefs;

    /// <summary>
    /// Master/detail link; its change and disable events drive range updates through
    /// HandleMasterChange and HandleMasterDisable.
    /// </summary>
    internal TMasterDataLink MasterLinkData;

    /// <summary>
    /// When true, GetHandle opens the table with index id 0, otherwise with 65535.
    /// </summary>
    internal bool DefaultIndexFlag;

    internal bool ExclusiveFlag;

    /// <summary>
    /// When set, GetHandle picks the second entry of OpenModes, and GetCanModify reports false.
    /// </summary>
    internal bool ReadOnlyFlag;

    internal TTableType TableTypeValue;

    /// <summary>
    /// Tells how IndexSpec is read: true means a list of field names, false means an index name.
    /// IndexFieldNames and IndexName share IndexSpec, so setting one clears the other.
    /// </summary>
    internal bool IndexUsesFields;

    internal string TableNameValue;

    internal string IndexSpec;

    internal TStrings IndexFileList;

    /// <summary>
    /// Cloned cursor kept for lookups; it is valid only for the key fields and case setting stored
    /// in LookupKeyFields and LookupCaseInsensitive.
    /// </summary>
    internal IntPtr LookupCursorHandle;

    internal string LookupKeyFields;

    /// <summary>
    /// Level set before the table is created; used by BuildTableDesc and returned by TableLevel
    /// while no handle is open.
    /// </summary>
    internal int TableLevelValue;

    internal bool LookupCaseInsensitive;

    /// <summary>
    /// Table name already converted to the database locale; NativeTableName fills it when empty.
    /// </summary>
    internal string NativeTableNameCache;

    /// <summary>
    /// Reapplies the master link range after the cursor has changed index, so a detail table stays
    /// limited to the master's current record. Without linked fields nothing changes.
    /// </summary>
    internal void FetchOldRecord()
    {
        if (this.MasterLinkData.Active && this.MasterLinkData.Fields.Count > 0) { this.SetLinkRanges(this.MasterLinkData.Fields); this.SetCursorRange(); }
    }

    /// <summary>
    /// Decides whether FieldDefs is streamed: only when StoreDefs is on and there is at least one
    /// field definition.
    /// </summary>
    internal bool HasFieldConstraints()
    {
        int result;
        if (!this.StoreDefs || this.FieldDefs.Count <= 0) { result = 0; }
        else {
            result = 1;
        }

        return result != 0;
    }

    /// <summary>
    /// Reads the database type into a 32-character buffer. A type of STANDARD (compared without
    /// case) means a file-based database, so the table type code is returned instead, which is what
    /// DbiTranslateRecordStructure receives in BuildFieldDescs.
    /// </summary>
    internal string GetDatabaseLocale()
    {
        StringBuilder buffer = new StringBuilder(32);
        string driverType;
        ushort length;
        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetProp(this.DBHandle, (int)Elrevia.Vcl.BDE.Unit.dbDATABASETYPE, buffer, (ushort)buffer.Capacity, out length));
        driverType = buffer.ToString();
        if (Elrevia.Vcl.SysUtils.Unit.CompareText(driverType, "STANDARD") == 0) { driverType = this.GetTableTypeCode(); }

        return driverType;
    }

    /// <summary>
    /// Reports whether the table exists; an active table always does. A closed one with a name is
    /// checked under flag 3: on SQL databases by trying to open its field list, on file databases
    /// by looking for the file built by GetFileName.
    /// </summary>
    internal bool GetDbSession()
    {
        bool exists = this.Active;
        if (!exists && !string.IsNullOrEmpty(this.TableName))
        {
            this.SetDBFlag(3, true);
            try
            {
                if (this.Database.IsSQLBased)
                {
                    ushort status;
                    IntPtr cursor;
                    // A successful open only proves the table is there, so the cursor is closed at
                    // once.
                    status = Elrevia.Vcl.BDE.Unit.DbiOpenFieldList(this.DBHandle, this.NativeTableName(), IntPtr.Zero, false, out cursor);
                    exists = status == 0;
                    if (exists) { Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref cursor); }
                    else
                    {
                        // Statuses 10024 and 8712 just leave the result false; any other failing
                        // status is passed to DbiError.
                        if (status != 10024 && status != 8712)
                        {
                            Elrevia.Vcl.DBTables.Unit.DbiError(status);
                        }
                    }
                }
                else
                {
                    exists = Elrevia.Vcl.SysUtils.Unit.FileExists(this.GetFileName());
                }
            }
            finally
            {
                this.SetDBFlag(3, false);
            }
        }

        return exists;
    }

    /// <summary>
    /// Returns IndexSpec only when it holds a field list, else an empty string; this is the getter
    /// of IndexFieldNames.
    /// </summary>
    internal string ApplyAutoGenerateValues()
    {
        if (this.IndexUsesFields) { return this.IndexSpec; }
        else { return ""; }
    }

    /// <summary>
    /// Counterpart of the method above: returns IndexSpec only when it holds an index name; this is
    /// the getter of IndexName.
    /// </summary>
    internal string GetIndexName()
    {
        if (this.IndexUsesFields) { return ""; }
        else { return this.IndexSpec; }
    }

    /// <summary>
    /// Turns an index specification into native name and tag strings for the Dbi calls. An empty
    /// spec gives two empty strings. A field list is either rewritten for the engine (when
    /// Database.dp is set) or replaced by the name of an index covering those fields. For
    /// dBase-style tables, any index other than an .NDX file is a tag: the tag gets the name and
    /// the native name becomes the index's Source file.
    /// </summary>
    internal void ResolveIndexSpec(string spec, bool fieldsSpec, ref string indexName, ref string indexTag)
    {
        int position, limit;
        TIndexDefs defs;
        string name;
        string nativeName = "";
        string nativeTag = "";
        if (!string.IsNullOrEmpty(spec))
        {
            // Makes sure IndexDefs is current before names are looked up in it.
            this.IndexDefs.Update();
            name = spec;
            // Names are converted under the table's language driver; the finally block restores
            // the previous locale even if a lookup fails.
            IntPtr savedLocale = this.SwitchLocale(true);
            try
            {
                if (fieldsSpec)
                {
                    if (this.Database.dp)
                    {
                        // Replaces each semicolon with @ and adds a leading @; for example,
                        // "Name;Date" becomes "@Name@Date".
                        limit = name.Length;
                        position = 1;
                        if (limit >= position)
                        {
                            limit++;
                            do
                            {
                                if (name[position - 1] == ';') { name = name.Remove(position - 1, 1).Insert(position - 1, "@"); }

                                position++;
                            } while (position != limit);
                        }

                        name = "@" + name;
                    }
                    else
                    {
                        // Takes the Name of the index returned for these fields; no null check is
                        // made on that result.
                        name = this.IndexDefs.FindIndexForFields(spec).Name;
                    }
                }

                if (this.IsDbaseFileTable() && !string.Equals(Elrevia.Vcl.SysUtils.Unit.UpperCase(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(name)), ".NDX"))
                {
                    // Tag names are cut to 31 characters, file names (below) to 127.
                    nativeTag = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, name, 31);
                    defs = this.IndexDefs;
                    position = defs.IndexOf(name);
                    // An unknown tag name raises SIndexDoesNotExist with the spec as the user gave
                    // it.
                    if (position != -1) { name = defs.get_Items(position).Source; }
                    else
                    {
                        string message = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit),
                                                                       "Elrevia.Vcl.BDEConst:SIndexDoesNotExist");
                        object[] args = new object[1];
                        args[0] = spec;
                        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(message, args, this);
                    }

                    // The source file name is converted with a zero locale rather than the table
                    // locale.
                    nativeName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(IntPtr.Zero, name, 127);
                }
                else
                {
                    nativeName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, name, 127);
                }
            }
            finally
            {
                this.RestoreLocale(savedLocale);
            }
        }

        indexName = nativeName;
        indexTag = nativeTag;
    }

    internal string GetMasterFields()
    {
        return this.MasterLinkData.FieldNames;
    }

    /// <summary>
    /// Returns an empty type code for SQL databases; otherwise the DriverNames entry picked by
    /// GetTableType, so a ttDefault table with a .DB, .DBF or .TXT name still gets a specific
    /// driver.
    /// </summary>
    internal string GetTableTypeCode()
    {
        if (this.Database.IsSQLBased) { return ""; }
        else
        {
            return Elrevia.Delphi.System.Unit.__n295aa26e710f203661a48328(Elrevia.Vcl.DBTables.Unit.DriverNames[(int)(byte)this.GetTableType()]
                                                           .Data);
        }
    }

    /// <summary>
    /// With an open handle the level is read from the cursor with property id 327683; otherwise the
    /// value stored through TableLevel is returned.
    /// </summary>
    internal int GetTableLevel()
    {
        if (this.Handle != IntPtr.Zero) { return Elrevia.Vcl.DBTables.Unit.GetIntProp(this.Handle, 327683); }
        else
        {
            return this.TableLevelValue;
        }
    }

    /// <summary>
    /// Decides whether IndexDefs is streamed: only when StoreDefs is on and the list is not empty.
    /// </summary>
    internal bool ShouldStoreIndexDefs()
    {
        int result;
        if (!this.StoreDefs || this.IndexDefs.Count <= 0) { result = 0; }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    /// <summary>
    /// True when TableType is ttDBase or ttFoxPro, or when the table name ends in .DBF (compared
    /// without case), even with ttDefault.
    /// </summary>
    internal bool IsDbaseFileTable()
    {
        TTableType tableType = this.TableType;
        int result;
        if (tableType != TTableType.ttDBase && tableType != TTableType.ttFoxPro &&
            Elrevia.Vcl.SysUtils.Unit.CompareText(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(this.TableName), ".DBF") != 0)
        {
            result = 0;
        }
        else { result = 1; }

        return result != 0;
    }

    /// <summary>
    /// The master moved to another record: browse mode is forced so no edit is pending, the link
    /// fields are copied into the range buffers, and ApplyRange limits the cursor and goes to the
    /// first record.
    /// </summary>
    internal void HandleMasterChange(object Sender)
    {
        this.CheckBrowseMode();
        this.ApplyLinkRanges();
        this.ApplyRange();
    }

    /// <summary>
    /// With the master disabled the detail range is removed, so all records show again.
    /// </summary>
    internal void HandleMasterDisable(object Sender)
    {
        this.CancelRange();
    }

    /// <summary>
    /// Refuses a master source that is already linked back to this table, which would make a
    /// circular link.
    /// </summary>
    internal void SetMasterSource(TDataSource Value)
    {
        if (this.IsLinkedTo(Value)) { Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit),
                                                                                                     "Elrevia.Vcl.DBConsts:SCircularDataLink"), this); }
        this.MasterLinkData.DataSource = Value;
    }

    /// <summary>
    /// Setter of Exclusive; only allowed while the table is closed, since the share mode is chosen
    /// when GetHandle opens it.
    /// </summary>
    internal void ReadCursorLayout(bool Value)
    {
        this.CheckInactive();
        this.ExclusiveFlag = Value;
    }

    internal void SetIndexDefs(TIndexDefs Value)
    {
        this.IndexDefs.Assign(Value);
    }

    /// <summary>
    /// Central setter for IndexName and IndexFieldNames. Nothing happens when both the spec and its
    /// kind are unchanged. On an open table the new index is resolved and switched to before the
    /// fields are stored, so a failing spec leaves the old index in place; the master range is then
    /// reapplied and the buffers are refreshed.
    /// </summary>
    internal void SetIndexSpec(string spec, bool fieldsSpec)
    {
        if (this.Active) { this.CheckBrowseMode(); }

        string indexName = default(string);
        string indexTag = default(string);
        // Null and empty specs count as equal here.
        if (!string.Equals(this.IndexSpec ?? "", spec ?? "") || this.IndexUsesFields != fieldsSpec)
        {
            if (this.Active)
            {
                this.ResolveIndexSpec(spec, fieldsSpec, ref indexName, ref indexTag);
                this.SwitchToIndex(indexName, indexTag);
                this.FetchOldRecord();
            }

            this.IndexSpec = spec;
            this.IndexUsesFields = fieldsSpec;
            if (this.Active) { this.Resync(0); }
        }
    }

    /// <summary>
    /// Setter of IndexFieldNames: a non-empty value is a field list, while an empty value is stored
    /// as an empty index name, which clears both properties.
    /// </summary>
    internal void SetDatabaseName(string Value)
    {
        this.SetIndexSpec(Value, !string.IsNullOrEmpty(Value));
    }

    internal void SetIndexFiles(TStrings Value)
    {
        this.IndexFileList.Assign(Value);
    }

    /// <summary>
    /// Setter of IndexName: always stored as an index name.
    /// </summary>
    internal void SetSessionName(string Value)
    {
        this.SetIndexSpec(Value, false);
    }

    internal void SetMasterFields(string Value)
    {
        this.MasterLinkData.FieldNames = Value;
    }

    /// <summary>
    /// Only allowed while closed, because the open mode is chosen in GetHandle.
    /// </summary>
    internal void SetReadOnly(bool Value)
    {
        this.CheckInactive();
        this.ReadOnlyFlag = Value;
    }

    /// <summary>
    /// Needs an open table. ltReadLock maps to a read lock and any other lock type to a write lock;
    /// the same kind is used to acquire or release.
    /// </summary>
    internal void SetTableLock(TLockType LockType, bool Lock)
    {
        this.CheckActive();
        DBILockType lockKind;
        if (LockType == TLockType.ltReadLock) { lockKind = DBILockType.dbiREADLOCK; }
        else
        {
            lockKind = DBILockType.dbiWRITELOCK;
        }

        if (Lock) { Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAcqTableLock(this.Handle, lockKind)); }
        else
        {
            Elrevia.Vcl.DBTables.Unit.Check(
                Elrevia.Vcl.BDE.Unit.DbiRelTableLock(this.Handle, false, lockKind));
        }
    }

    internal void SetTableType(TTableType Value)
    {
        this.CheckInactive();
        this.TableTypeValue = Value;
    }

    /// <summary>
    /// Switches the dataset to the table's language driver and returns the locale that
    /// RestoreLocale must get. With useCursor and an open cursor, the cursor's own locale is set
    /// and also returned, so the later RestoreLocale sees no change and does nothing. Otherwise the
    /// driver is loaded by name: if it differs from the current locale it is set and the old locale
    /// is returned; if it is the same, the extra load is unloaded again.
    /// </summary>
    internal IntPtr SwitchLocale(bool useCursor)
    {
        IntPtr savedLocale;
        string driverName;
        IntPtr locale = IntPtr.Zero;
        if (!useCursor || this.CursorHandle == IntPtr.Zero)
        {
            savedLocale = this.Locale;
            driverName = this.GetLanguageDriverName();
            if (!string.IsNullOrEmpty(driverName) &&
                Elrevia.Vcl.BDE.Unit.OsLdLoadBySymbName(driverName, ref locale) == 0)
            {
                if (locale != this.Locale) { this.SetLocale(locale); }
                else
                {
                    Elrevia.Vcl.BDE.Unit.OsLdUnloadObj(ref locale);
                }
            }
        }
        else
        {
            if (Elrevia.Vcl.BDE.Unit.DbiGetLdObj(this.CursorHandle, out locale) == 0) { this.SetLocale(locale); }

            savedLocale = locale;
        }

        return savedLocale;
    }

    /// <summary>
    /// Undoes SwitchLocale: only when the current locale differs from the saved one and is non-zero
    /// is the current object unloaded and the saved locale set back.
    /// </summary>
    internal void RestoreLocale(IntPtr savedLocale)
    {
        if (savedLocale != this.Locale && this.Locale != IntPtr.Zero)
        {
            Elrevia.Vcl.BDE.Unit.OsLdUnloadObj(ref this.LocaleCode);
            this.SetLocale(savedLocale);
        }
    }

    internal void ApplyLinkRanges()
    {
        this.SetLinkRanges(this.MasterLinkData.Fields);
    }

    /// <summary>
    /// Finds the index whose order the provider treats as the default. It tries IndexName first,
    /// then IndexFieldNames, and checks with GetFieldList that the fields exist. Any exception
    /// there drops the choice, and the search falls back to the first usable primary index, then
    /// the first usable unique one. The result is a copy with no owner, or null.
    /// </summary>
    protected internal override TIndexDef PSGetDefaultOrder()
    {
        TIndexDef indexDef = null;
        this.IndexDefs.Update();
        try
        {
            if (!string.IsNullOrEmpty(this.IndexName)) { indexDef = this.IndexDefs.Find(this.IndexName); }
            else
            {
                if (!string.IsNullOrEmpty(this.IndexFieldNames))
                {
                    indexDef = this.IndexDefs.FindIndexForFields(this.IndexFieldNames);
                }
            }

            if (indexDef != null) { this.GetFieldList((TObjectList)null, indexDef.Fields); }
        }
        catch (System.Exception)
        {
            indexDef = null;
        }

        if (indexDef == null) { indexDef = FindIndexByOption(this, TIndexOption.ixPrimary); }

        if (indexDef == null) { indexDef = FindIndexByOption(this, TIndexOption.ixUnique); }

        TIndexDef result;
        if (indexDef != null)
        {
            result = new TIndexDef(null);
            result.Assign(indexDef);
        }
        else { result = null; }

        return result;
    }

    /// <summary>
    /// Key fields for the provider: the base class's answer if it has one; otherwise, for an
    /// existing table, the fields of the first unique index whose fields can all be found. With no
    /// fields created (FieldCount 0) the first unique index is accepted as is. If no index fits,
    /// the result is empty.
    /// </summary>
    protected internal override string PSGetKeyFields()
    {
        bool found;
        int index, last;
        string keyFields = base.PSGetKeyFields();
        if (string.IsNullOrEmpty(keyFields) && this.Exists)
        {
            found = false;
            this.IndexDefs.Update();
            last = this.IndexDefs.Count - 1;
            index = 0;
            if (last >= index)
            {
                last++;
                do
                {
                    if (HasIndexOption(this.IndexDefs.get_Items(index).Options, TIndexOption.ixUnique))
                    {
                        keyFields = this.IndexDefs.get_Items(index).Fields;
                        found = this.FieldCount == 0;
                        if (!found)
                        {
                            int position = 1;
                            // Walks the semicolon-separated list; ExtractFieldName moves position
                            // past each name, and the loop stops at the first missing field.
                            while (position <= (keyFields?.Length ?? 0))
                            {
                                found = this.FindField(Elrevia.Vcl.Db.Unit.ExtractFieldName(keyFields, ref position)) != null;
                                    if (!found) { break; }
                            }
                        }

                        if (found) { break; }
                    }

                    index++;
                } while (index != last);
            }

            if (!found) { keyFields = ""; }
        }

        return keyFields;
    }

    protected internal override string PSGetTableName()
    {
        return this.TableName;
    }

    protected internal override TIndexDefs PSGetIndexDefs(TIndexOptions IndexTypes)
    {
        return this.GetIndexDefs(this.IndexDefs, IndexTypes);
    }

    /// <summary>
    /// An empty command text leaves TableName as it is.
    /// </summary>
    protected internal override void PSSetCommandText(string CommandText)
    {
        if (!string.IsNullOrEmpty(CommandText)) { this.TableName = CommandText; }
    }

    /// <summary>
    /// With parameters, the table is opened and both range ends are filled from the same holder
    /// before the range is applied, so the range is set from the parameter values; with no
    /// parameters an open table drops its range. PSReset runs in both cases.
    /// </summary>
    protected internal override void PSSetParams(TParams AParams)
    {
        ParamsHolder holder = default(ParamsHolder);
        holder.AParams = AParams;
        if (holder.AParams.Count > 0)
        {
            this.Open();
            this.SetRangeStart();
            AssignParamsToKeys(this, ref holder);
            this.SetRangeEnd();
            AssignParamsToKeys(this, ref holder);
            this.ApplyRange();
        }
        else
            if (this.Active) { this.CancelRange(); }

        this.PSReset();
    }

    /// <summary>
    /// Opens the cursor. A missing table name raises SNoTableName. SQL tables are opened directly
    /// on the resolved index. File tables are opened without an index first, so the cursor's locale
    /// can be set before index names are converted; then only a production index is switched to
    /// here, and other index files are handled by PrepareCursor.
    /// </summary>
    protected internal override IntPtr CreateHandle()
    {
        if (string.IsNullOrEmpty(this.TableNameValue))
        {
            Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit),
                                                                                   "Elrevia.Vcl.BDEConst:SNoTableName"),
                                              this);
        }

        // The index list is marked stale so it is read again from the new cursor.
        this.IndexDefs.Updated = false;
        IntPtr cursor, locale;
        string indexName = default(string);
        string indexTag = default(string);
        if (this.Database.IsSQLBased)
        {
            this.ResolveIndexSpec(this.IndexSpec, this.IndexUsesFields, ref indexName, ref indexTag);
            cursor = this.GetHandle(indexName, indexTag);
        }
        else
        {
            cursor = this.GetHandle("", "");
            // Stored before ResolveIndexSpec runs, so SwitchLocale inside it can take the cursor's
            // locale.
            this.CursorHandle = cursor;
            if (Elrevia.Vcl.BDE.Unit.DbiGetLdObj(cursor, out locale) == 0) { this.SetLocale(locale); }

            this.ResolveIndexSpec(this.IndexSpec, this.IndexUsesFields, ref indexName, ref indexTag);
            if (!string.IsNullOrEmpty(indexName) && this.IsProductionIndex(indexName))
            {
                Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSwitchToIndex(ref cursor, indexName, indexTag, 0, false));
            }
        }

        return cursor;
    }

    /// <summary>
    /// Any property change may change the available indexes, so the index list is marked stale
    /// before the base class handles the event.
    /// </summary>
    protected internal override void DataEvent(TDataEvent Event, object Info)
    {
        if (Event == TDataEvent.dePropertyChange && this.IndexDefs != null) { this.IndexDefs.Updated = false; }

        base.DataEvent(Event, Info);
    }

    /// <summary>
    /// Any edit of the definitions turns on streaming, so edited definitions get saved.
    /// </summary>
    protected internal override void DefChanged(object Sender)
    {
        this.StoreDefs = true;
    }

    /// <summary>
    /// The lookup cursor is a clone of the main handle, so it is closed first.
    /// </summary>
    protected internal override void DestroyHandle()
    {
        this.DestroyLookupCursor();
        base.DestroyHandle();
    }

    /// <summary>
    /// Closes the lookup cursor and clears the cached key fields, so the next GetLookupCursor call
    /// builds a new one.
    /// </summary>
    protected internal override void DestroyLookupCursor()
    {
        if (this.LookupCursorHandle != IntPtr.Zero)
        {
            Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref this.LookupCursorHandle);
            this.LookupCursorHandle = IntPtr.Zero;
            this.LookupKeyFields = "";
        }
    }

    /// <summary>
    /// Fills one engine field descriptor from a field definition. Type and subtype come from the
    /// maps indexed by the field type. String and byte types and blob types keep Size in iUnits1.
    /// For BCD, iUnits1 gets the precision when it is 1 to 32 and 32 otherwise (precision 0 gives
    /// 32, 10 gives 10), and iUnits2 gets Size.
    /// </summary>
    protected internal void EncodeFieldDesc(
        ref FLDDesc FieldDesc, string Name, TFieldType DataType, int Size, int Precision)
    {
        FieldDesc.szName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, Name, 31);
        FieldDesc.iFldType = Elrevia.Vcl.DBTables.Unit.FldTypeMap[(int)(byte)DataType];
        FieldDesc.iSubType = Elrevia.Vcl.DBTables.Unit.FldSubTypeMap[(int)(byte)DataType];
        switch (DataType)
        {
        case TFieldType.ftString:
        case TFieldType.ftBytes:
        case TFieldType.ftVarBytes:
        case TFieldType.ftFixedChar:
            FieldDesc.iUnits1 = (short)Size;
            break;

        case TFieldType.ftBCD:
            if (Precision > 0 && Precision <= 32) { FieldDesc.iUnits1 = (short)Precision; }
            else
            {
                FieldDesc.iUnits1 = 32;
            }

            FieldDesc.iUnits2 = (short)Size;
            break;

        default:
            if (DataType >= TFieldType.ftBlob && DataType <= TFieldType.ftTypedBinary)
            {
                FieldDesc.iUnits1 = (short)Size;
            }

            break;
        }
    }

    /// <summary>
    /// Fills one engine index descriptor. For dBase-style tables a maintained index is written as a
    /// tag (name up to 31 characters) and any other index as a file name (up to 260); other tables
    /// always use the file name. An expression index stores the expression; otherwise up to 16 key
    /// fields are looked up in FieldDefs by name and their field numbers are stored in order.
    /// </summary>
    protected internal void EncodeIndexDesc(
        ref IDXDesc IndexDesc, string Name, string FieldExpression, TIndexOptions Options, string DescFields = "")
    {
        IndexDesc.bPrimary = (WordBool)(HasIndexOption(Options, TIndexOption.ixPrimary) ? -1 : 0);
        IndexDesc.bUnique = (WordBool)(HasIndexOption(Options, TIndexOption.ixUnique) ? -1 : 0);
        ref IDXDesc desc = ref IndexDesc;
        int descending;
        // The whole-index descending flag is set only for ixDescending with no DescFields. With
        // DescFields, each field is first marked ascending and the loop below marks only the
        // listed fields descending.
        if (!HasIndexOption(Options, TIndexOption.ixDescending) ||
            !string.IsNullOrEmpty(DescFields))
        {
            descending = 0;
        }
        else
        {
            descending = 1;
        }

        desc.bDescending = (WordBool)(descending != 0 ? -1 : 0);
        IndexDesc.bMaintained = (WordBool)(!HasIndexOption(Options, TIndexOption.ixNonMaintained) ? -1 : 0);
        IndexDesc.bCaseInsensitive = (WordBool)(HasIndexOption(Options, TIndexOption.ixCaseInsensitive) ? -1 : 0);
        if (this.IsDbaseFileTable())
        {
            if (IndexDesc.bMaintained != (WordBool)0)
            {
                IndexDesc.szTagName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, Name, 31);
            }
            else { IndexDesc.szName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, Name, 260); }
        }
        else { IndexDesc.szName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, Name, 260); }

        if (HasIndexOption(Options, TIndexOption.ixExpression))
        {
            IndexDesc.bExpIdx = unchecked((WordBool)(-1));
            IndexDesc.szKeyExp = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, FieldExpression, 220);
        }
        else
        {
            int position = 1;
            // iFldsInKey counts the filled slots and stops at 16; a name missing from FieldDefs is
            // not checked here.
            while (position <= (FieldExpression?.Length ?? 0) && IndexDesc.iFldsInKey < 16u)
            {
                IndexDesc.aiKeyFld[(int)IndexDesc.iFldsInKey] =
                    (ushort)this.FieldDefs.Find(Elrevia.Vcl.Db.Unit.ExtractFieldName(FieldExpression, ref position)).FieldNo;
                IndexDesc.abDescending[(int)IndexDesc.iFldsInKey] = (ushort)(IndexDesc.bDescending ? 1 : 0);
                IndexDesc.iFldsInKey = (ushort)(IndexDesc.iFldsInKey + 1u);
            }

            if (!string.IsNullOrEmpty(DescFields))
            {
                IndexDesc.bDescending = unchecked((WordBool)(-1));
                position = 1;
                while (position <= (DescFields?.Length ?? 0))
                {
                    // FindIndexFieldNumber returns the slot of the field in the key, or raises if
                    // the field is not part of it.
                    IndexDesc.abDescending[FindIndexFieldNumber(ref IndexDesc, this, Elrevia.Vcl.Db.Unit.ExtractFieldName(DescFields, ref position))] = 1;
                }
            }
        }
    }

    /// <summary>
    /// Editing is allowed only if the base class allows it and ReadOnly is off.
    /// </summary>
    protected internal override bool GetCanModify()
    {
        int result;
        if (!base.GetCanModify() || this.ReadOnly) { result = 0; }
        else
        {
            result = 1;
        }

        return result != 0;
    }

    /// <summary>
    /// The master source lives on the master link, so MasterSource and DataSource give the same
    /// object.
    /// </summary>
    protected internal override TDataSource GetDataSource()
    {
        return this.MasterLinkData.DataSource;
    }

    /// <summary>
    /// Opens the table cursor with the given index. The open mode is the first entry of OpenModes
    /// unless ReadOnly is set or ForceUpdateCallback returns true; the share mode is the second
    /// entry of ShareModes when Exclusive is set. For dBase-style tables, each file in IndexFiles
    /// is converted to the OEM character set and opened on the new cursor.
    /// </summary>
    protected internal IntPtr GetHandle(string IndexName, string IndexTag)
    {
        ushort status;
        DBIOpenMode openMode;
        StringBuilder oemName;
        int last;
        IntPtr cursor = IntPtr.Zero;
        DBIOpenMode[] openModes = Elrevia.Vcl.DBTables.Unit.OpenModes;
        int modeIndex;
        if (!this.ReadOnlyFlag && !this.ForceUpdateCallback()) { modeIndex = 0; }
        else { modeIndex = 1; }

        openMode = openModes[modeIndex];
        ushort indexId;
        if (this.DefaultIndex) { indexId = 0; }
        else
        {
            indexId = 65535;
        }

        // Status 10763 switches to read-only mode and retries. Other statuses go to CheckOpen,
        // which ends the loop when it returns true and otherwise retries.
        while (true)
        {
            status = Elrevia.Vcl.BDE.Unit.DbiOpenTable(
                this.DBHandle, this.NativeTableName(), this.GetTableTypeCode(), IndexName, IndexTag, indexId, openMode,
                Elrevia.Vcl.DBTables.Unit.ShareModes[this.ExclusiveFlag ? 1 : 0], XLTMode.xltFIELD, false, IntPtr.Zero, out cursor);
            if (status == 10763) { openMode = DBIOpenMode.dbiREADONLY; }
            else
            {
                if (this.CheckOpen(status)) { break; }
            }
        }

        if (this.IsDbaseFileTable())
        {
            last = this.IndexFiles.Count - 1;
            int index = 0;
            if (last >= index)
            {
                last++;
                do
                {
                    oemName = new StringBuilder(261);
                    Elrevia.Vcl.Windows.Unit.CharToOemA(this.IndexFiles.get_Strings(index), oemName);
                    Elrevia.Vcl.DBTables.Unit.CheckDbiStatus(
                        Elrevia.Vcl.BDE.Unit.DbiOpenIndex(cursor, oemName.ToString(), 0));
                    index++;
                } while (index != last);
            }
        }

        return cursor;
    }

    /// <summary>
    /// Finds the language driver name for the table under flag 9, which is set back to its old
    /// value afterwards. SQL tables use the alias driver and a path of the form ":database:table";
    /// file tables use the full file name and the table type code. If asking with the path fails,
    /// it asks again with no path. The result can be empty.
    /// </summary>
    protected internal string GetLanguageDriverName()
    {
        StringBuilder buffer;
        bool savedFlag = this.SetDBFlag(9, true);
        string fullName, driverName, path = default(string);
        try
        {
            buffer = new StringBuilder(261);
            if (this.Database.IsSQLBased)
            {
                driverName = this.DBSession.GetAliasDriverName(this.DatabaseName);
                string format = ":%s:%s";
                object[] args = new object[2];
                args[0] = this.DatabaseName;
                args[1] = this.TableName;
                Elrevia.Vcl.SysUtils.Unit.FmtStr(ref path, format, args);
                fullName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.DBLocale, path, 260);
            }
            else
            {
                Elrevia.Vcl.BDE.Unit.DbiFormFullName(this.Database.Handle, this.NativeTableName(), IntPtr.Zero, buffer);
                fullName = buffer.ToString();
                driverName = this.GetTableTypeCode();
            }

            // The same buffer gets the driver name, so it is cleared and sized to 32 characters.
            if (buffer.Length > 0) { buffer.Length = 0; }

            buffer.Capacity = 32;
            if (Elrevia.Vcl.BDE.Unit.DbiGetLdName(driverName, fullName, buffer) != 0)
            {
                Elrevia.Vcl.BDE.Unit.DbiGetLdName(driverName, IntPtr.Zero, buffer);
            }
        }
        finally
        {
            this.SetDBFlag(9, savedFlag);
        }

        return buffer.ToString();
    }

    /// <summary>
    /// Returns a cursor for lookups on KeyFields, built again only when the key fields or case
    /// setting differ from the last call. A cursor is built only while both key buffers 3 and 4
    /// start with a zero byte, and only when a matching index is found: with Database.dp a
    /// case-sensitive field list is used directly; otherwise an index for these fields must exist
    /// whose case option matches CaseInsensitive. Key lists of 127 characters or more get no
    /// cursor.
    /// </summary>
    protected internal override IntPtr GetLookupCursor(string KeyFields, bool CaseInsensitive)
    {
        bool found, fieldsSpec;
        TIndexDef indexDef;
        string spec = default(string), indexName = default(string), indexTag = default(string);
        if (!string.Equals(KeyFields ?? "", this.LookupKeyFields ?? "") || CaseInsensitive != this.LookupCaseInsensitive)
        {
            this.DestroyLookupCursor();
            found = false;
            fieldsSpec = false;
            // Otherwise nothing is built and the cached key fields are left alone, so a later call
            // tries again.
            if (Marshal.ReadByte(this.KeyBuffers[3]) == 0 && Marshal.ReadByte(this.KeyBuffers[4]) == 0)
            {
                if (this.Database.dp)
                {
                    if (!CaseInsensitive)
                    {
                        spec = KeyFields;
                        fieldsSpec = true;
                        found = true;
                    }
                }
                else
                {
                    indexDef = this.IndexDefs.GetIndexForFields(KeyFields, CaseInsensitive);
                    if (indexDef != null &&
                        CaseInsensitive == HasIndexOption(indexDef.Options, TIndexOption.ixCaseInsensitive))
                    {
                        spec = indexDef.Name;
                        fieldsSpec = false;
                        found = true;
                    }
                }

                if (found)
                {
                    if ((KeyFields?.Length ?? 0) < 127)
                    {
                        // Clones the main handle and switches the clone to the chosen index, so
                        // lookups do not move the dataset's own cursor.
                        Elrevia.Vcl.DBTables.Unit.Check(
                            Elrevia.Vcl.BDE.Unit.DbiCloneCursor(this.Handle, unchecked((LongBool)(-1)), false, out this.LookupCursorHandle));
                        this.ResolveIndexSpec(spec, fieldsSpec, ref indexName, ref indexTag);
                        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSwitchToIndex(
                                                            ref this.LookupCursorHandle, indexName, indexTag, 0, false));
                    }
                }

                // The request is cached even when no cursor was built, so a repeated call returns
                // a zero handle without searching again.
                this.LookupKeyFields = KeyFields;
                this.LookupCaseInsensitive = CaseInsensitive;
            }
        }

        return this.LookupCursorHandle;
    }

    /// <summary>
    /// Fills FieldDefs. With an open cursor the base class reads it; otherwise the field list is
    /// opened by table name under flag 4 and the table locale. A bit set of required fields is
    /// built from the validity checks, and AddFieldDesc then turns the field descriptors into
    /// definitions, moving index and fieldNo forward itself.
    /// </summary>
    protected internal override void InitFieldDefs()
    {
        TBits requiredFields;
        int last, index, fieldNo, count = default(int);
        FLDDesc[] descs;
        IntPtr fieldList, vchkList;
        VCHKDesc vchk = default(VCHKDesc);
        vchk.__Initialize__();
        if (this.CursorHandle != IntPtr.Zero) { base.InternalInitFieldDefs(); }
        else
        {
            this.SetDBFlag(4, true);
            try
            {
                if (string.IsNullOrEmpty(this.TableNameValue))
                {
                    Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(
                                                          Elrevia.Vcl.BDEConst.Unit),
                                                                                      "Elrevia.Vcl.BDEConst:SNoTableName"),
                                                      this);
                }

                IntPtr savedLocale = this.SwitchLocale(true);
                try
                {
                    // Retries opening the field list until CheckOpen accepts the status.
                    do { } while (!this.CheckOpen(Elrevia.Vcl.BDE.Unit.DbiOpenFieldList(
                                                      this.DBHandle, this.NativeTableName(), this.GetTableTypeCode(), false, out fieldList)));
                    try
                    {
                        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetRecordCount(fieldList, ref count));
                        descs = new FLDDesc[count > 0 ? count : 0];
                        for (int i = 0; i < descs.Length; i++)
                        {
                            descs[i].__Initialize__();
                        }

                        last = count - 1;
                        index = 0;
                        if (last >= index)
                        {
                            last++;
                            do
                            {
                                Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(fieldList, DBILockType.dbiNOLOCK, out descs[index], IntPtr.Zero));
                                index++;
                            } while (index != last);
                        }

                        requiredFields = new TBits();
                        try
                        {
                            // The bit set is sized to cover the highest field number: if the last
                            // descriptor is field 12 of 10 entries it gets 13 bits, otherwise
                            // count + 1.
                            if (descs[count - 1].iFldNum > count)
                            {
                                requiredFields.Size =
                                    (descs[count - 1].iFldNum + 1);
                            }
                            else { requiredFields.Size = count + 1; }

                            if (Elrevia.Vcl.BDE.Unit.DbiOpenVchkList(
                                    this.DBHandle, this.NativeTableName(),
                                    this.GetTableTypeCode(), out vchkList) == 0)
                            {
                                try
                                {
                                    while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(vchkList, DBILockType.dbiNOLOCK, out vchk,
                                                                                 IntPtr
                                                                                     .Zero) ==
                                           0)
                                    {
                                        // A field counts as required only when it is required and
                                        // has no default value.
                                        if (vchk.bRequired != (WordBool)0 && vchk.bHasDefVal == (WordBool)0)
                                        {
                                            // Grows by 100 bits when a check names a field beyond
                                            // the current size.
                                            if (vchk.iFldNum > requiredFields.Size - 1)
                                            {
                                                requiredFields.Size += 100;
                                            }

                                            requiredFields.set_Bits(vchk.iFldNum, true);
                                        }
                                    }
                                }
                                finally
                                {
                                    Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref vchkList);
                                }
                            }

                            this.FieldDefs.BeginUpdate();
                            try
                            {
                                this.FieldDefs.Clear();
                                index = 0;
                                fieldNo = 1;
                                if (index < count)
                                {
                                    do
                                    {
                                        base.AddFieldDesc(descs, ref index, ref fieldNo, requiredFields, this.FieldDefs);
                                    } while (index < count);
                                }
                            }
                            finally
                            {
                                this.FieldDefs.EndUpdate();
                            }
                        }
                        finally
                        {
                            requiredFields.Free();
                        }
                    }
                    finally
                    {
                        Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref fieldList);
                    }
                }
                finally
                {
                    this.RestoreLocale(savedLocale);
                }
            }
            finally
            {
                this.SetDBFlag(4, false);
            }
        }
    }

    /// <summary>
    /// Builds the table's file path under flag 9: the database directory with a trailing backslash
    /// added when missing, then the table name. A name without extension gets the TableExtensions
    /// entry for TableType; for example directory "Data" and table "Orders.DBF" give
    /// "Data\Orders.DBF".
    /// </summary>
    protected internal string GetFileName()
    {
        bool savedFlag = this.SetDBFlag(9, true);
        string fileName;
        try
        {
            fileName = this.Database.Directory;
            if (!string.IsNullOrEmpty(fileName))
            {
                if (!Elrevia.Vcl.SysUtils.Unit.IsPathDelimiter(fileName, fileName?.Length ?? 0)) { fileName += "\\"; }
            }

            if (string.IsNullOrEmpty(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(this.TableName)))
            {
                fileName += Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(this.TableName,
                                         Elrevia.Vcl.DBTables.Unit.TableExtensions[(int)(byte)this.TableType]);
            }
            else { fileName += this.TableName; }
        }
        finally
        {
            this.SetDBFlag(9, savedFlag);
        }

        return fileName;
    }

    /// <summary>
    /// Works out the table type for file databases; SQL databases always get ttDefault. A set
    /// TableType is returned as is. With ttDefault the extension decides: .DB is Paradox, .TXT is
    /// ASCII, and .DBF is FoxPro when a .FPT or .CDX file sits next to it, else dBase. Any other
    /// extension stays ttDefault.
    /// </summary>
    protected internal TTableType GetTableType()
    {
        bool savedFlag;
        TTableType result = TTableType.ttDefault;
        savedFlag = this.SetDBFlag(9, true);
        try
        {
            if (!this.Database.IsSQLBased)
            {
                if (this.TableType == TTableType.ttDefault)
                {
                    string fileName;
                    string extension = Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(this.TableName);
                    if (Elrevia.Vcl.SysUtils.Unit.CompareText(extension, ".DB") == 0) { result = TTableType.ttParadox; }
                    else
                    {
                        if (Elrevia.Vcl.SysUtils.Unit.CompareText(extension, ".DBF") == 0)
                        {
                            fileName = this.GetFileName();
                            if (Elrevia.Vcl.SysUtils.Unit.FileExists(Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(fileName, ".FPT")) ||
                                Elrevia.Vcl.SysUtils.Unit.FileExists(Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(fileName, ".CDX")))
                            {
                                result = TTableType.ttFoxPro;
                            }
                            else { result = TTableType.ttDBase; }
                        }
                        else
                        {
                            if (Elrevia.Vcl.SysUtils.Unit.CompareText(extension, ".TXT") == 0) { result = TTableType.ttASCII; }
                        }
                    }
                }
                else { result = this.TableType; }
            }
        }
        finally
        {
            // Flag 9 is cleared only if it was off before, so nested callers that set it keep it.
            if (!savedFlag) { this.SetDBFlag(9, false); }
        }

        return result;
    }

    /// <summary>
    /// Tells whether an index lives in the table's production index. It is true for other table
    /// types and for an empty name. For dBase-style tables an .NDX file is never production;
    /// otherwise the base names are compared without case, so for table "Orders.DBF" the index
    /// "ORDERS.MDX" counts and "Sales.MDX" does not.
    /// </summary>
    protected internal bool IsProductionIndex(string IndexName)
    {
        bool result = true;
        if (this.IsDbaseFileTable() && !string.IsNullOrEmpty(IndexName))
        {
            if (string.Equals(Elrevia.Vcl.SysUtils.Unit.AnsiUpperCase(Elrevia.Vcl.SysUtils.Unit.ExtractFileExt(IndexName)), ".NDX"))
            {
                result = false;
            }
            else
            {
                result = string.Equals(
                        Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(this.NativeTableName(), "")),
                        Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(Elrevia.Vcl.SysUtils.Unit.ChangeFileExt(IndexName, "")));
            }
        }

        return result;
    }

    /// <summary>
    /// Converts TableNameValue to the database locale (up to 260 characters) once and returns the
    /// cached value afterwards; an empty cache is filled again on the next call.
    /// </summary>
    protected internal string NativeTableName()
    {
        string cached = this.NativeTableNameCache;
        if ((cached?.Length ?? 0) == 0)
        {
            this.NativeTableNameCache = Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.DBLocale, this.TableNameValue, 260);
        }

        return this.NativeTableNameCache;
    }

    /// <summary>
    /// Runs after the cursor is opened: for dBase-style tables an index outside the production
    /// index, which CreateHandle did not switch to, is switched to here. Then the master range is
    /// applied.
    /// </summary>
    protected internal override void PrepareCursor()
    {
        string indexName = default(string), indexTag = default(string);
        if (this.IsDbaseFileTable())
        {
            this.ResolveIndexSpec(this.IndexSpec, this.IndexUsesFields, ref indexName, ref indexTag);
            if (!this.IsProductionIndex(indexName))
            {
                this.SwitchToIndex(indexName, indexTag);
            }
        }

        this.FetchOldRecord();
    }

    /// <summary>
    /// Rebuilds IndexDefs under flag 5 after updating FieldDefs, so field names can be resolved. An
    /// open cursor or a file database reads the descriptors from a cursor; a SQL table without an
    /// open cursor reads the engine's index list.
    /// </summary>
    protected internal override void UpdateIndexDefs()
    {
        this.SetDBFlag(5, true);
        IndexDefinition definition = default(IndexDefinition);
        try
        {
            this.FieldDefs.Update();
            this.IndexDefs.Clear();
            if (base.IsCursorOpen() || !this.Database.IsSQLBased) { LoadIndexDefsFromCursor(ref definition, this); }
            else { LoadIndexDefsFromList(ref definition, this); }
        }
        finally
        {
            this.SetDBFlag(5, false);
        }
    }

    /// <summary>
    /// Gives subclasses the master link itself, for example to change its fields or events.
    /// </summary>
    protected internal TMasterDataLink MasterLink
    {
        get { return this.MasterLinkData; }
    }

    /// <summary>
    /// Creates the owned index list, master link and index file list, and hooks the master link
    /// events to the range handlers. DefaultIndex starts as true.
    /// </summary>
    public TTable(Component AOwner): base(AOwner)
    {
        this.OwnIndexDefs = new TIndexDefs(this);
        this.MasterLinkData = new TMasterDataLink(this);
        this.MasterLinkData.set_OnMasterChange(this.HandleMasterChange);
        this.MasterLinkData.set_OnMasterDisable(this.HandleMasterDisable);
        this.IndexFileList = new TIndexFiles(this);
        this.DefaultIndexFlag = true;
    }

    /// <summary>
    /// The Disposed_ flag makes a second call do nothing. The base class is disposed first, then
    /// the owned lists and link are freed.
    /// </summary>
    public override void Dispose()
    {
        if (!this.Disposed_)
        {
            base.Dispose();
            this.IndexFileList.Free();
            this.MasterLinkData.Free();
            this.OwnIndexDefs.Free();
            this.Disposed_ = true;
        }
    }

    /// <summary>
    /// Copies records from ASource into this table with a temporary batch move in the given mode
    /// and returns how many were moved; the batch move is freed even if Execute fails.
    /// </summary>
    public int BatchMove(TBDEDataSet ASource, TBatchMode AMode)
    {
        TBatchMove batchMove = new TBatchMove(null);
        try
        {
            batchMove.Destination = this;
            batchMove.Source = ASource;
            batchMove.Mode = AMode;
            batchMove.Execute();
            return batchMove.MovedCount;
        }
        finally
        {
            batchMove.Free();
        }
    }

    /// <summary>
    /// Adds an index. On an open table it is built through the cursor after leaving any edit, and
    /// the cursor position is marked changed. On a closed table the descriptor is encoded under the
    /// table's language driver and the index is added by table name under flag 3. Either way
    /// IndexDefs is marked stale so it is read again.
    /// </summary>
    public void AddIndex(string Name, string Fields, TIndexOptions Options, string DescFields = "")
    {
        IDXDesc indexDesc = default(IDXDesc);
        indexDesc.__Initialize__();
        this.FieldDefs.Update();
        if (this.Active)
        {
            this.EncodeIndexDesc(ref indexDesc, Name, Fields, Options, DescFields);
                this.CheckBrowseMode();
            this.CursorPosChanged();
            Elrevia.Vcl.DBTables.Unit.Check(
                Elrevia.Vcl.BDE.Unit.DbiAddIndex(this.DBHandle, this.Handle, IntPtr.Zero, IntPtr.Zero, ref indexDesc,
                                                 IntPtr.Zero));
        }
        else
        {
            IntPtr savedLocale = this.SwitchLocale(false);
            try
            {
                this.EncodeIndexDesc(ref indexDesc, Name, Fields, Options, DescFields);
            }
            finally
            {
                this.RestoreLocale(savedLocale);
            }

            this.SetDBFlag(3, true);
            try
            {
                Elrevia.Vcl.DBTables.Unit.Check(
                    Elrevia.Vcl.BDE.Unit.DbiAddIndex(this.DBHandle, IntPtr.Zero, this.NativeTableName(), this.GetTableTypeCode(), ref indexDesc,
                                                     IntPtr.Zero));
            }
            finally
            {
                this.SetDBFlag(3, false);
            }
        }

        this.IndexDefs.Updated = false;
    }

    /// <summary>
    /// Applies the start and end buffers to the cursor; it moves to the first record only when
    /// SetCursorRange reports a change.
    /// </summary>
    public void ApplyRange()
    {
        this.CheckBrowseMode();
        if (this.SetCursorRange()) { this.First(); }
    }

    /// <summary>
    /// Removes any range; the position is saved to the cursor first, so after the buffers are
    /// refreshed the same record stays current.
    /// </summary>
    public void CancelRange()
    {
        this.CheckBrowseMode();
        this.UpdateCursorPos();
        if (this.ResetCursorRange()) { this.Resync(0); }
    }

    /// <summary>
    /// If the current index resolves to the file being closed (names compared without case),
    /// IndexName is cleared first so the cursor does not stay on a closed index.
    /// </summary>
    public void CloseIndexFile(string IndexFileName)
    {
        string indexName = default(string), indexTag = default(string);
        this.ResolveIndexSpec(this.IndexSpec, this.IndexUsesFields, ref indexName, ref indexTag);
        if (string.Equals(Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(indexName),
                          Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(IndexFileName)))
        {
            this.IndexName = "";
        }

        Elrevia.Vcl.DBTables.Unit.Check(
            Elrevia.Vcl.BDE.Unit.DbiCloseIndex(this.Handle, Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, IndexFileName, 31), 0));
    }

    /// <summary>
    /// Creates the table from FieldDefs and IndexDefs while closed, under flag 3. BuildTableDesc,
    /// BuildFieldDescs, BuildIndexDescs and BuildValCheckDescs fill one descriptor in that order;
    /// the required-field count from BuildFieldDescs sizes the check list. Each native buffer is
    /// freed in a finally block, and the locale is switched only while names are being converted
    /// and the create call runs.
    /// </summary>
    public void CreateTable()
    {
        TableCreateInfo info = default(TableCreateInfo);
        info.LvlFldDesc.__Initialize__();
        this.CheckInactive();
        this.SetDBFlag(3, true);
        try
        {
            BuildTableDesc(this, ref info);
            try
            {
                IntPtr savedLocale = this.SwitchLocale(false);
                try
                {
                    BuildFieldDescs(ref info, this);
                    BuildIndexDescs(this, ref info);
                    BuildValCheckDescs(this, ref info);
                    try
                    {
                        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCreateTable(this.DBHandle, unchecked((LongBool)(-1)), ref info.TableDesc));
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(info.TableDesc.pidxDesc);
                        Marshal.FreeHGlobal(info.TableDesc.pvchkDesc);
                    }
                }
                finally
                {
                    this.RestoreLocale(savedLocale);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(info.TableDesc.pOptData);
                Marshal.FreeHGlobal(info.TableDesc.pfldOptParams);
                Marshal.FreeHGlobal(info.TableDesc.pfldDesc);
            }
        }
        finally
        {
            this.SetDBFlag(3, false);
        }
    }

    /// <summary>
    /// Deletes an index by name, through the open cursor or, when closed, by table name under flag
    /// 3; either way IndexDefs is marked stale.
    /// </summary>
    public void DeleteIndex(string Name)
    {
        string indexName = default(string), indexTag = default(string);
        if (this.Active)
        {
            this.ResolveIndexSpec(Name, false, ref indexName, ref indexTag);
            this.CheckBrowseMode();
            Elrevia.Vcl.DBTables.Unit.Check(
                Elrevia.Vcl.BDE.Unit.DbiDeleteIndex(this.DBHandle, this.Handle, IntPtr.Zero, IntPtr.Zero, indexName, indexTag, 0));
        }
        else
        {
            this.ResolveIndexSpec(Name, false, ref indexName, ref indexTag);
            this.SetDBFlag(3, true);
            try
            {
                Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiDeleteIndex(
                                                    this.DBHandle, IntPtr.Zero,
                                                    this.NativeTableName(), this.GetTableTypeCode(), indexName, indexTag, 0));
            }
            finally
            {
                this.SetDBFlag(3, false);
            }
        }

        this.IndexDefs.Updated = false;
    }

    /// <summary>
    /// Only allowed while closed; removes the table by native name and type code.
    /// </summary>
    public void DeleteTable()
    {
        this.CheckInactive();
        this.SetDBFlag(3, true);
        try
        {
            Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiDeleteTable(this.DBHandle, this.NativeTableName(), this.GetTableTypeCode()));
        }
        finally
        {
            this.SetDBFlag(3, false);
        }
    }

    /// <summary>
    /// EditKey, EditRangeEnd and EditRangeStart pass false to SetKeyBuffer; SetKey, SetRangeEnd and
    /// SetRangeStart pass true.
    /// </summary>
    public void EditKey()
    {
        this.SetKeyBuffer(TKeyIndex.kiLookup, false);
    }

    public void EditRangeEnd()
    {
        this.SetKeyBuffer(TKeyIndex.kiRangeEnd, false);
    }

    public void EditRangeStart()
    {
        this.SetKeyBuffer(TKeyIndex.kiRangeStart, false);
    }

    /// <summary>
    /// Deletes every record. On an open table the buffers are cleared and a deDataSetChange event
    /// is sent so attached controls repaint; a closed table is emptied by name under flag 3.
    /// </summary>
    public void EmptyTable()
    {
        if (this.Active)
        {
                this.CheckBrowseMode();
            Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiEmptyTable(this.DBHandle, this.Handle, IntPtr.Zero, IntPtr.Zero));
            this.ClearBuffers();
            this.DataEvent(TDataEvent.deDataSetChange, 0);
        }
        else
        {
            this.SetDBFlag(3, true);
            try
            {
                Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiEmptyTable(
                                                    this.DBHandle, IntPtr.Zero,
                                                    this.NativeTableName(), this.GetTableTypeCode()));
            }
            finally
            {
                this.SetDBFlag(3, false);
            }
        }
    }

    /// <summary>
    /// Loads KeyValues into the lookup key buffer and searches for an exact match; returns whether
    /// one was found.
    /// </summary>
    public bool FindKey(params object[] KeyValues)
    {
        this.CheckBrowseMode();
        this.SetKeyFields(TKeyIndex.kiLookup, KeyValues);
        return this.GotoKey();
    }

    /// <summary>
    /// Same as FindKey but moves to the nearest match and returns nothing.
    /// </summary>
    public void FindNearest(params object[] KeyValues)
    {
        this.CheckBrowseMode();
        this.SetKeyFields(TKeyIndex.kiLookup, KeyValues);
        this.GotoNearest();
    }

    /// <summary>
    /// Fills the two lists with master fields and matching detail index fields. Both lists are
    /// cleared first and stay empty without a master dataset or MasterFields. The detail index is
    /// IndexName, else the index for IndexFieldNames, else the first primary index; with none of
    /// these the detail list stays empty.
    /// </summary>
    public override void GetDetailLinkFields(TObjectList MasterFields, TObjectList DetailFields)
    {
        MasterFields.Clear();
        DetailFields.Clear();
        if (this.MasterSource != null && this.MasterSource.DataSet != null &&
            !string.IsNullOrEmpty(this.MasterFields))
        {
            TIndexDef indexDef = null;
            this.MasterSource.DataSet.GetFieldList(MasterFields, this.MasterFields);
            this.UpdateIndexDefs();
            if (!string.IsNullOrEmpty(this.IndexName))
            {
                indexDef = this.IndexDefs.Find(this.IndexName);
            }
            else
            {
                if (!string.IsNullOrEmpty(this.IndexFieldNames))
                {
                    indexDef = this.IndexDefs.GetIndexForFields(this.IndexFieldNames, false);
                }
                else
                {
                    int index;
                    int last = this.IndexDefs.Count - 1;
                    index = 0;
                    if (last >= index)
                    {
                        last++;
                        do
                        {
                            if (HasIndexOption(this.IndexDefs.get_Items(index).Options, TIndexOption.ixPrimary))
                            {
                                indexDef = this.IndexDefs.get_Items(index);
                                break;
                            }

                            index++;
                        } while (index != last);
                    }
                }
            }

            if (indexDef != null) { this.GetFieldList(DetailFields, indexDef.Fields); }
        }
    }

    public void GetIndexNames(TStrings List)
    {
        this.IndexDefs.Update();
        this.IndexDefs.GetItemNames(List);
    }

    /// <summary>
    /// Moves this table to the record that Table is on. Both must have the same database and table
    /// names (compared without case), or STableMismatch is raised. Table's position is saved to its
    /// cursor first so the engine copies an exact position.
    /// </summary>
    public void GotoCurrent(TTable Table)
    {
        this.CheckBrowseMode();
        Table.CheckBrowseMode();
        if (Elrevia.Vcl.SysUtils.Unit.WideCompareText(this.DatabaseName, Table.DatabaseName) != 0 ||
            Elrevia.Vcl.SysUtils.Unit.WideCompareText(this.TableName, Table.TableName) != 0)
        {
            Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit),
                                                                                "Elrevia.Vcl.BDEConst:STableMismatch"),
                                           this);
        }

        Table.UpdateCursorPos();
        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToCursor(this.Handle, Table.Handle));
        this.DoBeforeScroll();
        this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter);
        this.DoAfterScroll();
    }

    /// <summary>
    /// Searches for an exact match of the lookup key buffer. The record data sits right after the
    /// TKeyBuffer header; when DbiExtractKey turns it into a key, the key is passed and the
    /// extracted flag is set, otherwise the raw record is passed. The value at byte offset 2 of the
    /// header is passed as the field count. BeforeScroll always fires, while Resync and AfterScroll
    /// happen only on a match.
    /// </summary>
    public bool GotoKey()
    {
        this.CheckBrowseMode();
        this.DoBeforeScroll();
        this.CursorPosChanged();
        bool found, extracted;
        IntPtr keyBuffer = this.GetKeyBuffer(TKeyIndex.kiLookup);
        IntPtr key = Marshal.AllocHGlobal((int)this.KeySize);
        try
        {
            IntPtr record = IntPtr.Add(keyBuffer, Marshal.SizeOf(typeof(TKeyBuffer)));
            extracted = Elrevia.Vcl.BDE.Unit.DbiExtractKey(this.Handle, record, key) == 0;
            if (extracted) { record = key; }

            found = Elrevia.Vcl.BDE.Unit.DbiGetRecordForKey(
                    this.Handle, (LongBool)(extracted ? -1 : 0), (ushort)Marshal.ReadInt32(keyBuffer, 2), 0, record, IntPtr.Zero) ==
                0;
            if (found) { this.Resync(TResyncMode.rmExact | TResyncMode.rmCenter); }

            if (found) { this.DoAfterScroll(); }
        }
        finally
        {
            Marshal.FreeHGlobal(key);
        }

        return found;
    }

    /// <summary>
    /// Moves to the first record whose key is greater than the lookup buffer when the buffer's byte
    /// at offset 1 is non-zero, else to the first that is greater or equal. Key extraction works as
    /// in GotoKey, and the buffers are resynced around the new position.
    /// </summary>
    public void GotoNearest()
    {
        this.CheckBrowseMode();
        this.CursorPosChanged();
        bool extracted;
        DBISearchCond searchCond;
        IntPtr keyBuffer = this.GetKeyBuffer(TKeyIndex.kiLookup);
        if (Marshal.ReadByte(keyBuffer, 1) != 0) { searchCond = DBISearchCond.keySEARCHGT; }
        else
        {
            searchCond = DBISearchCond.keySEARCHGEQ;
        }

        IntPtr key = Marshal.AllocHGlobal((int)this.KeySize);
        try
        {
            IntPtr record = IntPtr.Add(keyBuffer, Marshal.SizeOf(typeof(TKeyBuffer)));
            extracted = Elrevia.Vcl.BDE.Unit.DbiExtractKey(this.Handle, record, key) == 0;
            if (extracted) { record = key; }

            Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetToKey(
                                                this.Handle, searchCond, (LongBool)(extracted ? -1 : 0), (ushort)Marshal.ReadInt32(keyBuffer, 2),
                                                0, record));
            this.Resync(TResyncMode.rmCenter);
        }
        finally
        {
            Marshal.FreeHGlobal(key);
        }
    }

    public void LockTable(TLockType LockType)
    {
        this.SetTableLock(LockType, true);
    }

    /// <summary>
    /// The file name is cut to 31 characters in the table locale before the index file is opened on
    /// the current cursor.
    /// </summary>
    public void OpenIndexFile(string IndexName)
    {
        Elrevia.Vcl.DBTables.Unit.CheckDbiStatus(
            Elrevia.Vcl.BDE.Unit.DbiOpenIndex(this.Handle,
                                               Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.Locale, IndexName, 31),
                                               0));
    }

    /// <summary>
    /// Renames a closed table under flag 3; the new name is converted to the database locale, and
    /// TableName is set only after the rename call has returned.
    /// </summary>
    public void RenameTable(string NewTableName)
    {
        this.CheckInactive();
        this.SetDBFlag(3, true);
        try
        {
            Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiRenameTable(
                                                this.DBHandle, this.NativeTableName(),
                                                this.GetTableTypeCode(), Elrevia.Vcl.DBTables.Unit.AnsiToNative(this.DBLocale, NewTableName,
                                                                     260)));
        }
        finally
        {
            this.SetDBFlag(3, false);
        }

        this.TableName = NewTableName;
    }

    public void SetKey()
    {
        this.SetKeyBuffer(TKeyIndex.kiLookup, true);
    }

    /// <summary>
    /// Sets both ends from value arrays and applies the range at once.
    /// </summary>
    public void SetRange(object[] StartValues, object[] EndValues)
    {
        this.CheckBrowseMode();
        this.SetKeyFields(TKeyIndex.kiRangeStart, StartValues);
        this.SetKeyFields(TKeyIndex.kiRangeEnd, EndValues);
        this.ApplyRange();
    }

    public void SetRangeEnd()
    {
        this.SetKeyBuffer(TKeyIndex.kiRangeEnd, true);
    }

    public void SetRangeStart()
    {
        this.SetKeyBuffer(TKeyIndex.kiRangeStart, true);
    }

    public void UnlockTable(TLockType LockType)
    {
        this.SetTableLock(LockType, false);
    }

    /// <summary>
    /// Calls GetDbSession, so reading it can touch the database or the file system.
    /// </summary>
    [BrowsableAttribute(false)]
    public bool Exists
    {
        get { return this.GetDbSession(); }
    }

    [BrowsableAttribute(false)]
    public int IndexFieldCount
    {
        get { return this.GetIndexFieldCount(); }
    }

    [System.Runtime.CompilerServices.IndexerName("IndexFields")]
    [BrowsableAttribute(false)]
    public TField this[int Index]
    {
        get { return this.GetIndexField(Index); }
        set { this.SetIndexField(Index, value); }
    }

    [BrowsableAttribute(false)]
    public bool KeyExclusive
    {
        get { return this.GetKeyExclusive(); }
        set { this.SetKeyExclusive(value); }
    }

    [BrowsableAttribute(false)]
    public int KeyFieldCount
    {
        get { return this.GetKeyFieldCount(); }
        set { this.SetKeyFieldCount(value); }
    }

    /// <summary>
    /// The setter only stores the level for CreateTable; it does not change an open table.
    /// </summary>
    [BrowsableAttribute(false)]
    public int TableLevel
    {
        get { return this.GetTableLevel(); }
        set { this.TableLevelValue = value; }
    }

    public TCheckConstraints get_Constraints()
    {
        return base.Constraints;
    }

    public void set_Constraints(TCheckConstraints Value)
    {
        base.Constraints = Value;
    }

    /// <summary>
    /// Constraints are streamed only when ConstraintsStored says so.
    /// </summary>
    public bool stored_Constraints()
    {
        return this.ConstraintsStored();
    }

    [BrowsableAttribute(true)]
    [DefaultValue((short)(-1))]
    public bool DefaultIndex
    {
        get { return this.DefaultIndexFlag; }
        set { this.DefaultIndexFlag = value; }
    }

    [BrowsableAttribute(true)]
    [DefaultValue((short)0)]
    public bool Exclusive
    {
        get { return this.ExclusiveFlag; }
        set { this.ReadCursorLayout(value); }
    }

    public TFieldDefs get_FieldDefs()
    {
        return base.FieldDefs;
    }

    public void set_FieldDefs(TFieldDefs Value)
    {
        base.FieldDefs = Value;
    }

    /// <summary>
    /// FieldDefs is streamed only when StoreDefs is on and it has entries.
    /// </summary>
    public bool stored_FieldDefs()
    {
        return this.HasFieldConstraints();
    }

    public TIndexDefs IndexDefs
    {
        get { return this.OwnIndexDefs; }
        set { this.SetIndexDefs(value); }
    }

    /// <summary>
    /// IndexDefs is streamed only when StoreDefs is on and it has entries.
    /// </summary>
    public bool stored_IndexDefs()
    {
        return this.ShouldStoreIndexDefs();
    }

    /// <summary>
    /// Shares IndexSpec with IndexName: reading gives an empty string while an index name is set.
    /// </summary>
    [BrowsableAttribute(true)]
    public string IndexFieldNames
    {
        get { return this.ApplyAutoGenerateValues(); }
        set { this.SetDatabaseName(value); }
    }

    [BrowsableAttribute(true)]
    public TStrings IndexFiles
    {
        get { return this.IndexFileList; }
        set { this.SetIndexFiles(value); }
    }

    [BrowsableAttribute(true)]
    public string IndexName
    {
        get { return this.GetIndexName(); }
        set { this.SetSessionName(value); }
    }

    [BrowsableAttribute(true)]
    public string MasterFields
    {
        get { return this.GetMasterFields(); }
        set { this.SetMasterFields(value); }
    }

    [BrowsableAttribute(true)]
    public TDataSource MasterSource
    {
        get { return this.GetDataSource(); }
        set { this.SetMasterSource(value); }
    }

    [DefaultValue((short)0)]
    [BrowsableAttribute(true)]
    public bool ReadOnly
    {
        get { return this.ReadOnlyFlag; }
        set { this.SetReadOnly(value); }
    }

    [BrowsableAttribute(true)]
    [DefaultValue((short)0)]
    public bool StoreDefs
    {
        get { return this.StoreDefsFlag; }
        set { this.StoreDefsFlag = value; }
    }

    [BrowsableAttribute(true)]
    [Elrevia.Vcl.SysUtils.TFileName]
    public string TableName
    {
        [return: Elrevia.Vcl.SysUtils.TFileName]
        get { return this.TableNameValue; }
        [param: Elrevia.Vcl.SysUtils.TFileName]
        set { this.SetTableName(value); }
    }

    [BrowsableAttribute(true)]
    [DefaultValue((short)0)]
    public TTableType TableType
    {
        get { return this.TableTypeValue; }
        set { this.SetTableType(value); }
    }

    [DefaultValue((short)0)]
    [BrowsableAttribute(true)]
    public TUpdateMode UpdateMode
    {
        get { return base.UpdateMode; }
        set { base.UpdateMode = value; }
    }

    [BrowsableAttribute(true)]
    public TDataSetUpdateObject UpdateObject
    {
        get { return base.UpdateObject; }
        set { base.UpdateObject = value; }
    }

    /// <summary>
    /// Joins names with semicolons: an empty list becomes "a", and adding "b" gives "a;b".
    /// </summary>
    private static void AppendFileName(ref string list, string name)
    {
        if (string.IsNullOrEmpty(list)) { list = name; }
        else
        {
            list = Elrevia.Vcl.SysUtils.Unit.Format("%s;%s", new object[]
                            {
                                list, name
                            });
        }
    }

    /// <summary>
    /// Returns the key slot in indexDesc that holds fieldName's field number; for a key on fields 3
    /// and 5, field 5 returns 1. A field outside the key raises SIndexFieldMissing; the -1 after it
    /// is what the method returns if that call does not raise.
    /// </summary>
    private static int FindIndexFieldNumber(ref IDXDesc indexDesc, TTable table, string fieldName)
    {
        int last, index;
        int fieldNo = table.FieldDefs.Find(fieldName).FieldNo;
        last = indexDesc.iFldsInKey - 1;
        index = 0;
        if (last >= index)
        {
            last++;
            do
            {
                if ((int)indexDesc.aiKeyFld[index] == fieldNo) { return index; }

                index++;
            } while (index != last);
        }

        string message =
            Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SIndexFieldMissing");
        object[] args = new object[1];
        args[0] = fieldName;
        Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(message, args, table);
        return -1;
    }

    /// <summary>
    /// Reads all index descriptors from a cursor into IndexDefs. Without an open handle, a
    /// temporary cursor is opened without an index and its locale is set; that cursor is closed and
    /// the old locale set back in the finally block. The descriptors are copied into a native
    /// buffer of iIndexes entries and back into the array before each is decoded with
    /// ReadIndexDesc.
    /// </summary>
    private static void LoadIndexDefsFromCursor(ref IndexDefinition definition, TTable table)
    {
        TIndexDef indexDef;
        int last, index;
        uint descSize;
        IntPtr cursor;
        CURProps props = default(CURProps);
        props.__Initialize__();
        IDXDesc[] descs;
        IntPtr buffer;
        IntPtr savedLocale = table.Locale;
        if (table.Handle == IntPtr.Zero)
        {
            cursor = table.GetHandle("", "");
            IntPtr locale;
            if (Elrevia.Vcl.BDE.Unit.DbiGetLdObj(cursor, out locale) == 0) { table.SetLocale(locale); }
        }
        else { cursor = table.Handle; }

        try
        {
            Elrevia.Vcl.BDE.Unit.DbiGetCursorProps(cursor, out props);
            if (props.iIndexes > 0u)
            {
                descs = new IDXDesc[props.iIndexes];
                for (int i = 0; i < descs.Length; i++)
                {
                    descs[i].__Initialize__();
                }

                descSize = (uint)Marshal.SizeOf(typeof(IDXDesc));
                buffer = Marshal.AllocHGlobal((int)((int)props.iIndexes * descSize));
                try
                {
                    Elrevia.Vcl.BDE.Unit.DbiGetIndexDescs(cursor, buffer);
                    descs = Elrevia.Vcl.WinUtils.Unit.NativeBufToArray(buffer, (Array)descs) as IDXDesc[];
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }

                last = (int)props.iIndexes - 1;
                index = 0;
                if (last >= index)
                {
                    last++;
                    do
                    {
                        table.ReadIndexDesc(descs[index], ref definition.Src, ref definition.IdxName, ref definition.Flds, ref definition.DescFlds, ref definition.Opts);
                        indexDef = table.IndexDefs.AddIndexDef();
                        indexDef.Name = definition.IdxName;
                        indexDef.Fields = definition.Flds;
                        indexDef.DescFields = definition.DescFlds;
                        indexDef.Options = definition.Opts;
                        // Source is set only when the descriptor gave one, so other index
                        // definitions keep their default source.
                        if (!string.IsNullOrEmpty(definition.Src)) { indexDef.Source = definition.Src; }

                        index++;
                    } while (index != last);
                }
            }
        }
        finally
        {
            if (cursor != IntPtr.Zero && cursor != table.Handle) { Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref cursor); }

            if (table.Locale != savedLocale) { table.SetLocale(savedLocale); }
        }
    }

    /// <summary>
    /// Reads the engine's index list for a table that is not open; only maintained indexes are
    /// added, and Source is not set here. Opening the list is retried until CheckOpen accepts the
    /// status.
    /// </summary>
    private static void LoadIndexDefsFromList(ref IndexDefinition definition, TTable table)
    {
        TIndexDef indexDef;
        IntPtr indexList;
        IDXDesc desc = default(IDXDesc);
        desc.__Initialize__();
        do { } while (!table.CheckOpen(Elrevia.Vcl.BDE.Unit.DbiOpenIndexList(
                                        table.DBHandle, table.NativeTableName(),
                                        table.GetTableTypeCode(), out indexList)));
        try
        {
            while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(indexList, DBILockType.dbiNOLOCK, out desc, IntPtr.Zero) == 0)
            {
                if (desc.bMaintained != (WordBool)0)
                {
                    table.ReadIndexDesc(desc, ref definition.Src, ref definition.IdxName, ref definition.Flds, ref definition.DescFlds, ref definition.Opts);
                    indexDef = table.IndexDefs.AddIndexDef();
                    indexDef.Name = definition.IdxName;
                    indexDef.Fields = definition.Flds;
                    indexDef.DescFields = definition.DescFlds;
                    indexDef.Options = definition.Opts;
                }
            }
        }
        finally
        {
            Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref indexList);
        }
    }

    /// <summary>
    /// Sets the table name (in the table locale) and type code. A level above zero is passed as one
    /// optional parameter named LEVEL: for level 7 the data is the ANSI string "7" and the
    /// descriptor length is 2, counting the terminating zero. Both native buffers are freed by
    /// CreateTable.
    /// </summary>
    private static void BuildTableDesc(TTable table, ref TableCreateInfo info)
    {
        info.TableDesc.szTblName = Elrevia.Vcl.DBTables.Unit.AnsiToNative(table.Locale, table.TableName, 260);
        info.TableDesc.szTblType = table.GetTableTypeCode();
        if (table.TableLevelValue > 0)
        {
            info.TableDesc.iOptParams = 1;
            info.Level = Elrevia.Vcl.SysUtils.Unit.IntToStr(table.TableLevelValue);
            info.TableDesc.pOptData = Marshal.StringToHGlobalAnsi(info.Level);
            info.LvlFldDesc.szName = "LEVEL";
            ref FLDDesc levelDesc = ref info.LvlFldDesc;
            string level = info.Level;
            levelDesc.iLen = (ushort)((level?.Length ?? 0) + 1);
            info.LvlFldDesc.iOffset = 0;
            info.TableDesc.pfldOptParams = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FLDDesc)));
            Marshal.StructureToPtr((object)info.LvlFldDesc, info.TableDesc.pfldOptParams, false);
        }
    }

    /// <summary>
    /// Builds FieldDefs from the fields first, encodes one descriptor per definition and counts
    /// required fields into iValChkCount for BuildValCheckDescs. For SQL databases the database's
    /// language driver name is fetched and dropped if the call fails; the descriptors are then
    /// translated into the native buffer pfldDesc.
    /// </summary>
    private static void BuildFieldDescs(ref TableCreateInfo info, TTable table)
    {
        int last, index;
        FLDDesc[] descs;
        TFieldDef fieldDef;
        table.InitFieldDefsFromFields();
        info.TableDesc.iFldCount = (ushort)table.FieldDefs.Count;
        descs = new FLDDesc[info.TableDesc.iFldCount];
        for (int i = 0; i < descs.Length; i++)
        {
            descs[i].__Initialize__();
        }

        last = table.FieldDefs.Count - 1;
        index = 0;
        if (last >= index)
        {
            last++;
            do
            {
                fieldDef = table.FieldDefs.get_Items(index);
                table.EncodeFieldDesc(ref descs[index], fieldDef.Name, fieldDef.DataType, fieldDef.Size, fieldDef.Precision);
                if (fieldDef.Required)
                {
                    ref CRTblDesc tableDesc = ref info.TableDesc;
                    tableDesc.iValChkCount = (ushort)(tableDesc.iValChkCount + 1u);
                }

                index++;
            } while (index != last);
        }

        info.TableDesc.pfldDesc = Marshal.AllocHGlobal(
            Marshal.SizeOf(typeof(FLDDesc)) * (int)info.TableDesc.iFldCount);
        if (table.Database.IsSQLBased)
        {
            info.SQLLName = new StringBuilder(32);
            if (Elrevia.Vcl.BDE.Unit.DbiGetLdNameFromDb(table.DBHandle, IntPtr.Zero, info.SQLLName) != 0)
            {
                Elrevia.Delphi.System.TObjectHelper.Free(info.SQLLName);
                info.SQLLName = null;
            }
        }

        Elrevia.Vcl.DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiTranslateRecordStructure(
                                            IntPtr.Zero, info.TableDesc.iFldCount, descs, table.GetDatabaseLocale(), info.SQLLName,
                                            info.TableDesc.pfldDesc, false));
    }

    /// <summary>
    /// Encodes every IndexDefs entry, using its field expression and descending fields, into an
    /// array copied to the native buffer pidxDesc, which CreateTable frees.
    /// </summary>
    private static void BuildIndexDescs(TTable table, ref TableCreateInfo info)
    {
        info.TableDesc.iIdxCount = (ushort)table.IndexDefs.Count;
        TIndexDef indexDef;
        int index, last;
        info.IndexDescs = new IDXDesc[info.TableDesc.iIdxCount];
        for (int i = 0; i < info.IndexDescs.Length; i++)
        {
            info.IndexDescs[i].__Initialize__();
        }

        last = table.IndexDefs.Count - 1;
        index = 0;
        if (last >= index)
        {
            last++;
            do
            {
                indexDef = table.IndexDefs.get_Items(index);
                table.EncodeIndexDesc(ref info.IndexDescs[index], indexDef.Name, indexDef.FieldExpression, indexDef.Options, indexDef.DescFields);
                index++;
            } while (index != last);
        }

        info.TableDesc.pidxDesc = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf((Array)info.IndexDescs, IntPtr.Zero);
    }

    /// <summary>
    /// Makes one required check for each required field, with 1-based field numbers: required
    /// definitions at positions 0 and 2 give checks for fields 1 and 3. The count comes from
    /// BuildFieldDescs, and nothing is built when it is zero.
    /// </summary>
    private static void BuildValCheckDescs(TTable table, ref TableCreateInfo info)
    {
        if (info.TableDesc.iValChkCount > 0u)
        {
            int index, last, checkIndex;
            info.ValChecks = new VCHKDesc[info.TableDesc.iValChkCount];
            for (int i = 0; i < info.ValChecks.Length; i++)
            {
                info.ValChecks[i].__Initialize__();
            }

            checkIndex = 0;
            last = table.FieldDefs.Count - 1;
            index = 0;
            if (last >= index)
            {
                last++;
                do
                {
                    if (table.FieldDefs.get_Items(index).Required)
                    {
                        info.ValChecks[checkIndex].iFldNum = (ushort)(index + 1);
                        info.ValChecks[checkIndex].bRequired = unchecked((WordBool)(-1));
                        checkIndex++;
                    }

                    index++;
                } while (index != last);
            }

            info.TableDesc.pvchkDesc = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf((Array)info.ValChecks, IntPtr.Zero);
        }
    }

    /// <summary>
    /// Returns the first index with the option whose fields all exist; an index whose field list
    /// makes GetFieldList throw is skipped and the search goes on. Returns null when none fits.
    /// </summary>
    private static TIndexDef FindIndexByOption(TTable table, TIndexOption option)
    {
        int index, last;
        TIndexDef result = null;
        last = table.IndexDefs.Count - 1;
        index = 0;
        if (last >= index)
        {
            last++;
            do
            {
                if (HasIndexOption(table.IndexDefs.get_Items(index).Options, option))
                {
                    try
                    {
                        result = table.IndexDefs.get_Items(index);
                        table.GetFieldList((TObjectList)null, result.Fields);
                        break;
                    }
                    catch (System.Exception)
                    {
                        result = null;
                    }
                }

                index++;
            } while (index != last);
        }

        return result;
    }

    /// <summary>
    /// Tests one option in the set as a bit: option number 2 is mask 4, so a set worth 6 contains
    /// it and a set worth 3 does not.
    /// </summary>
    private static bool HasIndexOption(TIndexOptions Options, TIndexOption Option)
    {
        return ((int)Options & (1 << (int)Option)) != 0;
    }
}
