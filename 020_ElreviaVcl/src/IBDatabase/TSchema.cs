/*
 * Fills a per-relation cache of field facts from two prepared queries on the system tables.
 * Load_Relation_Field runs fieldQuery and then keyQuery on the same transaction, merges both
 * results into one TStringList keyed by field name, stores that list in relationFields under
 * Relation, and returns the node asked for.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBDatabase
{
    internal partial class TSchema
    {
        /// <summary>
        /// Load_Relation_Field reads its rows with columns 0 to 3 as computed source, two default
        /// sources and the field name, after setting its RELATION parameter.
        /// </summary>
        internal TIBSQL fieldQuery;
        internal TIBSQL keyQuery;

        /// <summary>
        /// Reads the computed and defaulted fields and the primary key fields of Relation into the
        /// cache, and returns the node of Field (null when it is none of these).
        /// </summary>
        internal TFieldNode Load_Relation_Field(string Relation, string Field)
        {
            TStringList fields = new TStringList();
            TIBTransaction tr = fieldQuery.Transaction;
            // Only a transaction this method started is committed at the end; one that was already
            // open is left as it was.
            bool started = !tr.InTransaction;
            if (started) tr.StartTransaction();
            try
            {
                fieldQuery.ParamByName("RELATION").AsString = Relation;
                fieldQuery.ExecQuery();
                try
                {
                    while (!fieldQuery.Eof)
                    {
                        TFieldNode node = new TFieldNode();
                        node.FieldName = fieldQuery.get_Fields(3).AsTrimString;
                        node.COMPUTED_BLR = !fieldQuery.get_Fields(0).IsNull;
                        // The field counts as defaulted when either of the two default columns is
                        // non-null.
                        node.DEFAULT_VALUE = !fieldQuery.get_Fields(1).IsNull || !fieldQuery.get_Fields(2).IsNull;
                        fields.AddObject(node.FieldName, node);
                        fieldQuery.Next();
                    }
                }
                finally
                {
                    fieldQuery.Close();
                }
                keyQuery.ParamByName("relation_name").AsString = Relation;
                keyQuery.ExecQuery();
                try
                {
                    while (!keyQuery.Eof)
                    {
                        string name = keyQuery.get_Fields(0).AsTrimString;
                        // A key field that fieldQuery already returned reuses its node; a key
                        // field that is neither computed nor defaulted gets a fresh node, so the
                        // list holds every field of either kind.
                        int i = fields.IndexOf(name);
                        TFieldNode node;
                        if (i >= 0) node = fields.get_Objects(i) as TFieldNode;
                        else
                        {
                            node = new TFieldNode { FieldName = name };
                            fields.AddObject(name, node);
                        }
                        node.In_Key = true;
                        keyQuery.Next();
                    }
                }
                finally
                {
                    keyQuery.Close();
                }
            }
            finally
            {
                if (started) tr.Commit();
            }
            // The list is stored even when both queries return nothing; in that case, or when
            // Field is not among the names, the result is null.
            relationFields.AddObject(Relation, fields);
            int idx = fields.IndexOf(Field);
            return idx >= 0 ? fields.get_Objects(idx) as TFieldNode : null;
        }
    }
}
