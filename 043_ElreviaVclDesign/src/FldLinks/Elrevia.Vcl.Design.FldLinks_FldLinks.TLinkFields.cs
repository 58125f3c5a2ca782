/*
 * Dialog that pairs detail fields with master fields to set up a master/detail link. The caller
 * assigns DataSetProxy, then DataSet, because SetDataSet reads the proxy's IndexDefs, and then
 * calls Edit. InitializeLists fills the index combo and the detail and master lists and pre-binds
 * the current links. The buttons then move names between the two field lists and BindList. On OK,
 * Edit writes an index name or the index field names, plus the master fields, back through the
 * proxy. boundList and masterSnapshot keep the original orders, which let removed names be put
 * back in place.
 */
namespace Elrevia.Vcl.Design.FldLinks
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.ExtCtrls;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.StdCtrls;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class TLinkFields : TForm
    {
        public TListBox DetailList;
        public TListBox MasterList;
        public TListBox BindList;
        public TLabel Label30;
        public TLabel Label31;
        public TLabel IndexLabel;
        public TComboBox IndexList;
        public TLabel Label2;
        public TBevel Bevel1;
        public TBevel Bevel2;
        public TButton AddButton;
        public TButton DeleteButton;
        public TButton ClearButton;
        public TButton Button1;
        public TButton Button2;
        public TButton Help;
        /// <summary>
        /// Detail data set, accepted only through SetDataSet.
        /// </summary>
        private TDataSet dataSet;
        /// <summary>
        /// The detail data set's DataSource.DataSet, whose field names fill MasterList.
        /// </summary>
        private TDataSet masterDataSet;
        private TFieldLinkProperty dataSetProxy;
        /// <summary>
        /// Returned by GetBindingIndexName. When it is empty, Edit writes indexFieldNames instead.
        /// </summary>
        private string indexName;
        /// <summary>
        /// Captured from the proxy in InitializeLists and written back by Edit on OK.
        /// </summary>
        private string masterFields;
        /// <summary>
        /// Index field names captured in InitializeLists. They come from the named index's Fields
        /// when the proxy has only an IndexName.
        /// </summary>
        private string indexFieldNames;
        /// <summary>
        /// Every detail candidate in its original order. Each Objects slot holds true while that
        /// field sits in BindList and false otherwise.
        /// </summary>
        private TStringList boundList;
        /// <summary>
        /// Master field names in master data set order, used to restore MasterList and as its sort
        /// key.
        /// </summary>
        private TStringList masterSnapshot;

        static TLinkFields()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TLinkFields(Component AComponent) : base(AComponent)
        {
        }

        public TLinkFields(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d) 0)] Elrevia.Vcl.Forms.__n5282dcb73b7e25acd120ba7d Flags) : base(AOwner, Dummy, Flags)
        {
        }

        /// <summary>
        /// Walks both strings in step, using ExtractLinkField with 1-based positions that advance
        /// by ref, so names pair by position. A pair is bound only when the master name is in
        /// MasterList and the detail name is in boundList; otherwise both positions still advance.
        /// The loop ends when either string runs out, so surplus names on the longer side are
        /// ignored. For example, two master names and one index name give a single candidate pair.
        /// </summary>
        private static void BindMatchingPairs([In] TLinkFields Self, [In] string MasterFields, [In] string IndexFields)
        {
            int masterPos = 1;
            int indexPos = 1;
            while ((masterPos <= ((MasterFields != null) ? MasterFields.Length : 0)) && (indexPos <= ((IndexFields != null) ? IndexFields.Length : 0)))
            {
                string masterField = Unit.ExtractLinkField(MasterFields, ref masterPos);
                string detailField = Unit.ExtractLinkField(IndexFields, ref indexPos);
                // Only the master side is checked against the visible list; the detail side is
                // checked against boundList.
                if ((Self.MasterList.Items.IndexOf(masterField) != -1) && (Self.boundList.IndexOf(detailField) != -1))
                {
                    Self.boundList.set_Objects(Self.boundList.IndexOf(detailField), true);
                    Self.DetailList.Items.Delete(Self.DetailList.Items.IndexOf(detailField));
                    Self.MasterList.Items.Delete(Self.MasterList.Items.IndexOf(masterField));
                    Self.BindList.Items.Add(Elrevia.Vcl.SysUtils.Unit.Format("%s -> %s", new object[] { detailField, masterField }));
                    Self.ClearButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Both lists created here are freed in FormDestroy. HelpClick passes HelpContext to the
        /// application's help.
        /// </summary>
        public void FormCreate(object Sender)
        {
            this.boundList = new TStringList();
            this.masterSnapshot = new TStringList();
            base.HelpContext = (THelpContext) 27140;
        }

        /// <summary>
        /// Returns false on cancel without touching the proxy. On OK, a non-empty binding index
        /// name takes precedence over index field names, and MasterFields is written last.
        /// </summary>
        public bool Edit()
        {
            this.InitializeLists();
            if (this.ShowModal() != Elrevia.Vcl.Controls.Unit.mrOk)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(this.GetBindingIndexName()))
            {
                this.DataSetProxy.IndexName = this.GetBindingIndexName();
            }
            else
            {
                this.DataSetProxy.IndexFieldNames = this.indexFieldNames;
            }
            this.DataSetProxy.MasterFields = this.masterFields;
            return true;
        }

        /// <summary>
        /// Requires a selection in both lists, which BindingListClick guarantees by enabling
        /// AddButton only then. The binding and the boundList flag use the detail string before the
        /// Delete calls remove it, and both selections are gone afterwards, so AddButton is
        /// disabled.
        /// </summary>
        public void AddButtonClick(object Sender)
        {
            int detailIndex = this.DetailList.ItemIndex;
            int masterIndex = this.MasterList.ItemIndex;
            this.AddBinding(this.DetailList.Items.get_Strings(detailIndex), this.MasterList.Items.get_Strings(masterIndex));
            this.boundList.set_Objects(this.boundList.IndexOf(this.DetailList.Items.get_Strings(detailIndex)), true);
            this.DetailList.Items.Delete(detailIndex);
            this.MasterList.Items.Delete(masterIndex);
            this.ClearButton.Enabled = true;
            this.AddButton.Enabled = false;
        }

        public void BindingListClick(object Sender)
        {
            // AddButton is enabled only when both a detail field and a master field are selected.
            this.AddButton.Enabled = !((this.DetailList.ItemIndex == -1) || (this.MasterList.ItemIndex == -1));
        }

        public void BindListClick(object Sender)
        {
            this.DeleteButton.Enabled = this.BindList.ItemIndex != -1;
        }

        /// <summary>
        /// Splits every binding back into its detail and master names. The detail list is re-sorted
        /// to boundList order, while MasterList is replaced wholesale from masterSnapshot.
        /// Afterwards every boundList flag is false and BindList is empty.
        /// </summary>
        public void ClearButtonClick(object Sender)
        {
            int last = this.BindList.Items.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                string binding = this.BindList.Items.get_Strings(i);
                this.DetailList.Items.Add(Unit.LinkSourceName(binding));
                this.MasterList.Items.Add(Unit.LinkTargetName(binding));
            }
            this.BindList.Clear();
            this.ClearButton.Enabled = false;
            this.DeleteButton.Enabled = false;
            this.SortByPosition(this.boundList, this.DetailList.Items);
            this.DetailList.ItemIndex = -1;
            this.MasterList.Items.Assign(this.masterSnapshot);
            last = this.boundList.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                this.boundList.set_Objects(i, false);
            }
            this.AddButton.Enabled = false;
        }

        /// <summary>
        /// Moves each selected binding back to the two field lists and clears its boundList flag.
        /// The loop runs from the end so that Delete(i) does not shift entries not yet visited.
        /// Both lists are then re-sorted to their original orders, and the first remaining binding,
        /// if any, is selected.
        /// </summary>
        public void DeleteButtonClick(object Sender)
        {
            TListBox bindList = this.BindList;
            for (int i = bindList.Items.Count - 1; i >= 0; i--)
            {
                if (bindList.get_Selected(i))
                {
                    this.DetailList.Items.Add(Unit.LinkSourceName(bindList.Items.get_Strings(i)));
                    this.MasterList.Items.Add(Unit.LinkTargetName(bindList.Items.get_Strings(i)));
                    this.boundList.set_Objects(this.boundList.IndexOf(Unit.LinkSourceName(bindList.Items.get_Strings(i))), false);
                    bindList.Items.Delete(i);
                }
            }
            if (bindList.Items.Count > 0)
            {
                bindList.set_Selected(0, true);
            }
            this.DeleteButton.Enabled = bindList.Items.Count > 0;
            this.ClearButton.Enabled = bindList.Items.Count > 0;
            this.SortByPosition(this.boundList, this.DetailList.Items);
            this.DetailList.ItemIndex = -1;
            this.SortByPosition(this.masterSnapshot, this.MasterList.Items);
            this.MasterList.ItemIndex = -1;
            this.AddButton.Enabled = false;
        }

        public void FormDestroy(object Sender)
        {
            this.boundList.Free();
            this.masterSnapshot.Free();
        }

        public void HelpClick(object Sender)
        {
            Elrevia.Vcl.Forms.Unit.Application.HelpCommand(1, (int) base.HelpContext);
        }

        /// <summary>
        /// Rebuilds the detail candidates and resets every binding. In index mode it writes
        /// IndexList.Text to the proxy's IndexName straight away, then uses the index's Expression
        /// as the single entry, or the proxy's field names for the index when there is no
        /// expression. Otherwise it lists all fields of DataSet. InitializeLists calls this with a
        /// null Sender.
        /// </summary>
        public void IndexListChange(object Sender)
        {
            this.DetailList.Items.Clear();
            string expression = null;
            if (this.DataSetProxy.IndexBased)
            {
                this.DataSetProxy.IndexName = this.IndexList.Text;
                int index = this.DataSetProxy.IndexDefs.IndexOf(this.DataSetProxy.IndexName);
                if (index != -1)
                {
                    expression = this.DataSetProxy.IndexDefs.get_Items(index).Expression;
                }
                if (!string.IsNullOrEmpty(expression))
                {
                    this.DetailList.Items.Add(expression);
                }
                else
                {
                    this.DataSetProxy.GetFieldNamesForIndex(this.DetailList.Items);
                }
            }
            else
            {
                this.DataSet.GetFieldNames(this.DetailList.Items);
            }
            this.MasterList.Items.Assign(this.masterSnapshot);
            // boundList takes the new candidates in order, all unflagged.
            this.boundList.Assign(this.DetailList.Items);
            int last = this.boundList.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                this.boundList.set_Objects(i, false);
            }
            this.BindList.Clear();
            this.AddButton.Enabled = false;
            this.ClearButton.Enabled = false;
            this.DeleteButton.Enabled = false;
            this.MasterList.ItemIndex = -1;
        }

        /// <summary>
        /// Keeps BindList ordered by each detail field's position in boundList. The new pair goes
        /// before the first binding whose detail field comes later, or at the end. Example: with
        /// boundList A, B, C and BindList holding "C -&gt; X", adding B inserts "B -&gt; Y" at
        /// index 0.
        /// </summary>
        private void AddBinding([In] string Detail, [In] string Master)
        {
            int index = this.boundList.IndexOf(Detail);
            string binding = Elrevia.Vcl.SysUtils.Unit.Format("%s -> %s", new object[] { Detail, Master });
            TStrings items = this.BindList.Items;
            int last = items.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                if (this.boundList.IndexOf(Unit.LinkSourceName(items.get_Strings(i))) > index)
                {
                    items.Insert(i, binding);
                    return;
                }
            }
            items.Add(binding);
        }

        /// <summary>
        /// Selection sort that reorders List by each entry's position in Master. Each pass moves
        /// the entry with the lowest position into the target slot, and ties keep the earlier
        /// entry. A name missing from Master gets -1 and sorts first. Example: Master A, B, C and
        /// List C, A give positions 2 and 0, so A moves to 0 and the result is A, C.
        /// </summary>
        private void SortByPosition([In] TStrings Master, [In] TStrings List)
        {
            int last = List.Count - 1;
            for (int target = 0; target <= last; target++)
            {
                int lowestPosition = 0x7fff;
                int lowestIndex = -1;
                for (int i = target; i <= last; i++)
                {
                    int position = Master.IndexOf(List.get_Strings(i));
                    if (position < lowestPosition)
                    {
                        lowestPosition = position;
                        lowestIndex = i;
                    }
                }
                List.Move(lowestIndex, target);
            }
        }

        /// <summary>
        /// The setter validates and also resolves the master data set through SetDataSet.
        /// </summary>
        [Browsable(false)]
        public TDataSet DataSet
        {
            get => 
                this.dataSet;
            set => 
                this.SetDataSet(value);
        }

        [Browsable(false)]
        public TFieldLinkProperty DataSetProxy
        {
            get => 
                this.dataSetProxy;
            set => 
                this.dataSetProxy = value;
        }

        /// <summary>
        /// In index mode, selects the index matching the proxy's IndexFieldNames or IndexName,
        /// falling back to item 0; otherwise the index controls are hidden. IndexListChange must
        /// run before MasterList is filled, because it reassigns MasterList from masterSnapshot,
        /// which is still empty at that point. The snapshot is taken from the freshly filled list,
        /// and BindMatchingPairs runs last because it needs both lists ready.
        /// </summary>
        internal void InitializeLists()
        {
            if (!this.DataSetProxy.IndexBased)
            {
                this.IndexLabel.Visible = false;
                this.IndexList.Visible = false;
            }
            else
            {
                string currentIndexName;
                TFieldLinkProperty dataSetProxy = this.DataSetProxy;
                dataSetProxy.GetIndexNames(this.IndexList.Items);
                if (!string.IsNullOrEmpty(dataSetProxy.IndexFieldNames))
                {
                    currentIndexName = dataSetProxy.IndexDefs.FindIndexForFields(dataSetProxy.IndexFieldNames).Name;
                }
                else
                {
                    currentIndexName = dataSetProxy.IndexName;
                }
                if (!string.IsNullOrEmpty(currentIndexName) && (this.IndexList.Items.IndexOf(currentIndexName) >= 0))
                {
                    this.IndexList.ItemIndex = this.IndexList.Items.IndexOf(currentIndexName);
                }
                else
                {
                    this.IndexList.ItemIndex = 0;
                }
            }
            TFieldLinkProperty proxy = this.DataSetProxy;
            this.masterFields = proxy.MasterFields;
            // When IndexFieldNames is empty but IndexName names a known index, that index's Fields
            // stand in for the field names.
            if (string.IsNullOrEmpty(proxy.IndexFieldNames) && !string.IsNullOrEmpty(proxy.IndexName) && (proxy.IndexDefs.IndexOf(proxy.IndexName) >= 0))
            {
                this.indexFieldNames = proxy.IndexDefs.get_Items(proxy.IndexDefs.IndexOf(proxy.IndexName)).Fields;
            }
            else
            {
                this.indexFieldNames = proxy.IndexFieldNames;
            }
            this.IndexListChange(null);
            this.masterDataSet.GetFieldNames(this.MasterList.Items);
            this.masterSnapshot.Assign(this.MasterList.Items);
            BindMatchingPairs(this, this.masterFields, this.indexFieldNames);
        }

        internal string GetBindingIndexName() => 
            this.indexName;

        /// <summary>
        /// Precondition: DataSetProxy is already assigned. Field definitions of the detail data set
        /// are refreshed, and its IndexDefs too when present. Without a DataSource that has a
        /// DataSet, DatabaseError is called with the SMissingDataSource message. The master data
        /// set's field definitions are refreshed before both data sets are stored.
        /// </summary>
        internal void SetDataSet([In] TDataSet DataSet)
        {
            DataSet.FieldDefs.Update();
            TIndexDefs indexDefs = this.DataSetProxy.IndexDefs;
            if (indexDefs != null)
            {
                indexDefs.Update();
            }
            if ((DataSet.DataSource == null) || (DataSet.DataSource.DataSet == null))
            {
                Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.LoadResString(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit), "Elrevia.Vcl.Design.DsnDBCst:SMissingDataSource"), DataSet);
            }
            DataSet.DataSource.DataSet.FieldDefs.Update();
            this.dataSet = DataSet;
            this.masterDataSet = DataSet.DataSource.DataSet;
        }
    }
}
