/*
 * Declares the support types for the update SQL editor form: two records, one pairing field lists
 * with SQL text and one holding an update table name, a parameterless callback delegate, and the
 * token kinds an SQL parser classifies.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.Updsqled
{
    [StructLayout(LayoutKind.Auto)]
    internal struct MiscUpdateSQLProps
    {
        public TStrings UpdateFields;
        public TStrings SQL;
    };

    [StructLayout(LayoutKind.Auto)]
    internal struct PropRec
    {
        public string UpdTabName;
    }

    public delegate void TWaitMethod();

    public partial class TUpdateSQLEditForm : Elrevia.Vcl.Forms.TForm
    {
    }

    /// <summary>
    /// The token kinds are bytes, and stEnd is the last value.
    /// </summary>
    public enum TSQLToken : byte
    {
        stSymbol,
        stAlias,
        stNumber,
        stComma,
        stEQ,
        stOther,
        stLParen,
        stRParen,
        stEnd
    }

    public partial class TSQLParser
    {
    }
}
