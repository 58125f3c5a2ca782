// Stand-in for the client-dataset engine (midas.dll): its data packets. A packet carries the fields, the optional
// parameters and the rows (each with its change-log attribute: original, new, modified, deleted), in binary form
// ("DSPK", then lengths and values little-endian, each row a record image followed by its blobs) or as XML text
// (a DATAPACKET element with METADATA (FIELDS, PARAMS) and ROWDATA, one ROW a record, values as attribute text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class Param
    {
        public int FieldNo;
        public string Name;
        public uint Type;
        public byte[] Value;
        public IntPtr Native;
    }

    static class Packet
    {
        const int FlagDelta = 1;
        static readonly int[] TypeCodes = { D.fldZSTRING, D.fldDATE, D.fldBLOB, D.fldBOOL, D.fldINT16, D.fldINT32, D.fldFLOAT, D.fldBCD, D.fldBYTES, D.fldTIME,
            D.fldTIMESTAMP, D.fldUINT16, D.fldUINT32, D.fldVARBYTES, D.fldINT64, D.fldDATETIME, D.fldFMTBCD, D.fldUNICODE };
        static readonly string[] TypeNames = { "string", "date", "bin.hex", "boolean", "i2", "i4", "r8", "fixed", "bytes", "time",
            "dateTime", "ui2", "ui4", "varbytes", "i8", "SQLdateTime", "fixedFMT", "string.uni" };

        public static byte[] Write(DSBase Base, bool Xml)
        {
            List<KeyValuePair<byte, byte[]>> rows = Base.Rows();
            return Xml ? WriteXml(Base, rows) : WriteBinary(Base, rows);
        }

        static byte[] WriteBinary(DSBase Base, List<KeyValuePair<byte, byte[]>> rows)
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream, Encoding.UTF8);
            w.Write(Encoding.ASCII.GetBytes("DSPK"));
            w.Write(Base.IsDelta ? FlagDelta : 0);
            w.Write(Base.Fields.Count);
            foreach (Field f in Base.Fields)
            {
                w.Write(f.Name); w.Write(f.Type); w.Write(f.SubType); w.Write(f.Units1); w.Write(f.Units2); w.Write(f.Attr); w.Write(f.Calculated);
            }
            w.Write(Base.Params.Count);
            foreach (Param p in Base.Params) { w.Write(p.FieldNo); w.Write(p.Name); w.Write(p.Type); w.Write(p.Value.Length); w.Write(p.Value); }
            w.Write(rows.Count);
            foreach (var row in rows)
            {
                w.Write(row.Key);
                w.Write(row.Value);
                foreach (Field f in Base.Fields)
                    if (f.IsBlob && row.Value[f.Offset] == 0)
                    {
                        byte[] blob = (byte[])Values.Get(f, row.Value, Base.Blobs);
                        w.Write(blob.Length);
                        w.Write(blob);
                    }
            }
            w.Flush();
            return stream.ToArray();
        }

        static string TypeName(int type) => TypeNames[Array.IndexOf(TypeCodes, type)];

        static string ToText(object value)
        {
            switch (value)
            {
                case DateTime t: return t.ToString("yyyyMMdd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case byte[] b: return Convert.ToBase64String(b);
                case bool b: return b ? "TRUE" : "FALSE";
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        static object FromText(Field f, string text)
        {
            switch (f.Type)
            {
                case D.fldZSTRING: case D.fldUNICODE: return text;
                case D.fldDATE: case D.fldTIME: case D.fldTIMESTAMP: case D.fldDATETIME:
                    return DateTime.ParseExact(text, "yyyyMMdd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case D.fldBLOB: case D.fldBYTES: case D.fldVARBYTES: return Convert.FromBase64String(text);
                case D.fldBOOL: return text == "TRUE";
                case D.fldFLOAT: return double.Parse(text, CultureInfo.InvariantCulture);
                case D.fldBCD: case D.fldFMTBCD: return decimal.Parse(text, CultureInfo.InvariantCulture);
                default: return long.Parse(text, CultureInfo.InvariantCulture);
            }
        }

        static byte[] WriteXml(DSBase Base, List<KeyValuePair<byte, byte[]>> rows)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", null, "yes"));
            XmlElement packet = document.CreateElement("DATAPACKET");
            packet.SetAttribute("Version", "2.0");
            if (Base.IsDelta) packet.SetAttribute("Delta", "TRUE");
            document.AppendChild(packet);
            XmlElement metadata = document.CreateElement("METADATA"), fields = document.CreateElement("FIELDS"), parameters = document.CreateElement("PARAMS");
            packet.AppendChild(metadata);
            metadata.AppendChild(fields);
            metadata.AppendChild(parameters);
            foreach (Field f in Base.Fields)
            {
                XmlElement field = document.CreateElement("FIELD");
                field.SetAttribute("attrname", f.Name);
                field.SetAttribute("fieldtype", TypeName(f.Type));
                if (f.SubType != 0) field.SetAttribute("subtype", f.SubType.ToString(CultureInfo.InvariantCulture));
                if (f.Units1 != 0) field.SetAttribute("WIDTH", f.Units1.ToString(CultureInfo.InvariantCulture));
                if (f.Units2 != 0) field.SetAttribute("DECIMALS", f.Units2.ToString(CultureInfo.InvariantCulture));
                if (f.Attr != 0) field.SetAttribute("attr", f.Attr.ToString(CultureInfo.InvariantCulture));
                if (f.Calculated) field.SetAttribute("calculated", "TRUE");
                fields.AppendChild(field);
            }
            foreach (Param p in Base.Params)
            {
                XmlElement param = document.CreateElement("PARAM");
                param.SetAttribute("name", p.Name);
                param.SetAttribute("field", p.FieldNo.ToString(CultureInfo.InvariantCulture));
                param.SetAttribute("type", p.Type.ToString(CultureInfo.InvariantCulture));
                param.SetAttribute("value", Convert.ToBase64String(p.Value));
                parameters.AppendChild(param);
            }
            XmlElement rowData = document.CreateElement("ROWDATA");
            packet.AppendChild(rowData);
            foreach (var row in rows)
            {
                XmlElement element = document.CreateElement("ROW");
                if (row.Key != 0) element.SetAttribute("RowState", row.Key.ToString(CultureInfo.InvariantCulture));
                foreach (Field f in Base.Fields)
                {
                    byte status = row.Value[f.Offset];
                    if (status == 0) element.SetAttribute(XmlConvert.EncodeLocalName(f.Name), ToText(Values.Get(f, row.Value, Base.Blobs)));
                    else if (status == D.BLANK_NOTCHANGED) element.SetAttribute(XmlConvert.EncodeLocalName(f.Name) + ".unchanged", "TRUE");
                }
                rowData.AppendChild(element);
            }
            var stream = new MemoryStream();
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = false }))
                document.Save(writer);
            return stream.ToArray();
        }

        /// <summary>Adds the packet's rows to Base, taking its fields and parameters first when Base has none.</summary>
        public static void Read(DSBase Base, byte[] bytes)
        {
            if (bytes.Length > 0 && bytes[0] == (byte)'<' || bytes.Length > 3 && bytes[3] == (byte)'<') ReadXml(Base, bytes);
            else ReadBinary(Base, bytes);
        }

        static void ReadBinary(DSBase Base, byte[] bytes)
        {
            var r = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8);
            if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "DSPK") throw new InvalidDataException();
            int flags = r.ReadInt32();
            var fields = new List<Field>();
            for (int i = r.ReadInt32(); i > 0; i--)
                fields.Add(new Field { Name = r.ReadString(), Type = r.ReadInt32(), SubType = r.ReadInt32(), Units1 = r.ReadInt32(), Units2 = r.ReadInt32(), Attr = r.ReadInt32(), Calculated = r.ReadBoolean() });
            var parameters = new List<Param>();
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                var p = new Param { FieldNo = r.ReadInt32(), Name = r.ReadString(), Type = r.ReadUInt32() };
                p.Value = r.ReadBytes(r.ReadInt32());
                parameters.Add(p);
            }
            Base.Define(fields, parameters, (flags & FlagDelta) != 0);
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                byte attr = r.ReadByte();
                byte[] image = r.ReadBytes(Base.RecordSize);
                foreach (Field f in Base.Fields)
                    if (f.IsBlob && image[f.Offset] == 0) Values.Put(f, image, r.ReadBytes(r.ReadInt32()), Base.Blobs);
                Base.AddRow(attr, image);
            }
        }

        static void ReadXml(DSBase Base, byte[] bytes)
        {
            var document = new XmlDocument();
            document.Load(new MemoryStream(bytes));
            XmlElement packet = document.DocumentElement;
            var fields = new List<Field>();
            foreach (XmlElement e in packet.SelectNodes("METADATA/FIELDS/FIELD"))
                fields.Add(new Field
                {
                    Name = e.GetAttribute("attrname"), Type = TypeCodes[Array.IndexOf(TypeNames, e.GetAttribute("fieldtype"))],
                    SubType = Number(e, "subtype"), Units1 = Number(e, "WIDTH"), Units2 = Number(e, "DECIMALS"), Attr = Number(e, "attr"),
                    Calculated = e.GetAttribute("calculated") == "TRUE"
                });
            var parameters = new List<Param>();
            foreach (XmlElement e in packet.SelectNodes("METADATA/PARAMS/PARAM"))
                parameters.Add(new Param { Name = e.GetAttribute("name"), FieldNo = Number(e, "field"), Type = uint.Parse(e.GetAttribute("type"), CultureInfo.InvariantCulture), Value = Convert.FromBase64String(e.GetAttribute("value")) });
            Base.Define(fields, parameters, packet.GetAttribute("Delta") == "TRUE");
            foreach (XmlElement e in packet.SelectNodes("ROWDATA/ROW"))
            {
                byte[] image = new byte[Base.RecordSize];
                foreach (Field f in Base.Fields)
                {
                    string name = XmlConvert.EncodeLocalName(f.Name);
                    if (e.HasAttribute(name)) Values.Put(f, image, FromText(f, e.GetAttribute(name)), Base.Blobs);
                    else image[f.Offset] = e.HasAttribute(name + ".unchanged") ? D.BLANK_NOTCHANGED : D.BLANK_NULL;
                }
                Base.AddRow((byte)Number(e, "RowState"), image);
            }
        }

        static int Number(XmlElement e, string name) => e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : 0;
    }
}
