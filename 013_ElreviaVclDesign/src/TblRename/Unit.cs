/*
 * Holds one shared TTableRenameForm reference. It forces the system, Windows, messaging, SysUtils,
 * Classes, graphics, controls, forms, dialogs and standard-control units to initialize before its
 * empty Initialization runs.
 */
namespace Elrevia.Vcl.Design.TblRename
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;

    public class Unit
    {
        /// <summary>
        /// Public static slot for a TTableRenameForm instance; nothing in this unit assigns it, so
        /// it starts as null.
        /// </summary>
        public static TTableRenameForm TableRenameForm;

        /// <summary>
        /// Runs on first use of this type; afterwards every listed unit has completed its own
        /// static setup.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}
