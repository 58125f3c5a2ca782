/*
 * Provides the class-reference object for TIBConnectionBrokerEditForm. The nested type records the
 * form's type handle and its parent reference to TForm's reference. Its static constructor creates
 * one instance and then forces the form's own static constructor to run. Its two factory overrides
 * build the form from an owner alone, or from an owner plus the Dummy and c arguments.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBConnectionBrokerEdit
{
  public partial class TIBConnectionBrokerEditForm : TForm
  {
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class TIBConnectionBrokerEditFormClass : TForm.__n5b1e0a34e8ae09a62a0eb5a3
    {
      public TIBConnectionBrokerEditFormClass()
      {
        FInstanceTypeHandle = typeof(TIBConnectionBrokerEditForm).TypeHandle;
        FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
      }

      static TIBConnectionBrokerEditFormClass()
      {
        ct = new TIBConnectionBrokerEditForm.TIBConnectionBrokerEditFormClass();
        // The reference instance is stored first, so the form's static setup sees it assigned
        // rather than null. If the form's initializer has already run, this call does nothing.
        RuntimeHelpers.RunClassConstructor(typeof(TIBConnectionBrokerEditForm).TypeHandle);
      }

      public override object __n44d8890f883820620ec58307(Component AOwner)
      {
        return new TIBConnectionBrokerEditForm(AOwner);
      }

      /// <summary>
      /// When Dummy and c are omitted they default to 0 and to the default value of their type, and
      /// both are passed through unchanged to the three-argument form constructor.
      /// </summary>
      public override object __n031d950c2947446590b0e203(Component AOwner, [DefaultParameterValue(0)] Int32 Dummy, [In, DefaultParameterValue(default(__n5282dcb73b7e25acd120ba7d))] __n5282dcb73b7e25acd120ba7d c)
      {
        return new TIBConnectionBrokerEditForm(AOwner, Dummy, c);
      }
    }
  }
}
