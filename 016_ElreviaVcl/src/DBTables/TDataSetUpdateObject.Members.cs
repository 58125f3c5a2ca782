namespace Elrevia.Vcl.DBTables
{
    /// <summary>
    /// The members every update object gives: the dataset it serves, the SQL of each kind of
    /// update, and applying one update (TUpdateSQL implements them).
    /// </summary>
    public abstract partial class TDataSetUpdateObject
    {
        protected internal abstract Elrevia.Vcl.Db.TDataSet GetDataSet();

        protected internal abstract void SetDataSet(Elrevia.Vcl.Db.TDataSet ADataSet);

        protected internal abstract Elrevia.Vcl.Classes.TStrings GetSQL(Elrevia.Vcl.Db.TUpdateKind UpdateKind);

        public abstract void Apply(Elrevia.Vcl.Db.TUpdateKind UpdateKind);
    }
}
