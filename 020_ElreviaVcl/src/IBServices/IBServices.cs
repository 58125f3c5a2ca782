/*
 * Builds and starts service-manager tasks and reads back what the server reports. Each task class
 * fills a byte request in SetServiceStartOptions: AddAction begins it afresh with the action code,
 * then AddString and AddInteger append tagged items. ServiceStart copies the request to unmanaged
 * memory and passes it to isc_service_start. Tasks with text output are then read through
 * GetNextLine until Eof, while TIBServerProperties sends a list of query items and parses the
 * tagged items of the reply with OutputByte, ParseInteger and ParseString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;

namespace Elrevia.Vcl.IBServices
{
    /// <summary>A service that starts a task (backup, restore, validation ...) made of an action and its parameters.</summary>
    public abstract class TIBControlService : TIBCustomService
    {
        /// <summary>
        /// The request for isc_service_start, rebuilt for each start; AddAction clears it.
        /// </summary>
        internal readonly List<byte> FStartParams = new List<byte>();

        protected TIBControlService(Component AOwner) : base(AOwner) { }

        /// <summary>Fills StartParams with the task's action and options.</summary>
        protected internal abstract void SetServiceStartOptions();

        protected internal void AddAction(byte Action)
        {
            // Clearing here makes the action the first byte and discards a previous start's items,
            // so AddAction must come before any AddString or AddInteger.
            FStartParams.Clear();
            FStartParams.Add(Action);
        }

        /// <summary>An item with a 2-byte length and the text.</summary>
        protected internal void AddString(byte Item, string Value)
        {
            // Example: item 106 with a 3-byte text gives 106, 3, 0 and then the three bytes; the
            // length keeps only its low 16 bits.
            byte[] b = Elrevia.Delphi.System.Unit.BytesOf(Value);
            FStartParams.Add(Item);
            FStartParams.Add((byte)(b.Length & 0xFF));
            FStartParams.Add((byte)(b.Length >> 8));
            FStartParams.AddRange(b);
        }

        /// <summary>An item with a 4-byte value, least significant byte first.</summary>
        protected internal void AddInteger(byte Item, int Value)
        {
            FStartParams.Add(Item);
            // Example: 4096 appends the item and then 00 10 00 00 on a little-endian machine,
            // since BitConverter uses the machine's byte order.
            FStartParams.AddRange(BitConverter.GetBytes(Value));
        }

        /// <summary>Starts the task on the service manager.</summary>
        public void ServiceStart()
        {
            CheckActive();
            // Options are built only after CheckActive, and the request is rebuilt on every call,
            // so property changes made between starts take effect.
            SetServiceStartOptions();
            byte[] request = FStartParams.ToArray();
            // An unmanaged copy of the request for the native call; the finally frees it whether
            // or not Call raises.
            IntPtr block = Marshal.AllocHGlobal(request.Length);
            try
            {
                Marshal.Copy(request, 0, block, request.Length);
                Call(FGDSLibrary.isc_service_start(Elrevia.Vcl.IB.Unit.StatusVector(), FHandle, IntPtr.Zero, (ushort)request.Length, block), true);
            }
            finally
            {
                Marshal.FreeHGlobal(block);
            }
            // The monitor hook, when there is one, hears of the start only after Call returns.
            Elrevia.Vcl.IBSQLMonitor.Unit.MonitorHook()?.ServiceStart(this);
        }

        /// <summary>Whether the started task is still running.</summary>
        public bool IsServiceRunning
        {
            get
            {
                // Each query replaces FQueryParams with a single item.
                FQueryParams = new byte[] { 67 }; // isc_info_svc_running
                InternalServiceQuery();
                int pos = 1;
                // The reply must echo the item in byte 0; the running flag is the integer after
                // it, and only 1 counts as running.
                return OutputByte(0) == 67 && ParseInteger(ref pos) == 1;
            }
        }
    }

    /// <summary>A started task whose text output is read line by line until Eof.</summary>
    public abstract class TIBControlAndQueryService : TIBControlService
    {
        /// <summary>
        /// Set by GetNextLine when a line comes back empty and the reply ends right after it; reset
        /// by each new start.
        /// </summary>
        internal bool FEof;

        protected TIBControlAndQueryService(Component AOwner) : base(AOwner) { }

        string NextText(byte Item)
        {
            FQueryParams = new byte[] { Item };
            InternalServiceQuery();
            // A reply that does not open with the requested item is an output parsing error
            // carrying the byte found.
            if (OutputByte(0) != Item) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeOutputParsingError, new object[] { OutputByte(0) });
            int pos = 1;
            string text = ParseString(ref pos);
            // An empty line alone does not set Eof; the byte after it must also be the end marker.
            FEof = text.Length == 0 && OutputByte(pos) == isc_info_end;
            return text;
        }

        /// <summary>The next line of the task's output; an empty one with Eof at its end.</summary>
        public string GetNextLine() => NextText(62); // isc_info_svc_line

        protected internal override void SetServiceStartOptions()
        {
            // Subclasses call this first, so each new start reads its output with Eof false.
            FEof = false;
        }

        [Browsable(false)] public bool Eof => FEof;
    }

    public abstract class TIBBackupRestoreService : TIBControlAndQueryService
    {
        /// <summary>
        /// When true, subclasses append the verbose byte, which carries no value.
        /// </summary>
        internal bool FVerbose;
        protected TIBBackupRestoreService(Component AOwner) : base(AOwner) { }
        public bool Verbose { get => FVerbose; set => FVerbose = value; }
    }

    /// <summary>Backs DatabaseName up into the files of BackupFile (name, or name=length in bytes).</summary>
    public class TIBBackupService : TIBBackupRestoreService
    {
        /// <summary>
        /// A null assignment becomes empty, and an empty name makes the start fail with a
        /// start-params error.
        /// </summary>
        internal string FDatabaseName = "";
        internal readonly TStrings FBackupFile = new TStringList();
        internal TBackupOptions FOptions;

        public TIBBackupService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            if (string.IsNullOrEmpty(FDatabaseName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(1); // isc_action_svc_backup
            AddString(106, FDatabaseName); // isc_spb_dbname
            for (int i = 0; i < FBackupFile.Count; i++)
            {
                string line = FBackupFile.get_Strings(i).Trim();
                if (line == "") continue;
                // Example: 'b1.fbk=2048000' sends b1.fbk as a file item followed by a length item
                // of 2048000, and 'b2.fbk' sends the file alone. Blank lines are skipped, and a
                // length that is not a number makes int.Parse throw.
                int eq = line.IndexOf('=');
                AddString(5, eq < 0 ? line : line.Substring(0, eq)); // isc_spb_bkp_file
                if (eq >= 0) AddInteger(7, int.Parse(line.Substring(eq + 1))); // isc_spb_bkp_length
            }
            if (FVerbose) FStartParams.Add(107); // isc_spb_verbose
            AddInteger(108, (int)FOptions); // isc_spb_options: the flags in the order of TBackupOption
        }

        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
        public TStrings BackupFile { get => FBackupFile; set => FBackupFile.Assign(value); }
        public TBackupOptions Options { get => FOptions; set => FOptions = value; }
    }

    /// <summary>Restores the files of BackupFile into the files of DatabaseName.</summary>
    public class TIBRestoreService : TIBBackupRestoreService
    {
        internal readonly TStrings FDatabaseName = new TStringList();
        internal readonly TStrings FBackupFile = new TStringList();
        /// <summary>
        /// Starts with CreateNewDB set.
        /// </summary>
        internal TRestoreOptions FOptions = TRestoreOptions.CreateNewDB;
        internal int FPageSize;

        public TIBRestoreService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            // Both lists need at least one line, or the start fails.
            if (FDatabaseName.Count == 0 || FBackupFile.Count == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(2); // isc_action_svc_restore
            // Every backup file line is sent trimmed, in list order.
            for (int i = 0; i < FBackupFile.Count; i++) AddString(5, FBackupFile.get_Strings(i).Trim()); // isc_spb_bkp_file
            for (int i = 0; i < FDatabaseName.Count; i++)
            {
                string line = FDatabaseName.get_Strings(i).Trim();
                int eq = line.IndexOf('=');
                AddString(106, eq < 0 ? line : line.Substring(0, eq)); // isc_spb_dbname
                // A database line may be name=length, as with backup files: 'db1.fdb=50000' sends
                // the name and then a length item of 50000.
                if (eq >= 0) AddInteger(11, int.Parse(line.Substring(eq + 1))); // isc_spb_res_length
            }
            // A page size item is sent only when the value is positive; zero sends none.
            if (FPageSize > 0) AddInteger(10, FPageSize); // isc_spb_res_page_size
            if (FVerbose) FStartParams.Add(107);
            // Shifting moves bit k of the option set to bit k+8, so bit 0 becomes 0x100 and bit 1
            // becomes 0x200.
            AddInteger(108, (int)FOptions << 8); // isc_spb_options: isc_spb_res_deactivate_idx (0x100) and up, in the order of TRestoreOption
        }

        public TStrings DatabaseName { get => FDatabaseName; set => FDatabaseName.Assign(value); }
        public TStrings BackupFile { get => FBackupFile; set => FBackupFile.Assign(value); }
        public TRestoreOptions Options { get => FOptions; set => FOptions = value; }
        public int PageSize { get => FPageSize; set => FPageSize = value; }
    }

    /// <summary>Validates (and on request repairs or sweeps) DatabaseName.</summary>
    public class TIBValidationService : TIBControlAndQueryService
    {
        internal string FDatabaseName = "";
        internal TValidateOptions FOptions = TValidateOptions.ValidateDB;

        public TIBValidationService(Component AOwner) : base(AOwner) { }

        /// <summary>
        /// Position i holds the request bit for bit i of TValidateOptions; the table is not in
        /// ascending order.
        /// </summary>
        static readonly int[] Flags = { 0x08, 0x10, 0x20, 0x40, 0x04, 0x02, 0x01, 0x80 };

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            if (string.IsNullOrEmpty(FDatabaseName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(3); // isc_action_svc_repair
            AddString(106, FDatabaseName);
            int options = 0;
            for (int i = 0; i < Flags.Length; i++)
                if (((int)FOptions & (1 << i)) != 0) options |= Flags[i];
            AddInteger(108, options);
        }

        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
        public TValidateOptions Options { get => FOptions; set => FOptions = value; }
    }

    /// <summary>The statistics of DatabaseName (header, data and index pages ...) as text.</summary>
    public class TIBStatisticalService : TIBControlAndQueryService
    {
        internal string FDatabaseName = "";
        internal TStatOptions FOptions = TStatOptions.HeaderPages;

        public TIBStatisticalService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            if (string.IsNullOrEmpty(FDatabaseName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(11); // isc_action_svc_db_stats
            AddString(106, FDatabaseName);
            AddInteger(108, (int)FOptions); // isc_spb_sts_*: the flags in the order of TStatOption
        }

        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
        public TStatOptions Options { get => FOptions; set => FOptions = value; }
    }

    /// <summary>The server's log.</summary>
    public class TIBLogService : TIBControlAndQueryService
    {
        public TIBLogService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            // The log task needs no database or options, so the request is the action byte alone.
            AddAction(12); // isc_action_svc_get_fb_log
        }
    }

    /// <summary>A task on the users of the security database: adds the user UserName with its password.</summary>
    public class TIBSecurityService : TIBControlAndQueryService
    {
        internal string FUserName = "", FPassword = "";

        public TIBSecurityService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            base.SetServiceStartOptions();
            // An empty password is still sent, as a zero-length string: item, 0, 0.
            if (FUserName == "") Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(4); // isc_action_svc_add_user
            AddString(7, FUserName); // isc_spb_sec_username
            AddString(8, FPassword); // isc_spb_sec_password
        }

        public string UserName { get => FUserName; set => FUserName = value ?? ""; }
        public string Password { get => FPassword; set => FPassword = value ?? ""; }
    }

    /// <summary>A task on the properties of DatabaseName.</summary>
    public class TIBConfigService : TIBControlService
    {
        internal string FDatabaseName = "";

        public TIBConfigService(Component AOwner) : base(AOwner) { }

        protected internal override void SetServiceStartOptions()
        {
            // This class does not derive from the query service, so there is no Eof to reset and
            // no base call to make.
            if (string.IsNullOrEmpty(FDatabaseName)) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeStartParamsError, null);
            AddAction(8); // isc_action_svc_properties
            AddString(106, FDatabaseName);
        }

        public string DatabaseName { get => FDatabaseName; set => FDatabaseName = value ?? ""; }
    }

    public class TDatabaseInfo
    {
        /// <summary>
        /// Filled by TIBServerProperties.Fetch from the svr_db_info block; DbName gets one entry
        /// per database name reported.
        /// </summary>
        public int NoOfAttachments, NoOfDatabases;
        public readonly List<string> DbName = new List<string>();
    }

    public class TVersionInfo
    {
        public string ServerVersion = "", ServerImplementation = "";
        public int ServiceVersion;
    }

    /// <summary>What the server tells of itself: its databases and its version.</summary>
    public class TIBServerProperties : TIBCustomService
    {
        /// <summary>
        /// Both parts are queried by default; clearing both makes Fetch fail with a query-params
        /// error before anything is sent.
        /// </summary>
        internal TPropertyOptions FOptions = TPropertyOptions.Database | TPropertyOptions.Version;
        internal readonly TDatabaseInfo FDatabaseInfo = new TDatabaseInfo();
        internal readonly TVersionInfo FVersionInfo = new TVersionInfo();

        public TIBServerProperties(Component AOwner) : base(AOwner) { }

        /// <summary>Queries the items that Options asks for.</summary>
        public void Fetch()
        {
            var items = new List<byte>();
            if ((FOptions & TPropertyOptions.Database) != 0) items.Add(50); // isc_info_svc_svr_db_info
            // The reply is parsed by item tag, so the order requested here does not fix the order
            // read.
            if ((FOptions & TPropertyOptions.Version) != 0) items.AddRange(new byte[] { 55, 56, 54 }); // server_version, implementation, version
            if (items.Count == 0) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeQueryParamsError, null);
            FQueryParams = items.ToArray();
            InternalServiceQuery();
            // DbName is cleared first so repeated fetches do not pile up names; the counts and
            // version fields are only overwritten when their items appear.
            FDatabaseInfo.DbName.Clear();
            int pos = 0;
            // Walks tagged items until the end marker or the end of the buffer; any unknown tag is
            // a parsing error.
            while (pos < FBufferSize && OutputByte(pos) != isc_info_end)
            {
                byte item = OutputByte(pos++);
                switch (item)
                {
                    case 50:
                        // the block ends with isc_info_flag_end
                        while (OutputByte(pos) != 127 && OutputByte(pos) != isc_info_end)
                        {
                            byte sub = OutputByte(pos++);
                            if (sub == 5) FDatabaseInfo.NoOfAttachments = ParseInteger(ref pos); // isc_spb_num_att
                            else if (sub == 6) FDatabaseInfo.NoOfDatabases = ParseInteger(ref pos); // isc_spb_num_db
                            else if (sub == 106) FDatabaseInfo.DbName.Add(ParseString(ref pos));
                            else Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeOutputParsingError, new object[] { sub });
                        }
                        // Steps over the byte that ended the block.
                        pos++;
                        break;
                    case 55: FVersionInfo.ServerVersion = ParseString(ref pos); break;
                    case 56: FVersionInfo.ServerImplementation = ParseString(ref pos); break;
                    case 54: FVersionInfo.ServiceVersion = ParseInteger(ref pos); break;
                    default: Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeOutputParsingError, new object[] { item }); break;
                }
            }
        }

        public TPropertyOptions Options { get => FOptions; set => FOptions = value; }
        [Browsable(false)] public TDatabaseInfo DatabaseInfo => FDatabaseInfo;
        [Browsable(false)] public TVersionInfo VersionInfo => FVersionInfo;
    }
}
