// Stand-in for the client-dataset engine (midas.dll): evaluation of the filter block that the component library's
// expression parser writes (filters, locates, aggregates, constraints and default expressions). The block is a
// 10-byte header (version, length, 65535, node-area start, data-area start), then nodes (class and operator as
// 4-byte integers, then 2-byte arguments: node or data offsets), then the data (constants in the engine's native
// forms, a BCD's in 18 bytes; zero-ended names); a constraint or default comes after its own header and message.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Elrevia.Vcl.DBCommon;
using D = Elrevia.Vcl.DSIntf.Unit;

namespace Elrevia.Vcl.MidasLib
{
    class Expression
    {
        readonly byte[] block;
        readonly int nodes, data;
        readonly DSBase dataSet;

        public Expression(byte[] Block, DSBase DataSet)
        {
            block = Block;
            dataSet = DataSet;
            nodes = BitConverter.ToUInt16(block, 6);
            data = BitConverter.ToUInt16(block, 8);
        }

        /// <summary>The optional parameters that hold an expression: a record constraint, a field constraint, a default.</summary>
        public static readonly string[] Kinds = { D.szBDERECX, D.szBDEDOMX, D.szBDEDEFX };
        static readonly int InfoSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(Elrevia.Vcl.DBClient.TSQLExprInfo));

        /// <summary>A constraint or default as the client writes it: a header (message length, field number, required flag), the message, then the block.</summary>
        public Expression(byte[] Attribute, DSBase DataSet, out int FieldNo, out string Message) : this(Block(Attribute), DataSet)
        {
            FieldNo = BitConverter.ToInt32(Attribute, 4);
            Message = Encoding.Default.GetString(Attribute, InfoSize, BitConverter.ToInt32(Attribute, 0)).TrimEnd('\0');
        }

        /// <summary>Whether two such parameters hold one expression: the same field, message and block.</summary>
        public static bool Same(byte[] a, byte[] b) => BitConverter.ToInt64(a, 0) == BitConverter.ToInt64(b, 0) &&
            System.Linq.Enumerable.SequenceEqual(System.Linq.Enumerable.Skip(a, InfoSize), System.Linq.Enumerable.Skip(b, InfoSize));

        static byte[] Block(byte[] Attribute)
        {
            int start = InfoSize + BitConverter.ToInt32(Attribute, 0);
            byte[] block = new byte[Attribute.Length - start];
            Array.Copy(Attribute, start, block, 0, block.Length);
            return block;
        }

        NODEClass Class(int node) => (NODEClass)BitConverter.ToInt32(block, nodes + node);
        TCANOperator Op(int node) => (TCANOperator)BitConverter.ToInt32(block, nodes + node + 4);
        int Arg(int node, int i) => BitConverter.ToUInt16(block, nodes + node + 8 + 2 * i);

        string Text(int offset)
        {
            int end = data + offset;
            while (block[end] != 0) end++;
            return Encoding.Default.GetString(block, data + offset, end - data - offset);
        }

        /// <summary>The field a field node names: by its name, else by number (a provider numbers by its data set, whose link fields a nested column leaves out).</summary>
        Field FieldOf(int node)
        {
            string name = Text(Arg(node, 1));
            return dataSet.Fields.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)) ?? dataSet.Fields[Arg(node, 0) - 1];
        }

        /// <summary>Whether the record passes the expression.</summary>
        public bool Accepts(byte[] record) => Evaluate(0, record, null) is bool b && b;

        /// <summary>The value over a group of records (aggregates), or for one record.</summary>
        public object Value(byte[] record, List<Record> group) => Evaluate(0, record, group);

        /// <summary>The native type and size of an aggregate's value.</summary>
        public void ResultType(out int Type, out int Size)
        {
            Type = D.fldFLOAT;
            if (Class(0) == NODEClass.nodeFUNC)
            {
                string name = Text(Arg(0, 0)).ToUpperInvariant();
                if (name.StartsWith("COUNT")) Type = D.fldINT32;
                else if ((name == "MIN" || name == "MAX") && Arg(0, 1) != 0 && Class(Arg(Arg(0, 1), 0)) == NODEClass.nodeFIELD)
                {
                    Field f = FieldOf(Arg(Arg(0, 1), 0));
                    Type = f.Type;
                    Size = f.Size;
                    return;
                }
            }
            Size = Field.DataSize(Type, 0);
        }

        object Constant(int node)
        {
            int type = Arg(node, 0), size = Arg(node, 1), offset = data + Arg(node, 2);
            // A date-time constant is whole milliseconds (8 bytes), where a record holds a double; any other reads as a record's value.
            if (type == D.fldTIMESTAMP) return new DateTime(1, 1, 1).AddMilliseconds(BitConverter.ToInt64(block, offset) - 86400000.0);
            var f = new Field { Type = type, Size = size, Offset = 0 };
            byte[] image = new byte[size + 1];
            Array.Copy(block, offset, image, 1, size);
            return Values.Get(f, image, dataSet.Blobs);
        }

        object Evaluate(int node, byte[] record, List<Record> group)
        {
            switch (Class(node))
            {
                case NODEClass.nodeFIELD: return Values.Get(FieldOf(node), record, dataSet.Blobs);
                case NODEClass.nodeCONST: return Constant(node);
                case NODEClass.nodeUNARY:
                {
                    object v = Evaluate(Arg(node, 0), record, group);
                    switch (Op(node))
                    {
                        case TCANOperator.coISBLANK: return v == null;
                        case TCANOperator.coNOTBLANK: return v != null;
                        case TCANOperator.coNOT: return v == null ? null : (object)!(bool)v;
                        case TCANOperator.coMINUS: return v == null ? null : (object)(-Convert.ToDouble(v));
                    }
                    break;
                }
                case NODEClass.nodeCOMPARE:
                {
                    bool caseInsensitive = Arg(node, 0) != 0;
                    int partial = Arg(node, 1);
                    object left = Evaluate(Arg(node, 2), record, group), right = Evaluate(Arg(node, 3), record, group);
                    if (left == null || right == null) return false;
                    string l = Convert.ToString(left), r = Convert.ToString(right);
                    // The partial length counts bytes, as the constant's size does.
                    if (partial > 0) { byte[] bytes = Encoding.Default.GetBytes(l); l = Encoding.Default.GetString(bytes, 0, Values.Fit(bytes, partial)); }
                    if (Op(node) == TCANOperator.coLIKE) return Like(l, r, caseInsensitive);
                    return Compared(Op(node), string.Compare(l, r, caseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
                }
                case NODEClass.nodeBINARY:
                {
                    TCANOperator op = Op(node);
                    if (op == TCANOperator.coIN)
                    {
                        object v = Evaluate(Arg(node, 0), record, group);
                        for (int e = Arg(node, 1); e != 0; e = Arg(e, 1))
                            if (Values.Compare(v, Evaluate(Arg(e, 0), record, group), false) == 0) return true;
                        return false;
                    }
                    object left = Evaluate(Arg(node, 0), record, group), right = Evaluate(Arg(node, 1), record, group);
                    switch (op)
                    {
                        case TCANOperator.coAND: return left is bool a && a && right is bool b && b;
                        case TCANOperator.coOR: return (left is bool c && c) || (right is bool d && d);
                        case TCANOperator.coLIKE: return left != null && right != null && Like(Convert.ToString(left), Convert.ToString(right), false);
                        case TCANOperator.coADD:
                            if (left == null || right == null) return null;
                            if (left is string || right is string) return Convert.ToString(left) + Convert.ToString(right);
                            return Convert.ToDouble(left) + Convert.ToDouble(right);
                        case TCANOperator.coSUB: return left == null || right == null ? null : (object)(Convert.ToDouble(left) - Convert.ToDouble(right));
                        case TCANOperator.coMUL: return left == null || right == null ? null : (object)(Convert.ToDouble(left) * Convert.ToDouble(right));
                        case TCANOperator.coDIV: return left == null || right == null ? null : (object)(Convert.ToDouble(left) / Convert.ToDouble(right));
                        case TCANOperator.coASSIGN: return left;
                        default:
                            if (left == null || right == null) return false;
                            return Compared(op, Values.Compare(left, right, false));
                    }
                }
                case NODEClass.nodeFUNC: return Function(node, record, group);
            }
            throw new NotSupportedException("filter node " + Class(node));
        }

        static bool Compared(TCANOperator op, int c)
        {
            switch (op)
            {
                case TCANOperator.coEQ: return c == 0;
                case TCANOperator.coNE: return c != 0;
                case TCANOperator.coGT: return c > 0;
                case TCANOperator.coLT: return c < 0;
                case TCANOperator.coGE: return c >= 0;
                default: return c <= 0;
            }
        }

        static bool Like(string value, string pattern, bool caseInsensitive) =>
            Regex.IsMatch(value, "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$",
                caseInsensitive ? RegexOptions.IgnoreCase | RegexOptions.Singleline : RegexOptions.Singleline);

        object Function(int node, byte[] record, List<Record> group)
        {
            string name = Text(Arg(node, 0)).ToUpperInvariant();
            var args = new List<int>();
            for (int e = Arg(node, 1); e != 0; e = Arg(e, 1)) args.Add(Arg(e, 0));
            switch (name)
            {
                case "COUNT(*)": return (long)(group?.Count ?? 1);
                case "COUNT": case "SUM": case "AVG": case "MIN": case "MAX":
                {
                    var values = new List<object>();
                    foreach (Record r in group ?? new List<Record>())
                    {
                        object v = Evaluate(args[0], r.Data, null);
                        if (v != null) values.Add(v);
                    }
                    if (name == "COUNT") return (long)values.Count;
                    if (values.Count == 0) return null;
                    if (name == "SUM" || name == "AVG")
                    {
                        double sum = 0;
                        foreach (object v in values) sum += Convert.ToDouble(v);
                        return name == "SUM" ? sum : sum / values.Count;
                    }
                    object best = values[0];
                    foreach (object v in values)
                        if ((name == "MIN" ? -1 : 1) * Values.Compare(v, best, false) > 0) best = v;
                    return best;
                }
            }
            object a = args.Count > 0 ? Evaluate(args[0], record, group) : null;
            if (name == "GETDATE") return DateTime.Now;
            if (a == null) return null;
            switch (name)
            {
                case "UPPER": return Convert.ToString(a).ToUpperInvariant();
                case "LOWER": return Convert.ToString(a).ToLowerInvariant();
                case "TRIM": return Convert.ToString(a).Trim();
                case "TRIMLEFT": return Convert.ToString(a).TrimStart();
                case "TRIMRIGHT": return Convert.ToString(a).TrimEnd();
                case "SUBSTRING":
                {
                    string s = Convert.ToString(a);
                    int start = System.Math.Max(0, Convert.ToInt32(Evaluate(args[1], record, group)) - 1);
                    int length = args.Count > 2 ? Convert.ToInt32(Evaluate(args[2], record, group)) : s.Length;
                    return start >= s.Length ? "" : s.Substring(start, System.Math.Min(length, s.Length - start));
                }
                case "YEAR": return (long)((DateTime)a).Year;
                case "MONTH": return (long)((DateTime)a).Month;
                case "DAY": return (long)((DateTime)a).Day;
                case "HOUR": return (long)((DateTime)a).Hour;
                case "MINUTE": return (long)((DateTime)a).Minute;
                case "SECOND": return (long)((DateTime)a).Second;
                case "DATE": return ((DateTime)a).Date;
                case "TIME": return new DateTime(1, 1, 1) + ((DateTime)a).TimeOfDay;
            }
            throw new NotSupportedException("filter function " + name);
        }
    }
}
