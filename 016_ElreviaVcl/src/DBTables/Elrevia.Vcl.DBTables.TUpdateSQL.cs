/*
 * Holds three SQL texts, one per update kind from ukModify through ukDelete, and builds a TQuery
 * for a kind only when that query is first requested. The texts live in string lists whose
 * OnChange hook, SQLChanged, copies edits into a query that already exists, so query and text stay
 * in step. A query takes its session and database names from the attached dataset when that is a
 * TDBDataSet, otherwise from this object's own SessionName and DatabaseName. Apply works on one
 * kind at a time, and Dispose unhooks the object from its dataset before freeing the lists.
 */
namespace Elrevia.Vcl.DBTables
{
    public partial class TUpdateSQL : Elrevia.Vcl.DBTables.TSQLUpdateObject, System.IDisposable
    {
        /// <summary>
        /// One query per update kind, indexed by (int)UpdateKind; a slot stays null until GetQuery
        /// first builds it.
        /// </summary>
        private TQuery[] FQueries;
        /// <summary>
        /// The SQL text for each kind, indexed the same way as FQueries; filled in CreateSQLText
        /// and freed in Dispose.
        /// </summary>
        private Elrevia.Vcl.Classes.TStrings[] FSQLText;
        private Elrevia.Vcl.Db.TDataSet FDataSet;
        private string FDatabaseName;
        private string FSessionName;
        /// <summary>
        /// Set at the end of Dispose so a repeated call skips detaching and freeing the lists a
        /// second time.
        /// </summary>
        private bool FDisposed;

        /// <summary>
        /// Builds the query for a kind lazily: on the first call it creates a TQuery owned by this
        /// object, copies that kind's SQL text into it and sets its session and database. Those
        /// names are copied once, so later changes to SessionName, DatabaseName or the dataset
        /// don't reach a query that already exists; SQL edits do reach it, through SQLChanged.
        /// </summary>
        internal TQuery GetQuery(Elrevia.Vcl.Db.TUpdateKind UpdateKind)
        {
            if (FQueries[(int)UpdateKind] == null)
            {
                FQueries[(int)UpdateKind] = new TQuery(this);
                FQueries[(int)UpdateKind].SQL.Assign(FSQLText[(int)UpdateKind]);
                // A TDBDataSet supplies its own session and database names, so the query uses the
                // same ones as the dataset it updates; any other dataset, or none, falls back to
                // this object's properties.
                if (FDataSet is TDBDataSet)
                {
                    FQueries[(int)UpdateKind].SessionName = (FDataSet as TDBDataSet).SessionName;
                    FQueries[(int)UpdateKind].DatabaseName = (FDataSet as TDBDataSet).DatabaseName;
                }
                else
                {
                    FQueries[(int)UpdateKind].SessionName = SessionName;
                    FQueries[(int)UpdateKind].DatabaseName = DatabaseName;
                }
            }
            return FQueries[(int)UpdateKind];
        }

        internal Elrevia.Vcl.Classes.TStrings GetSQLStrings(int Index)
        {
            return FSQLText[Index];
        }

        /// <summary>
        /// Assign copies Value's lines into the existing list instead of replacing it, so the
        /// OnChange hook set in CreateSQLText stays on the stored instance.
        /// </summary>
        internal void SetSQLStrings(Elrevia.Vcl.Db.TUpdateKind UpdateKind, Elrevia.Vcl.Classes.TStrings Value)
        {
            FSQLText[(int)UpdateKind].Assign(Value);
        }

        /// <summary>
        /// Casts the index to an update kind; the literal indices used by ModifySQL, InsertSQL and
        /// DeleteSQL rely on this cast landing on the same slot GetSQLStrings reads.
        /// </summary>
        internal void SetSQLStringsByIndex(int Index, Elrevia.Vcl.Classes.TStrings Value)
        {
            SetSQLStrings((Elrevia.Vcl.Db.TUpdateKind)Index, Value);
        }

        protected internal override Elrevia.Vcl.Classes.TStrings GetSQL(Elrevia.Vcl.Db.TUpdateKind UpdateKind)
        {
            return FSQLText[(int)UpdateKind];
        }

        protected internal override Elrevia.Vcl.Db.TDataSet GetDataSet()
        {
            return FDataSet;
        }

        protected internal override void SetDataSet(Elrevia.Vcl.Db.TDataSet ADataSet)
        {
            FDataSet = ADataSet;
        }

        /// <summary>
        /// Finds which list raised OnChange by comparing the sender against each slot from ukModify
        /// through ukDelete, and stops at the first match. If that kind's query hasn't been built
        /// yet there is nothing to sync, because GetQuery copies the current text when it builds
        /// the query.
        /// </summary>
        protected internal void SQLChanged(object Sender)
        {
            Elrevia.Vcl.Db.TUpdateKind Kind = Elrevia.Vcl.Db.TUpdateKind.ukModify;
            do
            {
                if (object.Equals(Sender, FSQLText[(int)Kind]))
                {
                    if (FQueries[(int)Kind] == null)
                    {
                        break;
                    }
                    // Params are cleared before the new text goes in, so parameter entries from
                    // the previous statement are dropped.
                    FQueries[(int)Kind].Params.Clear();
                    FQueries[(int)Kind].SQL.Assign(FSQLText[(int)Kind]);
                    break;
                }
                Kind++;
            } while (Kind <= Elrevia.Vcl.Db.TUpdateKind.ukDelete);
        }

        public TUpdateSQL(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            CreateSQLText();
        }

        /// <summary>
        /// Both constructors make the arrays, the string lists and their OnChange hooks. GetSQL,
        /// SetSQLStrings and Dispose need those lists to exist.
        /// </summary>
        private void CreateSQLText()
        {
            // Both arrays have three slots, one for each kind the loops walk from ukModify through
            // ukDelete.
            FQueries = new TQuery[3];
            FSQLText = new Elrevia.Vcl.Classes.TStrings[3];
            Elrevia.Vcl.Db.TUpdateKind Kind = Elrevia.Vcl.Db.TUpdateKind.ukModify;
            do
            {
                // SQLChanged identifies the sender by comparing it with these stored instances, so
                // the list kept in the slot must be the one carrying the hook.
                FSQLText[(int)Kind] = new Elrevia.Vcl.Classes.TStringList();
                (FSQLText[(int)Kind] as Elrevia.Vcl.Classes.TStringList).OnChange = SQLChanged;
                Kind++;
            } while (Kind <= Elrevia.Vcl.Db.TUpdateKind.ukDelete);
        }

        /// <summary>
        /// Detaches from the dataset only when the dataset's UpdateObject still points at this
        /// object, so a dataset already moved to another update object is left alone. The three
        /// lists are freed before base.Dispose runs.
        /// </summary>
        public virtual void Dispose()
        {
            if (!FDisposed)
            {
                if (FDataSet != null && FDataSet is Elrevia.Vcl.DBTables.TBDEDataSet && object.Equals((FDataSet as Elrevia.Vcl.DBTables.TBDEDataSet).UpdateObject, this))
                    (FDataSet as Elrevia.Vcl.DBTables.TBDEDataSet).UpdateObject = null;
                Elrevia.Vcl.Db.TUpdateKind Kind = Elrevia.Vcl.Db.TUpdateKind.ukModify;
                do
                {
                    FSQLText[(int)Kind].Free();
                    Kind++;
                } while (Kind <= Elrevia.Vcl.Db.TUpdateKind.ukDelete);
                base.Dispose();
                FDisposed = true;
            }
        }

        /// <summary>
        /// Both calls receive the same UpdateKind, so setting parameters and executing work on one
        /// kind together; SetParams runs first.
        /// </summary>
        public override void Apply(Elrevia.Vcl.Db.TUpdateKind UpdateKind)
        {
            SetParams(UpdateKind);
            ExecSQL(UpdateKind);
        }

        /// <summary>
        /// GetQuery reads this only when the attached dataset is not a TDBDataSet, and only at the
        /// moment a query is first built.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public string DatabaseName
        {
            get
            {
                return FDatabaseName;
            }
            set
            {
                FDatabaseName = value;
            }
        }

        /// <summary>
        /// Hides the base property to make it public; both accessors go through the base, which
        /// calls the GetDataSet and SetDataSet overrides here, so setting it only stores the
        /// reference in FDataSet.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public new Elrevia.Vcl.Db.TDataSet DataSet
        {
            get
            {
                return base.DataSet;
            }
            set
            {
                base.DataSet = value;
            }
        }

        /// <summary>
        /// IndexerName makes this indexer appear as Query; reading a kind builds that query on
        /// first access through GetQuery.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerNameAttribute("Query")]
        [System.ComponentModel.BrowsableAttribute(false)]
        public Elrevia.Vcl.DBTables.TQuery this[Elrevia.Vcl.Db.TUpdateKind UpdateKind]
        {
            get
            {
                return GetQuery(UpdateKind);
            }
        }

        /// <summary>
        /// These accessors reach the same FSQLText slots as ModifySQL, InsertSQL and DeleteSQL, so
        /// they are a second view of one set of lists.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public Elrevia.Vcl.Classes.TStrings get_SQL(Elrevia.Vcl.Db.TUpdateKind UpdateKind)
        {
            return GetSQL(UpdateKind);
        }

        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public void set_SQL(Elrevia.Vcl.Db.TUpdateKind UpdateKind, Elrevia.Vcl.Classes.TStrings Value)
        {
            SetSQLStrings(UpdateKind, Value);
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public string SessionName
        {
            get
            {
                return FSessionName;
            }
            set
            {
                FSessionName = value;
            }
        }

        /// <summary>
        /// Reads slot 0 directly; writes go through the TUpdateKind cast to the same slot and copy
        /// lines into the existing list.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public Elrevia.Vcl.Classes.TStrings ModifySQL
        {
            get
            {
                return GetSQLStrings(0);
            }
            set
            {
                SetSQLStringsByIndex(0, value);
            }
        }

        /// <summary>
        /// Slot 1 of FSQLText, reached the same way as ModifySQL.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public Elrevia.Vcl.Classes.TStrings InsertSQL
        {
            get
            {
                return GetSQLStrings(1);
            }
            set
            {
                SetSQLStringsByIndex(1, value);
            }
        }

        /// <summary>
        /// Slot 2 of FSQLText, reached the same way as ModifySQL.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public Elrevia.Vcl.Classes.TStrings DeleteSQL
        {
            get
            {
                return GetSQLStrings(2);
            }
            set
            {
                SetSQLStringsByIndex(2, value);
            }
        }

        static TUpdateSQL()
        {
            // Unit's class constructor runs before this type is used, as in its base classes.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TUpdateSQL()
        {
            CreateSQLText();
        }
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class UpdateSQLMetaclass : Elrevia.Vcl.DBTables.TSQLUpdateObject.SQLUpdateObjectMetaclass
        {
            public static new UpdateSQLMetaclass DefaultInstance;

            public UpdateSQLMetaclass()
            {
                this.FInstanceTypeHandle = typeof(Elrevia.Vcl.DBTables.TUpdateSQL).TypeHandle;
                // Pointing at the TSQLUpdateObject metaclass continues the class-reference chain
                // one level down.
                this.FClassParent = TSQLUpdateObject.SQLUpdateObjectMetaclass.DefaultInstance;
            }

            static UpdateSQLMetaclass()
            {
                DefaultInstance = new UpdateSQLMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.TUpdateSQL).TypeHandle);
            }
            
            /// <summary>
            /// Unlike the base metaclasses, this one creates the instance with a direct constructor
            /// call instead of Activator.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new Elrevia.Vcl.DBTables.TUpdateSQL(AOwner);
            }

            public override object CreateInstance()
            {
                return new Elrevia.Vcl.DBTables.TUpdateSQL();
            }
        }
    }
}
