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
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IBCustomDataSet;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBServices;
using Elrevia.Vcl.IBTable;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.Forms;

namespace Elrevia.Vcl.Design.IBDBReg
{
    //{ TIBDataSetEditor }

    public partial class TIBDataSetEditor : TIBDataSetBaseEditor
    {
        public TIBDataSetEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }
    }


    public partial class TIBUpdateSQLEditor : TComponentEditor
    {
        //{ TIBUpdateSQLEditor }

        public TIBUpdateSQLEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        /// <summary>
        /// Every verb index opens the update SQL editor, which matches GetVerbCount returning 1;
        /// the designer is told when the statements were changed.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            if (IBUpdateSQLEditor.Unit.EditIBUpdateSQL((Elrevia.Vcl.IBUpdateSQL.TIBUpdateSQL)Component)) Designer.Modified();
        }

        public override string GetVerb(int Index)
        {
            switch (Index)
            {
                case 0:
                    return DsnDBCst.Unit.SIBUpdateSQLEditor;
                default:
                    // Indexes other than 0 give an empty caption; with a single verb they are not
                    // expected.
                    return "";
            }
        }

        public override int GetVerbCount()
        {
            return 1;
        }
    }

    ///<summary>
    /// Component Editor for Stored procedures parameters.
    ///</summary>
    public partial class TIBStoredProcParamsProperty : TCollectionProperty
    {
        //{ TIBStoredProcParamsProperty }

        public TIBStoredProcParamsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override TPropertyAttributes GetAttributes()
        {
            // paReadOnly stops typing into the grid cell, so parameters can only be changed
            // through the dialog.
            return TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly;
        }

        public string GetItemName(TCollectionItem Item)
        {
            // Each collection item is a parameter, and its Name is the label shown for it.
            return ((TParam)(Item)).Name;
        }
    }

    ///<summary>
    /// Component Editor for IBTable field links.
    ///</summary>
    public partial class TIBTableFieldLinkProperty : TFieldLinkProperty
    {
        public TIBTableFieldLinkProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Left empty so the field list keeps the order it is supplied in instead of being sorted.
        /// </summary>
        protected void SortFields(TStrings Fields)
        {
        }

        /// <summary>The master fields are a property of the table, where it has one.</summary>
        protected internal override string GetMasterFields() => Elrevia.Vcl.TypInfo.Unit.GetPropInfo(DataSet, "MasterFields") is System.Reflection.MemberInfo info ? Elrevia.Vcl.TypInfo.Unit.GetStrProp(DataSet, info) : "";

        protected internal override void SetMasterFields([In] string Value) => Elrevia.Vcl.TypInfo.Unit.SetStrProp(DataSet, Elrevia.Vcl.TypInfo.Unit.GetPropInfo(DataSet, "MasterFields"), Value);
    }


    ///<summary>
    /// Base Component Editor for SQl property editors.
    ///</summary>
    public partial class TSQLPropertyEditor : TClassProperty
    {
        //{ TSQLPropertyEditor }

        public TSQLPropertyEditor([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Opens the SQL editor dialog for the first selected dataset, passing the property name so
        /// the dialog knows which SQL statement it is editing.
        /// </summary>
        public override void Edit()
        {
            // The SQL editor lists the tables of the component's database and the fields of the
            // table chosen; the designer is told when the statement was changed.
            TIBDatabase Database = (TIBDatabase)Elrevia.Vcl.Design.IBDBReg.Unit.GetObjectProperty(this.GetComponent(0), "Database");
            if (Elrevia.Vcl.Design.IBDBReg.Unit.EditSQL((TStrings)GetObjValue(), Database))
                Modified();
        }

        public override TPropertyAttributes GetAttributes()
        {
            // Read-only in the grid, so SQL text is changed only through the dialog.
            return TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly;
        }
    }


    public partial class TIBQuerySQLProperty : TSQLPropertyEditor
    {
        public TIBQuerySQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }


    public partial class TIBDatasetSQLProperty : TSQLPropertyEditor
    {
        public TIBDatasetSQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Same steps as the base Edit; this override does not add or change anything.
        /// </summary>
        public override void Edit()
        {
            base.Edit();
        }
    }

    ///<summary>
    /// Component Editor for TIBGeneratorField's GenerateBy property.
    ///</summary>
    public partial class TIBGeneratorFieldProperty : TPropertyEditor
    {
        //{ TIBGeneratorFieldProperty }

        public TIBGeneratorFieldProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override void GetValues(TGetStrProc Proc)
        {
            // The empty entry is listed first so the generator can be cleared; GetValue shows an
            // empty value as "(none)" and SetValue maps "(none)" back to empty.
            Proc("");
            {
                // Generator names are only offered when the data set has a database to look them up in.
                TIBCustomDataSet DataSet = (TIBCustomDataSet)this.GetComponent(0);
                if (DataSet.Database != null) IBGeneratorEditor.TfrmGeneratorEditor.GetGeneratorNames(DataSet.Database, Proc);
            }
        }

        public override TPropertyAttributes GetAttributes()
        {
            // paSortList makes the grid sort the offered generator names, so the order they are
            // reported in does not matter.
            return TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paDialog;
        }

        public override string GetValue()
        {
            string Result;
            Result = ((TIBGeneratorField)GetObjValue()).ValueName();
            // An empty GenerateBy is shown as "(none)" so an unset value is visible in the grid;
            // SetValue reverses this mapping.
            if (Result == "") Result = "(none)"; return Result;
        }

        public override void SetValue([In]string Value)
        {
            // "(none)" is only a display label and is stored as an empty string, keeping the
            // stored value and GetValue's output in step.
            TIBGeneratorField Generator = (TIBGeneratorField)GetObjValue();
            Generator.Generator = Value == "(none)" ? "" : Value;
            Modified();
        }

        /// <summary>The generator editor: generator, field, increment and when it is applied.</summary>
        public override void Edit()
        {
            if (IBGeneratorEditor.TfrmGeneratorEditor.EditGenerator((TIBGeneratorField)GetObjValue(), (TIBCustomDataSet)GetComponent(0))) Modified();
        }
    }


    ///<summary>
    /// Component Editor for TIBRestoreService Database Backup Files.
    ///</summary>
    public partial class TIBRestoreFilesProperty : TClassProperty
    {
        //{ TIBRestoreFilesProperty }

        public TIBRestoreFilesProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override void Edit()
        {
            if (IBRestoreEditor.TfrmIBRestoreEditor.EditFiles((TStrings)GetObjValue())) Modified();
        }
    }

    ///<summary>
    /// Component Editor for TIBBackupService Backup Files List.
    ///</summary>
    public partial class TIBBackupFilesProperty : TPropertyEditor
    {
        //{ TIBBackupFilesProperty }

        public TIBBackupFilesProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override TPropertyAttributes GetAttributes()
        {
            TPropertyAttributes Result;
            Result = base.GetAttributes();
            // The backup file list is edited for one service at a time, so multi-select is removed
            // from whatever the base editor allows.
            Result &= ~TPropertyAttributes.paMultiSelect;
            return Result;
        }

        public override void Edit()
        {
            // Only the first selected component is edited; this matches multi-select being
            // turned off for this property.
            if (IBRestoreEditor.TfrmIBRestoreEditor.EditFiles((TStrings)GetObjValue())) Modified();
        }

        public override string GetValue()
        {
            string Result;
            // The grid shows the property's type name in parentheses, such as "(TypeName)",
            // instead of the list contents, which are edited in the dialog.
            Result = string.Format("({0})", this.GetPropType().Name);
            return Result;
        }
    }

    public partial class TIBSQLProperty : TSQLPropertyEditor
    {
        public TIBSQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }

}
