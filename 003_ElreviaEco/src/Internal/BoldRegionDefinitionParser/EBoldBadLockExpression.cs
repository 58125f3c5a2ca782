/*
 * An EcoException subclass with no members of its own. Its constructors forward unchanged to
 * EcoException, including the one that takes a message, an argument array and an afv value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Eco.Internal.BoldRegionDefinitionParser
{
    public class EBoldBadLockExpression : Elrevia.Eco.Internal.BoldDefs.EcoException
    {
        /// <summary>
        /// Runs Unit's static constructor before the type is first used.
        /// </summary>
        static EBoldBadLockExpression() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        /// <summary>
        /// Leaving a out passes the default afv value to the base constructor.
        /// </summary>
        public EBoldBadLockExpression([In] string msg, object[] args, [In, DefaultParameterValue(default(Elrevia.Eco.Internal.BoldDefs.afv))] Elrevia.Eco.Internal.BoldDefs.afv a) : base(msg, args, a)
        {
        }

        public EBoldBadLockExpression() : base() { }
        public EBoldBadLockExpression(string message) : base(message) { }
        public EBoldBadLockExpression(string message, System.Exception inner) : base(message, inner) { }
    }
}
