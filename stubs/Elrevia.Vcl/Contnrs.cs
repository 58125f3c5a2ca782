// Stand-in for the component library's Contnrs unit: TObjectList, a list that may own (and free) its objects.
using System;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.Contnrs
{
    public partial class Unit { }

    public class TObjectList : TList
    {
        public TObjectList() : this(true) { }
        public TObjectList(bool AOwnsObjects) { OwnsObjects = AOwnsObjects; }

        public bool OwnsObjects;

        /// <summary>An owning list frees what is deleted from it, not what is extracted.</summary>
        protected internal override void Notify(object Ptr, TListNotification Action)
        {
            if (OwnsObjects && Action == TListNotification.lnDeleted) TObjectHelper.Free(Ptr);
        }

        public object this[int Index] => get_Items(Index);

        public class ObjectListFactory : ClassReference
        {
            public static ObjectListFactory __nb235c1e93c71e7796b98d39c = new ObjectListFactory();
            public ObjectListFactory() { FInstanceTypeHandle = typeof(TObjectList).TypeHandle; }
            public virtual object CreateInstance() => new TObjectList();
            public virtual object CreateInstance(bool AOwnsObjects) => new TObjectList(AOwnsObjects);
        }
    }
}

namespace Elrevia.Vcl.Contnrs
{
    public partial class Unit { }
}
