/*
 * Tests CompositeEnumerator, which walks several enumerators as one sequence. Also tests
 * NameUtil.NewIndexedName, which returns the prefix with the lowest index not yet taken.
 */
using System.Collections;
using Elrevia.Together.Util;
using Xunit;

public class CompositeEnumeratorTests
{
	[Fact]
	public void WalksEachEnumeratorInTurnAndResetsToTheFirst()
	{
		var all = new CompositeEnumerator();
		all.AddEnumerator(new[] { "a", "b" }.GetEnumerator());
		// An empty enumerator in the middle is passed over, so "b" is followed directly by "c".
		all.AddEnumerator(new string[0].GetEnumerator());
		all.AddEnumerator(new[] { "c" }.GetEnumerator());
		var seen = new ArrayList();
		while (all.MoveNext()) seen.Add(all.Current);
		Assert.Equal(new object[] { "a", "b", "c" }, seen.ToArray());
		Assert.False(all.MoveNext());

		// Reset goes back to the start of the first enumerator.
		all.Reset();
		Assert.True(all.MoveNext());
		Assert.Equal("a", all.Current);
	}
}

public class NameUtilTests
{
	class Named { public string Name; public Named(string n) { Name = n; } }
	class NameOf : Extractor { public object Extract(object source) => (source as Named)?.Name; }
	class Taken : Condition { public bool Execute(object obj) => (string)obj == "Item3"; }

	/// <summary>
	/// The lowest free index wins, not one past the highest. With Item1 and Item5 taken, the answer
	/// is Item2, and ItemX and Other2 do not count.
	/// </summary>
	[Theory]
	[InlineData(new string[0], "Item1")]
	[InlineData(new[] { "Item3", "Item1", "Item2" }, "Item4")]
	[InlineData(new[] { "Item1", "ItemX", "Other2", "Item5" }, "Item2")]
	public void FindsTheFirstFreeIndex(string[] names, string expected)
	{
		Assert.Equal(expected, NameUtil.NewIndexedName(names.GetEnumerator(), "Item"));
	}

	[Fact]
	public void ReadsNamesThroughTheExtractorAndSkipsIgnoredOnes()
	{
		// Names are read through the extractor, which yields null for the null item. Item1 and
		// Item2 are taken that way and Item3 is answered true by the condition, so Item4 is the
		// first index left.
		var items = new object[] { new Named("Item1"), null, new Named("Item2") };
		Assert.Equal("Item4", NameUtil.NewIndexedName(items.GetEnumerator(), "Item", new NameOf(), new Taken()));
	}
}
