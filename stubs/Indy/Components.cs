// Stand-in for the Internet components library's component bases (IdBaseComponent, IdTCPClient, IdMessageClient):
// components owned through the component library's ownership, and their class references, whose Create builds the
// class the reference stands for. No connection is made: nothing in the parts calls one.
using System;
using System.ComponentModel;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace IdBaseComponent
{
    public class TIdBaseComponent : Component
    {
        public TIdBaseComponent() : this(null) { }
        public TIdBaseComponent(Component AOwner) { TComponentHelper.Create(this, AOwner); }

        public class TIdBaseComponent_CFC : ClassReference
        {
            public static TIdBaseComponent_CFC Instance;
            public TIdBaseComponent_CFC() { FInstanceTypeHandle = typeof(TIdBaseComponent).TypeHandle; }
            static TIdBaseComponent_CFC() { Instance = new TIdBaseComponent_CFC(); }
            public virtual object Create(Component AOwner) => Activator.CreateInstance(InstanceType, AOwner);
            public virtual object Create() => Activator.CreateInstance(InstanceType);
        }
    }
}

namespace IdTCPClient
{
    /// <summary>
    /// This stub class holds nothing but constructors, so it lacks the members that the Internet
    /// components library's TIdTCPClientCustom offers, such as Host, Port and Connect.
    /// </summary>
    public class TIdTCPClientCustom : IdBaseComponent.TIdBaseComponent
    {
        public TIdTCPClientCustom() { }
        public TIdTCPClientCustom(Component AOwner) : base(AOwner) { }

        public class TIdTCPClientCustom_CFC : TIdBaseComponent_CFC
        {
            public static new TIdTCPClientCustom_CFC Instance;
            public TIdTCPClientCustom_CFC()
            {
                FInstanceTypeHandle = typeof(TIdTCPClientCustom).TypeHandle;
                FClassParent = TIdBaseComponent_CFC.Instance;
            }
            static TIdTCPClientCustom_CFC() { Instance = new TIdTCPClientCustom_CFC(); }
        }
    }
}

namespace IdMessageClient
{
    public class TIdMessageClient : IdTCPClient.TIdTCPClientCustom
    {
        public TIdMessageClient() { }
        public TIdMessageClient(Component AOwner) : base(AOwner) { }

        public class TIdMessageClient_CFC : TIdTCPClientCustom_CFC
        {
            public static new TIdMessageClient_CFC Instance;
            public TIdMessageClient_CFC()
            {
                FInstanceTypeHandle = typeof(TIdMessageClient).TypeHandle;
                FClassParent = TIdTCPClientCustom_CFC.Instance;
            }
            static TIdMessageClient_CFC() { Instance = new TIdMessageClient_CFC(); }
        }
    }
}
