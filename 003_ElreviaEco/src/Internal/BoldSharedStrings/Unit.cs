/*
 * Provides one shared string manager for the program, created on first request and freed at
 * shutdown. The static constructor first forces the class constructors of the units it depends on
 * to run. It then hands Finalization to the Delphi system unit as a finalize handler and runs the
 * empty Initialization. After that, BoldSharedStringManager lazily builds the single instance and
 * hands it out. Finalization frees it and writes the result back into the field.
 */
namespace Elrevia.Eco.Internal.BoldSharedStrings
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldHashIndexes;
    using Elrevia.Eco.Internal.BoldIndexableList;
    using Elrevia.Eco.Internal.BoldUtils;
    using System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            // Running each dependency's class constructor first, in this order, ensures their
            // static state exists before this unit's.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
            // Finalization is handed over as a handler before Initialization runs.
            Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(Unit.Finalization));
            Initialization();
        }

        public static TBoldSharedStringManager BoldSharedStringManager()
        {
            // The manager is built on the first call only; later calls return that same object
            // until Finalization replaces the field.
            if (SharedStringManagerInstance == null)
            {
                SharedStringManagerInstance = new TBoldSharedStringManager();
            }
            return SharedStringManagerInstance;
        }

        public static void Finalization()
        {
            try
            {
                // FreeAndNil takes an object by ref, so the field goes through a local, and
                // whatever the call leaves there is cast back into the field.
                object obj2 = SharedStringManagerInstance as object;
                Elrevia.Eco.Internal.BoldUtils.Unit.FreeAndNil(ref obj2);
                SharedStringManagerInstance = obj2 as TBoldSharedStringManager;
            }
            finally
            {
            }
        }

        public static void Initialization()
        {
        }

        internal static int InitState = -1;
        internal static TBoldSharedStringManager SharedStringManagerInstance = null;
    }
}

