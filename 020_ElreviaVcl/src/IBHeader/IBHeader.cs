/*
 * Declares the client library's C entry points for platform invoke and the constants used in its
 * information requests. Every function is bound to the library named by GDS under an
 * underscore-prefixed name, with pointers, handles and strings carried as IntPtr so callers
 * marshal their own memory. Most calls return a status code and fill the status vector the caller
 * passes when they fail; the conversion and version helpers return nothing or a plain value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.IBExternals;

namespace Elrevia.Vcl.IBHeader
{
    /// <summary>
    /// The IBHeader unit: the client library's entry points and the constants of its parameter,
    /// information and descriptor blocks. The library is gds32.dll; under Mono the assembly's
    /// dllmap (Elrevia.Vcl.IB.dll.config) hands it to Firebird's libfbclient, which serves the same
    /// API. Status vectors, handles and buffers are passed as addresses.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// With no CallingConvention or CharSet on the imports, .NET's defaults apply: Winapi
        /// (stdcall on Windows, the platform default elsewhere) and ANSI, so the char argument of
        /// _BLOB_put marshals as one byte. Each entry point is bound at its first call, so a
        /// library without one fails only when that method runs, with EntryPointNotFoundException.
        /// </summary>
        const string GDS = "gds32.dll";

        /// <summary>
        /// Values for the version field of an XSQLDA, which tells the library which descriptor
        /// layout the caller built.
        /// </summary>
        public const short SQLDA_VERSION1 = 1;
        public const short SQLDA_VERSION2 = 2;
        /// <summary>
        /// Options of isc_dsql_free_statement: DSQL_close closes the open cursor but keeps the
        /// prepared statement for reuse, while DSQL_drop frees the statement handle itself.
        /// </summary>
        public const ushort DSQL_close = 1;
        public const ushort DSQL_drop = 2;

        // information items
        public const byte isc_info_end = 1;
        /// <summary>
        /// Items for isc_dsql_sql_info: the statement type, the plan text, and the records block
        /// whose sub-items are the four request counts below; replies end with isc_info_end.
        /// </summary>
        public const byte isc_info_sql_stmt_type = 21;
        public const byte isc_info_sql_get_plan = 22;
        public const byte isc_info_sql_records = 23;
        /// <summary>
        /// Sub-items inside an isc_info_sql_records reply, giving the rows the statement selected,
        /// inserted, updated and deleted.
        /// </summary>
        public const byte isc_info_req_select_count = 13;
        public const byte isc_info_req_insert_count = 14;
        public const byte isc_info_req_update_count = 15;
        public const byte isc_info_req_delete_count = 16;
        /// <summary>
        /// Item for isc_database_info that answers with the database's SQL dialect as a number.
        /// </summary>
        public const byte isc_info_db_sql_dialect = 62;

        static Unit()
        {
            // Forces the class constructor of the System unit to run before this type is first
            // used.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
        }

        /// <summary>
        /// db_handle points to the handle the library fills, which must hold zero before the call;
        /// the name and parameter buffer come with short lengths, so each is limited to 32767
        /// bytes.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_attach_database")] internal static extern int _isc_attach_database(IntPtr status_vector, short db_name_length, IntPtr db_name, IntPtr db_handle, short parm_buffer_length, IntPtr parm_buffer);
        [DllImport(GDS, EntryPoint = "isc_array_gen_sdl2")] internal static extern int _isc_array_gen_sdl2(IntPtr status_vector, IntPtr isc_array_desc, IntPtr isc_arg3, IntPtr isc_arg4, IntPtr isc_arg5);
        /// <summary>
        /// The slice functions copy part of an array column between the database and caller memory;
        /// array_id points to the array's 8-byte id and descriptor to an array descriptor that a
        /// lookup or set function filled.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_array_get_slice")] internal static extern int _isc_array_get_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr dest_array, int slice_length);
        [DllImport(GDS, EntryPoint = "isc_array_get_slice2")] internal static extern int _isc_array_get_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr dest_array, int slice_length);
        /// <summary>
        /// Lookup functions fill a descriptor from the system tables for the named table and
        /// column, while the set functions build one from the caller's values without asking the
        /// database; each has a 2 variant with the same parameters here.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_array_lookup_bounds")] internal static extern int _isc_array_lookup_bounds(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_lookup_bounds2")] internal static extern int _isc_array_lookup_bounds2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_lookup_desc")] internal static extern int _isc_array_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_lookup_desc2")] internal static extern int _isc_array_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_set_desc")] internal static extern int _isc_array_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_set_desc2")] internal static extern int _isc_array_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_array_put_slice")] internal static extern int _isc_array_put_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr source_array, IntPtr slice_length);
        [DllImport(GDS, EntryPoint = "isc_array_put_slice2")] internal static extern int _isc_array_put_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr source_array, IntPtr slice_length);
        /// <summary>
        /// Blob descriptor helpers: default_desc fills a descriptor with defaults, lookup_desc
        /// reads the column's settings from the database and writes its domain name to global, and
        /// set_desc builds one from the given sub type, character set and segment size.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_blob_default_desc")] internal static extern void _isc_blob_default_desc(IntPtr descriptor, IntPtr table_name, IntPtr column_name);
        [DllImport(GDS, EntryPoint = "isc_blob_default_desc2")] internal static extern void _isc_blob_default_desc2(IntPtr descriptor, IntPtr table_name, IntPtr column_name);
        /// <summary>
        /// Builds into bpb_buffer a blob parameter buffer for converting from one descriptor's sub
        /// type and character set to the other's; bpb_length points to the short that receives its
        /// length.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_blob_gen_bpb")] internal static extern int _isc_blob_gen_bpb(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor, ushort bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length);
        [DllImport(GDS, EntryPoint = "isc_blob_gen_bpb2")] internal static extern int _isc_blob_gen_bpb2(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor, ushort bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length);
        /// <summary>
        /// Asks for facts about an open blob such as its length; the reply uses the same item,
        /// two-byte length, value layout that isc_database_info returns.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_blob_info")] internal static extern int _isc_blob_info(IntPtr status_vector, IntPtr blob_handle, short item_list_buffer_length, IntPtr item_list_buffer, short result_buffer_length, IntPtr result_buffer);
        [DllImport(GDS, EntryPoint = "isc_blob_lookup_desc")] internal static extern int _isc_blob_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor, IntPtr global);
        [DllImport(GDS, EntryPoint = "isc_blob_lookup_desc2")] internal static extern int _isc_blob_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor, IntPtr global);
        [DllImport(GDS, EntryPoint = "isc_blob_set_desc")] internal static extern int _isc_blob_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, short subtype, short charset, short segment_size, IntPtr descriptor);
        [DllImport(GDS, EntryPoint = "isc_blob_set_desc2")] internal static extern int _isc_blob_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, short subtype, short charset, short segment_size, IntPtr descriptor);
        /// <summary>
        /// Cancel discards a blob being created; close finishes it and keeps what was written.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_cancel_blob")] internal static extern int _isc_cancel_blob(IntPtr status_vector, IntPtr blob_handle);
        /// <summary>
        /// Cancels a wait queued by isc_que_events; event_id points to the id that call returned.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_cancel_events")] internal static extern int _isc_cancel_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id);
        [DllImport(GDS, EntryPoint = "isc_close_blob")] internal static extern int _isc_close_blob(IntPtr status_vector, IntPtr blob_handle);
        /// <summary>
        /// Commit retaining commits but keeps the transaction handle open for further work; commit
        /// transaction ends it and clears the handle.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_commit_retaining")] internal static extern int _isc_commit_retaining(IntPtr status_vector, IntPtr tran_handle);
        [DllImport(GDS, EntryPoint = "isc_commit_transaction")] internal static extern int _isc_commit_transaction(IntPtr status_vector, IntPtr tran_handle);
        /// <summary>
        /// blob_handle must hold zero before the call; the library fills it and writes the new
        /// blob's id to blob_id.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_create_blob2")] internal static extern int _isc_create_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id, short bpb_length, IntPtr bpb_address);
        /// <summary>
        /// The buffer lengths are shorts, which is why TIBDatabaseInfo keeps its response buffer at
        /// 32000 bytes.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_database_info")] internal static extern int _isc_database_info(IntPtr status_vector, IntPtr db_handle, short item_list_buffer_length, IntPtr item_list_buffer, short result_buffer_length, IntPtr result_buffer);
        /// <summary>
        /// Date conversions between the engine's date formats and TCTimeStructure: decode functions
        /// fill the structure, encode functions read it. The timestamp pair takes the structure's
        /// address as IntPtr, so callers allocate or pin that memory themselves.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_decode_date")] internal static extern void _isc_decode_date(IntPtr ib_date, ref TCTimeStructure tm_date);
        [DllImport(GDS, EntryPoint = "isc_decode_sql_date")] internal static extern void _isc_decode_sql_date(IntPtr ib_date, ref TCTimeStructure tm_date);
        [DllImport(GDS, EntryPoint = "isc_decode_sql_time")] internal static extern void _isc_decode_sql_time(IntPtr ib_time, ref TCTimeStructure tm_date);
        [DllImport(GDS, EntryPoint = "isc_decode_timestamp")] internal static extern void _isc_decode_timestamp(IntPtr ib_timestamp, IntPtr tm_date);
        /// <summary>
        /// Detach closes the attachment; drop deletes the database and detaches as well.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_detach_database")] internal static extern int _isc_detach_database(IntPtr status_vector, IntPtr db_handle);
        [DllImport(GDS, EntryPoint = "isc_drop_database")] internal static extern int _isc_drop_database(IntPtr status_vector, IntPtr db_handle);
        /// <summary>
        /// Allocates a statement handle that the library frees on its own when the database is
        /// detached; stmt_handle must point to a zeroed handle.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_alloc_statement2")] internal static extern int _isc_dsql_alloc_statement2(IntPtr status_vector, IntPtr db_handle, IntPtr stmt_handle);
        /// <summary>
        /// Describe fills an output XSQLDA with the select list and describe_bind fills an input
        /// one with the parameters; when the XSQLDA has too few entries the library puts the count
        /// needed in its sqld field, and the caller reallocates and describes again.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_describe")] internal static extern int _isc_dsql_describe(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda);
        [DllImport(GDS, EntryPoint = "isc_dsql_describe_bind")] internal static extern int _isc_dsql_describe_bind(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda);
        /// <summary>
        /// execute2 also takes an output XSQLDA for statements that return a single row, such as
        /// EXECUTE PROCEDURE.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_execute")] internal static extern int _isc_dsql_execute(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda);
        [DllImport(GDS, EntryPoint = "isc_dsql_execute2")] internal static extern int _isc_dsql_execute2(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort dialect, IntPtr in_xsqlda, IntPtr out_xsqlda);
        /// <summary>
        /// Prepares and runs a statement in one call with no statement handle; a length of zero
        /// tells the library the text ends with a null byte.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_execute_immediate")] internal static extern int _isc_dsql_execute_immediate(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, ushort length, IntPtr statement, ushort dialect, IntPtr xsqlda);
        /// <summary>
        /// Returns 0 for each row fetched and 100 once no rows remain; any other value is an error.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_fetch")] internal static extern int _isc_dsql_fetch(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda);
        [DllImport(GDS, EntryPoint = "isc_dsql_free_statement")] internal static extern int _isc_dsql_free_statement(IntPtr status_vector, IntPtr stmt_handle, ushort options);
        /// <summary>
        /// Prepares the statement text on the given transaction and can describe its output into
        /// xsqlda in the same call.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_prepare")] internal static extern int _isc_dsql_prepare(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort length, IntPtr statement, ushort dialect, IntPtr xsqlda);
        /// <summary>
        /// Names the open cursor so that positioned updates and deletes can refer to it.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_dsql_set_cursor_name")] internal static extern int _isc_dsql_set_cursor_name(IntPtr status_vector, IntPtr stmt_handle, IntPtr cursor_name, ushort type);
        [DllImport(GDS, EntryPoint = "isc_dsql_sql_info")] internal static extern int _isc_dsql_sql_info(IntPtr status_vector, IntPtr stmt_handle, short item_length, IntPtr items, short buffer_length, IntPtr buffer);
        [DllImport(GDS, EntryPoint = "isc_encode_date")] internal static extern void _isc_encode_date(ref TCTimeStructure tm_date, IntPtr ib_date);
        [DllImport(GDS, EntryPoint = "isc_encode_sql_date")] internal static extern void _isc_encode_sql_date(ref TCTimeStructure tm_date, IntPtr ib_date);
        [DllImport(GDS, EntryPoint = "isc_encode_sql_time")] internal static extern void _isc_encode_sql_time(ref TCTimeStructure tm_date, IntPtr ib_time);
        [DllImport(GDS, EntryPoint = "isc_encode_timestamp")] internal static extern void _isc_encode_timestamp(IntPtr tm_date, IntPtr ib_timestamp);
        /// <summary>
        /// Fills the array at status_vector with how much each event's count grew, comparing
        /// event_buffer with the result buffer the callback received, and copies the result into
        /// event_buffer for the next wait.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_event_counts")] internal static extern void _isc_event_counts(IntPtr status_vector, short buffer_length, IntPtr event_buffer, IntPtr result_buffer);
        /// <summary>
        /// Frees memory the library allocated, such as event parameter blocks.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_free")] internal static extern int _isc_free(IntPtr isc_arg1);
        /// <summary>
        /// Reads one segment; actual_seg_length points to a ushort that receives the bytes read,
        /// which is less than a full segment when the buffer is shorter than it.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_get_segment")] internal static extern int _isc_get_segment(IntPtr status_vector, IntPtr blob_handle, IntPtr actual_seg_length, ushort seg_buffer_length, IntPtr seg_buffer);
        /// <summary>
        /// Takes the address of a pointer into the status vector; each call writes the next message
        /// into buffer, advances that pointer, and returns zero when no messages remain.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_interprete")] internal static extern int _isc_interprete(IntPtr buffer, IntPtr status_vector);
        [DllImport(GDS, EntryPoint = "isc_open_blob2")] internal static extern int _isc_open_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id, short bpb_length, IntPtr bpb_buffer);
        /// <summary>
        /// Prepare is the first phase of a two-phase commit; prepare2 also stores msg with the
        /// transaction.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_prepare_transaction")] internal static extern int _isc_prepare_transaction(IntPtr status_vector, IntPtr tran_handle);
        [DllImport(GDS, EntryPoint = "isc_prepare_transaction2")] internal static extern int _isc_prepare_transaction2(IntPtr status_vector, IntPtr tran_handle, short msg_length, IntPtr msg);
        [DllImport(GDS, EntryPoint = "isc_put_segment")] internal static extern int _isc_put_segment(IntPtr status_vector, IntPtr blob_handle, ushort seg_buffer_len, IntPtr seg_buffer);
        /// <summary>
        /// Queues an asynchronous wait for the events in event_buffer; the library calls
        /// event_function with event_function_arg later, so the managed delegate must stay
        /// referenced until the events fire or are cancelled, or the garbage collector may reclaim
        /// it.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_que_events")] internal static extern int _isc_que_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id, short length, IntPtr event_buffer, TISC_CALLBACK event_function, IntPtr event_function_arg);
        [DllImport(GDS, EntryPoint = "isc_release_savepoint")] internal static extern int _isc_release_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name);
        /// <summary>
        /// Rollback retaining undoes the work but keeps the transaction open; rollback transaction
        /// ends it.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_rollback_retaining")] internal static extern int _isc_rollback_retaining(IntPtr status_vector, IntPtr tran_handle);
        [DllImport(GDS, EntryPoint = "isc_rollback_savepoint")] internal static extern int _isc_rollback_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name, ushort Option);
        [DllImport(GDS, EntryPoint = "isc_rollback_transaction")] internal static extern int _isc_rollback_transaction(IntPtr status_vector, IntPtr tran_handle);
        /// <summary>
        /// Starts one transaction across db_handle_count databases; teb_vector_address points to an
        /// array of entries, each holding a database handle address, a parameter block length and
        /// that block's address.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_start_multiple")] internal static extern int _isc_start_multiple(IntPtr status_vector, IntPtr tran_handle, short db_handle_count, IntPtr teb_vector_address);
        [DllImport(GDS, EntryPoint = "isc_start_savepoint")] internal static extern int _isc_start_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name);
        /// <summary>
        /// Maps the status vector to an SQLCODE, which isc_sql_interprete turns into message text
        /// written to buffer, up to buffer_length bytes.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_sqlcode")] internal static extern int _isc_sqlcode(IntPtr status_vector);
        [DllImport(GDS, EntryPoint = "isc_sql_interprete")] internal static extern void _isc_sql_interprete(short sqlcode, IntPtr buffer, short buffer_length);
        /// <summary>
        /// Reads length bytes at buffer as a little-endian signed integer whatever the host's byte
        /// order; e.g. bytes 0, 16 with length 2 give 4096.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_vax_integer")] internal static extern int _isc_vax_integer(IntPtr buffer, short length);
        /// <summary>
        /// user_sec_data points to a user security structure naming the user and the fields to set.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_add_user")] internal static extern int _isc_add_user(IntPtr status_vector, IntPtr user_sec_data);
        [DllImport(GDS, EntryPoint = "isc_delete_user")] internal static extern int _isc_delete_user(IntPtr status_vector, IntPtr user_sec_data);
        [DllImport(GDS, EntryPoint = "isc_modify_user")] internal static extern int _isc_modify_user(IntPtr status_vector, IntPtr user_sec_data);
        /// <summary>
        /// Stream helpers on a blob stream: BLOB_put writes one character and BLOB_get reads the
        /// next one.
        /// </summary>
        [DllImport(GDS, EntryPoint = "BLOB_put")] internal static extern int _BLOB_put(char isc_arg1, IntPtr isc_arg2);
        [DllImport(GDS, EntryPoint = "BLOB_get")] internal static extern int _BLOB_get(IntPtr isc_arg1);
        /// <summary>
        /// Service manager calls: attach takes the service name and parameter buffer with their
        /// lengths and fills service_handle, query sends request items and reads the reply into the
        /// last buffer, and start begins a task described by its request buffer.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_service_attach")] internal static extern int _isc_service_attach(IntPtr status_vector, ushort isc_arg2, IntPtr isc_arg3, IntPtr service_handle, ushort isc_arg5, IntPtr isc_arg6);
        [DllImport(GDS, EntryPoint = "isc_service_detach")] internal static extern int _isc_service_detach(IntPtr status_vector, IntPtr service_handle);
        [DllImport(GDS, EntryPoint = "isc_service_query")] internal static extern int _isc_service_query(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle, ushort isc_arg4, IntPtr isc_arg5, ushort isc_arg6, IntPtr isc_arg7, ushort isc_arg8, IntPtr isc_arg9);
        [DllImport(GDS, EntryPoint = "isc_service_start")] internal static extern int _isc_service_start(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle, ushort isc_arg4, IntPtr isc_arg5);
        /// <summary>
        /// The client version text is written into buffer, which the caller must size; the major
        /// and minor numbers come back as plain ints.
        /// </summary>
        [DllImport(GDS, EntryPoint = "isc_get_client_version")] internal static extern void _isc_get_client_version(IntPtr buffer);
        [DllImport(GDS, EntryPoint = "isc_get_client_major_version")] internal static extern int _isc_get_client_major_version();
        [DllImport(GDS, EntryPoint = "isc_get_client_minor_version")] internal static extern int _isc_get_client_minor_version();
    }
}
