/*
 * Stores one modelled attribute in exactly one database column and hands all type-specific work to
 * the ISingleColumnAttributemapping given to the constructor. On read, ValueFromFields converts
 * the first field's value through ColumnToValue into the object's ensured value. On write,
 * ValueToParams passes that value through ValueToParameter into the first parameter. The column's
 * SQL type, default value, equality test and boolean true-string come from the same mapping
 * object, while the field type is always String and the size is the attribute's Length. Conversion
 * failures are rethrown as EcoException carrying the object mapper name, the member name, and the
 * inner exception's type and message.
 */
namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldDBInterfaces;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldMeta;
    using Elrevia.Eco.Internal.BoldPMappers;
    using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
    using Elrevia.Eco.Persistence;
    using System;
    using System.Data;

    public class TBoldGenericSingleColumnAttributeMapper : TBoldAbstractGenericAttributeMapper
    {
        internal ISingleColumnAttributemapping fMapping;
        internal int fLength;
        internal int fColumnCount;

        /// <summary>
        /// Returns String for every column index, whatever SQL type the mapping declares; the base
        /// ValueToQuery passes this type to ParamByName.
        /// </summary>
        protected internal override DbType GetColumnBDEFieldType(int ColumnIndex)
        {
            return DbType.String;
        }

        protected internal override int GetColumnCount()
        {
            return this.fColumnCount;
        }

        protected internal override int GetColumnSize(int ColumnIndex)
        {
            return this.fLength;
        }

        protected internal override string GetColumnTypeAsSQL(int ColumnIndex)
        {
            // The mapping builds the SQL type text from the attribute's Length; for example, a
            // length of 50 is handed over as ColumnType(50).
            return this.fMapping.ColumnType(this.fLength);
        }

        protected internal override bool CompareFields(IBoldObjectContents ObjectContent, IBoldField[] Fields, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList)
        {
            // Only the first field is compared, matching the single column this mapper declares.
            return this.fMapping.IsEqual(this.GetEnsuredValue(ObjectContent).BoxedContent, Fields[0].Value);
        }

        protected internal override string MapDefaultDbValue(string modeledValue)
        {
            return this.fMapping.DefaultDbValue(modeledValue);
        }

        public override void ValueFromFields(TBoldObjectId OwningObjectId, IBoldObjectContents ObjectContent, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, params IBoldField[] Fields)
        {
            try
            {
                this.GetEnsuredValue(ObjectContent).BoxedContent = this.fMapping.ColumnToValue(Fields[0].Value);
            }
            catch (Exception exception1)
            {
                Exception exception = exception1;
                // The message format joins three constants with CRLF and is filled with the object
                // mapper name, the member name, and the failing exception's type name and message.
                throw new EcoException(PmappersDefaultConst.Unit.sErrorReadingQueryField + "\r\n" + PmappersDefaultConst.Unit.sErrorString + "\r\n" + PmappersDefaultConst.Unit.sMessageString, new object[] { this.ObjectPersistenceMapper.ExpressionName, this.ExpressionName, exception.GetType().Name, exception.Message });
            }
        }

        public override void ValueToParams(IBoldObjectContents ObjectContent, IDataParameter[] Params, TBoldIDTranslationList TranslationList)
        {
            try
            {
                this.fMapping.ValueToParameter(this.GetEnsuredValue(ObjectContent).BoxedContent, Params[0]);
            }
            catch (Exception exception1)
            {
                Exception exception = exception1;
                throw new EcoException(PmappersDefaultConst.Unit.sErrorSettingQueryParam + "\r\n" + PmappersDefaultConst.Unit.sErrorString + "\r\n" + PmappersDefaultConst.Unit.sMessageString, new object[] { this.ObjectPersistenceMapper.ExpressionName, this.ExpressionName, exception.GetType().Name, exception.Message });
            }
        }

        public override string BooleanTrueString
        {
            get
            {
                // A mapping that stores booleans in a non-boolean column supplies its own true
                // text; any other mapping yields an empty string, as the base does.
                if (this.fMapping is INonBooleanBooleanMapping)
                {
                    return ((INonBooleanBooleanMapping) this.fMapping).TrueString;
                }
                return "";
            }
        }

        /// <summary>
        /// The base receives false for DoPostCreate, and PostCreate is called here instead, after
        /// fMapping, fLength and fColumnCount have been assigned.
        /// </summary>
        public TBoldGenericSingleColumnAttributeMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex, ISingleColumnAttributemapping Mapping) : base(moldMember, moldClass, Owner, MemberIndex, false)
        {
            this.fMapping = Mapping;
            // The cast requires the member to be a TMoldAttribute; any other member type throws
            // InvalidCastException here.
            this.fLength = ((TMoldAttribute) moldMember).Length;
            this.fColumnCount = 1;
            this.PostCreate(moldMember, moldClass);
        }
    }

    /// <summary>
    /// Only forwards its constructor, including DoPostCreate, so that subclasses can choose when
    /// PostCreate runs.
    /// </summary>
    public abstract class TBoldAbstractGenericAttributeMapper : TBoldMemberDefaultMapper
    {
        public TBoldAbstractGenericAttributeMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex, bool DoPostCreate) : base(moldMember, moldClass, Owner, MemberIndex, DoPostCreate)
        {
        }
    }
}
