/*
 * Keeps one log handler for the process and creates it on first use. The first BoldLog call
 * creates a TBoldLogHandler and stores it in the static field, and later calls return that same
 * instance. The static constructor only clears the field and forces the listed units' static
 * initialisation before calling the empty ciw.
 */
namespace Elrevia.Eco.Internal.BoldLogHandler
{
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldCommonConst;
    using Elrevia.Eco.Internal.BoldDefs;
    using Elrevia.Eco.Internal.BoldUtils;
    using Elrevia.Vcl.SysUtils;

    public class Unit
    {
        /// <summary>
        /// Internal, so other code in the assembly can read or replace the shared instance.
        /// Resetting it to null makes the next BoldLog call build a new handler.
        /// </summary>
        internal static TBoldLogHandler logHandler;

        static Unit()
        {
            logHandler = null;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
            ciw();
        }

        public static TBoldLogHandler BoldLog()
        {
            // A new handler is built only while the field is null. Every caller after the first
            // gets the stored instance.
            if (logHandler == null)
            {
                logHandler = new TBoldLogHandler();
            }
            return logHandler;
        }

        public static void ciw()
        {
        }
    }
}
