// Members that the SqlExpr files call and that none of them holds, written from their callers.
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBXpress;

namespace Elrevia.Vcl.SqlExpr
{
    public partial class Unit
    {
        /// <summary>
        /// Used by ReplaceParams. With EndOfParam false: the 1-based position just before the first ':' that starts a
        /// parameter name outside quoted text (0 when there is none). With EndOfParam true, on text that starts with
        /// that ':': the position of the first character after the name (0 when the name runs to the end).
        /// </summary>
        internal static int GetAPos(string SQL, bool InString, char QuoteChar, bool EndOfParam)
        {
            int length = SQL?.Length ?? 0;
            if (EndOfParam)
            {
                int end = 2;
                while (end <= length && (char.IsLetterOrDigit(SQL[end - 1]) || SQL[end - 1] == '_')) end++;
                return end > length ? 0 : end;
            }
            for (int i = 1; i <= length; i++)
            {
                char c = SQL[i - 1];
                if (c == QuoteChar || c == '\'') InString = !InString;
                else if (!InString && c == ':' && i > 1 && i < length && (char.IsLetter(SQL[i]) || SQL[i] == '_'))
                    return i - 1;
            }
            return 0;
        }

        /// <summary>An object name as the driver quotes it; with no quote character it stays as it is.</summary>
        internal static string AddQuoteCharToObjectName(TCustomSQLDataSet DataSet, string Name, string QuoteChar)
        {
            if (string.IsNullOrEmpty(QuoteChar) || string.IsNullOrEmpty(Name)) return Name;
            return GetQualObjName(DataSet, Name, "");
        }
    }

    public partial class TCustomSQLDataSet
    {
        /// <summary>Set by the read-only descendants; nothing in this class edits records.</summary>
        internal bool FReadOnly;

        /// <summary>
        /// Loads IndexDefs from the connection's index metadata of the dataset's table: one definition per index
        /// name, its columns joined by ';' in their order, primary and unique keys flagged. With IndexName set,
        /// only that index is loaded. Multi-table queries and procedures have none.
        /// </summary>
        internal static void AddIndexDefs(TCustomSQLDataSet DataSet, string IndexName)
        {
            if (DataSet.FSQLConnection == null || !DataSet.FGetMetadata || SkipIndexDefs(DataSet)) return;
            string table = DataSet.CommandType == TSQLCommandType.ctTable ? DataSet.CommandText : DBCommon.Unit.GetTableNameFromSQL(DataSet.CommandText);
            if (string.IsNullOrEmpty(table)) return;
            TCustomSQLDataSet schema = DataSet.FSQLConnection.OpenSchemaTable(TSchemaType.stIndexes, table, "", "", DataSet.SchemaName);
            if (schema == null) return;
            try
            {
                DataSet.FIndexDefs.Clear();
                while (!schema.Eof)
                {
                    string name = schema.FieldByName("INDEX_NAME").AsString;
                    if (string.IsNullOrEmpty(IndexName) || SysUtils.Unit.SameText(name, IndexName))
                    {
                        string column = schema.FieldByName("COLUMN_NAME").AsString;
                        int i = DataSet.FIndexDefs.IndexOf(name);
                        if (i >= 0)
                            DataSet.FIndexDefs.get_Items(i).Fields += ";" + column;
                        else
                        {
                            int type = schema.FieldByName("INDEX_TYPE").AsInteger;
                            TIndexOptions options = 0;
                            if ((type & DBXpress.Unit.eSQLPrimaryKey) != 0) options |= TIndexOptions.ixPrimary | TIndexOptions.ixUnique;
                            if ((type & DBXpress.Unit.eSQLUnique) != 0) options |= TIndexOptions.ixUnique;
                            DataSet.FIndexDefs.Add(name, column, options);
                        }
                    }
                    schema.Next();
                }
            }
            finally
            {
                DataSet.FSQLConnection.FreeSchemaTable(schema);
            }
            DataSet.FIndexDefsExist = true;
        }

        /// <summary>
        /// Locate's comparison of a field value with a key value: strings by text, optionally without case and as a
        /// prefix; other values by equality; two nulls match.
        /// </summary>
        private static bool CompareValues(object FieldValue, object KeyValue, bool IsString, bool CaseInsensitive, bool PartialKey)
        {
            bool fieldNull = Variants.Unit.VarIsNull(FieldValue), keyNull = Variants.Unit.VarIsNull(KeyValue);
            if (fieldNull || keyNull) return fieldNull && keyNull;
            string field = Variants.Unit.VarToStr(FieldValue), key = Variants.Unit.VarToStr(KeyValue);
            if (!IsString) return Equals(FieldValue, KeyValue) || field == key;
            StringComparison comparison = CaseInsensitive ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return PartialKey ? field.StartsWith(key, comparison) : string.Equals(field, key, comparison);
        }
    }

    public partial class TSQLConnection
    {
        /// <summary>The SELECT statements prepared on this connection.</summary>
        internal int FSelectStatements;

        /// <summary>Closes a connection that is not to be kept once no transaction and no open dataset needs it.</summary>
        internal void CheckDisconnect()
        {
            if (!Connected || KeepConnection || InTransaction || InState(ComponentStateLoading)) return;
            for (int i = 0; i < DataSetCount; i++)
                if (GetDataSet(i)?.Active == true) return;
            Close();
        }

        /// <summary>Closes the datasets on this connection and releases their statements before the connection goes.</summary>
        internal void CloseDataSets()
        {
            for (int i = 0; i < DataSetCount; i++)
            {
                TCustomSQLDataSet dataSet = GetDataSet(i);
                if (dataSet == null) continue;
                dataSet.Close();
                dataSet.FreeStatement();
            }
        }

        /// <summary>
        /// Fills List with one SPParamDesc per parameter of the procedure, in their order, from the driver's
        /// procedure-parameter metadata.
        /// </summary>
        public void GetProcedureParams(string ProcedureName, string PackageName, string SchemaName, TList List)
        {
            TCustomSQLDataSet dataSet = OpenSchemaTable(TSchemaType.stProcedureParams, ProcedureName, "", PackageName, SchemaName);
            if (dataSet == null)
                Db.Unit.DatabaseErrorFmt(LoadResourceString("Elrevia.Vcl.SqlConst:SStoredProcsNotSupported"), new object[] { this.driverName }, null);
            try
            {
                while (!dataSet.Eof)
                {
                    var desc = new SPParamDesc();
                    desc.iParamNum = (ushort)dataSet.FieldByName("PARAM_POSITION").AsInteger;
                    desc.szName = dataSet.FieldByName("PARAM_NAME").AsString;
                    desc.iArgType = (TParamType)dataSet.FieldByName("PARAM_TYPE").AsInteger;
                    int type = dataSet.FieldByName("PARAM_DATATYPE").AsInteger, subType = dataSet.FieldByName("PARAM_SUBTYPE").AsInteger;
                    desc.iDataType = type == DBXpress.Unit.fldBLOB && subType >= 22 && subType <= 36 ? Unit.BlobTypeMap[subType - 22]
                        : type < Unit.DataTypeMap.Length ? Unit.DataTypeMap[type] : TFieldType.ftUnknown;
                    desc.iUnits1 = (short)dataSet.FieldByName("PARAM_PRECISION").AsInteger;
                    desc.iUnits2 = (short)dataSet.FieldByName("PARAM_SCALE").AsInteger;
                    desc.iLen = (uint)dataSet.FieldByName("PARAM_LENGTH").AsInteger;
                    List.Add(desc);
                    dataSet.Next();
                }
            }
            finally
            {
                FreeSchemaTable(dataSet);
            }
        }
    }

    public partial class SPParamDesc
    {
        public void Free() => TObjectHelper.Free(this);
    }

    internal partial class TSQLParams
    {
        protected internal bool Disposed_;
    }

    internal partial class TSQLResourceMgr
    {
        /// <summary>Releases a driver library that a connection loaded.</summary>
        public void FreeModule(int Module)
        {
            this.FModules.Remove(Module);
            Windows.Unit.FreeLibrary(Module);
        }

        /// <summary>Frees the lists of commands, connections and libraries.</summary>
        internal void a()
        {
            this.FCommands.Free();
            this.FConnections.Free();
            this.FModules.Free();
        }
    }
}
