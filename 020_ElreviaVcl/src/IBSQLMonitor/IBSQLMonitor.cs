/*
 * Moves SQL trace messages through one shared memory block. TWriterThread queues traces and
 * release requests, then copies each trace into the block in chunks. Each TReaderThread copies
 * every chunk out and posts it to its registered monitors. Writer and readers hand off through the
 * mutex Unit.WritePosition, several events and two shared counters: the reader count at
 * Unit.ReadFinishedEventHandle and the count of readers inside a read at Unit.ReadEventHandle. The
 * later namespaces add a per-relation schema cache, data set record and field layouts, and a
 * master-detail data link.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;

namespace Elrevia.Vcl.IBSQLMonitor
{
    internal class TWriterThread : Elrevia.Vcl.Classes.TThread
    {
        /// <summary>
        /// Queue of pending TTraceObject and TReleaseObject items, handled head first by Execute.
        /// Other threads add to it only between Lock and Unlock.
        /// </summary>
        internal Elrevia.Vcl.Contnrs.TObjectList pendingTraces;

        /// <summary>
        /// Waits without a timeout, since uint.MaxValue is INFINITE, for the Windows mutex
        /// Unit.WritePosition. Windows mutexes count recursive ownership by the same thread, so
        /// every Lock needs its own Unlock.
        /// </summary>
        protected internal void Lock()
        {
            Elrevia.Vcl.Windows.Unit.WaitForSingleObject(Unit.WritePosition, uint.MaxValue);
        }

        protected internal void Unlock()
        {
            Elrevia.Vcl.Windows.Unit.ReleaseMutex(Unit.WritePosition);
        }

        protected internal void BeginWrite()
        {
            Lock();
        }

        /// <summary>
        /// Runs after a chunk is in the block and completes the handshake with BeginRead/EndRead.
        /// It then returns the mutex that BeginWrite took.
        /// </summary>
        protected internal void EndWrite()
        {
            // Phase one waits for Unit.ErrorCode, which BeginRead sets once all registered readers
            // have checked in. On each 500 ms timeout (258 is WAIT_TIMEOUT), the shared reader
            // count drops by one. The event is then set here when the checked-in count equals that
            // count minus one, or when the count is zero.
            while (Elrevia.Vcl.Windows.Unit.WaitForSingleObject(Unit.ErrorCode, 500) == 258)
            {
                if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) > 0)
                    Marshal.WriteInt32(Unit.ReadFinishedEventHandle, Marshal.ReadInt32(Unit.ReadFinishedEventHandle) - 1);
                if ((Marshal.ReadInt32(Unit.ReadEventHandle) == (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) - 1)) || (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) == 0))
                    Elrevia.Vcl.Windows.Unit.SetEvent(Unit.ErrorCode);
            }
            // Resetting RecordSize holds new readers at the start of BeginRead. Setting
            // RecordCount releases the readers already waiting there to copy the chunk.
            Elrevia.Vcl.Windows.Unit.ResetEvent(Unit.RecordSize);
            Elrevia.Vcl.Windows.Unit.ResetEvent(Unit.RetryCount);
            Elrevia.Vcl.Windows.Unit.SetEvent(Unit.RecordCount);
            // Phase two waits for RetryCount, which the last reader sets in EndRead. On each
            // timeout, the in-read count drops by one, and the event is set here once that count
            // reaches zero.
            while (Elrevia.Vcl.Windows.Unit.WaitForSingleObject(Unit.RetryCount, 500) == 258)
                if (Marshal.ReadInt32(Unit.ReadEventHandle) == 0)
                    Elrevia.Vcl.Windows.Unit.SetEvent(Unit.RetryCount);
                else
                {
                    Marshal.WriteInt32(Unit.ReadEventHandle, Marshal.ReadInt32(Unit.ReadEventHandle) - 1);
                    if (Marshal.ReadInt32(Unit.ReadEventHandle) == 0)
                        Elrevia.Vcl.Windows.Unit.SetEvent(Unit.RetryCount);
                }
            // Closes the chunk: readers can no longer pass RecordCount, and RecordSize lets them
            // begin waiting for the next chunk.
            Elrevia.Vcl.Windows.Unit.ResetEvent(Unit.RecordCount);
            Elrevia.Vcl.Windows.Unit.SetEvent(Unit.RecordSize);
            Unlock();
        }

        protected internal override void Execute()
        {
            // Runs while there are registered readers, and either the thread is still live or
            // queued items remain. Once stopping, this drains the queue before exiting.
            while (((!Terminated && (!Unit.Finalizing)) || ((TList)(pendingTraces)).Count != 0) && Marshal.ReadInt32(Unit.ReadFinishedEventHandle) != 0)
                if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) == 0)
                {
                    if (((TList)(pendingTraces)).Count != 0)
                    {
                        Lock();
                        ((TList)(pendingTraces)).Remove(((TList)(pendingTraces))[0]);
                        Unlock();
                    }
                    Elrevia.Vcl.SysUtils.Unit.Sleep(50);
                }
                else if (((TList)(pendingTraces)).Count != 0)
                    if (((TList)(pendingTraces))[0] is TReleaseObject)
                    {
                        // A release request posts message 45089 to its stored handle. Because the
                        // request sits in queue order, the post comes after every trace queued
                        // before it.
                        Elrevia.Vcl.Windows.Unit.PostMessage((uint)((TReleaseObject)(((TList)(pendingTraces))[0])).FHandle, 45089, 0, 0);
                        Lock();
                        ((TList)(pendingTraces)).Remove(((TList)(pendingTraces))[0]);
                        Unlock();
                    }
                    else
                        WriteToBuffer();
                else
                    Elrevia.Vcl.SysUtils.Unit.Sleep(50);
        }

        /// <summary>
        /// Writes the queue head to the shared block under the mutex. With no readers, the head is
        /// dropped unwritten. For example, with SharedMemorySize 1024 and a 2500-byte message, the
        /// chunks are 1023, 1023 and 454 bytes, and Len goes 2500, 1477, 454, -569.
        /// </summary>
        protected internal void WriteToBuffer()
        {
            byte[] Str;
            int Len;
            int Ofs;
            Lock();
            try
            {
                if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) == 0)
                    ((TList)(pendingTraces)).Remove(((TList)(pendingTraces))[0]);
                else
                {
                    Str = Elrevia.Delphi.System.Unit.BytesOf(((TTraceObject)(((TList)(pendingTraces))[0])).FMsg);
                    Ofs = 0;
                    Len = Str != null ? Str.Length : 0;
                    if (Len > 0)
                        do
                        {
                            BeginWrite();
                            try
                            {
                                // Layout shared with ReadSQLData: the data type byte widened to an
                                // int, the timestamp as the raw bits of a double, the chunk
                                // length, and then the text.
                                Marshal.WriteInt32(Unit.WriteFinishedEventHandle, (int)(byte)((TTraceObject)(((TList)(pendingTraces))[0])).FDataType);
                                Marshal.WriteInt64(Unit.WriteEventHandle, BitConverter.DoubleToInt64Bits((double)((TTraceObject)(((TList)(pendingTraces))[0])).FTimeStamp));
                                Marshal.WriteInt32(Unit.SharedMemHandle, Elrevia.Vcl.IBUtils.Unit.Min(Len, (Unit.SharedMemorySize - 1)));
                                Marshal.Copy(Str, Ofs, Unit.MutexHandle, Marshal.ReadInt32(Unit.SharedMemHandle));
                                // Each chunk holds at most SharedMemorySize - 1 bytes, so this
                                // zero terminator always fits inside the block.
                                Marshal.WriteByte(Unit.MutexHandle, Marshal.ReadInt32(Unit.SharedMemHandle), (byte)0);
                                Ofs = Ofs + (Unit.SharedMemorySize - 1);
                                Len = Len - (Unit.SharedMemorySize - 1);
                            }
                            finally
                            {
                                EndWrite();
                            }
                        } while (!(Len <= 0));
                    ((TList)(pendingTraces)).Remove(((TList)(pendingTraces))[0]);
                }
            }
            finally
            {
                Unlock();
            }
        }

        /// <summary>
        /// Created suspended so that pendingTraces exists before Execute first runs; Resume starts
        /// it only after that. FreeOnTerminate lets the thread free itself when Execute returns.
        /// </summary>
        public TWriterThread() : base(true)
        {
            pendingTraces = new Elrevia.Vcl.Contnrs.TObjectList(true);
            FreeOnTerminate = true;
            Resume();
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                ((TList)(pendingTraces)).Free();
                // Clears the shared Unit.WriterThread reference so it no longer points at this
                // destroyed thread.
                Unit.WriterThread = null;
                base.Destroy();
                Disposed_ = true;
            }
        }

        public void WriteSQLData(string Msg, TTraceFlag DataType)
        {
            // A trace is queued only while at least one reader is registered; otherwise it is
            // discarded at once.
            if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) != 0)
            {
                // The queue is changed under the writer's lock, as the writer thread takes its head
                // off.
                Lock();
                ((TList)(pendingTraces)).Add((object)(new TTraceObject(Msg, DataType)));
                Unlock();
            }
        }

        /// <summary>
        /// Queues a release request rather than posting directly, so HWnd receives its message only
        /// after earlier traces are written.
        /// </summary>
        public void ReleaseMonitor(int HWnd)
        {
            Lock();
            ((TList)(pendingTraces)).Add((object)(new TReleaseObject(HWnd)));
            Unlock();
        }
    }

    internal class TReleaseObject
    {
        /// <summary>
        /// Window handle that the writer posts message 45089 to when this item reaches the head of
        /// the queue.
        /// </summary>
        public int FHandle;

        public TReleaseObject(int Handle)
        {
            FHandle = Handle;
        }

        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
    }

    internal class TReaderThread : Elrevia.Vcl.Classes.TThread
    {
        /// <summary>
        /// Scratch trace that ReadSQLData refills on each pass. Execute copies it once per monitor
        /// before posting.
        /// </summary>
        internal TTraceObject currentTrace;
        internal Elrevia.Vcl.Contnrs.TObjectList monitors;

        /// <summary>
        /// Waits until RecordSize allows a new read, then increments the in-read count atomically.
        /// The reader whose increment makes that count equal the registered reader count sets
        /// ErrorCode for EndWrite. It then blocks on RecordCount until the writer has a chunk
        /// ready.
        /// </summary>
        protected internal unsafe void BeginRead()
        {
            Elrevia.Vcl.Windows.Unit.WaitForSingleObject(Unit.RecordSize, uint.MaxValue);
            if (System.Threading.Interlocked.Increment(ref *(int*)Unit.ReadEventHandle) == Marshal.ReadInt32(Unit.ReadFinishedEventHandle))
                Elrevia.Vcl.Windows.Unit.SetEvent(Unit.ErrorCode);
            Elrevia.Vcl.Windows.Unit.WaitForSingleObject(Unit.RecordCount, uint.MaxValue);
        }

        protected internal unsafe void EndRead()
        {
            // The last reader to leave clears ErrorCode and sets RetryCount, ending EndWrite's
            // second phase.
            if (System.Threading.Interlocked.Decrement(ref *(int*)Unit.ReadEventHandle) == 0)
            {
                Elrevia.Vcl.Windows.Unit.ResetEvent(Unit.ErrorCode);
                Elrevia.Vcl.Windows.Unit.SetEvent(Unit.RetryCount);
            }
        }

        protected internal void ReadSQLData()
        {
            // Cleared first, so an empty message remains if shutdown begins while waiting in
            // BeginRead.
            currentTrace.FMsg = "";
            BeginRead();
            if (!Unit.Finalizing)
                try
                {
                    // Reads exactly the stored chunk length as ANSI text, so the zero terminator
                    // the writer adds is not needed here.
                    currentTrace.FMsg = Marshal.PtrToStringAnsi(Unit.MutexHandle, Marshal.ReadInt32(Unit.SharedMemHandle));
                    currentTrace.FDataType = ((TTraceFlag)((byte)Marshal.ReadInt32(Unit.WriteFinishedEventHandle)));
                    currentTrace.FTimeStamp = ((Elrevia.Delphi.System.TDateTime)(BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Unit.WriteEventHandle))));
                }
                finally
                {
                    EndRead();
                }
        }

        protected internal override void Execute()
        {
            while (!Terminated && (!Unit.Finalizing))
            {
                ReadSQLData();
                // Empty messages are skipped, as is a single space with type tfMisc.
                if (!string.IsNullOrEmpty(currentTrace.FMsg))
                    if (currentTrace.FMsg != " " || currentTrace.FDataType != TTraceFlag.tfMisc)
                    {
                        int Last = ((TList)(monitors)).Count - 1;
                        for (int Ofs = 0; Ofs <= Last; Ofs++)
                        {
                            TTraceObject Trace = new TTraceObject(currentTrace);
                            // Each monitor gets its own unmanaged copy, whose pointer travels with
                            // message 1025. This method does not free the buffer.
                            IntPtr Buffer = Marshal.AllocHGlobal(Marshal.SizeOf((object)Trace));
                            Marshal.StructureToPtr((object)Trace, Buffer, false);
                            Elrevia.Vcl.Windows.Unit.PostMessage(((TIBCustomSQLMonitor)(((TList)(monitors))[Ofs])).Handle, 1025, 0, Buffer);
                        }
                    }
            }
        }

        public TReaderThread() : base(true)
        {
            currentTrace = new TTraceObject("", TTraceFlag.tfMisc);
            monitors = new Elrevia.Vcl.Contnrs.TObjectList(false);
            // Registers this reader in the shared count before Resume, so the writer sees it
            // before its first BeginRead.
            Marshal.WriteInt32(Unit.ReadFinishedEventHandle, Marshal.ReadInt32(Unit.ReadFinishedEventHandle) + 1);
            Resume();
        }

        public override void Destroy()
        {
            if (!Disposed_)
            {
                // Unregisters this reader. The guard keeps the shared count from going below zero.
                if (Marshal.ReadInt32(Unit.ReadFinishedEventHandle) > 0)
                    Marshal.WriteInt32(Unit.ReadFinishedEventHandle, Marshal.ReadInt32(Unit.ReadFinishedEventHandle) - 1);
                ((TList)(monitors)).Free();
                currentTrace.Free();
                base.Destroy();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Adds a monitor under Unit.MonitorCriticalSection. A monitor already in the list is not
        /// added again, so each trace is posted to it once.
        /// </summary>
        public void AddMonitor(TIBCustomSQLMonitor Arg)
        {
            Elrevia.Vcl.Windows.Unit.EnterCriticalSection(ref Unit.MonitorCriticalSection);
            if (((TList)(monitors)).IndexOf((object)Arg) < 0)
                ((TList)(monitors)).Add((object)Arg);
            Elrevia.Vcl.Windows.Unit.LeaveCriticalSection(ref Unit.MonitorCriticalSection);
        }

        public void RemoveMonitor(TIBCustomSQLMonitor Arg)
        {
            Elrevia.Vcl.Windows.Unit.EnterCriticalSection(ref Unit.MonitorCriticalSection);
            ((TList)(monitors)).Remove((object)Arg);
            Elrevia.Vcl.Windows.Unit.LeaveCriticalSection(ref Unit.MonitorCriticalSection);
        }
    }
}

namespace Elrevia.Vcl.IBDatabase
{
    public abstract class TIBSchema
    {
        public abstract void FreeNodes();
        public abstract bool Has_DEFAULT_VALUE(string Relation, string Field);
        public abstract bool Has_COMPUTED_BLR(string Relation, string Field);
        public abstract bool In_Key(string Relation, string Field);

        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
    }

    internal partial class TSchema : TIBSchema, IDisposable
    {
        /// <summary>
        /// Cache of relation names. Each entry's object is a TStringList of field names, and each
        /// of those entries holds a TFieldNode.
        /// </summary>
        internal Elrevia.Vcl.Classes.TStringList relationFields;
        protected internal bool Disposed_;

        public TSchema(TIBDatabase ADatabase)
        {
            relationFields = new Elrevia.Vcl.Classes.TStringList();
            fieldQuery = new Elrevia.Vcl.IBSQL.TIBSQL(ADatabase);
            fieldQuery.Transaction = ADatabase.InternalTransaction;
            // Returns only fields of the relation that have computed BLR or a default value,
            // either on the domain or on the relation field.
            fieldQuery.SQL.Text = "Select F.RDB$COMPUTED_BLR, F.RDB$DEFAULT_VALUE, R.RDB$DEFAULT_VALUE, R.RDB$FIELD_NAME from RDB$RELATION_FIELDS R, RDB$FIELDS F where R.RDB$RELATION_NAME = :RELATION and R.RDB$FIELD_SOURCE = F.RDB$FIELD_NAME and ((not F.RDB$COMPUTED_BLR is NULL) or      (not (F.RDB$DEFAULT_VALUE is NULL and R.RDB$DEFAULT_VALUE is NULL))) ";
            keyQuery = new Elrevia.Vcl.IBSQL.TIBSQL(ADatabase);
            keyQuery.Transaction = ADatabase.InternalTransaction;
            // Lists the fields of the relation's primary key in key position order.
            keyQuery.SQL.Text = "SELECT RDB$FIELD_NAME, RDB$FIELD_POSITION FROM RDB$RELATION_CONSTRAINTS RR JOIN RDB$INDEX_SEGMENTS RI ON      RR.RDB$INDEX_NAME = RI.RDB$INDEX_NAME WHERE RDB$RELATION_NAME = :relation_name AND       RDB$CONSTRAINT_TYPE = 'PRIMARY KEY ' ORDER BY RDB$FIELD_POSITION ";
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                // Runs before relationFields.Free because it reads the nested lists held as that
                // list's objects.
                FreeNodes();
                relationFields.Free();
                fieldQuery.Free();
                keyQuery.Free();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Frees every node and nested list, walking both levels from the last index down so
        /// deletions never shift an entry still to be visited. For example, with two relations,
        /// NIdx takes 1 and then 0, and the loop exits when the test sees 0.
        /// </summary>
        public override void FreeNodes()
        {
            int Idx, NIdx;
            Elrevia.Vcl.Classes.TStringList Fields;
            NIdx = relationFields.Count - 1;
            if (NIdx >= 0)
                do
                {
                    Fields = relationFields.get_Objects(NIdx) as Elrevia.Vcl.Classes.TStringList;
                    Idx = Fields.Count - 1;
                    if (Idx >= 0)
                        do
                        {
                            (Fields.get_Objects(Idx) as TFieldNode).Free();
                        } while (Idx-- != 0);
                    Fields.Free();
                    relationFields.Delete(NIdx);
                } while (NIdx-- != 0);
        }

        /// <summary>
        /// Answers from the cache when the relation is loaded. A field missing from a loaded
        /// relation yields false with no query. Only an unloaded relation goes to
        /// Load_Relation_Field. The other two lookups follow the same path.
        /// </summary>
        public override bool Has_DEFAULT_VALUE(string Relation, string Field)
        {
            int Idx;
            TFieldNode Node = null;
            Elrevia.Vcl.Classes.TStringList Fields;
            Idx = relationFields.IndexOf(Relation);
            if (Idx >= 0)
            {
                Fields = relationFields.get_Objects(Idx) as Elrevia.Vcl.Classes.TStringList;
                Idx = Fields.IndexOf(Field);
                if (Idx >= 0)
                    Node = Fields.get_Objects(Idx) as TFieldNode;
            }
            else
                Node = Load_Relation_Field(Relation, Field);
            return (Node != null) && Node.DEFAULT_VALUE;
        }

        public override bool Has_COMPUTED_BLR(string Relation, string Field)
        {
            int Idx;
            TFieldNode Node = null;
            Elrevia.Vcl.Classes.TStringList Fields;
            Idx = relationFields.IndexOf(Relation);
            if (Idx >= 0)
            {
                Fields = relationFields.get_Objects(Idx) as Elrevia.Vcl.Classes.TStringList;
                Idx = Fields.IndexOf(Field);
                if (Idx >= 0)
                    Node = Fields.get_Objects(Idx) as TFieldNode;
            }
            else
                Node = Load_Relation_Field(Relation, Field);
            return (Node != null) && Node.COMPUTED_BLR;
        }

        public override bool In_Key(string Relation, string Field)
        {
            int Idx;
            TFieldNode Node = null;
            Elrevia.Vcl.Classes.TStringList Fields;
            Idx = relationFields.IndexOf(Relation);
            if (Idx >= 0)
            {
                Fields = relationFields.get_Objects(Idx) as Elrevia.Vcl.Classes.TStringList;
                Idx = Fields.IndexOf(Field);
                if (Idx >= 0)
                    Node = Fields.get_Objects(Idx) as TFieldNode;
            }
            else
                Node = Load_Relation_Field(Relation, Field);
            return (Node != null) && Node.In_Key;
        }
    }

    internal class TFieldNode
    {
        public string FieldName;
        public bool COMPUTED_BLR;
        public bool DEFAULT_VALUE;
        public bool In_Key;

        public void Free()
        {
            Elrevia.Delphi.System.TObjectHelper.Free(this);
        }
    }
}

namespace Elrevia.Vcl.IBCustomDataSet
{
    /// <summary>
    /// Sequential layout packed at 8 keeps field order and padding fixed for code that reads
    /// records through raw buffers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TRecordData
    {
        public Elrevia.Vcl.Db.TBookmarkFlag rdBookmarkFlag;
        public short rdFieldCount;
        public int rdRecordNumber;
        public TCachedUpdateStatus rdCachedUpdateStatus;
        public Elrevia.Vcl.Db.TUpdateStatus rdUpdateStatus;
        public uint rdSavedOffset;
        public TIBDBKey rdDBKey;
        public IntPtr rdFields;

        /// <summary>
        /// A default struct holds a null DBKey array, so this must run before the key is marshaled
        /// or written.
        /// </summary>
        public void __Initialize__()
        {
            rdDBKey.__Initialize__();
        }

        /// <summary>
        /// Copying a struct copies only the array reference. This gives the copy its own key bytes,
        /// so later writes do not reach the source.
        /// </summary>
        public void CopyDBKey()
        {
            this.rdDBKey.CloneDBKey();
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TIBDBKey
    {
        /// <summary>
        /// Marshaled inline as exactly SizeConst (8) bytes; __Initialize__ allocates an array of
        /// that length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] DBKey;

        public void __Initialize__()
        {
            DBKey = new byte[8];
        }

        public void CloneDBKey()
        {
            DBKey = (byte[])DBKey.Clone();
        }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct TFieldData
    {
        public short fdDataType;
        public short fdDataScale;
        public bool fdNullable;
        public bool fdIsNull;
        public short fdDataSize;
        public short fdDataLength;
        public int fdDataOfs;
    }

    public class TIBDataLink : Elrevia.Vcl.Db.TDetailDataLink
    {
        internal TIBCustomDataSet dataSet;

        /// <summary>
        /// Reopens the detail data set when the master's active state changes, but only if the
        /// detail is itself open.
        /// </summary>
        protected internal override void ActiveChanged()
        {
            if (dataSet.Active)
                dataSet.ReopenOnMasterChange();
        }

        protected internal override void RecordChanged(Elrevia.Vcl.Db.TField Field)
        {
            // Only a call with no field reopens the detail; changes reported for a single field
            // are ignored.
            if (((object)Field == null) && dataSet.Active)
                dataSet.ReopenOnMasterChange();
        }

        protected internal override Elrevia.Vcl.Db.TDataSet GetDetailDataSet()
        {
            return dataSet;
        }

        /// <summary>
        /// Passes the master's browse-mode check on to the detail only while the detail is open.
        /// </summary>
        protected internal override void CheckBrowseMode()
        {
            if (dataSet.Active)
                dataSet.CheckBrowseMode();
        }

        public TIBDataLink(TIBCustomDataSet ADataSet)
        {
            dataSet = ADataSet;
        }

        /// <summary>
        /// Clears the data set's MasterLink before base disposal. The Disposed_ guard makes
        /// repeated calls do nothing.
        /// </summary>
        public override void Dispose()
        {
            if (!Disposed_)
            {
                dataSet.MasterLink = null;
                base.Dispose();
                Disposed_ = true;
            }
        }
    }
}
