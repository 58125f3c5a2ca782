/*
 * Supplies TBoldObjectListPropertyAdapter's MetaClass, a factory whose static constructor stores a
 * shared instance in bwv and runs the adapter's class constructor. Its three overrides each build
 * an adapter through the constructor with the same parameter list.
 */
using System;

namespace Elrevia.Eco.Internal.BoldSystem
{
    internal partial class TBoldObjectListPropertyAdapter
    {
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        protected internal class MetaClass : Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tt
        {
            public MetaClass()
            {
                // Records the adapter's type handle and sets FClassParent from the base
                // metaclass's bwt field.
                FInstanceTypeHandle = typeof(TBoldObjectListPropertyAdapter).TypeHandle;
                FClassParent = Elrevia.Eco.Internal.BoldSystem.TBoldMemberPropertyAdapter.tt.bwt;
            }
            static MetaClass()
            {
                bwv = new TBoldObjectListPropertyAdapter.MetaClass();
                // Running the adapter's class constructor here also triggers Unit's, so creating
                // the first MetaClass leaves both initialised.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBoldObjectListPropertyAdapter).TypeHandle);
            }
            /// <summary>
            /// Creates an adapter bound to an existing member; the overloads below cover the
            /// locator-based and parameterless constructors.
            /// </summary>
            public override System.Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldMember Member)
            {
                return new Elrevia.Eco.Internal.BoldSystem.TBoldObjectListPropertyAdapter(Member);
            }
            public override System.Object __n44d8890f883820620ec58307(Elrevia.Eco.Internal.BoldSystem.TBoldObjectLocator Locator, Elrevia.Eco.UmlRt.IStructuralFeature RtInfo)
            {
                return new Elrevia.Eco.Internal.BoldSystem.TBoldObjectListPropertyAdapter(Locator, RtInfo);
            }
            public override System.Object __n44d8890f883820620ec58307()
            {
                return new Elrevia.Eco.Internal.BoldSystem.TBoldObjectListPropertyAdapter();
            }
        }
    }
}
