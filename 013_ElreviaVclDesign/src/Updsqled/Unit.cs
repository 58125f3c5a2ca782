/*
 * Helpers for editing a TUpdateSQL component. EditUpdateSQL opens the editor form; the internal
 * helpers move item selections between list boxes and string lists, collect a dataset's field
 * names, and pull table and field names out of SQL text through TSQLParser. Each helper that
 * creates an object frees it in a finally block. Each helper that batches list changes pairs
 * BeginUpdate with EndUpdate in the same way, so an exception does not leave an update pending.
 */
namespace Elrevia.Vcl.Design.Updsqled
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.BDEConst;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.ComCtrls;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.LibHelp;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.Menus;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.Windows;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.ComCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Menus.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDEConst.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.LibHelp.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDE.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// The editor is owned by Application but freed here in every case. The result of Edit is
        /// returned unchanged, and the form is still freed if Edit throws.
        /// </summary>
        public static bool EditUpdateSQL(TUpdateSQL AUpdateSQL)
        {
            TUpdateSQLEditForm Editor = new TUpdateSQLEditForm(Elrevia.Vcl.Forms.Unit.Application);
            try
            {
                Editor.FUpdateSQL = AUpdateSQL;
                return Editor.Edit();
            }
            finally
            {
                Editor.Free();
            }
        }

        /// <summary>
        /// AList is cleared first, so it ends with exactly the selected item texts in list-box
        /// order; an empty list box gives an empty list.
        /// </summary>
        internal static void GetSelectedItems(TListBox _AListBox, TStrings _AList)
        {
            _AList.Clear();
            int last = _AListBox.Items.Count - 1;
            for (int I = 0; I <= last; I++)
            {
                if (_AListBox.get_Selected(I))
                {
                    _AList.Add(_AListBox.Items.get_Strings(I));
                }
            }
        }

        /// <summary>
        /// Selects each list-box item whose text appears in AList, deselects the rest, and returns
        /// how many were selected. With items A, B, C and list B, Z, only B is selected and the
        /// result is 1; Z is ignored. A text that appears twice in the list box is selected and
        /// counted twice.
        /// </summary>
        internal static int SetSelectedItems(TListBox _AListBox, TStrings _AList)
        {
            int Result = 0;
            _AListBox.Items.BeginUpdate();
            try
            {
                int last = _AListBox.Items.Count - 1;
                for (int I = 0; I <= last; I++)
                {
                    if (_AList.IndexOf(_AListBox.Items.get_Strings(I)) > -1)
                    {
                        _AListBox.set_Selected(I, true);
                        Result++;
                    }
                    else
                    {
                        _AListBox.set_Selected(I, false);
                    }
                }
                // With at least one item, focus and scroll go back to the first item; an empty
                // list box is left as is.
                if (_AListBox.Items.Count > 0)
                {
                    _AListBox.ItemIndex = 0;
                    _AListBox.TopIndex = 0;
                }
            }
            finally
            {
                _AListBox.Items.EndUpdate();
            }
            return Result;
        }

        /// <summary>
        /// Selects every item, then moves focus and scroll to the first one; an empty list box gets
        /// no index change.
        /// </summary>
        internal static void SelectAll(TListBox AListBox)
        {
            AListBox.Items.BeginUpdate();
            try
            {
                int last = AListBox.Items.Count - 1;
                for (int I = 0; I <= last; I++)
                {
                    AListBox.set_Selected(I, true);
                }
                if (AListBox.Items.Count > 0)
                {
                    AListBox.ItemIndex = 0;
                    AListBox.TopIndex = 0;
                }
            }
            finally
            {
                AListBox.Items.EndUpdate();
            }
        }

        /// <summary>
        /// Refreshes the dataset's field definitions and replaces AList with their names. Any
        /// exception is caught, and if it comes from FieldDefs.Update, AList keeps its old
        /// contents. An error dialog built from the SSQLDataSetOpen key and AErrStr appears only
        /// when AErrStr is non-empty; otherwise the failure is silent.
        /// </summary>
        internal static void GetDataFieldNames(TDataSet ADataSet, string AErrStr, TStrings AList)
        {
            try
            {
                ADataSet.FieldDefs.Update();
                AList.BeginUpdate();
                try
                {
                    AList.Clear();
                    int last = ADataSet.FieldDefs.Count - 1;
                    for (int I = 0; I <= last; I++)
                    {
                        AList.Add(ADataSet.FieldDefs.get_Items(I).Name);
                    }
                }
                finally
                {
                    AList.EndUpdate();
                }
            }
            catch (Exception)
            {
                if (!string.IsNullOrEmpty(AErrStr))
                {
                    Elrevia.Vcl.Dialogs.Unit.MessageDlg(Elrevia.Vcl.SysUtils.Unit.Format(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.BDEConst.Unit), "Elrevia.Vcl.BDEConst:SSQLDataSetOpen"), new object[] { AErrStr }), TMsgDlgType.mtError, TMsgDlgButtons.mbOK, 0);
                }
            }
        }

        /// <summary>
        /// Parses ASQLText with a new TSQLParser, lets it fill AList through GetSelectTableNames,
        /// and frees the parser even if that call throws.
        /// </summary>
        internal static void GetSQLTableNames([In] string ASQLText, TStrings AList)
        {
            TSQLParser SQLParser = new TSQLParser(ASQLText);
            try
            {
                SQLParser.GetSelectTableNames(AList);
            }
            finally
            {
                SQLParser.Free();
            }
        }

        /// <summary>
        /// The table name is read first. Reset is called before each later pass, and a null
        /// AUpdateFields or AWhereFields skips its pass, so a caller can ask for just the table
        /// name.
        /// </summary>
        internal static void ParseUpdateSQL([In] string ASQLText, ref string ATableName, TStrings AUpdateFields, TStrings AWhereFields)
        {
            TSQLParser SQLParser = new TSQLParser(ASQLText);
            try
            {
                SQLParser.GetUpdateTableName(ref ATableName);
                if (AUpdateFields != null)
                {
                    SQLParser.Reset();
                    SQLParser.GetUpdateFields(AUpdateFields);
                }
                if (AWhereFields != null)
                {
                    SQLParser.Reset();
                    SQLParser.GetWhereFields(AWhereFields);
                }
            }
            finally
            {
                SQLParser.Free();
            }
        }

        public static void Initialization()
        {
        }
    }
}
