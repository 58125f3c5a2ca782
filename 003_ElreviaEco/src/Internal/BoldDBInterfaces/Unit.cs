/*
 * Counts SQL statements and, when a log handler has been assigned, writes each one as a numbered,
 * timestamped line. Callers pass every statement to BoldLogSQL. It raises the shared counter and
 * writes to BoldSQLLogHandler at Info level only while that field is non-null. The static
 * constructor clears both fields, then forces the static initialisation of the units whose
 * timestamp, trimming and formatting helpers the log line uses.
 */
namespace Elrevia.Eco.Internal.BoldDBInterfaces
{
    using Elrevia.Delphi.System;
    using Elrevia.Eco.Internal.BoldBase;
    using Elrevia.Eco.Internal.BoldLogHandler;
    using Elrevia.Eco.Internal.BoldPMDefs;
    using Elrevia.Eco.Internal.BoldPortTemp;
    using Elrevia.Eco.Internal.BoldUtils;
    using Elrevia.Eco.Logging;
    using Elrevia.Vcl.SysUtils;
    using System.Runtime.InteropServices;

    public class Unit
    {
        /// <summary>
        /// Null turns SQL logging off; assigning a handler turns it on for every later BoldLogSQL
        /// call in the process.
        /// </summary>
        public static TBoldLogHandler BoldSQLLogHandler;
        /// <summary>
        /// Holds the total number of BoldLogSQL calls so far. It is not the number of lines
        /// actually logged.
        /// </summary>
        public static int BoldSQLLogCount;

        static Unit()
        {
            BoldSQLLogHandler = null;
            BoldSQLLogCount = 0;
            // RunClassConstructor runs each listed type initialiser if it has not yet run, so
            // those units' static state exists before this unit's members are used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            cix();
        }

        public static void BoldLogSQL([In] string SQL)
        {
            // The counter rises before the handler check, so unlogged calls still use up numbers.
            // If logging is switched on after two calls, the first logged statement carries 3.
            BoldSQLLogCount++;
            if (BoldSQLLogHandler != null)
                BoldSQLLogHandler.Log(Elrevia.Eco.Internal.BoldUtils.Unit.LongLoggableTimeStamp() + ": " + Elrevia.Vcl.SysUtils.Unit.Format("SQL %3d- %s", new object[] { BoldSQLLogCount, Elrevia.Eco.Internal.BoldUtils.Unit.Trim(SQL) }), LogType.Info);
        }

        public static void cix()
        {
        }
    }
}
