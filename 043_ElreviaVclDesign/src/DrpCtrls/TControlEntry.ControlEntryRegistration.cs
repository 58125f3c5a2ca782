/*
 * Exposes TControlEntry through a class reference whose CreateInstance pairs a field class with a
 * control class name. Unlike the other registrations, it derives straight from ClassReference and
 * sets no parent reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Db;
namespace Elrevia.Vcl.Design.DrpCtrls {
    partial class TControlEntry {
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal partial class ControlEntryRegistration : Elrevia.Delphi.System.ClassReference {
            public ControlEntryRegistration() => this.FInstanceTypeHandle = typeof(TControlEntry).TypeHandle;
            static ControlEntryRegistration() {
                // Built before TControlEntry's class constructor runs, so that code can rely on
                // ClassValue.
                TControlEntry.ControlEntryRegistration.ClassValue = new TControlEntry.ControlEntryRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TControlEntry).TypeHandle);
            }
            public virtual object CreateInstance(TField.FieldClass FieldClass, [System.Runtime.InteropServices.In] string ControlClass) => new TControlEntry(FieldClass, ControlClass);
        }
    }
}
