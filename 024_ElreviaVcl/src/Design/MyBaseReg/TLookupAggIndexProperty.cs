/*
 * Supplies the index names of a field's dataset as the value list for a string property of that
 * field.
 */
using System;
using System.Collections.Generic;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.FldProp;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.Design.MyBaseReg
{
	internal partial class TLookupAggIndexProperty : Elrevia.Vcl.Design.FldProp.TDBStringProperty
	{
		public override void GetValueList(Elrevia.Vcl.Classes.TStrings List)
		{
			Elrevia.Vcl.Db.TField Field_ = (Elrevia.Vcl.Db.TField)(object)(this.GetComponent(0));
			// Only the first selected component is consulted, and a field with no dataset adds
			// nothing to the list.
			if (Field_.DataSet != null)
				(Field_.DataSet as Elrevia.Vcl.DBClient.TCustomClientDataSet).GetIndexNames(List);
		}

        public TLookupAggIndexProperty(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, System.Int32 APropCount)
            : base(ADesigner,APropCount)
        {
        }
	}
}
