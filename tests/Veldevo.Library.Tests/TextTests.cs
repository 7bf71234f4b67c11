/*
 * Checks Levenshtein edit distances, including empty and null input, plus whitespace removal and
 * invariant upper-casing.
 */
using Veldevo.Library.Text;

namespace Veldevo.Library.Tests;

public class TextTests
{
    [Fact]
    public void LevenshteinCountsEdits()
    {
        // kitten to sitting takes three edits: k to s, e to i, and an added g.
        Assert.Equal(3, Levenshtein.Compute("kitten", "sitting"));
        Assert.Equal(4, Levenshtein.Compute("", "abcd"));
        Assert.Equal(3, Levenshtein.Compute("abc", ""));
        Assert.Throws<ArgumentNullException>(() => Levenshtein.Compute(null!, "a"));
    }

    [Fact]
    public void RemoveWhitespaceAndToUpperInvariant()
    {
        Assert.Equal("abc", " a\tb\nc ".RemoveWhitespace());
        Assert.Equal("ÆBC1", StringManipulation.ToUpperInvariant("æbc1").ToString());
    }
}
