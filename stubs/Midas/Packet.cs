// Stand-in for the client-dataset engine (midas.dll): its data packets. A packet carries the fields, the optional
// parameters and the rows (each with its change-log attribute: original, new, modified, deleted), in binary form
// ("DSPK", then lengths and values little-endian, each row its values: a status, then the native data or, for text and blobs, length and content) or as XML text
// (a DATAPACKET element with METADATA (FIELDS, PARAMS) and ROWDATA, one ROW a record, values as attribute text).
// A nested field's fields and parameters follow it (in its FIELD element), and each row's detail rows follow its
// values (in an element named after the field).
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
            D.fldTIMESTAMP, D.fldUINT16, D.fldUINT32, D.fldVARBYTES, D.fldINT64, D.fldDATETIME, D.fldFMTBCD, D.fldUNICODE, D.fldTABLE };
        static readonly string[] TypeNames = { "string", "date", "bin.hex", "boolean", "i2", "i4", "r8", "fixed", "bytes", "time",
            "dateTime", "ui2", "ui4", "varbytes", "i8", "SQLdateTime", "fixedFMT", "string.uni", "nested" };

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
            WriteMetadata(w, Base);
            WriteRows(w, Base, rows);
            w.Flush();
            return stream.ToArray();
        }

        /// <summary>The fields (a nested field's own metadata after it) and the parameters.</summary>
        static void WriteMetadata(BinaryWriter w, DSBase Base)
        {
            w.Write(Base.Fields.Count);
            foreach (Field f in Base.Fields)
            {
                w.Write(f.Name); w.Write(f.Type); w.Write(f.SubType); w.Write(f.Units1); w.Write(f.Units2); w.Write(f.Attr); w.Write(f.Calculated);
                if (f.Embedded != null) WriteMetadata(w, f.Embedded);
            }
            w.Write(Base.Params.Count);
            foreach (Param p in Base.Params) { w.Write(p.FieldNo); w.Write(p.Name); w.Write(p.Type); w.Write(p.Value.Length); w.Write(p.Value); }
        }

        /// <summary>The rows, each followed by its detail rows in each nested field.</summary>
        static void WriteRows(BinaryWriter w, DSBase Base, List<KeyValuePair<byte, byte[]>> rows)
        {
            w.Write(rows.Count);
            foreach (var row in rows)
            {
                w.Write(row.Key);
                foreach (Field f in Base.Fields)
                {
                    byte status = row.Value[f.Offset];
                    w.Write(status);
                    if (status != 0) continue;
                    if (Varying(f))
                    {
                        object value = Values.Get(f, row.Value, Base.Blobs);
                        byte[] bytes = value as byte[] ?? Encoding.UTF8.GetBytes((string)value);
                        w.Write(bytes.Length);
                        w.Write(bytes);
                    }
                    else w.Write(row.Value, f.Offset + 1, f.Size);
                }
                foreach (Field f in Base.Fields) if (f.Embedded != null) WriteRows(w, f.Embedded, Details(f, row));
            }
        }

        /// <summary>A row's detail rows in nested field f: none for an original row (its change carries them).</summary>
        static List<KeyValuePair<byte, byte[]>> Details(Field f, KeyValuePair<byte, byte[]> row) =>
            row.Key == D.dsRecOrg ? new List<KeyValuePair<byte, byte[]>>() : f.Embedded.Rows(DSBase.MasterId(f, row.Value));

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
            XmlElement metadata = document.CreateElement("METADATA"), rowData = document.CreateElement("ROWDATA");
            packet.AppendChild(metadata);
            WriteMetadata(metadata, Base);
            packet.AppendChild(rowData);
            WriteRows(rowData, Base, rows);
            var stream = new MemoryStream();
            using (var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = false }))
                document.Save(writer);
            return stream.ToArray();
        }

        /// <summary>FIELDS (a nested FIELD holding its own) and PARAMS under metadata.</summary>
        static void WriteMetadata(XmlElement metadata, DSBase Base)
        {
            XmlDocument document = metadata.OwnerDocument;
            XmlElement fields = document.CreateElement("FIELDS"), parameters = document.CreateElement("PARAMS");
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
                if (f.Embedded != null) WriteMetadata(field, f.Embedded);
                fields.AppendChild(field);
            }
            // This stub writes each parameter as its own PARAM child element, with the value's
            // bytes in base64. Midas.dll instead writes parameters as attributes of the PARAMS
            // element itself (for example CHANGE_LOG and LCID). The reader below likewise takes
            // parameters only from PARAM children, so attributes on a PARAMS element are not read
            // back.
            foreach (Param p in Base.Params)
            {
                XmlElement param = document.CreateElement("PARAM");
                param.SetAttribute("name", p.Name);
                param.SetAttribute("field", p.FieldNo.ToString(CultureInfo.InvariantCulture));
                param.SetAttribute("type", p.Type.ToString(CultureInfo.InvariantCulture));
                param.SetAttribute("value", Convert.ToBase64String(p.Value));
                parameters.AppendChild(param);
            }
        }

        /// <summary>A ROW element for each row, its detail rows in an element named after each nested field.</summary>
        static void WriteRows(XmlElement rowData, DSBase Base, List<KeyValuePair<byte, byte[]>> rows)
        {
            XmlDocument document = rowData.OwnerDocument;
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
                foreach (Field f in Base.Fields)
                    if (f.Embedded != null) WriteRows((XmlElement)element.AppendChild(document.CreateElement(XmlConvert.EncodeLocalName(f.Name))), f.Embedded, Details(f, row));
                rowData.AppendChild(element);
            }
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
            ReadMetadata(r, Base, (flags & FlagDelta) != 0);
            ReadRows(r, Base, 0);
        }

        static void ReadMetadata(BinaryReader r, DSBase Base, bool delta)
        {
            var fields = new List<Field>();
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                var f = new Field { Name = r.ReadString(), Type = r.ReadInt32(), SubType = r.ReadInt32(), Units1 = r.ReadInt32(), Units2 = r.ReadInt32(), Attr = r.ReadInt32(), Calculated = r.ReadBoolean() };
                if (f.Type == D.fldTABLE) ReadMetadata(r, f.Embedded = new DSBase(), delta);
                fields.Add(f);
            }
            var parameters = new List<Param>();
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                var p = new Param { FieldNo = r.ReadInt32(), Name = r.ReadString(), Type = r.ReadUInt32() };
                p.Value = r.ReadBytes(r.ReadInt32());
                parameters.Add(p);
            }
            Base.Define(fields, parameters, delta);
        }

        /// <summary>Adds the rows (a nested base's under master), each followed by its detail rows.</summary>
        static void ReadRows(BinaryReader r, DSBase Base, int master)
        {
            for (int i = r.ReadInt32(); i > 0; i--)
            {
                byte attr = r.ReadByte();
                byte[] image = new byte[Base.RecordSize];
                foreach (Field f in Base.Fields)
                {
                    byte status = r.ReadByte();
                    if (status != 0) { image[f.Offset] = status; continue; }
                    if (Varying(f))
                    {
                        byte[] content = r.ReadBytes(r.ReadInt32());
                        Values.Put(f, image, f.IsText ? (object)Encoding.UTF8.GetString(content) : content, Base.Blobs);
                    }
                    else Array.Copy(r.ReadBytes(f.Size), 0, image, f.Offset + 1, f.Size);
                }
                Record rec = Added(Base, master, Base.AddRow(attr, image));
                foreach (Field f in Base.Fields) if (f.Embedded != null) ReadRows(r, f.Embedded, rec?.Id ?? 0);
            }
        }

        /// <summary>A nested base's record read from a packet belongs to its master record.</summary>
        static Record Added(DSBase Base, int master, Record rec)
        {
            if (rec != null && Base.Parent != null) rec.Master = master;
            return rec;
        }

        /// <summary>Fields whose values a binary packet holds by their length: text, blobs, varying bytes.</summary>
        static bool Varying(Field f) => f.IsText || f.IsBlob || f.Type == D.fldVARBYTES;

        static void ReadXml(DSBase Base, byte[] bytes)
        {
            var document = new XmlDocument();
            document.Load(new MemoryStream(bytes));
            XmlElement packet = document.DocumentElement;
            ReadMetadata((XmlElement)packet.SelectSingleNode("METADATA"), Base, packet.GetAttribute("Delta") == "TRUE");
            ReadRows((XmlElement)packet.SelectSingleNode("ROWDATA"), Base, 0);
        }

        static void ReadMetadata(XmlElement metadata, DSBase Base, bool delta)
        {
            var fields = new List<Field>();
            foreach (XmlElement e in metadata.SelectNodes("FIELDS/FIELD"))
            {
                var f = new Field
                {
                    Name = e.GetAttribute("attrname"), Type = TypeCodes[Array.IndexOf(TypeNames, e.GetAttribute("fieldtype"))],
                    SubType = Number(e, "subtype"), Units1 = Number(e, "WIDTH"), Units2 = Number(e, "DECIMALS"), Attr = Number(e, "attr"),
                    Calculated = e.GetAttribute("calculated") == "TRUE"
                };
                if (f.Type == D.fldTABLE) ReadMetadata(e, f.Embedded = new DSBase(), delta);
                fields.Add(f);
            }
            var parameters = new List<Param>();
            foreach (XmlElement e in metadata.SelectNodes("PARAMS/PARAM"))
                parameters.Add(new Param { Name = e.GetAttribute("name"), FieldNo = Number(e, "field"), Type = uint.Parse(e.GetAttribute("type"), CultureInfo.InvariantCulture), Value = Convert.FromBase64String(e.GetAttribute("value")) });
            Base.Define(fields, parameters, delta);
        }

        static void ReadRows(XmlElement rowData, DSBase Base, int master)
        {
            foreach (XmlElement e in rowData.SelectNodes("ROW"))
            {
                byte[] image = new byte[Base.RecordSize];
                foreach (Field f in Base.Fields)
                {
                    string name = XmlConvert.EncodeLocalName(f.Name);
                    if (e.HasAttribute(name)) Values.Put(f, image, FromText(f, e.GetAttribute(name)), Base.Blobs);
                    else image[f.Offset] = e.HasAttribute(name + ".unchanged") ? D.BLANK_NOTCHANGED : D.BLANK_NULL;
                }
                Record rec = Added(Base, master, Base.AddRow((byte)Number(e, "RowState"), image));
                foreach (Field f in Base.Fields)
                    if (f.Embedded != null && e[XmlConvert.EncodeLocalName(f.Name)] is XmlElement details) ReadRows(details, f.Embedded, rec?.Id ?? 0);
            }
        }

        static int Number(XmlElement e, string name) => e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), CultureInfo.InvariantCulture) : 0;
    }
}
