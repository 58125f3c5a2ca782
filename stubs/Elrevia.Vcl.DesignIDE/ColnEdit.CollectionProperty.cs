// Stand-in for the IDE's design API, unit ColnEdit: the property editor of a collection-typed property, which opens
// the collection editor (ColnEdit.cs) on the collection of the first selected component.
using System.ComponentModel;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Design.DesignEditors;
using Elrevia.Vcl.Design.DesignIntf;

namespace Elrevia.Vcl.Design.ColnEdit
{
    public class TCollectionProperty : TClassProperty
    {
        public TCollectionProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount) { }

        public override TPropertyAttributes GetAttributes() => TPropertyAttributes.paDialog | TPropertyAttributes.paReadOnly;

        /// <summary>The class of the editor window; a package's collection property may name its own.</summary>
        public virtual TCollectionEditor.__n9fbb0441a8cfade813169120 GetEditorClass() => TCollectionEditor.__n9fbb0441a8cfade813169120.__nb235c1e93c71e7796b98d39c;

        public override void Edit() =>
            Unit.ShowCollectionEditorClass(Designer, GetEditorClass(), (Component)GetComponent(0), (TCollection)GetObjValue(), GetName());

        public class __n352c07fc216ea53c0f43e29b : TPropertyEditorClass
        {
            public static __n352c07fc216ea53c0f43e29b __nb235c1e93c71e7796b98d39c = new __n352c07fc216ea53c0f43e29b();
            public __n352c07fc216ea53c0f43e29b() { FInstanceTypeHandle = typeof(TCollectionProperty).TypeHandle; FClassParent = TClassProperty.ClassPropertyClassRef.ClassValue; }
        }
    }
}
