using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBDatabaseEdit
{
  /// <summary>
  /// The database editor: the database file, the log-on (user, password, role, character set) kept among the
  /// connection parameters, the other parameters as they stand, the log-in prompt; Test connects with them.
  /// Its layout is the text form file TIBDatabaseEditForm.dfm.
  /// </summary>
  public partial class TIBDatabaseEditForm : TForm
  {
    public TEdit DatabaseName, UserName, Password, SQLRole;
    public TComboBox CharacterSet;
    public TMemo DatabaseParams;
    public TCheckBox LoginPrompt;
    public TButton Browse, Test, OKBtn, CancelBtn;

    internal TIBDatabase FIBDatabase;

    /// <summary>The connection parameters that the edits hold, by the names the client library takes.</summary>
    static readonly string[] LogOnParams = { "user_name", "password", "sql_role_name", "lc_ctype" };

    public TIBDatabaseEditForm(Component AOwner) : base(AOwner) { }
    public TIBDatabaseEditForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d c) : base(AOwner, Dummy, c) { }

    TEdit[] LogOnEdits() => new[] { UserName, Password, SQLRole };

    /// <summary>The parameters as the form shows them: the memo's, with the log-on edits put in (an empty one taken out).</summary>
    internal TStrings GetParams()
    {
      var result = new TStringList();
      result.Assign(DatabaseParams.Lines);
      for (int i = 0; i < LogOnParams.Length; i++)
      {
        string value = i < 3 ? LogOnEdits()[i].Text : CharacterSet.Text;
        int index = result.IndexOfName(LogOnParams[i]);
        if (index >= 0) result.Delete(index);
        if (!string.IsNullOrEmpty(value)) result.Add(LogOnParams[i] + "=" + value);
      }
      return result;
    }

    /// <summary>Fills the form from the database; on OK closes it and writes the file, the parameters and the prompt back.</summary>
    internal bool ShowEditor()
    {
      DatabaseName.Text = FIBDatabase.DatabaseName;
      DatabaseParams.Lines.Assign(FIBDatabase.Params);
      for (int i = 0; i < LogOnParams.Length; i++)
      {
        int index = DatabaseParams.Lines.IndexOfName(LogOnParams[i]);
        string value = index < 0 ? "" : DatabaseParams.Lines.get_Values(LogOnParams[i]);
        if (index >= 0) DatabaseParams.Lines.Delete(index);
        if (i < 3) LogOnEdits()[i].Text = value; else CharacterSet.Text = value;
      }
      LoginPrompt.Checked = FIBDatabase.LoginPrompt;
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      // The connection's settings do not change while it is open.
      FIBDatabase.Connected = false;
      FIBDatabase.DatabaseName = DatabaseName.Text;
      TStrings parameters = GetParams();
      FIBDatabase.Params = parameters;
      parameters.Free();
      FIBDatabase.LoginPrompt = LoginPrompt.Checked;
      return true;
    }

    public void BrowseClick(object Sender)
    {
      string fileName = DatabaseName.Text;
      if (BrowseDatabaseFile(ref fileName)) DatabaseName.Text = fileName;
    }

    /// <summary>An open dialog for a database file that starts at FileName; true with the file chosen in FileName.</summary>
    internal static bool BrowseDatabaseFile(ref string FileName)
    {
      var dialog = new TOpenDialog(null);
      try
      {
        dialog.FileName = FileName;
        dialog.Filter = "Database Files|*.fdb;*.gdb|All files|*.*";
        if (!dialog.Execute()) return false;
        FileName = dialog.FileName;
        return true;
      }
      finally { Elrevia.Delphi.System.TObjectHelper.Free(dialog); }
    }

    /// <summary>Connects a database of its own with what the form holds and tells whether it could.</summary>
    public void TestClick(object Sender)
    {
      var database = new TIBDatabase(null);
      try
      {
        database.DatabaseName = DatabaseName.Text;
        TStrings parameters = GetParams();
        database.Params = parameters;
        parameters.Free();
        database.LoginPrompt = false;
        database.Connected = true;
        Elrevia.Vcl.Dialogs.Unit.MessageDlg("Successful Connection", TMsgDlgType.mtInformation, TMsgDlgButtons.mbOK, 0);
      }
      catch (Exception E)
      {
        Elrevia.Vcl.Dialogs.Unit.MessageDlg(E.Message, TMsgDlgType.mtError, TMsgDlgButtons.mbOK, 0);
      }
      finally { database.Free(); }
    }
  }
}
