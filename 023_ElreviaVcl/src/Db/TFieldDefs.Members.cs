using System;

namespace Elrevia.Vcl.Db
{
    public partial class TFieldDefs
    {
        internal TFieldDef ht;

        /// <summary>
        /// The definitions of a data set, or the child definitions of a TFieldDef, which then is the
        /// parent definition and gives the data set.
        /// </summary>
        public TFieldDefs(MarshalByRefObject AOwner)
            : base(AOwner is TFieldDef def ? def.DataSet : AOwner as TDataSet, AOwner, TFieldDef.FieldDefFactory.Instance)
        {
            ht = AOwner as TFieldDef;
            if (ht != null) set_OnUpdate(ChildDefUpdate);
            else set_OnUpdate(FieldDefUpdate);
        }

        internal int internalUpdateCount { get => hx; set => hx = value; }
    }
}
