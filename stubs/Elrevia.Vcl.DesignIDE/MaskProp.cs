// Stand-in for the IDE's design API, units MaskProp and MaskText: the edit-mask property editor. The IDE's input
// mask dialog is not there; the mask is edited as a string.
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.MaskProp
{
    public class TMaskProperty : TStringProperty
    {
        public TMaskProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public class MaskPropertyClassRef : StringPropertyClassRef
        {
            public static new MaskPropertyClassRef ClassValue = new MaskPropertyClassRef();
            public MaskPropertyClassRef() { FInstanceTypeHandle = typeof(TMaskProperty).TypeHandle; FClassParent = StringPropertyClassRef.ClassValue; }
        }
    }

    public class Unit { }
}

namespace Elrevia.Vcl.Design.MaskText { public class Unit { } }
