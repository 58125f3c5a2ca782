namespace Elrevia.Eco.Internal.BoldFreeStandingValues {
    using Elrevia.Delphi.System;
    using System;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
    using Elrevia.Eco.Internal.BoldValueInterfaces;
    using Elrevia.Eco.Internal.BoldIndex;
    using Elrevia.Delphi;
    using Elrevia.Eco.Internal.BoldUtils;
    using Elrevia.Eco.Internal.BoldIndexableList;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Eco.Internal.BoldFreeStandingValuesConst;
    using Elrevia.Eco.Internal.BoldStreams;

    internal class TBoldFSObjectContentHashIndex : TBoldHashIndex {

        protected internal virtual TBoldObjectId ItemAsBoldObjectId(object Item) {
            if (!(Item is TBoldFreeStandingObjectContents)) {
                throw new InvalidCastException("Assertion failure");
            }
            return (Item as TBoldFreeStandingObjectContents).fObjectId;
        }

        protected internal override uint HashItem(object Item) {
            return ItemAsBoldObjectId(Item).Hash;
        }

        protected internal override bool Match(object Key, object Item) {
            // Equality here comes from the id's own indexer compared against the item's id, not
            // from reference identity.
            return (Key as TBoldObjectId)[ItemAsBoldObjectId(Item)];
        }

        protected internal override uint Hash(object Key) {
            return (Key as TBoldObjectId).Hash;
        }

        protected internal object FindById(TBoldObjectId boldObjectId) {
            return this.Find(boldObjectId);
        }
    }

    public class TBoldFSObjectContentList : TBoldIndexableList {

        internal TBoldFreeStandingObjectContents GetContents(int index) {
            return base[index] as TBoldFreeStandingObjectContents;
        }

        internal void SetContents(int index, [In] TBoldFreeStandingObjectContents contents) {
            base[index] = contents;
        }

        public TBoldFSObjectContentList() : 
                base() {
            SetIndexCapacity(1);
            // The list owns its entries, so removing or overwriting one frees the contents.
            this.OwnsEntries = true;
            // Registers the hash index on object id and stores its slot in Unit.CachedIndex, which
            // FindObjectContentById uses. Lookups by id then go through the hash rather than a
            // scan.
            Elrevia.Eco.Internal.BoldIndexableList.Unit.SetIndexVariable(ref Unit.CachedIndex, base.AddIndex(new TBoldFSObjectContentHashIndex()));
        }

        public TBoldFreeStandingObjectContents FindObjectContentById(TBoldObjectId Id) {
            return (((TBoldUnOrderedIndexableList)this)[Unit.CachedIndex] as TBoldFSObjectContentHashIndex).FindById(Id) as TBoldFreeStandingObjectContents;
        }

        [IndexerName("Items")]
        [System.ComponentModel.Browsable(false)]
        public new TBoldFreeStandingObjectContents this[int index] {
            get {
                return GetContents(index);
            }
            [param: In()]
            set {
                SetContents(index, value);
            }
        }
    }

    public class TBoldFreeStandingValue : IBoldValue, IBoldStreamable {

        internal TBoldValuePersistenceState fBoldPersistenceState;

        internal Type fBoxedType;

        internal object fBoxedContent;

        public object BoxedContent {
            get {
                return this.fBoxedContent;
            }
            set {
                // A value is accepted when it is of BoxedType. DBNull is also accepted as an empty
                // marker, but only when BoxedType is not DBNull itself or a subtype of it.
                // Anything else raises an EcoException naming this class, the value's type and
                // BoxedType.
                if (Elrevia.Eco.Internal.BoldUtils.Unit.IsOfType(value, BoxedType) || (System.Object.Equals(value, System.DBNull.Value) && !Elrevia.Eco.Internal.BoldUtils.Unit.IsSameOrSubtype(BoxedType, Elrevia.Eco.Internal.BoldUtils.Unit.TypeOfObject(value)))) {
                    this.fBoxedContent = value;
                }
                else {
                    string message = Elrevia.Eco.Internal.BoldFreeStandingValuesConst.Unit.sFreestandingTypeError;
                    object[] args = new object[3];
                    args[0] = this.GetType().Name;
                    args[1] = Elrevia.Eco.Internal.BoldUtils.Unit.TypeName(value);
                    args[2] = Elrevia.Eco.Internal.BoldUtils.Unit.TypeName(BoxedType);
                    throw new EcoException(message, args);
                }
            }
        }

        public Type BoxedType {
            get {
                return this.fBoxedType;
            }
        }

        public TBoldValuePersistenceState BoldPersistenceState {
            get {
                return fBoldPersistenceState;
            }
            set {
                this.fBoldPersistenceState = value;
            }
        }

        protected internal void ApplyTranslationList(TBoldIDTranslationList TranslationList) {
            if ((this.fBoxedContent != null) && (this.fBoxedContent is TBoldBoxedAssociationEnd)) {
                ((TBoldBoxedAssociationEnd)(this.fBoxedContent)).ApplyTranslationList(TranslationList);
            }
        }

        public TBoldFreeStandingValue(Type BoxedType) {
            // New values start as bvpsInvalid with no content until something is assigned.
            this.fBoxedType = BoxedType;
            this.BoldPersistenceState = Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsInvalid;
        }

        public static TBoldFreeStandingValue CreateFSObjectId() {
            return new TBoldFreeStandingValue(typeof(TBoldIdContents));
        }

        /// <summary>
        /// One shared nil id value, created lazily on first call and then returned every time. It
        /// is current and holds id contents with a null id and -1. Callers change this shared
        /// instance if they assign to it.
        /// </summary>
        public static TBoldFreeStandingValue NilIdValue() {
            if ((Unit.SharedValue == null)) {
                Unit.SharedValue = CreateFSObjectId();
                Unit.SharedValue.BoldPersistenceState = Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent;
                Unit.SharedValue.BoxedContent = new TBoldIdContents(null, -1);
            }
            return Unit.SharedValue;
        }

        public void AssignContent(IBoldValue Source) {
            this.BoxedContent = Source.BoxedContent;
            this.BoldPersistenceState = Source.BoldPersistenceState;
        }

        public void Free() {
            TObjectHelper.Free(this);
        }
    }

    public class TBoldFreeStandingObjectContents : IBoldObjectContents, IBoldNamedStreamable, IBoldStreamable, System.IDisposable {

        internal TBoldExistenceState fBoldExistenceState;

        internal TBoldValuePersistenceState fBoldPersistenceState;

        internal string fGlobalId;

        internal bool fIsReadOnly;

        internal TBoldFreeStandingValue[] fMembers;

        internal TBoldObjectId fObjectId;

        internal int fTimeStamp;

        protected internal bool Disposed_;

        public TBoldObjectId ObjectId {
            get {
                return this.fObjectId;
            }
        }

        public int BoldMemberCount {
            get {
                TBoldFreeStandingValue[] members = this.fMembers;
                return ((members != null) ? members.Length : 0);
            }
        }

        public string GlobalId {
            get {
                return this.fGlobalId;
            }
            set {
                this.fGlobalId = value;
            }
        }

        public bool IsModified {
            get {
                // This always reports modified, whatever has been changed.
                return true;
            }
        }

        public bool IsReadOnly {
            get {
                return this.fIsReadOnly;
            }
            set {
                this.fIsReadOnly = value;
            }
        }

        public int TimeStamp {
            set {
                this.fTimeStamp = value;
            }
            get {
                return this.fTimeStamp;
            }
        }

        internal void ApplyTranslationList(TBoldIDTranslationList translationList) {
            int last = BoldMemberCount - 1;
            for (int i = 0; i <= last; i++) {
                if ((this.fMembers[i] != null)) {
                    this.fMembers[i].ApplyTranslationList(translationList);
                }
            }
        }

        public TBoldFreeStandingObjectContents() : 
                base() {
            this.fBoldExistenceState = Elrevia.Eco.Internal.BoldValueSpaceInterfaces.TBoldExistenceState.besExisting;
            // Freshly created contents count as existing, with a timestamp of -1.
            this.fTimeStamp = -1;
        }

        /// <summary>
        /// Frees every member once. The Disposed_ flag makes repeated calls do nothing, but the
        /// members array is left in place.
        /// </summary>
        public virtual void Dispose() {
            if (!this.Disposed_) {
                if ((this.fMembers != null)) {
                    int last = this.fMembers.Length - 1;
                    for (int i = 0; i <= last; i++) {
                        TObjectHelper.Free(this.fMembers[i]);
                    }
                }
                this.Disposed_ = true;
            }
        }

        public virtual string StreamName {
            get {
                return "BoldObjectContents";
            }
        }

        public void MarkAllMembersCurrent() {
            // Slots left null by RemoveMemberByIndex are skipped, so no members are created here.
            int last = MemberCount - 1;
            for (int i = 0; i <= last; i++) {
                if ((this.fMembers[i] != null)) {
                    this[i].BoldPersistenceState = Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent;
                }
            }
        }

        public void RemoveMemberByIndex(int Index) {
            // An index past the end is ignored. The slot becomes null and the array keeps its
            // length, so member indexes stay stable.
            if ((MemberCount > Index)) {
                TObjectHelper.Free(this.fMembers[Index]);
                this.fMembers[Index] = null;
            }
        }

        /// <summary>
        /// Grows the member array to Index + 1 when needed, keeping existing members, and creates a
        /// value of BoxedType in an empty slot. An existing member is returned as is, even if its
        /// BoxedType differs from the one asked for. For example, with 2 members and Index 4, the
        /// array becomes 5 long, slots 0-1 are kept and slot 4 is created.
        /// </summary>
        public IBoldValue EnsureMemberByType(int Index, Type BoxedType) {
            if ((Index >= MemberCount)) {
                int newLength = (Index + 1);
                // Only a negative Index can reach this branch with a length below zero. The array
                // is then empty and the following slot access throws.
                if ((newLength < 0)) {
                    newLength = 0;
                }
                TBoldFreeStandingValue[] newMembers = new TBoldFreeStandingValue[newLength];
                if (((newLength > 0) && (this.fMembers != null))) {
                    int copyCount = this.fMembers.Length;
                    if ((copyCount > newLength)) {
                        copyCount = newLength;
                    }
                    if ((copyCount > 0)) {
                        System.Array.Copy(this.fMembers, newMembers, copyCount);
                    }
                }
                this.fMembers = newMembers;
            }
            if ((this.fMembers[Index] == null)) {
                this.fMembers[Index] = new TBoldFreeStandingValue(BoxedType);
            }
            return this.fMembers[Index];
        }

        /// <summary>
        /// Existence and persistence state are always copied from the source. With ApplyValues,
        /// every non-null source member is created here if needed and then filled.
        /// IgnorePersistenceState copies only the content, so the member's own state stays, which
        /// is bvpsInvalid for a newly created one.
        /// </summary>
        public void ApplyObjectContents(IBoldObjectContents ObjectContents, [In()] bool ApplyValues, [In()] bool IgnorePersistenceState) {
            this.BoldExistenceState = ObjectContents.BoldExistenceState;
            this.BoldPersistenceState = ObjectContents.BoldPersistenceState;
            if (ApplyValues) {
                int last = (ObjectContents.BoldMemberCount - 1);
                for (int i = 0; i <= last; i++) {
                    IBoldValue sourceValue = ObjectContents[i];
                    if ((sourceValue != null)) {
                        IBoldValue ownValue = this.EnsureMemberByType(i, sourceValue.BoxedType);
                        if (IgnorePersistenceState) {
                            ownValue.BoxedContent = sourceValue.BoxedContent;
                        }
                        else {
                            ownValue.AssignContent(sourceValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ApplyObjectContents, this never adds members. Only slots present on both sides
        /// are updated, and the loop is bounded by this object's member count.
        /// </summary>
        public void UpdateObjectContentsFrom(IBoldObjectContents ObjectContents) {
            this.BoldExistenceState = ObjectContents.BoldExistenceState;
            this.BoldPersistenceState = ObjectContents.BoldPersistenceState;
            int last = (this.MemberCount - 1);
            for (int i = 0; i <= last; i++) {
                IBoldValue ownValue = this[i];
                IBoldValue sourceValue = ObjectContents[i];
                if (((ownValue != null) && (sourceValue != null))) {
                    ownValue.AssignContent(sourceValue);
                }
            }
        }

        public TBoldExistenceState BoldExistenceState {
            get {
                return this.fBoldExistenceState;
            }
            set {
                this.fBoldExistenceState = value;
            }
        }

        public TBoldValuePersistenceState BoldPersistenceState {
            get {
                return this.fBoldPersistenceState;
            }
            set {
                this.fBoldPersistenceState = value;
            }
        }

        /// <summary>
        /// An index at or past the end returns null rather than throwing. A negative index still
        /// throws from the array access.
        /// </summary>
        [IndexerName("ValueByIndex")]
        public IBoldValue this[int I] {
            get {
                TBoldFreeStandingValue[] members = this.fMembers;
                if ((I < (members != null ? members.Length : 0))) {
                    return this.fMembers[I];
                }
                else {
                    return null;
                }
            }
        }

        [System.ComponentModel.Browsable(false)]
        public int MemberCount {
            get {
                return BoldMemberCount;
            }
        }

        public void Free() {
            TObjectHelper.Free(this);
        }
    }

    public class TBoldFreeStandingValueSpace : IBoldValueSpace {

        internal TBoldObjectIdList fIdList;

        internal TBoldFSObjectContentList fObjectContentsList;

        public void ApplytranslationList(TBoldIDTranslationList IdTranslationList) {
            int last = (fObjectContentsList.Count - 1);
            for (int i = 0; i <= last; i++) {
                ApplyTranslationToContents(IdTranslationList, i, fObjectContentsList[i]);
            }
        }

        /// <summary>
        /// Re-keys one stored object whose id the translation list maps to a different id. Whatever
        /// the outcome, member values are translated afterwards, so association ends that point at
        /// temporary ids are also updated.
        /// </summary>
        private void ApplyTranslationToContents(TBoldIDTranslationList translationList, int index, TBoldFreeStandingObjectContents contents) {
            TBoldObjectId newId = translationList.get_TranslateToNewId(contents.fObjectId);
            if ((newId != null) && !System.Object.Equals(newId, contents.fObjectId)) {
                // Clearing the slot while the list owns its entries would free the contents being
                // moved. Ownership is switched off just for this write and restored at once.
                fObjectContentsList.OwnsEntries = false;
                // Emptying the slot takes the entry out under its old id before the id changes.
                // Without this, the hash index would still hold it in the bucket for the old hash.
                fObjectContentsList[index] = null;
                fObjectContentsList.OwnsEntries = true;
                IdList.ReplaceID(contents.fObjectId, newId);
                // The contents take the id instance now held by the id list, so the object and the
                // list share one id object. Storing it back at the same index files it under the
                // new hash.
                contents.fObjectId = IdList[newId];
                fObjectContentsList[index] = contents;
            }
            contents.ApplyTranslationList(translationList);
        }

        public void EnsureObjectId(TBoldObjectId ObjectId) {
            if (!IdList.get_IdInList(ObjectId)) {
                IdList.Add(ObjectId);
            }
        }

        public void ExactifyIDs(TBoldIDTranslationList TranslationList) {
        }

        /// <summary>
        /// Created on first use in case the field is still null.
        /// </summary>
        internal TBoldObjectIdList GetIdList() {
            if ((fIdList == null)) {
                fIdList = new TBoldObjectIdList();
            }
            return fIdList;
        }

        internal IBoldObjectContents get_ObjectContentsByObjectId(TBoldObjectId ObjectId) {
            TBoldFreeStandingObjectContents contents = this.GetFSObjectContentsByObjectId(ObjectId);
            if (contents != null) {
                return (contents as IBoldObjectContents);
            }
            else {
                return null;
            }
        }

        IBoldObjectContents IBoldValueSpace.get_ObjectContentsByObjectId(TBoldObjectId ObjectId) {
            return get_ObjectContentsByObjectId(ObjectId);
        }

        protected internal TBoldObjectIdList IdList {
            get {
                return this.GetIdList();
            }
        }

        public TBoldFreeStandingValueSpace()
         : base () {
            this.fObjectContentsList = new TBoldFSObjectContentList();
            this.fIdList = new TBoldObjectIdList();
        }

        public void RemoveDeletedObjects() {
            // The loop runs backwards so that removing entry i does not shift entries still to be
            // visited.
            for (int i = (fObjectContentsList.Count - 1); i >= 0; i--) {
                TBoldFreeStandingObjectContents contents = fObjectContentsList[i];
                if ((contents.fBoldExistenceState == Elrevia.Eco.Internal.BoldValueSpaceInterfaces.TBoldExistenceState.besDeleted)) {
                    // The listed id instance is fetched before the contents are removed. The
                    // owning list frees the contents on removal, after which their fields are no
                    // longer read.
                    TBoldObjectId id = fIdList[contents.fObjectId];
                    fObjectContentsList.Remove(contents);
                    fIdList.@remove(id);
                }
            }
        }

        public void MarkAllObjectsAndMembersCurrent() {
            for (int i = (fObjectContentsList.Count - 1); i >= 0; i--) {
                TBoldFreeStandingObjectContents contents = fObjectContentsList[i];
                contents.fBoldPersistenceState = Elrevia.Eco.Internal.BoldValueInterfaces.TBoldValuePersistenceState.bvpsCurrent;
                contents.MarkAllMembersCurrent();
            }
        }

        public TBoldFreeStandingObjectContents GetFSObjectContentsByObjectId(TBoldObjectId ObjectId) {
            return fObjectContentsList.FindObjectContentById(ObjectId);
        }

        public void RemoveFSObjectContentsByObjectId(TBoldObjectId ObjectId) {
            fObjectContentsList.Remove(this.GetFSObjectContentsByObjectId(ObjectId));
        }

        /// <summary>
        /// Only ids that have loaded contents in the source are taken. Each one gets contents here,
        /// created if missing, and then receives the source's states and all its members.
        /// </summary>
        public void ApplyValueSpace(IBoldValueSpace ValueSpace, bool IgnorePersistenceState) {
            TBoldObjectIdList ids = new TBoldObjectIdList();
            ValueSpace.AllObjectIds(ids, true);
            int last = (ids.Count - 1);
            for (int i = 0; i <= last; i++) {
                TBoldObjectId id = ids.get_ObjectIds(i);
                TBoldFreeStandingObjectContents contents = this.GetFSObjectContentsByObjectId(id);
                if ((contents == null)) {
                    this.EnsureObjectContents(id);
                    contents = this.GetFSObjectContentsByObjectId(id);
                }
                contents.ApplyObjectContents(ValueSpace.get_ObjectContentsByObjectId(id), true, IgnorePersistenceState);
            }
        }

        /// <summary>
        /// With OnlyLoaded, ids in the id list that have no contents are left out. Ids are appended
        /// to resultList without clearing it first.
        /// </summary>
        public void AllObjectIds(TBoldObjectIdList resultList, bool OnlyLoaded) {
            int last = (fIdList.Count - 1);
            for (int i = 0; i <= last; i++) {
                if (OnlyLoaded) {
                    if ((this.get_ObjectContentsByObjectId(fIdList.get_ObjectIds(i)) != null)) {
                        resultList.Add(fIdList.get_ObjectIds(i));
                    }
                }
                else {
                    resultList.Add(fIdList.get_ObjectIds(i));
                }
            }
        }

        /// <summary>
        /// Only objects this space already holds are refreshed. Ids unknown to the source are
        /// skipped, and no new objects or members are created.
        /// </summary>
        public void UpdateOwnValuesFrom(IBoldValueSpace ValueSpace) {
            TBoldObjectIdList ids = new TBoldObjectIdList();
            try {
                AllObjectIds(ids, true);
                int last = (ids.Count - 1);
                for (int i = 0; i <= last; i++) {
                    TBoldObjectId id = ids.get_ObjectIds(i);
                    TBoldFreeStandingObjectContents ownContents = this.GetFSObjectContentsByObjectId(id);
                    IBoldObjectContents sourceContents = ValueSpace.get_ObjectContentsByObjectId(id);
                    if ((sourceContents != null)) {
                        ownContents.UpdateObjectContentsFrom(sourceContents);
                    }
                }
            }
            finally {
                ids.Free();
            }
        }

        public bool get_HasContentsForId(TBoldObjectId ObjectId) {
            return (get_ObjectContentsByObjectId(ObjectId) != null);
        }

        public void EnsureObjectContents(TBoldObjectId ObjectId) {
            this.GetEnsuredFSObjectContentsByObjectId(ObjectId);
        }

        public IBoldObjectContents get_EnsuredObjectContentsByObjectId(TBoldObjectId ObjectId) {
            return (this.GetEnsuredFSObjectContentsByObjectId(ObjectId) as IBoldObjectContents);
        }

        /// <summary>
        /// A lookup that never fails. Missing contents are created with an empty member array,
        /// existence besExisting and timestamp -1. The id is added to the id list first if it is
        /// absent.
        /// </summary>
        public TBoldFreeStandingObjectContents GetEnsuredFSObjectContentsByObjectId(TBoldObjectId ObjectId) {
            TBoldFreeStandingObjectContents contents = this.GetFSObjectContentsByObjectId(ObjectId);
            if ((contents == null)) {
                TBoldObjectId listedId = IdList[ObjectId];
                if ((listedId == null)) {
                    IdList.Add(ObjectId);
                    listedId = IdList[ObjectId];
                }
                contents = new TBoldFreeStandingObjectContents();
                // The contents keep the id list's own instance rather than the caller's, so later
                // replacements and removals in the id list match it.
                contents.fObjectId = listedId;
                fObjectContentsList.Add(contents);
            }
            return contents;
        }

        public IBoldValue GetValueForIdAndMemberIndex(TBoldObjectId Id, int MemberIndex) {
            TBoldFreeStandingObjectContents contents = this.GetFSObjectContentsByObjectId(Id);
            IBoldValue value = default(IBoldValue);
            if ((contents != null)) {
                value = contents[MemberIndex];
            }
            return value;
        }

        public void Free() {
            TObjectHelper.Free(this);
        }
    }
}
