/*
 * Property editor for a client dataset file name: it shows an open-file dialog seeded with the
 * current value and writes the chosen name back.
 */
using System;
using Elrevia.Vcl;
using Elrevia.Delphi;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Design.DsnDBCst;
using Elrevia.Vcl.MidConst;

namespace Elrevia.Vcl.Design.MyBaseReg
{
	internal partial class TCDSFilenameProperty : Elrevia.Vcl.Design.DesignEditors.TStringProperty
	{
		public override void Edit()
		{
			Elrevia.Vcl.Dialogs.TOpenDialog D;
			D = new Elrevia.Vcl.Dialogs.TOpenDialog(Elrevia.Vcl.Forms.Unit.Application);
			D.FileName = this.GetValue();
			D.Filter = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SAllClientDataFilter");
			D.Title = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.MidConst.Unit), "Elrevia.Vcl.MidConst:SCDSDlgOpenCaption");
			// ofPathMustExist is added to the dialog's existing options rather than replacing
			// them.
			D.Options = D.Options | Elrevia.Vcl.Dialogs.TOpenOptions.ofPathMustExist;
			try
			{
				// The value changes only when Execute returns true, so cancelling leaves it
				// untouched; the dialog is freed either way.
				if (D.Execute())
					this.SetValue(D.FileName);
			}
			finally
			{
				D.Free();
			}
		}
		
		public override Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes GetAttributes()
		{
			// paDialog makes the editor offer its Edit dialog, and paRevertable lets the value be
			// reverted.
			return Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes.paDialog | Elrevia.Vcl.Design.DesignIntf.TPropertyAttributes.paRevertable;
		}

        public TCDSFilenameProperty(Elrevia.Vcl.Design.DesignIntf.IDesigner ADesigner, System.Int32 APropCount)
            : base(ADesigner,APropCount)
        {
        }
	}
}
