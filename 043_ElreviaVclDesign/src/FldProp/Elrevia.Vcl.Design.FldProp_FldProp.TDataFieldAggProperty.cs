/*
 * Lists the field choices for a data-field property. It reads the TDataSource held in the property
 * named by GetDataSourcePropName on the first selected component, adds its data set's field names,
 * and then appends the names of any aggregate fields.
 */
namespace Elrevia.Vcl.Design.FldProp
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.TypInfo;
    using System.Runtime.CompilerServices;

    public partial class TDataFieldAggProperty : TDBStringProperty
    {
        public TDataFieldAggProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TDataFieldAggProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        /// <summary>
        /// Subclasses override this to read the data source from another property;
        /// TListFieldProperty uses "ListSource".
        /// </summary>
        public virtual string GetDataSourcePropName() => 
            "DataSource";

        public override void GetValueList(TStrings List)
        {
            TDataSource dataSource = (TDataSource) Elrevia.Vcl.TypInfo.Unit.GetObjectProp(base.GetComponent(0), this.GetDataSourcePropName(), (ClassReference) null);
            // An empty property or a source with no DataSet leaves List unchanged.
            if ((dataSource != null) && (dataSource.DataSet != null))
            {
                dataSource.DataSet.GetFieldNames(List);
                if (dataSource.DataSet.AggFields.Count > 0)
                {
                    // Aggregate names are gathered in a temporary list that the finally block
                    // frees even if GetFieldNames or AddStrings fails.
                    TStringList aggList = new TStringList();
                    try
                    {
                        dataSource.DataSet.AggFields.GetFieldNames(aggList);
                        List.AddStrings(aggList);
                    }
                    finally
                    {
                        aggList.Free();
                    }
                }
            }
        }
    }
}
