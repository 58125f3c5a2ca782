/*
 * Nested class-reference types for four classes spread over several namespaces. Each constructor
 * stores the type handle of its enclosing class in FInstanceTypeHandle, so the reference object
 * stands for that class wherever a class reference is expected.
 */
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.IBSQL
{
    public partial class TIBOutputXML
    {
        /// <summary>Class reference of TIBOutputXML.</summary>
        public class MetaClass : ClassReference
        {
            public MetaClass() { FInstanceTypeHandle = typeof(TIBOutputXML).TypeHandle; }
        }
    }

    public abstract partial class TSQLVAR
    {
        /// <summary>Class reference of TSQLVAR.</summary>
        public class TSQLVARSelf : ClassReference
        {
            /// <summary>
            /// TSQLVAR is abstract, so this reference names a class that cannot be instantiated
            /// directly; only its subclasses have instances.
            /// </summary>
            public TSQLVARSelf() { FInstanceTypeHandle = typeof(TSQLVAR).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.IBSQLMonitor
{
    internal partial class TIBSQLMonitorHook
    {
        /// <summary>Class reference of TIBSQLMonitorHook.</summary>
        public class MetaClass : ClassReference
        {
            public MetaClass() { FInstanceTypeHandle = typeof(TIBSQLMonitorHook).TypeHandle; }
        }
    }
}

namespace Elrevia.Vcl.IBIntf
{
    internal partial class TDynamicLibrary
    {
        /// <summary>Class reference of TDynamicLibrary.</summary>
        public class MetaClass : ClassReference
        {
            public MetaClass() { FInstanceTypeHandle = typeof(TDynamicLibrary).TypeHandle; }
        }
    }
}
