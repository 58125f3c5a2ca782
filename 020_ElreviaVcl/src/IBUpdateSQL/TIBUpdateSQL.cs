/*
 * Keeps the modify, insert and delete statement texts in three lists indexed by TUpdateKind, and
 * creates the TIBSQL for a kind only when get_Query first asks for it. Each list's change handler
 * copies new text into that kind's query once the query exists. Apply runs the query for the kind
 * through the data set, so a data set must be set first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBSQL;

namespace Elrevia.Vcl.IBUpdateSQL
{
    /// <summary>
    /// The update object of a data set: its modify, insert and delete statements, each run with the
    /// parameters of the row being written (":field", and ":OLD_field" for its value before the change).
    /// </summary>
    public class TIBUpdateSQL : TIBDataSetUpdateObject
    {
        internal TIBCustomDataSet FDataSet;
        internal readonly TStrings[] FSQLText = new TStrings[3];
        internal readonly TIBSQL[] FQueries = new TIBSQL[3];

        public TIBUpdateSQL(Component AOwner) : base(AOwner)
        {
            for (int i = 0; i < 3; i++)
            {
                // kind is copied on each pass so each handler keeps its own index; capturing i
                // would give every handler the value 3 after the loop.
                int kind = i;
                TStringList sl = new TStringList();
                sl.OnChange = s => { if (FQueries[kind] != null) FQueries[kind].SQL.Assign(FSQLText[kind]); };
                FSQLText[i] = sl;
            }
        }

        protected internal override TIBCustomDataSet GetDataSet() => FDataSet;

        protected internal override void SetDataSet(TIBCustomDataSet ADataSet)
        {
            FDataSet = ADataSet;
            // The data set is pointed at this object unless it already points here, so the link
            // stays two-way.
            if (ADataSet != null && ADataSet.UpdateObject != this) ADataSet.UpdateObject = this;
        }

        protected internal override TStrings GetSQL(TUpdateKind UpdateKind) => FSQLText[(int)UpdateKind];

        /// <summary>The statement of UpdateKind, on the data set's database and transaction.</summary>
        public TIBSQL get_Query(TUpdateKind UpdateKind)
        {
            int i = (int)UpdateKind;
            if (FQueries[i] == null)
            {
                // The query is owned by this component.
                FQueries[i] = new TIBSQL(this);
                FQueries[i].SQL.Assign(FSQLText[i]);
            }
            // Database and transaction are set again on each call, so the query follows the data
            // set's current ones.
            if (FDataSet != null)
            {
                FQueries[i].Database = FDataSet.Database;
                FQueries[i].Transaction = FDataSet.Transaction;
            }
            return FQueries[i];
        }

        public override void Apply(TUpdateKind UpdateKind) => FDataSet.ExecUpdateSQL(get_Query(UpdateKind), UpdateKind);

        public TStrings ModifySQL { get => FSQLText[(int)TUpdateKind.ukModify]; set => FSQLText[(int)TUpdateKind.ukModify].Assign(value); }
        public TStrings InsertSQL { get => FSQLText[(int)TUpdateKind.ukInsert]; set => FSQLText[(int)TUpdateKind.ukInsert].Assign(value); }
        public TStrings DeleteSQL { get => FSQLText[(int)TUpdateKind.ukDelete]; set => FSQLText[(int)TUpdateKind.ukDelete].Assign(value); }

        static TIBUpdateSQL()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
