/*
 * Supports the design-time editor for a TTable's list of index files. EditIndexFiles opens the BDE
 * session, fills a TIndexFiles form from the caller's list, and points its open dialog at the
 * folder that TableFileDir derives from the table's database name. It then shows the form modally;
 * on OK it applies the form's changes and copies the form's list back into the caller's list.
 * TableFileDir turns a database name into a directory: a name that already has a path is returned
 * as is, while a bare alias is resolved through the BDE. The static constructor runs the
 * dependencies' class constructors in order before the empty Initialization hook.
 */
namespace Elrevia.Vcl.Design.IxEdit
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.BDEConst;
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
    using System.Runtime.InteropServices;
    using System.Text;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Design.LibHelp;
    
    
    public class Unit
    {
        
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
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDE.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDEConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBConsts.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            Elrevia.Vcl.Design.IxEdit.Unit.Initialization();
        }
        
        /// <summary>
        /// Returns TableName itself when it has a directory part. For a bare name, it returns the
        /// physical name of a BDE database whose type is STANDARD, and null when the lookup fails
        /// or the type differs. For example, a name with no path separator makes ExtractFileDir
        /// return an empty string, so that name is looked up as an alias.
        /// </summary>
        internal static string TableFileDir([In] string TableName)
        {
            // Buffer for the OEM-converted name, sized to the name's length plus one, or to one
            // for a null name.
            StringBuilder s = new StringBuilder((TableName == null ? 0 : TableName.Length) + 1);
            string Result = default(string);
            if ((Elrevia.Vcl.SysUtils.Unit.ExtractFileDir(TableName) == ""))
            {
                Elrevia.Vcl.Windows.Unit.AnsiToOem(TableName, s);
                Elrevia.Vcl.BDE.DBDesc DBDesc = new Elrevia.Vcl.BDE.DBDesc();
                // A return of zero means the BDE found the description; any other code leaves
                // Result null.
                if ((Elrevia.Vcl.BDE.Unit.DbiGetDatabaseDesc(s.ToString(), out DBDesc) == 0))
                {
                    if ((DBDesc.szDbType == "STANDARD"))
                    {
                        Result = DBDesc.szPhyName;
                    }
                }
            }
            else
            {
                Result = TableName;
            }
            return Result;
        }
        
        public static bool EditIndexFiles(Elrevia.Vcl.DBTables.TTable ATable, Elrevia.Vcl.Classes.TStrings List)
        {
            bool Result = default(bool);
            // The session is opened first, so the BDE lookup that TableFileDir makes further down
            // runs after the session is open.
            Elrevia.Vcl.DBTables.Unit.Session.Open();
            TIndexFiles EditForm = new TIndexFiles(Elrevia.Vcl.Forms.Unit.Application);
            try
            {
                EditForm.table = ATable;
                EditForm.Caption = Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SIndexFilesEditor"), new object[] {
                        Elrevia.Vcl.Classes.TComponentHelper.get_Name(Elrevia.Vcl.Classes.TComponentHelper.get_Owner(EditForm.Table)), 
                        Elrevia.Vcl.TypInfo.Unit.DotSep, 
                        EditForm.Table.Name});
                // When UpdateIndexes reports success, the caller's list seeds the list box.
                // Otherwise the Add button is disabled and the list box keeps whatever it already
                // holds.
                if (EditForm.UpdateIndexes())
                {
                    EditForm.ListBox1.Items.Assign(List);
                }
                else
                {
                    EditForm.Add.Enabled = false;
                }
                EditForm.OpenDialog.InitialDir = Elrevia.Vcl.Design.IxEdit.Unit.TableFileDir(EditForm.Table.DatabaseName);
                // FindFiles runs only when the list box is still empty after the step above, for
                // instance when List itself was empty.
                if ((EditForm.ListBox1.Items.Count == 0))
                {
                    EditForm.FindFiles();
                }
                EditForm.Do_Help_Setup();
                // Any way of closing the dialog other than OK counts as cancel and leaves List
                // untouched.
                bool Accepted = Elrevia.Vcl.Controls.Unit.mrOk == EditForm.ShowModal();
                Result = Accepted;
                if (Accepted)
                {
                    // ApplyChanges runs first, and only then is List replaced by the list box
                    // contents.
                    EditForm.ApplyChanges();
                    List.Assign(EditForm.ListBox1.Items);
                }
            }
            finally
            {
                // Frees the form whether the dialog completed or an exception escaped.
                EditForm.Free();
            }
            return Result;
        }

        public static void Initialization()
        {
        }
    }
}
