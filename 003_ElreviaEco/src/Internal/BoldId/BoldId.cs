using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Eco.Internal.BoldIndex;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldStreams;
using Elrevia.Eco.Internal.BoldXMLStreaming;

namespace Elrevia.Eco.Internal.BoldId
{
	/// <summary>
	/// The id of an object in an object space: the index of its class in the topologically sorted
	/// class list, whether that class is exact or only a superclass of the object's class, and the
	/// value that tells objects apart, which each kind of id holds in its own way.
	/// </summary>
	public abstract class TBoldObjectId : IBoldNamedStreamable
	{
		internal int fTopSortedIndex;
		internal bool fTopSortedIndexExact;

		protected TBoldObjectId(int TopSortedIndex, bool Exact)
		{
			fTopSortedIndex = TopSortedIndex;
			fTopSortedIndexExact = Exact;
		}

		public abstract uint GetHash();
		public abstract bool GetIsEqual(TBoldObjectId MatchID);
		public abstract string GetAsString();
		public abstract TBoldObjectId CloneWithClassId(int TopSortedIndex, bool Exact);
		public abstract string get_StreamName();
		string IBoldNamedStreamable.StreamName => get_StreamName();

		public int TopSortedIndex => fTopSortedIndex;
		public bool TopSortedIndexExact => fTopSortedIndexExact;
		public uint Hash => GetHash();
		public string AsString => GetAsString();
		/// <summary>Ids that a database can store; an internal id lives only in its object space.</summary>
		public virtual bool IsStorable => true;
		public virtual int TimeStamp => Elrevia.Eco.Internal.BoldDefs.Unit.BOLDMAXTIMESTAMP;

		[IndexerName("IsEqual")]
		public bool this[TBoldObjectId MatchID] => GetIsEqual(MatchID);

		public TBoldObjectId Clone() => CloneWithClassId(TopSortedIndex, TopSortedIndexExact);

		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>
	/// The id of an object that is not stored yet: a number unique in the process.
	/// </summary>
	public class TBoldInternalObjectId : TBoldObjectId
	{
		internal int fInternalIdentifier;

		public TBoldInternalObjectId(int TopSortedIndex, bool Exact) : base(TopSortedIndex, Exact)
		{
			fInternalIdentifier = System.Threading.Interlocked.Increment(ref Unit.LastInternalIdentifier);
		}

		public override uint GetHash() => (uint)fInternalIdentifier;
		public override bool GetIsEqual(TBoldObjectId MatchID) =>
			MatchID is TBoldInternalObjectId other && other.fInternalIdentifier == fInternalIdentifier;
		public override string GetAsString() => "i" + fInternalIdentifier;
		public override bool IsStorable => false;
		public override string get_StreamName() => "BoldInternalObjectId";

		public override TBoldObjectId CloneWithClassId(int TopSortedIndex, bool Exact)
		{
			TBoldInternalObjectId result = new TBoldInternalObjectId(TopSortedIndex, Exact);
			result.fInternalIdentifier = fInternalIdentifier;
			return result;
		}
	}

	/// <summary>
	/// The id of a stored object. The default kind holds the database's integer value here; the
	/// other kinds hold their own value and override the comparison.
	/// </summary>
	public class TBoldExternalObjectID : TBoldObjectId
	{
		internal int fDbValue;

		public TBoldExternalObjectID(int TopSortedIndex, bool Exact) : base(TopSortedIndex, Exact) { }

		public TBoldExternalObjectID(int TopSortedIndex, bool Exact, int DbValue) : base(TopSortedIndex, Exact)
		{
			fDbValue = DbValue;
		}

		public int AsInteger => fDbValue;
		public override uint GetHash() => (uint)fDbValue;
		public override bool GetIsEqual(TBoldObjectId MatchID) =>
			MatchID != null && MatchID.GetType() == GetType() && ((TBoldExternalObjectID)MatchID).fDbValue == fDbValue;
		public override string GetAsString() => fDbValue.ToString();
		public override string get_StreamName() => "BoldDefaultObjectId";

		public override TBoldObjectId CloneWithClassId(int TopSortedIndex, bool Exact)
		{
			TBoldExternalObjectID result = (TBoldExternalObjectID)MemberwiseClone();
			result.fTopSortedIndex = TopSortedIndex;
			result.fTopSortedIndexExact = Exact;
			return result;
		}
	}

	internal class TBoldObjectIdHashIndex : TBoldHashIndex
	{
		protected internal override uint HashItem(object Item) => ((TBoldObjectId)Item).Hash;
		protected internal override uint Hash(object Key) => ((TBoldObjectId)Key).Hash;
		protected internal override bool Match(object Key, object Item) => ((TBoldObjectId)Key)[(TBoldObjectId)Item];
	}

	/// <summary>
	/// An ordered list of ids, looked up by id through a hash index. The list keeps its own copy of
	/// each id it is given.
	/// </summary>
	public class TBoldObjectIdList : TBoldIndexableList
	{
		public TBoldObjectIdList()
		{
			SetIndexCapacity(2);
			OwnsEntries = true;
			Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.IdIndex, AddIndex(new TBoldObjectIdHashIndex()));
		}

		TBoldHashIndex IdIndex => (TBoldHashIndex)((TBoldUnOrderedIndexableList)this)[Unit.IdIndex];

		public TBoldObjectId get_ObjectIds(int Index) => (TBoldObjectId)base[Index];

		/// <summary>The list's own copy of an id equal to ObjectId, or null.</summary>
		[IndexerName("IDByID")]
		public TBoldObjectId this[TBoldObjectId ObjectId] => (TBoldObjectId)IdIndex.Find(ObjectId);

		public bool get_IdInList(TBoldObjectId ObjectId) => this[ObjectId] != null;

		public int get_IndexByID(TBoldObjectId ObjectId)
		{
			TBoldObjectId listed = this[ObjectId];
			return listed == null ? -1 : IndexOf(listed);
		}

		public void Add(TBoldObjectId ObjectId) => base.Add(ObjectId == null ? null : ObjectId.Clone());

		/// <summary>Each id the translation list gives an exact one for is replaced by it.</summary>
		public void ExactifyIds(TBoldIDTranslationList TranslationList) => TBoldBoxedAssociationEnd.TranslateList(this, TranslationList);

		public void AddList(TBoldObjectIdList List)
		{
			for (int i = 0; i < List.Count; i++) Add(List.get_ObjectIds(i));
		}

		public void @remove(TBoldObjectId ObjectId)
		{
			int index = get_IndexByID(ObjectId);
			if (index != -1) RemoveByIndex(index);
		}

		/// <summary>Puts a copy of NewId where OldId stands, keeping its place in the list.</summary>
		public void ReplaceID(TBoldObjectId OldId, TBoldObjectId NewId)
		{
			int index = get_IndexByID(OldId);
			if (index != -1) base[index] = NewId.Clone();
		}

		public TBoldObjectIdList Clone()
		{
			TBoldObjectIdList result = new TBoldObjectIdList();
			result.AddList(this);
			return result;
		}
	}

	/// <summary>
	/// Pairs of ids: each old id (an internal id, or an id of an inexact class) with the id it was
	/// given.
	/// </summary>
	public class TBoldIDTranslationList
	{
		readonly TBoldObjectIdList oldIds = new TBoldObjectIdList();
		readonly List<TBoldObjectId> newIds = new List<TBoldObjectId>();

		public int Count => newIds.Count;
		public TBoldObjectId get_OldIds(int Index) => oldIds.get_ObjectIds(Index);
		public TBoldObjectId get_NewIds(int Index) => newIds[Index];

		public void AddTranslation(TBoldObjectId OldId, TBoldObjectId NewId)
		{
			oldIds.Add(OldId);
			newIds.Add(NewId?.Clone());
		}

		/// <summary>The id that OldId was given, or OldId itself when it has no translation.</summary>
		public TBoldObjectId get_TranslateToNewId(TBoldObjectId OldId)
		{
			int index = OldId == null ? -1 : oldIds.get_IndexByID(OldId);
			return index == -1 ? OldId : newIds[index];
		}

		public TBoldObjectId this[TBoldObjectId OldId] => get_TranslateToNewId(OldId);

		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>The index of a member among all members of its object's class.</summary>
	public class TBoldMemberID
	{
		internal int fMemberIndex;
		public TBoldMemberID(int MemberIndex) { fMemberIndex = MemberIndex; }
		public int MemberIndex => fMemberIndex;
	}

	public class TBoldMemberIdList : List<TBoldMemberID>
	{
		public TBoldMemberID get_MemberIds(int Index) => this[Index];
		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>
	/// The content of an association end as a value space holds it: the ids of the objects at the
	/// other end, translated when those objects get their stored ids.
	/// </summary>
	public abstract class TBoldBoxedAssociationEnd : IBoldNamedStreamable
	{
		internal abstract void ApplyTranslationList(TBoldIDTranslationList TranslationList);
		public abstract string StreamName { get; }

		internal static void TranslateList(TBoldObjectIdList List, TBoldIDTranslationList TranslationList)
		{
			for (int i = 0; i < List.Count; i++)
			{
				TBoldObjectId id = List.get_ObjectIds(i);
				TBoldObjectId newId = TranslationList.get_TranslateToNewId(id);
				if (newId != id) List.ReplaceID(id, newId);
			}
		}
	}

	/// <summary>A single link: the other object's id and the link's place in an ordered end.</summary>
	public class TBoldIdContents : TBoldBoxedAssociationEnd
	{
		public TBoldObjectId Id;
		public int OrderNo;
		public TBoldIdContents(TBoldObjectId Id, int OrderNo) { this.Id = Id; this.OrderNo = OrderNo; }
		public override string StreamName => "BoldIdContents";
		internal override void ApplyTranslationList(TBoldIDTranslationList TranslationList) => Id = TranslationList.get_TranslateToNewId(Id);
	}

	/// <summary>A multi link: the ids of the objects at the other end, in order.</summary>
	public class TBoldIdListContents : TBoldBoxedAssociationEnd
	{
		public TBoldObjectIdList List;
		public TBoldIdListContents(TBoldObjectIdList List) { this.List = List ?? new TBoldObjectIdList(); }
		public override string StreamName => "BoldIdListContents";
		internal override void ApplyTranslationList(TBoldIDTranslationList TranslationList) => TranslateList(List, TranslationList);
	}

	/// <summary>A single link through a link class: the other object's id and the link object's id.</summary>
	public class TBoldIdPairContents : TBoldBoxedAssociationEnd
	{
		public TBoldObjectId Id1;
		public TBoldObjectId Id2;
		public TBoldIdPairContents(TBoldObjectId Id1, TBoldObjectId Id2) { this.Id1 = Id1; this.Id2 = Id2; }
		public override string StreamName => "BoldIdPairContents";

		internal override void ApplyTranslationList(TBoldIDTranslationList TranslationList)
		{
			Id1 = TranslationList.get_TranslateToNewId(Id1);
			Id2 = TranslationList.get_TranslateToNewId(Id2);
		}
	}

	/// <summary>A multi link through a link class: the other objects' ids and the link objects' ids.</summary>
	public class TBoldIdListPairContents : TBoldBoxedAssociationEnd
	{
		public TBoldObjectIdList List1 = new TBoldObjectIdList();
		public TBoldObjectIdList List2 = new TBoldObjectIdList();
		public override string StreamName => "BoldIdListPairContents";

		internal override void ApplyTranslationList(TBoldIDTranslationList TranslationList)
		{
			TranslateList(List1, TranslationList);
			TranslateList(List2, TranslationList);
		}
	}

	/// <summary>
	/// Streams what every id has, its class index and exactness; each kind of id adds its value.
	/// </summary>
	public class TBoldXMLObjectIdStreamer : TBoldXMLObjectStreamer
	{
		public override string get_StreamName() => "BoldObjectId";

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			TBoldObjectId id = (TBoldObjectId)Obj;
			Node.WriteSubNodeInteger("TopSortedIndex", id.fTopSortedIndex);
			Node.WriteSubNodeBoolean("Exact", id.fTopSortedIndexExact);
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			TBoldObjectId id = (TBoldObjectId)Obj;
			id.fTopSortedIndex = Node.ReadSubNodeInteger("TopSortedIndex");
			id.fTopSortedIndexExact = Node.ReadSubNodeBoolean("Exact");
		}
	}

	internal class TBoldXMLInternalIdStreamer : TBoldXMLObjectIdStreamer
	{
		public override string get_StreamName() => "BoldInternalObjectId";

		public override void WriteObject(object Obj, TBoldXMLNode Node)
		{
			base.WriteObject(Obj, Node);
			Node.WriteSubNodeInteger("IdValue", ((TBoldInternalObjectId)Obj).fInternalIdentifier);
		}

		public override void ReadObject(object Obj, TBoldXMLNode Node)
		{
			base.ReadObject(Obj, Node);
			((TBoldInternalObjectId)Obj).fInternalIdentifier = Node.ReadSubNodeInteger("IdValue");
		}

		public override object CreateObject() => new TBoldInternalObjectId(0, false);
	}

	public class TBoldIdXMLStreamersInitialization
	{
		public static void RegisterStreamers(ex Self)
		{
			TBoldXMLStreamerRegistry.MainStreamerRegistry(TBoldXMLStreamerRegistry.en.bgz).RegisterStreamer(new TBoldXMLInternalIdStreamer());
		}

		public class ex : ClassReference
		{
			public static readonly ex bhj = new ex();
			public ex() { FInstanceTypeHandle = typeof(TBoldIdXMLStreamersInitialization).TypeHandle; }
		}
	}

	public class Unit
	{
		internal static int LastInternalIdentifier;
		internal static int IdIndex = -1;
	}
}
