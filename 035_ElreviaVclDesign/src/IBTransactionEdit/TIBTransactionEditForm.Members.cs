using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBTransactionEdit
{
  /// <summary>
  /// The transaction editor: the four usual isolation settings, each a set of transaction parameters, and the
  /// parameters themselves; a choice writes its set, parameters that are none of the four leave no choice made.
  /// Its layout is the text form file TIBTransactionEditForm.dfm.
  /// </summary>
  public partial class TIBTransactionEditForm : TForm
  {
    public TRadioGroup TransactionGroup;
    public TMemo TransactionParams;
    public TButton OKBtn, CancelBtn;

    internal TIBTransaction FIBTransaction;

    /// <summary>The parameters of Snapshot, Read Committed, Read-Only Table Stability and Read-Write Table Stability.</summary>
    static readonly TTransactionParams[] Settings =
    {
      TTransactionParams.concurrency | TTransactionParams.nowait,
      TTransactionParams.read_committed | TTransactionParams.rec_version | TTransactionParams.nowait,
      TTransactionParams.read | TTransactionParams.consistency,
      TTransactionParams.write | TTransactionParams.consistency
    };

    public TIBTransactionEditForm(Component AOwner) : base(AOwner) { }
    public TIBTransactionEditForm(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d d) : base(AOwner, Dummy, d) { }

    /// <summary>The set the lines name; null when one of them is no transaction parameter.</summary>
    static TTransactionParams? ParseParams(TStrings Lines)
    {
      TTransactionParams result = 0;
      for (int i = 0; i < Lines.Count; i++)
      {
        string line = Lines.get_Strings(i).Trim();
        if (line.StartsWith("isc_tpb_", StringComparison.OrdinalIgnoreCase)) line = line.Substring(8);
        if (line == "") continue;
        if (!Enum.TryParse(line.ToLowerInvariant(), out TTransactionParam param) || !Enum.IsDefined(typeof(TTransactionParam), param)) return null;
        result |= (TTransactionParams)(1 << (int)param);
      }
      return result;
    }

    /// <summary>Writes the chosen setting's parameters, in the order of TTransactionParam.</summary>
    public void TransactionGroupClick(object Sender)
    {
      if (TransactionGroup.ItemIndex < 0) return;
      TransactionParams.Lines.Clear();
      foreach (TTransactionParam param in Enum.GetValues(typeof(TTransactionParam)))
        if ((Settings[TransactionGroup.ItemIndex] & (TTransactionParams)(1 << (int)param)) != 0) TransactionParams.Lines.Add(param.ToString());
    }

    /// <summary>Shows the transaction's parameters and the setting they make; on OK they become the transaction's.</summary>
    internal bool ShowEditor()
    {
      TransactionParams.Lines.Assign(FIBTransaction.Params);
      TTransactionParams? current = ParseParams(TransactionParams.Lines);
      TransactionGroup.ItemIndex = current == null ? -1 : Array.IndexOf(Settings, current.Value);
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      FIBTransaction.Params = TransactionParams.Lines;
      return true;
    }
  }
}
