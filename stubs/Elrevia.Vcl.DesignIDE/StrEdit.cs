// Stand-in for the IDE's design API, unit StrEdit: the editor of a string list property holding name=value lines.
// The IDE's value list window is not shown (no one is at the screen): the lines are set through the property.
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.StrEdit
{
    public class TValueListProperty : TClassProperty
    {
        public TValueListProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly;

        public class ValueListPropertyClassRef : TPropertyEditorClass
        {
            public static ValueListPropertyClassRef ClassValue = new ValueListPropertyClassRef();
            public ValueListPropertyClassRef() { FInstanceTypeHandle = typeof(TValueListProperty).TypeHandle; FClassParent = ClassPropertyClassRef.ClassValue; }
        }
    }

    public class Unit { }
}
