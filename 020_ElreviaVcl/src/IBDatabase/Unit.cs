/*
 * Builds the DPB and TPB parameter blocks from name=value string lists. Each entry name is
 * lowercased, has its isc_dpb_ or isc_tpb_ prefix removed, and is looked up in a name table; the
 * entry's 1-based position in that table is the tag byte written out. Bytes are held as chars in a
 * string. The byte count comes back in a separate ref length, which each branch keeps in step with
 * what it appends. Names that a table knows but the switch does not handle, and names not found at
 * all, are reported through IBError.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.WinUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Contnrs;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Consts;
using Elrevia.Vcl.DBConsts;

using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBIntf;
using Elrevia.Vcl.IBSQL;
using Elrevia.Vcl.IBUtils;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBExternals;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBErrorCodes;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.IBDatabaseInfo;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBSQLMonitor;

namespace Elrevia.Vcl.IBDatabase
{
    public class Unit
    {
        public const string DPBPrefix = "isc_dpb_";

        /// <summary>
        /// An entry's position in this list plus one is its DPB tag code: user_name is the 28th
        /// entry, so it is written as byte 28. The lookup loop in GenerateDPB scans exactly 67
        /// entries, so the order and length of this list must not change unless that loop changes
        /// with it.
        /// </summary>
        public static readonly string[] DPBConstantNames = new string[] { "cdd_pathname", "allocation", "journal", "page_size", "num_buffers", "buffer_length", "debug", "garbage_collect", "verify", "sweep", "enable_journal", "disable_journal", "dbkey_scope", "number_of_users", "trace", "no_garbage_collect", "damaged", "license", "sys_user_name", "encrypt_key", "activate_shadow", "sweep_interval", "delete_shadow", "force_write", "begin_log", "quit_log", "no_reserve", "user_name", "password", "password_enc", "sys_user_name_enc", "interp", "online_dump", "old_file_size", "old_num_files", "old_file", "old_start_page", "old_start_seqno", "old_start_file", "drop_walfile", "old_dump_id", "wal_backup_dir", "wal_chkptlen", "wal_numbufs", "wal_bufsize", "wal_grp_cmt_wait", "lc_messages", "lc_ctype", "cache_manager", "shutdown", "online", "shutdown_delay", "reserved", "overwrite", "sec_attach", "disable_wal", "connect_timeout", "dummy_packet_interval", "gbak_attach", "sql_role_name", "set_page_buffers", "working_directory", "sql_dialect", "set_db_readonly", "set_db_sql_dialect", "gfix_attach", "gstat_attach" };

        public const string TPBPrefix = "isc_tpb_";

        /// <summary>
        /// As with the DPB table, position plus one is the tag byte: write is the 9th entry, so it
        /// becomes byte 9. GenerateTPB scans exactly 20 entries.
        /// </summary>
        public static readonly string[] TPBConstantNames = new string[] { "consistency", "concurrency", "shared", "protected", "exclusive", "wait", "nowait", "read", "write", "lock_read", "lock_write", "verb_time", "commit_time", "ignore_limbo", "read_committed", "autocommit", "rec_version", "no_rec_version", "restart_requests", "no_auto_undo" };

        /// <summary>
        /// Rebuilds DPB from scratch on each call and discards whatever it held before. It starts
        /// with a one-byte version header, then appends one clause per recognised entry, and
        /// DPBLength is raised by the size of each clause. With only "user_name=abc" the result is
        /// 1 + 2 + 3 = 6 bytes.
        /// </summary>
        public static void GenerateDPB(TStrings sl, ref string DPB, ref short DPBLength)
        {
            String param;
            String sValue;
            Int32 i;
            Int32 k;
            UInt16 j;
            IntPtr TempInt;
            DPBLength = 1;
            // dpb version number
            DPB = "\u0001";
            // Entries whose name part is blank after trimming are skipped and add nothing to the
            // block.
            for (i = 0; i <= sl.Count - 1; i++)
                if (!string.IsNullOrEmpty(SysUtils.Unit.Trim(sl.get_Names(i))))
                {
                    param = SysUtils.Unit.LowerCase(sl.get_Names(i));
                    // The value is everything after the first '=', so any further '=' characters
                    // stay in the value.
                    sValue = sl.get_Strings(i).Substring(sl.get_Strings(i).IndexOf('=') + 1);
                    // We may have entries that start with isc_dpb_... Here we need to remove that prefix
                    if (param.StartsWith(DPBPrefix, StringComparison.Ordinal))
                        param = param.Remove(0, 8);
                    // Lookup the DPB Param
                    j = 0;
                    // j stays 0 when no name matches, and the default branch reports that as an
                    // unknown constant.
                    for (k = 1; k <= 67; k++)
                        if (param == DPBConstantNames[k - 1])
                        {
                            j = (ushort)k;
                            break;
                        }
                    // Note we currently don't check whether parameters requiring values have values
                    switch (j)
                    {
                        // String-valued tags are written as the tag byte, one length byte, then
                        // the raw text. For "user_name=abc" this appends char 28, char 3 and
                        // "abc", adding 5 to the length.
                        case 18: // isc_dpb_license:
                        case 19: // isc_dpb_sys_user_name:
                        case 20: // isc_dpb_encrypt_key:
                        case 28: // isc_dpb_user_name:
                        case 29: // isc_dpb_password:
                        case 30: // isc_dpb_password_enc:
                        case 47: // isc_dpb_lc_messages:
                        case 48: // isc_dpb_lc_ctype:
                        case 60: // isc_dpb_sql_role_name:
                        case 63: // isc_dpb_sql_dialect:
                            // The dialect digit becomes a byte value rather than a character: "3"
                            // turns into byte 3, so the clause is tag 63, length 1, byte 3.
                            if (j == 63) // sql_dialect
                                // convert the dialect digit to its byte value
                                sValue = ((char)(sValue[0] - '0')).ToString() + sValue.Substring(1);
                            DPB = DPB + ((char)j).ToString() + ((char)sValue.Length).ToString() + sValue;
                            DPBLength += (short)(2 + sValue.Length);
                            break;
                        // Numeric tags are written as tag, length 1, then the parsed integer
                        // stored in one character. For example, num_buffers=100 appends 5, 1 and
                        // 100.
                        case 5: // isc_dpb_num_buffers:
                        case 9: // isc_dpb_verify:
                        case 13: // isc_dpb_dbkey_scope:
                        case 17: // isc_dpb_damaged:
                        case 24: // isc_dpb_force_write:
                        case 27: // isc_dpb_no_reserve:
                            DPB = DPB + ((char)j).ToString() + "\u0001" + ((char)SysUtils.Unit.StrToInt(sValue)).ToString();
                            DPBLength += 3;
                            break;
                        // Sweep writes a fixed value byte of 2, whatever value the entry carries.
                        case 10:    // isc_dpb_sweep:
                            DPB = DPB + ((char)j).ToString() + "\u0001" + "\u0002";
                            DPBLength += 3;
                            break;
                        case 22: // isc_dpb_sweep_interval:
                            // Need to convert string int to 4 byte integer
                            TempInt = Marshal.AllocHGlobal(4);
                            // The integer goes into a 4-byte unmanaged buffer and is read back
                            // byte by byte, so the four value bytes follow the machine's byte
                            // order. On a little-endian machine, 20000 (0x4E20) is emitted as
                            // 0x20, 0x4E, 0, 0. The clause adds 6 bytes: the tag, length 4, and
                            // the four data bytes.
                            Marshal.WriteInt32(TempInt, SysUtils.Unit.StrToInt(sValue));
                            DPB = DPB + ((char)j).ToString() + "\u0004" + ((char)Marshal.ReadByte(TempInt, 0)).ToString() +
                                ((char)Marshal.ReadByte(TempInt, 1)).ToString() + ((char)Marshal.ReadByte(TempInt, 2)).ToString() + ((char)Marshal.ReadByte(TempInt, 3)).ToString();
                            Marshal.FreeHGlobal(TempInt);
                            DPBLength += 6;
                            break;
                        // These tags still carry a length of 1 and a zero value byte, and the
                        // entry's value text is ignored.
                        case 21: // isc_dpb_activate_shadow:
                        case 23: // isc_dpb_delete_shadow:
                        case 25: // isc_dpb_begin_log:
                        case 26: // isc_dpb_quit_log:
                            DPB = DPB + ((char)j).ToString() + "\u0001" + "\0";
                            DPBLength += 3;
                            break;
                        default:
                            // A name matched in the table but handled by no case gets the
                            // not-supported error, citing the table name. When j is 0 there was no
                            // match, and the error quotes the entry name as written, prefix
                            // included.
                            if (j > 0 && j <= 67)
                                IB.Unit.IBError(TIBClientError.ibxeDPBConstantNotSupported, new object[] { DPBConstantNames[j - 1] });
                            else
                                IB.Unit.IBError(TIBClientError.ibxeDPBConstantUnknown, new object[] { sl.get_Names(i) });
                            break;
                    }
                }
        }

        /// <summary>
        /// Unlike GenerateDPB, an empty list gives an empty TPB with length 0 and no version byte.
        /// Otherwise the length is pre-counted as one version byte plus one tag byte per entry,
        /// then corrected: each blank entry subtracts one, and each lock entry adds its value
        /// length plus its length byte. For example, the list write, nowait gives bytes 3, 9, 7 and
        /// a length of 3.
        /// </summary>
        public static void GenerateTPB(TStrings sl, ref string TPB, ref short TPBLength)
        {
            string CTDBValue;
            string param;
            string value = "";
            int i, j, k;
            TPB = "";
            if (sl.Count == 0)
                TPBLength = 0;
            else
            {
                TPBLength = (short)(sl.Count + 1);
                // tpb version number
                TPB = TPB + "\u0003";
            }
            for (i = 0; i <= sl.Count - 1; i++)
                if (string.IsNullOrEmpty(SysUtils.Unit.Trim(sl.get_Strings(i)))) TPBLength = (short)(TPBLength - 1);
                else
                {
                    // An entry without '=' is a bare flag and the whole line is the name. With
                    // '=', the name part and the text after the first '=' are used instead.
                    if (sl.get_Strings(i).IndexOf('=') < 0)
                        param = SysUtils.Unit.LowerCase(sl.get_Strings(i));
                    else
                    {
                        param = SysUtils.Unit.LowerCase(sl.get_Names(i));
                        value = sl.get_Strings(i).Substring(sl.get_Strings(i).IndexOf('=') + 1);
                    }
                    // We may have entries that start with isc_tpb_... Here we need to remove that prefix
                    if (param.StartsWith(TPBPrefix, StringComparison.Ordinal))
                        param = param.Remove(0, 8);
                    // Lookup the TPB Param
                    k = 0;
                    for (j = 1; j <= 20; j++)
                        if (param == TPBConstantNames[j - 1])
                        {
                            k = j;
                            break;
                        }
                    // Note we currently don't check whether parameters requiring values have values
                    switch (k)
                    {
                        // Flag tags append only their single tag byte, which the initial length
                        // already counts.
                        case 1: // isc_tpb_consistency:
                        case 2: // isc_tpb_concurrency:
                        case 3: // isc_tpb_shared:
                        case 4: // isc_tpb_protected:
                        case 5: // isc_tpb_exclusive:
                        case 6: // isc_tpb_wait:
                        case 7: // isc_tpb_nowait:
                        case 8: // isc_tpb_read:
                        case 9: // isc_tpb_write:
                        case 14: // isc_tpb_ignore_limbo:
                        case 15: // isc_tpb_read_committed:
                        case 17: // isc_tpb_rec_version:
                        case 18: // isc_tpb_no_rec_version:
                        case 19: // isc_tpb_restart_requests:
                        case 20: // isc_tpb_no_auto_undo:
                            TPB = TPB + ((char)k).ToString();
                            break;
                        // Lock tags take a table name as their value and are written as tag,
                        // length byte, then the text. lock_write=T1 appends 11, 2 and "T1", which
                        // adds 3 to the one byte already counted for the entry.
                        case 10: // isc_tpb_lock_read:
                        case 11: // isc_tpb_lock_write:
                            TPB = TPB + ((char)k).ToString();
                            CTDBValue = value;
                            TPBLength += (short)(CTDBValue.Length + 1);
                            TPB = TPB + ((char)CTDBValue.Length).ToString() + CTDBValue;
                            break;
                        default:
                            if (k > 0 && k <= 20)
                                IB.Unit.IBError(TIBClientError.ibxeTPBConstantNotSupported, new object[] { TPBConstantNames[k - 1] });
                            else
                                IB.Unit.IBError(TIBClientError.ibxeTPBConstantUnknown, new object[] { sl.get_Names(i) });
                            break;
                    }
                }
        }

        public static void InitDatabaseUnit() { }
    }
}
