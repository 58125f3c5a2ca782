using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.IBCustomDataSet
{
    public abstract partial class TIBDataSetUpdateObject
    {
        protected internal abstract TIBCustomDataSet GetDataSet();
        protected internal abstract void SetDataSet(TIBCustomDataSet ADataSet);
        /// <summary>The statement this object runs for a change of the given kind.</summary>
        protected internal abstract TStrings GetSQL(TUpdateKind UpdateKind);
        /// <summary>Writes the data set's row being applied with the statement of UpdateKind.</summary>
        public abstract void Apply(TUpdateKind UpdateKind);
    }
}
