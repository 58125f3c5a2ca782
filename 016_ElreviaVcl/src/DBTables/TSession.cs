namespace Elrevia.Vcl.DBTables
{
	using Elrevia.Vcl.BDE;
	using Elrevia.Vcl.BDEConst;
	using Elrevia.Vcl.Classes;
	using System.ComponentModel;
	using Elrevia.Vcl.Db;
	using System;
	using Elrevia.Delphi.System;
	using Elrevia.Vcl;
	using Elrevia.Vcl.SysUtils;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using Elrevia.Vcl.Variants;
	using System.Threading;
	using System.Text;
	using Elrevia.Vcl.Windows;
	using System.Reflection;
	using Elrevia.Vcl.WinUtils;
/// <summary>
/// <para>Database sessions control transactions, security, network controls, and access to databases for the threads of a Delphi application.</para>
/// </summary>
	public partial class TSession : Component, IDBSession, IDisposable, IComponentDesignHooks, IPersistentHooks
{
		private const int StateReading = 2;
		private const int StateWriting = 4;
		private const int StateDestroying = 8;
		private const int StateDesigning = 16;

		internal void AddDatabase(TDatabase Database)
		{
			m_databases.Add(Database);
			RaiseDatabaseEvent(TDatabaseEvent.dbAdd, Database);
		}

		internal void RunInitProcs()
		{
			if (Unit.BDEInitProcs != null)
			{
				int lLast = Unit.BDEInitProcs.Count - 1;
				for (int i = 0; i <= lLast; i++)
					(Unit.BDEInitProcs.get_Items(i) as TBDEInitProc).Invoke(this);
			}
		}

		internal void RequireInactive()
		{
			if (Active) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SSessionActive"), this);
		}

		internal void ApplyConfigMode(TConfigMode Value)
		{
			// The combined mode is set while the session starts up; callers that pass it back in
			// are written as persistent only.
			if (Value == (TConfigMode.cfmVirtual | TConfigMode.cfmPersistent | TConfigMode.cfmSession)) Value = TConfigMode.cfmPersistent;
			ConfigMode = Value;
		}

		/// <summary>
		/// A database is only disconnected from the engine when no other open,
		/// differently-instanced database in this session uses the same name; otherwise the shared
		/// engine handle stays open for the other user.
		/// </summary>
		internal void ReleaseDatabase(TDatabase Database)
		{
			int lLast = m_databases.Count - 1;
			for (int i = 0; i <= lLast; i++)
			{
				TDatabase lOther = m_databases.get_Items(i) as TDatabase;
				if (!object.Equals(lOther, Database) && lOther.Handle != IntPtr.Zero && Elrevia.Vcl.SysUtils.Unit.WideCompareText(lOther.DatabaseName, Database.DatabaseName) == 0)
				{
					return;
				}
			}
			// Reached only when no other live database shares the name, so closing the engine
			// handle here cannot strand another TDatabase.
			Elrevia.Vcl.BDE.Unit.DbiCloseDatabase(ref Database.finalizer.DatabaseHandle);
		}

		/// <summary>
		/// Answers the engine's login callback. A zero hDb means the engine is asking for a
		/// database to be opened; a non-zero hDb means it is asking the session to close the one it
		/// was given earlier.
		/// </summary>
		internal CBRType HandleLoginCallback(IntPtr CallbackInfo)
		{
			TDatabase lDatabase;
			CBRType lResult = CBRType.cbrYES;
			TStringList lStrings;
			string lUserName, lPassword;
			TCBDBLogin lLoginInfo = (TCBDBLogin)Marshal.PtrToStructure(CallbackInfo, typeof(TCBDBLogin));

			try
			{
				// Open request. Which branch runs depends on whether the engine or this session is
				// to own the database it logs into.
				if (lLoginInfo.hDb == IntPtr.Zero)
				{
					if (!m_bdeOwnsLoginCbDb)
					{
						// The session opens the database itself and hands the handle back, asking
						// the engine to call again when it is done so the reference can be
						// released.
						lDatabase = OpenDatabase(lLoginInfo.szDbName);
						// A shared handle belongs to other users too, so it cannot be handed to
						// the engine to close; the reference just taken is dropped and the login
						// is aborted instead.
						if (!lDatabase.HandleShared)
						{
							lLoginInfo.hDb = lDatabase.Handle;
							lLoginInfo.bCallbackToClose = unchecked((Elrevia.Delphi.System.LongBool)(-1));
							Marshal.StructureToPtr(lLoginInfo, CallbackInfo, true);
						}
						else
						{
							CloseDatabase(lDatabase);
							lResult = CBRType.cbrABORT;
						}
					}
					else
					{
						// The engine owns the database, so only credentials are supplied: the user
						// name is taken from the alias parameters and the password is asked for.
						lStrings = new TStringList();
						try
						{
							GetAliasParams(lLoginInfo.szDbName, lStrings);
							lUserName = lStrings.get_Values("USER NAME");
						}
						finally
						{
							lStrings.Free();
						}
						lPassword = "";
						if (Elrevia.Vcl.Db.Unit.LoginDialogExProc != null)
						{
							if (Elrevia.Vcl.Db.Unit.LoginDialogExProc.Invoke(lLoginInfo.szDbName, ref lUserName, ref lPassword, true))
							{
								// The password is converted to the session locale and cut to 31
								// characters to fit the fixed-size field of the login structure.
								lLoginInfo.szPassword = Unit.AnsiToNative(Locale, lPassword, 31);
								// The engine owns this connection, so no close callback is
								// requested.
								lLoginInfo.bCallbackToClose = (Elrevia.Delphi.System.LongBool)0;
								Marshal.StructureToPtr(lLoginInfo, CallbackInfo, true);
							}
							else lResult = CBRType.cbrABORT;
						}
					}
				}
				else
				{
					// Close request: only the database whose handle matches the one the engine
					// reports is released, so a same-named database opened elsewhere is left
					// alone.
					lDatabase = FindDatabase(lLoginInfo.szDbName);
					if (lDatabase != null && lLoginInfo.hDb == lDatabase.Handle) CloseDatabase(lDatabase);
				}
			}
			catch (Exception)
			{
				lResult = CBRType.cbrABORT;
			}
			return lResult;
		}

		internal void RaiseDatabaseEvent(TDatabaseEvent EventType, object Obj)
		{
			if (m_onDBNotify != null) m_onDBNotify.Invoke(EventType, Obj);
		}

		internal void DeleteConfigRecord(string KeyName, string S)
		{
			// KeyName is a format pattern with one %s, for example "\\DATABASES\\%s" with "X"
			// gives "\\DATABASES\\X".
			string lKey = Elrevia.Vcl.SysUtils.Unit.Format(KeyName, new object[] {S});
			// A missing record is not an error: the drop only happens when the position call finds
			// the key.
			if (Elrevia.Vcl.BDE.Unit.DbiCfgPosition(IntPtr.Zero, lKey) == 0) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCfgDropRecord(IntPtr.Zero, lKey));
		}

		/// <summary>
		/// Prefers a shared database belonging to the given owner, so each owner reuses its own
		/// connection; with no owner, or no match, any database of that name in the session is
		/// used.
		/// </summary>
		internal TDatabase FindOwnedDatabase(string DatabaseName, Component Owner)
		{
			if (Owner != null)
			{
				int lLast = m_databases.Count - 1;
				for (int i = 0; i <= lLast; i++)
				{
					TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
					if (object.Equals(TComponentHelper.get_Owner(lDatabase), Owner) && lDatabase.HandleShared && Elrevia.Vcl.SysUtils.Unit.WideCompareText(lDatabase.DatabaseName, DatabaseName) == 0)
					{
						return lDatabase;
					}
				}
			}
			return FindDatabase(DatabaseName);
		}

		/// <summary>
		/// Returns an open database and adds one reference, which the caller must give back through
		/// CloseDatabase.
		/// </summary>
		internal TDatabase GetOrOpenDatabase(string DatabaseName, Component Owner)
		{
			TDatabase lResult = null;
			EnterSession();
			try
			{
				TDatabase lDatabase = null;
				try
				{
					lResult = FindOwnedDatabase(DatabaseName, Owner);
					if (lResult == null)
					{
						// A database created here is temporary, so CloseDatabase may free it once
						// its reference count falls to zero and KeepConnection is off.
						lDatabase = new TDatabase(this);
						lDatabase.DatabaseName = DatabaseName;
						lDatabase.KeepConnection = m_keepConnection;
						lDatabase.Temporary = true;
						lResult = lDatabase;
					}
					lResult.Open();
					// The count goes up only after Open succeeds, so a failed open leaves no
					// reference behind.
					lResult.refCount++;
				}
				catch (Exception)
				{
					// Only a database created in this call is freed; a found database existed
					// before and is left as it was.
					if (lDatabase != null) lDatabase.Free();
					throw;
				}
			}
			finally
			{
				LeaveSession();
			}
			return lResult;
		}

		/// <summary>
		/// Only handles of open, shared databases are returned; zero means none matches the name.
		/// </summary>
		internal IntPtr FindDatabaseHandle(string Name)
		{
			int lLast = m_databases.Count - 1;
			for (int i = 0; i <= lLast; i++)
			{
				TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
				if (lDatabase.Handle != IntPtr.Zero && Elrevia.Vcl.SysUtils.Unit.WideCompareText(lDatabase.DatabaseName, Name) == 0 && lDatabase.HandleShared) return lDatabase.Handle;
			}
			return IntPtr.Zero;
		}

		internal bool IsOpen()
		{
			return m_dbiStatus.SessionHandle != IntPtr.Zero;
		}

		internal TConfigMode ReadConfigMode()
		{
			EnterSession();
			try
			{
				// The config mode is kept in the engine's session property and read back as a
				// byte.
				return (TConfigMode)(byte)Unit.GetIntProp(m_dbiStatus.SessionHandle, 131084);
			}
			finally
			{
				LeaveSession();
			}
		}

		internal TDatabase GetDatabaseAt(int Index)
		{
			return m_databases.get_Items(Index) as TDatabase;
		}

		internal int GetDatabaseCount()
		{
			return m_databases.Count;
		}

		internal IntPtr GetSessionHandle()
		{
			// Makes this session current in the engine before returning its handle, and opens the
			// session if it is not yet active.
			if (m_dbiStatus.SessionHandle != IntPtr.Zero) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetCurrSession(m_dbiStatus.SessionHandle));
			else SetActiveState(true);
			return m_dbiStatus.SessionHandle;
		}

		internal string GetNetFileDirValue()
		{
			StringBuilder lBuffer;
			string lResult = default(string);
			// While the component is being written out, the stored default is returned rather than
			// the engine value, so the saved value is the one the user set.
			if (Active && ((int)TComponentHelper.get_ComponentState(this) & StateWriting) == 0)
			{
				EnterSession();
				try
				{
					// The 261-character buffer holds a 260-character path plus the terminator.
					lBuffer = new StringBuilder(261);
					ushort lLength;
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetProp(m_dbiStatus.SessionHandle, (int)Elrevia.Vcl.BDE.Unit.sesNETFILE, lBuffer, unchecked((ushort)lBuffer.Capacity), out lLength));
				}
				finally
				{
					LeaveSession();
				}
				Unit.NativeToAnsi(IntPtr.Zero, lBuffer.ToString(), ref lResult);
			}
			else lResult = m_defaultNetFileDir;
			// Both branches return the directory in upper case as a file name.
			lResult = Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(lResult);
			return lResult;
		}

		internal string GetPrivateDirValue()
		{
			string lResult = default(string);
			// Same rule as the network directory: the engine is asked only when the session is
			// active and not being written.
			if (Active && ((int)TComponentHelper.get_ComponentState(this) & StateWriting) == 0)
			{
				EnterSession();
				SESInfo lSessionInfo;
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetSesInfo(out lSessionInfo));
				}
				finally
				{
					LeaveSession();
				}
				Unit.NativeToAnsi(IntPtr.Zero, lSessionInfo.szPrivDir, ref lResult);
			}
			else lResult = m_defaultPrivateDir;
			lResult = Elrevia.Vcl.SysUtils.Unit.AnsiUpperCaseFileName(lResult);
			return lResult;
		}

		internal void StartEngine()
		{
			// The hourglass is only shown from the main thread, and only when no other cursor is
			// already in place, so an existing cursor is never overwritten.
			bool lSetCursor = object.Equals(Thread.CurrentThread, Elrevia.Delphi.System.Unit.MainThread()) && Elrevia.Vcl.Db.Unit.DBScreen.GetCursor() == TDBScreenCursor.dcrDefault;
			ushort lStatus;
			if (lSetCursor) Elrevia.Vcl.Db.Unit.DBScreen.SetCursor(TDBScreenCursor.dcrHourGlass);
			DBIEnv lEnv = default(DBIEnv);
			try
			{
				lEnv.szLang = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SIDAPILangID");
				lStatus = Elrevia.Vcl.BDE.Unit.DbiInit(lEnv);
				// Status 10759 is accepted like success; any other non-zero status is raised.
				switch (lStatus)
				{
					case 0:
						break;
					case 10759:
						break;
					default:
						Unit.Check(lStatus);
						break;
				}
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetCurrSession(out m_dbiStatus.SessionHandle));
				IntPtr lClient;
				// The session counter is passed to the engine client object; failure to find the
				// client object is ignored.
				if (Elrevia.Vcl.BDE.Unit.DbiGetObjFromName(DBIOBJType.objCLIENT, IntPtr.Zero, out lClient) == 0) Elrevia.Vcl.BDE.Unit.DbiSetProp(lClient, -16318462, (int)Unit.SessionCounter);
				// Inside a library, a detach notification callback is registered so the engine can
				// be shut down when the library is unloaded.
				if (Elrevia.Delphi.System.Unit.IsLibrary()) Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(IntPtr.Zero, CBType.cbDETACHNOTIFY, 0, 0, IntPtr.Zero, Unit.CallBackDelegate);
			}
			finally
			{
				// The default cursor is restored only if the hourglass set here is still showing,
				// so a cursor changed meanwhile is left.
				if (lSetCursor && Elrevia.Vcl.Db.Unit.DBScreen.GetCursor() == TDBScreenCursor.dcrHourGlass) Elrevia.Vcl.Db.Unit.DBScreen.SetCursor(TDBScreenCursor.dcrDefault);
			}
		}

		internal void AddAliasEntry(string Name, string Driver, TStrings List, TConfigMode Mode, bool Temporary)
		{
			TConfigMode lStored;
			string lParams = Unit.BuildParameterString(List);
			// An explicit DEFAULT DRIVER entry wins; otherwise the STANDARD driver is recorded as
			// PARADOX and any other driver name is used as given.
			string lDriver = List.get_Values("DEFAULT DRIVER");
			if (string.IsNullOrEmpty(lDriver))
			{
				if (Elrevia.Vcl.SysUtils.Unit.CompareText(Driver, "STANDARD") == 0) lDriver = "PARADOX";
				else lDriver = Driver;
			}
			EnterSession();
			try
			{
				// The config mode is changed only for the add; with Temporary set, the previous
				// mode is restored even when the add fails.
				lStored = ConfigMode;
				try
				{
					ApplyConfigMode(Mode);
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddAlias(IntPtr.Zero, Unit.AnsiToOem(Name), Unit.AnsiToOem(lDriver), lParams, unchecked((Elrevia.Delphi.System.LongBool)(-1))));
				}
				finally
				{
					if (Temporary) ConfigMode = lStored;
				}
			}
			finally
			{
				LeaveSession();
			}
			// The event is raised only after the alias is added, so a failed add raises no event.
			RaiseDatabaseEvent(TDatabaseEvent.dbAddAlias, Name);
		}

		internal void RemoveAliasEntry(string Name, TConfigMode Mode, bool Temporary)
		{
			// The delete event is raised before the alias is removed, so listeners still see the
			// alias.
			RaiseDatabaseEvent(TDatabaseEvent.dbDeleteAlias, Name);
			EnterSession();
			try
			{
				TConfigMode lStored = ConfigMode;
				try
				{
					ApplyConfigMode(Mode);
					DeleteConfigRecord("\\DATABASES\\%s", Unit.AnsiToOem(Name));
				}
				finally
				{
					if (Temporary) ConfigMode = lStored;
				}
			}
			finally
			{
				LeaveSession();
			}
		}

		internal bool IsAutoSessionNameStored()
		{
			return !m_autoSessionName;
		}

		internal void NoOp(bool Value)
		{
		}

		/// <summary>
		/// Re-entrant: the global lock is taken and this session made current only on the outermost
		/// call; nested calls just count. Every call must be paired with LeaveSession.
		/// </summary>
		internal void EnterSession()
		{
			if (SyncCount == 0)
			{
				Monitor.Enter(Unit.SyncRoot);
				SyncCount++;
				try
				{
					ActivateSessionHandle();
				}
				catch (Exception)
				{
					LeaveSession();
					throw;
				}
			}
			else SyncCount++;
		}

		internal void ActivateSessionHandle()
		{
			if (m_dbiStatus.SessionHandle != IntPtr.Zero) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetCurrSession(m_dbiStatus.SessionHandle));
			else SetActiveState(true);
		}

		/// <summary>
		/// Callbacks are only registered from the main thread. Disabling frees every registered
		/// callback whatever thread it runs on.
		/// </summary>
		internal void SetCallbacksEnabled(bool Value)
		{
			if (Value)
			{
				if (object.Equals(Thread.CurrentThread, Elrevia.Delphi.System.Unit.MainThread()))
				{
					if (m_sqlHourGlass)
					{
						m_serverCallEvent = new TBDECallbackEvent(HandleSqlTimerCallback);
						// A 4-byte buffer carries the server-call subtype; the first byte starts
						// from the last type received.
						IntPtr lData = Unit.BufferList.AllocHGlobal(4);
						Marshal.WriteByte(lData, (byte)m_callbackType);
						m_callbacks.Add(new TBDECallback(this, IntPtr.Zero, CBType.cbSERVERCALL, lData, 4, m_serverCallEvent, false));
					}
					// The delegate is kept in a field so it stays alive as long as the engine may
					// call it.
					m_loginEvent = new TBDECallbackEvent(HandleLoginCallback);
					IntPtr lBuffer = Unit.BufferList.AllocHGlobal(Marshal.SizeOf(typeof(TCBDBLogin)));
					Marshal.StructureToPtr(m_cbDBLogin, lBuffer, false);
					m_callbacks.Add(new TBDECallback(this, IntPtr.Zero, CBType.cbDBLOGIN, lBuffer, Marshal.SizeOf(typeof(TCBDBLogin)), m_loginEvent, false));
				}
			}
			else
			{
				// Freed from the end so the list is emptied in reverse of registration before it
				// is cleared.
				for (int i = m_callbacks.Count - 1; i >= 0; i--)
					(m_callbacks.get_Items(i) as TBDECallback).Dispose();
				m_callbacks.Clear();
			}
		}

		internal void RemoveDatabase(TDatabase Database)
		{
			m_databases.Remove(Database);
			RaiseDatabaseEvent(TDatabaseEvent.dbRemove, Database);
		}

		/// <summary>
		/// On an SQL server call from the main thread, the timer is started once and the SQL wait
		/// cursor shown; the start tick is refreshed on every such call. The engine default answer
		/// is always returned.
		/// </summary>
		internal CBRType HandleSqlTimerCallback(IntPtr CallbackInfo)
		{
			CBRType lResult = CBRType.cbrUSEDEF;
			if (object.Equals(Thread.CurrentThread, Elrevia.Delphi.System.Unit.MainThread()))
			{
				m_callbackType = (CBSCType)Marshal.ReadByte(CallbackInfo);
				if (m_callbackType == CBSCType.cbscSQL)
				{
					if (Unit.CursorTimer == null) Unit.CursorTimer = new TTimerWrapper();
					if (Unit.CursorTimer.TimerID == 0) Unit.CursorTimer.TimerID = unchecked((ushort)Elrevia.Vcl.Windows.Unit.SetTimer(0u, 0u, Unit.TimeoutTicks, Unit.TimerProcDelegate));
					if (Elrevia.Vcl.Db.Unit.DBScreen != null && Elrevia.Vcl.Db.Unit.DBScreen.GetCursor() != TDBScreenCursor.dcrSQLWait) Elrevia.Vcl.Db.Unit.DBScreen.SetCursor(TDBScreenCursor.dcrSQLWait);
					Unit.TimerStartTick = Elrevia.Vcl.Windows.Unit.GetTickCount();
				}
			}
			return lResult;
		}

		internal void SetActiveState(bool Value)
		{
			// While the component is being loaded, the requested state is only remembered and
			// applied in Loaded.
			if (((int)TComponentHelper.get_ComponentState(this) & StateReading) != 0) m_activateOnLoad = Value;
			else if (Active != Value) SetEngineActive(Value);
		}

		internal void SetAutoSessionName(bool Value)
		{
			if (Value != m_autoSessionName)
			{
				if (Value)
				{
					// An automatic name needs an inactive session and no other session under the
					// same owner.
					RequireInactive();
					CheckAutoSessionUniqueness(TComponentHelper.get_Owner(this), true);
					// -1 marks "no number held" if taking a number fails, so the release branch
					// below then skips it.
					m_sessionNumber = -1;
					Monitor.Enter(Unit.SyncRoot);
					try
					{
						// The lowest free number is reserved under the global lock so two sessions
						// never get the same one.
						m_sessionNumber = Unit.Sessions.SessionBits.OpenBit();
						Unit.Sessions.SessionBits.set_Bits(m_sessionNumber, true);
					}
					finally
					{
						Monitor.Exit(Unit.SyncRoot);
					}
					AssignAutoSessionName();
				}
				else if (m_sessionNumber > -1)
				{
					Monitor.Enter(Unit.SyncRoot);
					try
					{
						Unit.Sessions.SessionBits.set_Bits(m_sessionNumber, false);
					}
					finally
					{
						Monitor.Exit(Unit.SyncRoot);
					}
				}
				m_autoSessionName = Value;
			}
		}

		internal void WriteConfigMode(TConfigMode Value)
		{
			EnterSession();
			try
			{
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(m_dbiStatus.SessionHandle, (int)Elrevia.Vcl.BDE.Unit.sesCFGMODE2, (int)(byte)Value));
			}
			finally
			{
				LeaveSession();
			}
		}

		internal void ModifyConfigRecord(string Path, string Node, TStrings List)
		{
			// The list is turned into engine field descriptors; the native descriptor buffer is
			// freed after the call even when it fails.
			TParamList lParams = new TParamList(List);
			try
			{
				IntPtr lFieldDesc = Elrevia.Vcl.WinUtils.Unit.ArrayToNativeBuf(lParams.FieldDescs, IntPtr.Zero);
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCfgModifyRecord(IntPtr.Zero, Elrevia.Vcl.SysUtils.Unit.Format(Path, new object[] {Node}), unchecked((ushort)lParams.FieldCount), lFieldDesc, lParams.Buffer));
				}
				finally
				{
					Marshal.FreeHGlobal(lFieldDesc);
				}
			}
			finally
			{
				lParams.Dispose();
			}
		}

		internal void SetNetFileDirValue(string Value)
		{
			// While inactive, the value is only stored and applied when the session starts.
			if (Active)
			{
				EnterSession();
				try
				{
					// Paths are converted to native text and cut to 260 characters.
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(Handle, (int)Elrevia.Vcl.BDE.Unit.sesNETFILE, Unit.AnsiToNative(IntPtr.Zero, Value, 260)));
				}
				finally
				{
					LeaveSession();
				}
			}
			m_defaultNetFileDir = Value;
		}

		internal void SetPrivateDirValue(string Value)
		{
			if (Active)
			{
				EnterSession();
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetPrivateDir(Unit.AnsiToNative(IntPtr.Zero, Value, 260)));
				}
				finally
				{
					LeaveSession();
				}
			}
			m_defaultPrivateDir = Value;
		}

		internal void SetSessionNameValue(string Value)
		{
			// While an automatic name is in use, only AssignAutoSessionName may change the name;
			// it sets the updating flag to get past this check.
			if (m_autoSessionName && !m_updatingName) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SAutoSessionActive"), this);
			RequireInactive();
			// An empty name skips the duplicate check, but the session then cannot be opened.
			if (!string.IsNullOrEmpty(Value))
			{
				TSession lSession = Unit.Sessions.FindSession(Value);
				if (lSession != null && !object.Equals(lSession, this))
				{
					string lMessage = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDuplicateSessionName");
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(lMessage, new object[] {Value}, this);
				}
			}
			m_sessionName = Value;
		}

		internal void UpdateDatasetSessionNames()
		{
			Component lOwner = TComponentHelper.get_Owner(this);
			if (lOwner != null)
			{
				int lLast = TComponentHelper.get_ComponentCount(lOwner) - 1;
				for (int i = 0; i <= lLast; i++)
				{
					Component lComponent = TComponentHelper.get_Components(lOwner, i);
					// Datasets and databases of the same owner are moved to the new name so they
					// follow this session.
					if (lComponent is TDBDataSet && Elrevia.Vcl.SysUtils.Unit.WideCompareText((lComponent as TDBDataSet).SessionName, get_SessionName()) != 0) (lComponent as TDBDataSet).SessionName = get_SessionName();
					else if (lComponent is TDatabase && Elrevia.Vcl.SysUtils.Unit.WideCompareText((lComponent as TDatabase).SessionName, get_SessionName()) != 0) (lComponent as TDatabase).SessionName = get_SessionName();
				}
			}
		}

		internal void SetTraceFlagsAll(TTraceFlags Value)
		{
			m_traceFlags = Value;
			// Set from the end of the list, applying the flags to every database the session
			// holds.
			for (int i = m_databases.Count - 1; i >= 0; i--)
			{
				TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
				lDatabase.TraceFlags = m_traceFlags;
			}
		}

		internal void HandleTraceFlagsCallback(object Sender, int Value)
		{
			SetTraceFlagsAll((TTraceFlags)(ushort)Value);
		}

		internal CBRType IgnoreCallback(IntPtr CallbackInfo)
		{
			return CBRType.cbrUSEDEF;
		}

		/// <summary>
		/// The whole open or close runs under the global lock.
		/// </summary>
		internal void SetEngineActive(bool Value)
		{
			Monitor.Enter(Unit.SyncRoot);
			try
			{
				if (Value)
				{
					if (m_onStartup != null) m_onStartup.Invoke(this);
					if (string.IsNullOrEmpty(m_sessionName)) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SSessionNameMissing"), this);
					// The default session is made active first, since this session is started
					// after it.
					if (!object.Equals(Unit.GetSession(), this)) Unit.GetSession().Active = true;
					// The session that owns the engine initialises it; any other session starts a
					// further session inside it.
					if (m_dbiStatus.OwnsEngine) StartEngine();
					else Unit.Check(Elrevia.Vcl.BDE.Unit.DbiStartSession(IntPtr.Zero, out m_dbiStatus.SessionHandle, IntPtr.Zero));
					try
					{
						SetCallbacksEnabled(true);
						if (!string.IsNullOrEmpty(m_defaultNetFileDir)) SetNetFileDirValue(m_defaultNetFileDir);
						if (!string.IsNullOrEmpty(m_defaultPrivateDir)) SetPrivateDirValue(m_defaultPrivateDir);
						ConfigMode = TConfigMode.cfmVirtual | TConfigMode.cfmPersistent | TConfigMode.cfmSession;
						RunInitProcs();
					}
					catch (Exception)
					{
						// If setup fails after the engine session is started, it is closed again
						// before the error is passed on.
						SetEngineActive(false);
						throw;
					}
				}
				else
				{
					// This session is made current before its databases are closed so their
					// handles go to the right engine session.
					Elrevia.Vcl.BDE.Unit.DbiSetCurrSession(m_dbiStatus.SessionHandle);
					// Walked from the end because freeing a temporary database removes it from the
					// list.
					for (int i = m_databases.Count - 1; i >= 0; i--)
					{
						TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
						if (lDatabase.Temporary) lDatabase.Free();
						else lDatabase.Close();
					}
					SetCallbacksEnabled(false);
					if (m_dbiStatus.OwnsEngine)
					{
						// The engine is not shut down again if the library has already been
						// detached.
						if (!m_dbiStatus.ExitedDll)
						{
							if (Elrevia.Delphi.System.Unit.IsLibrary())
							{
								// The detach callback is cleared before the library exit so it
								// cannot fire during shutdown.
								Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(IntPtr.Zero, CBType.cbDETACHNOTIFY, 0, 0, IntPtr.Zero, null);
								Elrevia.Vcl.BDE.Unit.DbiDLLExit();
							}
							Elrevia.Vcl.BDE.Unit.DbiExit();
						}
					}
					else
					{
						Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCloseSession(m_dbiStatus.SessionHandle));
						// After closing a secondary session, the default session becomes current
						// again.
						Elrevia.Vcl.BDE.Unit.DbiSetCurrSession(Unit.GetSession().m_dbiStatus.SessionHandle);
					}
					m_dbiStatus.SessionHandle = IntPtr.Zero;
				}
			}
			finally
			{
				Monitor.Exit(Unit.SyncRoot);
			}
		}

		/// <summary>
		/// Releases the global lock only when the outermost EnterSession is undone.
		/// </summary>
		internal void LeaveSession()
		{
			SyncCount--;
			if (SyncCount == 0) Monitor.Exit(Unit.SyncRoot);
		}

		internal void AssignAutoSessionName()
		{
			m_updatingName = true;
			try
			{
				// The name is the component name plus the reserved number plus one, for example
				// number 0 on "Session1" gives "Session1_1".
				object[] lArgs = new object[] {get_Name(), m_sessionNumber + 1};
				set_SessionName(Elrevia.Vcl.SysUtils.Unit.Format("%s_%d", lArgs));
			}
			finally
			{
				m_updatingName = false;
			}
			UpdateDatasetSessionNames();
		}

		/// <summary>
		/// With Exclusive set, any other session under the owner is an error; otherwise only
		/// another session using automatic names is.
		/// </summary>
		internal void CheckAutoSessionUniqueness(Component Owner, bool Exclusive)
		{
			if (Owner != null)
			{
				int lLast = TComponentHelper.get_ComponentCount(Owner) - 1;
				for (int i = 0; i <= lLast; i++)
				{
					Component lComponent = TComponentHelper.get_Components(Owner, i);
					if (!object.Equals(lComponent, this) && lComponent is TSession)
					{
						if (Exclusive) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SAutoSessionExclusive"), this);
						else if ((lComponent as TSession).AutoSessionName)
						{
							string lMessage = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SAutoSessionExists");
							// Raised with no component so the message does not point at this
							// session.
							Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(lMessage, new object[] {TComponentHelper.get_Name(lComponent)}, (Component)null);
						}
					}
				}
			}
		}

		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			try
			{
				if (AutoSessionName) UpdateDatasetSessionNames();
				// Applies the Active state remembered while loading.
				if (m_activateOnLoad) SetActiveState(true);
			}
			catch (Exception)
			{
				// At design time the error is shown rather than raised so the form still loads.
				if (((int)TComponentHelper.get_ComponentState(this) & StateDesigning) != 0) Unit.HandleException(this);
				else throw;
			}
		}

		void IComponentDesignHooks.Loaded()
		{ this.Loaded(); }

		protected internal void ModifyConfigParams(string Path, string Node, TStrings List)
		{
			TStrings lList = new TStringList();
			try
			{
				// Only keys already present under the path are replaced; new names in List are
				// ignored.
				GetConfigParams(Path, Node, lList);
				int lCount = 0;
				int lLast = lList.Count - 1;
				for (int i = 0; i <= lLast; i++)
				{
					int lIndex = List.IndexOfName(lList.get_Names(i));
					if (lIndex >= 0)
					{
						lList.set_Strings(i, List.get_Strings(lIndex));
						lCount++;
					}
				}
				// The record is written only when at least one key matched.
				if (lCount > 0) ModifyConfigRecord(Path, Node, lList);
			}
			finally
			{
				lList.Free();
			}
		}

		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			// A dataset or database dropped onto the owner while automatic names are on is bound
			// to this session at once.
			if (AutoSessionName && Operation == TOperation.opInsert)
			{
				if (AComponent is TDBDataSet) (AComponent as TDBDataSet).SessionNameValue = get_SessionName();
				else if (AComponent is TDatabase) (AComponent as TDatabase).FSession = this;
			}
		}

		void IComponentDesignHooks.Notification(Component AComponent, TOperation Operation)
		{ this.Notification(AComponent, Operation); }

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal TDatabaseNotifyEvent get_OnDBNotify()
	{
		return m_onDBNotify;
	}

		[MethodImpl(MethodImplOptions.Synchronized)]
		protected internal void set_OnDBNotify(TDatabaseNotifyEvent Value)
	{
		m_onDBNotify = Value;
	}

		[Browsable(false)]
		protected internal event TDatabaseNotifyEvent OnDBNotify
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			// Only one handler is held; adding replaces the current one.
			set_OnDBNotify(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			// Removing clears the handler only if it is the one currently held.
			if (get_OnDBNotify() == value) set_OnDBNotify(null as TDatabaseNotifyEvent);
		}
	}

		protected internal bool BDEOwnsLoginCbDb
	{
		get
		{
			return m_bdeOwnsLoginCbDb;
		}
		set
		{
			m_bdeOwnsLoginCbDb = value;
		}
	}

		protected internal virtual void SetName([TComponentName()] string NewName)
	{
			TComponentHelper.SetName(this, NewName);
			if (m_autoSessionName) AssignAutoSessionName();
		}

		void IComponentDesignHooks.SetName(string NewName)
		{ this.SetName(NewName); }

public TSession(Component AOwner) : base()
{
			TComponentHelper.Create(this, AOwner);

			// Checked before anything is created, so a clash fails construction without
			// registering the session.
			this.CheckAutoSessionUniqueness(AOwner, false);
			this.m_databases = new TList();
			this.m_callbacks = new TList();
			this.m_keepConnection = true;
			this.m_sqlHourGlass = true;
			this.m_dbiStatus = new TSessionFinalizer(Unit.Sessions);
			Unit.Sessions.AddSession(this);
			this.m_lockCount = 0;
			this.m_dbiStatus.SessionHandle = IntPtr.Zero;
		}

		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				// An open session is closed before it leaves the session list.
				if (m_dbiStatus.SessionHandle != IntPtr.Zero) SetActiveState(false);
				Unit.Sessions.SessionThreadList.Remove(this);
				if (m_dbiStatus != null)
				{
					// The finalizer is freed here, so it is kept from running again later.
					GC.SuppressFinalize(m_dbiStatus);
					m_dbiStatus.Free();
				}
				base.Dispose();
				m_databases.Free();
				m_callbacks.Free();
				this.Disposed_ = true;
			}
		}


		/// <summary>
		/// <para>Creates a new alias.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name of the alias to create.</para>
		/// </param>
		/// <param name="Driver">
		/// <para>Name of the driver used to access the database.</para>
		/// </param>
		/// <param name="List">
		/// <para>List of paramaters used to specify the location of the database, which depends on the driver.</para>
		/// </param>
		/// <remarks>
		/// <para>Use AddAlias to create a new alias that references the database identified by List.</para>
		/// </remarks>
		public void AddAlias(string Name, string Driver, TStrings List)
		{
			AddAliasEntry(Name, Driver, List, ConfigMode, true);
		}


		/// <summary>
		/// <para>Adds a new driver definition.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name of the new driver definition.</para>
		/// </param>
		/// <param name="List">
		/// <para>String list of driver settings.</para>
		/// </param>
		public void AddDriver(string Name, TStrings List)
		{
			TConfigMode lStored;
			string lParams = Unit.BuildParameterString(List);
			EnterSession();
			try
			{
				lStored = ConfigMode;
				try
				{
					// The current mode is reapplied so a combined mode is written as persistent
					// for the add, then restored.
					ApplyConfigMode(ConfigMode);
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddDriver(IntPtr.Zero, Unit.AnsiToOem(Name), lParams, unchecked((Elrevia.Delphi.System.LongBool)(-1))));
				}
				finally
				{
					ConfigMode = lStored;
				}
			}
			finally
			{
				LeaveSession();
			}
			RaiseDatabaseEvent(TDatabaseEvent.dbAddDriver, Name);
		}


		/// <summary>
		/// <para>Creates a new alias for the STANDARD driver.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name for the new alias.</para>
		/// </param>
		/// <param name="Path">
		/// <para>Value of the PATH parameter of the alias.</para>
		/// </param>
		/// <param name="DefaultDriver">
		/// <para>Value of the DEFAULT DRIVER parameter of the alias.</para>
		/// </param>
		public void AddStandardAlias(string Name, string Path, string DefaultDriver)
		{
			TStringList lParams = new TStringList();
			try
			{
				lParams.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] {"PATH", Path}));
				lParams.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] {"DEFAULT DRIVER", DefaultDriver}));
				AddAlias(Name, "STANDARD", lParams);
			}
			finally
			{
				lParams.Free();
			}
		}

		[Browsable(false)]
		public TConfigMode ConfigMode
	{
		get
		{
			return ReadConfigMode();
		}
		set
		{
			WriteConfigMode(value);
		}
		}


		/// <summary>
		/// <para>Adds a database access password to the session.</para>
		/// </summary>
		/// <param name="Password">
		/// <para>Adds a database access password to the session.</para>
		/// </param>
		public void AddPassword(string Password)
		{
			EnterSession();
			try
			{
				// An empty password is ignored. Passwords are cut to 255 characters in the session
				// locale.
				if (!string.IsNullOrEmpty(Password)) Unit.Check(Elrevia.Vcl.BDE.Unit.DbiAddPassword(Unit.AnsiToNative(Locale, Password, 255)));
			}
			finally
			{
				LeaveSession();
			}
		}
		
		
		/// <summary>
		/// <para>Closes the session.</para>
		/// </summary>
		/// <remarks>
		/// <para>Use Close to close the session.</para>
		/// </remarks>
		public void Close()
		{
			SetActiveState(false);
		}
		

		/// <summary>
		/// Gives back one reference from OpenDatabase; the count never goes below zero.
		/// </summary>
		public void CloseDatabase(TDatabase Database)
		{
			if (Database.refCount != 0) Database.refCount--;
			// With no references left and KeepConnection off, a database placed by the user is
			// only closed, while a temporary one is freed.
			if (Database.refCount == 0 && !Database.KeepConnection)
			{
				if (!Database.Temporary) Database.Close();
				else if (((int)TComponentHelper.get_ComponentState(Database) & StateDestroying) == 0) Database.Free();
			}
		}


		/// <summary>
		/// <para>Deletes an existing alias.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Pass the Name of the existing alias when calling this method.</para>
		/// </param>
		public void DeleteAlias(string Name)
		{
			RemoveAliasEntry(Name, ConfigMode, true);
		}

		
		/// <summary>
		/// <para>Deletes a driver definition.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name of the driver to be deleted.</para>
		/// </param>
		public void DeleteDriver(string Name)
		{
			RaiseDatabaseEvent(TDatabaseEvent.dbDeleteDriver, Name);
			EnterSession();
			try
			{
				// The result of the delete is not checked.
				Elrevia.Vcl.BDE.Unit.DbiDeleteDriver(IntPtr.Zero, Unit.AnsiToOem(Name), (Elrevia.Delphi.System.LongBool)0);
			}
			finally
			{
				LeaveSession();
			}
		}


		/// <summary>
		/// <para>Drops connections to temporary databases that are no longer in use.</para>
		/// </summary>
		public void DropConnections()
		{
			for (int i = m_databases.Count - 1; i >= 0; i--)
			{
				TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
				// Only temporary databases with no references are freed; the loop runs from the
				// end since freeing removes the entry.
				if (lDatabase.Temporary && lDatabase.refCount == 0) lDatabase.Free();
			}
		}


		/// <summary>
		/// <para>Finds a database of the session by name.</para>
		/// </summary>
		/// <param name="DatabaseName">
		/// <para>Name of a database to look for in the current session.</para>
		/// </param>
		/// <returns>
		/// <para>Reference to the database, or nil if no such database exists in the session.</para>
		/// </returns>
		public TDatabase FindDatabase(string DatabaseName)
		{
			int lLast = m_databases.Count - 1;
			for (int i = 0; i <= lLast; i++)
			{
				TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
				// Databases with an empty name match only if they are temporary.
				if ((!string.IsNullOrEmpty(lDatabase.DatabaseName) || lDatabase.Temporary) && Elrevia.Vcl.SysUtils.Unit.WideCompareText(lDatabase.DatabaseName, DatabaseName) == 0) return lDatabase;
			}
			return null;
		}


		/// <summary>
		/// <para>Fills a string list with the defined alias names.</para>
		/// </summary>
		/// <param name="List">
		/// <para>Structured string list to populate with alias names.</para>
		/// </param>
		/// <remarks>
		/// <para>Call GetAliasNames to populate a list box or string list with the defined aliases.</para>
		/// </remarks>
		public void GetAliasNames(TStrings List)
		{
			List.BeginUpdate();
			try
			{
				List.Clear();
				// The lock is held only to open the list; the records are read after release.
				EnterSession();
				StringBuilder lName;
				IntPtr lHandle;
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenDatabaseList(out lHandle));
				}
				finally
				{
					LeaveSession();
				}
				try
				{
					lName = new StringBuilder(32);
					DBDesc lDesc;
					while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, out lDesc, IntPtr.Zero) == 0)
					{
						// Alias names come from the engine in OEM code page and are converted to
						// ANSI.
						Elrevia.Vcl.Windows.Unit.OemToCharA(lDesc.szName, lName);
						List.Add(lName.ToString());
					}
				}
				finally
				{
					Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Fills a string list with the parameters of an alias.</para>
		/// </summary>
		/// <param name="AliasName">
		/// <para>Name of the alias whose parameters are desired.</para>
		/// </param>
		/// <param name="List">
		/// <para>List of parameters for the database represented by the alias.</para>
		/// </param>
		public void GetAliasParams(string AliasName, TStrings List)
		{
			List.BeginUpdate();
			try
			{
				List.Clear();
				StringBuilder lBuffer = new StringBuilder(32);
				string lShortName = AliasName ?? "";
				// The name is cut to 31 characters to fit the engine's name field before
				// conversion to OEM.
				if (lShortName.Length > 31) lShortName = lShortName.Substring(0, 31);
				Elrevia.Vcl.Windows.Unit.CharToOemA(lShortName, lBuffer);
				string lName = lBuffer.ToString();
				EnterSession();

				DBDesc lDesc;
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetDatabaseDesc(lName, out lDesc));
				}
				finally
				{
					LeaveSession();
				}
				// STANDARD aliases keep their settings under DB INFO, and the TYPE entry is
				// blanked; other aliases use DB OPEN.
				if (Elrevia.Vcl.SysUtils.Unit.CompareText(lDesc.szDbType, "STANDARD") == 0)
				{
					GetConfigParams("\\DATABASES\\%s\\DB INFO", lName, List);
					List.set_Values("TYPE", "");
				}
				else GetConfigParams("\\DATABASES\\%s\\DB OPEN", lName, List);
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Returns the name of the driver used by an alias.</para>
		/// </summary>
		/// <param name="AliasName">
		/// <para>Name of alias in question.</para>
		/// </param>
		/// <returns>
		/// <para>Name of driver used by the alias.</para>
		/// </returns>
		public string GetAliasDriverName(string AliasName)
		{
			EnterSession();
			StringBuilder lBuffer;
			DBDesc lDesc;
			try
			{
				// An unknown alias raises an error naming it.
				if (Elrevia.Vcl.BDE.Unit.DbiGetDatabaseDesc(Unit.AnsiToOem(AliasName), out lDesc) != 0)
				{
					string lMessage = Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SInvalidAliasName");
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(lMessage, new object[] {AliasName}, (Component)null);
				}
			}
			finally
			{
				LeaveSession();
			}
			lBuffer = new StringBuilder(32);
			Elrevia.Vcl.Windows.Unit.OemToCharA(lDesc.szDbType, lBuffer);
			return lBuffer.ToString();
		}


		/// <summary>
		/// <para>Reads the parameters stored under a configuration path.</para>
		/// </summary>
		/// <param name="Path">
		/// <para>Format string of the configuration path.</para>
		/// </param>
		/// <param name="Section">
		/// <para>Value inserted into Path.</para>
		/// </param>
		/// <param name="List">
		/// <para>After calling GetConfigParams, List contains all the parameters stored under the path.</para>
		/// </param>
		public void GetConfigParams(string Path, string Section, TStrings List)
		{
			EnterSession();
			StringBuilder lValue;
			CFGDesc lDesc;
			IntPtr lHandle;
			try
			{
				// Configuration is always read from the persistent store, whatever the session
				// mode.
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenCfgInfoList(IntPtr.Zero, DBIOpenMode.dbiREADONLY, CFGMode.cfgPersistent, Elrevia.Vcl.SysUtils.Unit.Format(Path, new object[] {Section}), out lHandle));
			}
			finally
			{
				LeaveSession();
			}
			try
			{
				lValue = new StringBuilder(128);
				while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, out lDesc, IntPtr.Zero) == 0)
				{
					Elrevia.Vcl.Windows.Unit.OemToCharA(lDesc.szValue, lValue);
					List.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] {lDesc.szNodeName, lValue.ToString()}));
				}
			}
			finally
			{
				Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
			}
		}


		public void GetDatabaseNames(TStrings List)
		{
			TStringList lList = new TStringList();
			try
			{
				// The sorted list also drops names to one order; session databases with
				// path-qualified names are left out.
				lList.Sorted = true;
				GetAliasNames(lList);
				int lLast = m_databases.Count - 1;
				for (int i = 0; i <= lLast; i++)
				{
					TDatabase lDatabase = m_databases.get_Items(i) as TDatabase;
					if (!Unit.IsPathQualified(lDatabase.DatabaseName)) lList.Add(lDatabase.DatabaseName);
				}
				List.Assign(lList);
			}
			finally
			{
				lList.Free();
			}
		}


		/// <summary>
		/// <para>Fills a string list with the names of the database drivers.</para>
		/// </summary>
		/// <param name="List">
		/// <para>Structured string list to populate with database driver names.</para>
		/// </param>
		/// <remarks>
		/// <para>The list will always include the "STANDARD" driver.</para>
		/// </remarks>
		public void GetDriverNames(TStrings List)
		{
			List.BeginUpdate();
			try
			{
				List.Clear();
				// STANDARD is always listed first; desktop drivers reported by the engine are left
				// out since STANDARD stands for them.
				List.Add("STANDARD");
				EnterSession();
				StringBuilder lName;
				IntPtr lHandle;
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenDriverList(out lHandle));
				}
				finally
				{
					LeaveSession();
				}
				try
				{
					lName = new StringBuilder(32);
					while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, lName, IntPtr.Zero) == 0)
					{
						if (!Unit.IsDesktopDatabase(lName.ToString()))
						{
							Elrevia.Vcl.Windows.Unit.OemToCharA(lName.ToString(), lName);
							List.Add(lName.ToString());
						}
					}
				}
				finally
				{
					Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Fills a string list with the parameters of a driver.</para>
		/// </summary>
		/// <param name="DriverName">
		/// <para>Name of the driver.</para>
		/// </param>
		/// <param name="List">
		/// <para>String list to populate with the parameters that this driver requires.</para>
		/// </param>
		public void GetDriverParams(string DriverName, TStrings List)
		{
			List.BeginUpdate();
			try
			{
				List.Clear();
				// STANDARD has no engine entry, so its default parameters are built here.
				if (Elrevia.Vcl.SysUtils.Unit.CompareText(DriverName, "STANDARD") == 0)
				{
					List.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=", new object[] {"PATH"}));
					List.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] {"DEFAULT DRIVER", "PARADOX"}));
					List.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s=%s", new object[] {"ENABLE BCD", "FALSE"}));
				}
				else GetConfigParams("\\DRIVERS\\%s\\DB OPEN", Unit.AnsiToOem(DriverName), List);
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Fills a string list with the field names of a table.</para>
		/// </summary>
		/// <param name="DatabaseName">
		/// <para>Name of database to search.</para>
		/// </param>
		/// <param name="TableName">
		/// <para>Table from which the list of field names is desired.</para>
		/// </param>
		/// <param name="List">
		/// <para>String list to fill with field names.</para>
		/// </param>
		public void GetFieldNames(string DatabaseName, string TableName, TStrings List)
		{
			TDatabase lDatabase;
			IntPtr lHandle;
			string lName = default(string);
			FLDDesc lFieldDesc = default(FLDDesc);
			lFieldDesc.__Initialize__();
			List.BeginUpdate();
			try
			{
				List.Clear();
				// The database opened here is always given back in the finally block.
				lDatabase = OpenDatabase(DatabaseName);
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenFieldList(lDatabase.Handle, TableName, "", (Elrevia.Delphi.System.LongBool)0, out lHandle));
					try
					{
						while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, out lFieldDesc, IntPtr.Zero) == 0)
						{
							Unit.NativeToAnsi(lDatabase.Locale, lFieldDesc.szName, ref lName);
							List.Add(lName);
						}
					}
					finally
					{
						Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
					}
				}
				finally
				{
					CloseDatabase(lDatabase);
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Requests a password from the user.</para>
		/// </summary>
		/// <returns>
		/// <para>Whether the user has entered a password.</para>
		/// </returns>
		public bool GetPassword()
		{
			// An OnPassword handler takes precedence over the global dialog; with neither, false
			// is returned.
			bool lResult;

			if (m_passwordEvent != null)
			{
				lResult = false;
				m_passwordEvent.Invoke(this, ref lResult);
			}
			else if (Elrevia.Vcl.Db.Unit.PasswordDialog != null) lResult = Elrevia.Vcl.Db.Unit.PasswordDialog.Invoke(this as IDBSession);
			else lResult = false;
			return lResult;
		}

		/// <summary>
		/// <para>Gets the names of the tables of a database.</para>
		/// </summary>
		/// <param name="DatabaseName">
		/// <para>Name of the database in which to list all its tables.</para>
		/// </param>
		/// <param name="Pattern">
		/// <para>Pattern that limits the tables returned in the list.</para>
		/// </param>
		/// <param name="Extensions">
		/// <para>Indicates whether table names include the file extension in the list.</para>
		/// </param>
		/// <param name="SystemTables">
		/// <para>Whether system tables should also be returned in the list.</para>
		/// </param>
		/// <param name="List">
		/// <para>Structured string list to fill with the table names.</para>
		/// </param>
		public void GetTableNames(string DatabaseName, string Pattern, bool Extensions, bool SystemTables, TStrings List)
		{
			string lPattern = default(string), lName = default(string);
			List.BeginUpdate();
			try
			{
				List.Clear();
				TDatabase lDatabase = OpenDatabase(DatabaseName);
				try
				{
					// An empty pattern is passed as null, so all tables are listed.
					if (!string.IsNullOrEmpty(Pattern)) lPattern = Unit.AnsiToNative(lDatabase.Locale, Pattern, 260);
					IntPtr lHandle;
					TBLBaseDesc lDesc;
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenTableList(lDatabase.Handle, (Elrevia.Delphi.System.LongBool)0, (Elrevia.Delphi.System.LongBool)(SystemTables ? -1 : 0), lPattern, out lHandle));
					try
					{
						while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, out lDesc, IntPtr.Zero) == 0)
						{
							// The extension is appended only if asked for and present.
							if (Extensions && !string.IsNullOrEmpty(lDesc.szExt)) Unit.NativeToAnsi(lDatabase.Locale, string.Concat(lDesc.szName, ".", lDesc.szExt), ref lName);
							else Unit.NativeToAnsi(lDatabase.Locale, lDesc.szName, ref lName);
							List.Add(lName);
						}
					}
					finally
					{
						Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
					}
				}
				finally
				{
					CloseDatabase(lDatabase);
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Gets the names of the stored procedures of a database.</para>
		/// </summary>
		/// <param name="DatabaseName">
		/// <para>Name of the database to fetch stored procedures from.</para>
		/// </param>
		/// <param name="List">
		/// <para>Structured string list to store the names of the stored procedures in the specified database.</para>
		/// </param>
		public void GetStoredProcNames(string DatabaseName, TStrings List)
		{
			List.BeginUpdate();
			TDatabase lDatabase;
			IntPtr lHandle;
			string lName = default(string);

			try
			{
				List.Clear();
				lDatabase = OpenDatabase(DatabaseName);
				try
				{
					Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenSPList(lDatabase.Handle, (Elrevia.Delphi.System.LongBool)0, unchecked((Elrevia.Delphi.System.LongBool)(-1)), IntPtr.Zero, out lHandle));
					try
					{
						SPDesc lDesc;
						while (Elrevia.Vcl.BDE.Unit.DbiGetNextRecord(lHandle, DBILockType.dbiNOLOCK, out lDesc, IntPtr.Zero) == 0)
						{
							Unit.NativeToAnsi(lDatabase.Locale, lDesc.szName, ref lName);
							List.Add(lName);
						}
					}
					finally
					{
						Elrevia.Vcl.BDE.Unit.DbiCloseCursor(ref lHandle);
					}
				}
				finally
				{
					CloseDatabase(lDatabase);
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}


		/// <summary>
		/// <para>Name of the alias to check for.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name of the alias to check for.</para>
		/// </param>
		/// <returns>
		/// <para>True if the name specified by Name is an alias on the current user's system.</para>
		/// </returns>
		/// <remarks>
		/// <para>Use IsAlias to determine whether an alias exists. If false, the alias does not exist.</para>
		/// </remarks>
		public bool IsAlias(string Name)
		{
			EnterSession();
			try
			{
				// An empty name is never an alias and is not looked up.
				return !string.IsNullOrEmpty(Name) && Elrevia.Vcl.BDE.Unit.DbiCfgPosition(IntPtr.Zero, Elrevia.Vcl.SysUtils.Unit.Format("\\DATABASES\\%s", new object[] {Unit.AnsiToOem(Name)})) == 0;
			}
			finally
			{
				LeaveSession();
			}
		}


		///<summary>
		///<para>Replaces the parameters of an existing alias with the specified parameters.</para>
		/// </summary>
		///<param name="Name">
		///<para>Name of the alias to modify.</para>
		/// </param>
		///<param name="List">
		///<para>List of the new alias parameters.</para>
		/// </param>
		///<remarks>
		///<para>Use ModifyAlias to change the configuration parameters for an existing alias. This procedure expects a string list of name-value pairs in the same format as the list passed to AddAlias. If Name does not specify an existing alias, ModifyAlias raises an exception.</para>
		///</remarks>

		public void ModifyAlias(string Name, TStrings List)
		{
			EnterSession();
			try
			{
				TConfigMode lStored = ConfigMode;
				try
				{
					ApplyConfigMode(ConfigMode);
					// Looking up the driver first makes an unknown alias fail before any change is
					// made.
					string lDriver = GetAliasDriverName(Name);
					string lName = Unit.AnsiToOem(Name);
					ModifyConfigParams("\\DATABASES\\%s\\DB INFO", lName, List);
					// STANDARD aliases have only a DB INFO section.
					if (Elrevia.Vcl.SysUtils.Unit.CompareText(lDriver, "STANDARD") != 0) ModifyConfigParams("\\DATABASES\\%s\\DB OPEN", lName, List);
				}
				finally
				{
					ConfigMode = lStored;
				}
			}
			finally
			{
				LeaveSession();
			}
		}

		/// <summary>
		/// <para>Replaces the parameters of an existing driver with the specified parameters.</para>
		/// </summary>
		/// <param name="Name">
		/// <para>Name of the driver to modify its settings.</para>
		/// </param>
		/// <param name="List">
		/// <para>List of the new driver settings.</para>
		/// </param>
		/// <remarks>
		/// <para>Use ModifyDriver to change the configuration parameters for an existing driver. This procedure expects a string list of name-value pairs in the same format as the list passed to AddDriver.</para>
		/// </remarks>
		public void ModifyDriver(string Name, TStrings List)
		{
			EnterSession();
			try
			{
				TConfigMode lStored = ConfigMode;
				try
				{
					ApplyConfigMode(ConfigMode);
					string lName = Unit.AnsiToOem(Name);
					ModifyConfigParams("\\DRIVERS\\%s\\INIT", lName, List);
					// Desktop drivers keep their other settings under TABLE CREATE; server drivers
					// use DB OPEN.
					if (Unit.IsDesktopDatabase(Name)) ModifyConfigParams("\\DRIVERS\\%s\\TABLE CREATE", lName, List);
					else ModifyConfigParams("\\DRIVERS\\%s\\DB OPEN", lName, List);
				}
				finally
				{
					ConfigMode = lStored;
				}
			}
			finally
			{
				LeaveSession();
			}
		}

		
		/// <summary>
		/// <para>Opens the session.</para>
		/// </summary>
		/// <remarks>
		/// <para>If SessionName has no value, Open raises an exception.</para>
		/// </remarks>
		public void Open()
		{
			SetActiveState(true);
		}
		

		/// <summary>
		/// <para>Opens a database for all tables and queries in the current session.</para>
		/// </summary>
		/// <param name="DatabaseName">
		/// <para>Name of the database to open.</para>
		/// </param>
		/// <returns>
		/// <para>A shared database object.</para>
		/// </returns>
		public TDatabase OpenDatabase(string DatabaseName)
		{
			return this.GetOrOpenDatabase(DatabaseName, null);
		}


		/// <summary>
		/// <para>Removes all database passwords from the list of passwords for database access maintained by the session.</para>
		/// </summary>
		public void RemoveAllPasswords()
		{
			EnterSession();
			try
			{
				// A null argument drops every password.
				Elrevia.Vcl.BDE.Unit.DbiDropPassword(IntPtr.Zero);
			}
			finally
			{
				LeaveSession();
			}
		}


		/// <summary>
		/// <para>Removes the database password from the internal passwords list maintained by the session.</para>
		/// </summary>
		/// <remarks>
		/// <para>Use RemovePassword to remove the specified password from the session's list in memory.</para>
		/// </remarks>
		public void RemovePassword(string Password)
		{
			EnterSession();
			try
			{
				if (!string.IsNullOrEmpty(Password)) Elrevia.Vcl.BDE.Unit.DbiDropPassword(Unit.AnsiToNative(Locale, Password, 255));
			}
			finally
			{
				LeaveSession();
			}
		}


		/// <summary>
		/// <para>Saves changes to the BDE configuration file.</para>
		/// </summary>
		/// <remarks>
		/// <para>Call SaveConfigFile after changing a driver or alias specification if the change should persist between application executions.</para>
		/// </remarks>
		public void SaveConfigFile()
		{
			TConfigMode lStored = ConfigMode;
			try
			{
				// Saving works only on the persistent configuration; the previous mode is restored
				// afterwards.
				ConfigMode = TConfigMode.cfmPersistent;
				Unit.Check(Elrevia.Vcl.BDE.Unit.DbiCfgSave(IntPtr.Zero, IntPtr.Zero, unchecked((Elrevia.Delphi.System.LongBool)(-1))));
			}
			finally
			{
				ConfigMode = lStored;
			}
		}


		/// <summary>
		/// <para>Number of database objects that are in memory.</para>
		/// </summary>
		[Browsable(false)]
		public int DatabaseCount
	{
		get
		{
			return GetDatabaseCount();
		}
		}


		/// <summary>
		/// <para>Database of the session at the given index.</para>
		/// </summary>
		[IndexerName("Databases")]
		[Browsable(false)]
		public TDatabase this[int Index]
	{
		get
		{
			return GetDatabaseAt(Index);
		}
		}

		
		/// <summary>
		/// <para>Handle to the BDE session object.</para>
		/// </summary>
		[Browsable(false)]
		public IntPtr Handle
	{
		get
		{
			return GetSessionHandle();
		}
		}


		/// <summary>
		/// <para>Locale of the session.</para>
		/// </summary>
		[Browsable(false)]
		public IntPtr Locale
	{
		get
		{
			return m_locale;
		}
		}


		/// <summary>
		/// <para>Trace flags of the session, applied to all of its databases when set.</para>
		/// </summary>
		[Browsable(false)]
		public TTraceFlags TraceFlags
	{
		get
		{
			return m_traceFlags;
		}
		set
		{
			SetTraceFlagsAll(value);
		}
		}
		

		/// <summary>
		/// <para>Indicates whether the session is active.</para>
		/// </summary>
		/// <remarks>
		/// <para>Check or change Active to determine whether a session is active. Resetting Active opens or closes the session.</para>
		/// </remarks>
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool Active
	{
		get
		{
			return IsOpen();
		}
		set
		{
			SetActiveState(value);
		}
		}


		/// <summary>
		/// <para>AutoSessionName determines whether the session provides a unique, internal name for the session.</para>
		/// </summary>
		/// <remarks>
		/// <para>If AutoSessionName is true, the session automatically assigns a unique session name constructed from the Name appended with a unique number. It puts this name in SessionName.</para>
		/// </remarks>
		[DefaultValue((short)0)]
		[Browsable(true)]
		public bool AutoSessionName
	{
		get
		{
			return m_autoSessionName;
		}
		set
		{
			SetAutoSessionName(value);
		}
		}


		/// <summary>
		/// <para>Whether temporary databases created by the session keep their connection when no longer in use.</para>
		/// </summary>
		[DefaultValue((short)(-1))]
		[Browsable(true)]
		public bool KeepConnections
	{
		get
		{
			return m_keepConnection;
		}
		set
		{
			m_keepConnection = value;
		}
		}

		
		/// <summary>
		/// <para>Identifies the location of the network control file.</para>
		/// </summary>
		[Browsable(true)]
		public string NetFileDir
	{
		get
		{
			return GetNetFileDirValue();
		}
		set
		{
			SetNetFileDirValue(value);
		}
		}


		/// <summary>
		/// <para>Specifies the working directory for intermediate temporary tables.</para>
		/// </summary>
		[Browsable(true)]
		public string PrivateDir
	{
		get
		{
			return GetPrivateDirValue();
		}
		set
		{
			SetPrivateDirValue(value);
		}
		}


		/// <summary>
		/// <para>Unique name for the session.</para>
		/// </summary>
		/// <remarks>
		/// <para>SessionName is the unique name of the session. Every session in an application must have a unique name.</para>
		/// </remarks>
		[SpecialName]
		public string get_SessionName()
	{
		return m_sessionName;
	}

		[SpecialName]
		public void set_SessionName(string Value)
	{
		SetSessionNameValue(Value);
	}

		public bool stored_SessionName()
	{
		return IsAutoSessionNameStored();
	}


		/// <summary>
		/// <para>Controls whether an SQL wait cursor displays while this TSession performs SQL calls.</para>
		/// </summary>
		[Browsable(true)]
		[DefaultValue((short)(-1))]
		public bool SQLHourGlass
	{
		get
		{
			return m_sqlHourGlass;
		}
		set
		{
			m_sqlHourGlass = value;
		}
		}


		/// <summary>
		/// <para>Handler called when a password is required to open a database.</para>
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TPasswordEvent get_OnPassword()
	{
		return m_passwordEvent;
	}


		/// <summary>
		/// <para>Handler called when a password is required to open a database.</para>
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnPassword(TPasswordEvent Value)
	{
		m_passwordEvent = Value;
	}


		/// <summary>
		/// <para>Handler for an optional event that occurs when the session becomes active.</para>
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnStartup()
	{
		return m_onStartup;
	}

		
		/// <summary>
		/// <para>Handler for an optional event that occurs when the session becomes active.</para>
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void set_OnStartup(TNotifyEvent Value)
	{
		m_onStartup = Value;
	}
		public event TPasswordEvent OnPassword
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			set_OnPassword(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			if (get_OnPassword() == value) set_OnPassword(null as TPasswordEvent);
		}
	}
		public event TNotifyEvent OnStartup
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			set_OnStartup(value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			if (get_OnStartup() == value) set_OnStartup(null as TNotifyEvent);
		}
	}

		[return:TComponentName()]
		protected internal string GetName()
		{
			return TComponentHelper.GetName(this);
		}

		[SpecialName]
		[return:TComponentName()]
		public string get_Name()
	{
		return GetName();
	}

		[SpecialName]
		public void set_Name([TComponentName()] string NewName)
	{
		SetName(NewName);
	}

		public bool stored_Name()
		{
			return TComponentHelper.stored_Name(this);
		}

		[return:Variant()]
		protected internal object GetTag()
		{
			return TComponentHelper.GetTag(this);
		}

		[Variant()]
		[Browsable(true)]
		public object Tag
	{
		[return:Variant()]
		get
		{
			return GetTag();
		}
		[param:Variant()]
		set
		{
			SetTag(value);
		}
	}

		protected internal void SetTag([Variant()] object Value)
		{
			TComponentHelper.SetTag(this, Value);
		}

		protected internal void ChangeName([TComponentName()] string NewName)
		{
			TComponentHelper.ChangeName(this, NewName);
		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TComponentHelper.DefineProperties(this, Filer);
		}

		void IPersistentHooks.DefineProperties(TFiler Filer)
		{ this.DefineProperties(Filer); }

		protected internal virtual void GetChildren(TGetChildProc Proc, Component Root)
		{
			TComponentHelper.GetChildren(this, Proc, Root);
		}

		void IComponentDesignHooks.GetChildren(TGetChildProc Proc, Component Root)
		{ this.GetChildren(Proc, Root); }

		protected internal virtual Component GetChildOwner()
		{
			return TComponentHelper.GetChildOwner(this);
		}

		Component IComponentDesignHooks.GetChildOwner()
		{ return this.GetChildOwner(); }

		protected internal virtual Component GetChildParent()
		{
			return TComponentHelper.GetChildParent(this);
		}

		Component IComponentDesignHooks.GetChildParent()
		{ return this.GetChildParent(); }

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return TComponentHelper.GetOwner(this);
		}

		MarshalByRefObject IPersistentHooks.GetOwner()
		{ return this.GetOwner(); }

		protected internal TComponentSite GetSiteObject()
		{
			return TComponentHelper.GetSiteObject(this);
		}

		protected internal void HandleDisposed(object Sender, EventArgs Args)
		{
			TComponentHelper.HandleDisposed(this, Sender, Args);
		}

		protected internal virtual void PaletteCreated()
		{
			TComponentHelper.PaletteCreated(this);
		}

		void IComponentDesignHooks.PaletteCreated()
		{ this.PaletteCreated(); }

		protected internal virtual void ReadState(TReader Reader)
		{
			TComponentHelper.ReadState(this, Reader);
		}

		void IComponentDesignHooks.ReadState(TReader Reader)
		{ this.ReadState(Reader); }

		protected internal void SetAncestor(bool Value)
		{
			TComponentHelper.SetAncestor(this, Value);
		}

		protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren)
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
		{ this.SetChildOrder(Child, Order); }

		protected internal virtual void Updating()
		{
			TComponentHelper.Updating(this);
		}

		void IComponentDesignHooks.Updating()
		{ this.Updating(); }

		protected internal virtual void Updated()
		{
			TComponentHelper.Updated(this);
		}

		void IComponentDesignHooks.Updated()
		{ this.Updated(); }

		protected internal virtual void ValidateRename(Component AComponent, string CurName, string NewName)
		{
			TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		}

		void IComponentDesignHooks.ValidateRename(Component AComponent, string CurName, string NewName)
		{ this.ValidateRename(AComponent, CurName, NewName); }

		protected internal virtual void ValidateContainer(Component AComponent)
		{
			TComponentHelper.ValidateContainer(this, AComponent);
		}

		void IComponentDesignHooks.ValidateContainer(Component AComponent)
		{ this.ValidateContainer(AComponent); }

		protected internal virtual void ValidateInsert(Component AComponent)
		{
			TComponentHelper.ValidateInsert(this, AComponent);
		}

		void IComponentDesignHooks.ValidateInsert(Component AComponent)
		{ this.ValidateInsert(AComponent); }

		protected internal virtual void WriteState(TWriter Writer)
		{
			TComponentHelper.WriteState(this, Writer);
		}

		void IComponentDesignHooks.WriteState(TWriter Writer)
		{ this.WriteState(Writer); }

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

		public virtual Component GetParentComponent()
		{
			return TComponentHelper.GetParentComponent(this);
		}

		public virtual string GetNamePath()
		{
			return TComponentHelper.GetNamePath(this);
		}

		public virtual bool HasParent()
		{
			return TComponentHelper.HasParent(this);
		}

		public void InsertComponent(Component AComponent)
		{
			TComponentHelper.InsertComponent(this, AComponent);
		}

		public void RemoveComponent(Component AComponent)
		{
			TComponentHelper.RemoveComponent(this, AComponent);
		}

		public virtual void SetParentComponent(Component Value)
		{
			TComponentHelper.SetParentComponent(this, Value);
		}

		public void SetSubComponent(bool IsSubComponent)
		{
			TComponentHelper.SetSubComponent(this, IsSubComponent);
		}

		public virtual bool UpdateAction(TBasicAction Action)
		{
			return TComponentHelper.UpdateAction(this, Action);
		}

		public bool IsImplementorOf([In()] object I)
		{
			return TComponentHelper.IsImplementorOf(this, I);
		}

		public bool ReferenceInterface([In()] object I, TOperation Operation)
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

		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}

		void IPersistentHooks.AssignTo(MarshalByRefObject Dest)
		{ this.AssignTo(Dest); }

		public virtual void Assign(MarshalByRefObject Source)
		{
			TPersistentHelper.Assign(this, Source);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return TPersistentHelper.GetRootDesigner(this);
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return:TAliasTypeAttribute(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(SessionClass Self)
		{
			return TObjectHelper.ClassName((ClassReference)Self);
		}

		public static bool ClassNameIs(SessionClass Self, string Name)
		{
			return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
		}

		[return:TAliasTypeAttribute(typeof(TClass))]
		public static ClassReference ClassParent(SessionClass Self)
		{
			return TObjectHelper.ClassParent((ClassReference)Self);
		}

		public static Type ClassInfo(SessionClass Self)
		{
			return TObjectHelper.ClassInfo((ClassReference)Self);
		}

		public static bool InheritsFrom(SessionClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
		}

		public static MemberInfo MethodAddress(SessionClass Self, string AName)
		{
			return TObjectHelper.MethodAddress((ClassReference)Self, AName);
		}

		public static string MethodName(SessionClass Self, MemberInfo ACode)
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

		static TSession()
		{ RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }

		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class SessionClass : ClassReference
{
		public SessionClass() : base()
		{ FInstanceTypeHandle = typeof(TSession).TypeHandle; }

		static SessionClass()
		{ Instance = new TSession.SessionClass();
		  RuntimeHelpers.RunClassConstructor(typeof(TSession).TypeHandle); }
		public virtual object CreateSession(Component AOwner)
		{
			return new TSession(AOwner);
		}

		protected internal virtual void UpdateRegistry(bool Register, [In()] string ClassID, [In()] string ProgID)
		{
			TComponentHelper.UpdateRegistry((ClassReference)this, Register, ClassID, ProgID);
		}
}
	}
}
