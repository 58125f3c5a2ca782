/*
 * Defines the class reference for TfrmIBServiceEditor, linked to TForm's reference. The static
 * constructor stores an instance and then runs the form's type initializer. Its two factory
 * overrides build the form from an owner, or from an owner with Dummy and c.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBServiceEditor
{
  public partial class TfrmIBServiceEditor : TForm
  {
    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class TfrmIBServiceEditorClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TfrmIBServiceEditorClass()
      {
        FInstanceTypeHandle = typeof(TfrmIBServiceEditor).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TfrmIBServiceEditorClass()
      {
        cq = new TfrmIBServiceEditor.TfrmIBServiceEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TfrmIBServiceEditor).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TfrmIBServiceEditor(AOwner);
      }

      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d c)
      {
        // All three arguments go through unchanged, and c is marked In.
        return new TfrmIBServiceEditor(AOwner, Dummy, c);
      }
    }
  }
}
