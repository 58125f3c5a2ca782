/*
 * Supplies the class reference for TDragFields, a drag object tied to a control and a fields
 * editor. The reference records the type handle and the drag-control parent class. One instance is
 * built when the nested type first loads, before TDragFields's own static setup runs.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;
using ComCtrls = Elrevia.Vcl.ComCtrls;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;
using Actns = Elrevia.Vcl.ActnList;
using ExtCtrls = Elrevia.Vcl.ExtCtrls;
using ImgLst = Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Forms;
namespace Elrevia.Vcl.Design.DSDesign {
    partial class TDragFields : Controls.TDragControlObject {
        [ComVisible(false)]
        [CLSCompliant(false)]
        protected internal partial class DragFieldsRegistration : Controls.TDragControlObject.DragControlObjectClassRef {
            public DragFieldsRegistration() {
                this.FInstanceTypeHandle = typeof(TDragFields).TypeHandle;
                this.FClassParent = Controls.TDragControlObject.DragControlObjectClassRef.ClassValue;
            }
            static DragFieldsRegistration() {
                TDragFields.DragFieldsRegistration.ClassValue = new TDragFields.DragFieldsRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TDragFields).TypeHandle);
            }
            /// <summary>
            /// Declared virtual rather than override, so it adds a new two-argument factory instead
            /// of replacing a base overload.
            /// </summary>
            public virtual object CreateInstance(Controls.TControl AControl, TFieldsEditor AEditor) => new TDragFields(AControl, AEditor);
        }
    }
}
