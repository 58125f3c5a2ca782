using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBHeader;

namespace Elrevia.Vcl.IBSQL
{
    /// <summary>
    /// An XSQLDA in unmanaged memory, the descriptor of a statement's parameters or of its output
    /// columns, with one TIBXSQLVAR over each of its entries. FNames holds each entry's name by
    /// position; entries may share a name (a parameter used twice), and a value set through one of
    /// them is written to all.
    /// </summary>
    public class TIBXSQLDA : IDisposable
    {
        internal TIBSQL FSQL;
        internal IntPtr FXSQLDA;
        internal int FCount;
        internal int FSize;
        internal TStringList FNames;
        internal readonly List<TIBXSQLVAR> FXSQLVARs = new List<TIBXSQLVAR>();
        internal string FUniqueRelationName;
        internal bool FDisposed;

        public TIBXSQLDA(TIBSQL Query)
        {
            FSQL = Query;
            FNames = new TStringList();
        }

        public virtual void Dispose()
        {
            if (FDisposed) return;
            FDisposed = true;
            FreeData();
            foreach (TIBXSQLVAR v in FXSQLVARs) v.Dispose();
            if (FXSQLDA != IntPtr.Zero) Marshal.FreeHGlobal(FXSQLDA);
            FXSQLDA = IntPtr.Zero;
            FNames.Free();
        }

        public void Free() => Dispose();

        /// <summary>Bytes before the first entry: the header laid out with the entries' pointer alignment.</summary>
        internal static int HeaderSize => (20 + IntPtr.Size - 1) / IntPtr.Size * IntPtr.Size;

        internal bool Version1 => Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary().GetIBClientVersion() < 7m;

        internal int VarSize => Marshal.SizeOf(Version1 ? typeof(TXSQLVAR_V1) : typeof(TXSQLVAR));

        /// <summary>Makes room for Value entries, keeping the TIBXSQLVARs already made.</summary>
        protected internal void SetCount(int Value)
        {
            FreeData();
            int size = HeaderSize + System.Math.Max(Value, 1) * VarSize;
            if (FXSQLDA == IntPtr.Zero) FXSQLDA = Marshal.AllocHGlobal(size);
            else FXSQLDA = Marshal.ReAllocHGlobal(FXSQLDA, (IntPtr)size);
            for (int i = 0; i < size; i++) Marshal.WriteByte(FXSQLDA, i, 0);
            FSize = size;
            Marshal.WriteInt16(FXSQLDA, 0, Version1 ? Elrevia.Vcl.IBHeader.Unit.SQLDA_VERSION1 : Elrevia.Vcl.IBHeader.Unit.SQLDA_VERSION2);
            Marshal.WriteInt16(FXSQLDA, 16, (short)Value);
            Marshal.WriteInt16(FXSQLDA, 18, (short)Value);
            while (FXSQLVARs.Count < Value) FXSQLVARs.Add(new TIBXSQLVAR(this, FSQL));
            for (int i = 0; i < FXSQLVARs.Count; i++)
            {
                FXSQLVARs[i].Position = i;
                FXSQLVARs[i].Data.XSqlVar = i < Value ? FXSQLDA + HeaderSize + i * VarSize : IntPtr.Zero;
            }
            FCount = Value;
            FNames.Clear();
        }

        /// <summary>The number of entries the client library described (sqld); more than Count means the descriptor must grow.</summary>
        internal int Described => FXSQLDA == IntPtr.Zero ? 0 : Marshal.ReadInt16(FXSQLDA, 18);

        /// <summary>
        /// After a describe: names each entry (Names gives parameter names by position; output
        /// columns take their alias) and gives it a data buffer of its type's size and, when
        /// nullable, a null indicator.
        /// </summary>
        public void Initialize(IList<string> Names)
        {
            FNames.Clear();
            FUniqueRelationName = null;
            bool sameRelation = true;
            for (int i = 0; i < FCount; i++)
            {
                TIBXSQLVAR v = FXSQLVARs[i];
                string name = Names != null ? (i < Names.Count ? Names[i] : "") : v.Data.AliasName;
                if (string.IsNullOrEmpty(name)) name = Names != null ? "" : "F_" + (i + 1);
                v.ColumnName = name;
                v.Changed = false;
                FNames.Add(name);
                int size = v.Data.SqlDef == 448 ? v.Data.SqlLen + 2 : v.Data.SqlLen;
                v.Data.SetDataSize(0, System.Math.Max(size, 1));
                if (v.HasNullFlag()) v.Data.SetIndSize(0, sizeof(short));
                else v.Data.SqlInd = IntPtr.Zero;
                string rel = Names == null ? v.Data.RelName : null;
                if (i == 0) FUniqueRelationName = rel;
                else if (rel != FUniqueRelationName) sameRelation = false;
            }
            if (!sameRelation || string.IsNullOrEmpty(FUniqueRelationName)) FUniqueRelationName = null;
        }

        internal void FreeData()
        {
            if (FXSQLDA == IntPtr.Zero) return;
            for (int i = 0; i < FCount; i++)
            {
                TSQLVAR d = FXSQLVARs[i].Data;
                if (d.SqlData != IntPtr.Zero) Marshal.FreeHGlobal(d.SqlData);
                if (d.SqlInd != IntPtr.Zero) Marshal.FreeHGlobal(d.SqlInd);
                d.SqlData = IntPtr.Zero;
                d.SqlInd = IntPtr.Zero;
            }
        }

        public TIBXSQLVAR this[int Idx]
        {
            get
            {
                if (Idx < 0 || Idx >= FCount) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeXSQLDAIndexOutOfRange, new object[] { Idx });
                return FXSQLVARs[Idx];
            }
        }

        /// <summary>The entry named Idx, or null.</summary>
        public TIBXSQLVAR GetXSQLVARByName(string Idx)
        {
            for (int i = 0; i < FCount; i++)
                if (string.Equals(FNames.get_Strings(i), Idx, StringComparison.OrdinalIgnoreCase)) return FXSQLVARs[i];
            return null;
        }

        public TIBXSQLVAR ByName(string Idx)
        {
            TIBXSQLVAR result = GetXSQLVARByName(Idx);
            if (result == null) Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeFieldNotFound, new object[] { Idx });
            return result;
        }

        [Browsable(false)] public IntPtr AsXSQLDA => FCount == 0 ? IntPtr.Zero : FXSQLDA;
        [Browsable(false)] public int Count { get => FCount; set => SetCount(value); }
        [Browsable(false)] public string UniqueRelationName => FUniqueRelationName;
        [Browsable(false)] public int RecordSize => FSize;

        static TIBXSQLDA()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
