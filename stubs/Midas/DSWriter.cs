// Stand-in for the client-dataset engine (midas.dll): the packet writer (IDSWriter) a provider writes a dataset's
// records through. Its columns (engine packet types: a dsfld type with size and flags) become the fields of a base,
// an attribute follows its column (or the packet), each row is filled value by value, and the packet is that base
// streamed (binary, or XML in XML mode). A nested column (its size the count of its columns, whose descriptions
// follow) is a nested field: its value is its rows, ended by EndOfNestedRows.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Vcl.DSIntf;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class DSWriter : IDSWriter
    {
        DSBase packet = new DSBase(), described;
        byte[] row;
        int column, mode;
        // The nested columns whose own columns are being described, with how many are still to come.
        readonly List<KeyValuePair<DSBase, int>> describing = new List<KeyValuePair<DSBase, int>>();
        // Nested rows: the master rows being written around them; the records the rows make, their detail records.
        readonly Stack<Outer> outer = new Stack<Outer>();
        List<Record> added = new List<Record>(), details = new List<Record>();

        class Outer
        {
            public DSBase Packet;
            public byte[] Row;
            public int Column;
            public List<Record> Added, Details;
        }

        public ushort Init_Sequential(uint Version, ushort Columns) { Reset(); return 0; }

        public ushort Init(uint Version, ushort Columns, ref TDSDataPacketFldDesc FieldDesc) => DSBase.ErrNotSupported;

        /// <summary>A packet column as an engine field: its type code from the dsfld type and size.</summary>
        public ushort AddColumnDesc(ref TDSDataPacketFldDesc FldDes)
        {
            int type = (FldDes.iFieldType & (int)D.dsTypeBitsMask) >> D.dsSizeBitsLen, size = FldDes.iFieldType & D.dsSizeBitsMask;
            bool varying = (FldDes.iFieldType & D.dsVaryingFldType) != 0;
            var f = new Field { Name = FldDes.szFieldName, Attr = FldDes.iAttributes };
            switch (type)
            {
                case D.dsfldZSTRING: f.Type = D.fldZSTRING; f.Units1 = size; break;
                case D.dsfldUNICODE: f.Type = D.fldUNICODE; f.Units1 = size; break;
                case D.dsfldINT: f.Type = size == 2 ? D.fldINT16 : size == 8 ? D.fldINT64 : D.fldINT32; break;
                case D.dsfldUINT: f.Type = size == 2 ? D.fldUINT16 : D.fldUINT32; break;
                case D.dsfldBOOL: f.Type = D.fldBOOL; break;
                case D.dsfldFLOATIEEE: f.Type = D.fldFLOAT; break;
                case D.dsfldBCD: f.Type = D.fldBCD; f.Units1 = 32; f.Units2 = size; break;
                case D.dsfldFMTBCD: f.Type = D.fldFMTBCD; f.Units1 = 32; f.Units2 = size; break;
                case D.dsfldDATE: f.Type = D.fldDATE; break;
                case D.dsfldTIME: f.Type = D.fldTIME; break;
                case D.dsfldTIMESTAMP: f.Type = D.fldTIMESTAMP; break;
                case D.dsfldDATETIME: f.Type = D.fldDATETIME; break;
                case D.dsfldEMBEDDEDTBL: f.Type = D.fldTABLE; f.Units2 = size; break;
                case D.dsfldBYTES:
                    if (varying && size == 4) f.Type = D.fldBLOB;
                    else { f.Type = varying ? D.fldVARBYTES : D.fldBYTES; f.Units1 = size; }
                    break;
                default: return DSBase.ErrNotSupported;
            }
            // A nested column (its size the count of its columns) is followed by its own columns' descriptions.
            while (describing.Count > 0 && describing[describing.Count - 1].Value == 0) describing.RemoveAt(describing.Count - 1);
            described = packet;
            if (describing.Count > 0)
            {
                var nested = describing[describing.Count - 1];
                described = nested.Key;
                describing[describing.Count - 1] = new KeyValuePair<DSBase, int>(nested.Key, nested.Value - 1);
            }
            described.AddFieldDesc(f);
            if (f.Embedded != null) describing.Add(new KeyValuePair<DSBase, int>(f.Embedded, size));
            return 0;
        }

        /// <summary>An attribute of the packet, or of the column added last; a SUBTYPE sets that column's subtype.</summary>
        public ushort AddAttribute(TPcktAttrArea AttrArea, IntPtr Attr, uint AttrType, uint Len, IntPtr Value)
        {
            string name = Marshal.PtrToStringAnsi(Attr);
            DSBase on = AttrArea == TPcktAttrArea.fldAttrArea ? described : packet;
            int fieldNo = AttrArea == TPcktAttrArea.fldAttrArea ? on.Fields.Count : 0;
            // A nested column's attribute is its data set's.
            if (fieldNo > 0 && on.Fields[fieldNo - 1].Embedded != null) { on = on.Fields[fieldNo - 1].Embedded; fieldNo = 0; }
            if (name == D.szSUBTYPE && fieldNo > 0) { on.Fields[fieldNo - 1].SubType = Marshal.ReadInt32(Value); return 0; }
            return on.AddOptParameter((uint)fieldNo, Attr, AttrType, Len, Value);
        }

        public ushort PutField(TPcktFldStatus FldStatus, uint Len, IntPtr Src)
        {
            if (row == null) row = new byte[packet.RecordSize];
            Field f = packet.Fields[column];
            if (f.Embedded != null)
            {
                // A nested column's value is its rows, up to EndOfNestedRows.
                outer.Push(new Outer { Packet = packet, Row = row, Column = column, Added = added, Details = details });
                packet = f.Embedded;
                row = null;
                column = 0;
                added = new List<Record>();
                details = new List<Record>();
                return 0;
            }
            if (FldStatus == TPcktFldStatus.fldIsChanged)
            {
                byte[] value = new byte[Len];
                if (Len > 0) Marshal.Copy(Src, value, 0, (int)Len);
                switch (f.Type)
                {
                    case D.fldZSTRING: Values.Put(f, row, System.Text.Encoding.Default.GetString(value), packet.Blobs); break;
                    case D.fldUNICODE: Values.Put(f, row, System.Text.Encoding.Unicode.GetString(value), packet.Blobs); break;
                    case D.fldBLOB: case D.fldVARBYTES: Values.Put(f, row, value, packet.Blobs); break;
                    default: Array.Copy(value, 0, row, f.Offset + 1, System.Math.Min(value.Length, f.Size)); break;
                }
            }
            else row[f.Offset] = FldStatus == TPcktFldStatus.fldIsNull ? D.BLANK_NULL : D.BLANK_NOTCHANGED;
            NextColumn();
            return 0;
        }

        /// <summary>After a row's last column the row becomes a record, the master of the nested rows written in it.</summary>
        void NextColumn()
        {
            if (++column == packet.Fields.Count)
            {
                Record rec = packet.AddRow(0, row);
                foreach (Record detail in details) detail.Master = rec.Id;
                details.Clear();
                added.Add(rec);
                row = null;
                column = 0;
            }
        }

        public ushort GetDataPacket(ref IntPtr SA)
        {
            packet.SetProp(DSProp.dspropXML_STREAMMODE, (uint)mode);
            return packet.StreamDS(out SA);
        }

        public ushort GetSize(ref uint DataPacketSize) => DSBase.ErrNotSupported;

        public ushort Reset() { described = packet = new DSBase(); row = null; column = 0; describing.Clear(); outer.Clear(); added.Clear(); details.Clear(); return 0; }
        public ushort GetColumnCount(ref uint Count) => DSBase.ErrNotSupported;

        public ushort GetColumnDescs(IntPtr FieldDes) => DSBase.ErrNotSupported;
        public ushort GetErrorString(ushort iErrCode, IntPtr pString) => packet.GetErrorString(iErrCode, pString);

        /// <summary>Ends the rows of a nested column: the master row goes on after it.</summary>
        public ushort EndOfNestedRows()
        {
            if (outer.Count == 0) return DSBase.ErrNotSupported;
            Outer o = outer.Pop();
            o.Details.AddRange(added);
            packet = o.Packet; row = o.Row; column = o.Column; added = o.Added; details = o.Details;
            NextColumn();
            return 0;
        }
        public ushort SetXMLMode(int iMode) { mode = iMode; return 0; }
        public uint GetXMLMode() => (uint)mode;
    }
}
