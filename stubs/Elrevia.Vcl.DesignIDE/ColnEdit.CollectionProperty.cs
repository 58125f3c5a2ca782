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
        public virtual TCollectionEditor.CollectionEditorClassRef GetEditorClass() => TCollectionEditor.CollectionEditorClassRef.ClassValue;

        public override void Edit() =>
            Unit.ShowCollectionEditorClass(Designer, GetEditorClass(), (Component)GetComponent(0), (TCollection)GetObjValue(), GetName());

        public class CollectionPropertyClassRef : TPropertyEditorClass
        {
            public static CollectionPropertyClassRef ClassValue = new CollectionPropertyClassRef();
            public CollectionPropertyClassRef() { FInstanceTypeHandle = typeof(TCollectionProperty).TypeHandle; FClassParent = TClassProperty.ClassPropertyClassRef.ClassValue; }
        }
    }
}
