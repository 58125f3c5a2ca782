/*
 * Registers a value from the ADO.NET connector factory as a component on the srDAccess palette
 * page, then pairs that same value with a component editor.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.ADONETDb;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DsnDBCst;

namespace Elrevia.Vcl.Design.AdoNetReg {

	public class Unit
	{
		public static void Register()
		{
			// The array holds one element, so the srDAccess page receives one entry.
			Elrevia.Vcl.Classes.Unit.RegisterComponents(Elrevia.Vcl.Design.DsnDBCst.Unit.srDAccess, new __na21253d601aa31a4612b438b[] {Elrevia.Vcl.ADONETDb.TADONETConnector.AdoConnectorFactory.bl});
			// The cast gives this call the same element type as the array above.
			Elrevia.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor((__na21253d601aa31a4612b438b)Elrevia.Vcl.ADONETDb.TADONETConnector.AdoConnectorFactory.bl, Elrevia.Vcl.Design.DesignEditors.TComponentEditor.__nfce92e2b12d353066a465689.__nb235c1e93c71e7796b98d39c);
		}
	}
}
