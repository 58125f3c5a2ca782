/*
 * Keeps process-wide static state for the object system, shared by every caller. A single
 * last-failure slot is filled by code that records a failure and later raised as an exception.
 * Other helpers map objects to locators and value-space contents and create objects reflectively
 * from an IContent. The slot owns its TBoldFailureReason: setting a new one frees the old one, and
 * raising hands the reason to the exception and empties the slot. The type initializer sets start
 * values, runs its dependencies' static constructors, then cmq creates the externalized reference
 * list and three lock objects.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldSystem
{
    public class Unit
    {
        /// <summary>
        /// Created in cmq with ManageReferencedObject set to true, and null until type
        /// initialization reaches cmq.
        /// </summary>
        internal static Elrevia.Eco.Internal.BoldExternalizedReferences.TBoldExternalizedReferenceList externalizedReferenceList;
        /// <summary>
        /// One slot for all callers: written by SetBoldLastFailureReason and consumed by
        /// BoldRaiseLastFailure.
        /// </summary>
        internal static TBoldFailureReason lastFailureReason;
        internal static int defaultIndex;
        /// <summary>
        /// Three separate lock objects, all created in cmq. Because they are distinct instances,
        /// holding one never blocks code that locks another.
        /// </summary>
        internal static object syncObject;
        internal static object secondSyncObject;
        internal static object thirdSyncObject;
        /// <summary>The qualifiers under which a locator's subscribers wait: for its value, its properties, its id.</summary>
        internal static readonly object ValueQualifier = new object();
        internal static readonly object PropertyChangedQualifier = new object();
        internal static readonly object IdQualifier = new object();

        static Unit()
        {
            // These two start values are assigned before the dependency chain runs. They already
            // hold null and -1 even if a dependency's initializer reaches back into this type, as
            // BoldSystemRT's initializer does.
            lastFailureReason = null;
            defaultIndex = -1;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldStreams.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUpdatePrecondition.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPersistenceController.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUndoInterfaces.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCoreConsts.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldFreeStandingValues.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLinks.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldObjectListControllers.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.RTModelConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOptimisticLockingSupport.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemPersistenceHandler.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemOldValuehandler.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldExternalizedReferences.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultId.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldTaggedValueSupport.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUndoHandler.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
            // cmq runs after every dependency, so the list and lock objects it creates do not
            // exist yet while those dependencies initialize.
            cmq();
        }

        internal static Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingObjectContents EnsureFreeStandingObjectContents(TBoldObject boldObject, Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingValueSpace valueSpace)
        {
            // A null value space is passed to the assertion call with the text "Assertion failure"
            // before any lookup is made.
            if (valueSpace == null)
                Elrevia.Delphi.System.Unit.__na9e2653a6652c9751c5e0669("Assertion failure", "C:\\Builds\\TP\\bold\\Source\\ObjectSpace\\BORepresentation\\BoldSystem.pas", 1338);
            Elrevia.Eco.Internal.BoldFreeStandingValues.TBoldFreeStandingObjectContents contents;
            Elrevia.Eco.Internal.BoldId.TBoldObjectId objectId = boldObject.BoldObjectLocator.BoldObjectID;
            // Existing contents are looked up by the object's locator id first, so contents
            // already in the space keep the states they have.
            contents = valueSpace.GetFSObjectContentsByObjectId(objectId);
            // Only newly created contents get the object's existence and persistence states copied
            // in; existing contents are returned unchanged.
            if (contents == null)
            {
                contents = valueSpace.GetEnsuredFSObjectContentsByObjectId(objectId);
                contents.BoldExistenceState = boldObject.BoldExistenceState;
                contents.BoldPersistenceState = boldObject.BoldPersistenceState;
            }

            return contents;
        }

        internal static TBoldObjectLocator LocatorForObject(object instance)
        {
            // Anything that is not an ILoopBack, including null, gives null instead of a locator.
            Elrevia.Eco.ObjectImplementation.ILoopBack loopBack = instance as Elrevia.Eco.ObjectImplementation.ILoopBack;
            if (loopBack != null)
                return TBoldSystemUtils.LocatorForIObject(((Elrevia.Eco.ObjectRepresentation.IObjectProvider)loopBack).AsIObject());
            else
                return null;
        }

        internal static Elrevia.Eco.Internal.BoldValueInterfaces.IBoldValue GetValueFromValueSpace(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldValueSpace valueSpace, Elrevia.Eco.Internal.BoldId.TBoldObjectId objectId, int memberIndex)
        {
            // Starts as null, the default for an interface, and stays null when the space holds no
            // contents for the id.
            Elrevia.Eco.Internal.BoldValueInterfaces.IBoldValue value = default(Elrevia.Eco.Internal.BoldValueInterfaces.IBoldValue);
            Elrevia.Eco.Internal.BoldValueSpaceInterfaces.IBoldObjectContents contents = valueSpace.get_ObjectContentsByObjectId(objectId);
            if (contents != null)
                value = contents[memberIndex];
            return value;
        }

        public static TBoldFailureReason GetBoldLastFailureReason()
        {
            return lastFailureReason;
        }

        public static void SetBoldLastFailureReason([System.Runtime.InteropServices.In]TBoldFailureReason Value)
        {
            // The slot owns its reason, so the previous one is freed before the new one is stored.
            // Passing null clears the slot.
            if (lastFailureReason != null)
                lastFailureReason.Free();
            lastFailureReason = Value;
        }

        /// <summary>
        /// Always throws and never returns normally. The message is built from fallbacks: for
        /// example, with no stored reason and DefaultMessage "x", the reason becomes "x" and the
        /// format string comes from the sFailureMessage resource.
        /// </summary>
        public static void BoldRaiseLastFailure(Elrevia.Eco.Internal.BoldDomainElement.TBoldDomainElement originator, [System.Runtime.InteropServices.In]string MethodName, [System.Runtime.InteropServices.In]string DefaultMessage)
        {
            EBoldFailure failure;
            string displayName;
            string reason = null;
            string formatString = null;
            if (lastFailureReason != null)
            {
                // A stored reason's originator, when it has one, replaces the originator passed
                // in, so the message names the element that recorded the failure.
                if (lastFailureReason.Originator != null)
                    originator = lastFailureReason.Originator;
                reason = lastFailureReason.Reason;
                formatString = lastFailureReason.MessageFormatStr;
            }

            // With no originator at all, the display name is the empty string rather than null.
            if (originator != null)
                displayName = originator.DisplayName;
            else
                displayName = "";
            // The reason text falls back in this order: stored reason, then DefaultMessage, then
            // the sFailureUnknown resource. At each step an empty string counts as missing.
            if (string.IsNullOrEmpty(reason))
                reason = DefaultMessage;
            if (string.IsNullOrEmpty(reason))
                reason = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit), "Elrevia.Eco.Internal.BoldCommonConst:sFailureUnknown");
            if (string.IsNullOrEmpty(formatString))
                formatString = Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sFailureMessage");

            // The arguments are, in order, the display name, the method name and the reason.
            object[] formatArgs = new object[] { displayName, MethodName, reason };
            if (lastFailureReason != null)
                failure = lastFailureReason.GetException(Elrevia.Vcl.SysUtils.Unit.Format(formatString, formatArgs));
            else
                failure = new EBoldFailure(formatString, formatArgs, default(afz));

            // The reason is handed to the exception and the slot is cleared without freeing it.
            // This moves ownership, so a later SetBoldLastFailureReason cannot free an object the
            // exception still references.
            if (lastFailureReason != null)
            {
                failure.ReasonObject = lastFailureReason;
                lastFailureReason = null;
            }

            throw failure;
        }

        public static void BoldClearLastFailure()
        {
            // Goes through the setter so the stored reason is freed, not just dropped.
            if (lastFailureReason != null)
                SetBoldLastFailureReason(null);
        }

        /// <summary>
        /// Creates an instance of type through a constructor that takes exactly one IContent. If no
        /// such constructor is found, it throws EcoException with the sNoSuitableConstructorFound
        /// message.
        /// </summary>
        internal static object CreateWithContent(System.Type type, Elrevia.Eco.ObjectImplementation.IContent content)
        {
            // GetConstructor with a type array searches public instance constructors only, so a
            // non-public IContent constructor is not found.
            System.Reflection.ConstructorInfo constructor = type.GetConstructor(new System.Type[] { typeof(Elrevia.Eco.ObjectImplementation.IContent) });
            if (constructor != null)
                return constructor.Invoke(new object[] { content });
            else
                throw new Elrevia.Eco.Internal.BoldDefs.EcoException(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit), "Elrevia.Eco.Internal.BORepresentationConst:sNoSuitableConstructorFound"));
        }

        /// <summary>
        /// Called from the static constructor after every dependency; it builds new instances of
        /// the reference list and all three lock objects each time it runs.
        /// </summary>
        public static void cmq()
        {
            externalizedReferenceList = new Elrevia.Eco.Internal.BoldExternalizedReferences.TBoldExternalizedReferenceList();
            externalizedReferenceList.ManageReferencedObject = true;
            syncObject = new object();
            secondSyncObject = new object();
            thirdSyncObject = new object();
        }
    }
}
