/*
 * Opens a modal editor for a TDatabase and reports its outcome. EditDatabase creates a TDBEditForm
 * owned by Application, hands it the database, and returns whatever the form's own EditDatabase
 * returns. It frees the form on every path, including when an exception is thrown. The static
 * constructor runs the class constructors of the units this code depends on, in a fixed order, and
 * then calls the empty Initialization hook.
 */
namespace Elrevia.Vcl.Design.DbEdit
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.Buttons;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Windows;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.LibHelp;
    
    
    public class Unit
    {
        
        /// <summary>
        /// Each RunClassConstructor call makes a dependency finish its static setup before this
        /// unit does its own. Dropping or reordering a call can let this unit run against a
        /// dependency that is not yet set up, so keep the order when adding units.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Buttons.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDEConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDE.Unit).TypeHandle);
            // Runs last, after every dependency listed above has been initialised.
            Elrevia.Vcl.Design.DbEdit.Unit.Initialization();
        }
        
        public static bool EditDatabase(Elrevia.Vcl.DBTables.TDatabase ADatabase)
        {
            TDBEditForm fd = new TDBEditForm(Elrevia.Vcl.Forms.Unit.Application);
            try
            {
                // Assigned before the form's EditDatabase is called, so the form already holds the
                // database when that call runs.
                fd.database = ADatabase;
                return fd.EditDatabase();
            }
            finally
            {
                // Placed in finally so the form is released whether EditDatabase returns or
                // throws; the return value has already been taken when this runs.
                fd.Free();
            }
        }

        public static void Initialization()
        {
        }
    }
}
