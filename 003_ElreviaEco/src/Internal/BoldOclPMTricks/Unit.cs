/*
 * Provides two helpers for OCL code. The first returns an object's id through TBoldSystemUtils.
 * The second tells whether a link role's main role is persistent. The type initializer first runs
 * the static constructors of the units these helpers use, then calls cmu, which has no body.
 */
namespace Elrevia.Eco.Internal.BoldOclPMTricks
{
    public class Unit
    {
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
            cmu();
        }

        /// <summary>
        /// Delegates entirely to TBoldSystemUtils.IdForIObject, with no check or caching here.
        /// </summary>
        public static Elrevia.Eco.Internal.BoldId.TBoldObjectId GetIdForObject(Elrevia.Eco.ObjectRepresentation.IObject aObject)
        {
            return Elrevia.Eco.Internal.BoldSystem.TBoldSystemUtils.IdForIObject(aObject);
        }

        /// <summary>
        /// Returns true only for a link role whose main role is persistent. Every other case gives
        /// false, including members that are not roles and roles of another role type.
        /// </summary>
        public static bool MainRolePersistent(Elrevia.Eco.UmlRt.IStructuralFeature Member)
        {
            Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo memberInfo;
            Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo roleInfo;
            bool result = false;
            // The as cast gives null when the underlying object is not member runtime info, and
            // null fails the is test below, so such members return false.
            memberInfo = Elrevia.Eco.Internal.BoldBase.Unit.ObjectForInterface((object)Member) as Elrevia.Eco.Internal.BoldSystemRT.TBoldMemberRTInfo;
            if (memberInfo is Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo)
            {
                roleInfo = (Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo)memberInfo;
                if (roleInfo.RoleType == Elrevia.Eco.Internal.BoldDefs.TBoldRoleType.rtLinkRole)
                {
                    // The main role is found by position: IndexOfMainRole indexes the owning
                    // class's AllMembers. The cast needs that entry to be role info, otherwise
                    // InvalidCastException is thrown.
                    Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo mainRole = (Elrevia.Eco.Internal.BoldSystemRT.TBoldRoleRTInfo)(object)roleInfo.ClassTypeInfo.AllMembers[roleInfo.IndexOfMainRole];
                    result = mainRole.Persistent;
                }
            }

            return result;
        }

        public static void cmu()
        {
        }
    }
}
