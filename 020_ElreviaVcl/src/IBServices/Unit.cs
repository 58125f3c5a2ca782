/*
 * Holds constants for building IB service parameter blocks, together with the same forced
 * class-constructor startup as the other units. SPBConstantNames and SPBConstantValues are
 * parallel arrays of twelve entries each, paired by index. A name, joined to SPBPrefix, gives the
 * full constant name for the number at the same position.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.IBServices
{
    /// <summary>
    /// Class containing Unit-level members from IBServices
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Default buffer size; 32000 fits within the UInt16 range.
        /// </summary>
        public const UInt16 DefaultBufferSize = 32000;
        public const string SPBPrefix = "isc_spb_";

        /// <summary>
        /// Strings corresponding to IB SPB constants
        /// </summary>
        public readonly static string[] SPBConstantNames = {
            "user_name",
            "sys_user_name",
            "sys_user_name_enc",
            "password",
            "password_enc",
            "command_line","db_name","verbose","options","connect_timeout","dummy_packet_interval",
            "sql_role_name"};

        /// <summary>
        /// Numeric constants associated with string constants
        /// </summary>
        public readonly static int[] SPBConstantValues = {
            28,   // isc_spb_user_name
            19,   // isc_spb_sys_user_name
            31,   // isc_spb_sys_user_name_enc
            29,   // isc_spb_password
            30,   // isc_spb_password_enc
            105,  // isc_spb_command_line
            106,  // isc_spb_dbname
            107,  // isc_spb_verbose
            108,  // isc_spb_options
            57,   // isc_spb_connect_timeout
            58,   // isc_spb_dummy_packet_interval
            60    // isc_spb_sql_role_name
            };


        /// <summary>
        /// Package Initialization method
        /// </summary>
        static Unit()
        {
            // Forces each dependency's static constructor in this order before the empty
            // Initialize runs.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBHeader.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IB.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBExternals.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBSQLMonitor.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(WinUtils.Unit).TypeHandle);
            Initialize();
        }

        public static void Initialize()
        {
        }
     
    } // Unit
}
