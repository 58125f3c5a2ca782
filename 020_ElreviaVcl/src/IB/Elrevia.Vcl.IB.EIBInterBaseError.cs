/*
 * EIBError subclass built the same way as the other error types: its constructors only forward
 * their arguments to EIBError. So what sets it apart is the exception type itself, which catch
 * clauses can select on.
 */
namespace Elrevia.Vcl.IB
{
    using System;
    using System.Runtime.CompilerServices;

    public class EIBInterBaseError : EIBError
    {
        static EIBInterBaseError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public EIBInterBaseError(int ASQLCode, string Msg) : base(ASQLCode, Msg)
        {
        }

        public EIBInterBaseError(int ASQLCode, int AIBErrorCode, string Msg) : base(ASQLCode, AIBErrorCode, Msg)
        {
        }

        public EIBInterBaseError()
        {
        }

        public EIBInterBaseError(string message) : base(message)
        {
        }

        public EIBInterBaseError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
