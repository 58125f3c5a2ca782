/*
 * Exception type with no members of its own. Each constructor passes its SQL code, optional error
 * code and message, or its message and inner exception, unchanged to EIBError, and loading the
 * type first runs Unit's class constructor.
 */
namespace Elrevia.Vcl.IB
{
    using System;
    using System.Runtime.CompilerServices;

    public class EIBClientError : EIBError
    {
        static EIBClientError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public EIBClientError(int ASQLCode, string Msg) : base(ASQLCode, Msg)
        {
        }

        public EIBClientError(int ASQLCode, int AIBErrorCode, string Msg) : base(ASQLCode, AIBErrorCode, Msg)
        {
        }

        public EIBClientError()
        {
        }

        public EIBClientError(string message) : base(message)
        {
        }

        public EIBClientError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
