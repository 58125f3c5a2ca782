/*
 * Two classes are defined here. TIBOutputXML streams a TIBSQL result as XML: WriteXML fills a
 * Tib_xmlda header from its tag and flag fields, then calls the native XML fetch repeatedly into a
 * growing unmanaged buffer and copies each chunk to the target stream. TIBSQLMonitorHook turns
 * prepare, execute, fetch, connection, transaction, service and error events into text messages,
 * filtered by its own trace flags and the source object's flags. Every message goes through
 * WriteSQLData, which on first use sets up a named file mapping, a mutex and four named events
 * held in Unit's static fields, then hands the text to a shared writer thread. RegisterMonitor and
 * UnregisterMonitor add monitors to a shared reader thread and shut it down when the last monitor
 * leaves.
 */
namespace Elrevia.Vcl.IBSQL
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.IB;
	using Elrevia.Vcl.IBXConst;
	using Elrevia.Vcl.IBXMLHeader;

	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System;
	using System.Runtime.CompilerServices;
	using System.Reflection;

	public partial class TIBOutputXML
	{
		/// <summary>
		/// Tag texts are copied into new unmanaged ANSI strings on each WriteXML call; an empty
		/// headerTag selects a built-in XML declaration instead.
		/// </summary>
		internal
		string headerTag, databaseTag, tableTag, rowTag;
		/// <summary>
		/// Bits here are translated into the native header's xmlda_flags in WriteXML.
		/// </summary>
		internal
		TIBXMLFlags flags;
		/// <summary>
		/// Receives every XML chunk; it must be assigned before WriteXML runs.
		/// </summary>
		internal
		TStream stream;
		public void WriteXML(IBSQL.TIBSQL SQL)
		{
			// The header keeps the native fetch's progress between calls (for example
			// xmlda_more_data), so one instance is reused for the whole loop.
			Tib_xmlda xmlHeader = new Tib_xmlda();
			// The buffer starts at 1024 bytes and grows in 1024-byte steps; after two -2 results
			// it is 3072 bytes.
			int l, TempStringSize = 1024;
			IntPtr TempString = Marshal.AllocHGlobal(TempStringSize);
			try {
				xmlHeader.xmlda_status = 0;
				xmlHeader.xmlda_version = 1;
				// A non-empty headerTag is used as given; otherwise the header carries an XML
				// declaration followed by a comment line.
				if (Elrevia.Delphi.System.Unit.StringCompare(headerTag, "") != 0) xmlHeader.xmlda_header_tag = Marshal.StringToHGlobalAnsi(headerTag);
				else xmlHeader.xmlda_header_tag = Marshal.StringToHGlobalAnsi("<?xml version = \"1.0\"?>\n\r" + "<!-- XML from IB -->\n\r");
				xmlHeader.xmlda_database_tag = Marshal.StringToHGlobalAnsi(databaseTag);
				xmlHeader.xmlda_table_tag = Marshal.StringToHGlobalAnsi(tableTag);
				xmlHeader.xmlda_row_tag = Marshal.StringToHGlobalAnsi(rowTag);
				xmlHeader.xmlda_flags = 0;
				// Each TIBXMLFlags member maps to its own native bit (0x1, 0x2, 0x4), so the flags
				// combine freely.
				if ((flags & TIBXMLFlags.@xmlAttribute) != 0) xmlHeader.xmlda_flags |= 0x1;
				if ((flags & TIBXMLFlags.@xmlDisplayNull) != 0) xmlHeader.xmlda_flags |= 0x2;
				if ((flags & TIBXMLFlags.@xmlNoHeader) != 0) xmlHeader.xmlda_flags |= 0x4;
				xmlHeader.xmlda_file_name = Marshal.StringToHGlobalAnsi("");
				bool iDone = false;
				while (!iDone) {
					// The fetch writes into TempString at most TempStringSize bytes and reports
					// through its return value, which is passed through SQL.Call.
					l = SQL.Call(Elrevia.Vcl.IBXMLHeader.Unit._isc_dsql_xml_buffer_fetch(Elrevia.Vcl.IB.Unit.StatusVector(), SQL.Handle, TempString, TempStringSize,
						1, SQL.Current().AsXSQLDA, ref xmlHeader), false);
					// A result of -2 makes the loop grow the buffer and repeat the same fetch
					// without writing anything.
					if (l == -2) {
						TempStringSize += 1024;
						TempString = Marshal.ReAllocHGlobal(TempString, (IntPtr) TempStringSize);
					} else {
						if (l == -1) {
							// A result of -1 stops the export with a memory error, and the finally
							// block still frees every allocation.
							throw new EIBClientError(0, Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIBMemoryError"));
						}
						string xxx = Marshal.PtrToStringAnsi(TempString);
						// The byte count written is the length of the null-terminated string read
						// from the buffer, not the fetch's return value.
						l = xxx != null ? xxx.Length : 0x0;
						stream.WriteBuffer(Elrevia.Delphi.System.Unit.BytesOf(Marshal.PtrToStringAnsi(TempString)), l);
						// The loop ends only when the native side clears xmlda_more_data; each
						// pass before that appends one more chunk to the stream.
						iDone = (xmlHeader.xmlda_more_data == 0);
					}
				}
			} finally {
				// TempString may have been reallocated, so the current pointer is freed; tag
				// pointers left zero by an early exception are passed to FreeHGlobal as
				// IntPtr.Zero, which it ignores.
				Marshal.FreeHGlobal(TempString);
				Marshal.FreeHGlobal(xmlHeader.xmlda_header_tag);
				Marshal.FreeHGlobal(xmlHeader.xmlda_database_tag);
				Marshal.FreeHGlobal(xmlHeader.xmlda_table_tag);
				Marshal.FreeHGlobal(xmlHeader.xmlda_row_tag);
				Marshal.FreeHGlobal(xmlHeader.xmlda_file_name);
			}
		}
		
		[Browsable(false)]
		public string HeaderTag { get { return headerTag; } set { headerTag = value; } }
		[Browsable(false)]
		public string DatabaseTag { get { return databaseTag; } set { databaseTag = value; } }
		[Browsable(false)]
		public Elrevia.Vcl.Classes.TStream Stream { get { return stream; } set { stream = value; } }
		[Browsable(false)]
		public string TableTag { get { return tableTag; } set { tableTag = value; } }
		[Browsable(false)]
		public string RowTag { get { return rowTag; } set { rowTag = value; } }
		[Browsable(false)]
		public TIBXMLFlags Flags { get { return flags; } set { flags = value; } }
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasTypeAttribute(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(TIBOutputXML.MetaClass Self)
		{
			return TObjectHelper.ClassName((ClassReference) Self);
		}

		public static bool ClassNameIs(TIBOutputXML.MetaClass Self, [In]string Name)
		{
			return TObjectHelper.ClassNameIs((ClassReference) Self, Name);
		}

		[return: TAliasTypeAttribute(typeof(TClass))]
		public static ClassReference ClassParent(TIBOutputXML.MetaClass Self)
		{
			return TObjectHelper.ClassParent((ClassReference) Self);
		}

		public static System.Type ClassInfo(TIBOutputXML.MetaClass Self)
		{
			return TObjectHelper.ClassInfo((ClassReference) Self);
		}

		public static bool InheritsFrom(TIBOutputXML.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(TIBOutputXML.MetaClass Self, [In]string AName)
		{
			return TObjectHelper.MethodAddress((ClassReference) Self, AName);
		}

		public static string MethodName(TIBOutputXML.MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassReference) Self, ACode);
		}

		public object FieldAddress([In]string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Runs Unit's static constructor first, so unit-level state is ready before any member of
		/// this class is used.
		/// </summary>
		static TIBOutputXML() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
}

namespace Elrevia.Vcl.IBSQLMonitor
{
	using Elrevia.Delphi.System;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.IB;
	using Elrevia.Vcl.IBSQL;
	using Elrevia.Vcl.IBDatabase;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.Windows;
	using Elrevia.Vcl.IBXConst;
	using Elrevia.Vcl.IBCustomDataSet;
	using Elrevia.Vcl.IBUtils;
	using Elrevia.Vcl.IBServices;

	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using System;
	using System.Runtime.CompilerServices;
	using System.Reflection;

	internal partial class TIBSQLMonitorHook : IIBSQLMonitorHook, IDisposable
	{
		/// <summary>
		/// Defaults to every trace flag; a message is sent only when both this set and the source
		/// object's TraceFlags contain the matching flag.
		/// </summary>
		internal
		TTraceFlags traceFlags;
		/// <summary>
		/// When false, every event method returns without building a message.
		/// </summary>
		internal
		bool enabled;
		/// <summary>
		/// Set only after InitializeSharedMonitor succeeds; WriteSQLData, RegisterMonitor and
		/// Dispose all check it.
		/// </summary>
		internal
		bool initialized;
		internal unsafe
		void InitializeSharedMonitor()
		{
			// The mapping is 1024 bytes of page-file memory named by MonitorObjectNames[1]; its
			// handle is kept in Unit.ReadPosition.
			Unit.ReadPosition = Elrevia.Vcl.Windows.Unit.CreateFileMapping(-1, IntPtr.Zero, 4, 0, 1024, Unit.MonitorObjectNames[1]);
			// Error 183 means another process already created the mapping, so this branch opens
			// the existing mapping, mutex and events instead of creating them.
			if (Elrevia.Vcl.Windows.Unit.GetLastError() == 183) {
				Unit.ReadPosition = Elrevia.Vcl.Windows.Unit.OpenFileMapping(983071, (LongBool) 0, Unit.MonitorObjectNames[1]);
				if (Unit.ReadPosition == 0)
					Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotCreateSharedResource, new object[] { Elrevia.Vcl.Windows.Unit.GetLastError() });
				Unit.MutexHandle = Elrevia.Vcl.Windows.Unit.MapViewOfFile(Unit.ReadPosition, 983071, 0, 0, 0);
				if (Unit.MutexHandle == IntPtr.Zero)
					Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotCreateSharedResource, new object[] { Elrevia.Vcl.Windows.Unit.GetLastError() });
				// Counter slots are taken from the end of the 1024-byte view: offsets 1020, 1016
				// and 1012, then 1012 minus sizeof(TDateTime), then four bytes lower. Both
				// branches must compute the same layout.
				Unit.ReadFinishedEventHandle = Unit.MutexHandle + 1024 - 4;
				Unit.ReadEventHandle = Unit.ReadFinishedEventHandle - 4;
				Unit.WriteFinishedEventHandle = Unit.ReadEventHandle - 4;
				Unit.WriteEventHandle = Unit.WriteFinishedEventHandle - sizeof(TDateTime);
				Unit.SharedMemHandle = Unit.WriteEventHandle - 4;
				Unit.WritePosition = Elrevia.Vcl.Windows.Unit.OpenMutex(0x1F0001, (LongBool) 0, Unit.MonitorObjectNames[0]);
				// Events 2 through 5 are opened by name; each failure raises
				// ibxeCannotCreateSharedResource with the Windows error code.
				Unit.RecordCount = OpenProtectEvent(2);
				Unit.RecordSize = OpenProtectEvent(3);
				Unit.ErrorCode = OpenProtectEvent(4);
				Unit.RetryCount = OpenProtectEvent(5);
			}else{
				// create critical section and events right before they are needed
				Unit.WritePosition = Elrevia.Vcl.Windows.Unit.CreateMutex(IntPtr.Zero, (LongBool) 0, Unit.MonitorObjectNames[0]);
				// Only event 3 starts signaled; all four are manual-reset events.
				Unit.RecordCount = CreateProtectEvent(2, false);
				Unit.RecordSize = CreateProtectEvent(3, true);
				Unit.ErrorCode = CreateProtectEvent(4, false);
				Unit.RetryCount = CreateProtectEvent(5, false);

				// In this branch the mutex and events exist before the view is mapped and its
				// counters are set to zero.
				Unit.MutexHandle = Elrevia.Vcl.Windows.Unit.MapViewOfFile(Unit.ReadPosition, 983071, 0, 0, 0);
				
				Unit.ReadFinishedEventHandle = Unit.MutexHandle + 1024 - 4;
				Unit.ReadEventHandle = Unit.ReadFinishedEventHandle - 4;
				Unit.WriteFinishedEventHandle = Unit.ReadEventHandle - 4;
				Unit.WriteEventHandle = Unit.WriteFinishedEventHandle - sizeof(TDateTime);
				Unit.SharedMemHandle = Unit.WriteEventHandle - 4;
				// Only the process that created the mapping zeroes these slots, so a process that
				// joins later keeps the current counts.
				Marshal.WriteInt32(Unit.ReadFinishedEventHandle, 0 );
				Marshal.WriteInt32(Unit.ReadEventHandle, 0 );
				Marshal.WriteInt32(Unit.SharedMemHandle, 0);
			}

			// Negative counters are reset to zero in either branch before the hook is marked
			// initialized.
			if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) < 0) Marshal.WriteInt32(Unit.ReadFinishedEventHandle, 0);
			if (Marshal.ReadInt32(Unit.ReadEventHandle) < 0) Marshal.WriteInt32(Unit.ReadEventHandle, 0);

			initialized = true;
		}

		protected internal void WriteSQLData(string Text, TTraceFlag DataType)
		{
			// Setup happens on the first message; if it fails the hook disables itself and the
			// message is dropped.
			if (!initialized) {
				try {
					InitializeSharedMonitor();
				} catch (Exception) {
					Enabled = false;
					return;
				}
			}
			// The slot read here is the one GetMonitorCount returns, so text is built and queued
			// only while at least one monitor is counted.
			if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) != 0) {
				// The application title is added inside MonitorCriticalSection, so threads that
				// log at the same time take turns in this step.
				Elrevia.Vcl.Windows.Unit.EnterCriticalSection(ref Unit.MonitorCriticalSection);
				Text = "\r\n[Application: " + Elrevia.Vcl.Db.Unit.DBApplication.GetTitle() + "]" + "\r\n" + Text;
				Elrevia.Vcl.Windows.Unit.LeaveCriticalSection(ref Unit.MonitorCriticalSection);
				// The writer thread is created lazily and shared by all callers through
				// Unit.WriterThread.
				if (Unit.WriterThread == null) Unit.WriterThread = new TWriterThread();
				Unit.WriterThread.WriteSQLData(Text, DataType);
      }
		}

		public TIBSQLMonitorHook()
		{
			initialized = false;
			traceFlags = TTraceFlags.tfQPrepare | TTraceFlags.tfQExecute | TTraceFlags.tfQFetch | TTraceFlags.tfError | TTraceFlags.tfStmt | TTraceFlags.tfConnect | TTraceFlags.tfTransact | TTraceFlags.tfBlob | TTraceFlags.tfService | TTraceFlags.tfMisc;
			enabled = true;
		}

		/// <summary>
		/// Guards Dispose so that repeated calls release the handles only once.
		/// </summary>
		protected internal bool Disposed_;
		public virtual void Dispose()
		{
			if (!Disposed_) {
				// Handles exist only after a successful InitializeSharedMonitor, so an
				// uninitialized hook just marks itself disposed.
				if (initialized) {
					Elrevia.Vcl.Windows.Unit.UnmapViewOfFile(Unit.MutexHandle);
					Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.ReadPosition);
         	        				Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.RecordCount);
         	        				Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.RecordSize);
					Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.ErrorCode);
         	        				Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.RetryCount);
					Elrevia.Vcl.Windows.Unit.CloseHandle(Unit.WritePosition);
				}
				Disposed_ = true;
			}
		}

		/// <summary>
		/// If setup fails the monitor is disabled, but it is still added to the reader thread's
		/// list.
		/// </summary>
		public void RegisterMonitor(TIBCustomSQLMonitor SQLMonitor)
		{
			if (!initialized) {
				try {
					InitializeSharedMonitor();
				} catch (Exception) {
					SQLMonitor.Enabled = false;
				}
			}
			if (Unit.ReaderThread == null) Unit.ReaderThread = new TReaderThread();
			Unit.ReaderThread.AddMonitor(SQLMonitor);
		}
		public void UnregisterMonitor(TIBCustomSQLMonitor SQLMonitor)
		{
			// Removing the last monitor stops the reader thread, waits for it and frees it;
			// Unit.ReaderThread is left null, so the next RegisterMonitor creates a new one.
			Unit.ReaderThread.RemoveMonitor(SQLMonitor);
			if (((TList) Unit.ReaderThread.monitors).Count == 0) {
				Unit.ReaderThread.Terminate();
				bool NeedToTeminateWriterThread = false;
				if (Unit.WriterThread == null) {
					Unit.WriterThread = new TWriterThread();
					NeedToTeminateWriterThread = true;
				}
				// A single-space tfMisc message is sent before WaitFor. A writer thread created
				// only for this message is terminated afterwards.
				Unit.WriterThread.WriteSQLData(" ", TTraceFlag.tfMisc);
				Unit.ReaderThread.WaitFor();
				object _Obj_Temp;
				_Obj_Temp = Unit.ReaderThread;
				// FreeAndNil works on an object reference, so the thread goes through a temporary
				// and the cleared value is copied back.
				Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref _Obj_Temp);
				Unit.ReaderThread = _Obj_Temp as TReaderThread;
				if (NeedToTeminateWriterThread) Unit.WriterThread.Terminate();
			}
		}
		
		public void ReleaseMonitor(TIBCustomSQLMonitor Arg)
		{
			// The monitor's FSQLMonitorHandle is cast to int before the writer thread receives it.
			Unit.WriterThread.ReleaseMonitor((int) Arg.FSQLMonitorHandle);
		}
		
		/// <summary>
		/// Opens the named event MonitorObjectNames[Number] as an inheritable handle; a zero handle
		/// raises ibxeCannotCreateSharedResource, so the result is never zero.
		/// </summary>
		private static int OpenProtectEvent(int Number)
		{
			int TempEvent = Elrevia.Vcl.Windows.Unit.OpenEvent(0x1F0003, unchecked((LongBool) (-1)), Unit.MonitorObjectNames[Number]);
			if (TempEvent == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotCreateSharedResource, new object[] { Elrevia.Vcl.Windows.Unit.GetLastError() });
			return TempEvent;
		}

		/// <summary>
		/// Creates a manual-reset named event, initially signaled when Signaled is true; a zero
		/// handle raises ibxeCannotCreateSharedResource.
		/// </summary>
		private static int CreateProtectEvent(int Number, bool Signaled)
		{
			int TempEvent = Elrevia.Vcl.Windows.Unit.CreateEvent(IntPtr.Zero, unchecked((LongBool) (-1)), (LongBool) (Signaled? -1 : 0), Unit.MonitorObjectNames[Number]);
			if (TempEvent == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeCannotCreateSharedResource, new object[] { Elrevia.Vcl.Windows.Unit.GetLastError() });
			return TempEvent;
		}

		public virtual void SQLPrepare(IBSQL.TIBSQL qry)
		{
			// Both the hook's flags and the database's flags must contain tfQPrepare, or both must
			// contain tfStmt. For example, if the database allows only tfConnect, nothing is
			// logged here.
			if (enabled) if ((((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfQPrepare)) != 0 || (((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfStmt)) != 0){
				string Owner;
				// A query owned by a dataset is reported under the dataset's name, otherwise under
				// its own name.
				if (TComponentHelper.get_Owner(qry) is TIBCustomDataSet) Owner = ((TIBCustomDataSet) TComponentHelper.get_Owner(qry)).Name;
				else Owner = qry.Name;
				Owner = Owner + ": " + "[Prepare] " + qry.SQL.Text + "\r\n";
				// Reading the plan can throw; the exception is replaced by fixed text so the
				// prepare message is still sent.
				try{
					Owner = Owner + "  " + "Plan: " + qry.Plan;
				}catch(Exception){
					Owner = Owner + "  " + "Plan: Can't retrieve plan - too large";
				}
				WriteSQLData(Owner, TTraceFlag.tfQPrepare);
			}
		}
		
		public virtual void SQLExecute(IBSQL.TIBSQL qry)
		{
			if (enabled) if ((((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfQExecute)) != 0 || (((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfStmt)) != 0){
				string Owner;
				if (TComponentHelper.get_Owner(qry) is TIBCustomDataSet) Owner = ((TIBCustomDataSet) TComponentHelper.get_Owner(qry)).Name;
				else Owner = qry.Name;
				Owner = Owner + ": " + "[Execute] " + qry.SQL.Text;
				if (qry.Params.Count > 0) {
					int TempCounter, TempV;
					// Loops over indexes 0 to Count-1; with two parameters TempV becomes 2 and the
					// loop runs for 0 and 1.
					TempV = qry.Params.Count - 1;
					TempCounter = 0;
					if (TempV >= TempCounter) {
						TempV += 1;
						do {
							string TempString = "  " + qry.Params[TempCounter].Name + " = ";
							try{
								// A null parameter prints <NULL>, SQL type 520 prints <BLOB>, and
								// any other type prints AsString.
								if (qry.Params[TempCounter].IsNull) TempString = TempString + "<NULL>";
								else if (qry.Params[TempCounter].SQLType != 520) TempString = TempString + qry.Params[TempCounter].AsString; else TempString = TempString + "<BLOB>";
							}catch(Exception){
								// A parameter whose value cannot be read prints the
								// SCantPrintValue text in angle brackets, and the loop goes on to
								// the next one.
								TempString = TempString + "<" + Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SCantPrintValue") + ">";
							}
							Owner = Owner + "\r\n" + TempString;
							TempCounter += 1;
					   } while (!(TempCounter == TempV));
					}
				}
				WriteSQLData(Owner, TTraceFlag.tfQExecute);
			}
		}

		public virtual void SQLFetch(IBSQL.TIBSQL qry)
		{
			if (enabled) if ((((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfQFetch)) != 0 || (((int) traceFlags) & ((int) qry.Database.TraceFlags) & ((int) TTraceFlags.tfStmt)) != 0){
				string Owner;
				if (TComponentHelper.get_Owner(qry) is TIBCustomDataSet) Owner = ((TIBCustomDataSet) TComponentHelper.get_Owner(qry)).Name;
				else Owner = qry.Name;
				Owner = Owner + ": " + "[Fetch] " + qry.SQL.Text;
				// Once the query has reached Eof, a second line with the SEOFReached text is
				// added.
				if (qry.Eof) Owner = Owner + "\r\n" + "  " + Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SEOFReached");
				WriteSQLData(Owner, TTraceFlag.tfQFetch);
			}
		}

		public virtual void DBConnect(TIBDatabase db)
		{
			if (enabled && ((((int) traceFlags) & ((int) db.TraceFlags) & ((int) TTraceFlags.tfConnect)) != 0)) {
				string Text = db.Name + ": " + "[Connect]";
				WriteSQLData(Text, TTraceFlag.tfConnect);
			}
		}
		public virtual void DBDisconnect(TIBDatabase db)
		{
			if (enabled && ((((int) traceFlags) & ((int) db.TraceFlags) & ((int) TTraceFlags.tfConnect)) != 0)) {
				string Text = db.Name + ": " + "[Disconnect]";
				WriteSQLData(Text, TTraceFlag.tfConnect);
			}
		}
		public virtual void TRStart(TIBTransaction tr)
		{
			// Transaction flags come from DefaultDatabase, so a transaction without one is never
			// logged.
			if (enabled && tr.DefaultDatabase != null && ((((int) traceFlags) & ((int) tr.DefaultDatabase.TraceFlags) & ((int) TTraceFlags.tfTransact)) != 0)) {
				string Text = tr.Name + ": " + "[Start transaction]";
				WriteSQLData(Text, TTraceFlag.tfTransact);
			}
		}
		public virtual void TRCommit(TIBTransaction tr)
		{
			if (enabled && tr.DefaultDatabase != null && ((((int) traceFlags) & ((int) tr.DefaultDatabase.TraceFlags) & ((int) TTraceFlags.tfTransact)) != 0)) {
				string Text = tr.Name + ": " + "[Commit (Hard commit)]";
				WriteSQLData(Text, TTraceFlag.tfTransact);
			}
		}
		public virtual void TRCommitRetaining(TIBTransaction tr)
		{
			if (enabled && tr.DefaultDatabase != null && ((((int) traceFlags) & ((int) tr.DefaultDatabase.TraceFlags) & ((int) TTraceFlags.tfTransact)) != 0)) {
				string Text = tr.Name + ": " + "[Commit retaining (Soft commit)]";
				WriteSQLData(Text, TTraceFlag.tfTransact);
			}
		}
		public virtual void TRRollback(TIBTransaction tr)
		{
			if (enabled && tr.DefaultDatabase != null && ((((int) traceFlags) & ((int) tr.DefaultDatabase.TraceFlags) & ((int) TTraceFlags.tfTransact)) != 0)) {
				string Text = tr.Name + ": " + "[Rollback]";
				WriteSQLData(Text, TTraceFlag.tfTransact);
			}
		}
		public virtual void TRRollbackRetaining(TIBTransaction tr)
		{
			if (enabled && tr.DefaultDatabase != null && ((((int) traceFlags) & ((int) tr.DefaultDatabase.TraceFlags) & ((int) TTraceFlags.tfTransact)) != 0)) {
				string Text = tr.Name + ": " + "[Rollback retaining (Soft rollback)]";
				WriteSQLData(Text, TTraceFlag.tfTransact);
			}
		}
		
		public virtual void ServiceAttach(TIBCustomService service)
		{
			if (enabled && ((((int) traceFlags) & ((int) service.TraceFlags) & ((int) TTraceFlags.tfService)) != 0)) {
				string Text = service.Name + ": " + "[Attach]";
				WriteSQLData(Text, TTraceFlag.tfService);
			}
		}
		public virtual void ServiceDetach(TIBCustomService service)
		{
			if (enabled && ((((int) traceFlags) & ((int) service.TraceFlags) & ((int) TTraceFlags.tfService)) != 0)) {
				string Text = service.Name + ": " + "[Detach]";
				WriteSQLData(Text, TTraceFlag.tfService);
			}
		}
		public virtual void ServiceQuery(TIBCustomService service)
		{
			if (enabled && ((((int) traceFlags) & ((int) service.TraceFlags) & ((int) TTraceFlags.tfService)) != 0)) {
				string Text = service.Name + ": " + "[Query]";
				WriteSQLData(Text, TTraceFlag.tfService);
			}
		}
		public virtual void ServiceStart(TIBCustomService service)
		{
			if (enabled && ((((int) traceFlags) & ((int) service.TraceFlags) & ((int) TTraceFlags.tfService)) != 0)) {
				string Text = service.Name + ": " + "[Start]";
				WriteSQLData(Text, TTraceFlag.tfService);
			}
		}
		
		public void SendMisc(string Msg)		
		{
			// Misc messages depend only on enabled, not on any trace flag.
			if (enabled) WriteSQLData("[Misc] " + Msg, TTraceFlag.tfMisc);
		}
		public void SendError(string Msg, IBDatabase.TIBDatabase db)
		{
			// This overload requires tfError in both the hook's flags and the database's flags.
			if (enabled && ((((int) traceFlags) & ((int) db.TraceFlags) & ((int) TTraceFlags.tfError)) != 0)) WriteSQLData("[Error] " + Msg, TTraceFlag.tfError);
		}
		public void SendError(string Msg)		
		{
			// Without a database only the hook's own flags are checked.
			if (enabled && (((int) traceFlags) & ((int) TTraceFlags.tfError)) != 0) WriteSQLData("[Error] " + Msg, TTraceFlag.tfError);
		}
		public bool GetEnabled()		
		{
			return enabled;
		}
		public TTraceFlags GetTraceFlags()		
		{
			return traceFlags;
		}
		public int GetMonitorCount()		
		{
			// Reads the counter at the view's last four bytes, so it is valid only after
			// InitializeSharedMonitor.
			return Marshal.ReadInt32(Unit.ReadFinishedEventHandle);
		}
		public void SetEnabled(bool Value)		
		{
			if (enabled != Value) enabled = Value;
			// Disabling the hook also terminates the shared writer thread if one exists.
			if (!enabled && Unit.WriterThread != null) Unit.WriterThread.Terminate();
		}
		
		public void SetTraceFlags(TTraceFlags Value)		
		{
			traceFlags = Value;
		}
		
		public TTraceFlags TraceFlags
		{
			get { return this.GetTraceFlags(); }
			set { this.SetTraceFlags(value); }
		}
		public bool Enabled
		{
			get { return this.GetEnabled(); }
			set { this.SetEnabled(value); }
		}
		public void Free()
		{
			TObjectHelper.Free(this);
		}

		[return: TAliasTypeAttribute(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		public static string ClassName(TIBSQLMonitorHook.MetaClass Self)
		{
			return TObjectHelper.ClassName((ClassReference) Self);
		}

		public static bool ClassNameIs(TIBSQLMonitorHook.MetaClass Self, [In]string Name)
		{
			return TObjectHelper.ClassNameIs((ClassReference) Self, Name);
		}

		[return: TAliasTypeAttribute(typeof(TClass))]
		public static ClassReference ClassParent(TIBSQLMonitorHook.MetaClass Self)
		{
			return TObjectHelper.ClassParent((ClassReference) Self);
		}

		public static System.Type ClassInfo(TIBSQLMonitorHook.MetaClass Self)
		{
			return TObjectHelper.ClassInfo((ClassReference) Self);
		}

		public static bool InheritsFrom(TIBSQLMonitorHook.MetaClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom((ClassReference) Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(TIBSQLMonitorHook.MetaClass Self, [In]string AName)
		{
			return TObjectHelper.MethodAddress((ClassReference) Self, AName);
		}

		public static string MethodName(TIBSQLMonitorHook.MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassReference) Self, ACode);
		}

		public object FieldAddress([In]string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Forces Unit's static constructor so the shared handles and names exist before this class
		/// uses them.
		/// </summary>
		static TIBSQLMonitorHook() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
	}
}
