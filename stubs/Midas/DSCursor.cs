// Stand-in for the client-dataset engine (midas.dll): a cursor (IDSCursor) over a dataset base. It shows the
// base's records in the order of an index (or of a sort on fields), within a range, through filters (filter blocks
// and record callbacks), moves over them, reads and writes record buffers and blobs, posts changes to the base's
// change log and keeps aggregates over all its records or over each group of its index. Over a nested base it shows
// the detail records of the master record its master's cursors stand on last, and an insert belongs to that record.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.DSIntf;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class DSCursor : IDSCursor
    {
        DSBase b;
        Index index;
        readonly Dictionary<int, Func<Record, bool>> filters = new Dictionary<int, Func<Record, bool>>();
        readonly Dictionary<int, KeyValuePair<int, Expression>> aggregates = new Dictionary<int, KeyValuePair<int, Expression>>();
        int nextHandle, pos = -1, viewVersion = -1;
        Record cur, viewMaster;
        List<Record> view = new List<Record>();
        byte[] rangeLow, rangeHigh;
        int rangeFields;
        bool lowIncl, highIncl;
        pfCHANGECallBack notify;
        uint notifyData;

        void Bind(DSBase Base)
        {
            b = Base;
            b.Cursors.Add(this);
            index = b.Indexes[0];
            viewVersion = -1;
        }

        public void Notify() { viewVersion = -1; notify?.Invoke((int)notifyData); }

        void Changed() { viewVersion = -1; }

        int CompareKeys(byte[] x, byte[] y, int fields, int partial)
        {
            for (int i = 0; i < System.Math.Min(fields, index.Fields.Length); i++)
            {
                Field f = b.Fields[index.Fields[i] - 1];
                object vx = Values.Get(f, x, b.Blobs), vy = Values.Get(f, y, b.Blobs);
                if (partial > 0 && i == fields - 1 && vx is string sx && vy is string sy)
                {
                    vx = sx.Length > partial ? sx.Substring(0, partial) : sx;
                    vy = sy.Length > partial ? sy.Substring(0, partial) : sy;
                }
                int c = Values.Compare(vx, vy, index.CaseInsensitive[i]);
                if (c != 0) return index.Descending[i] ? -c : c;
            }
            return 0;
        }

        List<Record> View()
        {
            if (viewVersion == b.Version && (b.Parent == null || viewMaster == b.Parent.Current)) return view;
            var list = new List<Record>();
            uint changeView = b.Prop(DSProp.dspropCHANGEINDEX_VIEW);
            bool changeIndex = index.Name == D.szCHANGEINDEX;
            // A nested base's cursor shows the records of the master record its master's cursors stand on.
            viewMaster = b.Parent?.Current;
            foreach (Record r in b.Records)
            {
                if (b.Parent != null && r.Master != (viewMaster?.Id ?? -1)) continue;
                // The change index shows the records whose status (deleted, inserted or modified) its view holds, or with none the unmodified ones; an insert deleted again is gone.
                if (changeIndex)
                {
                    int status = r.Deleted ? D.dsRecDeleted : r.Attr;
                    if ((r.Attr & D.dsRecNew) != 0 && r.Deleted || (changeView == 0 ? status != 0 : (status & changeView) == 0)) continue;
                }
                else if (r.Deleted && !b.IsDelta) continue;
                if (rangeFields > 0)
                {
                    int low = rangeLow == null ? 1 : CompareKeys(r.Data, rangeLow, rangeFields, 0), high = rangeHigh == null ? -1 : CompareKeys(r.Data, rangeHigh, rangeFields, 0);
                    if (low < 0 || (low == 0 && !lowIncl) || high > 0 || (high == 0 && !highIncl)) continue;
                }
                bool accepted = true;
                foreach (var filter in filters.Values) if (!filter(r)) { accepted = false; break; }
                if (accepted) list.Add(r);
            }
            var order = new Dictionary<Record, int>();
            for (int i = 0; i < list.Count; i++) order[list[i]] = i;
            if (index.Fields.Length > 0)
                list.Sort((x, y) => { int c = CompareKeys(x.Data, y.Data, index.Fields.Length, 0); return c != 0 ? c : order[x].CompareTo(order[y]); });
            view = list;
            viewVersion = b.Version;
            if (cur != null && view.Contains(cur)) pos = view.IndexOf(cur);
            else pos = System.Math.Min(System.Math.Max(pos, -1), view.Count);
            return view;
        }

        bool OnRecord => View().Count > 0 && pos >= 0 && pos < view.Count;

        ushort Position(int p)
        {
            var v = View();
            pos = p;
            if (pos < 0) { pos = -1; b.Current = cur = null; return D.DBERR_BOF; }
            if (pos >= v.Count) { pos = v.Count; b.Current = cur = null; return D.DBERR_EOF; }
            b.Current = cur = v[pos];
            return 0;
        }

        void Fill(IntPtr buffer, Record r)
        {
            Marshal.Copy(r.Data, 0, buffer, b.RecordSize);
            if (b.CalcField != null && b.Fields.Exists(f => f.Calculated)) b.CalcField((int)b.CalcClientData, buffer);
        }

        byte[] Image(IntPtr buffer)
        {
            byte[] image = new byte[b.RecordSize];
            Marshal.Copy(buffer, image, 0, b.RecordSize);
            return image;
        }

        public ushort InitCursor(IDSBase DataSet) { Bind((DSBase)DataSet); return 0; }

        public ushort CloneCursor(IDSCursor Cursor)
        {
            var source = (DSCursor)Cursor;
            Bind(source.b);
            index = source.index;
            foreach (var f in source.filters) filters[f.Key] = f.Value;
            nextHandle = source.nextHandle;
            rangeLow = source.rangeLow; rangeHigh = source.rangeHigh; rangeFields = source.rangeFields; lowIncl = source.lowIncl; highIncl = source.highIncl;
            cur = source.cur; pos = source.pos;
            return 0;
        }

        public ushort GetCursorProps(ref DSProps p1) => b.GetProps(ref p1);

        /// <summary>
        /// This stub ignores bCurrentOnly and always fills one description, for the cursor's own
        /// index. In the real library, passing false writes a description of every index of the
        /// dataset into an array the caller has sized.
        /// </summary>
        public ushort GetIndexDescs(LongBool bCurrentOnly, ref DSIDXDesc IdxDesc) { IdxDesc = b.Desc(index); return 0; }

        public ushort GetFieldDescs(IntPtr p1) => b.GetFieldDescs(p1);

        public ushort GetCurrentRecord(IntPtr pRecBuf)
        {
            if (!OnRecord) return pos < 0 ? D.DBERR_BOF : D.DBERR_EOF;
            b.Current = cur = view[pos];
            if (pRecBuf != IntPtr.Zero) Fill(pRecBuf, cur);
            return 0;
        }

        /// <summary>
        /// This stub reads no records and always returns the not-supported error. The real library
        /// copies up to piRecs records into the buffer and sets piRecs to the number it read.
        /// </summary>
        public ushort GetRecordBlock(ref uint piRecs, IntPtr pRecBuf) => DSBase.ErrNotSupported;

        /// <summary>A bookmark holds its record's id; off a record, the position before the first record or past the last.</summary>
        const int BeforeFirst = -1, PastEnd = -2;

        public ushort GetCurrentBookMark(IntPtr pBookMark)
        {
            Marshal.WriteInt32(pBookMark, OnRecord ? view[pos].Id : pos < 0 ? BeforeFirst : PastEnd);
            return 0;
        }

        public ushort GetSequenceNumber(ref uint iSeq) { View(); iSeq = (uint)(pos + 1); return 0; }

        public ushort GetRecordAttribute(ref byte Attr) { Attr = OnRecord ? view[pos].Attr : (byte)0; return 0; }

        public ushort GetRecordCount(ref int iRecs) { iRecs = View().Count; return 0; }

        public ushort MoveToBOF() { View(); pos = -1; b.Current = cur = null; return 0; }
        public ushort MoveToEOF() { pos = View().Count; b.Current = cur = null; return 0; }
        public ushort MoveRelative(int i) => Position(System.Math.Max(-1, System.Math.Min(View().Count, pos) + i));
        public ushort MoveToSeqNo(uint i) => Position((int)i - 1);

        public ushort MoveToBookMark(IntPtr pBookMark)
        {
            int id = Marshal.ReadInt32(pBookMark);
            if (id == BeforeFirst) return MoveToBOF();
            if (id == PastEnd) return MoveToEOF();
            int p = View().FindIndex(r => r.Id == id);
            // A nested record of another master record: the cursor stands before the first of its master's.
            if (p < 0 && b.Parent != null && b.Records.Exists(r => r.Id == id && r.Master != (viewMaster?.Id ?? -1))) return MoveToBOF();
            if (p < 0) return DSBase.ErrNoRecord;
            return Position(p);
        }

        /// <summary>A key's field count as the client passes it: 0 (a key typed into the fields) is every field of the index.</summary>
        uint KeyFields(uint iFields) => iFields == 0 ? (uint)index.Fields.Length : iFields;

        public ushort MoveToKey(DBSearchCond SearchCond, uint iFields, uint iPartLen, IntPtr pRecBuf)
        {
            iFields = KeyFields(iFields);
            byte[] key = Image(pRecBuf);
            var v = View();
            int p = 0;
            while (p < v.Count)
            {
                int c = CompareKeys(v[p].Data, key, (int)iFields, (int)iPartLen);
                if (SearchCond == DBSearchCond.keySEARCHGT ? c > 0 : c >= 0) break;
                p++;
            }
            ushort status = Position(p);
            if (SearchCond == DBSearchCond.keySEARCHEQ && (status != 0 || CompareKeys(cur.Data, key, (int)iFields, (int)iPartLen) != 0)) return DSBase.ErrNoRecord;
            return status == D.DBERR_EOF ? (ushort)0 : status;
        }

        public ushort CompareBookMarks(IntPtr pBookMark1, IntPtr pBookMark2, ref int iCmp)
        {
            var v = View();
            int id1 = Marshal.ReadInt32(pBookMark1), id2 = Marshal.ReadInt32(pBookMark2);
            int p1 = v.FindIndex(r => r.Id == id1), p2 = v.FindIndex(r => r.Id == id2);
            iCmp = p1.CompareTo(p2);
            return 0;
        }

        /// <summary>
        /// This stub builds no key and always returns the not-supported error. The real library
        /// writes the current index's key fields from the record buffer into the key buffer.
        /// </summary>
        public ushort ExtractKey(IntPtr pRecBuf, IntPtr pKeyBuf) => DSBase.ErrNotSupported;

        public ushort GetRecordForKey(uint iFields, uint iPartLen, IntPtr pKey, IntPtr pRecBuf)
        {
            byte[] key = Image(pKey);
            iFields = KeyFields(iFields);
            int p = View().FindIndex(r => CompareKeys(r.Data, key, (int)iFields, (int)iPartLen) == 0);
            if (p < 0) return DSBase.ErrNoRecord;
            Position(p);
            if (pRecBuf != IntPtr.Zero) Fill(pRecBuf, cur);
            return 0;
        }

        public ushort GetField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf, ref int bBlank)
        {
            Field f = b.Fields[(int)iFieldNo - 1];
            bBlank = Marshal.ReadByte(pRecBuf, f.Offset);
            if (bBlank == 0 && pFldBuf != IntPtr.Zero && !f.IsBlob)
                for (int i = 0; i < f.Size; i++) Marshal.WriteByte(pFldBuf, i, Marshal.ReadByte(pRecBuf, f.Offset + 1 + i));
            return 0;
        }

        public ushort PutField(IntPtr pRecBuf, uint iFieldNo, IntPtr pFldBuf)
        {
            Field f = b.Fields[(int)iFieldNo - 1];
            for (int i = 0; i <= f.Size; i++) Marshal.WriteByte(pRecBuf, f.Offset + i, 0);
            if (pFldBuf == IntPtr.Zero) { Marshal.WriteByte(pRecBuf, f.Offset, D.BLANK_NULL); return 0; }
            int size = f.Size;
            if (f.Type == D.fldZSTRING)
            {
                size = 0;
                while (size < f.Size - 1 && Marshal.ReadByte(pFldBuf, size) != 0) size++;
                while (size > 0 && (Marshal.ReadByte(pFldBuf, size) & 0xC0) == 0x80) size--; // cut on a character boundary
            }
            for (int i = 0; i < size; i++) Marshal.WriteByte(pRecBuf, f.Offset + 1 + i, Marshal.ReadByte(pFldBuf, i));
            return 0;
        }

        public ushort GetBlobLen(IntPtr pRecBuf, uint iFieldNo, ref uint iLength)
        {
            Field f = b.Fields[(int)iFieldNo - 1];
            iLength = Marshal.ReadByte(pRecBuf, f.Offset) != 0 ? 0 : (uint)(b.Blobs.TryGetValue(Marshal.ReadInt32(pRecBuf, f.Offset + 1), out byte[] blob) ? blob.Length : 0);
            // A blob a data packet left out (unchanged, as a provider fetching blobs on demand writes it) is not fetched yet.
            return !b.IsDelta && Marshal.ReadByte(pRecBuf, f.Offset) == D.BLANK_NOTCHANGED ? D.DBERR_BLOBNOTFETCHED : (ushort)0;
        }

        public ushort GetBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, ref uint iLength)
        {
            Field f = b.Fields[(int)iFieldNo - 1];
            byte[] blob = Marshal.ReadByte(pRecBuf, f.Offset) == 0 && b.Blobs.TryGetValue(Marshal.ReadInt32(pRecBuf, f.Offset + 1), out byte[] v) ? v : new byte[0];
            int n = (int)System.Math.Min(iLength, (uint)System.Math.Max(0, blob.Length - (int)iOffSet));
            if (n > 0) Marshal.Copy(blob, (int)iOffSet, pBuf, n);
            iLength = (uint)n;
            return 0;
        }

        public ushort PutBlob(IntPtr pRecBuf, uint iFieldNo, uint iOffSet, IntPtr pBuf, uint iLength)
        {
            Field f = b.Fields[(int)iFieldNo - 1];
            // A blob left empty is blank, as a field put with no value is.
            if (iOffSet + iLength == 0) return PutField(pRecBuf, iFieldNo, IntPtr.Zero);
            byte[] old = Marshal.ReadByte(pRecBuf, f.Offset) == 0 && b.Blobs.TryGetValue(Marshal.ReadInt32(pRecBuf, f.Offset + 1), out byte[] v) ? v : new byte[0];
            byte[] blob = new byte[iOffSet + iLength];
            Array.Copy(old, blob, System.Math.Min(old.Length, (int)iOffSet));
            if (iLength > 0) Marshal.Copy(pBuf, blob, (int)iOffSet, (int)iLength);
            byte[] image = Image(pRecBuf);
            Values.Put(f, image, blob, b.Blobs);
            Marshal.Copy(image, f.Offset, pRecBuf + f.Offset, f.Size + 1);
            return 0;
        }

        public ushort InitRecord(IntPtr pRecBuf)
        {
            for (int i = 0; i < b.RecordSize; i++) Marshal.WriteByte(pRecBuf, i, 0);
            foreach (Field f in b.Fields) Marshal.WriteByte(pRecBuf, f.Offset, D.BLANK_NULL);
            byte[] image = Image(pRecBuf);
            b.FillDefaults(image);
            Marshal.Copy(image, 0, pRecBuf, b.RecordSize);
            return 0;
        }

        public ushort DeleteRecord()
        {
            if (!OnRecord) return D.DBERR_EOF;
            if (b.ReadOnly) return DSBase.ErrReadOnly;
            Record r = view[pos];
            byte[] data = r.Data, original = r.Original;
            byte attr = r.Attr;
            if (!b.IsDelta) { r.Original = r.Original ?? r.Data; r.Attr |= D.dsRecDeleted; }
            else b.Records.Remove(r);
            cur = null;
            b.Logged(r, data, attr, original, false, this);
            if (!b.LogChanges && (r.Attr & D.dsRecNew) != 0) b.Records.Remove(r);
            return 0;
        }

        public ushort ModifyRecord(IntPtr pRecBuf)
        {
            if (!OnRecord) return D.DBERR_EOF;
            if (b.ReadOnly) return DSBase.ErrReadOnly;
            Record r = view[pos];
            byte[] image = Image(pRecBuf);
            b.Calculate(image);
            ushort refused = b.Refusal(image, r, r.Master);
            if (refused != 0) return refused;
            byte[] data = r.Data, original = r.Original;
            byte attr = r.Attr;
            r.Data = image;
            if (!b.IsDelta && (attr & D.dsRecNew) == 0) { r.Original = r.Original ?? data; r.Attr |= D.dsRecModified; }
            b.Logged(r, data, attr, original, false, this);
            return 0;
        }

        public ushort InsertRecord(IntPtr pRecBuf)
        {
            if (b.ReadOnly) return DSBase.ErrReadOnly;
            b.Number(pRecBuf);
            if (b.Parent != null && b.Parent.Current == null) return D.DBERR_NOMASTERRECORD;
            byte[] image = Image(pRecBuf);
            b.Calculate(image);
            ushort refused = b.Refusal(image, null, b.Parent?.Current.Id ?? 0);
            if (refused != 0) return refused;
            Record r = b.NewRecord(image, b.IsDelta ? (byte)0 : D.dsRecNew);
            if (b.Parent != null) r.Master = b.Parent.Current.Id;
            int at = OnRecord && index.Fields.Length == 0 ? b.Records.IndexOf(view[pos]) : b.Records.Count;
            b.Records.Insert(at, r);
            b.Current = cur = r;
            b.Logged(r, r.Data, 0, null, true, this);
            View();
            return 0;
        }

        public ushort UndoLastChange(LongBool bFollowChange)
        {
            if (b.Log.Count == 0) return D.DBERR_NOTHINGTOUNDO;
            Change c = b.Log[b.Log.Count - 1];
            b.Undo(c);
            if (bFollowChange && !c.Inserted) cur = c.Rec;
            Changed();
            foreach (DSCursor other in b.Cursors.ToArray()) if (other != this) other.Notify();
            return 0;
        }

        int AddFilter(Func<Record, bool> filter, ref IntPtr hFilter)
        {
            filters[++nextHandle] = filter;
            hFilter = (IntPtr)nextHandle;
            Changed();
            return 0;
        }

        public ushort AddFilter(IntPtr pcanExpr, uint iLen, ref IntPtr hFilter)
        {
            byte[] block = new byte[iLen];
            Marshal.Copy(pcanExpr, block, 0, (int)iLen);
            var expression = new Expression(block, b);
            return (ushort)AddFilter(r => expression.Accepts(r.Data), ref hFilter);
        }

        public ushort DropFilter(IntPtr hFilter) { filters.Remove((int)hFilter); Changed(); return 0; }

        public ushort SetRange(uint iFields, IntPtr pKey1, LongBool bKey1Incl, IntPtr pKey2, LongBool bKey2Incl)
        {
            rangeFields = (int)KeyFields(iFields);
            rangeLow = pKey1 == IntPtr.Zero ? null : Image(pKey1);
            rangeHigh = pKey2 == IntPtr.Zero ? null : Image(pKey2);
            lowIncl = bKey1Incl; highIncl = bKey2Incl;
            Changed();
            return 0;
        }

        public ushort DropRange() { rangeFields = 0; rangeLow = rangeHigh = null; Changed(); return 0; }

        public ushort SortOnFields(uint iFields, IntPtr piFields, IntPtr pDescending, IntPtr pCaseInsensitive)
        {
            var x = new Index { Name = "", Fields = new int[iFields], Descending = new bool[iFields], CaseInsensitive = new bool[iFields] };
            for (int i = 0; i < iFields; i++)
            {
                x.Fields[i] = Marshal.ReadInt32(piFields, i * 4);
                x.Descending[i] = pDescending != IntPtr.Zero && Marshal.ReadInt32(pDescending, i * 4) != 0;
                x.CaseInsensitive[i] = pCaseInsensitive != IntPtr.Zero && Marshal.ReadInt32(pCaseInsensitive, i * 4) != 0;
            }
            index = x;
            Changed();
            return 0;
        }

        public ushort UseIndexOrder(IntPtr pszName)
        {
            string name = Marshal.PtrToStringAnsi(pszName) ?? "";
            if (name == "") name = D.szDEFAULT_ORDER;
            Index x = b.Indexes.Find(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));
            if (x == null) return D.DBERR_NOSUCHINDEX;
            index = x;
            Changed();
            return 0;
        }

        public ushort SetNotifyCallBack(uint iClientData, pfCHANGECallBack pfCallBack) { notify = pfCallBack; notifyData = iClientData; return 0; }

        public ushort AddFilterCallBack(uint iClientData, pfDSFilter pfFilter, ref IntPtr hFilter)
        {
            return (ushort)AddFilter(r =>
            {
                IntPtr buffer = Marshal.AllocHGlobal(b.RecordSize);
                try { Fill(buffer, r); return pfFilter((int)iClientData, buffer); }
                finally { Marshal.FreeHGlobal(buffer); }
            }, ref hFilter);
        }

        public ushort VerifyField(uint iFieldNo, IntPtr pFldBuf) => 0;

        /// <summary>The one property 019 reads: the current record's buffer as it was before its changes (GETORG_RECBUF).</summary>
        public ushort GetProp(CURProp eProp, IntPtr piPropValue)
        {
            if (eProp != CURProp.curpropGETORG_RECBUF) return DSBase.ErrNotSupported;
            if (!OnRecord) return pos < 0 ? D.DBERR_BOF : D.DBERR_EOF;
            Marshal.Copy(view[pos].Original ?? view[pos].Data, 0, piPropValue, b.RecordSize);
            return 0;
        }

        public ushort RevertRecord()
        {
            if (!OnRecord) return D.DBERR_EOF;
            Record r = view[pos];
            b.Revert(r);
            Changed();
            return 0;
        }

        public ushort LocateWithFilter(IntPtr pCanExpr, uint iLen)
        {
            byte[] block = new byte[iLen];
            Marshal.Copy(pCanExpr, block, 0, (int)iLen);
            var expression = new Expression(block, b);
            var v = View();
            for (int p = System.Math.Max(0, pos); p < v.Count; p++)
                if (expression.Accepts(v[p].Data)) return Position(p);
            return DSBase.ErrNoRecord;
        }

        public ushort AddAggregate(uint iFlds, uint iCanLen, IntPtr pCanExpr, ref int hAgg)
        {
            byte[] block = new byte[iCanLen];
            Marshal.Copy(pCanExpr, block, 0, (int)iCanLen);
            aggregates[++nextHandle] = new KeyValuePair<int, Expression>((int)iFlds, new Expression(block, b));
            hAgg = nextHandle;
            return 0;
        }

        public ushort DropAggregate(int hAgg) { aggregates.Remove(hAgg); return 0; }

        /// <summary>The records of the current record's group at a level: all of them at 0, else those sharing the first level index fields.</summary>
        List<Record> Group(int level)
        {
            var v = View();
            if (level == 0 || !OnRecord) return new List<Record>(v);
            return v.FindAll(r => CompareKeys(r.Data, view[pos].Data, level, 0) == 0);
        }

        public ushort GetAggregateValue(int hAgg, IntPtr pValue, ref LongBool bBlank)
        {
            if (!aggregates.TryGetValue(hAgg, out var aggregate)) return DSBase.ErrNotSupported;
            object value = aggregate.Value.Value(OnRecord ? view[pos].Data : new byte[b.RecordSize], Group(aggregate.Key));
            bBlank = value == null;
            if (value == null) return 0;
            aggregate.Value.ResultType(out int type, out int size);
            var f = new Field { Type = type, Offset = 0, Size = size };
            byte[] image = new byte[size + 1];
            Values.Put(f, image, value, b.Blobs);
            Marshal.Copy(image, 1, pValue, size);
            return 0;
        }

        public ushort GetAggregateDesc(int hAgg, ref DSFLDDesc Desc)
        {
            if (!aggregates.TryGetValue(hAgg, out var aggregate)) return DSBase.ErrNotSupported;
            aggregate.Value.ResultType(out int type, out int size);
            Desc = DSBase.Desc(new Field { Name = "", Type = type, Size = size });
            return 0;
        }

        /// <summary>
        /// This stub always returns the not-supported error and leaves the cursor where it is. The
        /// real library moves the cursor to the start of the next group on the first iFields fields
        /// of the index.
        /// </summary>
        public ushort MoveToNextSubGroup(uint iFields) => DSBase.ErrNotSupported;

        public ushort GetSubGroupState(uint iFields, ref GROUPSTATE iSubGroupState)
        {
            var v = View();
            if (!OnRecord) return pos < 0 ? D.DBERR_BOF : D.DBERR_EOF;
            bool first = pos == 0 || CompareKeys(v[pos - 1].Data, v[pos].Data, (int)iFields, 0) != 0;
            bool last = pos == v.Count - 1 || CompareKeys(v[pos + 1].Data, v[pos].Data, (int)iFields, 0) != 0;
            iSubGroupState = (GROUPSTATE)((first ? 1 : 0) | (last ? 2 : 0));
            return 0;
        }

        /// <summary>
        /// This stub always returns the not-supported error, so no detail cursor is linked, and
        /// ResyncWithMaster returns success without doing anything. The real library links the
        /// detail cursor to this master cursor on the given field lists.
        /// </summary>
        public ushort LinkCursors(uint iFieldsM, IntPtr piFieldsM, IntPtr piFieldsD, IDSCursor hCurDet) => DSBase.ErrNotSupported;
        public ushort ResyncWithMaster() => 0;

        /// <summary>A crack (an insert's place) stands on no record: the nested bases under this one show none.</summary>
        public ushort SetProp(CURProp eProp, uint iPropValue)
        {
            if (eProp == CURProp.curpropSETCRACK) b.Current = null;
            return 0;
        }

        public ushort GetRecordNumber(ref uint iRecNo)
        {
            iRecNo = OnRecord ? (uint)(b.Records.IndexOf(view[pos]) + 1) : 0;
            return 0;
        }

        /// <summary>
        /// The current record as a row request packet: its key fields only, or all of it with its blobs left blank
        /// when all blobs are asked for (the provider fills what is blank).
        /// </summary>
        public ushort GetRowRequestPacket(LongBool bKeysOnly, LongBool bFetchAllBlobs, LongBool bFetchAllDetails, LongBool bInclMetaData, out IntPtr Packet)
        {
            Packet = IntPtr.Zero;
            if (!OnRecord) return pos < 0 ? D.DBERR_BOF : D.DBERR_EOF;
            byte[] row = (byte[])view[pos].Data.Clone();
            foreach (Field f in b.Fields)
                if (bKeysOnly ? !b.IsKey(f) : bFetchAllBlobs && f.IsBlob) { Array.Clear(row, f.Offset, f.Size + 1); row[f.Offset] = D.BLANK_NULL; }
            return b.RowPacket(row, out Packet);
        }

        /// <summary>Puts the values of the row the provider answered a row request with into the current record.</summary>
        public ushort RefreshRecord(IntPtr Packet)
        {
            if (!OnRecord) return pos < 0 ? D.DBERR_BOF : D.DBERR_EOF;
            var answer = new DSBase();
            object bytes = null;
            D.DataPacketToVariant(Packet, ref bytes);
            MidasLib.Packet.Read(answer, (byte[])bytes);
            if (answer.Records.Count == 0) return DSBase.ErrNoRecord;
            Record r = view[pos], row = answer.Records[answer.Records.Count - 1];
            foreach (Field f in b.Fields)
            {
                Field af = answer.Fields.Find(x => x.Name == f.Name);
                if (af != null && f.Embedded == null && row.Data[af.Offset] != D.BLANK_NOTCHANGED) Values.Put(f, r.Data, Values.Get(af, row.Data, answer.Blobs), b.Blobs);
            }
            b.Version++;
            foreach (DSCursor other in b.Cursors.ToArray()) if (other != this) other.Notify();
            return 0;
        }
    }
}
