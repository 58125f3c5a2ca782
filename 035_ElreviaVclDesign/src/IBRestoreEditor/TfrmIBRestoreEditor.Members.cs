using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBRestoreEditor
{
  /// <summary>
  /// The file list of a backup or restore service (one file a line, a size after a '=' where the service takes one),
  /// edited as text and written back on OK. Its layout is the text form file TfrmIBRestoreEditor.dfm.
  /// </summary>
  public partial class TfrmIBRestoreEditor : TForm
  {
    public TMemo FileList;
    public TButton OKBtn, CancelBtn;

    TStrings FValues;

    public TfrmIBRestoreEditor(Component AOwner, TStrings Values) : base(AOwner)
    {
      FValues = Values;
      FileList.Lines.Assign(Values);
    }
    public TfrmIBRestoreEditor(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d a) : base(AOwner, Dummy, a) { }

    /// <summary>Shows the files; true when OK wrote the edited list back.</summary>
    public static bool EditFiles(TStrings Values)
    {
      var form = new TfrmIBRestoreEditor(Elrevia.Vcl.Forms.Unit.Application, Values);
      try
      {
        if (form.ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
        form.FValues.Assign(form.FileList.Lines);
        return true;
      }
      finally { form.Free(); }
    }
  }
}
