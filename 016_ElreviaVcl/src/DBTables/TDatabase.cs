/*
 * Manages one database connection made through the Dbi calls of the BDE unit, tied to a TSession
 * that it finds by name or takes from its owner. DoConnect attaches the session, builds alias,
 * driver and login settings through ResolveLogin and SyncAliasParams, opens the handle and then
 * reads database properties and locale; DoDisconnect undoes these steps and frees cached
 * statements. The open handle is kept in finalizer, and GetConnected, Handle and the transaction
 * calls all read it from there. Most setters call EnsureNotOpen before changing connection
 * settings. Execute either runs SQL directly or prepares it, optionally keeping prepared
 * statements in statementCache keyed by ComputeHash.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.BDE;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.BDEConst;

namespace Elrevia.Vcl.DBTables
{
	public partial class TDatabase : TCustomConnection
	{
		internal TTransIsolation transIsolationLevel;
		internal bool keepOpen;
		internal bool isTemporary;
		internal bool sessionAliasUsed;
		internal bool localeLoaded;
		internal bool usesAlias;
		internal bool sqlBasedFlag;
		internal bool handleOwned;
		/// <summary>
		/// Tells DoDisconnect how to give the handle up: when false the handle is released through
		/// FSession.ReleaseDatabase, and when true only the flag is cleared.
		/// </summary>
		internal bool transactionsSupported;
		internal bool handleSharedFlag;
		internal bool exclusiveMode;
		internal bool readOnlyMode;
		/// <summary>
		/// Reset to 0 by DoDisconnect. SetKeepConnection and ValidateName check it to decide
		/// whether the connection or a temporary database is still in use.
		/// </summary>
		internal int refCount;
		/// <summary>
		/// Holds the database handle. DoConnect registers it with the session, DoDisconnect
		/// unregisters it, and Dispose suppresses its finalization.
		/// </summary>
		internal TDatabaseFinalizer finalizer;
		internal IntPtr localeHandle;
		internal TStrings paramList;
		/// <summary>
		/// Created on first use by FindOrAddStatement; ClearStatementCache frees the statement
		/// handle of each entry.
		/// </summary>
		internal TList statementCache;
		internal string sessionNameValue;
		internal string databaseNameValue;
		internal string aliasNameValue;
		internal TDatabaseLoginEvent loginHandler;
		internal void EnsureClosed()
		{
			// Raises SDatabaseClosed when no handle is set. Commit, Rollback and StartTransaction
			// call it before they touch the transaction.
			if (finalizer.DatabaseHandle == System.IntPtr.Zero) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDatabaseClosed"), this);
		}
		internal void EnsureNotOpen()
		{
			// When a handle is open, it closes the connection if bit 16 of ComponentState is set
			// and raises SDatabaseOpen otherwise. It is also the OnChanging check for Params.
			if (finalizer.DatabaseHandle != System.IntPtr.Zero) if (((int) TComponentHelper.get_ComponentState(this) & 16) != 0) Close(); else Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDatabaseOpen"), this);
		}
		internal void RequireDatabaseName()
		{
			// Temporary databases may go without a name; every other database raises
			// SDatabaseNameMissing when the check on databaseNameValue gives 0.
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(databaseNameValue, "") == 0 && Temporary == false) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDatabaseNameMissing"), this);
		}
		/// <summary>
		/// Works out the alias or driver, the merged parameters and the password, and returns the
		/// password through the ref. When SyncAliasParams reports a change, it registers a
		/// session-level alias for the database.
		/// </summary>
		internal void ResolveLogin([In] ref string Password)
		{
			Password = "";
			sessionAliasUsed = false;
			AliasInfo P = new AliasInfo();
			P.AliasParams = new TStringList();
			try {
				string Alias;
				// When an alias or driver name is set, usesAlias decides whether it counts as an
				// alias. Otherwise the database name itself is looked up as an alias.
				if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(aliasNameValue, "") != 0) {
					Alias = aliasNameValue;
					P.Aliased = usesAlias;
				} else {
					Alias = databaseNameValue;
					P.Aliased = true;
				}
				string Driver;
				if (P.Aliased == true) {
					DBDesc DBDesc_;
					// If the alias cannot be described, it returns early with Password left as ""
					// and no session alias added; the finally block still frees AliasParams.
					if (Elrevia.Vcl.BDE.Unit.DbiGetDatabaseDesc(Unit.AnsiToOem(Alias), out DBDesc_) != 0) {
						Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = null;
						return;
					}
					StringBuilder Buffer = new StringBuilder(32);
					Elrevia.Vcl.Windows.Unit.OemToCharA(DBDesc_.szDbType, Buffer);
					Driver = Buffer.ToString();
					FSession.GetAliasParams(Alias, P.AliasParams);
				} else {
					FSession.GetDriverParams(Alias, P.AliasParams);
					Driver = aliasNameValue;
				}
				// The else belongs to the LoginPrompt test. With USER NAME in the alias and no
				// prompt, PASSWORD comes from Params. Without USER NAME in the alias, Password
				// stays "".
				if (P.AliasParams.IndexOfName("USER NAME") != -1) if (LoginPrompt == true) {
					TStringList TmpParams;
					TmpParams = new TStringList();
					try {
						// Params take the alias's user name only when their own check against ""
						// gives 0.
						if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(paramList.get_Values("USER NAME"), "") == 0) paramList.set_Values("USER NAME", P.AliasParams.get_Values("USER NAME"));
						TmpParams.set_Values("USER NAME", paramList.get_Values("USER NAME"));
						this.PerformLogin(TmpParams);
						Password = TmpParams.get_Values("PASSWORD");
						// This writes the user name chosen at login back into Params. It runs
						// before any handle is set, so the OnChanging check on paramList does not
						// raise.
						paramList.set_Values("USER NAME", TmpParams.get_Values("USER NAME"));
					}
					finally {
						TmpParams.Free();
					}
				} else Password = paramList.get_Values("PASSWORD");
				// The alias entry is named after databaseNameValue. sessionAliasUsed lets the
				// catch in DoConnect and DoDisconnect remove it again.
				if (SyncAliasParams(this, ref P) == true) {
					FSession.AddAliasEntry(databaseNameValue, Driver, P.AliasParams, TConfigMode.cfmSession, false);
					sessionAliasUsed = true;
				}
			}
			finally {
				P.AliasParams.Free();
			}
		}
		/// <summary>
		/// Connect true looks the session up through Sessions.get_List; false uses FindSession. The
		/// database moves between sessions only when the one found differs from FSession.
		/// </summary>
		internal void AttachSession(bool Connect)
		{
			TSession TmpSession;
			if (Connect == true) TmpSession = Unit.Sessions.get_List(sessionNameValue); else TmpSession = Unit.Sessions.FindSession(sessionNameValue);
			if (TmpSession != null && !object.Equals(TmpSession, FSession)) {
				if (FSession != null) FSession.RemoveDatabase(this);
				FSession = TmpSession;
				FSession.FreeNotification(this);
				FSession.AddDatabase(this);
				try {
					ValidateName(databaseNameValue);
				}
				catch (Exception E) {
					System.Object TempE = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
					Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = TempE;
					databaseNameValue = "";
					throw;
				}
			}
			if (Connect == true) FSession.Active = true;
		}
		internal void ClearStatementCache()
		{
			if (statementCache != null) {
				int I;
				int Last;
				int First;
				First = 0;
				Last = statementCache.Count - 1;
				I = First;
				if (Last >= I) {
					Last++;
					do {
						IntPtr StmtHandle = ((TStmtInfo) statementCache.get_Items(I)).StmtHandle;
						Elrevia.Vcl.BDE.Unit.DbiQFree(ref StmtHandle);
						I++;
					} while (I != Last);
				}
				statementCache.Clear();
			}
		}
		internal void EndTransaction(eXEnd EndState)
		{
			Unit.Check(Elrevia.Vcl.BDE.Unit.DbiEndTran(finalizer.DatabaseHandle, System.IntPtr.Zero, EndState));
		}
		internal string GetAliasName()
		{
			// AliasName and DriverName share aliasNameValue, and usesAlias decides which of them
			// reports it. After SetDriverName("X"), DriverName is "X" and AliasName is "".
			if (usesAlias == true) return aliasNameValue; else return "";
		}
		internal string GetDirectory()
		{
			// Returns "" when not connected. Otherwise the directory is read into a 261-character
			// buffer and converted from OEM in place.
			if (Handle != System.IntPtr.Zero) {
				StringBuilder Buffer;
				Buffer = new StringBuilder(261);
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetDirectory(Handle, false, Buffer));
				Elrevia.Vcl.Windows.Unit.OemToCharA(Buffer.ToString(), Buffer);
				return Buffer.ToString();
			} else return "";
		}
		internal string GetDriverName()
		{
			if (usesAlias == true) return ""; else return aliasNameValue;
		}
		internal IntPtr GetDatabaseHandle()
		{
			return finalizer.DatabaseHandle;
		}
		internal bool IsInTransaction()
		{
			XInfo XInfo_;
			bool TempGetIsInTransaction;
			// The result is false when there is no handle, when DbiGetTranInfo returns nonzero, or
			// when the state is anything other than xsACTIVE.
			if (Handle == System.IntPtr.Zero || Elrevia.Vcl.BDE.Unit.DbiGetTranInfo(Handle, System.IntPtr.Zero, out XInfo_) != 0 || XInfo_.exState != eXState.xsACTIVE) TempGetIsInTransaction = false; else TempGetIsInTransaction = true;
			return TempGetIsInTransaction;
		}
		internal TTraceFlags GetTraceFlags()
		{
			// Flags are read from the engine only when connected and SQL-based; otherwise the
			// result is 0.
			if (Connected && IsSQLBased) return (TTraceFlags) (ushort) Elrevia.Delphi.System.Unit.__n6ffda8d2dab056e496fa4ef9((ulong) (ushort) Unit.GetIntProp(finalizer.DatabaseHandle, 67371015), 2, 0, 2, 0); else return (TTraceFlags) 0;
		}
		internal void LoadLocale()
		{
			StringBuilder Buffer;
			IntPtr LDesc = IntPtr.Zero;
			Buffer = new StringBuilder(32);
			// Both lookups must return 0. If either fails, localeHandle keeps its earlier value,
			// which is the session locale from the constructor or from DoDisconnect.
			if (IsSQLBased == true && Elrevia.Vcl.BDE.Unit.DbiGetLdNameFromDb(finalizer.DatabaseHandle, System.IntPtr.Zero, Buffer) == 0 && Elrevia.Vcl.BDE.Unit.OsLdLoadBySymbName(Buffer.ToString(), ref LDesc) == 0) {
				localeHandle = LDesc;
				localeLoaded = true;
			}
		}
		internal void PerformLogin(TStrings LoginParams)
		{
			string TempUser;
			string TempPassword = null;
			// An OnLogin handler, when assigned, replaces the dialog completely. If
			// LoginDialogExProc is null, the user name is kept and PASSWORD is written as the
			// still-null TempPassword.
			if (loginHandler != null) loginHandler(this, LoginParams); else {
				TempUser = LoginParams.get_Values("USER NAME");
				if (Elrevia.Vcl.Db.Unit.LoginDialogExProc != null && Elrevia.Vcl.Db.Unit.LoginDialogExProc(DatabaseName, ref TempUser, ref TempPassword, false) == false) {
					string TempStr = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SLoginError");
					object[] TempArgs = new object[] {DatabaseName};
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(TempStr, TempArgs, null);
				}
				LoginParams.set_Values("USER NAME", TempUser);
				LoginParams.set_Values("PASSWORD", TempPassword);
			}
		}
		internal bool TryAcquireHandle()
		{
			// Setting Handle goes through AttachHandle, which marks the handle as owned. Resetting
			// handleOwned here marks it as borrowed, so DoDisconnect hands it back through
			// FSession.ReleaseDatabase.
			Handle = FSession.FindDatabaseHandle(DatabaseName);
			handleOwned = false;
			return Handle != System.IntPtr.Zero;
		}
		internal void OnNotify(object Sender)
		{
			EnsureNotOpen();
		}
		internal void SetAliasName([In] string Value)
		{
			SetAlias(Value, true);
		}
		internal void ReadDatabaseProps()
		{
			StringBuilder Buffer;
			ushort Size;
			Buffer = new StringBuilder(32);
			Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetProp(finalizer.DatabaseHandle, (int)Elrevia.Vcl.BDE.Unit.dbDATABASETYPE, Buffer, (ushort) Buffer.Capacity, out Size));
			// Any database type other than STANDARD, compared case-insensitively, counts as
			// SQL-based.
			sqlBasedFlag = Elrevia.Vcl.SysUtils.Unit.CompareText(Buffer.ToString(), "STANDARD") != 0;
			Elrevia.Delphi.System.LongBool SupportsTransaction;
			bool TempSupportsTransaction;
			// A failed property read counts the same as a false value.
			if (Elrevia.Vcl.BDE.Unit.DbiGetProp(finalizer.DatabaseHandle, -16580607, out SupportsTransaction, (ushort) 4, out Size) != 0 || SupportsTransaction == false) TempSupportsTransaction = false; else TempSupportsTransaction = true;
			transactionsSupported = TempSupportsTransaction;
		}
		internal void SetDatabaseName([In] string Value)
		{
			// When bit 2 of ComponentState is set, the name is stored with no checks. Otherwise a
			// change needs the database closed and must pass ValidateName.
			if (((int) TComponentHelper.get_ComponentState(this) & 2) != 0) databaseNameValue = Value; else if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(databaseNameValue, Value) != 0) {
				EnsureNotOpen();
				ValidateName(Value);
				databaseNameValue = Value;
			}
		}
		internal void SetAlias([In] string Value, bool SessionAlias)
		{
			// SessionAlias true stores Value as an alias name; false stores it as a driver name.
			EnsureNotOpen();
			aliasNameValue = Value;
			usesAlias = SessionAlias;
		}
		internal void SetDirectory([In] string Value)
		{
			// Without an open handle the call does nothing.
			if (Handle != System.IntPtr.Zero) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetDirectory(Handle, Unit.AnsiToOem(Value)));
		}
		internal void SetDriverName([In] string Value)
		{
			SetAlias(Value, false);
		}
		internal void SetExclusive(bool Value)
		{
			EnsureNotOpen();
			exclusiveMode = Value;
		}
		/// <summary>
		/// The handle is stored only after its session has been checked against FSession. On a
		/// mismatch the database stays closed and SDatabaseHandleSet is raised.
		/// </summary>
		internal void AttachHandle([In] IntPtr Value)
		{
			if (Connected) Close();
			if (Value != System.IntPtr.Zero) {
				IntPtr SessionHandle;
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetObjFromObj(Value, DBIOBJType.objSESSION, out SessionHandle));
				RequireDatabaseName();
				AttachSession(true);
				if (FSession.Handle != SessionHandle) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDatabaseHandleSet"), this);
				finalizer.DatabaseHandle = Value;
				ReadDatabaseProps();
				LoadLocale();
				Session.RaiseDatabaseEvent(TDatabaseEvent.dbOpen, this);
				// Set last, after the dbOpen event, so this handle is treated as owned.
				// TryAcquireHandle clears it again for borrowed handles.
				handleOwned = true;
			}
		}
		internal void SetKeepConnection(bool Value)
		{
			if (keepOpen != Value) {
				keepOpen = Value;
				// Turning KeepConnection off closes the database at once only when refCount is 0.
				if (Value == false && refCount == 0) Close();
			}
		}
		internal void SetParams([In] TStrings Value)
		{
			EnsureNotOpen();
			paramList.Assign(Value);
		}
		internal void SetReadOnly(bool Value)
		{
			EnsureNotOpen();
			readOnlyMode = Value;
		}
		internal void SetTraceFlags([In] TTraceFlags Flags)
		{
			// Ignored unless connected and SQL-based.
			if (Connected && IsSQLBased) Elrevia.Vcl.BDE.Unit.DbiSetProp(finalizer.DatabaseHandle, (int)Elrevia.Vcl.BDE.Unit.dbTRACEMODE, (int) (ushort) Flags);
		}
		internal void SetSessionName([In] string Value)
		{
			if (((int) TComponentHelper.get_ComponentState(this) & 2) != 0) sessionNameValue = Value; else {
				EnsureNotOpen();
				if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(sessionNameValue, Value) != 0) {
					sessionNameValue = Value;
					// The session is reattached at once unless bit 8 of ComponentState is set.
					if (((int) TComponentHelper.get_ComponentState(this) & 8) == 0) AttachSession(false);
				}
			}
		}
		protected internal override void DoConnect()
		{
			// Does nothing when a handle already exists. With HandleShared, a handle the session
			// already holds under DatabaseName is reused and no new open is made.
			if (finalizer.DatabaseHandle == System.IntPtr.Zero) {
				RequireDatabaseName();
				AttachSession(true);
				if (HandleShared == false || TryAcquireHandle() == false) {
					FSession.EnterSession();
					try {
						// ConfigMode is saved here and restored in the finally block, whatever
						// ResolveLogin or the open changed.
						TConfigMode TempMode = FSession.ConfigMode;
						try {
							string TempPassword = null;
							ResolveLogin(ref TempPassword);
							try {
								string Temp;
								// With no alias set and a path-qualified database name, the
								// database is opened with an empty name. The path is then applied
								// as the directory once the handle exists.
								if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(aliasNameValue, "") == 0 && Unit.IsPathQualified(databaseNameValue) == true) Temp = ""; else Temp = Unit.AnsiToOem(databaseNameValue);
								ushort OpenMode = 0;
								ushort OptFieldCount = 0;
								IntPtr OptFieldNames = System.IntPtr.Zero;
								// Index 1 of OpenModes is used when ReadOnly is set, and index 1
								// of ShareModes when Exclusive is set.
								Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenDatabase(Temp, System.IntPtr.Zero, (DBIOpenMode) ((uint) Unit.OpenModes[(readOnlyMode == true) ? 1 : 0] | OpenMode), Unit.ShareModes[(exclusiveMode == true) ? 1 : 0], Unit.AnsiToOem(TempPassword), OptFieldCount, OptFieldNames, System.IntPtr.Zero, out finalizer.DatabaseHandle));
								if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Temp, "") == 0) SetDirectory(databaseNameValue);
								Unit.SetBoolProp(finalizer.DatabaseHandle, 262149, unchecked((Elrevia.Delphi.System.LongBool)(-1)));
								Unit.SetBoolProp(finalizer.DatabaseHandle, 262148, unchecked((Elrevia.Delphi.System.LongBool)(-1)));
								Unit.SetBoolProp(finalizer.DatabaseHandle, 67371025, unchecked((Elrevia.Delphi.System.LongBool)(-1)));
								ReadDatabaseProps();
								LoadLocale();
								if (IsSQLBased) FSession.NoOp(((int) TComponentHelper.get_ComponentState(this) & 16) != 0);
								// This must follow ReadDatabaseProps, because the TraceFlags
								// setter only acts once sqlBasedFlag is known to be true.
								TraceFlags = FSession.TraceFlags;
								Session.RaiseDatabaseEvent(TDatabaseEvent.dbOpen, this);
								finalizer.Register(Session);
							}
							catch (Exception E) {
								System.Object TempE = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
								Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = TempE;
								if (sessionAliasUsed == true) FSession.RemoveAliasEntry(databaseNameValue, TConfigMode.cfmSession, false);
								throw;
							}
						}
						finally {
							FSession.ConfigMode = TempMode;
						}
					}
					finally {
						FSession.LeaveSession();
					}
				}
			}
		}
		protected internal override void DoDisconnect()
		{
			// The order matters. Statements are freed while the handle is still valid, datasets
			// are closed after dbClose, and the handle is zeroed before finalizer unregisters.
			if (finalizer.DatabaseHandle != System.IntPtr.Zero) {
				ClearStatementCache();
				Session.RaiseDatabaseEvent(TDatabaseEvent.dbClose, this);
				CloseDataSets();
				if (localeLoaded) Elrevia.Vcl.BDE.Unit.OsLdUnloadObj(ref localeHandle);
				localeLoaded = false;
				// After any loaded locale is unloaded, the locale goes back to that of
				// Unit.GetSession().
				localeHandle = Unit.GetSession().Locale;
				if (handleOwned == false) FSession.ReleaseDatabase(this); else handleOwned = false;
				sqlBasedFlag = false;
				finalizer.DatabaseHandle = System.IntPtr.Zero;
				finalizer.Unregister();
				refCount = 0;
				if (sessionAliasUsed == true) {
					FSession.RemoveAliasEntry(databaseNameValue, TConfigMode.cfmSession, true);
					sessionAliasUsed = false;
				}
			}
		}
		protected internal override bool GetConnected()
		{
			return finalizer.DatabaseHandle != System.IntPtr.Zero;
		}
		protected internal new TDBDataSet GetDataSet(int Index)
		{
			return ((TDBDataSet) base.GetDataSet(Index));
		}
		protected internal override void Loaded()
		{
			base.Loaded();
			// When the component was not streamed as connected, it joins the named session without
			// activating it.
			if (StreamedConnected == false) AttachSession(false);
		}
		protected internal override void Notification(Component AComponent, TOperation Operation)
		{
			base.Notification(AComponent, Operation);
			// Losing the session it uses closes the database and clears SessionName, except when
			// that session is Unit.GetSession().
			if (Operation == TOperation.opRemove && AComponent.Equals(FSession) && !FSession.Equals(Unit.GetSession())) {
				Close();
				SessionName = "";
			}
		}
		protected internal override void RegisterClient(object Client, [DefaultParameterValue(null)] [Optional()] [In()] [DefaultValue(null)] TConnectChangeEvent Event)
		{
			base.RegisterClient(Client, Event);
		}
		protected internal override void UnRegisterClient(object Client)
		{
			base.UnRegisterClient(Client);
		}
		public TDatabase(Component AOwner) : base(AOwner)
		{
			// A TSession owner becomes the session; any other owner falls back to
			// Unit.GetSession().
			if (FSession == null) if (AOwner is TSession) FSession = (TSession) AOwner; else FSession = Unit.GetSession();
			// finalizer must exist before SessionName is set, because SetSessionName can call
			// EnsureNotOpen, which reads finalizer.DatabaseHandle.
			finalizer = new TDatabaseFinalizer();
			SessionName = FSession.get_SessionName();
			FSession.AddDatabase(this);
			paramList = new TStringList();
			((TStringList) paramList).OnChanging = new Elrevia.Vcl.Classes.TNotifyEvent(OnNotify);
			LoginPrompt = true;
			keepOpen = true;
			localeHandle = FSession.Locale;
			transIsolationLevel = TTransIsolation.tiReadCommitted;
		}
		public override void Dispose()
		{
			if (!Disposed_) {
				Destroying();
				this.Close();
				if (FSession != null) FSession.RemoveDatabase(this);
				// Close has already run, so the finalizer has no handle left to release.
				GC.SuppressFinalize(finalizer);
				base.Dispose();
				paramList.Free();
				statementCache?.Free();
				Disposed_ = true;
			}
		}
		/// <summary>
		/// All datasets apply their updates inside one transaction. CommitUpdates runs only after
		/// Commit succeeds, so any failure rolls back and leaves every dataset's cached updates in
		/// place.
		/// </summary>
		public void ApplyUpdates([In] params TDBDataSet[] DataSets)
		{
			StartTransaction();
			int I;
			int Last;
			TDBDataSet DataSet;
			int First;
			try {
				First = 0;
				// A null array counts as empty; only the transaction is started and committed.
				Last = ((DataSets != null) ? DataSets.Length : 0) - 1;
				I = First;
				if (Last >= I) {
					Last++;
					do {
						DataSet = DataSets[I];
						// A dataset bound to another database raises SUpdateWrongDB, which leads
						// to Rollback.
						if (!object.Equals(DataSet.Database, this)) {
							string TempStr = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SUpdateWrongDB");
							object[] TempArgs = new object[] {DataSet.Name, Name};
							Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.SysUtils.Unit.Format(TempStr, TempArgs), null);
						}
						DataSets[I].ApplyUpdates();
						I++;
					} while (I != Last);
				}
				Commit();
			}
			catch (Exception E) {
				System.Object TempE = E is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) E).WrappedException : E;
				Elrevia.Delphi.System.Unit.__n27183e02080b4dd4d85181a9 = TempE;
				Rollback();
				throw;
			}
			int First2 = 0;
			Last = ((DataSets != null) ? DataSets.Length : 0) - 1;
			I = First2;
			if (Last >= I) {
				Last++;
				do {
					DataSets[I].CommitUpdates();
					I++;
				} while (I != Last);
			}
		}
		public void Commit()
		{
			EnsureClosed();
			EndTransaction(eXEnd.xendCOMMIT);
		}
		public int Execute([In] string SQL, [DefaultParameterValue(null)] [Optional()] [In()] [DefaultValue(null)] TParams Params, [DefaultParameterValue(false)] [Optional()] [In()] [DefaultValue(false)] bool Cache, [Optional()] [In()] IntPtr Cursor)
		{
			StatementState P;
			P.Cursor = Cursor;
			P.Cache = Cache;
			P.SQL = SQL;
			this.Open();
			int Executed = default(int);
			IntPtr StmtHandle = default(IntPtr);
			// Null or empty Params take the direct path; only parameterised SQL is prepared.
			if (Params?.Count > 0) {
				StmtHandle = PrepareStatement(this, ref P);
				try {
					Unit.SetParams(this, StmtHandle, Params);
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQExec(StmtHandle, out P.Cursor));
				}
				finally {
					// With Cache set, the handle stays in statementCache until ClearStatementCache
					// frees it.
					if (P.Cache == false) Elrevia.Vcl.BDE.Unit.DbiQFree(ref StmtHandle);
				}
			} else {
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQExecDirect(Handle, DBIQryLang.qrylangSQL, P.SQL, out P.Cursor));
			}
			// A caller that passed a slot gets the result cursor written into it.
			if (Cursor != System.IntPtr.Zero) Marshal.WriteIntPtr(Cursor, P.Cursor);
			ushort Size;
			// The row count is read only when no cursor came back. If that read fails, the result
			// is 0.
			if (P.Cursor == System.IntPtr.Zero && Elrevia.Vcl.BDE.Unit.DbiGetProp(StmtHandle, (int)Elrevia.Vcl.BDE.Unit.stmtROWCOUNT, out Executed, (ushort) 4, out Size) != 0) Executed = 0;
			return Executed;
		}
		public void FlushSchemaCache([In] string TableName)
		{
			// Ignored unless connected and SQL-based.
			if (Connected && IsSQLBased) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSchemaCacheFlush(finalizer.DatabaseHandle, TableName));
		}
		public void GetFieldNames([In] string TableName, TStrings List)
		{
			// Nothing is added to List when no session is attached.
			if (FSession != null) FSession.GetFieldNames(DatabaseName, TableName, List);
		}
		public void GetTableNames(TStrings List, [DefaultParameterValue(false)] [Optional()] [In()] [DefaultValue(false)] bool SystemTables)
		{
			if (FSession != null) FSession.GetTableNames(DatabaseName, "", false, SystemTables, List);
		}
		public void Rollback()
		{
			EnsureClosed();
			EndTransaction(eXEnd.xendABORT);
		}
		public void StartTransaction()
		{
			IntPtr hXact;
			EnsureClosed();
			// Databases that are not SQL-based accept only tiDirtyRead.
			if (IsSQLBased == false && TransIsolation != TTransIsolation.tiDirtyRead) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SLocalTransDirty"), this);
			// The transaction handle is not kept; EndTransaction ends the transaction with a zero
			// handle.
			Unit.Check(Elrevia.Vcl.BDE.Unit.DbiBeginTran(finalizer.DatabaseHandle, (eXILType) (byte) transIsolationLevel, out hXact));
		}
		public void ValidateName([In] string Name)
		{
			// Another database registered under Name conflicts unless both share handles. A
			// conflicting temporary database with refCount 0 is freed instead of raising
			// SDuplicateDatabaseName.
			if (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(Name, "") != 0 && FSession != null) {
				TDatabase TmpDB;
				TmpDB = FSession.FindDatabase(Name);
				if (TmpDB != null && !TmpDB.Equals(this)) if (!TmpDB.HandleShared || !HandleShared) {
					if (!TmpDB.Temporary || TmpDB.refCount != 0) {
						string TempStr = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDuplicateDatabaseName");
						object[] TempArgs = new object[] {Name};
						Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(TempStr, TempArgs, null);
					}
					TmpDB.Free();
				}
			}
		}
		[System.Runtime.CompilerServices.IndexerName("DataSets")]
		[BrowsableAttribute(false)]
		public TDBDataSet this[int Index] { get { return GetDataSet(Index); } }
		[BrowsableAttribute(false)]
		public string Directory { get { return GetDirectory(); } [param: In] set { SetDirectory(value); } }
		[BrowsableAttribute(false)]
		public IntPtr Handle { get { return GetDatabaseHandle(); } set { AttachHandle(value); } }
		[BrowsableAttribute(false)]
		public bool IsSQLBased { get { return sqlBasedFlag; } }
		[BrowsableAttribute(false)]
		public bool InTransaction { get { return IsInTransaction(); } }
		[BrowsableAttribute(false)]
		public IntPtr Locale { get { return localeHandle; } }
		[BrowsableAttribute(false)]
		public TSession Session { get { return FSession; } }
		[BrowsableAttribute(false)]
		public bool Temporary { get { return isTemporary; } set { isTemporary = value; } }
		[BrowsableAttribute(false)]
		public bool SessionAlias { get { return sessionAliasUsed; } }
		[BrowsableAttribute(false)]
		public TTraceFlags TraceFlags { get { return GetTraceFlags(); } set { SetTraceFlags(value); } }
		[BrowsableAttribute(true)]
		public string AliasName { get { return GetAliasName(); } [param: In] set { SetAliasName(value); } }
		[DefaultValueAttribute((short) 0)]
		[BrowsableAttribute(true)]
		public bool Connected { get { return base.Connected; } set { base.Connected = value; } }
		[BrowsableAttribute(true)]
		public string DatabaseName { get { return databaseNameValue; } [param: In] set { SetDatabaseName(value); } }
		[BrowsableAttribute(true)]
		public string DriverName { get { return GetDriverName(); } [param: In] set { SetDriverName(value); } }
		[DefaultValueAttribute((short) 0)]
		[BrowsableAttribute(true)]
		public bool Exclusive { get { return exclusiveMode; } set { SetExclusive(value); } }
		[DefaultValueAttribute((short) 0)]
		[BrowsableAttribute(true)]
		public bool HandleShared { get { return handleSharedFlag; } set { handleSharedFlag = value; } }
		[BrowsableAttribute(true)]
		[DefaultValueAttribute((short) (-1))]
		public bool KeepConnection { get { return keepOpen; } set { SetKeepConnection(value); } }
		[BrowsableAttribute(true)]
		[DefaultValueAttribute((short) (-1))]
		public bool LoginPrompt { get { return base.LoginPrompt; } set { base.LoginPrompt = value; } }
		[BrowsableAttribute(true)]
		public TStrings Params { get { return paramList; } set { SetParams(value); } }
		[DefaultValueAttribute((short) 0)]
		[BrowsableAttribute(true)]
		public bool ReadOnly { get { return readOnlyMode; } set { SetReadOnly(value); } }
		[BrowsableAttribute(true)]
		public string SessionName { get { return sessionNameValue; } [param: In] set { SetSessionName(value); } }
		[BrowsableAttribute(true)]
		[DefaultValueAttribute((short) 1)]
		public TTransIsolation TransIsolation { get { return transIsolationLevel; } set { transIsolationLevel = value; } }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_AfterConnect()
		{
			return base.get_AfterConnect();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_AfterConnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_AfterConnect(Value);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_AfterDisconnect()
		{
			return base.get_AfterDisconnect();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_AfterDisconnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_AfterDisconnect(Value);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_BeforeConnect()
		{
			return base.get_BeforeConnect();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_BeforeConnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_BeforeConnect(Value);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public Elrevia.Vcl.Classes.TNotifyEvent get_BeforeDisconnect()
		{
			return base.get_BeforeDisconnect();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_BeforeDisconnect(Elrevia.Vcl.Classes.TNotifyEvent Value)
		{
			base.set_BeforeDisconnect(Value);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public TDatabaseLoginEvent get_OnLogin()
		{
			return loginHandler;
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_OnLogin(TDatabaseLoginEvent Value)
		{
			loginHandler = Value;
		}
		/// <summary>
		/// Add replaces the single stored handler instead of combining delegates. Remove clears it
		/// only when the same delegate is passed.
		/// </summary>
		public event TDatabaseLoginEvent OnLogin
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add {
				set_OnLogin(value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove {
				if (object.ReferenceEquals(get_OnLogin(), value)) set_OnLogin(null);
			}
		}

		static TDatabase()
		{
			// Makes the class constructor of Elrevia.Vcl.DBTables.Unit run before TDatabase is
			// first used.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
		}
		/// <summary>
		/// Null gives 0. Strings shorter than 16 characters hash every character with multiplier
		/// 37; for "AB" that is 65, then 65*37+66 = 2471. Longer strings sample every Length/8-th
		/// character with multiplier 39. For length 16 the step is 2, so 8 characters are read.
		/// </summary>
		private static int ComputeHash(string AString)
		{
			int Result = default(int);
			int Index;
			int SkipRead;
			int I;
			int Length;
			int TempVar1;
			Result = 0;
			Length = AString?.Length ?? 0;
			Index = 1;
			if (Length < 16) {
				TempVar1 = Length - 1;
				I = TempVar1;
				if (I >= 0) do {
					Result = Result * 37 + AString[Index - 1];
					Index++;
					I--;
				} while (I != -1);
			} else {
				SkipRead = Length / 8;
				TempVar1 = Length - 1;
				I = TempVar1;
				if (I >= 0) do {
					Result = Result * 39 + AString[Index - 1];
					I -=  SkipRead;
					Index +=  SkipRead;
				} while (!(I < 0));
			}
			return Result;
		}
		private static int FindOrAddStatement([In] TDatabase DB, string SQL)
		{
			int Result = default(int);
			int I;
			int Last;
			bool Found;
			int First;
			int StmtHash;
			TStmtInfo Query = default(TStmtInfo);
			Result = -1;
			// The cache list is created on first use.
			if (DB.statementCache == null) DB.statementCache = new TList();
			Found = false;
			StmtHash = ComputeHash(SQL);
			First = 0;
			Last = DB.statementCache.Count - 1;
			I = First;
			if (Last >= I) {
				Last++;
				do {
					Query = (TStmtInfo) DB.statementCache.get_Items(I);
					// The hash filters entries cheaply; WideCompareText then confirms a
					// case-insensitive text match.
					if (Query.HashCode == StmtHash && Elrevia.Vcl.SysUtils.Unit.WideCompareText(Query.SQLText, SQL) == 0) {
						Result = I;
						Found = true;
						break;
					}
					I++;
				} while (I != Last);
			}
			// A new entry holds only the hash, with a zero handle and empty text. PrepareStatement
			// fills these in after a successful prepare.
			if (Found == false) {
				Query.HashCode = StmtHash;
				Query.StmtHandle = System.IntPtr.Zero;
				Query.SQLText = "";
				Result = DB.statementCache.Add((object) Query);
			}
			return Result;
		}
		private static IntPtr PrepareStatement([In] TDatabase DB, [In] ref StatementState P)
		{
			TStmtInfo Query = default(TStmtInfo);
			ushort Success;
			int StmtIndex = -1;
			bool Cached = false;
			IntPtr StmtHandle = System.IntPtr.Zero;
			// Without Cache, a new statement handle is allocated for every call and the caller
			// frees it.
			if (P.Cache) {
				StmtIndex = FindOrAddStatement(DB, P.SQL);
				Query = (TStmtInfo) DB.statementCache.get_Items(StmtIndex);
				StmtHandle = Query.StmtHandle;
				Cached = true;
			}
			if (StmtHandle == System.IntPtr.Zero) {
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiQAlloc(DB.Handle, DBIQryLang.qrylangSQL, out StmtHandle));
				try {
				if (P.Cursor != System.IntPtr.Zero) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(StmtHandle, (int)Elrevia.Vcl.BDE.Unit.stmtLIVENESS, 2));
				if (DB.IsSQLBased == false) {
					Unit.SetBoolProp(StmtHandle, 393254, false);
					Unit.SetBoolProp(StmtHandle, 393282, unchecked((Elrevia.Delphi.System.LongBool)(-1)));
				} else Unit.SetBoolProp(StmtHandle, 393232, unchecked((Elrevia.Delphi.System.LongBool)(-1)));
				// A prepare is retried while it returns 10498 and FSession.GetPassword returns
				// true; any other nonzero result goes to DbiError.
				while (true) {
					Success = Elrevia.Vcl.BDE.Unit.DbiQPrepare(StmtHandle, P.SQL);
					if (Success == 0) break;
					if (Success == 10498 && DB.FSession.GetPassword()) continue;
					Unit.DbiError(Success);
				}
				}
				catch {
					Elrevia.Vcl.BDE.Unit.DbiQFree(ref StmtHandle);
					throw;
				}
				// Writes the entry back into its slot, so the next lookup finds the prepared
				// handle and its text.
				if (Cached) {
					Query.SQLText = P.SQL;
					Query.StmtHandle = StmtHandle;
					DB.statementCache.set_Items(StmtIndex, (object) Query);
				}
			}
			return StmtHandle;
		}
		private static bool SyncAliasParams([In] TDatabase DB, [In] ref AliasInfo P)
		{
			bool Result;
			bool ReplaceParams;
			int I;
			int Last;
			int First;
			string LParamName;
			// The result starts as false only for an aliased database with no separate alias name,
			// or with a database name that matches the alias.
			if (P.Aliased == true && (Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(DB.aliasNameValue, "") == 0 || Elrevia.Delphi.System.Unit.__n5c13c701d68c16d38d30a747(DB.databaseNameValue, DB.aliasNameValue) == 0)) ReplaceParams = false; else ReplaceParams = true;
			Result = ReplaceParams;
			First = 0;
			Last = DB.paramList.Count - 1;
			I = First;
			if (Last >= I) {
				Last++;
				do {
					// A Params line already present word for word in the alias is skipped.
					// Otherwise its value overrides an alias entry of the same name: SERVER=B
					// replaces SERVER=A and makes the result true. PASSWORD is never copied, and
					// names the alias lacks are not added.
					if (P.AliasParams.IndexOf(DB.paramList.get_Strings(I)) <= -1) {
						LParamName = DB.paramList.get_Names(I);
						if (Elrevia.Vcl.SysUtils.Unit.CompareText(LParamName, "PASSWORD") != 0 && P.AliasParams.IndexOfName(LParamName) > -1) {
							Result = true;
							P.AliasParams.set_Values(LParamName, DB.paramList.get_Values(LParamName));
						}
					}
					I++;
				} while (I != Last);
			}
			return Result;
		}
	}
}
