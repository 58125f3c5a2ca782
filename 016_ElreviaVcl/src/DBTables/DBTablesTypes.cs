using System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.BDE;

namespace Elrevia.Vcl.DBTables
{
    /// <summary>The flags a BDE dataset raises while it needs its database open (0 to 15).</summary>
    [Flags]
    public enum TDBFlags : ushort
    {
    }

    public delegate void TUpdateErrorEvent(TDataSet DataSet, EDatabaseError E, TUpdateKind UpdateKind, ref TUpdateAction UpdateAction);

    public delegate void TUpdateRecordEvent(TDataSet DataSet, TUpdateKind UpdateKind, ref TUpdateAction UpdateAction);

    /// <summary>The filer handed to DefineProperties, kept for the stored-or-not decision.</summary>
    internal struct FilerState
    {
        internal TFiler Filer;
    }

    internal struct FilerReference
    {
        internal TFiler Filer;
    }

    /// <summary>The mapping being parsed by TBatchMove.Execute: its index and its two field names.</summary>
    internal struct TableCopySpec
    {
        internal int I;
        internal string DestName;
        internal string SourceName;
    }

    internal struct MessagesHolder
    {
        internal TStrings Messages;
    }

    /// <summary>A statement that TDatabase.Execute runs: its text, whether it is cached, the cursor it gives.</summary>
    internal struct StatementState
    {
        internal IntPtr Cursor;
        internal bool Cache;
        internal string SQL;
    }

    internal struct AliasInfo
    {
        internal TStringList AliasParams;
        internal bool Aliased;
    }

    /// <summary>One index read back from the engine.</summary>
    internal struct IndexDefinition
    {
        internal string Src;
        internal string IdxName;
        internal string Flds;
        internal string DescFlds;
        internal TIndexOptions Opts;
    }

    /// <summary>The descriptors TTable.CreateTable hands to DbiCreateTable.</summary>
    internal struct TableCreateInfo
    {
        internal CRTblDesc TableDesc;
        internal IDXDesc[] IndexDescs;
        internal VCHKDesc[] ValChecks;
        internal FLDDesc LvlFldDesc;
        internal string Level;
        internal System.Text.StringBuilder SQLLName;
    }

    internal struct ParamsHolder
    {
        internal TParams AParams;
    }

    public delegate void TBDEInitProc(TSession Session);
}
