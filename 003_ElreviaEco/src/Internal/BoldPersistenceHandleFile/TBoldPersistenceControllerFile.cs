/*
 * Keeps a whole file's contents in an in-memory free-standing value space, loaded lazily the first
 * time it is needed and written back in full after each update, with subclasses supplying the file
 * format through ReadValueSpace and WriteValueSpace. Fetches copy the requested objects from that
 * local space into the caller's space. Condition fetches filter every local object by class.
 * Updates give new objects random ids, merge the caller's values, apply the id translation to both
 * spaces, drop deleted objects, rewrite the file and record its timestamp. Id exactifying, id
 * translation and read-onlyness throw a not-implemented error.
 */
namespace Elrevia.Eco.Internal.BoldPersistenceHandleFile
{
    using BoldId = Elrevia.Eco.Internal.BoldId;
    using BoldMeta = Elrevia.Eco.Internal.BoldMeta;
    using BoldValueInterfaces = Elrevia.Eco.Internal.BoldValueInterfaces;
    using BoldUtils = Elrevia.Eco.Internal.BoldUtils;
    using BoldValueSpaceInterfaces = Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
    using BoldDBConst = Elrevia.Eco.Internal.BoldDBConst;
    using BoldEnvironment = Elrevia.Eco.Internal.BoldEnvironment;
    using DelphiUnit = Elrevia.Delphi.System.Unit;
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldFreeStandingValues;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.Internal.BoldMeta;
    using Elrevia.Eco.Internal.BoldPersistenceController;
    using Elrevia.Eco.Internal.BoldUpdatePrecondition;
    using Elrevia.Eco.Internal.BoldUtils;
    using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
    using Elrevia.Eco.Internal.BoldValueInterfaces;
    using Elrevia.Eco.Internal.BoldCondition;
    using Elrevia.Eco.Internal.BoldSQLCondition;
    using Elrevia.Eco.Internal.BoldEnvironment;
    using Elrevia.Eco.Internal.BoldDefaultId;
    using Elrevia.Eco.Internal.BoldDBConst;
    using Elrevia.Eco.Services;

    public abstract class TBoldPersistenceControllerFile : TBoldPersistenceController, IDisposable
    {
        /// <summary>
        /// Stays null until EnsureValueSpace first runs; Dispose frees it and leaves it null again.
        /// </summary>
        internal TBoldFreeStandingValueSpace valueSpace;
        internal string fileName;

        /// <summary>
        /// Called after the file is loaded and after an update is merged, so every local object and
        /// member counts as current.
        /// </summary>
        private static void MarkAllCurrent([In] TBoldPersistenceControllerFile controller)
        {
            controller.valueSpace.MarkAllObjectsAndMembersCurrent();
        }

        /// <summary>
        /// Timestamp of the file as last read or written, or 0.0 if no file existed at load time;
        /// PMUpdate compares the file's current stamp against it.
        /// </summary>
        internal TDateTime fileTimeStamp;
        /// <summary>
        /// When false, PMFetch and the class-condition fetch call RefreshValueSpace after copying.
        /// </summary>
        internal bool cacheData;
        internal TMoldModel moldModel;
        protected internal bool Disposed_;
        protected internal abstract void WriteValueSpace();
        protected internal abstract void ReadValueSpace();

        /// <summary>
        /// Runs the load only once: later calls see a non-null valueSpace and return at once.
        /// </summary>
        internal void EnsureValueSpace()
        {
            if (valueSpace == null)
            {
                // The space must be assigned before ReadValueSpace, because the reader reaches it
                // through LocalValueSpace, which calls back into this method and returns early
                // only because valueSpace is no longer null.
                valueSpace = new TBoldFreeStandingValueSpace();
                if (BoldUtils.Unit.FileExists(FileName))
                {
                    ReadValueSpace();
                    MarkAllCurrent(this);
                    fileTimeStamp = BoldUtils.Unit.FileTimeStamp(FileName);
                }
                else
                    fileTimeStamp = (TDateTime)0.0;
            }
        }

        internal void RefreshValueSpace()
        {
        }

        internal IBoldValueSpace GetLocalValueSpace()
        {
            EnsureValueSpace();
            return valueSpace as IBoldValueSpace;
        }

        /// <summary>
        /// Only stores the settings; the file is not touched until the local value space is first
        /// used.
        /// </summary>
        public TBoldPersistenceControllerFile(string filename, bool CacheData, TMoldModel MoldModel)
        {
            fileName = filename;
            cacheData = CacheData;
            moldModel = MoldModel;
        }

        /// <summary>
        /// Disposed_ makes repeated calls do nothing; FreeAndNil works through an object-typed
        /// temporary because it needs a ref argument of that type, and the result is cast back into
        /// the field.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                object temp = valueSpace as object;
                BoldUtils.Unit.FreeAndNil(ref temp);
                valueSpace = temp as TBoldFreeStandingValueSpace;
                Disposed_ = true;
            }
        }

        public override void PMExactifyIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
        {
            throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNotImplemented"));
        }
        
        public override void PMFetch(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, TBoldMemberIdList MemberIdList, int FetchMode, int BoldClientID)
        {
            // Every requested id is checked before anything is copied, so a missing object raises
            // an error naming this class and the id, and nothing is applied to the caller's space.
            EnsureValueSpace();
            for (int i = 0, iSize = ObjectIdList.Count - 1; i <= iSize; i++)
            {
                if (!LocalValueSpace[ObjectIdList.get_ObjectIds(i)])
                {
                    throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sObjectDoesNotExistInFile"), new object[]{TBoldPersistenceController.ClassName(DelphiUnit.__nef0726f7190bd53527b35cfc(this) as TBoldPersistenceController.aet), ObjectIdList.get_ObjectIds(i).AsString});
                }
            }

            // Copies only the members in MemberIdList of the listed objects from the local space
            // into the caller's ValueSpace.
            BoldValueSpaceInterfaces.Unit.BoldApplyPartialValueSpace(ValueSpace, LocalValueSpace, ObjectIdList, MemberIdList, false, TBoldValuePersistenceStateSet.bvpsInvalid);
            if (!CacheData)
                RefreshValueSpace();
        }

        /// <summary>
        /// Matching ids are appended to ObjectIdList without clearing it. A class condition scans
        /// every local id and keeps those whose class, looked up by TopSortedIndex in
        /// MoldModel.Classes, passes ChildTo against the condition's class.
        /// </summary>
        public override void PMFetchIDListWithCondition(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, int FetchMode, AbstractCondition Condition, int BoldClientID)
        {
            if (Condition is TBoldConditionWithClass)
            {
                EnsureValueSpace();
                TBoldObjectIdList AllObjectIdList = new TBoldObjectIdList();
                LocalValueSpace.AllObjectIds(AllObjectIdList, false);
                TMoldClass FetchedClass;
                TMoldClass ConditionClass = MoldModel.Classes[(Condition as TBoldConditionWithClass).TopSortedIndex];
                for (int i = 0, iSize = AllObjectIdList.Count - 1; i <= iSize; i++)
                {
                    FetchedClass = MoldModel.Classes[AllObjectIdList.get_ObjectIds(i).TopSortedIndex];
                    if (FetchedClass.ChildTo(ConditionClass))
                        ObjectIdList.Add(AllObjectIdList.get_ObjectIds(i));
                }

                if (!CacheData)
                    RefreshValueSpace();
            }
            else if (Condition is TBoldSQLCondition)
            {
                // SQL cannot be evaluated against a file, so after a message the call is rerun as
                // a class condition on the SQL condition's class, returning all its objects; the
                // temporary condition is freed afterwards.
                BoldEnvironment.Unit.BoldEffectiveEnvironment().ShowMessage(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sSQLNotSpokenHere"));
                TBoldConditionWithClass AllObjectsofClassFromSQLCondition = new TBoldConditionWithClass();
                AllObjectsofClassFromSQLCondition.TopSortedIndex = (Condition as TBoldSQLCondition).TopSortedIndex;
                PMFetchIDListWithCondition(ObjectIdList, ValueSpace, FetchMode, AllObjectsofClassFromSQLCondition, -1);
                TObjectHelper.Free(AllObjectsofClassFromSQLCondition);
            }
            else
            {
                // Any other condition type raises an error naming the condition's class.
                throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sUnknownConditionType"), new object[]{TObjectHelper.ClassName(DelphiUnit.__nef0726f7190bd53527b35cfc(Condition))});
            }
        }
        
        /// <summary>
        /// Preconditions are rejected before the file or the local space is touched, and the error
        /// names both this controller's class and the precondition's class.
        /// </summary>
        public override void PMUpdate(TBoldObjectIdList ObjectIdList, IBoldValueSpace ValueSpace, IBoldValueSpace Old_Values, TBoldUpdatePrecondition Precondition, TBoldIDTranslationList TranslationList, ref int TimeStamp, int BoldClientID)
        {
            if (Precondition != null)
            {
                throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sPreconditionsNotSupported"), new object[]{TBoldPersistenceController.ClassName(DelphiUnit.__nef0726f7190bd53527b35cfc(this) as TBoldPersistenceController.aet), TBoldUpdatePrecondition.ClassName(DelphiUnit.__nef0726f7190bd53527b35cfc(Precondition) as TBoldUpdatePrecondition.hq)});
            }

            EnsureValueSpace();
            TDateTime aTime;
            // A missing file yields 0.0, the same value EnsureValueSpace stores when no file
            // existed.
            if (BoldUtils.Unit.FileExists(FileName))
                aTime = BoldUtils.Unit.FileTimeStamp(FileName);
            else
                aTime = (TDateTime)0.0;
            if (aTime != fileTimeStamp)
                RefreshValueSpace();
            TBoldIDTranslationList NewIdsTranslation;
            // If the caller passes no translation list, a temporary one is used and freed before
            // the file is written; a caller's list is filled in and left for the caller.
            if (TranslationList == null)
                NewIdsTranslation = new TBoldIDTranslationList();
            else
                NewIdsTranslation = TranslationList;
            // New ids are reserved before the merge so translation entries exist for every
            // unstored id in ObjectIdList.
            ReserveNewIds(LocalValueSpace, ObjectIdList, NewIdsTranslation);
            BoldValueSpaceInterfaces.Unit.BoldApplyPartialValueSpace(LocalValueSpace, ValueSpace, ObjectIdList, null, true, TBoldValuePersistenceStateSet.bvpsInvalid | TBoldValuePersistenceStateSet.bvpsTransient);
            // What is written to the file is current, as it is once read from the file, so a later fetch
            // copies it.
            MarkAllCurrent(this);
            // The translation goes to the local space first, then deleted objects are removed,
            // then the caller's space is translated so both use the same permanent ids.
            LocalValueSpace.ApplytranslationList(NewIdsTranslation);
            valueSpace.RemoveDeletedObjects();
            ValueSpace.ApplytranslationList(NewIdsTranslation);
            if (TranslationList == null)
                NewIdsTranslation.Free();
            WriteValueSpace();
            // Recorded after the write, so the next update does not mistake this controller's own
            // write for an outside change.
            fileTimeStamp = BoldUtils.Unit.FileTimeStamp(FileName);
        }

        public override void PMTranslateToGlobalIds(TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
        {
            throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNotImplemented"));
        }

        public override void PMTranslateToLocalIds(TBoldObjectIdList GlobalIdList, TBoldIDTranslationList TranslationList)
        {
            throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNotImplemented"));
        }

        public override void PMSetReadOnlyness(TBoldObjectIdList ReadOnlyList, TBoldObjectIdList WriteableList)
        {
            throw new EcoException(DelphiUnit.__n1ed976cf218efd4876055e6d(typeof(BoldDBConst.Unit), "Elrevia.Eco.Internal.BoldDBConst:sNotImplemented"));
        }

        /// <summary>
        /// Reporting true means multilinks are kept inside each object's own contents in the value
        /// space.
        /// </summary>
        public override bool MultilinksAreStoredInObject()
        {
            return true;
        }
        
        /// <summary>
        /// Only ids that are not yet storable get a new id; storable ids are skipped. Each new id
        /// keeps the old id's class indices and takes a random number bounded by int.MaxValue. The
        /// draw is repeated while the id already belongs to an object in ValueSpace or the
        /// translation list maps it to something other than itself.
        /// </summary>
        public override void ReserveNewIds(IBoldValueSpace ValueSpace, TBoldObjectIdList ObjectIdList, TBoldIDTranslationList TranslationList)
        {
            for (int i = 0, iSize = ObjectIdList.Count - 1; i <= iSize; i++)
            {
                if (!ObjectIdList.get_ObjectIds(i).IsStorable)
                {
                    TBoldDefaultID NewId;
                    do
                    {
                        NewId = new TBoldDefaultID(ObjectIdList.get_ObjectIds(i).TopSortedIndex, ObjectIdList.get_ObjectIds(i).TopSortedIndexExact, DelphiUnit.Random(int.MaxValue));
                    }
                    while (!(ValueSpace.get_ObjectContentsByObjectId(NewId) == null && object.Equals(TranslationList[NewId], NewId)));
                    TranslationList.AddTranslation(ObjectIdList.get_ObjectIds(i), NewId);
                }
            }
        }

        [BrowsableAttribute(false)]
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Reading this property loads the file on first access through EnsureValueSpace.
        /// </summary>
        [BrowsableAttribute(false)]
        public IBoldValueSpace LocalValueSpace
        {
            get
            {
                return GetLocalValueSpace();
            }
        }

        [BrowsableAttribute(false)]
        public bool CacheData
        {
            get
            {
                return cacheData;
            }
        }

        [BrowsableAttribute(false)]
        public TMoldModel MoldModel
        {
            get
            {
                return moldModel;
            }
        }
    }
}
