/*
 * Registers TFieldsTarget, a drag target, as a creatable class reference. The single instance
 * records its type handle and the drag-target parent, and CreateInstance builds a target for the
 * designer it is given.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
namespace Elrevia.Vcl.Design.DSDesign {
    partial class TFieldsTarget : TDragTarget {
        [CLSCompliant(false)]
        [ComVisible(false)]
        protected internal partial class FieldsTargetRegistration : TDragTarget.DragTargetClassRef {
            public FieldsTargetRegistration() {
                this.FInstanceTypeHandle = typeof(TFieldsTarget).TypeHandle;
                this.FClassParent = TDragTarget.DragTargetClassRef.ClassValue;
            }
            static FieldsTargetRegistration() {
                TFieldsTarget.FieldsTargetRegistration.ClassValue = new TFieldsTarget.FieldsTargetRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TFieldsTarget).TypeHandle);
            }
            /// <summary>
            /// The designer argument is marked [In] and handed straight to the new target's
            /// constructor.
            /// </summary>
            public override object CreateInstance([In] IDesigner ADesigner) => new TFieldsTarget(ADesigner);
        }
    }
}
