/*
 * Exposes the native install library's entry points to managed code, each behind a check of
 * whether the library could be loaded. At type initialization the static constructor brings up the
 * System, Windows and IB units, hands Finalization to __na72c6c8fc57917a5275fac75, then calls
 * InitializeLibrary, which probes the DLL once and records the outcome in IsLoaded. Each public
 * lowercase wrapper reads that flag: when set it forwards its arguments unchanged to the matching
 * extern declaration, and when clear it reports ibxeIB60feature through IBError instead of
 * touching the DLL. The constants supply the library name, option and info codes, size limits and
 * result codes.
 */
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.IBInstallHeader
{
	public class Unit
	{
	/// <summary>
	/// Used both as the DllImport target and as the name probed by LoadInstallDll, so changing it
	/// changes both.
	/// </summary>
	public const string IB_INSTALL_DLL = "ibinstall.dll";
	public const sbyte isc_install_fp_retry = (-1);
	public const byte isc_install_fp_continue = 0;
	public const byte isc_install_fp_abort = 1;
	public const byte isc_install_info_destination = 1;
	public const byte isc_install_info_opspace = 2;
	public const byte isc_install_info_opname = 3;
	public const byte isc_install_info_opdescription = 4;
	public const ushort ISC_INSTALL_MAX_MESSAGE_LEN = 300;
	public const byte ISC_INSTALL_MAX_MESSAGES = 200;
	public const ushort ISC_INSTALL_MAX_PATH = 256;
	public const ushort INTERBASE = 1000;
	public const ushort IB_SERVER = 1001;
	public const ushort IB_CLIENT = 1002;
	public const ushort IB_CMD_TOOLS = 1003;
	public const ushort IB_CMD_TOOLS_DB_MGMT = 1004;
	public const ushort IB_CMD_TOOLS_USR_MGMT = 1005;
	public const ushort IB_CMD_TOOLS_DB_QUERY = 1006;
	public const ushort IB_GUI_TOOLS = 1007;
	public const ushort IB_DOC = 1011;
	public const ushort IB_EXAMPLES = 1012;
	public const ushort IB_EXAMPLE_API = 1013;
	public const ushort IB_EXAMPLE_DB = 1014;
	public const ushort IB_DEV = 1015;
	public const ushort IB_CONNECTIVITY_SERVER = 1100;
	public const ushort IB_CONNECTIVITY = 1101;
	public const ushort IB_ODBC_CLIENT = 1102;
	public const ushort IB_JDBC_CLIENT = 1103;
	public const ushort IB_OLEDB_CLIENT = 1104;
	/// <summary>
	/// Codes from -1 down to -15 are typed sbyte because they are negative; the byte-typed codes
	/// that follow start again at 0, so no negative code shares a value with a non-negative one.
	/// </summary>
	public const sbyte isc_install_optlist_empty = (-1);
	public const sbyte isc_install_actlist_empty = (-2);
	public const sbyte isc_install_fp_copy_delayed = (-3);
	public const sbyte isc_install_fp_delete_delayed = (-4);
	public const sbyte isc_install_option_not_found = (-5);
	public const sbyte isc_install_msg_version = (-6);
	public const sbyte isc_install_cant_load_msg = (-7);
	public const sbyte isc_install_invalid_msg = (-8);
	public const sbyte isc_install_invalid_tbl = (-9);
	public const sbyte isc_install_cant_create_msg = (-10);
	public const sbyte isc_install_handle_not_allocated = (-11);
	public const sbyte isc_install_odbc_comp_notfound = (-12);
	public const sbyte isc_install_cant_delete = (-13);
	public const sbyte isc_install_cant_rmdir = (-14);
	public const sbyte isc_install_key_nonempty = (-15);
	/// <summary>
	/// Several names below share one value: success and file_error are both 0, and likewise the
	/// pairs at 24, 33, 41, 48, 55 and 65. Comparing a result with either name of a pair therefore
	/// matches both.
	/// </summary>
	public const byte isc_install_success = 0;
	public const byte isc_install_file_error = 0;
	public const byte isc_install_path_not_valid = 1;
	public const byte isc_install_path_not_exists = 2;
	public const byte isc_install_cant_write = 3;
	public const byte isc_install_type_unknown = 4;
	public const byte isc_install_cant_move_file = 5;
	public const byte isc_install_device_not_valid = 6;
	public const byte isc_install_data_truncated = 7;
	public const byte isc_install_cant_get_temp = 8;
	public const byte isc_install_no_file = 9;
	public const byte isc_install_cant_load_lib = 10;
	public const byte isc_install_cant_lookup_lib = 11;
	public const byte isc_install_file_exists = 12;
	public const byte isc_install_cant_open_log = 13;
	public const byte isc_install_write_error = 14;
	public const byte isc_install_read_error = 15;
	public const byte isc_install_invalid_log = 16;
	public const byte isc_install_cant_read = 17;
	public const byte isc_install_no_diskspace = 18;
	public const byte isc_install_cant_create_dir = 19;
	public const byte isc_install_msg_syntax = 20;
	public const byte isc_install_fp_delete_error = 21;
	public const byte isc_install_fp_rename_error = 22;
	public const byte isc_install_fp_copy_error = 23;
	public const byte isc_install_precheck_error = 24;
	public const byte isc_install_system_not_supported = 24;
	public const byte isc_install_server_running = 25;
	public const byte isc_install_classic_found = 26;
	public const byte isc_install_no_privileges = 27;
	public const byte isc_install_cant_get_free_space = 28;
	public const byte isc_install_guardian_running = 29;
	public const byte isc_install_invalid_option = 30;
	public const byte isc_install_invalid_handle = 31;
	public const byte isc_install_message_not_found = 32;
	public const byte isc_install_ip_error = 33;
	public const byte isc_install_no_stack = 33;
	public const byte isc_install_cant_add_service = 34;
	public const byte isc_install_invalid_port = 35;
	public const byte isc_install_invalid_service = 36;
	public const byte isc_install_no_proto = 37;
	public const byte isc_install_no_services_entry = 38;
	public const byte isc_install_sock_error = 39;
	public const byte isc_install_conversion_error = 40;
	public const byte isc_install_op_error = 41;
	public const byte isc_install_cant_copy = 41;
	public const byte isc_install_no_mem = 42;
	public const byte isc_install_queue_failed = 43;
	public const byte isc_install_invalid_param = 44;
	public const byte isc_install_fp_error_exception = 45;
	public const byte isc_install_fp_status_exception = 46;
	public const byte isc_install_user_aborted = 47;
	public const byte isc_install_reg_error = 48;
	public const byte isc_install_key_exists = 48;
	public const byte isc_install_cant_create_key = 49;
	public const byte isc_install_cant_set_value = 50;
	public const byte isc_install_cant_open_key = 51;
	public const byte isc_install_cant_delete_key = 52;
	public const byte isc_install_cant_query_key = 53;
	public const byte isc_install_cant_delete_value = 54;
	public const byte isc_install_serv_error = 55;
	public const byte isc_install_service_existed = 55;
	public const byte isc_install_cant_create_service = 56;
	public const byte isc_install_cant_open_service = 57;
	public const byte isc_install_cant_query_service = 58;
	public const byte isc_install_service_running = 59;
	public const byte isc_install_cant_delete_service = 60;
	public const byte isc_install_cant_open_manager = 61;
	public const byte isc_install_system_error = 62;
	public const byte isc_install_com_regfail = 63;
	public const byte isc_install_dcom_required = 64;
	public const byte isc_install_odbc_error = 65;
	public const byte isc_install_odbc_general = 65;
	public const byte isc_install_core_version = 66;
	public const byte isc_install_drv_version = 67;
	public const byte isc_install_tran_version = 68;

	/// <summary>
	/// Set by LoadInstallDll during type initialization and read by every wrapper; it stays false
	/// unless that probe succeeds, so a missing DLL turns each wrapper call into an IBError rather
	/// than a failed native load.
	/// </summary>
	internal static bool IsLoaded = false;

	/// <summary>
	/// Every string and buffer argument is a raw IntPtr, so callers must marshal any text into
	/// unmanaged memory themselves and keep it alive for the call. With SetLastError set,
	/// Marshal.GetLastWin32Error reports the thread's last Win32 error afterwards.
	/// </summary>
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_clear_options", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallClearOptions(System.IntPtr p0);
	/// <summary>
	/// FP_STATUS and FP_ERROR are delegates that the marshaler turns into native function pointers.
	/// Those pointers stay valid only while the delegate objects are still referenced, so the
	/// caller must keep both alive for as long as the native side may call them.
	/// </summary>
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_execute", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallExecute(int p0, System.IntPtr p1, System.IntPtr p2, FP_STATUS p3, System.IntPtr p4, FP_ERROR p5, System.IntPtr p6, System.IntPtr p7);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_get_info", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallGetInfo(int p0, int p1, System.IntPtr p2, uint p3);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_get_message", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallGetMessage(int p0, int p1, System.IntPtr p2, uint p3);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_load_external_text", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallLoadExternalText(System.IntPtr p0);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_precheck", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallPrecheck(int p0, System.IntPtr p1, System.IntPtr p2);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_set_option", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallSetOption(System.IntPtr p0, int p1);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_uninstall_execute", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscUninstallExecute(System.IntPtr p0, FP_STATUS p1, System.IntPtr p2, FP_ERROR p3, System.IntPtr p4);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_uninstall_precheck", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscUninstallPrecheck(System.IntPtr p0);
	[DllImport(IB_INSTALL_DLL, EntryPoint = "isc_install_unset_option", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Winapi, SetLastError=true)]
	internal extern static int IscInstallUnsetOption(System.IntPtr p0, int p1);

	/// <summary>
	/// The IB unit is brought up here because each wrapper's fallback calls its IBError.
	/// InitializeLibrary runs last, so IsLoaded is settled before any wrapper on this type can
	/// execute.
	/// </summary>
	static Unit()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
		Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(Finalization);
		InitializeLibrary();
	}

	/// <summary>
	/// Each wrapper starts result at 0 and leaves it there when IsLoaded is false, so that path
	/// yields 0 unless IBError throws first. The message argument names the whole isc_install_xxx
	/// family rather than this one call.
	/// </summary>
	public static int isc_install_clear_options(System.IntPtr hOption)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallClearOptions(hOption);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// Forwards all eight arguments in their declared order, including both delegates, so the
	/// keep-alive rule for status_func and error_func applies for the whole call.
	/// </summary>
	public static int isc_install_execute(int hOption, System.IntPtr src_dir, System.IntPtr dest_dir, FP_STATUS status_func, System.IntPtr status_data, FP_ERROR error_func, System.IntPtr error_data, System.IntPtr uninstal_file_name)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallExecute(hOption, src_dir, dest_dir, status_func, status_data, error_func, error_data, uninstal_file_name);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// buf_len travels with info_buffer unchanged and the wrapper never checks it, so the caller
	/// must own at least that many bytes at the pointer before calling.
	/// </summary>
	public static int isc_install_get_info(int info_type, int option, System.IntPtr info_buffer, uint buf_len)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallGetInfo(info_type, option, info_buffer, buf_len);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// Same pattern as isc_install_get_info: message_txt must point to at least message_len bytes
	/// that the caller owns.
	/// </summary>
	public static int isc_install_get_message(int hOption, int message_no, System.IntPtr message_txt, uint message_len)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallGetMessage(hOption, message_no, message_txt, message_len);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// msg_file_name is an unmanaged pointer, not a string, so the caller must marshal the file
	/// name and free it after the call returns.
	/// </summary>
	public static int isc_install_load_external_text(System.IntPtr msg_file_name)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallLoadExternalText(msg_file_name);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// src_dir and dest_dir are raw pointers just as in isc_install_execute, so the caller manages
	/// their memory in the same way.
	/// </summary>
	public static int isc_install_precheck(int hOption, System.IntPtr src_dir, System.IntPtr dest_dir)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallPrecheck(hOption, src_dir, dest_dir);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// The wrapper does no range check on option, so any int reaches the DLL.
	/// </summary>
	public static int isc_install_set_option(System.IntPtr hOption, int option)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallSetOption(hOption, option);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// Unlike isc_install_execute it takes no option handle, only uninstall_file_name plus the same
	/// two delegate and data pairs.
	/// </summary>
	public static int isc_uninstall_execute(System.IntPtr uninstall_file_name, FP_STATUS status_func, System.IntPtr status_data, FP_ERROR error_func, System.IntPtr error_data)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscUninstallExecute(uninstall_file_name, status_func, status_data, error_func, error_data);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	public static int isc_uninstall_precheck(System.IntPtr uninstall_file_name)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscUninstallPrecheck(uninstall_file_name);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// Mirror of isc_install_set_option with the same argument types, forwarding to
	/// isc_install_unset_option in the DLL.
	/// </summary>
	public static int isc_install_unset_option(System.IntPtr hOption, int option)
	{
		int result = default(int);
	
		if (IsLoaded)
			result = IscInstallUnsetOption(hOption, option);
		else
			Elrevia.Vcl.IB.Unit.IBError(Elrevia.Vcl.IB.TIBClientError.ibxeIB60feature, new object[]{"isc_install_xxx "});
		
		return result;
	}

	/// <summary>
	/// Probes the DLL by loading it and releasing it in the finally block, so no handle is kept.
	/// IsLoaded only records that the load succeeded at that moment. Later wrapper calls rely on
	/// the runtime loading the DLL again for the DllImport entries.
	/// </summary>
	internal static void LoadInstallDll()
	{
		// Starts at 0 so the finally block has a defined value to pass even if LoadLibrary throws.
		int saveinst0 = 0;
		try
		{
			saveinst0 = Elrevia.Vcl.Windows.Unit.LoadLibrary(IB_INSTALL_DLL);
			IsLoaded = saveinst0 != 0;
		}
		finally
		{
			Elrevia.Vcl.Windows.Unit.FreeLibrary(saveinst0);
		}
	}

	/// <summary>
	/// Does no work; the probe handle is already released inside LoadInstallDll, so finalization
	/// has nothing left to free.
	/// </summary>
	public static void Finalization()
	{    
		try
		{
		}
		finally
		{
		}
		 
	}

	/// <summary>
	/// Called from the static constructor, so the DLL probe runs once, before any wrapper is used.
	/// </summary>
	public static void InitializeLibrary()
	{
		LoadInstallDll();
	}
	}
}
