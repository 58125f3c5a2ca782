/*
 * Base mapper that stores one object member in one or more SQL columns. The constructor derives
 * the column root name, the modelled default value and nullability from the model member;
 * GetInitialColumnName then suffixes the root with the column index. ValueToQuery and
 * ValueFromQuery look up one query parameter or dataset field per column by the SQLName at the
 * same position in ColumnDescriptions. They raise EBoldInternal if any column is missing, and
 * otherwise hand the whole array to ValueToParams or ValueFromFields, which subclasses override to
 * do the conversion. Column count and nullability SQL are abstract, and the type, size, field-type
 * and value-conversion members throw until overridden.
 */
namespace Elrevia.Eco.Internal.BoldPMappersSQL
{
    using Elrevia.Eco.Internal;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldMeta;
    using Elrevia.Eco.Internal.BoldPMappers;
    using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Subclasses must implement GetColumnCount and GetAllowNullAsSQL, and must override the
    /// throwing virtuals for any column or value work they take part in.
    /// </summary>
    public abstract class TBoldMemberSQLMapper : TBoldMemberPersistenceMapper, IDisposable
    {
        /// <summary>
        /// Created on first use by GetColumnDescriptions and released in Dispose.
        /// </summary>
        internal TBoldSQLDescriptionList fColumnDescriptions;
        internal string fInitialColumnRootName;
        /// <summary>
        /// Stays empty unless the model member is an attribute.
        /// </summary>
        internal string fModeledDefaultDbValue;
        protected internal bool fAllowNull;
        /// <summary>
        /// Set by Dispose so that a second call does nothing.
        /// </summary>
        protected internal bool Disposed_;

        protected internal abstract string GetAllowNullAsSQL();
        protected internal abstract int GetColumnCount();
        internal TBoldSystemSQLMapper GetSystemPersistenceMapper()
        {
            return this.ObjectPersistenceMapper.SystemPersistenceMapper;
        }

        internal TBoldObjectSQLMapper GetObjectPersistenceMapper()
        {
            return (TBoldObjectSQLMapper) base.ObjectPersistenceMapper;
        }

        internal TBoldSQLDescriptionList GetColumnDescriptions()
        {
            // The list is created lazily against the system's PSSystemDescription and is marked as
            // not owning its entries.
            if (this.fColumnDescriptions == null)
            {
                this.fColumnDescriptions = new TBoldSQLDescriptionList(this.SystemPersistenceMapper.PSSystemDescription);
                this.fColumnDescriptions.OwnsEntries = false;
            }
            return this.fColumnDescriptions;
        }

        protected internal virtual string GetColumnTypeAsSQL(int ColumnIndex)
        {
            // Throws by default, so any mapper whose column types are queried has to override
            // this.
            throw new EcoException(BoldPMConsts.Unit.sCallToAbstractMethodOnCustomMapper, new object[] { this.GetType().Name, "GetColumnTypeAsSQL" });
        }

        protected internal virtual int GetColumnSize(int ColumnIndex)
        {
            throw new EcoException(BoldPMConsts.Unit.sIllegalIndex, new object[] { this.GetType().Name, "GetColumnSize" });
        }

        protected internal virtual string GetInitialColumnName(int ColumnIndex)
        {
            string initialColumnRootName = this.InitialColumnRootName;
            // Column 0 keeps the bare root and later columns get an underscore and index; for
            // example, root "Price" with three columns gives "Price", "Price_1" and "Price_2".
            if (ColumnIndex > 0)
            {
                initialColumnRootName = string.Format("{0}_{1}", new object[] { initialColumnRootName, ColumnIndex });
            }
            return initialColumnRootName;
        }

        /// <summary>
        /// Identity by default; the generic single-column mapper overrides this to translate
        /// through its mapping.
        /// </summary>
        protected internal virtual string MapDefaultDbValue(string modeledValue)
        {
            return modeledValue;
        }

        protected internal string InitialColumnRootName
        {
            get
            {
                return this.fInitialColumnRootName;
            }
        }

        protected internal void SetParamToNullWithDataType(IDataParameter aParam, DbType FieldType)
        {
            // The DbType is set along with DBNull, so a null parameter still carries a data type.
            aParam.DbType = FieldType;
            aParam.Value = DBNull.Value;
        }

        protected internal virtual DbType GetColumnBDEFieldType(int ColumnIndex)
        {
            throw new EcoException(BoldPMConsts.Unit.sIllegalIndex, new object[] { this.GetType().Name, "GetColumnBDEFieldType" });
        }

        /// <summary>
        /// IndexerName renames the compiled indexer property to InitialColumnName; C# callers still
        /// write this[i].
        /// </summary>
        [IndexerName("InitialColumnName")]
        protected internal string this[int ColumnIndex]
        {
            get
            {
                return this.GetInitialColumnName(ColumnIndex);
            }
        }

        /// <summary>
        /// Used only when the constructor receives no model member; the base returns an empty name.
        /// </summary>
        protected internal virtual string PesudoMemberRootColumnName()
        {
            return "";
        }

        public TBoldMemberSQLMapper(TMoldMember Moldmember, TMoldClass MoldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex) : base(Moldmember, MoldClass, Owner, MemberIndex)
        {
            // Set before branching, so pseudo members and non-attribute members keep an empty
            // default.
            this.fModeledDefaultDbValue = "";
            if (Moldmember == null)
            {
                // This virtual call runs from the base constructor, before any subclass
                // constructor body, so an override must not rely on fields that the subclass
                // constructor sets.
                this.fInitialColumnRootName = this.PesudoMemberRootColumnName();
                this.fAllowNull = false;
            }
            else
            {
                // The expanded name is limited to the database configuration's maximum identifier
                // length and is built from both the member's ColumnName and its name.
                this.fInitialColumnRootName = Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandSqlName(Moldmember.ColumnName, Moldmember.name, this.SystemPersistenceMapper.SQLDataBaseConfig.MaxDbIdentifierLength);
                if (Moldmember is TMoldAttribute)
                {
                    this.fModeledDefaultDbValue = ((TMoldAttribute) Moldmember).DefaultDBValue;
                }
                if (Moldmember is TMoldAttribute)
                {
                    this.fAllowNull = ((TMoldAttribute) Moldmember).AllowNull;
                }
                else
                {
                    // Any member that is not an attribute allows null.
                    this.fAllowNull = true;
                }
            }
        }

        public virtual void Dispose()
        {
            if (!this.Disposed_)
            {
                // FreeAndNil takes an object by ref, so the field is copied into a local and
                // whatever the call leaves there is cast back into the field.
                object columnDescriptions = this.fColumnDescriptions;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref columnDescriptions);
                this.fColumnDescriptions = columnDescriptions as TBoldSQLDescriptionList;
                this.fInitialColumnRootName = "";
                this.Disposed_ = true;
            }
        }

        /// <summary>
        /// Empty by default; subclasses may append statements to Script.
        /// </summary>
        public virtual void GenerateDatabaseScript(System.Collections.Specialized.StringCollection Script, string Separator)
        {
        }

        [Browsable(false)]
        public TBoldSQLDescriptionList ColumnDescriptions
        {
            get
            {
                return this.GetColumnDescriptions();
            }
        }

        [Browsable(false)]
        public string AllowNullAsSQL
        {
            get
            {
                return this.GetAllowNullAsSQL();
            }
        }

        [Browsable(false)]
        public int ColumnCount
        {
            get
            {
                return this.GetColumnCount();
            }
        }

        /// <summary>
        /// This get_ method and the other get_ methods expose indexed values as plain methods by
        /// forwarding to the protected virtual getters.
        /// </summary>
        public string get_ColumnTypeAsSQL(int ColumnIndex)
        {
            return this.GetColumnTypeAsSQL(ColumnIndex);
        }

        public int get_ColumnSize(int ColumnIndex)
        {
            return this.GetColumnSize(ColumnIndex);
        }

        [Browsable(false)]
        public bool AllowNull
        {
            get
            {
                return this.fAllowNull;
            }
        }

        public virtual void ValueToParams(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldObjectContents ObjectContent, IDataParameter[] Params, TBoldIDTranslationList TranslationList)
        {
            throw new EcoException(BoldCommonConst.Unit.sAbstractError, new object[] { this.GetType().Name, "ValueToParam" });
        }

        public virtual void ValueFromFields(Elrevia.Eco.Internal.BoldId.TBoldObjectId OwningObjectId, Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldObjectContents ObjectContent, Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, params Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField[] Fields)
        {
            throw new EcoException(BoldCommonConst.Unit.sAbstractError, new object[] { this.GetType().Name, "ValueFromField" });
        }

        public void ValueToQuery(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldObjectContents ObjectContent, Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace ValueSpace, Elrevia.Eco.Internal.BoldDBInterfaces.IBoldExecQuery Query, TBoldIDTranslationList TranslationList, TBoldDBStorageMode DBStorageMode)
        {
            IDataParameter[] aParams = null;
            // In create mode every column is written; otherwise only a dirty member is written,
            // and a clean member leaves the query's parameters untouched.
            if ((DBStorageMode == TBoldDBStorageMode.dsmCreate) || this.IsDirty(ObjectContent))
            {
                // Math.Max keeps a negative ColumnCount from an override from making the array
                // allocation throw; with zero columns, an empty array still reaches ValueToParams.
                aParams = new IDataParameter[Math.Max(this.ColumnCount, 0)];
                for (int i = 0; i < this.ColumnCount; i++)
                {
                    // The parameter name is the SQLName at the same index, so ColumnDescriptions
                    // must hold at least ColumnCount entries in column order.
                    IDataParameter parameter1 = Query.ParamByName(this.ColumnDescriptions[i].SQLName, this.get_ColumnBDEFieldType(i));
                    if (parameter1 != null)
                    {
                        aParams[i] = parameter1;
                    }
                    else
                    {
                        // A missing parameter aborts before ValueToParams runs, so no value is
                        // written for this member.
                        throw new EBoldInternal(BoldPMConsts.Unit.sSomeColumnsNotFoundInTable, new object[] { this.GetType().Name, "ValueToQuery", i, this.ColumnDescriptions[i].SQLName });
                    }
                }
                this.ValueToParams(ObjectContent, aParams, TranslationList);
            }
        }

        public virtual void ValueFromQuery(Elrevia.Eco.Internal.BoldId.TBoldObjectId OwningObjectId, Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldObjectContents ObjectContent, Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataSet DataSet)
        {
            Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField[] fields = null;
            // When ShouldFetch is false, nothing is read and the object content keeps its current
            // value.
            if (this.ShouldFetch(ObjectContent))
            {
                fields = new Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField[Math.Max(this.ColumnCount, 0)];
                for (int i = 0; i < this.ColumnCount; i++)
                {
                    // Fields are resolved by the same SQLName lookup as parameters, so the query
                    // must select every column of this member.
                    Elrevia.Eco.Internal.BoldDBInterfaces.IBoldField field1 = DataSet.FieldByName(this.ColumnDescriptions[i].SQLName);
                    if (field1 != null)
                    {
                        fields[i] = field1;
                    }
                    else
                    {
                        throw new EBoldInternal(BoldPMConsts.Unit.sSomeColumnsNotFoundInTable, new object[] { this.GetType().Name, "ValueFromQuery", i, this.ColumnDescriptions[i].SQLName });
                    }
                }
                // The fields are passed in column order; the single-column mapper reads only
                // Fields[0].
                this.ValueFromFields(OwningObjectId, ObjectContent, ValueSpace, TranslationList, fields);
            }
        }

        /// <summary>
        /// Hook with an empty default, for subclasses that need to prepare the database.
        /// </summary>
        public virtual void InitializeSystem(Elrevia.Eco.Internal.BoldDBInterfaces.IBoldDataBase theDatabase)
        {
        }

        public DbType get_ColumnBDEFieldType(int ColumnIndex)
        {
            return this.GetColumnBDEFieldType(ColumnIndex);
        }

        [Browsable(false)]
        public TBoldSystemSQLMapper SystemPersistenceMapper
        {
            get
            {
                return this.GetSystemPersistenceMapper();
            }
        }

        [Browsable(false)]
        public TBoldObjectSQLMapper ObjectPersistenceMapper
        {
            get
            {
                return this.GetObjectPersistenceMapper();
            }
        }

        [Browsable(false)]
        public string ModeledDefaultDbValue
        {
            get
            {
                return this.fModeledDefaultDbValue;
            }
        }

        /// <summary>
        /// Empty in the base; the generic single-column mapper overrides it to report its mapping's
        /// true text.
        /// </summary>
        [Browsable(false)]
        public virtual string BooleanTrueString
        {
            get
            {
                return "";
            }
        }
    }
}
