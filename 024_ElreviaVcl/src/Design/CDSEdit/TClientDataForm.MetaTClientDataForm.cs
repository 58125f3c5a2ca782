/*
 * A metaclass for the client-data form exposes one shared factory. It builds TClientDataForm
 * either from an owner alone, or from an owner, a dummy number and a border style, and it records
 * the form's type handle and parent value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.CDSEdit
{
    public partial class TClientDataForm : TForm
    {
      // { TClientDataForm }
      
      #pragma warning disable 1591
      
      [CLSCompliantAttribute(false)]
      [ComVisibleAttribute(false)]
      public class MetaTClientDataForm : TForm.__n5b1e0a34e8ae09a62a0eb5a3
      {
        public static MetaTClientDataForm Instance = new MetaTClientDataForm();
        
        public override System.Object /* TObject */ __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner)
        {
          return new TClientDataForm(AOwner);
        }
        
        /// <summary>
        /// Dummy defaults to 0 and BorderStyle to its enum's at member; both are forwarded
        /// unchanged.
        /// </summary>
        public override System.Object /* TObject */ __n031d950c2947446590b0e203(System.ComponentModel.Component /* TComponent */ AOwner, [DefaultParameterValue(0)] System.Int32 Dummy, [In] [DefaultParameterValue(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d.at)] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d BorderStyle)
        {
          return new TClientDataForm(AOwner, Dummy, BorderStyle);
        }
        
        public MetaTClientDataForm() {
          FInstanceTypeHandle = typeof(TClientDataForm).TypeHandle;
          FClassParent = TForm.__n5b1e0a34e8ae09a62a0eb5a3.__nb235c1e93c71e7796b98d39c;
        }
        
        /// <summary>
        /// Runs the form's static constructor once, after Instance has been created by its field
        /// initializer.
        /// </summary>
        static MetaTClientDataForm() {
          RuntimeHelpers.RunClassConstructor(typeof(TClientDataForm).TypeHandle);
        }
      }
    }
}
