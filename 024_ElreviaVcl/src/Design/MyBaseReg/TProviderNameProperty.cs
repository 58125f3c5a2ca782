/*
 * Property editor that offers provider names for a client dataset as a sorted drop-down list.
 */
using System;
using System.ComponentModel;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Provider;

namespace Elrevia.Vcl.Design.MyBaseReg
{
	internal partial class TProviderNameProperty : Elrevia.Vcl.Design.DesignEditors.TStringProperty
	{
		public override Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes GetAttributes()
		{
			// Adds a sorted value list to whatever attributes the base string editor reports.
			return base.GetAttributes()
			| Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes.paValueList | Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes.paSortList;
		}
		
		public override void GetValues(Elrevia.Vcl.Classes.TGetStrProc Proc)
		{
			Elrevia.Vcl.DBClient.TCustomClientDataSet Cds = (this.GetComponent(0) as Elrevia.Vcl.DBClient.TCustomClientDataSet);
			Elrevia.Vcl.DBClient.TCustomRemoteServer Server = Cds.RemoteServer;
			Elrevia.Vcl.DBClient.TConnectionBroker Broker = Cds.ConnectionBroker;
			// Sources are tried in order and only the first one present is used: the remote
			// server, then the connection broker, then the providers owned by the dataset's own
			// owner.
			if (Server != null)
				Server.GetProviderNames(Proc);
			else if (Broker != null)
				Broker.GetProviderNames(Proc);
			else if (Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Cds) != null)
			{
				System.ComponentModel.Component Form = Elrevia.Vcl.Classes.TComponentHelper.get_Owner(Cds);
				System.Int32 LastIndex = Elrevia.Vcl.Classes.TComponentHelper.get_ComponentCount(Form) - 1;
				// Every component of that owner is scanned, and each TCustomProvider contributes
				// its name. With no owner at all, nothing is offered.
				for (System.Int32 I = 0; I <= LastIndex; I++)
				{
					if (Elrevia.Vcl.Classes.TComponentHelper.get_Components(Form, I) is Elrevia.Vcl.Provider.TCustomProvider)
						Proc(Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Components(Form, I)));
				}
			}
		}

        public TProviderNameProperty(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, System.Int32 APropCount)
            : base(ADesigner,APropCount)
        {
        }
	}
}
