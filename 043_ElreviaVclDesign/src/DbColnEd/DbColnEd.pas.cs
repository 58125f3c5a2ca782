/*
 * Forces the static initialization of every unit this module depends on, in a fixed order, and
 * then runs its own initialization hook. The unit has no other members, so loading the Unit type
 * is its whole effect.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.ColnEdit;
namespace Elrevia.Vcl.Design.DbColnEd {
    public class Unit {
        /// <summary>
        /// RunClassConstructor runs each type's static constructor at most once, so units already
        /// initialized elsewhere are skipped, and the listed order only matters for units not yet
        /// loaded.
        /// </summary>
        static Unit() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ColnEdit.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Menus.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ComCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ActnList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ImgList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ToolWin.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DBGrids.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DsnDBCst.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignWindows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignIntf.Unit).TypeHandle);
            // Called last so that all the dependencies above are ready before this unit's own
            // setup.
            InitializeDbColnEd();
        }
        /// <summary>
        /// Empty, so calling it has no effect; anything added here runs once, after every listed
        /// unit.
        /// </summary>
        public static void InitializeDbColnEd() {
        }
    }
}
