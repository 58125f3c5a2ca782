using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBServiceEditor
{
  /// <summary>
  /// The service editor: the server and protocol a service attaches to, its log-on kept among its parameters,
  /// the other parameters and the log-in prompt. Its layout is the text form file TfrmIBServiceEditor.dfm.
  /// </summary>
  public partial class TfrmIBServiceEditor : TForm
  {
    public TEdit ServerName, UserName, Password;
    public TComboBox Protocol;
    public TMemo ServiceParams;
    public TButton OKBtn, CancelBtn;

    TIBCustomService FService;

    public TfrmIBServiceEditor(Component AOwner) : base(AOwner) { }
    public TfrmIBServiceEditor(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d c) : base(AOwner, Dummy, c) { }

    public TIBCustomService Service { get => FService; set => FService = value; }

    /// <summary>Fills the form from the service; on OK writes the server, protocol, parameters and prompt back.</summary>
    public bool Edit()
    {
      ServerName.Text = FService.ServerName;
      Protocol.ItemIndex = (int)FService.Protocol;
      ServiceParams.Lines.Assign(FService.Params);
      UserName.Text = ServiceParams.Lines.get_Values("user_name");
      Password.Text = ServiceParams.Lines.get_Values("password");
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      FService.ServerName = ServerName.Text;
      FService.Protocol = (TProtocol)System.Math.Max(0, Protocol.ItemIndex);
      ServiceParams.Lines.set_Values("user_name", UserName.Text);
      ServiceParams.Lines.set_Values("password", Password.Text);
      FService.Params = ServiceParams.Lines;
      return true;
    }
  }
}
