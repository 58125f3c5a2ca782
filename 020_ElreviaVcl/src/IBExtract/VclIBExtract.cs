/*
 * Declares the shared types that the extraction, SQL, script, services, table and utility units
 * build on. Ordinal enums are paired with [Flags] set enums in which the member at ordinal n has
 * the value 1 << n. Small internal holder structs group values that are carried together.
 * Delegates describe native and event callbacks. Two interfaces set the contract for the
 * client-library wrapper (IGDSLibrary) and for the SQL monitor hook. None of these types holds
 * shared state or needs calls in a set order; the rules lie in the value mappings and the
 * signatures.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IniFiles;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBExternals;

namespace Elrevia.Vcl.IBExtract
{
    /// <summary>
    /// Has 15 members numbered 0 to 14, so it fits in a byte. An unassigned field of this type
    /// reads as eoDatabase, because that member is 0.
    /// </summary>
    public enum TExtractObjectTypes : byte
    {
        eoDatabase,
        eoDomain,
        eoTable,
        eoView,
        eoProcedure,
        eoFunction,
        eoGenerator,
        eoException,
        eoBLOBFilter,
        eoRole,
        eoTrigger,
        eoForeign,
        eoIndexes,
        eoChecks,
        eoData
    }

    /// <summary>
    /// Each member's ordinal picks its bit in TExtractTypes. For example, etGrant has ordinal 7, so
    /// its flag is 1 &lt;&lt; 7 = 128.
    /// </summary>
    public enum TExtractType : byte
    {
        etDomain,
        etTable,
        etRole,
        etTrigger,
        etForeign,
        etIndex,
        etData,
        etGrant,
        etCheck,
        etAlterProc
    }

    /// <summary>
    /// The underlying type is ushort because ten members need bits up to 1 &lt;&lt; 9 = 512, which
    /// a byte (maximum 255) cannot hold. A set such as {etTable, etGrant} is stored as 2 | 128 =
    /// 130.
    /// </summary>
    [TSetElementType(typeof(TExtractType))]
    [Flags]
    [Serializable]
    public enum TExtractTypes: ushort
    {
        etDomain = 1,
        etTable = 2,
        etRole = 4,
        etTrigger = 8,
        etForeign = 16,
        etIndex = 32,
        etData = 64,
        etGrant = 128,
        /// <summary>
        /// etCheck is the first value past the byte range: ordinal 8 gives 1 &lt;&lt; 8 = 256.
        /// </summary>
        etCheck = 256,
        etAlterProc = 512
    }

    /// <summary>
    /// LayoutKind.Auto lets the runtime order fields as it likes, and a struct with that layout
    /// cannot be marshaled to unmanaged code. This holder and the others like it are therefore for
    /// managed use only.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct FieldNameHolder
    {
        public string FieldName;
    }
}

namespace Elrevia.Vcl.IBHeader
{
    /// <summary>
    /// Takes no arguments and returns an int. No calling-convention attribute is set, unlike
    /// TISC_CALLBACK below.
    /// </summary>
    public delegate int TISC_BLOB_CTL_SOURCE_FUNCTION();

    /// <summary>
    /// A delegate of this type passed to isc_que_events must stay referenced from managed code for
    /// as long as the event is queued. Otherwise the garbage collector can reclaim it while native
    /// code still holds the callback. The library calls it with the argument given to
    /// isc_que_events, the length of the updated event buffer and that buffer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void TISC_CALLBACK(IntPtr user_data, ushort length, IntPtr updated);
}

namespace Elrevia.Vcl.IBInstallHeader
{
    /// <summary>
    /// FP_STATUS and FP_ERROR have the same parameter shape: an int code, a context pointer and a
    /// description pointer. Even so, C# treats them as distinct delegate types, so an instance of
    /// one cannot be assigned to the other without wrapping.
    /// </summary>
    public delegate int FP_STATUS(
		int Status,
		IntPtr UserContext,
		IntPtr ActionDescription);

    public delegate int FP_ERROR(
 		int IscCode,
 		IntPtr UserContext,
		IntPtr ActionDescription);
}

namespace Elrevia.Vcl.IBIntf
{
    /// <summary>
    /// Most entry points take a status_vector pointer first and return an int. Buffers and handles
    /// are passed as IntPtr, so callers must supply unmanaged addresses. Buffer lengths are Int16
    /// or UInt16, which caps a single buffer at 32767 or 65535 bytes depending on the method.
    /// </summary>
    public interface IGDSLibrary
    {
        /// <summary>
        /// Only TryIBLoad reports its outcome through a return value. LoadIBLibrary and
        /// CheckIBLoaded return nothing, so any failure from them cannot arrive as a result.
        /// </summary>
        void LoadIBLibrary();

        bool TryIBLoad();

        void CheckIBLoaded();

        Currency GetIBClientVersion();

        /// <summary>
        /// db_name_length is an Int16, so a database name longer than 32767 bytes cannot be
        /// described to this call.
        /// </summary>
        int isc_attach_database(IntPtr status_vector, System.Int16 db_name_length, IntPtr db_name,
      IntPtr db_handle, System.Int16 parm_buffer_length, IntPtr parm_buffer);

        int isc_array_gen_sdl2(IntPtr status_vector, IntPtr isc_array_desc, IntPtr isc_arg3, IntPtr isc_arg4, IntPtr isc_arg5);
        /// <summary>
        /// Apart from isc_array_gen_sdl2, which has no unsuffixed partner here, each array and blob
        /// method whose name ends in 2 has exactly the same parameter list as its unsuffixed form.
        /// </summary>
        int isc_array_get_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor,
                IntPtr dest_array, int slice_length);
        int isc_array_get_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor,
                IntPtr dest_array, int slice_length);
        int isc_array_lookup_bounds(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        int isc_array_lookup_bounds2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        int isc_array_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        int isc_array_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        int isc_array_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor);
        int isc_array_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor);
        int isc_array_put_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor,
                IntPtr source_array, IntPtr slice_length);
        int isc_array_put_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor,
                IntPtr source_array, IntPtr slice_length);

        void isc_blob_default_desc(IntPtr descriptor, IntPtr table_name, IntPtr column_name);
        void isc_blob_default_desc2(IntPtr descriptor, IntPtr table_name, IntPtr column_name);
        int isc_blob_gen_bpb(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor,
                System.UInt16 bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length);
        int isc_blob_gen_bpb2(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor,
                System.UInt16 bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length);
        /// <summary>
        /// Both the item list length and the result buffer length are signed 16-bit values, so each
        /// is limited to 32767 bytes.
        /// </summary>
        int isc_blob_info(IntPtr status_vector, IntPtr blob_handle, System.Int16 item_list_buffer_length, IntPtr item_list_buffer,
                System.Int16 result_buffer_length, IntPtr result_buffer);
        int isc_blob_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name,
               IntPtr descriptor, IntPtr @global);
        int isc_blob_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name,
               IntPtr descriptor, IntPtr @global);
        int isc_blob_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, System.Int16 subtype, System.Int16 charset,
               System.Int16 segment_size, IntPtr descriptor);
        int isc_blob_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, System.Int16 subtype, System.Int16 charset,
               System.Int16 segment_size, IntPtr descriptor);

        int isc_cancel_blob(IntPtr status_vector, IntPtr blob_handle);
        int isc_cancel_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id);
        int isc_close_blob(IntPtr status_vector, IntPtr blob_handle);
        int isc_commit_retaining(IntPtr status_vector, IntPtr tran_handle);
        int isc_commit_transaction(IntPtr status_vector, IntPtr tran_handle);
        int isc_create_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id,
                System.Int16 bpb_length, IntPtr bpb_address);
        int isc_database_info(IntPtr status_vector, IntPtr db_handle, System.Int16 item_list_buffer_length, IntPtr item_list_buffer,
                System.Int16 result_buffer_length, IntPtr result_buffer);

        /// <summary>
        /// The date and time decode and encode methods take TCTimeStructure by ref, so the runtime
        /// marshals the struct. The timestamp variants take a raw IntPtr instead, so for those the
        /// caller must prepare the memory.
        /// </summary>
        void isc_decode_date(IntPtr ib_date, ref TCTimeStructure tm_date);
        void isc_decode_sql_date(IntPtr ib_date, ref TCTimeStructure tm_date);
        void isc_decode_sql_time(IntPtr ib_time, ref TCTimeStructure tm_date);
        void isc_decode_timestamp(IntPtr ib_timestamp, IntPtr tm_date);
        int isc_detach_database(IntPtr status_vector, IntPtr db_handle);

        int isc_drop_database(IntPtr status_vector, IntPtr db_handle);
        int isc_dsql_alloc_statement2(IntPtr status_vector, IntPtr db_handle, IntPtr stmt_handle);
        int isc_dsql_describe(IntPtr status_vector, IntPtr stmt_handle, System.UInt16 dialect, IntPtr xsqlda);
        int isc_dsql_describe_bind(IntPtr status_vector, IntPtr stmt_handle, System.UInt16 dialect, IntPtr xsqlda);
        int isc_dsql_execute(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, System.UInt16 dialect,
                IntPtr xsqlda);
        /// <summary>
        /// isc_dsql_execute takes one descriptor. This variant takes separate input and output
        /// descriptors in a single call.
        /// </summary>
        int isc_dsql_execute2(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle,
                System.UInt16 dialect, IntPtr in_xsqlda, IntPtr out_xsqlda);
        int isc_dsql_execute_immediate(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle,
                System.UInt16 length, IntPtr statement, System.UInt16 dialect, IntPtr xsqlda);
        int isc_dsql_fetch(IntPtr status_vector, IntPtr stmt_handle, System.UInt16 dialect, IntPtr xsqlda);
        /// <summary>
        /// options is an unsigned 16-bit value passed straight through to the native call.
        /// </summary>
        int isc_dsql_free_statement(IntPtr status_vector, IntPtr stmt_handle, System.UInt16 options);
 										
        int isc_dsql_prepare(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, System.UInt16 length,
                IntPtr statement, System.UInt16 dialect, IntPtr xsqlda);
        int isc_dsql_set_cursor_name(IntPtr status_vector, IntPtr stmt_handle, IntPtr cursor_name, System.UInt16 _type);
        int isc_dsql_sql_info(IntPtr status_vector, IntPtr stmt_handle, System.Int16 item_length, IntPtr items,
                System.Int16 buffer_length, IntPtr buffer);

        void isc_encode_date(ref TCTimeStructure tm_date, IntPtr ib_date);
        void isc_encode_sql_date(ref TCTimeStructure tm_date, IntPtr ib_date);
        void isc_encode_sql_time(ref TCTimeStructure tm_date, IntPtr ib_time);
        void isc_encode_timestamp(IntPtr tm_date, IntPtr ib_timestamp);
        /// <summary>
        /// id_count is a separate argument from the params array, so nothing in the signature ties
        /// it to event_list.Length. With params, callers can pass event name pointers as a
        /// comma-separated list.
        /// </summary>
        int isc_event_block(IntPtr event_buffer, IntPtr result_buffer, System.UInt16 id_count,
            params IntPtr[] event_list);
        void isc_event_counts(IntPtr status_vector, System.Int16 buffer_length, IntPtr event_buffer,
                IntPtr result_buffer);

        int isc_free(IntPtr isc_arg1);
        int isc_get_segment(IntPtr status_vector, IntPtr blob_handle, IntPtr actual_seg_length, System.UInt16 seg_buffer_length,
                IntPtr seg_buffer);

        /// <summary>
        /// The buffer comes before the status vector here, the reverse of the usual
        /// status_vector-first order in this interface.
        /// </summary>
        int isc_interprete(IntPtr buffer, IntPtr status_vector);

        int isc_open_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id,
                System.Int16 bpb_length, IntPtr bpb_buffer);
        int isc_prepare_transaction2(IntPtr status_vector, IntPtr tran_handle, System.Int16 msg_length, IntPtr msg);
        int isc_put_segment(IntPtr status_vector, IntPtr blob_handle, System.UInt16 seg_buffer_len, IntPtr seg_buffer);
        int isc_que_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id, System.Int16 length, IntPtr event_buffer,
                TISC_CALLBACK event_function, IntPtr event_function_arg);
        int isc_release_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name);
        int isc_rollback_retaining(IntPtr status_vector, IntPtr tran_handle);
        int isc_rollback_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name, System.UInt16 Option);
        int isc_rollback_transaction(IntPtr status_vector, IntPtr tran_handle);
        int isc_start_multiple(IntPtr status_vector, IntPtr tran_handle, System.Int16 db_handle_count, IntPtr teb_vector_address);
        int isc_start_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name);

        int isc_sqlcode(IntPtr status_vector);
        /// <summary>
        /// isc_sqlcode returns an int, but this method takes the code as Int16. Passing one result
        /// to the other needs an explicit narrowing cast.
        /// </summary>
        void isc_sql_interprete(System.Int16 sqlcode, IntPtr buffer, short buffer_length);
        int isc_vax_integer(IntPtr buffer, System.Int16 length);
        int isc_add_user(IntPtr status_vector, IntPtr user_sec_data);
        int isc_delete_user(IntPtr status_vector, IntPtr user_sec_data);
        int isc_modify_user(IntPtr status_vector, IntPtr user_sec_data);

        int isc_prepare_transaction(IntPtr status_vector, IntPtr tran_handle);

        int BLOB_put(char isc_arg1, IntPtr isc_arg2);
        int BLOB_get(IntPtr isc_arg1);

        /// <summary>
        /// The second and fifth arguments are unsigned 16-bit lengths, placed just before the
        /// pointers that follow them.
        /// </summary>
        int isc_service_attach(IntPtr status_vector, System.UInt16 isc_arg2, IntPtr isc_arg3, IntPtr service_handle,
                System.UInt16 isc_arg5, IntPtr isc_arg6);
        int isc_service_detach(IntPtr status_vector, IntPtr service_handle);

        int isc_service_query(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle,
                System.UInt16 isc_arg4, IntPtr isc_arg5,
                System.UInt16 isc_arg6,
                IntPtr isc_arg7, System.UInt16 isc_arg8, IntPtr isc_arg9);

        int isc_service_start(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle,
                System.UInt16 isc_arg4, IntPtr isc_arg5);
                /// <summary>
                /// The version is available three ways: as text through the buffer, as separate
                /// major and minor ints below, and as a Currency from GetIBClientVersion.
                /// </summary>
                void isc_get_client_version(System.IntPtr buffer);
        int isc_get_client_major_version();
        int isc_get_client_minor_version();
    }

    /// <summary>
    /// A parameterless factory that returns an IGDSLibrary implementation, so the implementation
    /// can be chosen at the point of registration.
    /// </summary>
    public delegate IGDSLibrary TRegisterGDSLibrary();
}

namespace Elrevia.Vcl.IBQuery
{
    /// <summary>
    /// Wraps a single TFiler reference. The Auto layout keeps it off any marshaling path.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct FilerHolder
    {
        public TFiler Filer;
    }
}

namespace Elrevia.Vcl.IBSQL
{
    /// <summary>
    /// A one-field wrapper that lets a string be held and passed as a value type.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ValueHolder
    {
        public string Value;
    }

    /// <summary>
    /// SQLUnknown is 0, so a field that was never assigned reads as SQLUnknown, not as any real
    /// statement kind.
    /// </summary>
    public enum TIBSQLTypes : byte
    {
        SQLUnknown,
        SQLSelect,
        SQLInsert,
        SQLUpdate,
        SQLDelete,
        SQLDDL,
        SQLGetSegment,
        SQLPutSegment,
        SQLExecProcedure,
        SQLStartTransaction,
        SQLCommit,
        SQLRollback,
        SQLSelectForUpdate,
        SQLSetGenerator
    }

    public enum TIBXMLFlag : byte
    {
        xmlAttribute,
        xmlDisplayNull,
        xmlNoHeader
    }

    /// <summary>
    /// Flags follow 1 &lt;&lt; ordinal. For example, xmlAttribute together with xmlNoHeader is 1 |
    /// 4 = 5. There is no zero-named member, so the empty set prints as "0".
    /// </summary>
    [TSetElementType(typeof(TIBXMLFlag))]
    [Flags]
    [Serializable]
    public enum TIBXMLFlags : byte
    {
        xmlAttribute = 1,
        xmlDisplayNull = 2,
        xmlNoHeader = 4
    }

    /// <summary>
    /// Keeps the processed SQL text and an Int32 position together, so both can move as one value.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ProcessedSqlState
    {
        public string sProcessedSQL;
        public Int32 iSQLPos;
    }

    /// <summary>
    /// Pairs the decoded char with the number of bytes consumed to produce it.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct CharReadState
    {
        public char Character;
        public int BytesRead;
    }
}

namespace Elrevia.Vcl.IBSQLMonitor
{
    /// <summary>
    /// The hook receives connection, statement, transaction and service events, each with the
    /// object involved. SendError has two overloads, one of which also names the database.
    /// </summary>
    public interface IIBSQLMonitorHook
    {
        void DBConnect(TIBDatabase db);
        void DBDisconnect(TIBDatabase db);
        void SendMisc(string Msg);
        void SendError(string Msg, TIBDatabase db);
        void SendError(string Msg);
        int GetMonitorCount();
        /// <summary>
        /// RegisterMonitor, UnregisterMonitor and ReleaseMonitor each take a TIBCustomSQLMonitor,
        /// so monitors are tracked by reference.
        /// </summary>
        void RegisterMonitor(TIBCustomSQLMonitor SQLMonitor);
        void UnregisterMonitor(TIBCustomSQLMonitor SQLMonitor);
        void ReleaseMonitor(TIBCustomSQLMonitor Arg);
        void SQLPrepare(TIBSQL qry);
        void SQLExecute(TIBSQL qry);
        void SQLFetch(TIBSQL qry);
        void TRStart(TIBTransaction tr);
        void TRCommit(TIBTransaction tr);
        void TRCommitRetaining(TIBTransaction tr);
        void TRRollback(TIBTransaction tr);
        void TRRollbackRetaining(TIBTransaction tr);
        void ServiceAttach(Elrevia.Vcl.IBServices.TIBCustomService service);
        void ServiceDetach(Elrevia.Vcl.IBServices.TIBCustomService service);
        void ServiceQuery(Elrevia.Vcl.IBServices.TIBCustomService service);
        void ServiceStart(Elrevia.Vcl.IBServices.TIBCustomService service);
        /// <summary>
        /// Enabled and TraceFlags are read-write, so callers can change them through the interface
        /// itself.
        /// </summary>
        bool Enabled { get; set; }
        Elrevia.Vcl.IB.TTraceFlags TraceFlags { get; set; }
    }

    /// <summary>
    /// Delivers the event text together with the TDateTime of the event.
    /// </summary>
    public delegate void TSQLEvent(string EventText, TDateTime EventTime);
}

namespace Elrevia.Vcl.IBScript
{
    /// <summary>
    /// InQuote, InDouble, InComment and InSpecial are four independent bools, so the type itself
    /// does not stop more than one from being true at once. Result and Done are separate fields
    /// from NextWord and Index.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct ScriptParseState
    {
        public string NextWord;
        public int Index;
        public bool InQuote,
                    InDouble,
                    InComment,
                    InSpecial;
        public string Result;
        public bool Done;
    }

    /// <summary>
    /// Has 17 members numbered 0 to 16, which fits the byte base. An unset value reads as stmtDDL.
    /// </summary>
    public enum TIBParseKind : byte
    {
        stmtDDL, stmtDML, stmtSET, stmtCONNECT,
        stmtDrop, stmtCREATE, stmtINPUT, stmtUNK,
        stmtEMPTY, stmtTERM, stmtERR, stmtCOMMIT,
        stmtROLLBACK, stmtReconnect, stmtRollbackSavePoint,
        stmtReleaseSavePoint, stmtStartSavepoint

    }

    /// <summary>
    /// Ignore is passed by ref, so a handler's assignment is visible to the code that raised the
    /// event once the handler returns.
    /// </summary>
    public delegate void TIBSQLExecuteError(object Sender, string Error, string SQLText, int LineIndex, ref bool Ignore);
    public delegate void TIBSQLParseError(object Sender, string Error, string SQLText, int LineIndex);
    /// <summary>
    /// Receives the classified kind and the statement text, but no line index, unlike the two error
    /// delegates above.
    /// </summary>
    public delegate void TIBSQLParseStmt(object Sender, TIBParseKind AKind, string SQLText);
}

namespace Elrevia.Vcl.IBServices
{
    public enum TBackupOption : byte
    {
        IgnoreChecksums,
        IgnoreLimbo,
        MetadataOnly,
        NoGarbageCollection,
        OldMetadataDesc,
        NonTransportable,
        ConvertExtTables
    }

    /// <summary>
    /// For example, IgnoreChecksums together with MetadataOnly is 1 | 4 = 5, and Enum.ToString
    /// gives "IgnoreChecksums, MetadataOnly". Seven options use bits up to 64.
    /// </summary>
    [TSetElementType(typeof(TBackupOption))]
    [Flags]
    [Serializable]
    public enum TBackupOptions : byte
    {
        IgnoreChecksums = 1,
        IgnoreLimbo = 2,
        MetadataOnly = 4,
        NoGarbageCollection = 8,
        OldMetadataDesc = 16,
        NonTransportable = 32,
        ConvertExtTables = 64
    }

    /// <summary>
    /// Only two members. LicenseAdd is 0 and so is the default.
    /// </summary>
    public enum TLicensingAction : byte
    {
        LicenseAdd,
        LicenseRemove
    }

    /// <summary>
    /// ByLine is 0 and so is the default.
    /// </summary>
    public enum TOutputBufferOption : byte
    {
        ByLine,
        ByChunk
    }

    public enum TPropertyOption : byte
    {
        Database,
        License,
        LicenseMask,
        ConfigParameters,
        Version
    }

    /// <summary>
    /// Five options use bits 1 to 16. The full set is 31.
    /// </summary>
    [TSetElementType(typeof(TPropertyOption))]
    [Flags]
    [Serializable]
    public enum TPropertyOptions : byte
    {
        Database = 1,
        License = 2,
        LicenseMask = 4,
        ConfigParameters = 8,
        Version = 16
    }

    /// <summary>
    /// TCP is 0, so an unassigned protocol field reads as TCP.
    /// </summary>
    public enum TProtocol : byte
    {
        TCP,
        SPX,
        NamedPipe,
        Local
    }

    public enum TRestoreOption : byte
    {
        DeactivateIndexes,
        NoShadow,
        NoValidityCheck,
        OneRelationAtATime,
        Replace,
        CreateNewDB,
        UseAllSpace,
        ValidationCheck
    }

    [TSetElementType(typeof(TRestoreOption))]
    [Flags]
    [Serializable]
    public enum TRestoreOptions : byte
    {
        /// <summary>
        /// All eight bits of the byte are used. The full set is 255, and ValidationCheck takes the
        /// top bit, 128.
        /// </summary>
        DeactivateIndexes = 1,
        NoShadow = 2,
        NoValidityCheck = 4,
        OneRelationAtATime = 8,
        Replace = 16,
        CreateNewDB = 32,
        UseAllSpace = 64,
        ValidationCheck = 128
    }

    /// <summary>
    /// ActionAddUser is 0 and so is the default value.
    /// </summary>
    public enum TSecurityAction : byte
    {
        ActionAddUser,
        ActionDeleteUser,
        ActionModifyUser,
        ActionDisplayUser
    }

    public enum TSecurityModifyParam : byte
    {
        ModifyFirstName,
        ModifyMiddleName,
        ModifyLastName,
        ModifyUserId,
        ModifyGroupId,
        ModifyPassword
    }

    [TSetElementType(typeof(TSecurityModifyParam))]
    [Flags]
    [Serializable]
    public enum TSecurityModifyParams : byte
    {
        /// <summary>
        /// Six options use bits 1 to 32. For example, ModifyFirstName together with ModifyPassword
        /// is 1 | 32 = 33.
        /// </summary>
        ModifyFirstName = 1,
        ModifyMiddleName = 2,
        ModifyLastName = 4,
        ModifyUserId = 8,
        ModifyGroupId = 16,
        ModifyPassword = 32
    }

    /// <summary>
    /// Forced is 0, so an unset shutdown mode reads as Forced.
    /// </summary>
    public enum TShutdownMode : byte
    {
        Forced,
        DenyTransaction,
        DenyAttachment
    }

    public enum TStatOption : byte
    {
        DataPages,
        DbLog,
        HeaderPages,
        IndexPages,
        SystemRelations,
        RecordVersions,
        StatTables
    }

    /// <summary>
    /// Seven options use bits up to 64. DataPages together with IndexPages is 1 | 8 = 9.
    /// </summary>
    [TSetElementType(typeof(TStatOption))]
    [Flags]
    [Serializable]
    public enum TStatOptions : byte
    {
        DataPages = 1,
        DbLog = 2,
        HeaderPages = 4,
        IndexPages = 8,
        SystemRelations = 16,
        RecordVersions = 32,
        StatTables = 64
    }

    public enum TTransactionAction : byte
    {
        CommitAction,
        RollbackAction
    }

    /// <summary>
    /// Besides the two concrete advices, UnknownAdvise is a third value with ordinal 2.
    /// </summary>
    public enum TTransactionAdvise : byte
    {
        CommitAdvise,
        RollbackAdvise,
        UnknownAdvise
    }

    /// <summary>
    /// NoGlobalAction is the last member (3), so the default value is CommitGlobal, not
    /// NoGlobalAction.
    /// </summary>
    public enum TTransactionGlobalAction : byte
    {
        CommitGlobal,
        RollbackGlobal,
        RecoverTwoPhaseGlobal,
        NoGlobalAction
    }

    /// <summary>
    /// LimboState is 0, so a value that was never assigned reads as LimboState.
    /// </summary>
    public enum TTransactionState : byte
    {
        LimboState,
        CommitState,
        RollbackState,
        UnknownState
    }

    public enum TValidateOption : byte
    {
        LimboTransactions,
        CheckDB,
        IgnoreChecksum,
        KillShadows,
        MendDB,
        SweepDB,
        ValidateDB,
        ValidateFull
    }

    /// <summary>
    /// Like TRestoreOptions, it fills the whole byte: LimboTransactions is 1, ValidateFull is 128,
    /// and the full set is 255.
    /// </summary>
    [TSetElementType(typeof(TValidateOption))]
    [Flags]
    [Serializable]
    public enum TValidateOptions : byte
    {
        LimboTransactions = 1,
        CheckDB = 2,
        IgnoreChecksum = 4,
        KillShadows = 8,
        MendDB = 16,
        SweepDB = 32,
        ValidateDB = 64,
        ValidateFull = 128
    }
}

namespace Elrevia.Vcl.IBStoredProc
{
    [StructLayout(LayoutKind.Auto)]
    internal struct StoredProcFilerHolder
    {
        public TFiler Filer;
    }
}

namespace Elrevia.Vcl.IBTable
{
    public enum TIBTableType : byte
    {
        ttSystem,
        ttView
    }

    /// <summary>
    /// Two flags, 1 and 2. Both together are stored as 3.
    /// </summary>
    [TSetElementType(typeof(TIBTableType))]
    [Flags]
    [Serializable]
    public enum TIBTableTypes : byte
    {
        ttSystem = 1,
        ttView = 2
    }

    /// <summary>
    /// Groups five related field-list strings so they travel as one value. Each starts as null
    /// until assigned.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct TableFieldLists
    {
        public string InsertFieldList;
        public string InsertParamList;
        public string UpdateFieldList;
        public string WhereAllFieldList;
        public string WherePrimaryFieldList;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct FieldListHolder
    {
        public string FieldList;
    }

    /// <summary>
    /// A one-field wrapper around a name string, laid out for managed use only.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct NameHolder
    {
        public string Name;
    }
}

namespace Elrevia.Vcl.IBUtils
{
    /// <summary>
    /// Bundles the SQL text with its TParams, a Native flag and an Int32 dialect, so a query
    /// request can be passed as a single value.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct QueryRequest
    {
        public TParams Params;
        public bool Native;
        public Int32 Dialect;
        public string SQL;
    }
}
