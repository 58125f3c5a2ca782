using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBConnectionBroker;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBConnectionBrokerEdit
{
  /// <summary>
  /// The connection broker editor: the database its connections open, their parameters, how many it opens at
  /// first and at most (a count that is no number keeps the broker's). Its layout is the text form file
  /// TIBConnectionBrokerEditForm.dfm.
  /// </summary>
  public partial class TIBConnectionBrokerEditForm : TForm
  {
    public TEdit DatabaseName, InitConnections, MaxConnections;
    public TMemo ConnectionParams;
    public TButton OKBtn, CancelBtn;

    TIBConnectionBroker FConnectionBroker;

    public TIBConnectionBrokerEditForm(Component AOwner) : base(AOwner) { }
    public TIBConnectionBrokerEditForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d c) : base(AOwner, Dummy, c) { }

    public TIBConnectionBroker ConnectionBroker { get => FConnectionBroker; set => FConnectionBroker = value; }

    public bool EditIBConnectionBroker()
    {
      DatabaseName.Text = FConnectionBroker.DatabaseName;
      ConnectionParams.Lines.Assign(FConnectionBroker.Params);
      InitConnections.Text = FConnectionBroker.InitConnections.ToString();
      MaxConnections.Text = FConnectionBroker.MaxConnections.ToString();
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      FConnectionBroker.DatabaseName = DatabaseName.Text;
      FConnectionBroker.Params = ConnectionParams.Lines;
      FConnectionBroker.InitConnections = Elrevia.Vcl.SysUtils.Unit.StrToIntDef(InitConnections.Text, FConnectionBroker.InitConnections);
      FConnectionBroker.MaxConnections = Elrevia.Vcl.SysUtils.Unit.StrToIntDef(MaxConnections.Text, FConnectionBroker.MaxConnections);
      return true;
    }
  }
}
