using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBSecurityEditor
{
  /// <summary>
  /// The log-on of a service that works on the server's security database: the server, the user and password kept among
  /// the service's parameters. Its layout is the text form file TfrmIBSecurityEditor.dfm.
  /// </summary>
  public partial class TfrmIBSecurityEditor : TForm
  {
    public TEdit ServerName, UserName, Password;
    public TButton OKBtn, CancelBtn;

    TIBCustomService FService;

    public TfrmIBSecurityEditor(Component AOwner) : base(AOwner) { }
    public TfrmIBSecurityEditor(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d c) : base(AOwner, Dummy, c) { }

    public TIBCustomService Service { get => FService; set => FService = value; }

    public bool Edit()
    {
      ServerName.Text = FService.ServerName;
      UserName.Text = FService.Params.get_Values("user_name");
      Password.Text = FService.Params.get_Values("password");
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      FService.ServerName = ServerName.Text;
      FService.Params.set_Values("user_name", UserName.Text);
      FService.Params.set_Values("password", Password.Text);
      return true;
    }
  }
}
