/*
 * Entry point for the service editor dialog. The static constructor forces the framework,
 * variants, services, constants and type-info units to initialize in a fixed order, then calls the
 * empty InitializeUnit. EditIBService creates a form owned by Application and gives it the
 * service. It calls Edit and returns that result. The form is freed in a finally block. Unlike the
 * database editor, this method has no catch, so an exception raised while editing reaches the
 * caller after the form is freed.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.StdCtrls;
using Elrevia.Vcl.IBXConst;
using Elrevia.Vcl.ExtCtrls;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.TypInfo;

/* Delphi System Unit */
using Elrevia.Delphi.System;
/* Delphi Windows Unit */
using Elrevia.Vcl.Windows;
/* Delphi Messages Unit */
using Elrevia.Vcl.Messages;
/* Delphi SysUtils Unit */
using Elrevia.Vcl.SysUtils;
/* Delphi Variants Unit */
using Elrevia.Vcl.Variants;
/* Delphi Db Unit */
using Elrevia.Vcl.Db;
/* Delphi DBCtrls Unit */
using Elrevia.Vcl.DBCtrls;
/* Delphi Buttons Unit */
using Elrevia.Vcl.Buttons;

namespace Elrevia.Vcl.Design.IBServiceEditor
{
    public class Unit
    {
        /// <summary>
        /// RunClassConstructor runs each listed type's static constructor once, if it has not
        /// already run.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBServices.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBXConst.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            InitializeUnit();
        }

        /// <summary>
        /// The return value is exactly what the form's Edit reports.
        /// </summary>
        public static bool EditIBService(TIBCustomService AService)
        {
            bool Result = default;
            // The form is owned by Application, but it is also freed explicitly below, so it does
            // not live past this call.
            TfrmIBServiceEditor frmIBServiceEditor = new TfrmIBServiceEditor(Elrevia.Vcl.Forms.Unit.Application);
            try
            {
                // The service is assigned before Edit, so the form works on the caller's instance.
                frmIBServiceEditor.Service = AService;
                Result = frmIBServiceEditor.Edit();
            }
            finally
            {
                // Runs on both success and exception; an exception then propagates after the form
                // is freed.
                frmIBServiceEditor.Free();
            }
            return Result;
        }

        /// <summary>
        /// An empty body: initializing this class only triggers the static constructors listed
        /// above.
        /// </summary>
        public static void InitializeUnit()
        {
        }
    }
}
