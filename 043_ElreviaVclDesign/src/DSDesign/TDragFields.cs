/*
 * Drag object that keeps the fields editor alongside the dragged control, so a drop target can
 * reach it through the read-only Editor property.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Design.DSDesign
{
    partial class TDragFields : TDragControlObject
    {
        static TDragFields()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        internal TFieldsEditor fieldsEditor;

        public TDragFields(TControl AControl, TFieldsEditor AEditor) : base(AControl)
        {
            // The editor reference is stored once here.
            fieldsEditor = AEditor;
        }

        [Browsable(false)]
        public TFieldsEditor Editor => fieldsEditor;
    }
}
