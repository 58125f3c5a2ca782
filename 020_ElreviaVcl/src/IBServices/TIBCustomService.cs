using System.ComponentModel;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.IB;

namespace Elrevia.Vcl.IBServices
{
    /// <summary>
    /// Base of the service components: a named component whose calls the monitor hook traces by
    /// its TraceFlags. (The attachment to the service manager comes with the services, issue 19.)
    /// </summary>
    public abstract partial class TIBCustomService : Component
    {
        internal TTraceFlags FTraceFlags;

        protected TIBCustomService(Component AOwner)
        {
            TComponentHelper.Create(this, AOwner);
        }

        public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
        public TTraceFlags TraceFlags { get => FTraceFlags; set => FTraceFlags = value; }

        static TIBCustomService()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBServices.Unit).TypeHandle);
        }
    }
}
