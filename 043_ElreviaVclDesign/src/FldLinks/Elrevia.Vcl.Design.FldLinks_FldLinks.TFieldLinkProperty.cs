/*
 * Abstract base for dialog-style master/detail link properties. Edit passes the first selected
 * data set and this object to EditMasterFields, then calls Modified when that returns true.
 * Subclasses must supply Get/SetMasterFields. Index-aware subclasses override GetIndexBased,
 * GetIndexDefs and the index name and field-name accessors; by default these report no index
 * support, null defs and empty strings, and the setters do nothing. TLinkFields reads and writes
 * these properties through its DataSetProxy.
 */
namespace Elrevia.Vcl.Design.FldLinks
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Design.DesignEditors;
    using Elrevia.Vcl.Design.DesignIntf;
    using Elrevia.Vcl.Design.DsnDBCst;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public abstract partial class TFieldLinkProperty : TStringProperty
    {
        /// <summary>
        /// Result of the last Edit, exposed through Changed.
        /// </summary>
        private bool isChanged;
        /// <summary>
        /// Filled on the first call to GetDataSet that finds a TDataSet at component 0. While it
        /// stays null, every call casts component 0 again.
        /// </summary>
        private TDataSet dataSetCache;

        public TFieldLinkProperty([System.Runtime.InteropServices.In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
        {
        }

        static TFieldLinkProperty()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public override void Edit()
        {
            this.isChanged = Unit.EditMasterFields(this.DataSet, this);
            if (this.isChanged)
            {
                base.Modified();
            }
        }

        /// <summary>
        /// paDialog makes the designer call Edit rather than offer inline editing only.
        /// </summary>
        public override TPropertyAttributes GetAttributes() => 
            TPropertyAttributes.paDialog;

        protected internal TDataSet GetDataSet()
        {
            if (this.dataSetCache == null)
            {
                this.dataSetCache = base.GetComponent(0) as TDataSet;
            }
            return this.dataSetCache;
        }

        protected internal virtual void GetFieldNamesForIndex(TStrings List)
        {
        }

        protected internal virtual bool GetIndexBased() => 
            false;

        protected internal virtual TIndexDefs GetIndexDefs() => 
            null;

        protected internal virtual string GetIndexFieldNames() => 
            "";

        protected internal virtual string GetIndexName() => 
            "";

        /// <summary>
        /// Adds every index definition's name to List in definition order. An unnamed primary index
        /// is shown with the SPrimary resource string. Other unnamed indexes add an empty string,
        /// and nothing is added when IndexDefs is null.
        /// </summary>
        public void GetIndexNames(TStrings List)
        {
            if (this.IndexDefs != null)
            {
                int last = this.IndexDefs.Count - 1;
                for (int index = 0; index <= last; index++)
                {
                    if (((this.IndexDefs.get_Items(index).Options & TIndexOptions.ixPrimary) != 0) && string.IsNullOrEmpty(this.IndexDefs.get_Items(index).Name))
                    {
                        List.Add(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SPrimary"));
                    }
                    else
                    {
                        List.Add(this.IndexDefs.get_Items(index).Name);
                    }
                }
            }
        }

        /// <summary>
        /// Subclasses return the master field list as a single string; TLinkFields captures it when
        /// the dialog starts.
        /// </summary>
        protected internal abstract string GetMasterFields();

        protected internal virtual void SetIndexFieldNames([In] string Value)
        {
        }

        protected internal virtual void SetIndexName([In] string Value)
        {
        }

        protected internal abstract void SetMasterFields([In] string Value);

        /// <summary>
        /// Resolved lazily and cached by GetDataSet.
        /// </summary>
        [Browsable(false)]
        public TDataSet DataSet =>
            this.GetDataSet();

        [Browsable(false)]
        public bool IndexBased =>
            this.GetIndexBased();

        [Browsable(false)]
        public TIndexDefs IndexDefs =>
            this.GetIndexDefs();

        [Browsable(false)]
    public string IndexFieldNames
    {
        get => 
            this.GetIndexFieldNames();
        set => 
            this.SetIndexFieldNames(value);
    }

    [Browsable(false)]
    public string IndexName
    {
        get => 
            this.GetIndexName();
        set => 
            this.SetIndexName(value);
    }

    [Browsable(false)]
    public string MasterFields
    {
        get => 
            this.GetMasterFields();
        set => 
            this.SetMasterFields(value);
    }

    /// <summary>
    /// False until Edit has run, and then it holds that run's outcome.
    /// </summary>
    [Browsable(false)]
        public bool Changed =>
            this.isChanged;
    }
}
