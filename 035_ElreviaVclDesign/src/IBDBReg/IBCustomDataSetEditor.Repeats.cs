// Repeats of TIBPageSizeProperty, TIBConnectionBrokerEditor and TIBDatabaseINIEditor, moved out of
// IBCustomDataSetEditor.cs: each has its own file, which is built; this copy stays out of the build.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.ColnEdit;
using Elrevia.Vcl.Design.FldLinks;
using Elrevia.Delphi;
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DB;
using Elrevia.Vcl.IBXpress;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBDBReg
{
    ///<summary>
    /// Component Editor for the DatabaseInfo PageSize Property.
    ///</summary>
    public class TIBPageSizeProperty : TIntegerProperty
    {
        //{ TIBPageSizeProperty }

        public TIBPageSizeProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Fills the designer's value list with five page sizes, doubling from 1024 to 16384, in
        /// that order, as text.
        /// </summary>
        public override void GetValues(TGetStrProc Proc)
        {
            Proc("1024");
            Proc("2048");
            Proc("4096");
            Proc("8192");
            Proc("16384");
        }
    }

    ///<summary>
    /// Component editor for TIBConnectionBroker.
    ///</summary>
    public class TIBConnectionBrokerEditor : TComponentEditor
    {
        //{ TIBConnectionBrokerEditor }

        public TIBConnectionBrokerEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        public override void Edit()
        {
            // The qualified name is a type in another namespace, not this editor. The using block
            // disposes it after Edit returns.
            using (IBDatabaseINIEditor.TIBDatabaseINIEditor iBDatabaseINIEditor = new IBDatabaseINIEditor.TIBDatabaseINIEditor((TIBCustomDataBase)this.GetComponent(), this.Designer)) {
                iBDatabaseINIEditor.Edit();
            }
        }

        /// <summary>
        /// Index is not checked, so any verb index opens the same editor as Edit.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            this.Edit();
        }

        public override string GetVerb(int Index)
        {
            // The same label is given for every index.
            return "Edit Connections...";
        }

        public override int GetVerbCount()
        {
            return 1;
        }
    }

    /// <summary>
    /// Its single verb opens the editor of the IBDatabaseINIEditor namespace on the component, read
    /// as a TIBCustomDataBase.
    /// </summary>
    public class TIBDatabaseINIEditor : TComponentEditor
    {
        //{ TIBDatabaseINIEditor }

        public TIBDatabaseINIEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        public override void ExecuteVerb(int Index)
        {
            // This names the other namespace's TIBDatabaseINIEditor, not this class, so the call
            // does not recurse.
            using (IBDatabaseINIEditor.TIBDatabaseINIEditor iBDatabaseINIEditor = new IBDatabaseINIEditor.TIBDatabaseINIEditor((TIBCustomDataBase)this.GetComponent(), this.Designer)) {
                iBDatabaseINIEditor.Edit();
            }
        }

        public override string GetVerb(int Index)
        {
            // The verb label comes from the DsnDBCst resource strings rather than a literal.
            return DsnDBCst.Unit.SIBDatabaseINIEditor;
        }

        public override int GetVerbCount()
        {
            return 1;
        }
    }

}
