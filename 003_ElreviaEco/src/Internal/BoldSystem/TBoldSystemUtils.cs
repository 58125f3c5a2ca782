/*
 * Maps ECO IObject values to the internal object locator, and through the locator to the object id
 * or the TBoldObject. LocatorForIObject does the work. IdForIObject and BoldObjectForIObject call
 * it and return null whenever it returns null. The remaining instance and class members forward to
 * TObjectHelper, passing this instance or the given class reference.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldId;
    using Elrevia.Eco.ObjectRepresentation;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    public partial class TBoldSystemUtils
    {
        static TBoldSystemUtils()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
        }

        public static TBoldObjectId IdForIObject(IObject obj)
        {
            TBoldObjectLocator locator = LocatorForIObject(obj);
            if (locator != null)
            {
                return locator.BoldObjectID;
            }
            return null;
        }

        /// <summary>
        /// A null argument throws ArgumentNullException. An object with Count 0 yields null, and a
        /// non-empty one that cannot be resolved to a locator throws ArgumentException.
        /// </summary>
        public static TBoldObjectLocator LocatorForIObject(IObject obj)
        {
            TBoldObjectLocator locator;
            if (obj == null)
            {
                throw new ArgumentNullException();
            }
            if (obj.Count == 0)
            {
                locator = null;
            }
            else
            {
                // The method works on the clone from CloneValue(true) rather than the passed
                // object. It first tries the clone itself as a locator, and failing that, the
                // object reached through AsObject and IObjectProvider.AsIObject.
                obj = ((IElement) obj).CloneValue(true) as IObject;
                locator = LocatorFromInterface(obj);
                if (locator == null)
                {
                    locator = LocatorFromInterface((((IElement) obj).AsObject as IObjectProvider).AsIObject());
                }
                if (locator == null)
                {
                    string @string = Elrevia.Delphi.System.Unit.GetString(typeof(Elrevia.Eco.Internal.BoldCoreConsts.Unit), "Elrevia.Eco.Internal.BoldCoreConsts:sDoesNotReferToObject");
                    throw new ArgumentException(@string);
                }
            }
            return locator;
        }

        public static TBoldObject BoldObjectForIObject(IObject obj)
        {
            TBoldObjectLocator locator = LocatorForIObject(obj);
            if (locator != null)
            {
                // The returned object comes from the locator's EnsuredBoldObject, so a null result
                // here only arises from an empty IObject.
                return locator.EnsuredBoldObject;
            }
            return null;
        }

        /// <summary>
        /// This member and those below it delegate directly to TObjectHelper and add no logic of
        /// their own.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public __na21253d601aa31a4612b438b ClassType() => 
            TObjectHelper.ClassType(this);

        public static string ClassName(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self) => 
            TObjectHelper.ClassName(Self);

        public static bool ClassNameIs(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self, [In] string Name) => 
            TObjectHelper.ClassNameIs(Self, Name);

        [return: TAliasType(typeof(TClass))]
        public static __na21253d601aa31a4612b438b ClassParent(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self) => 
            TObjectHelper.ClassParent(Self);

        public static Type ClassInfo(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self) => 
            TObjectHelper.ClassInfo(Self);

        public static bool InheritsFrom(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self, __na21253d601aa31a4612b438b AClass) => 
            TObjectHelper.InheritsFrom(Self, AClass);

        public static MemberInfo MethodAddress(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self, [In] string AName) => 
            TObjectHelper.MethodAddress(Self, AName);

        public static string MethodName(Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.TClassRef Self, MemberInfo ACode) => 
            TObjectHelper.MethodName(Self, ACode);

        public object FieldAddress([In] string AName) => 
            TObjectHelper.FieldAddress(this, AName);

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Returns obj itself as a locator when BoldBase's ObjectForInterface reports a
        /// TBoldObjectLocator for it, and null otherwise. LocatorForIObject uses the null to decide
        /// whether to try its fallback.
        /// </summary>
        private static TBoldObjectLocator LocatorFromInterface(IObject obj)
        {
            if (Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface(obj as object) is TBoldObjectLocator)
            {
                return (obj as object) as TBoldObjectLocator;
            }
            return null;
        }
    }
}
