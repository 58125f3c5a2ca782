using System;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.StdCtrls;

namespace Elrevia.Vcl.Design.IBGeneratorEditor
{
  /// <summary>
  /// The generator editor of a data set's GeneratorField: the generator (of those its database holds), the field it
  /// fills (of the data set's fields), the increment and when the value is taken. Its layout is the text form file
  /// TfrmGeneratorEditor.dfm.
  /// </summary>
  public partial class TfrmGeneratorEditor : TForm
  {
    public TComboBox cbxGenerators, cbxFields;
    public TEdit edtIncrement;
    public TRadioGroup grpApplyEvent;
    public TButton btnOk, btnCancel;

    internal TIBGeneratorField FGeneratorField;
    internal TIBCustomDataSet FDataSet;

    public TfrmGeneratorEditor(Component AOwner) : base(AOwner) { }
    public TfrmGeneratorEditor(Component AOwner, int Dummy, __n5282dcb73b7e25acd120ba7d a) : base(AOwner, Dummy, a) { }

    /// <summary>The names of the database's own generators.</summary>
    public static void GetGeneratorNames(TIBDatabase Database, TGetStrProc Proc)
    {
      Elrevia.Vcl.Design.IBDBReg.Unit.EachName(list => Elrevia.Vcl.Design.IBDBReg.Unit.ReadNames(Database, "Select RDB$GENERATOR_NAME from RDB$GENERATORS where RDB$SYSTEM_FLAG is null or RDB$SYSTEM_FLAG = 0 ORDER BY RDB$GENERATOR_NAME", null, list), Proc);
    }

    /// <summary>Shows the generator field of the data set; true when OK changed it.</summary>
    public static bool EditGenerator(TIBGeneratorField AGeneratorField, TIBCustomDataSet ADataSet)
    {
      var form = new TfrmGeneratorEditor(Elrevia.Vcl.Forms.Unit.Application);
      try
      {
        form.FGeneratorField = AGeneratorField;
        form.FDataSet = ADataSet;
        return form.Edit();
      }
      finally { form.Free(); }
    }

    internal bool Edit()
    {
      if (FDataSet.Database != null) GetGeneratorNames(FDataSet.Database, cbxGenerators.Items.Append);
      FDataSet.FieldDefs.Update();
      for (int i = 0; i < FDataSet.FieldDefs.Count; i++) cbxFields.Items.Add(FDataSet.FieldDefs.get_Items(i).Name);
      cbxGenerators.Text = FGeneratorField.Generator;
      cbxFields.Text = FGeneratorField.Field;
      edtIncrement.Text = FGeneratorField.IncrementBy.ToString();
      grpApplyEvent.ItemIndex = (int)FGeneratorField.ApplyEvent;
      if (ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk) return false;
      FGeneratorField.Generator = cbxGenerators.Text;
      FGeneratorField.Field = cbxFields.Text;
      FGeneratorField.IncrementBy = Elrevia.Vcl.SysUtils.Unit.StrToIntDef(edtIncrement.Text, FGeneratorField.IncrementBy);
      FGeneratorField.ApplyEvent = (TIBGeneratorApplyEvent)System.Math.Max(0, grpApplyEvent.ItemIndex);
      return true;
    }
  }
}
