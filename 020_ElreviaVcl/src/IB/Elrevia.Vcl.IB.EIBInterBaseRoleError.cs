/*
 * EIBError subclass with the same five constructor forms, all passing straight to the base class.
 * Being a separate type lets callers catch this case apart from the other EIBError subclasses.
 */
namespace Elrevia.Vcl.IB
{
    using System;
    using System.Runtime.CompilerServices;

    public class EIBInterBaseRoleError : EIBError
    {
        /// <summary>
        /// Makes sure Unit's static initialization has run before any member of this type is used.
        /// </summary>
        static EIBInterBaseRoleError()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public EIBInterBaseRoleError(int ASQLCode, string Msg) : base(ASQLCode, Msg)
        {
        }

        public EIBInterBaseRoleError(int ASQLCode, int AIBErrorCode, string Msg) : base(ASQLCode, AIBErrorCode, Msg)
        {
        }

        public EIBInterBaseRoleError()
        {
        }

        public EIBInterBaseRoleError(string message) : base(message)
        {
        }

        public EIBInterBaseRoleError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
