/*
 * Starting this unit first runs the static setup of the Delphi system unit and the BoldDefs unit,
 * then its own empty Initialization.
 */
namespace Elrevia.Eco.Prototypes
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using Elrevia.Eco;
    using Elrevia.Eco.Internal.BoldDefs;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class Unit
    {
        static Unit()
        {
            // A class constructor that has already run is not run again.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            Initialization();
        }

        public static void Initialization()
        {
        }
    }

    public delegate DateTime GetTimeEvent();
}

