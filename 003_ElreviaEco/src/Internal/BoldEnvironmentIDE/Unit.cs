/*
 * Marks the environment as running inside the IDE. The first use of this unit starts the system
 * and environment units, then sets the environment's flag.
 */
namespace Elrevia.Eco.Internal.BoldEnvironmentIDE
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldEnvironment;
    using System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        static Unit()
        {
            // Starting these units first finishes their static setup before Initialization writes
            // the flag.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEnvironment.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
            Elrevia.Eco.Internal.BoldEnvironment.Unit.BoldInternalRunningInIDE = true;
        }
    }
}

