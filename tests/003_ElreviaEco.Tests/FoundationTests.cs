/*
 * Checks the indexable lists that the Eco internals build on. A list with a string hash index over
 * descriptor names is filled, looked up, sorted and cut, and the index keeps in step throughout.
 * An unordered list without an index for nil refuses null, and the name expander fills a pattern
 * within a length limit.
 */
using System.Collections;
using Elrevia.Eco.Internal.BoldDefs;
using Elrevia.Eco.Internal.BoldHashIndexes;
using Elrevia.Eco.Internal.BoldIndexableList;
using Elrevia.Eco.Internal.BoldPMapperLists;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class FoundationTests
    {
        class NameIndex : TBoldStringHashIndex
        {
            protected override string ItemAsKeyString(object Item) => ((TBoldPersistenceMapperDescriptor)Item).Name;
        }

        class NamedList : TBoldIndexableList
        {
            public readonly NameIndex Names = new NameIndex();
            /// <summary>
            /// The name index is registered with the list, which then updates it as items are added
            /// and removed.
            /// </summary>
            public NamedList() { OwnsEntries = false; AddIndex(Names); }
            public object this[int index] => base[index];
        }

        class ByName : IComparer
        {
            public int Compare(object a, object b) => string.CompareOrdinal(((TBoldPersistenceMapperDescriptor)a).Name, ((TBoldPersistenceMapperDescriptor)b).Name);
        }

        class UnorderedNamedList : TBoldUnOrderedIndexableList
        {
            public UnorderedNamedList() { AddIndex(new NameIndex()); }
        }

        [Fact]
        public void AnIndexableListFindsItsItemsByPositionAndByKey()
        {
            NamedList list = new NamedList();
            for (int i = 0; i < 100; i++)
                list.Add(new TBoldPersistenceMapperDescriptor("mapper" + (99 - i)));

            Assert.Equal(100, list.Count);
            // A lookup by MAPPER42 finds mapper42, so the index matches names regardless of case.
            Assert.Equal("mapper42", ((TBoldPersistenceMapperDescriptor)list.Names.FindByString("MAPPER42")).Name);
            list.Sort(new ByName());
            Assert.Equal("mapper0", ((TBoldPersistenceMapperDescriptor)list[0]).Name);

            // After the sort, position 0 holds mapper0. Removing it also drops it from the name
            // index, which leaves 99 in both.
            list.RemoveByIndex(0);
            Assert.Null(list.Names.FindByString("mapper0"));
            Assert.Equal(99, list.Count);
            Assert.Equal(99, list.Names.Count);
        }

        [Fact]
        public void AListWithoutAnIndexForNilRefusesNil()
        {
            UnorderedNamedList list = new UnorderedNamedList();

            // The list has only a name index and none for nil, so adding null throws, with
            // sNilPointersNotSupported in the message.
            EcoException error = Assert.Throws<EcoException>(() => list.Add(null));
            Assert.Contains("sNilPointersNotSupported", error.Message);
        }

        [Fact]
        public void ExpandedNamesTakeTheNameThePrefixAndTheLengthLimit()
        {
            // The prefix and the name fill the pattern, and the result is held to the limit of 10
            // characters: ECO_Order_ is exactly ten.
            Assert.Equal("ECO_Order_", Elrevia.Eco.Internal.BoldNameExpander.Unit.BoldExpandPrefix("<Prefix>_<Name>", "Order-item", "ECO", 10));
        }
    }
}
