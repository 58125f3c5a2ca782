/*
 * A lookup list box set up as a popup: the constructor marks it as a popup, CreateParams replaces
 * the window style values, and the mouse-activate message gets a fixed result.
 */
using System.ComponentModel;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Messages;
namespace Elrevia.Vcl.DBCtrls
{
	public class TPopupDataList : TDBLookupListBox
	{
		[MessageMethod(33)]
		public virtual void WMMouseActivate(ref TMessage Message) => Message.Result = 3;

		protected internal override void CreateParams(ref TCreateParams Params)
		{
			base.CreateParams(ref Params);
			// Plain assignment, so any style bits set by the base call are discarded.
			Params.Style = 2155872256u;
			Params.ExStyle = 128u;
			// Runs after ExStyle is assigned so the bidi bits it adds are not overwritten.
			AddBiDiModeExStyle(ref Params.ExStyle);
			Params.WindowClass.style = 2048u;
		}

		public TPopupDataList(Component AOwner) : base(AOwner)
		{
			ControlStyle |= TControlStyle.csNoDesignVisible | TControlStyle.csReplicatable;
			FPopup = true;
		}
	}

}
