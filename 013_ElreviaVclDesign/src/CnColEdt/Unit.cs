/*
 * Forces the static initialization of the units this design unit depends on, then runs its own
 * empty Initialization step; the unit has no other members. Loading this type first pulls in the
 * system, Windows, messaging, class, graphics, control, form, dialog, collection-editor, menu,
 * common-control, standard-control, extended-control, action-list, image-list, tool-window and
 * designer units.
 */
namespace Elrevia.Vcl.Design.CnColEdt
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.ComCtrls;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Design.ColnEdit;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.DesignWindows;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.ImgList;
    using Elrevia.Vcl.Menus;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.ToolWin;
    using Elrevia.Vcl.Windows;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Security.Permissions;

    public class Unit
    {
        /// <summary>
        /// RuntimeHelpers.RunClassConstructor runs each listed type's static constructor if it has
        /// not run yet. Every dependency has therefore finished its own setup before Initialization
        /// is called, and the list order decides which not-yet-initialized unit starts first.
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
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.ColnEdit.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ActnList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ImgList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ToolWin.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DesignWindows.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Left empty. It is the last step of the static constructor, so any setup added here runs
        /// after all dependencies are initialized.
        /// </summary>
        public static void Initialization()
        {
        }
    }
}
