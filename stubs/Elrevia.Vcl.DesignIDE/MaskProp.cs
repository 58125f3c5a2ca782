// Stand-in for the IDE's design API, units MaskProp and MaskText: the edit-mask property editor. The IDE's input
// mask dialog is not there; the mask is edited as a string.
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.MaskProp
{
    public class TMaskProperty : TStringProperty
    {
        public TMaskProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public class __nd61b2cc429f35048cdd39bb4 : __n6641fd3fad43f804001c9f63
        {
            public static new __nd61b2cc429f35048cdd39bb4 __nb235c1e93c71e7796b98d39c = new __nd61b2cc429f35048cdd39bb4();
            public __nd61b2cc429f35048cdd39bb4() { FInstanceTypeHandle = typeof(TMaskProperty).TypeHandle; FClassParent = __n6641fd3fad43f804001c9f63.__nb235c1e93c71e7796b98d39c; }
        }
    }

    public class Unit { }
}

namespace Elrevia.Vcl.Design.MaskText { public class Unit { } }
