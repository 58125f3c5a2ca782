/*
 * Carries out design-time table actions on a TTable: create, delete after confirmation, rename
 * through a dialog or by a given name, and refresh of field and index definitions. TableDesigner
 * dispatches on TTableDesignAction, while TableDesignRename checks the new name before asking.
 * Deletion and TableDesignRename both ask through ConfirmMessage. The static constructor fills
 * TableDesignMenu with four captions before forcing its dependent units to initialize.
 */
namespace Elrevia.Vcl.Design.TblDsgn
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.LibHelp;
    using Elrevia.Vcl.Design.TblRename;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    public class Unit
    {
        [TResourceKeyString]        public const string STableCreate = "Elrevia.Vcl.Design.TblDsgn:STableCreate";
        [TResourceKeyString]        public const string STableDelete = "Elrevia.Vcl.Design.TblDsgn:STableDelete";
        [TResourceKeyString]        public const string STableRename = "Elrevia.Vcl.Design.TblDsgn:STableRename";
        [TResourceKeyString]        public const string STableUpdate = "Elrevia.Vcl.Design.TblDsgn:STableUpdate";
        [TResourceKeyString]        public const string STableConfirmDelete = "Elrevia.Vcl.Design.TblDsgn:STableConfirmDelete";
        [TResourceKeyString]        public const string STableConfirmRename = "Elrevia.Vcl.Design.TblDsgn:STableConfirmRename";
        /// <summary>
        /// Matches the four entries TableDesignMenu gets in the static constructor: the Create,
        /// Delete, Rename and Update keys, in that order.
        /// </summary>
        public const byte TableDesignMenuCount = 4;
        public static readonly string[] TableDesignMenu;

        static Unit()
        {
            // Each entry is the string that __n1ed976cf218efd4876055e6d returns for this unit type
            // and a key constant. All four are set before the RunClassConstructor calls.
            string[] menu = new string[0x4];
            menu[0] = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableCreate);
            menu[1] = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableDelete);
            menu[2] = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableRename);
            menu[3] = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableUpdate);
            TableDesignMenu = menu;
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.TblRename.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Shows a Yes/No confirmation dialog with the formatted message. It returns true only when
        /// the answer is Yes.
        /// </summary>
        internal static bool ConfirmMessage([In] string AMsg, [In] params object[] Args)
        {
            return Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Vcl.SysUtils.Unit.Format(AMsg, Args), TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == Elrevia.Vcl.Controls.Unit.mrYes;
        }

        /// <summary>
        /// Result reports the outcome. tdCreate leaves it false even after CreateTable; tdDelete
        /// and tdRename give false when the user declines; tdUpdate gives true. An action not
        /// listed returns false with nothing done.
        /// </summary>
        public static bool TableDesigner(TTable ATable, TTableDesignAction AAction)
        {
            bool Result = false;
            string Value = default(string);
            switch (AAction)
            {
                case TTableDesignAction.tdCreate:
                    ATable.CreateTable();
                    break;

                case TTableDesignAction.tdDelete:
                    // The prompt shows TableName. On No the table stays open and untouched; on Yes
                    // it is closed before DeleteTable runs.
                    Result = ConfirmMessage(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableConfirmDelete), new object[] { ATable.TableName });
                    if (!Result)
                    {
                        break;
                    }
                    ((TDataSet) ATable).Close();
                    ATable.DeleteTable();
                    break;

                case TTableDesignAction.tdRename:
                    // Value receives the new name from the dialog and is used only when Execute
                    // returns true; the table is then closed and renamed.
                    Result = TTableRenameForm.Execute(TTableRenameForm.r.bz, ATable.TableName, ref Value);
                    if (Result)
                    {
                        ((TDataSet) ATable).Close();
                        ATable.RenameTable(Value);
                    }
                    break;

                case TTableDesignAction.tdUpdate:
                    // Updated is cleared on both definition collections before Update is called on
                    // each, and StoreDefs is set only after both refreshes.
                    Result = true;
                    ((TDefCollection) ATable.FieldDefs).Updated = false;
                    ((TDefCollection) ATable.IndexDefs).Updated = false;
                    ATable.FieldDefs.Update();
                    ATable.IndexDefs.Update();
                    ATable.StoreDefs = true;
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Returns true when the table exists, the new name is non-empty and no table by that name
        /// exists yet, even if the user then answers No. For example, table ORDERS with the free
        /// name ORDERS2 and a No reply returns true without renaming, while a taken name returns
        /// false with no prompt.
        /// </summary>
        public static bool TableDesignRename(TTable ATable, [In] string ANewName)
        {
            bool Result = ATable.Exists && !string.IsNullOrEmpty(ANewName);
            if (Result)
            {
                string OldName = ATable.TableName;
                ATable.TableName = ANewName;
                // Exists is tested under the new name, so true here means that name is free.
                Result = !ATable.Exists;
                // The old name is put back at once: the component keeps it when the rename is
                // refused or declined, and RenameTable acts on the table named by TableName.
                ATable.TableName = OldName;
                if (Result && ConfirmMessage(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.TblDsgn.Unit), STableConfirmRename), new object[] { OldName, ANewName }))
                {
                    ATable.RenameTable(ANewName);
                }
            }
            return Result;
        }

        public static void Initialization()
        {
        }
    }
}
