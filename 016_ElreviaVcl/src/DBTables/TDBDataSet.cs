/*
 * A BDE-backed dataset that binds its cursor to a named database in a named session. The database
 * is opened lazily through SetDBFlag. Each operation that needs the database raises a numbered
 * flag: the first flag raised opens the database and registers with it, and the last flag cleared
 * unregisters and closes it. OpenCursor and CloseCursor hold flag 0 for the cursor's lifetime. The
 * provider methods hold flag 10 either around one call or, for transactions, from
 * PSStartTransaction until PSEndTransaction. DatabaseName and SessionName change only while the
 * dataset is inactive, and the stored update mode and auto-refresh settings are pushed onto each
 * new cursor when it opens.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;


namespace Elrevia.Vcl.DBTables
{

    public class TDBDataSet : TBDEDataSet
    {
        /// <summary>
        /// Backs AutoRefresh. It changes only while the dataset is inactive and is applied to the
        /// cursor in ApplyAutoGenerateValues.
        /// </summary>
        internal System.Boolean AutoRefreshEnabled;
        /// <summary>
        /// Bit set of held flags, where flag n is bit 1 &lt;&lt; n: flag 0 is value 1 and flag 10
        /// is value 1024. Zero means nothing holds the database.
        /// </summary>
        internal TDBFlags DbFlags;
        internal TUpdateMode UpdateModeValue;
        /// <summary>
        /// Set only by SetDBFlag while at least one flag is held, and null otherwise; the Database
        /// property returns it as is.
        /// </summary>
        internal TDatabase DatabaseObject;
        internal string DatabaseNameValue;
        internal string SessionNameValue;

        /// <summary>
        /// Acts only when both names are non-empty. If the named session exists but has no database
        /// of that name owned by this dataset, it looks the database up in the session from
        /// Unit.GetSession and, if found there, calls AttachSession(true) on it.
        /// </summary>
        internal void FetchOldRecord()
        {
            if (!string.IsNullOrEmpty(SessionName) && !string.IsNullOrEmpty(DatabaseName))
            {
                TSession i;
                i = Unit.Sessions.FindSession(SessionName);
                if (i != null && i.FindOwnedDatabase(DatabaseName, this) == null)
                {
                    TDatabase j;
                    j = Unit.GetSession().FindOwnedDatabase(DatabaseName, this);
                    if (j != null) j.AttachSession(true);
                }
            }
        }

        /// <summary>
        /// Backs DBHandle: the native handle of the held database, or zero when no flag holds one.
        /// </summary>
        internal System.IntPtr HasFieldConstraints()
        {
            if (DatabaseObject != null) return DatabaseObject.Handle;
            else return System.IntPtr.Zero;
        }

        /// <summary>
        /// Backs DBLocale. It returns zero when no database is held.
        /// </summary>
        internal System.IntPtr GetDatabaseLocale()
        {
            if (Database != null) return Database.Locale;
            else return System.IntPtr.Zero;
        }

        /// <summary>
        /// Backs DBSession. It prefers the held database's session, then the session registered
        /// under SessionName, then the current session, so it yields a session even when nothing is
        /// open.
        /// </summary>
        internal TSession GetDbSession()
        {
            TSession result;
            if (DatabaseObject != null) result = DatabaseObject.Session;
            else result = Unit.Sessions.FindSession(SessionName);
            if (result == null) result = Unit.GetSession();
            return result;
        }

        internal void SetDatabaseName(string i)
        {	//  DBTables.TDBDataSet.SetDatabaseName
            // While bit value 2 of the component state is set, the name is stored directly, with
            // no inactive check and no change event. Otherwise null and empty count as equal, so
            // changing null to "" does nothing. A real change requires an inactive dataset with no
            // held database and then raises a property-change event.
            if (((System.Int32)TComponentHelper.get_ComponentState(this) & 2) != 0)
                DatabaseNameValue = i;
            else
                if ((DatabaseNameValue ?? "") != (i ?? ""))
            {
                CheckInactive();
                if (DatabaseObject != null) Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDatabaseOpen"), this);
                DatabaseNameValue = i;
                DataEvent(TDataEvent.dePropertyChange, null);
            }
        }

        /// <summary>
        /// Unlike SetDatabaseName, this always requires an inactive dataset and always raises the
        /// change event, even when the name is unchanged.
        /// </summary>
        internal void SetSessionName(string i)
        {	//  DBTables.TDBDataSet.SetSessionName
            CheckInactive();
            SessionNameValue = i;
            DataEvent(TDataEvent.dePropertyChange, null);
        }

        internal void SetUpdateMode(TUpdateMode i)
        {	//  DBTables.TDBDataSet.SetUpdateMode
            // The lock mode reaches an open cursor only when the database is SQL-based and the
            // dataset can be modified. The value is stored in every case, so OpenCursor can
            // reapply it to the next cursor.
            if (CursorHandle != System.IntPtr.Zero && Database.IsSQLBased && CanModify)
                Unit.Check(BDE.Unit.DbiSetProp(CursorHandle, (int)BDE.Unit.curUPDLOCKMODE, (System.Int32)(i)));
            UpdateModeValue = i;
        }

        /// <summary>
        /// Backs the AutoRefresh setter; the value can change only while the dataset is inactive.
        /// </summary>
        internal void ReadCursorLayout(System.Boolean i)
        {
            CheckInactive();
            AutoRefreshEnabled = i;
        }

        /// <summary>
        /// Called from OpenCursor for SQL-based databases once the cursor exists. It enables
        /// auto-refetch when AutoRefresh is set. It then marks each field whose AutoGenerateValue
        /// is not arNone as a server column, picking the cursor property from StatusCodes by that
        /// value's ordinal.
        /// </summary>
        internal void ApplyAutoGenerateValues()
        {
            System.Int32 m;
            if (AutoRefresh) Unit.Check(BDE.Unit.DbiSetProp(CursorHandle, (int)BDE.Unit.curAUTOREFETCH, 1));
            m = 0;
            System.Int32 i;
            Db.TField j;
            System.Int32 k = Fields.Count - 1;
            for (i = m; i <= k; i++)
            {
                j = Fields.get_Fields(i);
                if (j.AutoGenerateValue != TAutoRefreshFlag.arNone)
                {
                    BDE.ServerColDesc l;
                    // Cursor field numbers start at 1, so field index 0 becomes field number 1.
                    l.iFldNum = (System.UInt16)(i + 1);
                    // -1 cast to WordBool is true.
                    l.bServerCol = unchecked((WordBool)(-1));
                    Unit.Check(BDE.Unit.DbiSetProp(CursorHandle, Unit.StatusCodes[(System.Int32)(j.AutoGenerateValue)],
                        l));
                }
            }
        }

        //	DBTables.TDBDataSet.PSEndTransaction
        protected internal override void PSEndTransaction(System.Boolean Commit)
        {
            try {
                Database.ClearStatementCache();
                // Commit selects entry 1 of EndTransactionModes and rollback selects entry 0.
                Database.EndTransaction(Unit.EndTransactionModes[Commit ? 1 : 0]);
            }	// try
            finally
            {
                // Releases the flag 10 that PSStartTransaction left raised, even if ending the
                // transaction throws, so the database closes once no other flag holds it.
                SetDBFlag(10, false);
            }	//  try-finally
        }

        //	DBTables.TDBDataSet.PSExecuteStatement
        protected internal override System.Int32 PSExecuteStatement(string ASQL, Db.TParams AParams, ref System.Object ResultSet)
        {
            System.Int32 result;
            System.Boolean i;
            System.IntPtr k = System.IntPtr.Zero;
            // One pointer-sized unmanaged slot that Execute writes the result cursor into. It is
            // zeroed first, so k reads zero unless Execute stores a handle, and it is freed in
            // finally whether or not Execute throws.
            System.IntPtr p = Marshal.AllocHGlobal(System.IntPtr.Size);
            // Holds the database open for the call. The earlier state of flag 10 is kept in i and
            // restored in finally, so a nested call leaves the flag as it found it.
            i = SetDBFlag(10, true);
            try {
                // The cursor handle k is read back from the slot Execute fills and is wrapped in a
                // new ownerless dataset on the same database; SetHandle opens that dataset only when
                // the handle is non-zero.
                Marshal.WriteIntPtr(p, System.IntPtr.Zero);
                result = Database.Execute(ASQL, AParams, true, p);
                k = Marshal.ReadIntPtr(p);
                ResultSet = new TDBDataSet(null);
                ((TDBDataSet)(ResultSet)).SessionName = SessionName;
                ((TDBDataSet)(ResultSet)).DatabaseName = DatabaseName;
                ((TDBDataSet)(ResultSet)).SetHandle(k);
            }	// try
            finally
            {
                Marshal.FreeHGlobal(p);
                SetDBFlag(10, i);
            }	//  try-finally
            return result;
        }

        //	DBTables.TDBDataSet.PSGetAttributes
        protected internal override void PSGetAttributes(TList List)
        {
            base.PSGetAttributes(List);
            // The LCID attribute is added only when a locale exists. Its 32-bit value is read from
            // the native locale block at the offset of LdLCID in TOSBLObj, and it is excluded from
            // delta packets.
            if (Locale != System.IntPtr.Zero)
            {
                Db.TPacketAttribute PackAttr;
                System.Int32 offset;
                PackAttr.Name = "LCID";
                offset = Marshal.OffsetOf(typeof(BDE.TOSBLObj), "LdLCID").ToInt32();
                PackAttr.Value = Marshal.ReadInt32(Locale, offset);
                PackAttr.IncludeInDelta = false;
                List.Add(PackAttr);
            }
        }

        protected internal override System.String PSGetQuoteChar()
        {	//  DBTables.TDBDataSet.PSGetQuoteChar
            System.String result;
            System.Boolean i;
            // PSIsSQLBased below raises flag 10 again, but because the flag is already set here,
            // that nested call changes nothing.
            i = SetDBFlag(10, true);
            try {
                result = "";
                // Non-SQL databases always get a double quote. SQL-based ones read the quote
                // character into one two-byte char, and a zero value gives an empty string.
                if (PSIsSQLBased())
                {
                    System.Char Buffer = '\0';
                    System.UInt16 Size;
                    BDE.Unit.DbiGetProp(Database.Handle, (int)BDE.Unit.dbQUOTECHAR, out Buffer, (System.UInt16)2, out Size);
                    if (Buffer != 0) result = Buffer.ToString();
                }
                else
                    result = "\"";
            }	// try
            finally
            {
                SetDBFlag(10, i);
            }	//  try-finally
            return result;
        }

        protected internal override System.Boolean PSInTransaction()
        {	//  DBTables.TDBDataSet.PSInTransaction
            System.Boolean result;
            TDatabase i;
            result = false;
            // Looks up the database that the dataset's owner (not the dataset itself) holds in the
            // named session, without opening anything. The result is false when either the session
            // or the database is missing.
            if (Unit.Sessions.get_List(SessionName) != null)
            {
                i = Unit.Sessions.get_List(SessionName).FindOwnedDatabase(DatabaseName, TComponentHelper.get_Owner(this));
                result = ((i != null) && i.InTransaction);
            }
            return result;
        }

        protected internal override System.Boolean PSIsSQLBased()
        {	//  DBTables.TDBDataSet.PSIsSQLBased
            System.Boolean result;
            System.Boolean i;
            // Database is non-null only while a flag is held, so flag 10 is raised around the
            // read.
            i = SetDBFlag(10, true);
            try {
                result = Database.IsSQLBased;
            }	// try
            finally
            {
                SetDBFlag(10, i);
            }	//  try-finally
            return result;
        }

        protected internal override void PSStartTransaction()
        {	//  DBTables.TDBDataSet.PSStartTransaction
            // Unlike the other provider calls, flag 10 stays raised after success until
            // PSEndTransaction clears it. It is cleared here only when starting fails, and the
            // exception is then rethrown.
            SetDBFlag(10, true);
            try {
                // Non-SQL databases start with dirty-read isolation.
                if (!PSIsSQLBased()) Database.TransIsolation = TTransIsolation.tiDirtyRead;
                Database.StartTransaction();
            }	// try
            catch (Exception)
            {
                SetDBFlag(10, false);
                throw;
            }	// except
        }

        protected internal override System.Boolean PSUpdateRecord(TUpdateKind UpdateKind, Elrevia.Vcl.Db.TDataSet Delta)
        {	//  DBTables.TDBDataSet.PSUpdateRecord
            System.Boolean result;
            // When the base class does not apply the change and the update object is a TUpdateSQL,
            // that object is pointed at the delta and at this dataset's database and session. It
            // then applies the change itself, and the record counts as handled.
            result = base.PSUpdateRecord(UpdateKind, Delta);
            if (!result && (UpdateObjectField != null) && (UpdateObjectField is TUpdateSQL))
            {
                (UpdateObjectField as TUpdateSQL).DataSet = Delta;
                (UpdateObjectField as TUpdateSQL).DatabaseName = DatabaseName;
                (UpdateObjectField as TUpdateSQL).SessionName = SessionName;
                (UpdateObjectField as TUpdateSQL).Apply(UpdateKind);
                result = true;
            }
            return result;
        }

        protected internal override void CloseCursor()
        {	//  DBTables.TDBDataSet.CloseCursor
            base.CloseCursor();
            // Released after the base close, pairing with OpenCursor, which raises it before the
            // base open.
            SetDBFlag(0, false);
        }

        protected internal System.Boolean ConstraintsStored()
        {	//  DBTables.TDBDataSet.ConstraintsStored
            return Constraints.Count > 0;
        }

        protected internal virtual void Disconnect()
        {	//  DBTables.TDBDataSet.Disconnect
            base.Close();
        }

        protected internal override void OpenCursor(System.Boolean InfoQuery)
        {	//  DBTables.TDBDataSet.OpenCursor
            // Flag 0 is raised before the base opens the cursor, so Database is set for that open
            // and for the steps after it; the flag stays raised until CloseCursor.
            SetDBFlag(0, true);
            base.OpenCursor(InfoQuery);
            SetUpdateMode(UpdateModeValue);
            if (Database.IsSQLBased)
                ApplyAutoGenerateValues();
        }

        protected internal void SetHandle(System.IntPtr Value)
        {	//  DBTables.TDBDataSet.SetHandle
            // The current cursor is closed before the new handle is taken, and a zero handle
            // leaves the dataset closed. If opening a non-zero handle throws, the handle is reset
            // to zero before the exception propagates.
            base.Close();
            CursorHandle = Value;
            if (Value != System.IntPtr.Zero)
            {
                try {
                    base.Open();
                }	// try
                catch (Exception)
                {
                    CursorHandle = System.IntPtr.Zero;
                    throw;
                }	// except
            }
        }

        protected internal TDBFlags DBFlags
        {
            get { return DbFlags; }
        }

        protected internal TUpdateMode UpdateMode
        {
            get { return UpdateModeValue; }
            set { SetUpdateMode(value); }
        }

        //	DBTables.TDBDataSet.Create
        public TDBDataSet(Component AOwner) : base(AOwner)
        {
            // A dataset owned by a TDatabase takes that database's name and session. Both go
            // through their setters, so the inactive check and change events apply.
            if ((AOwner is TDatabase))
            {
                DatabaseName = (AOwner as TDatabase).DatabaseName;
                SessionName = (AOwner as TDatabase).SessionName;
            }
            AutoRefreshEnabled = false;
        }

        //	DBTables.TDBDataSet.CheckOpen
        public System.Boolean CheckOpen(System.UInt16 Status)
        {
            System.Boolean result;
            // Returns true only for status 0. For 10498 the session's GetPassword is asked, and
            // the error is raised only if it returns false; the result is false either way. Any
            // other status raises through DbiError.
            switch (Status)
            {
                case 0:
                    result = true;
                    break;
                case 10498:
                    if (!DBSession.GetPassword()) Unit.DbiError(Status);
                    result = false;
                    break;
                default:
                    Unit.DbiError(Status);
                    result = false;
                    break;
            }	// switch
            return result;
        }

        public void CloseDatabase(TDatabase Database)
        {	//  DBTables.TDBDataSet.CloseDatabase
            // A null database is ignored; otherwise the database's own session closes it.
            if (Database != null)
                Database.Session.CloseDatabase(Database);
        }

        /// <summary>
        /// Raises or clears one of the flags that hold the database open: the first flag raised
        /// opens it and joins the database's datasets, the last one cleared leaves and closes it.
        /// Returns whether the flag was raised before.
        /// </summary>
        protected internal System.Boolean SetDBFlag(System.Int32 Flag, System.Boolean Value)
        {
            // Example: flag 10 gives bit 1024. The result reports whether that bit was already set
            // before this call.
            TDBFlags Bit = (TDBFlags)(1 << Flag);
            System.Boolean result = (DbFlags & Bit) != 0;
            if (Value && !result)
            {
                // Checked before the bit is added, so only the first flag held opens and
                // registers.
                if (DbFlags == 0)
                {
                    DatabaseObject = OpenDatabase();
                    DatabaseObject.RegisterClient(this, null);
                }
                DbFlags |= Bit;
            }
            else if (!Value && result)
            {
                DbFlags &= ~Bit;
                // Checked after the bit is removed. With flags 0 and 10 held, clearing 10 leaves
                // value 1 and keeps the database; clearing 0 next reaches zero, which unregisters
                // and closes it.
                if (DbFlags == 0)
                {
                    DatabaseObject.UnRegisterClient(this);
                    CloseDatabase(DatabaseObject);
                    DatabaseObject = null;
                }
            }
            return result;
        }

        public TDatabase OpenDatabase()
        {	//  DBTables.TDBDataSet.OpenDatabase
            TSession i;
            // Uses the stored session name and asks that session for the database under the stored
            // name for this dataset's owner.
            i = Unit.Sessions.get_List(SessionNameValue);
            return i.GetOrOpenDatabase(DatabaseNameValue, TComponentHelper.get_Owner(this));
        }
        [Browsable(false)]
        public TDatabase Database
        {
            get { return DatabaseObject; }
        }
        [Browsable(false)]
        public System.IntPtr DBHandle
        {
            get { return HasFieldConstraints(); }
        }
        [Browsable(false)]
        public System.IntPtr DBLocale
        {
            get { return GetDatabaseLocale(); }
        }
        [Browsable(false)]
        public TSession DBSession
        {
            get { return GetDbSession(); }
        }
        [Browsable(false)]
        public System.IntPtr Handle
        {
            get { return GetHandle(); }
            set { SetHandle(value); }
        }
        [DefaultValue((short)0)]
        [Browsable(true)]
        public System.Boolean AutoRefresh
        {
            get { return AutoRefreshEnabled; }
            set { ReadCursorLayout(value); }
        }
        [Browsable(true)]
        public string DatabaseName
        {
            get { return DatabaseNameValue; }
            set { SetDatabaseName(value); }
        }
        /// <summary>
        /// Filter, Filtered and FilterOptions republish the base members as browsable with no added
        /// behaviour.
        /// </summary>
        [Browsable(true)]
        public string Filter
        {
            get { return base.Filter; }
            set { base.Filter = value; }
        }
        [Browsable(true)]
        [DefaultValue((short)0)]
        public System.Boolean Filtered
        {
            get { return base.Filtered; }
            set { base.Filtered = value; }
        }
        [Browsable(true)]
        [DefaultValue((short)0)]
        public TFilterOptions FilterOptions
        {
            get { return base.FilterOptions; }
            set { base.FilterOptions = value; }
        }
        [Browsable(true)]
        public string SessionName
        {
            get { return SessionNameValue; }
            set { SetSessionName(value); }
        }
        public TFilterRecordEvent get_OnFilterRecord()
        {
            // Reads and writes of the filter handler lock this instance.
            lock( this ) { return base.get_OnFilterRecord();  }
        }
        public void set_OnFilterRecord(TFilterRecordEvent Value)
        {
            lock( this ) { base.set_OnFilterRecord(Value); }
        }

        /// <summary>
        /// Copies field values from dataset i into the params in j, matched by name. A param named
        /// with an OLD_ prefix gets the matching field's old value. A plain name gets the new
        /// value, or the old value when the new one is clear.
        /// </summary>
        internal static void AssignParamsFromFields(TDataSet i, TParams j)
        {
            System.Int32 @do;
            TField k;
            TParam l;
            System.String @as;
            System.Boolean m;
            @do = 0;
            System.Int32 n = j.Count - 1;
            System.Int32 o = @do;
            if (n >= o)
            {
                // n becomes the param count, so the do-while visits indexes 0 to count-1; with no
                // params the loop is skipped.
                n++;
                do
                {
                    l = j.get_Items(o);
                    @as = l.Name;
                    // Case-insensitive prefix test. Names shorter than four characters compare
                    // only what they have, and a null name counts as empty. Example: OLD_PRICE and
                    // old_price both strip to PRICE.
                    m = SysUtils.Unit.CompareText(@as == null ? "" : @as.Substring(0, System.Math.Min(4, @as.Length)), "OLD_") == 0;
                    if (m) @as = @as.Substring(4);
                    // A param with no matching field is left untouched.
                    k = i.FindField(@as);
                    if (k != null)
                        if (m) l.AssignFieldValue(k, k.OldValue);
                    else
                    {
                        // Falls back to OldValue when NewValue is clear.
                        Object by = k.NewValue;
                        if (Variants.Unit.VarIsClear(by)) by = k.OldValue;
                        l.AssignFieldValue(k, by);
                    }
                    o++;
                }
                while (o != n);
            }
        }
    }	// class TDBDataSet
}
