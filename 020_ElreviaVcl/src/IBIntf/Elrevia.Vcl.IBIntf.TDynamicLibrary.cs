/*
 * Probes the InterBase client library on disk to record whether it loads and which client version
 * it reports, then exposes the client API as instance methods that mostly forward their arguments
 * unchanged to the matching entry points in IBHeader. LoadIBLibrary writes the shared IBIntf state
 * (ClientVersion, IsInitialized, IsStarted). TryIBLoad and CheckIBLoaded run that probe on demand,
 * and GetIBClientVersion reads its result after the check. Many forwarders compare ClientVersion
 * against 6, 7 or 7.1 before calling and raise a feature error otherwise, so those gates pass only
 * after a successful probe has set the version. The object-style members delegate to
 * TObjectHelper.
 */
namespace Elrevia.Vcl.IBIntf
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl;
    using Elrevia.Vcl.IB;
    using Elrevia.Vcl.IBExternals;
    using Elrevia.Vcl.IBHeader;
    using Elrevia.Vcl.IBXConst;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    internal partial class TDynamicLibrary : IGDSLibrary
    {
        /// <summary>
        /// Rebuilds the shared load state on every call. Both libraries are loaded only to probe
        /// them and are released again at once, so this class keeps no library handle.
        /// </summary>
        public void LoadIBLibrary()
        {
            // Cleared before probing so that a version from an earlier call cannot survive a
            // failed reload. After a failure it stays 0, and every version gate below then
            // refuses.
            Elrevia.Vcl.IBIntf.Unit.ClientVersion = 0m;
            int libraryHandle = Elrevia.Vcl.Windows.Unit.LoadLibrary("gds32.dll");
            // Handles above 0x20 (32) count as loaded. Zero or any smaller value is taken as
            // failure and clears IsInitialized in the else branch.
            if (libraryHandle > 0x20)
            {
                Elrevia.Vcl.IBIntf.Unit.IsInitialized = true;
                // The version functions are called only when the library exports
                // isc_get_client_version. A client without that export falls through to the export
                // probe further down.
                if (Elrevia.Vcl.Windows.Unit.GetProcAddress(libraryHandle, "isc_get_client_version") != IntPtr.Zero)
                {
                    // Calls the IBHeader entry points directly rather than this class's version
                    // wrappers, because those wrappers are gated at 7 and would throw while
                    // ClientVersion is still 0. The minor number becomes the first decimal: major
                    // 7 and minor 1 give 7 + 1/10.0 = 7.1, which passes the 7.1 savepoint gates.
                    // Major 7 and minor 0 give 7.0, which passes only the 7.0 gates.
                    double version = Elrevia.Vcl.IBHeader.Unit._isc_get_client_major_version() + (Elrevia.Vcl.IBHeader.Unit._isc_get_client_minor_version() / 10.0);
                    // A non-finite result is rejected with OverflowException before the conversion
                    // to Currency is attempted.
                    if (double.IsNaN(version) || double.IsInfinity(version))
                    {
                        throw new OverflowException();
                    }
                    Elrevia.Vcl.IBIntf.Unit.ClientVersion = (Currency)version;
                }
                // Still 0 when the version export is missing, or when the export reported major 0
                // and minor 0. In either case the version is inferred from which exports exist.
                if (Elrevia.Vcl.IBIntf.Unit.ClientVersion == 0m)
                {
                    // An isc_rollback_retaining export classes the client as version 6. Without it
                    // the client is classed as 5, which fails every gate in this class, including
                    // the 6.0 ones.
                    if (Elrevia.Vcl.Windows.Unit.GetProcAddress(libraryHandle, "isc_rollback_retaining") != IntPtr.Zero)
                    {
                        Elrevia.Vcl.IBIntf.Unit.ClientVersion = 6m;
                    }
                    else
                    {
                        Elrevia.Vcl.IBIntf.Unit.ClientVersion = 5m;
                    }
                }
                // The handle was needed only for the export lookups, so it is freed before the
                // second library is probed.
                Elrevia.Vcl.Windows.Unit.FreeLibrary(libraryHandle);
            }
            else
            {
                // ClientVersion keeps the 0 set above, so after a failed load every version-gated
                // forwarder raises its feature error instead of calling the client.
                Elrevia.Vcl.IBIntf.Unit.IsInitialized = false;
            }
            // Probed independently of gds32.dll with the same above-32 test. Its outcome sets only
            // IsStarted and does not touch IsInitialized or ClientVersion.
            libraryHandle = Elrevia.Vcl.Windows.Unit.LoadLibrary("ibxml.dll");
            if (libraryHandle > 0x20)
            {
                Elrevia.Vcl.IBIntf.Unit.IsStarted = true;
                Elrevia.Vcl.Windows.Unit.FreeLibrary(libraryHandle);
            }
            else
            {
                Elrevia.Vcl.IBIntf.Unit.IsStarted = false;
            }
        }

        /// <summary>
        /// Runs the probe only while IsInitialized is false. A successful load is therefore done
        /// once and reused, while a failed one is retried on each call. The method returns the flag
        /// as the probe left it.
        /// </summary>
        public bool TryIBLoad()
        {
            if (!Elrevia.Vcl.IBIntf.Unit.IsInitialized)
            {
                LoadIBLibrary();
            }
            return Elrevia.Vcl.IBIntf.Unit.IsInitialized;
        }

        /// <summary>
        /// Turns a failed load into an ibxeInterBaseMissing error through IBError, passing a single
        /// null format argument.
        /// </summary>
        public void CheckIBLoaded()
        {
            if (!TryIBLoad())
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeInterBaseMissing, new object[] { null });
            }
        }

        /// <summary>
        /// Runs CheckIBLoaded first, which probes the library when needed, so the value read here
        /// comes from a completed LoadIBLibrary call.
        /// </summary>
        public Currency GetIBClientVersion()
        {
            CheckIBLoaded();
            return Elrevia.Vcl.IBIntf.Unit.ClientVersion;
        }

        /// <summary>
        /// A plain forwarder. Like the other ungated members, it passes every pointer and length
        /// through unchanged and returns the client's status code. It allocates and frees nothing
        /// itself, so the caller owns status_vector and the name and parameter buffers and must
        /// keep them valid for the call.
        /// </summary>
        public int isc_attach_database(IntPtr status_vector, short db_name_length, IntPtr db_name, IntPtr db_handle, short parm_buffer_length, IntPtr parm_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_attach_database(status_vector, db_name_length, db_name, db_handle, parm_buffer_length, parm_buffer);
        }

        /// <summary>
        /// A 7.0-gated call: below 7, for example 6 from the export probe or 0 after a failed load,
        /// it throws EIBClientError instead of calling IBHeader. These gates read ClientVersion
        /// directly and do not call CheckIBLoaded, so LoadIBLibrary must have run before them.
        /// </summary>
        public int isc_array_gen_sdl2(IntPtr status_vector, IntPtr isc_array_desc, IntPtr isc_arg3, IntPtr isc_arg4, IntPtr isc_arg5)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_gen_sdl2(status_vector, isc_array_desc, isc_arg3, isc_arg4, isc_arg5);
            }
            // Format builds the message from the text returned for the SIB70feature key, with the
            // function name as its only argument.
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_gen_sdl2" }));
        }

        /// <summary>
        /// The ungated counterpart of isc_array_get_slice2. It calls IBHeader whatever version was
        /// detected, including 0.
        /// </summary>
        public int isc_array_get_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr dest_array, int slice_length)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_array_get_slice(status_vector, db_handle, trans_handle, array_id, descriptor, dest_array, slice_length);
        }

        /// <summary>
        /// Same 7.0 gate and error as isc_array_gen_sdl2. Only the entry point and the name placed
        /// in the message differ.
        /// </summary>
        public int isc_array_get_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr dest_array, int slice_length)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_get_slice2(status_vector, db_handle, trans_handle, array_id, descriptor, dest_array, slice_length);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_get_slice2" }));
        }

        public int isc_array_lookup_bounds(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_array_lookup_bounds(status_vector, db_handle, trans_handle, table_name, column_name, descriptor);
        }

        /// <summary>
        /// The lookup_bounds and lookup_desc pairs differ only in the 7.0 gate on the 2 variant. In
        /// both, the descriptor memory belongs to the caller.
        /// </summary>
        public int isc_array_lookup_bounds2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_lookup_bounds2(status_vector, db_handle, trans_handle, table_name, column_name, descriptor);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_lookup_bounds2" }));
        }

        public int isc_array_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_array_lookup_desc(status_vector, db_handle, trans_handle, table_name, column_name, descriptor);
        }

        public int isc_array_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_lookup_desc2(status_vector, db_handle, trans_handle, table_name, column_name, descriptor);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_lookup_desc2 " }));
        }

        /// <summary>
        /// sql_dtype, sql_length and sql_dimensions are passed as pointers, not values, so the
        /// caller supplies memory holding each of them.
        /// </summary>
        public int isc_array_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_array_set_desc(status_vector, table_name, column_name, sql_dtype, sql_length, sql_dimensions, descriptor);
        }

        public int isc_array_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, IntPtr sql_dtype, IntPtr sql_length, IntPtr sql_dimensions, IntPtr descriptor)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_set_desc2(status_vector, table_name, column_name, sql_dtype, sql_length, sql_dimensions, descriptor);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_set_desc2 " }));
        }

        /// <summary>
        /// slice_length is a pointer here, unlike the int slice_length of isc_array_get_slice, so
        /// the caller passes the address of the length.
        /// </summary>
        public int isc_array_put_slice(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr source_array, IntPtr slice_length)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_array_put_slice(status_vector, db_handle, trans_handle, array_id, descriptor, source_array, slice_length);
        }

        public int isc_array_put_slice2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr array_id, IntPtr descriptor, IntPtr source_array, IntPtr slice_length)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_array_put_slice2(status_vector, db_handle, trans_handle, array_id, descriptor, source_array, slice_length);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_array_put_slice2 " }));
        }

        /// <summary>
        /// This call returns nothing, so no status code comes back from it. The 2 variant below
        /// adds only the 7.0 gate.
        /// </summary>
        public void isc_blob_default_desc(IntPtr descriptor, IntPtr table_name, IntPtr column_name)
        {
            Elrevia.Vcl.IBHeader.Unit._isc_blob_default_desc(descriptor, table_name, column_name);
        }

        /// <summary>
        /// Written with an else branch because there is no value to return. Below 7.0 it throws the
        /// same SIB70feature error as the int-returning gates.
        /// </summary>
        public void isc_blob_default_desc2(IntPtr descriptor, IntPtr table_name, IntPtr column_name)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_blob_default_desc2(descriptor, table_name, column_name);
            }
            else
            {
                throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_blob_default_desc2 " }));
            }
        }

        /// <summary>
        /// bpb_buffer_length is a 16-bit value passed by value, while bpb_length is a pointer, so
        /// the caller supplies memory for that length.
        /// </summary>
        public int isc_blob_gen_bpb(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor, ushort bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_blob_gen_bpb(status_vector, to_descriptor, from_descriptor, bpb_buffer_length, bpb_buffer, bpb_length);
        }

        public int isc_blob_gen_bpb2(IntPtr status_vector, IntPtr to_descriptor, IntPtr from_descriptor, ushort bpb_buffer_length, IntPtr bpb_buffer, IntPtr bpb_length)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_blob_gen_bpb2(status_vector, to_descriptor, from_descriptor, bpb_buffer_length, bpb_buffer, bpb_length);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_blob_gen_bpb2 " }));
        }

        public int isc_blob_info(IntPtr status_vector, IntPtr blob_handle, short item_list_buffer_length, IntPtr item_list_buffer, short result_buffer_length, IntPtr result_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_blob_info(status_vector, blob_handle, item_list_buffer_length, item_list_buffer, result_buffer_length, result_buffer);
        }

        public int isc_blob_lookup_desc(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor, IntPtr global)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_blob_lookup_desc(status_vector, db_handle, trans_handle, table_name, column_name, descriptor, global);
        }

        public int isc_blob_lookup_desc2(IntPtr status_vector, IntPtr db_handle, IntPtr trans_handle, IntPtr table_name, IntPtr column_name, IntPtr descriptor, IntPtr global)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_blob_lookup_desc2(status_vector, db_handle, trans_handle, table_name, column_name, descriptor, global);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_blob_lookup_desc2 " }));
        }

        /// <summary>
        /// subtype, charset and segment_size are forwarded as 16-bit values with no range check
        /// here.
        /// </summary>
        public int isc_blob_set_desc(IntPtr status_vector, IntPtr table_name, IntPtr column_name, short subtype, short charset, short segment_size, IntPtr descriptor)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_blob_set_desc(status_vector, table_name, column_name, subtype, charset, segment_size, descriptor);
        }

        public int isc_blob_set_desc2(IntPtr status_vector, IntPtr table_name, IntPtr column_name, short subtype, short charset, short segment_size, IntPtr descriptor)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_blob_set_desc2(status_vector, table_name, column_name, subtype, charset, segment_size, descriptor);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_blob_set_desc2 " }));
        }

        public int isc_cancel_blob(IntPtr status_vector, IntPtr blob_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_cancel_blob(status_vector, blob_handle);
        }

        public int isc_cancel_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_cancel_events(status_vector, db_handle, event_id);
        }

        public int isc_close_blob(IntPtr status_vector, IntPtr blob_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_close_blob(status_vector, blob_handle);
        }

        public int isc_commit_retaining(IntPtr status_vector, IntPtr tran_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_commit_retaining(status_vector, tran_handle);
        }

        public int isc_commit_transaction(IntPtr status_vector, IntPtr tran_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_commit_transaction(status_vector, tran_handle);
        }

        public int isc_create_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id, short bpb_length, IntPtr bpb_address)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_create_blob2(status_vector, db_handle, tran_handle, blob_handle, blob_id, bpb_length, bpb_address);
        }

        public int isc_database_info(IntPtr status_vector, IntPtr db_handle, short item_list_buffer_length, IntPtr item_list_buffer, short result_buffer_length, IntPtr result_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_database_info(status_vector, db_handle, item_list_buffer_length, item_list_buffer, result_buffer_length, result_buffer);
        }

        /// <summary>
        /// The plain date pair, decode_date and encode_date, runs on any detected version. The
        /// sql_date, sql_time and timestamp variants need at least 6.0.
        /// </summary>
        public void isc_decode_date(IntPtr ib_date, ref TCTimeStructure tm_date)
        {
            Elrevia.Vcl.IBHeader.Unit._isc_decode_date(ib_date, ref tm_date);
        }

        /// <summary>
        /// A 6.0-gated call that reports differently from the 7.0 gates. Below 6 it reports
        /// ibxeIB60feature through IBError with the function name and does not call IBHeader,
        /// instead of throwing EIBClientError itself.
        /// </summary>
        public void isc_decode_sql_date(IntPtr ib_date, ref TCTimeStructure tm_date)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_decode_sql_date(ib_date, ref tm_date);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_decode_sql_date" });
            }
        }

        public void isc_decode_sql_time(IntPtr ib_time, ref TCTimeStructure tm_date)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_decode_sql_time(ib_time, ref tm_date);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_decode_sql_time" });
            }
        }

        /// <summary>
        /// Unlike the sql_date and sql_time pair, the time structure goes in as a raw pointer, so
        /// the caller must provide the memory for the decoded fields itself.
        /// </summary>
        public void isc_decode_timestamp(IntPtr ib_timestamp, IntPtr tm_date)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_decode_timestamp(ib_timestamp, tm_date);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_decode_timestamp" });
            }
        }

        public int isc_detach_database(IntPtr status_vector, IntPtr db_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_detach_database(status_vector, db_handle);
        }

        public int isc_drop_database(IntPtr status_vector, IntPtr db_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_drop_database(status_vector, db_handle);
        }

        public int isc_dsql_alloc_statement2(IntPtr status_vector, IntPtr db_handle, IntPtr stmt_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_alloc_statement2(status_vector, db_handle, stmt_handle);
        }

        /// <summary>
        /// dialect is forwarded untouched. The caller chooses it, and the same holds for the other
        /// dsql calls.
        /// </summary>
        public int isc_dsql_describe(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_describe(status_vector, stmt_handle, dialect, xsqlda);
        }

        public int isc_dsql_describe_bind(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_describe_bind(status_vector, stmt_handle, dialect, xsqlda);
        }

        public int isc_dsql_execute(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_execute(status_vector, tran_handle, stmt_handle, dialect, xsqlda);
        }

        public int isc_dsql_execute2(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort dialect, IntPtr in_xsqlda, IntPtr out_xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_execute2(status_vector, tran_handle, stmt_handle, dialect, in_xsqlda, out_xsqlda);
        }

        /// <summary>
        /// length is a 16-bit unsigned value, so it can describe at most 65535 units of the
        /// statement text.
        /// </summary>
        public int isc_dsql_execute_immediate(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, ushort length, IntPtr statement, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_execute_immediate(status_vector, db_handle, tran_handle, length, statement, dialect, xsqlda);
        }

        public int isc_dsql_fetch(IntPtr status_vector, IntPtr stmt_handle, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_fetch(status_vector, stmt_handle, dialect, xsqlda);
        }

        /// <summary>
        /// options reach the client unchanged. This wrapper does not interpret them or track the
        /// statement's state.
        /// </summary>
        public int isc_dsql_free_statement(IntPtr status_vector, IntPtr stmt_handle, ushort options)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_free_statement(status_vector, stmt_handle, options);
        }

        public int isc_dsql_prepare(IntPtr status_vector, IntPtr tran_handle, IntPtr stmt_handle, ushort length, IntPtr statement, ushort dialect, IntPtr xsqlda)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_prepare(status_vector, tran_handle, stmt_handle, length, statement, dialect, xsqlda);
        }

        public int isc_dsql_set_cursor_name(IntPtr status_vector, IntPtr stmt_handle, IntPtr cursor_name, ushort type)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_set_cursor_name(status_vector, stmt_handle, cursor_name, type);
        }

        public int isc_dsql_sql_info(IntPtr status_vector, IntPtr stmt_handle, short item_length, IntPtr items, short buffer_length, IntPtr buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_dsql_sql_info(status_vector, stmt_handle, item_length, items, buffer_length, buffer);
        }

        /// <summary>
        /// The ungated encode takes tm_date by reference, while the encoded result goes to the
        /// memory the caller passes at ib_date.
        /// </summary>
        public void isc_encode_date(ref TCTimeStructure tm_date, IntPtr ib_date)
        {
            Elrevia.Vcl.IBHeader.Unit._isc_encode_date(ref tm_date, ib_date);
        }

        public void isc_encode_sql_date(ref TCTimeStructure tm_date, IntPtr ib_date)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_encode_sql_date(ref tm_date, ib_date);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_encode_sql_date" });
            }
        }

        public void isc_encode_sql_time(ref TCTimeStructure tm_date, IntPtr ib_time)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_encode_sql_time(ref tm_date, ib_time);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_encode_sql_time" });
            }
        }

        /// <summary>
        /// Both arguments are raw pointers, matching isc_decode_timestamp. Below 6.0 it raises
        /// ibxeIB60feature through IBError.
        /// </summary>
        public void isc_encode_timestamp(IntPtr tm_date, IntPtr ib_timestamp)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_encode_timestamp(tm_date, ib_timestamp);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_encode_sql_timestamp" });
            }
        }

        public int isc_event_block(IntPtr event_buffer, IntPtr result_buffer, ushort id_count, params IntPtr[] event_list)
        {
            return 0;
        }

        /// <summary>
        /// This call is void, so the forwarder hands back no status code.
        /// </summary>
        public void isc_event_counts(IntPtr status_vector, short buffer_length, IntPtr event_buffer, IntPtr result_buffer)
        {
            Elrevia.Vcl.IBHeader.Unit._isc_event_counts(status_vector, buffer_length, event_buffer, result_buffer);
        }

        public int isc_free(IntPtr isc_arg1)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_free(isc_arg1);
        }

        /// <summary>
        /// actual_seg_length is passed as a pointer, and seg_buffer_length as a 16-bit value, so
        /// the buffer size stated here is at most 65535.
        /// </summary>
        public int isc_get_segment(IntPtr status_vector, IntPtr blob_handle, IntPtr actual_seg_length, ushort seg_buffer_length, IntPtr seg_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_get_segment(status_vector, blob_handle, actual_seg_length, seg_buffer_length, seg_buffer);
        }

        public int isc_interprete(IntPtr buffer, IntPtr status_vector)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_interprete(buffer, status_vector);
        }

        public int isc_open_blob2(IntPtr status_vector, IntPtr db_handle, IntPtr tran_handle, IntPtr blob_handle, IntPtr blob_id, short bpb_length, IntPtr bpb_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_open_blob2(status_vector, db_handle, tran_handle, blob_handle, blob_id, bpb_length, bpb_buffer);
        }

        public int isc_prepare_transaction2(IntPtr status_vector, IntPtr tran_handle, short msg_length, IntPtr msg)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_prepare_transaction2(status_vector, tran_handle, msg_length, msg);
        }

        public int isc_put_segment(IntPtr status_vector, IntPtr blob_handle, ushort seg_buffer_len, IntPtr seg_buffer)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_put_segment(status_vector, blob_handle, seg_buffer_len, seg_buffer);
        }

        /// <summary>
        /// The callback delegate is handed straight to IBHeader. This class keeps no reference to
        /// it, so nothing here keeps it reachable after the call returns.
        /// </summary>
        public int isc_que_events(IntPtr status_vector, IntPtr db_handle, IntPtr event_id, short length, IntPtr event_buffer, TISC_CALLBACK event_function, IntPtr event_function_arg)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_que_events(status_vector, db_handle, event_id, length, event_buffer, event_function, event_function_arg);
        }

        /// <summary>
        /// A 7.1-gated call. A client reporting major 7 and minor 0 gives 7.0, which is below 7.1,
        /// so it throws EIBClientError with the SIB71feature text. The comparison is exact in
        /// decimal, so 7.1 itself passes.
        /// </summary>
        public int isc_release_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7.1m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_release_savepoint(status_vector, tran_handle, tran_name);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB71feature"), new object[] { "isc_release_savepoint " }));
        }

        /// <summary>
        /// result starts at 0 so that the method has a value to return on the branch that reports
        /// ibxeIB60feature through IBError instead of calling the client.
        /// </summary>
        public int isc_rollback_retaining(IntPtr status_vector, IntPtr tran_handle)
        {
            int result = 0;
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                result = Elrevia.Vcl.IBHeader.Unit._isc_rollback_retaining(status_vector, tran_handle);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_rollback_retaining" });
            }
            return result;
        }

        /// <summary>
        /// Option is forwarded unchanged. The call has the same 7.1 gate and SIB71feature error as
        /// isc_release_savepoint.
        /// </summary>
        public int isc_rollback_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name, ushort Option)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7.1m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_rollback_savepoint(status_vector, tran_handle, tran_name, Option);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB71feature"), new object[] { "isc_rollback_savepoint " }));
        }

        public int isc_rollback_transaction(IntPtr status_vector, IntPtr tran_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_rollback_transaction(status_vector, tran_handle);
        }

        /// <summary>
        /// db_handle_count should match the number of entries the caller placed at
        /// teb_vector_address. It is not checked against that block here.
        /// </summary>
        public int isc_start_multiple(IntPtr status_vector, IntPtr tran_handle, short db_handle_count, IntPtr teb_vector_address)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_start_multiple(status_vector, tran_handle, db_handle_count, teb_vector_address);
        }

        public int isc_start_savepoint(IntPtr status_vector, IntPtr tran_handle, IntPtr tran_name)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7.1m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_start_savepoint(status_vector, tran_handle, tran_name);
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB71feature"), new object[] { "isc_start_savepoint " }));
        }

        public int isc_sqlcode(IntPtr status_vector)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_sqlcode(status_vector);
        }

        public void isc_sql_interprete(short sqlcode, IntPtr buffer, short buffer_length)
        {
            Elrevia.Vcl.IBHeader.Unit._isc_sql_interprete(sqlcode, buffer, buffer_length);
        }

        /// <summary>
        /// length is forwarded as a 16-bit value. The buffer is read by the IBHeader entry point,
        /// not by this method.
        /// </summary>
        public int isc_vax_integer(IntPtr buffer, short length)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_vax_integer(buffer, length);
        }

        /// <summary>
        /// The user-management calls, add, delete and modify, are ungated and forward the caller's
        /// status_vector and user_sec_data pointers unchanged.
        /// </summary>
        public int isc_add_user(IntPtr status_vector, IntPtr user_sec_data)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_add_user(status_vector, user_sec_data);
        }

        public int isc_delete_user(IntPtr status_vector, IntPtr user_sec_data)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_delete_user(status_vector, user_sec_data);
        }

        public int isc_modify_user(IntPtr status_vector, IntPtr user_sec_data)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_modify_user(status_vector, user_sec_data);
        }

        public int isc_prepare_transaction(IntPtr status_vector, IntPtr tran_handle)
        {
            return Elrevia.Vcl.IBHeader.Unit._isc_prepare_transaction(status_vector, tran_handle);
        }

        /// <summary>
        /// The char argument and the pointer are forwarded as given, with no conversion here.
        /// </summary>
        public int BLOB_put(char isc_arg1, IntPtr isc_arg2)
        {
            return Elrevia.Vcl.IBHeader.Unit._BLOB_put(isc_arg1, isc_arg2);
        }

        public int BLOB_get(IntPtr isc_arg1)
        {
            return Elrevia.Vcl.IBHeader.Unit._BLOB_get(isc_arg1);
        }

        /// <summary>
        /// Follows the same 6.0 pattern as isc_rollback_retaining: result stays 0 unless the client
        /// is actually called. The numbered isc_arg parameters keep their order.
        /// </summary>
        public int isc_service_attach(IntPtr status_vector, ushort isc_arg2, IntPtr isc_arg3, IntPtr service_handle, ushort isc_arg5, IntPtr isc_arg6)
        {
            int result = 0;
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                result = Elrevia.Vcl.IBHeader.Unit._isc_service_attach(status_vector, isc_arg2, isc_arg3, service_handle, isc_arg5, isc_arg6);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_service_attach" });
            }
            return result;
        }

        public int isc_service_detach(IntPtr status_vector, IntPtr service_handle)
        {
            int result = 0;
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                result = Elrevia.Vcl.IBHeader.Unit._isc_service_detach(status_vector, service_handle);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_service_detach" });
            }
            return result;
        }

        /// <summary>
        /// All nine arguments are forwarded in order. Below 6.0 the method returns the initial 0
        /// after the IBError call.
        /// </summary>
        public int isc_service_query(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle, ushort isc_arg4, IntPtr isc_arg5, ushort isc_arg6, IntPtr isc_arg7, ushort isc_arg8, IntPtr isc_arg9)
        {
            int result = 0;
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                result = Elrevia.Vcl.IBHeader.Unit._isc_service_query(status_vector, service_handle, recv_handle, isc_arg4, isc_arg5, isc_arg6, isc_arg7, isc_arg8, isc_arg9);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_service_query" });
            }
            return result;
        }

        public int isc_service_start(IntPtr status_vector, IntPtr service_handle, IntPtr recv_handle, ushort isc_arg4, IntPtr isc_arg5)
        {
            int result = 0;
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 6m)
            {
                result = Elrevia.Vcl.IBHeader.Unit._isc_service_start(status_vector, service_handle, recv_handle, isc_arg4, isc_arg5);
            }
            else
            {
                Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeIB60feature, new object[] { "isc_service_start" });
            }
            return result;
        }

        /// <summary>
        /// Gated at 7 like the major and minor getters below. LoadIBLibrary bypasses these wrappers
        /// because the gate would fail while ClientVersion is still 0.
        /// </summary>
        public void isc_get_client_version(IntPtr buffer)
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                Elrevia.Vcl.IBHeader.Unit._isc_get_client_version(buffer);
            }
            else
            {
                throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_get_client_version" }));
            }
        }

        /// <summary>
        /// Reaches IBHeader only when ClientVersion is at least 7, and then returns the same major
        /// number the probe used to compute that version.
        /// </summary>
        public int isc_get_client_major_version()
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_get_client_major_version();
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_get_client_major_version" }));
        }

        public int isc_get_client_minor_version()
        {
            if (Elrevia.Vcl.IBIntf.Unit.ClientVersion >= 7m)
            {
                return Elrevia.Vcl.IBHeader.Unit._isc_get_client_minor_version();
            }
            throw new EIBClientError(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.IBXConst.Unit), "Elrevia.Vcl.IBXConst:SIB70feature"), new object[] { "isc_get_client_minor_version" }));
        }

        /// <summary>
        /// The object-style members delegate to TObjectHelper, passing this instance or the given
        /// MetaClass. They hold no state of their own.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        public ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// Static members take the metaclass as Self instead of using an instance.
        /// </summary>
        public static string ClassName(MetaClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(MetaClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        public static ClassReference ClassParent(MetaClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static System.Type ClassInfo(MetaClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(MetaClass Self, ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static MemberInfo MethodAddress(MetaClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(MetaClass Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        /// <summary>
        /// Message is passed by reference, so any replacement the helper makes reaches the caller.
        /// </summary>
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces the type initializer of the IBIntf Unit to run before this class is used. Its
        /// static setup is then complete before any member here reads or writes ClientVersion,
        /// IsInitialized or IsStarted.
        /// </summary>
        static TDynamicLibrary()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
