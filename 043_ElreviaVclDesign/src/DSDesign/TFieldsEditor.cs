/*
 * Registers TFieldsEditor, a design window, with the class-reference system so the framework can
 * create it by reference instead of by type. The registration's constructor fills in the type
 * handle and the design-window parent. Its static constructor builds the shared ClassValue first
 * and only then forces TFieldsEditor's class constructor.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignWindows;
using Actns = Elrevia.Vcl.ActnList;
using Elrevia.Vcl.Buttons;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;
using ComCtrls = Elrevia.Vcl.ComCtrls;
using ImgLst = Elrevia.Vcl.ImgList;
using StdCtrls = Elrevia.Vcl.StdCtrls;
using ToolWin = Elrevia.Vcl.ToolWin;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.Variants;
namespace Elrevia.Vcl.Design.DSDesign {
    public partial class TFieldsEditor : TDesignWindow {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class FieldsEditorRegistration : TDesignWindow.DesignWindowClassRef {
            public FieldsEditorRegistration() {
                this.FInstanceTypeHandle = typeof(TFieldsEditor).TypeHandle;
                this.FClassParent = TDesignWindow.DesignWindowClassRef.ClassValue;
            }
            static FieldsEditorRegistration() {
                TFieldsEditor.FieldsEditorRegistration.ClassValue = new TFieldsEditor.FieldsEditorRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TFieldsEditor).TypeHandle);
            }
            /// <summary>
            /// Both overloads only forward their arguments to the TFieldsEditor constructor with
            /// the same parameters; the defaults for the count and flags apply when callers omit
            /// them.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner) => new TFieldsEditor(AOwner);
            public override object CreateInstance(System.ComponentModel.Component AOwner, int Dummy = 0, Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Flags = default(Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d)) => new TFieldsEditor(AOwner, Dummy, Flags);
        }
    }
}
