/*
 * Defines the class reference for TfrmIBRestoreEditor, linked to TForm's reference. Unlike the
 * other editor forms here, its one-owner factory also takes a TStrings Values argument. That
 * factory is declared virtual rather than override, so it adds a new method instead of replacing
 * the base factory.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBRestoreEditor
{
  public partial class TfrmIBRestoreEditor : TForm
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TfrmIBRestoreEditorClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TfrmIBRestoreEditorClass()
      {
        FInstanceTypeHandle = typeof(TfrmIBRestoreEditor).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TfrmIBRestoreEditorClass()
      {
        cr = new TfrmIBRestoreEditor.TfrmIBRestoreEditorClass();
        RuntimeHelpers.RunClassConstructor(typeof(TfrmIBRestoreEditor).TypeHandle);
      }

      /// <summary>
      /// Because this is a new virtual method and not an override, callers holding only a TForm
      /// class reference cannot reach it. They need a TfrmIBRestoreEditorClass-typed reference to
      /// pass Values through.
      /// </summary>
      public virtual object __n44d8890f883820620ec58307(Component AOwner, TStrings Values)
      {
        return new TfrmIBRestoreEditor(AOwner, Values);
      }

      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d a)
      {
        return new TfrmIBRestoreEditor(AOwner, Dummy, a);
      }
    }
  }
}
