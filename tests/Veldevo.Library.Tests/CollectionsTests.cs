/*
 * Tests Shuffle and TakeAndRemoveLast. Shuffle is checked on an array, a List and an IList: each
 * must come back as the very instance given, holding the same items, only reordered.
 * TakeAndRemoveLast is checked to take from the end and to throw on an empty list.
 */
using Veldevo.Library.Collections;

namespace Veldevo.Library.Tests;

public class CollectionsTests
{
    [Fact]
    public void ShuffleReturnsTheSameInstanceWithTheSameItems()
    {
        var array = Enumerable.Range(0, 50).ToArray();
        var list = array.ToList();
        IList<int> iList = array.ToList();

        Assert.Same(array, array.Shuffle());
        Assert.Same(list, list.Shuffle());
        Assert.Same(iList, iList.Shuffle());
        foreach (var shuffled in new[] { array, list, iList })
        {
            Assert.Equal(Enumerable.Range(0, 50), shuffled.Order());
        }
    }

    [Fact]
    public void TakeAndRemoveLastTakesFromTheEndAndRefusesAnEmptyList()
    {
        var list = new List<string> { "a", "b", "c" };

        Assert.Equal("c", list.TakeAndRemoveLast());
        Assert.Equal(["a", "b"], list);

        var error = Assert.Throws<ArgumentOutOfRangeException>(() => new List<string>().TakeAndRemoveLast());
        Assert.Contains("List must contain at least one item.", error.Message);
    }
}
