// Stand-in for the client-dataset engine (midas.dll): the dataset base (IDSBase). It holds the fields, optional
// parameters, records with their change log (each insert, change and delete, undone in reverse), indexes and blobs;
// it streams itself as a packet, gives its change log as a delta, merges the provider's error packet back
// (Reconcile_MD) and takes further packets (AppendData). A nested field has a base of its own (GetEmbeddedDS), which
// holds the detail records of every master record and shares its master's change log; the delta, the error packet
// and the packets carry the detail records under their master's.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Elrevia.Delphi.System;
using Elrevia.Vcl.DSIntf;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class Index
    {
        public string Name;
        public int[] Fields = new int[0];
        public bool[] Descending = new bool[0], CaseInsensitive = new bool[0];
        public bool Unique;
    }

    class Change
    {
        public Record Rec;
        public byte[] Data, Original;
        public byte Attr;
        public bool Inserted;
        public DSBase Base;
    }

    class DSBase : IDSBase
    {
        public const ushort ErrNotSupported = 0x3E8, ErrNoRecord = 0x2204, ErrRequired = 0x2604, ErrConstraint = 0x2EAE, ErrKeyViol = 0x2601, ErrReadOnly = 0x2A0B;
        public readonly List<Field> Fields = new List<Field>();
        public readonly List<Param> Params = new List<Param>();
        public readonly List<Record> Records = new List<Record>();
        public readonly Dictionary<int, byte[]> Blobs = new Dictionary<int, byte[]>();
        readonly List<Change> log = new List<Change>();
        /// <summary>The change log, one for a base and the nested bases under it (a nested base's is its master's).</summary>
        public List<Change> Log => Parent == null ? log : Parent.Log;
        /// <summary>For a nested base, the base of its master records; for any base, the record its cursors stand on last.</summary>
        public DSBase Parent;
        public Record Current;
        public readonly List<Index> Indexes = new List<Index> { new Index { Name = D.szDEFAULT_ORDER }, new Index { Name = D.szCHANGEINDEX } };
        public readonly List<DSCursor> Cursors = new List<DSCursor>();
        readonly Dictionary<DSProp, uint> props = new Dictionary<DSProp, uint> { { DSProp.dspropLOGCHANGES, 1 } };
        public bool IsDelta;
        public int RecordSize, Version;
        int nextId;
        byte[] pendingOriginal;
        string constraintMessage;
        public pfDSCalcField CalcField;
        public uint CalcClientData;

        public uint Prop(DSProp p) => props.TryGetValue(p, out uint v) ? v : 0;
        public bool LogChanges => Prop(DSProp.dspropLOGCHANGES) != 0 && !IsDelta;
        /// <summary>Read-only when so set, or opened on a packet whose READONLY attribute is set (a read-only provider's).</summary>
        public bool ReadOnly => Prop(DSProp.dspropREADONLY) != 0 || Params.Exists(p => p.FieldNo == 0 && p.Name == D.szREADONLY && Array.Exists(p.Value, x => x != 0));

        /// <summary>Takes fields, parameters and the delta flag from a packet when the base has no fields yet.</summary>
        public void Define(List<Field> fields, List<Param> parameters, bool delta)
        {
            if (Fields.Count > 0) return;
            foreach (Field f in fields) AddFieldDesc(f);
            Params.AddRange(parameters);
            IsDelta = delta;
        }

        public void AddFieldDesc(Field f)
        {
            f.Offset = RecordSize;
            f.Size = Field.DataSize(f.Type, f.Units1);
            RecordSize += f.Size + 1;
            Fields.Add(f);
            if (f.Type == D.fldTABLE) (f.Embedded = f.Embedded ?? new DSBase()).Parent = this;
        }

        public Record NewRecord(byte[] image, byte attr)
        {
            var r = new Record { Id = ++nextId, Data = image, Attr = attr };
            Link(image, r.Id);
            return r;
        }

        /// <summary>Puts a record's id in its nested fields (read as null): the master id its detail records carry.</summary>
        void Link(byte[] image, int id)
        {
            foreach (Field f in Fields)
                if (f.Embedded != null)
                {
                    image[f.Offset] = D.BLANK_NULL;
                    BitConverter.GetBytes(id).CopyTo(image, f.Offset + 1);
                }
        }

        public static int MasterId(Field f, byte[] image) => BitConverter.ToInt32(image, f.Offset + 1);

        /// <summary>Adds a packet row (and gives its record): a delta keeps its rows as they are; data rebuilds each change-log entry.</summary>
        public Record AddRow(byte attr, byte[] image)
        {
            if (IsDelta) { Records.Add(NewRecord(image, attr)); return Records[Records.Count - 1]; }
            if (attr == D.dsRecOrg) { pendingOriginal = image; return null; }
            Calculate(image);
            Record rec = NewRecord(image, attr);
            if (attr == D.dsRecModified) { rec.Original = pendingOriginal ?? (byte[])image.Clone(); pendingOriginal = null; Link(rec.Original, rec.Id); }
            Records.Add(rec);
            if (attr != 0) Log.Add(new Change { Rec = rec, Data = rec.Original ?? image, Attr = 0, Inserted = attr == D.dsRecNew, Base = this });
            return rec;
        }

        /// <summary>The rows a packet of this base carries: each record (a nested base's of one master), a changed one after its original.</summary>
        public List<KeyValuePair<byte, byte[]>> Rows(int master = 0)
        {
            var rows = new List<KeyValuePair<byte, byte[]>>();
            foreach (Record r in Records)
            {
                if (Parent != null && r.Master != master) continue;
                if (IsDelta) { rows.Add(new KeyValuePair<byte, byte[]>(r.Attr, r.Data)); continue; }
                if ((r.Attr & D.dsRecNew) != 0 && r.Deleted) continue;
                if (r.Deleted) rows.Add(new KeyValuePair<byte, byte[]>(D.dsRecDeleted, r.Original ?? r.Data));
                else if ((r.Attr & D.dsRecModified) != 0)
                {
                    rows.Add(new KeyValuePair<byte, byte[]>(D.dsRecOrg, r.Original));
                    rows.Add(new KeyValuePair<byte, byte[]>(D.dsRecModified, r.Data));
                }
                else rows.Add(new KeyValuePair<byte, byte[]>(r.Attr, r.Data));
            }
            return rows;
        }

        /// <summary>
        /// The changed records (a nested base's of one master) as a delta's rows: inserted, deleted, or an original
        /// followed by its change (unchanged fields marked); an unchanged record whose detail records changed comes as it is.
        /// </summary>
        public List<KeyValuePair<Record, KeyValuePair<byte, byte[]>>> DeltaRows(int master = 0)
        {
            var rows = new List<KeyValuePair<Record, KeyValuePair<byte, byte[]>>>();
            var seen = new HashSet<Record>();
            foreach (Record r in Records)
            {
                if (Parent != null && r.Master != master) continue;
                if ((r.Attr == 0 && !Fields.Exists(f => f.Embedded != null && f.Embedded.DeltaRows(r.Id).Count > 0)) || seen.Contains(r)) continue;
                seen.Add(r);
                if ((r.Attr & D.dsRecNew) != 0) { if (!r.Deleted) rows.Add(Row(r, D.dsRecNew, r.Data)); }
                else if (r.Deleted) rows.Add(Row(r, D.dsRecDeleted, r.Original ?? r.Data));
                else if (r.Attr == 0) rows.Add(Row(r, 0, r.Data));
                else
                {
                    rows.Add(Row(r, D.dsRecOrg, r.Original));
                    byte[] changed = (byte[])r.Data.Clone();
                    foreach (Field f in Fields)
                        if (Values.Compare(Values.Get(f, r.Data, Blobs), Values.Get(f, r.Original, Blobs), false) == 0)
                        {
                            Array.Clear(changed, f.Offset, f.Size + 1);
                            changed[f.Offset] = D.BLANK_NOTCHANGED;
                        }
                    rows.Add(Row(r, D.dsRecModified, changed));
                }
            }
            return rows;
        }

        static KeyValuePair<Record, KeyValuePair<byte, byte[]>> Row(Record r, byte attr, byte[] data) =>
            new KeyValuePair<Record, KeyValuePair<byte, byte[]>>(r, new KeyValuePair<byte, byte[]>(attr, data));

        DSBase CopyStructure()
        {
            var copy = new DSBase();
            foreach (Field f in Fields) copy.AddFieldDesc(new Field { Name = f.Name, Type = f.Type, SubType = f.SubType, Units1 = f.Units1, Units2 = f.Units2, Attr = f.Attr, Calculated = f.Calculated, Embedded = f.Embedded?.CopyStructure() });
            copy.Params.AddRange(Params);
            foreach (var blob in Blobs) copy.Blobs[blob.Key] = blob.Value;
            return copy;
        }

        /// <summary>
        /// Records one change, then tells the other cursors over this base. Unlogged, a record with no logged change
        /// is left with none (a deleted one goes), and one with a logged change keeps its status.
        /// </summary>
        public void Logged(Record rec, byte[] data, byte attr, byte[] original, bool inserted, DSCursor by)
        {
            Version++;
            if (LogChanges) Log.Add(new Change { Rec = rec, Data = data, Attr = attr, Original = original, Inserted = inserted, Base = this });
            else if (!IsDelta && attr == 0) { if (rec.Deleted) Records.Remove(rec); rec.Attr = 0; rec.Original = null; }
            props[DSProp.dspropDATAHASCHANGED] = 1;
            foreach (DSCursor c in Cursors.ToArray()) if (c != by) c.Notify();
        }

        public void Undo(Change c)
        {
            Log.Remove(c);
            c.Rec.Data = c.Data;
            c.Rec.Attr = c.Attr;
            c.Rec.Original = c.Original;
            if (c.Inserted) (c.Base ?? this).Records.Remove(c.Rec);
            (c.Base ?? this).Version++;
            Version++;
        }

        /// <summary>Takes a record's changes into the data: it loses its log entries and original, a deleted one goes.</summary>
        public void Accept(Record r)
        {
            Log.RemoveAll(c => c.Rec == r);
            if (r.Deleted) Records.Remove(r);
            r.Attr = 0;
            r.Original = null;
            Version++;
        }

        public void Revert(Record r)
        {
            for (int i = Log.Count - 1; i >= 0; i--) if (Log[i].Rec == r) Undo(Log[i]);
        }

        /// <summary>Why a record to be posted is refused (0 when it is not): a required field blank, a constraint it breaks, or its key held by another record in a unique index.</summary>
        public ushort Refusal(byte[] record, Record self, int master)
        {
            if (Fields.Exists(f => (f.Attr & D.fldAttrREQUIRED) != 0 && record[f.Offset] == D.BLANK_NULL)) return ErrRequired;
            ushort broken = CheckConstraints(record);
            return broken != 0 ? broken : KeyViolated(record, self, master) ? ErrKeyViol : (ushort)0;
        }

        /// <summary>
        /// Checks a record against the field and record constraints (BDEDOMAIN_X, BDERECORD_X), each evaluated as a
        /// filter is, unless they are disabled or the base is a delta: the first that refuses it gives its message to GetErrorString.
        /// </summary>
        public ushort CheckConstraints(byte[] record)
        {
            if (IsDelta || Prop(DSProp.dspropCONSTRAINTS_DISABLED) != 0) return 0;
            foreach (Param p in Params)
            {
                if (p.Name != D.szBDEDOMX && p.Name != D.szBDERECX) continue;
                var constraint = new Expression(p.Value, this, out _, out string message);
                if (constraint.Accepts(record)) continue;
                constraintMessage = message;
                return ErrConstraint;
            }
            return 0;
        }

        /// <summary>Numbers a new record's blank auto-increment fields, each past the highest number its field holds, unless numbering is turned off.</summary>
        public void Number(IntPtr pRecBuf)
        {
            if (IsDelta || Prop(DSProp.dspropAUTOINC_DISABLED) != 0) return;
            foreach (Field f in Fields)
            {
                if (f.SubType != D.fldstAUTOINC || Marshal.ReadByte(pRecBuf, f.Offset) != D.BLANK_NULL) continue;
                long highest = 0;
                foreach (Record r in Records) highest = System.Math.Max(highest, Convert.ToInt64(Values.Get(f, r.Data, Blobs) ?? 0L));
                Marshal.WriteByte(pRecBuf, f.Offset, 0);
                Marshal.WriteInt32(pRecBuf, f.Offset + 1, (int)highest + 1);
            }
        }

        /// <summary>Whether a unique index holds a record's key in another current record (a nested base's of the same master record).</summary>
        public bool KeyViolated(byte[] record, Record self, int master) =>
            !IsDelta && Indexes.Exists(x => x.Unique && Records.Exists(r => r != self && !r.Deleted && r.Master == master && SameKey(x, r.Data, record)));

        bool SameKey(Index x, byte[] a, byte[] b)
        {
            for (int i = 0; i < x.Fields.Length; i++)
                if (Values.Compare(Values.Get(Fields[x.Fields[i] - 1], a, Blobs), Values.Get(Fields[x.Fields[i] - 1], b, Blobs), x.CaseInsensitive[i]) != 0) return false;
            return true;
        }

        /// <summary>Whether the provider marks a field as part of the key (pfInKey in its PROVFLAGS).</summary>
        public bool IsKey(Field f)
        {
            Param p = Params.Find(x => x.Name == D.szPROVFLAGS && x.FieldNo == Fields.IndexOf(f) + 1);
            return p != null && (p.Value[0] & (int)Elrevia.Vcl.Db.TProviderFlags.pfInKey) != 0;
        }

        /// <summary>A packet of one row for the provider's row request: the fields with their attributes (no expressions, a nested base's neither), then the row.</summary>
        public ushort RowPacket(byte[] row, out IntPtr Packet)
        {
            DSBase request = CopyStructure();
            void NoExpressions(DSBase x) { x.Params.RemoveAll(p => Array.IndexOf(Expression.Kinds, p.Name) >= 0); foreach (Field f in x.Fields) if (f.Embedded != null) NoExpressions(f.Embedded); }
            NoExpressions(request);
            request.Records.Add(request.NewRecord(row, 0));
            return request.StreamDS(out Packet);
        }

        /// <summary>Fills a new record's fields from their default expressions (BDEDEFAULT_X).</summary>
        public void FillDefaults(byte[] record)
        {
            foreach (Param p in Params)
            {
                if (p.Name != D.szBDEDEFX) continue;
                var value = new Expression(p.Value, this, out int fieldNo, out _);
                Values.Put(Fields[fieldNo - 1], record, value.Value(record, null), Blobs);
            }
        }

        static string Ansi(IntPtr p) => p == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(p);

        public ushort Create(uint iFields, IntPtr pFldDes, string pszName)
        {
            int size = Marshal.SizeOf(typeof(DSFLDDesc));
            for (int i = 0; i < iFields; i++)
            {
                AddField(pFldDes + i * size);
                // A nested field's descriptor is followed by its own fields' (their count in its iUnits2).
                Field f = Fields[Fields.Count - 1];
                if (f.Embedded != null) { f.Embedded.Create((uint)f.Units2, pFldDes + (i + 1) * size, null); i += f.Units2; }
            }
            return 0;
        }

        public ushort AddField(IntPtr pFldDes)
        {
            if (pFldDes == IntPtr.Zero) return 0;
            var d = (DSFLDDesc)Marshal.PtrToStructure(pFldDes, typeof(DSFLDDesc));
            var f = new Field { Name = d.szName, Type = d.iFldType, SubType = d.iFldSubType, Units1 = d.iUnits1, Units2 = d.iUnits2, Attr = d.iFldAttr, Calculated = d.bCalculated };
            int old = RecordSize;
            AddFieldDesc(f);
            foreach (Record r in Records)
            {
                Array.Resize(ref r.Data, RecordSize);
                r.Data[f.Offset] = D.BLANK_NULL;
                if (r.Original != null) { Array.Resize(ref r.Original, RecordSize); r.Original[f.Offset] = D.BLANK_NULL; }
            }
            return 0;
        }

        public ushort AppendData(IntPtr Packet, LongBool bEof)
        {
            if (Packet == IntPtr.Zero) return 0;
            object bytes = null;
            D.DataPacketToVariant(Packet, ref bytes);
            MidasLib.Packet.Read(this, (byte[])bytes);
            props[DSProp.dspropDSISPARTIAL] = bEof ? 0u : 1u;
            Version++;
            return 0;
        }

        public ushort GetOptParameter(uint iNo, uint iFldNo, ref IntPtr ppName, ref uint piType, ref uint piLen, ref IntPtr ppValue)
        {
            string name = Ansi(ppName);
            Param p = iNo > 0 ? (iNo <= Params.Count ? Params[(int)iNo - 1] : null) : Params.Find(x => x.FieldNo == iFldNo && x.Name == name);
            if (p == null) return ErrNotSupported;
            if (p.Native == IntPtr.Zero)
            {
                p.Native = Marshal.AllocHGlobal(System.Math.Max(1, p.Value.Length));
                Marshal.Copy(p.Value, 0, p.Native, p.Value.Length);
            }
            piType = p.Type;
            piLen = (uint)p.Value.Length;
            ppValue = p.Native;
            return 0;
        }

        public ushort AddOptParameter(uint iFldNo, IntPtr pszAttr, uint iType, uint iLen, IntPtr pValue)
        {
            string name = Ansi(pszAttr);
            byte[] value = new byte[iLen];
            if (iLen > 0) Marshal.Copy(pValue, value, 0, (int)iLen);
            // Constraint and default expressions add up, each once; any other parameter replaces its namesake.
            if (Array.IndexOf(Expression.Kinds, name) >= 0) { if (Params.Exists(x => x.Name == name && Expression.Same(x.Value, value))) return 0; }
            else Params.RemoveAll(x => x.FieldNo == iFldNo && x.Name == name);
            Params.Add(new Param { FieldNo = (int)iFldNo, Name = name, Type = iType, Value = value });
            return 0;
        }

        public ushort DropOptParameter(uint iFldNo, IntPtr pName)
        {
            string name = Ansi(pName);
            Params.RemoveAll(x => x.FieldNo == iFldNo && x.Name == name);
            return 0;
        }

        public ushort GetProps(ref DSProps Prop)
        {
            Prop.iFields = Fields.Count;
            Prop.iRecBufSize = RecordSize;
            Prop.iBookMarkSize = Marshal.SizeOf(typeof(DSBOOKMRK));
            Prop.iIndexes = Indexes.Count;
            Prop.bDelta = IsDelta;
            return 0;
        }

        public ushort GetFieldDescs(IntPtr Fields)
        {
            int size = Marshal.SizeOf(typeof(DSFLDDesc));
            for (int i = 0; i < this.Fields.Count; i++) Marshal.StructureToPtr(Desc(this.Fields[i]), Fields + i * size, false);
            return 0;
        }

        public static DSFLDDesc Desc(Field f) => new DSFLDDesc
        {
            szName = f.Name, iFldType = f.Type, iFldSubType = f.SubType, iUnits1 = f.Units1, iUnits2 = f.Units2,
            iFldLen = f.Size, iFldAttr = f.Attr, bCalculated = f.Calculated
        };

        public DSIDXDesc Desc(Index x)
        {
            var d = new DSIDXDesc();
            d.__Initialize__();
            d.szName = x.Name;
            d.iFields = x.Fields.Length;
            d.bUnique = x.Unique;
            for (int i = 0; i < x.Fields.Length; i++)
            {
                d.iKeyFields[i] = x.Fields[i];
                d.bDescending[i] = x.Descending[i] ? 1 : 0;
                d.bCaseInsensitive[i] = x.CaseInsensitive[i] ? 1 : 0;
                d.iKeyLen += Fields[x.Fields[i] - 1].Size + 1;
            }
            return d;
        }

        public ushort GetIndexDescs(IntPtr p1)
        {
            int size = Marshal.SizeOf(typeof(DSIDXDesc));
            for (int i = 0; i < Indexes.Count; i++) Marshal.StructureToPtr(Desc(Indexes[i]), p1 + i * size, false);
            return 0;
        }

        public ushort GetDelta(out IDSBase DsDelta)
        {
            DSBase delta = CopyStructure();
            FillDelta(delta, 0, 0);
            DsDelta = delta;
            return 0;
        }

        /// <summary>Puts this base's changes (a nested base's of one master) in delta, under the delta's master record, and their details' under them.</summary>
        void FillDelta(DSBase delta, int master, int deltaMaster)
        {
            delta.IsDelta = true;
            foreach (var row in DeltaRows(master))
            {
                Record r = delta.NewRecord((byte[])row.Value.Value.Clone(), row.Value.Key);
                r.Master = deltaMaster;
                delta.Records.Add(r);
                if (row.Value.Key == D.dsRecOrg) continue;
                for (int i = 0; i < Fields.Count; i++) if (Fields[i].Embedded != null) Fields[i].Embedded.FillDelta(delta.Fields[i].Embedded, row.Key.Id, r.Id);
            }
        }

        public ushort StreamDS(out IntPtr Packet)
        {
            byte[] bytes = MidasLib.Packet.Write(this, Prop(DSProp.dspropXML_STREAMMODE) != 0);
            Packet = D.VarToDataPacket(bytes);
            return 0;
        }

        public ushort AcceptChanges()
        {
            foreach (Record r in Records.ToArray()) if (r.Attr != 0 || r.Original != null) Accept(r);
            foreach (Field f in Fields) f.Embedded?.AcceptChanges();
            Log.Clear();
            return 0;
        }

        public ushort PutBlank(IntPtr pRecBuf, uint iRecNo, uint iFldNo, uint iBlankValue)
        {
            Field f = Fields[(int)iFldNo - 1];
            for (int i = 0; i <= f.Size; i++) Marshal.WriteByte(pRecBuf, f.Offset + i, 0);
            Marshal.WriteByte(pRecBuf, f.Offset, (byte)iBlankValue);
            return 0;
        }

        public ushort CreateIndex(ref DSIDXDesc IdxDesc)
        {
            string name = IdxDesc.szName;
            var x = new Index { Name = name, Unique = IdxDesc.bUnique, Fields = new int[IdxDesc.iFields], Descending = new bool[IdxDesc.iFields], CaseInsensitive = new bool[IdxDesc.iFields] };
            for (int i = 0; i < IdxDesc.iFields; i++)
            {
                x.Fields[i] = IdxDesc.iKeyFields[i];
                x.Descending[i] = IdxDesc.bDescending[i] != 0;
                x.CaseInsensitive[i] = IdxDesc.bCaseInsensitive[i] != 0;
            }
            Indexes.RemoveAll(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            Indexes.Add(x);
            return 0;
        }

        public ushort RemoveIndex(IntPtr pszName)
        {
            string name = Ansi(pszName);
            return Indexes.RemoveAll(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase)) > 0 ? (ushort)0 : D.DBERR_NOSUCHINDEX;
        }

        public ushort GetErrorString(ushort iErrCode, IntPtr pString)
        {
            string text;
            switch (iErrCode)
            {
                case D.DBERR_BOF: text = "At beginning of table"; break;
                case D.DBERR_EOF: text = "At end of table"; break;
                case D.DBERR_NOSUCHINDEX: text = "Index not found"; break;
                case ErrNoRecord: text = "Record not found"; break;
                case ErrRequired: text = "Field value required"; break;
                case ErrConstraint: text = constraintMessage; break;
                case ErrKeyViol: text = "Key violation"; break;
                case ErrReadOnly: text = "Table is read only"; break;
                case D.DBERR_NOTHINGTOUNDO: text = "Nothing to undo"; break;
                case D.DBERR_DELTAISEMPTY: text = "Delta is empty"; break;
                default: text = "Client dataset engine error " + iErrCode.ToString("X4"); break;
            }
            byte[] b = Encoding.Default.GetBytes(text + "\0");
            Marshal.Copy(b, 0, pString, b.Length);
            return 0;
        }

        public int FldCmp(uint iFldType, IntPtr pFld1, IntPtr pFld2, uint iUnits1, uint iUnits2)
        {
            var f = new Field { Type = (int)iFldType, Units1 = (int)iUnits1, Size = Field.DataSize((int)iFldType, (int)iUnits1) };
            byte[] a = new byte[f.Size + 1], b = new byte[f.Size + 1];
            Marshal.Copy(pFld1, a, 1, f.Size);
            Marshal.Copy(pFld2, b, 1, f.Size);
            return Values.Compare(Values.Get(f, a, Blobs), Values.Get(f, b, Blobs), false);
        }

        public ushort GetProp(DSProp eProp, IntPtr piPropValue)
        {
            uint value;
            switch (eProp)
            {
                case DSProp.dspropNOOFCHANGES: value = (uint)Log.Count; break;
                case DSProp.dspropGETSAVEPOINT: value = (uint)Log.Count; break;
                case DSProp.dspropRECORDSINDS: value = (uint)Records.FindAll(r => !r.Deleted).Count; break;
                case DSProp.dspropISDELTA: value = IsDelta ? 1u : 0u; break;
                case DSProp.dspropREADONLY: value = ReadOnly ? 1u : 0u; break;
                default: value = Prop(eProp); break;
            }
            Marshal.WriteInt32(piPropValue, (int)value);
            return 0;
        }

        public ushort SetProp(DSProp eProp, uint iPropValue)
        {
            props[eProp] = iPropValue;
            // The cursors' views follow the properties (the change index's view among them).
            Version++;
            return 0;
        }

        public ushort SetFieldCalculation(uint iClientData, pfDSCalcField pfCalc)
        {
            CalcField = pfCalc;
            CalcClientData = iClientData;
            foreach (Record r in Records) Calculate(r.Data);
            return 0;
        }

        /// <summary>Has the client compute a record's internal calculated fields through the calculation callback, as the record is stored.</summary>
        public void Calculate(byte[] image)
        {
            if (CalcField == null || !Fields.Exists(f => f.Calculated)) return;
            IntPtr buffer = Marshal.AllocHGlobal(RecordSize);
            try
            {
                Marshal.Copy(image, 0, buffer, RecordSize);
                CalcField((int)CalcClientData, buffer);
                Marshal.Copy(buffer, image, 0, RecordSize);
            }
            finally { Marshal.FreeHGlobal(buffer); }
        }

        public ushort Reconcile(IntPtr DeltaPacket, IntPtr ErrorPacket, uint iClientData, pfDSReconcile pfReconcile) =>
            Reconcile_MD(null, DeltaPacket, ErrorPacket, iClientData,
                (c, r, a, resp, code, msg, ctx, upd, org, conflict, levels, ids) => pfReconcile(c, r, a, resp, code, msg, ctx, upd, org, conflict));

        /// <summary>
        /// Merges the provider's answer to a delta: each error row goes to the handler with the record's new, old and
        /// conflicting values, and its answer keeps the change, merges it, cancels it or takes the server's values;
        /// every change without an error row was applied and is merged, unless an error row tells of the provider's
        /// abort (past its error limit it takes no more rows and ends its transaction without committing): then every change stays pending.
        /// </summary>
        public ushort Reconcile_MD(IDSBase pDsRec, IntPtr pDeltaPacket, IntPtr pErrorPacket, uint iClientData, pfDSReconcile_MD pfReconcile_MD)
        {
            var errors = new DSBase();
            object bytes = null;
            D.DataPacketToVariant(pErrorPacket, ref bytes);
            Packet.Read(errors, (byte[])bytes);
            bool aborted = false;
            Reconcile(DeltaRows(), errors, iClientData, pfReconcile_MD, new int[0], ref aborted, Aborted(errors));
            return 0;
        }

        /// <summary>
        /// Merges the answer to delta, the changes of this base, with their error rows; then each nested base's
        /// changes under delta's records with the error rows of the nested error field (the handler is given the
        /// numbers of the nested fields that lead to the record).
        /// </summary>
        void Reconcile(List<KeyValuePair<Record, KeyValuePair<byte, byte[]>>> delta, DSBase errors, uint iClientData, pfDSReconcile_MD pfReconcile_MD, int[] levels, ref bool aborted, bool rolledBack)
        {
            var keep = new HashSet<Record>();
            IntPtr upd = Marshal.AllocHGlobal(RecordSize), org = Marshal.AllocHGlobal(RecordSize), cur = Marshal.AllocHGlobal(RecordSize), ids = Marshal.AllocHGlobal(4 * levels.Length + 4);
            Marshal.Copy(levels, 0, ids, levels.Length);
            try
            {
                foreach (Record e in errors.Records)
                {
                    object recNo = Values.Get(errors.Fields[0], e.Data, errors.Blobs), response = Values.Get(errors.Fields[1], e.Data, errors.Blobs);
                    if (recNo == null || Convert.ToInt32(recNo) < 1 || Convert.ToInt32(recNo) > delta.Count) continue;
                    var row = delta[Convert.ToInt32(recNo) - 1];
                    Record rec = row.Key;
                    if (response == null || Convert.ToInt32(response) == 0)
                    {
                        if (response != null) TakeValues(errors, e, rec);
                        continue;
                    }
                    keep.Add(rec);
                    if (aborted) continue;
                    byte[] conflict = new byte[RecordSize];
                    foreach (Field f in Fields)
                    {
                        Field ef = errors.Fields.Find(x => x.Name == f.Name);
                        if (ef != null && e.Data[ef.Offset] == 0) Values.Put(f, conflict, Values.Get(ef, e.Data, errors.Blobs), Blobs);
                        else conflict[f.Offset] = D.BLANK_NOTCHANGED;
                    }
                    Marshal.Copy(row.Value.Value, 0, upd, RecordSize);
                    Marshal.Copy(rec.Original ?? rec.Data, 0, org, RecordSize);
                    Marshal.Copy(conflict, 0, cur, RecordSize);
                    int action = pfReconcile_MD((int)iClientData, 0, row.Value.Key, Convert.ToInt32(response), Convert.ToInt32(Values.Get(errors.Fields[5], e.Data, errors.Blobs) ?? 0),
                        Convert.ToString(Values.Get(errors.Fields[2], e.Data, errors.Blobs)), Convert.ToString(Values.Get(errors.Fields[3], e.Data, errors.Blobs)), upd, org, cur, levels.Length, ids);
                    switch (action)
                    {
                        case 2: aborted = true; break;
                        case 3:
                        case 4: Resolve(rec, upd, conflict, action == 4); break;
                        case 5: Revert(rec); keep.Remove(rec); break;
                        case 6: Revert(rec); TakeValues(errors, e, rec); keep.Remove(rec); break;
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(upd); Marshal.FreeHGlobal(org); Marshal.FreeHGlobal(cur); Marshal.FreeHGlobal(ids);
            }
            for (int i = 0; i < Fields.Count; i++)
                if (Fields[i].Embedded != null)
                {
                    var details = new List<KeyValuePair<Record, KeyValuePair<byte, byte[]>>>();
                    foreach (var row in delta) if (row.Value.Key != D.dsRecOrg) details.AddRange(Fields[i].Embedded.DeltaRows(row.Key.Id));
                    Field ef = errors.Fields.Find(x => x.Name == Fields[i].Name);
                    var path = new List<int>(levels) { i + 1 };
                    Fields[i].Embedded.Reconcile(details, ef?.Embedded ?? new DSBase(), iClientData, pfReconcile_MD, path.ToArray(), ref aborted, rolledBack);
                }
            foreach (var row in delta) if (!rolledBack && !keep.Contains(row.Key) && Records.Contains(row.Key)) Accept(row.Key);
            foreach (DSCursor c in Cursors.ToArray()) c.Notify();
        }

        /// <summary>Whether an error row (a nested one among them) has the provider's abort response (rrAbort, written as 2).</summary>
        static bool Aborted(DSBase errors) => errors.Records.Exists(e => Convert.ToInt32(Values.Get(errors.Fields[1], e.Data, errors.Blobs) ?? 0) == 2) ||
            errors.Fields.Exists(f => f.Embedded != null && Aborted(f.Embedded));

        /// <summary>
        /// Merge (3) and correct (4) keep the change pending over the server's current values, which become its
        /// original and are taken for the fields the update leaves unchanged; a correction takes the fields the
        /// update record carries (the handler's corrections among them).
        /// </summary>
        void Resolve(Record rec, IntPtr upd, byte[] conflict, bool correct)
        {
            // The change log may hold the original as the record's earlier data: it gets a copy of its own.
            if (rec.Original != null) rec.Original = (byte[])rec.Original.Clone();
            foreach (Field f in Fields)
            {
                bool changed = Marshal.ReadByte(upd, f.Offset) != D.BLANK_NOTCHANGED;
                if (correct && changed) Marshal.Copy(upd + f.Offset, rec.Data, f.Offset, f.Size + 1);
                if (conflict[f.Offset] == D.BLANK_NOTCHANGED || rec.Original == null) continue;
                Array.Copy(conflict, f.Offset, rec.Original, f.Offset, f.Size + 1);
                if (!changed) Array.Copy(conflict, f.Offset, rec.Data, f.Offset, f.Size + 1);
            }
        }

        void TakeValues(DSBase errors, Record e, Record rec)
        {
            foreach (Field f in Fields)
            {
                Field ef = errors.Fields.Find(x => x.Name == f.Name);
                if (ef != null && e.Data[ef.Offset] == 0) Values.Put(f, rec.Data, Values.Get(ef, e.Data, errors.Blobs), Blobs);
            }
        }

        public ushort Reserved1(IntPtr Input) => ErrNotSupported;
        public ushort Reserved2(IntPtr Input) => ErrNotSupported;
        public ushort Reserved3(IntPtr Input) => ErrNotSupported;

        public ushort Refresh(IntPtr NewPacket, uint iClientData, pfDSReconcile pfReconcile) => ErrNotSupported;

        public ushort Reset()
        {
            Records.Clear();
            Log.Clear();
            Version++;
            return 0;
        }

        public ushort RollBack(int iSavePoint)
        {
            while (Log.Count > System.Math.Max(0, iSavePoint)) Undo(Log[Log.Count - 1]);
            return 0;
        }

        /// <summary>The base of a nested field: its cursors show the records of the master record this base's cursors stand on.</summary>
        public ushort GetEmbeddedDS(uint iFieldID, out IDSBase DsDet)
        {
            DsDet = iFieldID >= 1 && iFieldID <= Fields.Count ? Fields[(int)iFieldID - 1].Embedded : null;
            return DsDet == null ? ErrNotSupported : (ushort)0;
        }
        public ushort MakeEmbedded(IDSBase DsDet, uint iFieldsLink, IntPtr piFieldsM, IntPtr piFieldsD, string pMasterFieldName, string pDetailFieldName) => ErrNotSupported;
        public ushort RefreshRecords(IntPtr NewDataPacket, uint iRecNo, uint iClientData, pfDSReconcile pfReconcile) => ErrNotSupported;
        public ushort ReleaseBlobs(uint iBlobId) => 0;

        /// <summary>A copy of this base: 0 its delta, 2 the error packet of that delta (the error columns first); 019 asks for no other.</summary>
        public ushort Clone(uint iPType, LongBool bRecurse, LongBool bCloneOptParams, ref IDSBase DataSet)
        {
            if (iPType == 0) return GetDelta(out DataSet);
            if (iPType != 2) return ErrNotSupported;
            var copy = new DSBase();
            foreach (var e in new[] { "ERROR_RECORDNO", "ERROR_RESPONSE", "ERROR_MESSAGE", "ERROR_CONTEXT", "ERROR_CATEGORY", "ERROR_CODE" })
                copy.AddFieldDesc(new Field { Name = e, Type = e == "ERROR_MESSAGE" || e == "ERROR_CONTEXT" ? D.fldZSTRING : D.fldINT32, Units1 = 255 });
            foreach (Field f in Fields)
            {
                // A nested field's error rows are the nested base's error packet, under the error row of their master.
                IDSBase errors = null;
                f.Embedded?.Clone(2, bRecurse, bCloneOptParams, ref errors);
                copy.AddFieldDesc(new Field { Name = f.Name, Type = f.Type, SubType = f.SubType, Units1 = f.Units1, Units2 = f.Units2, Embedded = (DSBase)errors });
            }
            copy.props[DSProp.dspropLOGCHANGES] = 0;
            DataSet = copy;
            return 0;
        }
    }
}
