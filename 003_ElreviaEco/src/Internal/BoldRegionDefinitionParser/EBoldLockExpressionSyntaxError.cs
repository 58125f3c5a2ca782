/*
 * An EAbort subclass with no behaviour of its own. Its three constructors forward to the matching
 * EAbort ones, and its static constructor makes sure Unit is initialized first.
 */
using System;
using System.Runtime.CompilerServices;

namespace Elrevia.Eco.Internal.BoldRegionDefinitionParser
{
    public class EBoldLockExpressionSyntaxError : Elrevia.Eco.Internal.BoldUtils.EAbort
    {
        static EBoldLockExpressionSyntaxError() => RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);

        public EBoldLockExpressionSyntaxError() : base() { }
        public EBoldLockExpressionSyntaxError(string message) : base(message) { }
        public EBoldLockExpressionSyntaxError(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
