// Stand-in for the Internet components library's exception base (IdException): EIdException and its class
// reference, whose Create overloads build the class the reference stands for.
using System;
using Elrevia.Delphi.System;

namespace IdException
{
    public class EIdException : Exception
    {
        public EIdException() { }
        public EIdException(string AMsg) : base(AMsg) { }
        public EIdException(string message, Exception innerException) : base(message, innerException) { }

        public class EIdException_CFC : ClassReference
        {
            public static EIdException_CFC Instance;
            public EIdException_CFC() { FInstanceTypeHandle = typeof(EIdException).TypeHandle; }
            static EIdException_CFC() { Instance = new EIdException_CFC(); }
            public virtual object Create(string AMsg) => Activator.CreateInstance(InstanceType, AMsg);
            public virtual object Create() => Activator.CreateInstance(InstanceType);
            public virtual object Create(string message, Exception innerException) => Activator.CreateInstance(InstanceType, message, innerException);
        }
    }
}
