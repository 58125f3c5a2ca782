/*
 * Registers the TAddFields form with the framework's class-reference system. A nested registration
 * object records the form's type handle and its parent form class. A single instance of it is
 * created when the type loads, and its CreateInstance overloads build new forms for a given owner.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
namespace Elrevia.Vcl.Design.DSAdd {
    public partial class TAddFields : Forms.TForm {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class AddFieldsRegistration : Forms.TForm.FormClassRef {
            public AddFieldsRegistration() {
                this.FInstanceTypeHandle = typeof(TAddFields).TypeHandle;
                this.FClassParent = Forms.TForm.FormClassRef.ClassValue;
            }
            static AddFieldsRegistration() {
                // ClassValue is set before the form's own class constructor runs, so code in that
                // constructor already finds it.
                TAddFields.AddFieldsRegistration.ClassValue = new TAddFields.AddFieldsRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TAddFields).TypeHandle);
            }
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TAddFields(AOwner);
            public override object CreateInstance(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Flags = default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d)) => new TAddFields(AOwner, Dummy, Flags);
        }
    }
}
