using System;
using System.Collections.Generic;
using System.Data;
using Elrevia.Eco.Internal.BoldDBInterfaces;
using Elrevia.Eco.Internal.BoldDefaultId;
using Elrevia.Eco.Internal.BoldId;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.Internal.BoldPMappers;
using Elrevia.Eco.Internal.BoldPMappersSQL;
using Elrevia.Eco.Internal.BoldPSDescriptionsSQL;
using Elrevia.Eco.Internal.BoldValueInterfaces;
using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;

namespace Elrevia.Eco.Internal.BoldPMappersDefault
{
	/// <summary>
	/// A member mapper of the default mapping: the member's value in an object's contents (made when it has none),
	/// and whether a row's columns hold a given value (optimistic locking). Written from its callers, the generic
	/// attribute mapper and the object default mapper.
	/// </summary>
	public abstract class TBoldMemberDefaultMapper : TBoldMemberSQLMapper
	{
		protected TBoldMemberDefaultMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex, bool DoPostCreate)
			: base(moldMember, moldClass, Owner, MemberIndex)
		{
			if (DoPostCreate)
				PostCreate(moldMember, moldClass);
		}

		/// <summary>Runs once the mapper is made; the default mapper has nothing more to set up.</summary>
		protected internal virtual void PostCreate(TMoldMember moldMember, TMoldClass moldClass) { }

		/// <summary>The name the mapping info gives the mapper (the evolutor compares it to see a member's type change).</summary>
		public virtual string MapperName => this is TBoldGenericSingleColumnAttributeMapper generic ? generic.fMapping.GetType().Name : GetType().Name;

		/// <summary>The type of the member's value in a value space.</summary>
		protected internal virtual Type ContentType => (MoldMember as TMoldAttribute)?.BoxedType;

		protected internal IBoldValue GetEnsuredValue(IBoldObjectContents ObjectContent) => ObjectContent.EnsureMemberByType(MemberIndex, ContentType);

		protected internal abstract bool CompareFields(IBoldObjectContents ObjectContent, IBoldField[] Fields, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList);

		protected internal override string GetAllowNullAsSQL() => AllowNull ? "" : SystemPersistenceMapper.SQLDataBaseConfig.EffectiveSQLForNotNull;

		public IEnumerable<TBoldSQLDescriptionElement> ColumnList
		{
			get
			{
				for (int i = 0; i < ColumnDescriptions.Count; i++)
					yield return ColumnDescriptions[i];
			}
		}

		internal TMoldRole Role => (TMoldRole)MoldMember;
		internal int OtherClassIndex => ObjectPersistenceMapper.SystemPersistenceMapper.MoldModel.Classes.IndexOf(Role.OtherEnd.MoldClass);

		/// <summary>The id an embedded single end's column holds: an object of the class at the end's far side.</summary>
		internal TBoldObjectId IdFromField(IBoldField Field) =>
			Field.IsNull ? null : new TBoldDefaultID(OtherClassIndex, Role.OtherEnd.MoldClass.SubClasses.Count == 0, Field.AsInt32);
	}

	/// <summary>A single association end embedded in its object's row: a column with the other object's id, and where the
	/// other end is ordered a column beside it with the object's place there.</summary>
	public class TBoldEmbeddedSingleLinkDefaultMapper : TBoldMemberDefaultMapper
	{
		public TBoldEmbeddedSingleLinkDefaultMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex)
			: base(moldMember, moldClass, Owner, MemberIndex, true)
		{
			fAllowNull = true;
		}

		protected internal override Type ContentType => typeof(TBoldIdContents);
		protected internal override int GetColumnCount() => Role.OtherEnd.EffectiveOrdered ? 2 : 1;
		protected internal override string GetColumnTypeAsSQL(int ColumnIndex) => "INTEGER";
		protected internal override DbType GetColumnBDEFieldType(int ColumnIndex) => DbType.Int32;

		public override void ValueFromFields(TBoldObjectId OwningObjectId, IBoldObjectContents ObjectContent, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList, params IBoldField[] Fields)
		{
			GetEnsuredValue(ObjectContent).BoxedContent = new TBoldIdContents(IdFromField(Fields[0]), Fields.Length > 1 && !Fields[1].IsNull ? Fields[1].AsInt32 : -1);
		}

		public override void ValueToParams(IBoldObjectContents ObjectContent, IDataParameter[] Params, TBoldIDTranslationList TranslationList)
		{
			TBoldIdContents link = GetEnsuredValue(ObjectContent).BoxedContent as TBoldIdContents;
			TBoldObjectId id = link?.Id;
			if (id != null && TranslationList != null)
				id = TranslationList.get_TranslateToNewId(id);
			Params[0].DbType = DbType.Int32;
			Params[0].Value = id is TBoldDefaultID ? (object)((TBoldDefaultID)id).AsInteger : null;
			if (Params.Length > 1)
				Params[1].Value = link?.OrderNo ?? -1;
		}

		protected internal override bool CompareFields(IBoldObjectContents ObjectContent, IBoldField[] Fields, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList)
		{
			TBoldObjectId id = (ObjectContent[MemberIndex].BoxedContent as TBoldIdContents)?.Id;
			return Fields[0].IsNull ? id == null : id is TBoldDefaultID && ((TBoldDefaultID)id).AsInteger == Fields[0].AsInt32;
		}
	}

	/// <summary>A multi association end whose other end is embedded: the objects whose column holds this object's id.</summary>
	public class TBoldDirectMultiLinkDefaultMapper : TBoldMemberDefaultMapper
	{
		public TBoldDirectMultiLinkDefaultMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex)
			: base(moldMember, moldClass, Owner, MemberIndex, true)
		{
		}

		protected internal override Type ContentType => typeof(TBoldIdListContents);
		protected internal override int GetColumnCount() => 0;

		/// <summary>The other end holds the link: nothing of this end is written.</summary>
		public override bool IsDirty(IBoldObjectContents ObjectContent) => false;

		protected internal override bool CompareFields(IBoldObjectContents ObjectContent, IBoldField[] Fields, IBoldValueSpace ValueSpace, TBoldIDTranslationList TranslationList) => true;

		internal TBoldSystemDefaultMapper SystemMapper => (TBoldSystemDefaultMapper)SystemPersistenceMapper;

		/// <summary>The column of an embedded single end in its class's table.</summary>
		internal string ColumnOf(TMoldRole EmbeddedRole) =>
			Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandSqlName(EmbeddedRole.ColumnName, EmbeddedRole.name, SystemMapper.SQLDataBaseConfig.MaxDbIdentifierLength);

		/// <summary>The objects whose column holds this object's id; an ordered end's in the order of the column beside it.</summary>
		internal virtual void FetchLinks(TBoldObjectId ObjectId, IBoldObjectContents ObjectContent)
		{
			TBoldSystemDefaultMapper system = SystemMapper;
			TBoldObjectDefaultMapper other = (TBoldObjectDefaultMapper)system.ObjectPersistenceMappers[OtherClassIndex];
			string column = ColumnOf(Role.OtherEnd);
			TBoldObjectIdList ids = new TBoldObjectIdList();
			TBoldSQLTableDescription.ReadRows(system.Database, "SELECT " + TBoldSystemDefaultMapper.IDCOLUMN + ", " + TBoldSystemDefaultMapper.TYPECOLUMN + " FROM " + other.Table.SQLName + " WHERE " + column + " = :Owner ORDER BY " + (Role.EffectiveOrdered ? column + "_1, " : "") + TBoldSystemDefaultMapper.IDCOLUMN,
				row => ids.Add(system.IdFromFields(row[0], row[1])), "Owner", ((TBoldDefaultID)ObjectId).AsInteger);
			GetEnsuredValue(ObjectContent).BoxedContent = new TBoldIdListContents(ids);
		}
	}

	/// <summary>
	/// An association end through a link class: the link objects whose inner link role leading to this object holds
	/// its id (in the link class's table), and the objects their other inner link role holds, as id pairs.
	/// </summary>
	public class TBoldIndirectLinkDefaultMapper : TBoldDirectMultiLinkDefaultMapper
	{
		public TBoldIndirectLinkDefaultMapper(TMoldMember moldMember, TMoldClass moldClass, TBoldObjectPersistenceMapper Owner, int MemberIndex)
			: base(moldMember, moldClass, Owner, MemberIndex)
		{
		}

		protected internal override Type ContentType => Role.Multi ? typeof(TBoldIdListPairContents) : typeof(TBoldIdPairContents);

		internal override void FetchLinks(TBoldObjectId ObjectId, IBoldObjectContents ObjectContent)
		{
			TBoldSystemDefaultMapper system = SystemMapper;
			TMoldRole own = Role.LinkRole.OtherEnd, other = Role.OtherEnd.LinkRole.OtherEnd;
			TBoldObjectDefaultMapper linkClass = (TBoldObjectDefaultMapper)system.ObjectPersistenceMappers[system.MoldModel.Classes.IndexOf(own.MoldClass)];
			TBoldIdListPairContents pairs = new TBoldIdListPairContents();
			TBoldSQLTableDescription.ReadRows(system.Database, "SELECT " + TBoldSystemDefaultMapper.IDCOLUMN + ", " + TBoldSystemDefaultMapper.TYPECOLUMN + ", " + ColumnOf(other) + " FROM " + linkClass.Table.SQLName + " WHERE " + ColumnOf(own) + " = :Owner ORDER BY " + TBoldSystemDefaultMapper.IDCOLUMN, row =>
			{
				pairs.List1.Add(system.IdFromFields(row[0], row[1]));
				pairs.List2.Add(IdFromField(row[2]));
			}, "Owner", ((TBoldDefaultID)ObjectId).AsInteger);
			GetEnsuredValue(ObjectContent).BoxedContent = Role.Multi ? (object)pairs
				: new TBoldIdPairContents(pairs.List1.Count > 0 ? pairs.List1.get_ObjectIds(0) : null, pairs.List2.Count > 0 ? pairs.List2.get_ObjectIds(0) : null);
		}
	}
}
