/*
 * Modal dialog for editing a TDatabase component's connection settings. EditDatabase copies the
 * name, alias, driver, params and two flags into the controls, shows the form, and writes the
 * values back only when it closes with mrOk. The alias and driver boxes blank each other when
 * changed, and their drop-down lists and the Defaults button query the database's Session.
 * OkButtonClick validates the name and, if the database is connected, asks for confirmation before
 * closing it.
 */
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBTables;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.TypInfo;

namespace Elrevia.Vcl.Design.DbEdit {
public partial class TDBEditForm : TForm
{
	public TGroupBox GroupBox1;

	public TLabel Label4;

	public TEdit DatabaseName;

	public TLabel Label1;

	public TComboBox AliasName;

	public TLabel Label2;

	public TComboBox DriverName;

	public TLabel Label3;

	public TMemo DatabaseParams;

	public TButton DefaultsButton;

	public TButton ClearButton;

	public TGroupBox GroupBox3;

	public TCheckBox LoginPrompt;

	public TCheckBox KeepConnection;

	public TButton OkButton;

	public TButton CancelButton;

	public TButton HelpButton;

	/// <summary>
	/// The component being edited must be set before EditDatabase or any drop-down or Defaults
	/// handler runs, because they all read its Session or properties.
	/// </summary>
	internal TDatabase database;

	public void AliasNameChange(object Sender)
	{
		// Alias and driver are kept exclusive: changing the alias blanks the driver, and
		// DriverNameChange does the reverse.
		this.DriverName.Text = "";
	}
	
	public void AliasNameDropDown(object Sender)
	{
		// The list is refilled from the session on every drop-down.
		this.AliasName.Items.Clear();
		this.database.Session.GetAliasNames(this.AliasName.Items);
	}
	
	public void DriverNameChange(object Sender)
	{
		this.AliasName.Text = "";
	}
	
	public void DriverNameDropDown(object Sender)
	{
		this.DriverName.Items.Clear();
		this.database.Session.GetDriverNames(this.DriverName.Items);
	}
	
	public void DefaultsButtonClick(object Sender)
	{
		this.DatabaseParams.Clear();
		bool NeedsPassword = false;
		// Driver takes precedence over alias. For any driver other than STANDARD, or an alias
		// whose driver is not STANDARD, an empty PASSWORD= line is appended after the defaults.
		// With both boxes blank, the memo is only cleared.
		if (this.DriverName.Text != null && this.DriverName.Text.Length != 0)
		{
			this.database.Session.GetDriverParams(this.DriverName.Text, this.DatabaseParams.Lines);
			NeedsPassword = this.DriverName.Text != "STANDARD";
		}
		else if (this.AliasName.Text != null && this.AliasName.Text.Length != 0)
		{
			this.database.Session.GetAliasParams(this.AliasName.Text, this.DatabaseParams.Lines);
			NeedsPassword = this.database.Session.GetAliasDriverName(this.AliasName.Text) != "STANDARD";
		}
		
		if (NeedsPassword) ((this.DatabaseParams.Lines)).Add("PASSWORD=");
	}
	
	public void ClearButtonClick(object Sender)
	{
		this.DatabaseParams.Clear();
	}
	
	public void OkButtonClick(object Sender)
	{
		// ModalResult is reset first so the form stays open if validation throws or the user
		// cancels the disconnect prompt.
		this.ModalResult = Elrevia.Vcl.Controls.Unit.mrNone;
		try
		{
			this.database.ValidateName(this.DatabaseName.Text);
		}
		catch
		{
			((this.DatabaseName)).SetFocus();
			// Focus moves to the name box and the exception is rethrown, leaving ModalResult at
			// mrNone.
			throw;
		}
		
		if (this.database.Connected)
		{
			if (Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDisconnectDatabase"), TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbOK | TMsgDlgButtons.mbCancel, 0) != Elrevia.Vcl.Controls.Unit.mrOk)
				return;
			// The connected database is closed before the form returns mrOk, after which
			// EditDatabase writes the new settings into it.
			this.database.Close();
		}
		
		this.ModalResult = Elrevia.Vcl.Controls.Unit.mrOk;
	}
	
	public void FormCreate(object Sender)
	{
		this.HelpContext = ((THelpContext) 27100);
	}
	
	public void HelpButtonClick(object Sender)
	{
		((Elrevia.Vcl.Forms.Unit.Application)).HelpCommand(((ushort) 1), (int)(this.HelpContext));
	}
	
	internal bool EditDatabase()
	{
		// The caption is formatted from SDBCaption with three values: the owner's name, DotSep and
		// the component's own name.
		this.Caption = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SDBCaption"), new object[]{Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(this.database)), Elrevia.Vcl.TypInfo.Unit.DotSep, this.database.Name});
		this.DatabaseName.Text = this.database.DatabaseName;
		this.AliasName.Text = this.database.AliasName;
		this.DriverName.Text = this.database.DriverName;
		this.DatabaseParams.Lines = this.database.Params;
		this.LoginPrompt.Checked = this.database.LoginPrompt;
		this.KeepConnection.Checked = this.database.KeepConnection;
		bool Result = false;
		if (this.ShowModal() == Elrevia.Vcl.Controls.Unit.mrOk)
		{
			this.database.DatabaseName = this.DatabaseName.Text;
			// As with the Defaults button, a driver name wins; the alias is written only when
			// DriverName is blank.
			if (this.DriverName.Text != null && this.DriverName.Text.Length != 0)
				this.database.DriverName = this.DriverName.Text;
			else
				this.database.AliasName = this.AliasName.Text;
			this.database.Params = this.DatabaseParams.Lines;
			this.database.LoginPrompt = this.LoginPrompt.Checked;
			this.database.KeepConnection = this.KeepConnection.Checked;
			Result = true;
		}
		
		return Result;
	}
	
	public TDBEditForm(System.ComponentModel.Component AOwner) : base(AOwner)
	{
	}
}}
