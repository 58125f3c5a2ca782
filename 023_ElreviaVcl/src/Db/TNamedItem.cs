/*
 * Class reference for TNamedItem, chained under the base collection-item reference; the TFieldDef
 * and TIndexDef references both use its Instance as their FClassParent. The static constructor
 * publishes Instance and forces TNamedItem's static constructor, and CreateInstance overrides the
 * collection-item method to build a TNamedItem for the given collection.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
    public partial class TNamedItem : Elrevia.Vcl.Classes.TCollectionItem
    {
        #region Nested type: NamedItemFactory
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class NamedItemFactory : Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass
        {
            public static NamedItemFactory Instance;
            public NamedItemFactory()
            {
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TNamedItem).TypeHandle;
                FClassParent = Elrevia.Vcl.Classes.TCollectionItem.CollectionItemClass.__nb235c1e93c71e7796b98d39c;
            }
            // Function Init(Collection: TCollection): TCollectionItem;
            static NamedItemFactory()
            {
                Instance = new Elrevia.Vcl.Db.TNamedItem.NamedItemFactory();
                RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TNamedItem).TypeHandle);
            }
            /// <summary>
            /// Overridden again by the TFieldDef and TIndexDef references so each returns its own
            /// item type.
            /// </summary>
            public override object CreateInstance(Elrevia.Vcl.Classes.TCollection Collection)
            { return new Elrevia.Vcl.Db.TNamedItem(Collection); }
        }
        #endregion

    }
}
