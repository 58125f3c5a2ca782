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
    //{ TIBDataSetEditor }

    public class TIBDataSetEditor : TIBDataSetBaseEditor
    {
        public TIBDataSetEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }
    }


    public class TIBUpdateSQLEditor : TComponentEditor
    {
        //{ TIBUpdateSQLEditor }

        public TIBUpdateSQLEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        public override void ExecuteDefaultAction()
        {
            TDsnDBReg.ShowDSDesigner(base.Designer);
        }

        /// <summary>
        /// Every verb index opens the same designer, which matches GetVerbCount returning 1.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            TDsnDBReg.ShowDSDesigner(base.Designer);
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
    public class TIBStoredProcParamsProperty : TCollectionProperty
    {
        //{ TIBStoredProcParamsProperty }

        public TIBStoredProcParamsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override TPropertyAttributes GetAttributes()
        {
            // paReadOnly stops typing into the grid cell, so parameters can only be changed
            // through the dialog.
            return TPropertyAttributes.Create(TPropertyAttributes.paDialog, TPropertyAttributes.paReadOnly);
        }

        public override string GetItemName(TCollectionItem Item)
        {
            // Each collection item is treated as a TIBXSQLVAR, and its Name is the label shown for
            // that parameter.
            return ((TIBXSQLVAR)(Item)).Name;
        }
    }

    ///<summary>
    /// Component Editor for IBTable field links.
    ///</summary>
    public class TIBTableFieldLinkProperty : TFieldLinkProperty
    {
        public TIBTableFieldLinkProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Left empty so the field list keeps the order it is supplied in instead of being sorted.
        /// </summary>
        protected override void SortFields(TStrings Fields)
        {
        }
    }


    ///<summary>
    /// Base Component Editor for SQl property editors.
    ///</summary>
    public class TSQLPropertyEditor : TClassProperty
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
            TCustomIBDataSet ADataSet;

            string PropName;
            {
                ADataSet = ((TCustomIBDataSet)(this.GetComponent(0)));
                PropName = base.GetPropName();
            }
            {
                // The dialog is disposed when Execute returns, including when Execute throws.
                using (IBUpdateSqlEditor.TIBUpdateObjectSQLEditor iBUpdateObjectSQLEditor = new IBUpdateSqlEditor.TIBUpdateObjectSQLEditor(this.Designer, ADataSet, PropName)) {
                    iBUpdateObjectSQLEditor.Execute();
                }
            }
        }

        public override TPropertyAttributes GetAttributes()
        {
            // Read-only in the grid, so SQL text is changed only through the dialog.
            return TPropertyAttributes.Create(TPropertyAttributes.paDialog, TPropertyAttributes.paReadOnly);
        }
    }


    public class TIBQuerySQLProperty : TSQLPropertyEditor
    {
        public TIBQuerySQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }


    public class TIBDatasetSQLProperty : TSQLPropertyEditor
    {
        public TIBDatasetSQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        /// <summary>
        /// Same steps as the base Edit; this override does not add or change anything.
        /// </summary>
        public override void Edit()
        {
            TCustomIBDataSet ADataSet;

            string PropName;
            {
                ADataSet = ((TCustomIBDataSet)(this.GetComponent(0)));
                PropName = base.GetPropName();
            }
            {
                using (IBUpdateSqlEditor.TIBUpdateObjectSQLEditor iBUpdateObjectSQLEditor = new IBUpdateSqlEditor.TIBUpdateObjectSQLEditor(this.Designer, ADataSet, PropName)) {
                    iBUpdateObjectSQLEditor.Execute();
                }
            }
        }
    }

    ///<summary>
    /// Component Editor for TIBGeneratorField's GenerateBy property.
    ///</summary>
    public class TIBGeneratorFieldProperty : TPropertyEditor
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
                TIBGeneratorField Propertys;
                TComponent[] Components = GetComponents();
                // When the editor has no selected components, Propertys stays default (null) and
                // the dataset lookup on the next line is reached anyway.
                if (0 < Components.Length) Propertys = (TIBGeneratorField)Components[0]; else Propertys = default;
                // Generator names are only offered when the field belongs to a dataset, because
                // the lookup needs that dataset's database and transaction.
                if (Propertys.GetDataset() != null) TIBController.TryGetGenerators(((TCustomIBDataSet)Propertys.GetDataset()).getDatabase(), ((TCustomIBDataSet)Propertys.GetDataset()).getTransaction(), Proc);
            }
        }

        public override TPropertyAttributes GetAttributes()
        {
            // paSortList makes the grid sort the offered generator names, so the order they are
            // reported in does not matter.
            return TPropertyAttributes.Create(TPropertyAttributes.paValueList, TPropertyAttributes.paSortList, TPropertyAttributes.paMultiSelect);
        }

        public override string GetValue()
        {
            string Result;
            Result = base.GetValue();
            // An empty GenerateBy is shown as "(none)" so an unset value is visible in the grid;
            // SetValue reverses this mapping.
            if (Result == "") Result = "(none)"; return Result;
        }

        public override void SetValue([In]string Value)
        {
            // "(none)" is only a display label and is stored as an empty string, keeping the
            // stored value and GetValue's output in step.
            if (Value == "(none)") base.SetValue(""); else
                base.SetValue(Value);
        }
    }


    ///<summary>
    /// Component Editor for TIBRestoreService Database Backup Files.
    ///</summary>
    public class TIBRestoreFilesProperty : TClassProperty
    {
        //{ TIBRestoreFilesProperty }

        public TIBRestoreFilesProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override void Edit()
        {
            TIBRestoreService Service;
            {
                Service = ((TIBRestoreService)(this.GetComponent(0)));
            }
            {
                using (IBRestoreEditor.TIBRestoreEditor iBRestoreEditor = new IBRestoreEditor.TIBRestoreEditor(this.Designer, Service)) {
                    iBRestoreEditor.Execute();
                }
            }
        }
    }

    ///<summary>
    /// Component Editor for TIBBackupService Backup Files List.
    ///</summary>
    public class TIBBackupFilesProperty : TPropertyEditor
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
            Result.Exclude(TPropertyAttributes.paMultiSelect);
            return Result;
        }

        public override void Edit()
        {
            TIBBackupService Service;
            {
                // Only the first selected component is edited; this matches multi-select being
                // turned off for this property.
                Service = ((TIBBackupService)(this.GetComponent(0)));
            }
            {
                using (IBBackupEditor.TIBBackupEditor iBBackupEditor = new IBBackupEditor.TIBBackupEditor(this.Designer, Service)) {
                    iBBackupEditor.Execute();
                }
            }
        }

        public override string GetValue()
        {
            string Result;
            // The grid shows the property's type name in parentheses, such as "(TypeName)",
            // instead of the list contents, which are edited in the dialog.
            Result = string.Format("({0})", this.GetPropType().GetName());
            return Result;
        }
    }

    public class TIBSQLProperty : TSQLPropertyEditor
    {
        public TIBSQLProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }
    }

    ///<summary>
    /// Component Editor for the DatabaseInfo PageSize Property.
    ///</summary>
    public class TIBPageSizeProperty : TIntegerProperty
    {
        //{ TIBPageSizeProperty }

        public TIBPageSizeProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        public override void GetValues(TGetStrProc Proc)
        {
            // The offered page sizes double from 1024 up to 16384 bytes; values outside this list
            // are not offered here.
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

        /// <summary>
        /// The selected component must be a TIBCustomDataBase, because the cast throws for any
        /// other type.
        /// </summary>
        public override void Edit()
        {
            using (IBDatabaseINIEditor.TIBDatabaseINIEditor iBDatabaseINIEditor = new IBDatabaseINIEditor.TIBDatabaseINIEditor((TIBCustomDataBase)this.GetComponent(), this.Designer)) {
                iBDatabaseINIEditor.Edit();
            }
        }

        /// <summary>
        /// The only verb runs the same editor as a double-click.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            this.Edit();
        }

        /// <summary>
        /// Every index returns the same caption, which is fine because GetVerbCount returns 1.
        /// </summary>
        public override string GetVerb(int Index)
        {
            return "Edit Connections...";
        }

        public override int GetVerbCount()
        {
            return 1;
        }
    }

    public class TIBDatabaseINIEditor : TComponentEditor
    {
        //{ TIBDatabaseINIEditor }

        public TIBDatabaseINIEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
        {
        }

        /// <summary>
        /// Unlike TIBConnectionBrokerEditor, Edit is not overridden here, so the editor opens only
        /// from the context-menu verb.
        /// </summary>
        public override void ExecuteVerb(int Index)
        {
            using (IBDatabaseINIEditor.TIBDatabaseINIEditor iBDatabaseINIEditor = new IBDatabaseINIEditor.TIBDatabaseINIEditor((TIBCustomDataBase)this.GetComponent(), this.Designer)) {
                iBDatabaseINIEditor.Edit();
            }
        }

        public override string GetVerb(int Index)
        {
            return DsnDBCst.Unit.SIBDatabaseINIEditor;
        }

        public override int GetVerbCount()
        {
            return 1;
        }
    }

}
