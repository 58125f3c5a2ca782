/*
 * Defines the class reference for TfrmIBSecurityEditor. It stores the form's type handle and
 * TForm's parent reference, creates its instance in the static constructor and then forces the
 * form's initializer. The factories return the new form as object.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBSecurityEditor
{
  public partial class TfrmIBSecurityEditor : TForm
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TfrmIBSecurityEditorClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TfrmIBSecurityEditorClass()
      {
        FInstanceTypeHandle = typeof(TfrmIBSecurityEditor).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TfrmIBSecurityEditorClass()
      {
        cs = new TfrmIBSecurityEditor.TfrmIBSecurityEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TfrmIBSecurityEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TfrmIBSecurityEditor(AOwner);
      }

      /// <summary>
      /// Forwards AOwner, Dummy and c to the three-argument constructor. Dummy defaults to 0 when
      /// omitted.
      /// </summary>
      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d c)
      {
        return new TfrmIBSecurityEditor(AOwner, Dummy, c);
      }
    }
  }
}
