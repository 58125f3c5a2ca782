/*
 * Checks that the adapter changes the ArrayList it wraps and answers the IList queries from it.
 */
using System.Collections;
using Elrevia.Eco.ObjectImplementation;
using Xunit;

namespace Elrevia.Eco.Tests
{
    public class ObjectListAdapterTests
    {
        [Fact]
        public void PresentsTheObjectListAsIList()
        {
            ArrayList objects = new ArrayList { "a", "b" };
            IList list = new ObjectListAdapter(objects);
            list.Add("c");
            list.Insert(0, "z");
            list.Remove("a");
            list[1] = "B";
            // Trace: [a, b] becomes [a, b, c] after Add, then [z, a, b, c] after Insert, then [z,
            // b, c] after Remove, then [z, B, c] after the indexer set.
            Assert.Equal(new object[] { "z", "B", "c" }, objects.ToArray());
            Assert.Equal(3, list.Count);
            Assert.Equal(2, list.IndexOf("c"));
            Assert.True(list.Contains("B"));
            object[] copy = new object[3];
            list.CopyTo(copy, 0);
            Assert.Equal(objects.ToArray(), copy);
            Assert.False(list.IsReadOnly);
        }
    }
}
