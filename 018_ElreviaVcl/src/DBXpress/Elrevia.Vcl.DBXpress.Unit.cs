/*
 * Defines packed record layouts for passing field, object and transaction descriptions to native
 * code, plus three managed helpers. TSQLResourceMgr tracks command handles, connection handles and
 * module values in lock-guarded lists, and lets a callback be attached to or detached from a
 * tracked connection. TConnectionAdmin opens a driver settings file and a connection settings file
 * when constructed. It answers each IConnectionAdmin call by reading or rewriting ini sections in
 * one of those files. TSQLBlobStream copies a blob field's current bytes from an open SQL dataset
 * into memory when it is created.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.SqlExpr;
using Elrevia.Vcl.SqlTimSt;
using Elrevia.Vcl.DBConnAdmin;
using Elrevia.Vcl.DBXpress;
namespace Elrevia.Vcl.DBXpress
{
	/// <summary>
	/// Pack = 1 removes padding, so the fields sit back to back in declaration order; for example,
	/// iFldNum occupies bytes 0 and 1 and szName starts at byte 2.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct FLDDesc
	{
		public ushort iFldNum;
		/// <summary>
		/// Marshaled inline as a fixed 32-character buffer, so a name holds at most 31 characters
		/// plus the terminator when copied to native memory.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szName;
		public ushort iFldType;
		public ushort iSubType;
		public short iUnits1;
		public short iUnits2;
		public ushort iOffset;
		public uint iLen;
		public ushort iNullOffset;
		public FLDVchk efldvVchk;
		public FLDRights efldrRights;
		public WordBool bCalcField;
		/// <summary>
		/// Two ushorts stored inline in the record; a default FLDDesc leaves this array null.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
		public ushort[] iUnUsed;

		#region Initialization

		/// <summary>
		/// Allocates the two slots that the inline layout reserves for iUnUsed; call it before
		/// marshaling or before CloneArrays.
		/// </summary>
		public void __Initialize__()
		{
			iUnUsed = new ushort[2];
		}

		/// <summary>
		/// Copying a struct copies only the array reference, so two FLDDesc values share iUnUsed
		/// until one of them calls this; it throws if the array was never allocated.
		/// </summary>
		public void CloneArrays()
		{
			this.iUnUsed = (ushort[])this.iUnUsed.Clone();
		}

		#endregion
	} // FLDDesc

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ObjAttrDesc
	{
		public ushort iFldNum;
		/// <summary>
		/// LPStr marshals the name as a pointer to a separate null-terminated ANSI string, unlike
		/// the inline buffers in FLDDesc and ObjTypeDesc.
		/// </summary>
		[MarshalAs(UnmanagedType.LPStr)]
		public string pszAttributeName;
	} // ObjAttrDesc

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ObjTypeDesc
	{
		public ushort iFldNum;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
		public string szTypeName;
	} // ObjTypeDesc

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct ObjParentDesc
	{
		public ushort iFldNum;
		public ushort iParentFldNum;
	} // ObjParentDesc

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TTransactionDesc
	{
		public uint TransactionID;
		public uint GlobalID;
		public TTransIsolationLevel IsolationLevel;
		public uint CustomIsolation;
	} // TTransactionDesc

} // Elrevia.Vcl.DBXpress


namespace Elrevia.Vcl.SqlExpr
{
	using Elrevia.Vcl;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.SqlTimSt;
	using Elrevia.Vcl.DBXpress;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;

internal partial class TSQLResourceMgr : IDisposable
{
    /// <summary>
    /// Code in this class that scans a list wraps the scan in LockList and UnlockList, so the list
    /// can't change partway through.
    /// </summary>
    internal TThreadList FCommands;
    /// <summary>
    /// Holds boxed TConnectionInfo values, one per AddConnection call, with no check for duplicate
    /// handles.
    /// </summary>
    internal TThreadList FConnections;
    internal TThreadList FModules;
    protected internal bool Disposed_;

    public TSQLResourceMgr()
    {
        this.FCommands = new TThreadList();
        this.FConnections = new TThreadList();
        this.FModules = new TThreadList();
    } // Create

    public virtual void Dispose()
    {
        // Disposed_ makes a second Dispose call a no-op.
        if (!this.Disposed_)
        {
            this.a();
            GC.SuppressFinalize(this);
            this.Disposed_ = true;
        }
    } // Dispose

    public void AddCommand(IntPtr Command)
    {
        this.FCommands.Add(Command);
    } // AddCommand

    public void RemoveCommand(IntPtr Command)
    {
        this.FCommands.Remove(Command);
    } // RemoveCommand

    public void AddConnection(IntPtr Connection)
    {
        TConnectionInfo Info;
        Info.FConnection = Connection;
        // A connection starts with no callback; AddCallback fills one in later.
        Info.FCallback = null;
        this.FConnections.Add(Info);
    } // AddConnection

    public void RemoveConnection(IntPtr Connection)
    {
        TList List = this.FConnections.LockList();
        try
        {
            // Stops at the first entry for the handle, so if the same handle was added twice, one
            // entry remains.
            for (int i = 0; i < List.Count; i++)
                if (((TConnectionInfo)List[i]).FConnection == Connection)
                {
                    List.Delete(i);
                    break;
                }
        }
        finally
        {
            this.FConnections.UnlockList();
        }
    } // RemoveConnection

    public void AddCallback(IntPtr Connection, TSQLCallbackEvent Callback)
    {
        TList List = this.FConnections.LockList();
        try
        {
            // If no entry matches Connection, the callback is dropped without notice.
            for (int i = 0; i < List.Count; i++)
            {
                TConnectionInfo Info = (TConnectionInfo)List[i];
                if (Info.FConnection == Connection)
                {
                    Info.FCallback = Callback;
                    // Info is an unboxed copy of the stored struct, so the new callback must be
                    // written back here or the change is lost.
                    List[i] = Info;
                    break;
                }
            }
        }
        finally
        {
            this.FConnections.UnlockList();
        }
    } // AddCallback

    public void RemoveCallback(IntPtr Connection)
    {
        TList List = this.FConnections.LockList();
        try
        {
            for (int i = 0; i < List.Count; i++)
            {
                TConnectionInfo Info = (TConnectionInfo)List[i];
                if (Info.FConnection == Connection)
                {
                    // Keeps the entry and clears only its callback, unlike RemoveConnection, which
                    // deletes the entry.
                    Info.FCallback = null;
                    List[i] = Info;
                    break;
                }
            }
        }
        finally
        {
            this.FConnections.UnlockList();
        }
    } // RemoveCallback

    public void AddModule(int Module)
    {
        this.FModules.Add(Module);
    } // AddModule

} // TSQLResourceMgr


} // Elrevia.Vcl.SqlExpr


namespace Elrevia.Vcl.SqlExpr
{
	using System.Runtime.InteropServices;
	using Elrevia.Vcl;
	using Elrevia.Vcl.DBXpress;
	using Elrevia.Vcl.Windows;

/// <summary>
/// Auto layout lets the runtime reorder the fields; the struct is kept only in managed lists and
/// isn't laid out for native calls.
/// </summary>
[StructLayout(LayoutKind.Auto)]
internal struct TConnectionInfo
{
    public IntPtr FConnection;
    public TSQLCallbackEvent FCallback;
} // TConnectionInfo


} // Elrevia.Vcl.SqlExpr


namespace Elrevia.Vcl.DBConnAdmin
{
	using Elrevia.Vcl;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.IniFiles;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.SqlConst;
	using Elrevia.Vcl.SqlExpr;
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;

public partial class TConnectionAdmin : IConnectionAdmin, IDisposable
{
    internal TIniFile FDriverConfig;
    internal TIniFile FConnectionConfig;
    protected internal bool Disposed_;

    protected internal int GetDriverNames(TStrings List)
    {
        // Fills List with the key names of the Installed Drivers section of the driver file; the
        // result is List.Count after that read.
        this.DriverConfig.ReadSection("Installed Drivers", List);
        return List.Count;
    } // GetDriverNames
    /// <summary>
    /// Each explicit IConnectionAdmin member only forwards to the protected method of the same
    /// name, so behavior changes belong in those methods.
    /// </summary>
    int Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverNames(TStrings List)
    {
        return this.GetDriverNames(List);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverNames

    protected internal int GetDriverParams(string DriverName, TStrings Params)
    {
        // The holder carries the caller's own TStrings object, so RemoveParam edits it in place.
        // With library entries stripped, a section holding DriverName, LibraryName, VendorLib,
        // HostName and User returns 3.
        ParamsHolder Data = new ParamsHolder() { Params = Params };
        this.DriverConfig.ReadSectionValues(DriverName, Data.Params);
        RemoveParam(ref Data, "LibraryName");
        RemoveParam(ref Data, "VendorLib");
        return Data.Params.Count;
    } // GetDriverParams
    int Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverParams(string DriverName, TStrings Params)
    {
        return this.GetDriverParams(DriverName, Params);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverParams

    protected internal void GetDriverLibNames(string DriverName, ref string LibraryName, ref string VendorLibrary)
    {
        // Reads the two entries that GetDriverParams hides; a missing entry yields an empty
        // string.
        LibraryName = this.DriverConfig.ReadString(DriverName, "LibraryName", "");
        VendorLibrary = this.DriverConfig.ReadString(DriverName, "VendorLib", "");
    } // GetDriverLibNames
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverLibNames(string DriverName, ref string LibraryName, ref string VendorLibrary)
    {
        this.GetDriverLibNames(DriverName, ref LibraryName, ref VendorLibrary);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetDriverLibNames

    protected internal int GetConnectionNames(TStrings List, string DriverName)
    {
        this.ConnectionConfig.ReadSections(List);

        // With an empty driver name, every section is returned; otherwise the list is narrowed to
        // sections whose DriverName value compares equal.
        if (!String.Equals(DriverName, "", StringComparison.Ordinal))
        {
            List.BeginUpdate();
            try
            {
                // Walks backward so that Delete doesn't shift entries not yet visited; with [A, B,
                // C], deleting C at index 2 leaves A and B at 0 and 1. A section lacking
                // DriverName reads as empty and is dropped.
                for (int i = List.Count - 1; i >= 0; i--)
                    if (Elrevia.Vcl.SysUtils.Unit.WideCompareText(this.ConnectionConfig.ReadString(List[i], "DriverName", ""), DriverName) != 0)
                        List.Delete(i);
            }
            finally
            {
                List.EndUpdate();
            }
        }

        return List.Count;
    } // GetConnectionNames
    int Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionNames(TStrings List, string DriverName)
    {
        return this.GetConnectionNames(List, DriverName);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionNames

    protected internal int GetConnectionParams(string ConnectionName, TStrings Params)
    {
        // Loads the section's lines as name=value pairs; the count is the number of lines read.
        this.ConnectionConfig.ReadSectionValues(ConnectionName, Params);
        return Params.Count;
    } // GetConnectionParams
    int Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionParams(string ConnectionName, TStrings Params)
    {
        return this.GetConnectionParams(ConnectionName, Params);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionParams

    protected internal void GetConnectionParamValues(string ParamName, TStrings Values)
    {
        // Reads key names from the driver file, not the connection file, using ParamName as the
        // section name.
        this.DriverConfig.ReadSection(ParamName, Values);
    } // GetConnectionParamValues
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionParamValues(string ParamName, TStrings Values)
    {
        this.GetConnectionParamValues(ParamName, Values);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.GetConnectionParamValues

    protected internal void AddConnection(string ConnectionName, string DriverName)
    {
        TStrings List = new TStringList();
        try
        {
            this.GetDriverParams(DriverName, List);
            // DriverName goes first in the section; GetConnectionNames filters on this value.
            List.Insert(0, Unit.FormatNameValue("DriverName", DriverName));
            // IndexOfName gives -1 when GetDriverFunc is absent, so only a present entry is
            // deleted.
            int i = List.IndexOfName("GetDriverFunc");
            if (i != -1)
                List.Delete(i);
            Unit.WriteSection(this.ConnectionConfig, ConnectionName, List);
        }
        finally
        {
            // The finally frees the temporary list even if reading or writing throws.
            List.Free();
        }
    } // AddConnection
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.AddConnection(string ConnectionName, string DriverName)
    {
        this.AddConnection(ConnectionName, DriverName);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.AddConnection

    protected internal void DeleteConnection(string ConnectionName)
    {
        this.ConnectionConfig.EraseSection(ConnectionName);
    } // DeleteConnection
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.DeleteConnection(string ConnectionName)
    {
        this.DeleteConnection(ConnectionName);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.DeleteConnection

    protected internal void ModifyConnection(string ConnectionName, TStrings Params)
    {
        // Params becomes the section's content through WriteSection, the same helper that
        // AddConnection and RenameConnection use.
        Unit.WriteSection(this.ConnectionConfig, ConnectionName, Params);
    } // ModifyConnection
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.ModifyConnection(string ConnectionName, TStrings Params)
    {
        this.ModifyConnection(ConnectionName, Params);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.ModifyConnection

    protected internal void RenameConnection(string OldName, string NewName)
    {
        TStrings List = new TStringList();
        try
        {
            // The params are read before the old section is erased; reversing the order would copy
            // an empty section. If writing fails after the erase, the old section is already gone.
            this.GetConnectionParams(OldName, List);
            this.ConnectionConfig.EraseSection(OldName);
            Unit.WriteSection(this.ConnectionConfig, NewName, List);
        }
        finally
        {
            List.Free();
        }
    } // RenameConnection
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.RenameConnection(string OldName, string NewName)
    {
        this.RenameConnection(OldName, NewName);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.RenameConnection

    protected internal void ModifyDriverParams(string DriverName, TStrings Params)
    {
        Unit.WriteSection(this.DriverConfig, DriverName, Params);
    } // ModifyDriverParams
    void Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.ModifyDriverParams(string DriverName, TStrings Params)
    {
        this.ModifyDriverParams(DriverName, Params);
    } // Elrevia.Vcl.DBConnAdmin.IConnectionAdmin.ModifyDriverParams

    public TConnectionAdmin()
    {
        // Each path is checked for existence before its TIniFile is created; a missing file is
        // reported through DatabaseErrorFmt, with the path as the format argument.
        string Path = Elrevia.Vcl.SqlExpr.Unit.GetDriverRegistryFile(true);
        if (!Elrevia.Vcl.SysUtils.Unit.FileExists(Path))
            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.SqlConst.Unit.SMissingDriverRegFile, new object[] { Path }, null);
        this.FDriverConfig = new TIniFile(Path);
        Path = Elrevia.Vcl.SqlExpr.Unit.GetConnectionRegistryFile(true);
        if (!Elrevia.Vcl.SysUtils.Unit.FileExists(Path))
            Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.SqlConst.Unit.SMissingDriverRegFile, new object[] { Path }, null);
        this.FConnectionConfig = new TIniFile(Path);
    } // Create

    public virtual void Dispose()
    {
        if (!this.Disposed_)
        {
            // FreeAndNil needs an object reference, so each field is moved into Config, freed, and
            // the result stored back. Afterward ConnectionConfig and DriverConfig return null. The
            // connection file is released before the driver file.
            object Config = this.FConnectionConfig;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Config);
            this.FConnectionConfig = Config as TIniFile;
            Config = this.FDriverConfig;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref Config);
            this.FDriverConfig = Config as TIniFile;
            this.Disposed_ = true;
        }
    } // Dispose

    [Browsable(false)]
    public TIniFile ConnectionConfig
    {
        get { return this.FConnectionConfig; }
    } // ConnectionConfig

    [Browsable(false)]
    public TIniFile DriverConfig
    {
        get { return this.FDriverConfig; }
    } // DriverConfig

    /// <summary>
    /// Deletes only the first line with that name; if Name is absent, nothing changes.
    /// </summary>
    private static void RemoveParam(ref ParamsHolder Data, string Name)
    {
        int i = Data.Params.IndexOfName(Name);
        if (i > -1)
            Data.Params.Delete(i);
    } // RemoveParam

} // TConnectionAdmin


} // Elrevia.Vcl.DBConnAdmin


namespace Elrevia.Vcl.SqlExpr
{
	using Elrevia.Vcl;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.SqlTimSt;
	using Elrevia.Vcl.DBXpress;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;

public partial class SPParamDesc
{
    /// <summary>
    /// Unlike the structs above, this is a class with no layout attribute, so instances are shared
    /// by reference.
    /// </summary>
    public ushort iParamNum;
    public string szName;
    public TParamType iArgType;
    public TFieldType iDataType;
    public short iUnits1;
    public short iUnits2;
    public uint iLen;
} // SPParamDesc


} // Elrevia.Vcl.SqlExpr


namespace Elrevia.Vcl.SqlExpr
{
	using Elrevia.Vcl;
	using Elrevia.Vcl.Db;
	using Elrevia.Vcl.Classes;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Vcl.SqlTimSt;
	using Elrevia.Vcl.DBXpress;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using Elrevia.Delphi;
	using Elrevia.Delphi.System;

public partial class TSQLBlobStream : TMemoryStream, IDisposable
{
    /// <summary>
    /// FDataSet and FFieldNo are captured once at construction and together identify which blob
    /// ReadBlobData loads.
    /// </summary>
    internal TCustomSQLDataSet FDataSet;
    internal TBlobField FField;
    internal int FFieldNo;
    protected internal bool Disposed_;

    public TSQLBlobStream(TBlobField Field, TBlobStreamMode Mode = TBlobStreamMode.bmRead)
    {
        // The dataset must be open and must be a TCustomSQLDataSet, or the cast below throws.
        if (!Field.DataSet.Active)
            Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SDataSetClosed, null);
        this.FField = Field;
        this.FDataSet = (TCustomSQLDataSet)this.FField.DataSet;
        this.FFieldNo = this.FField.FieldNo;
        // The blob is read right away, so the stream holds the bytes of the record that is current
        // at creation.
        this.ReadBlobData();
    } // Create

    public virtual void Dispose()
    {
        if (!this.Disposed_)
            this.Disposed_ = true;
    } // Dispose

    /// <summary>
    /// Rebuilds the stream contents from the dataset and leaves Position at 0, so a reader starts
    /// at the first byte; calling it again after the record changes refreshes the data.
    /// </summary>
    public void ReadBlobData()
    {
        base.Clear();
        // GetBlobSize gives the byte length; zero skips the allocation and leaves the stream
        // empty.
        int i = (int)Unit.GetBlobSize(this.FDataSet, this.FFieldNo);
        this.SetSize(i);
        if (i != 0)
        {
            // A 1000-byte blob gets a 1000-byte unmanaged buffer that GetFieldData fills; the
            // finally frees it whether or not the copy succeeds.
            IntPtr p = Marshal.AllocHGlobal(i);
            try
            {
                if (this.FDataSet.GetFieldData(this.FField, p, true))
                {
                    // Bytes move from unmanaged memory into the dataset's FBlobBuffer and then
                    // into the stream. The count used is FCurrentBlobSize, not i, and nothing is
                    // written when GetFieldData returns false.
                    Marshal.Copy(p, this.FDataSet.FBlobBuffer, 0, (int)this.FDataSet.FCurrentBlobSize);
                    base.Write(this.FDataSet.FBlobBuffer, (int)this.FDataSet.FCurrentBlobSize);
                }
                base.Position = 0;
            }
            finally
            {
                Marshal.FreeHGlobal(p);
            }
        }
    } // ReadBlobData

} // TSQLBlobStream


} // Elrevia.Vcl.SqlExpr
