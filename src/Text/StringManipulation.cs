/*
 * Character-level helpers that write their results into newly allocated char buffers and never
 * change the input.
 */
namespace Veldevo.Library.Text;

public static class StringManipulation
{
    /// <inheritdoc cref="RemoveWhitespace(ReadOnlySpan{char})"/>
    public static string RemoveWhitespace(this string text)
    {
        // AsSpan treats a null string as empty, so a null input yields "".
        return new string(RemoveWhitespace(text.AsSpan()));
    }

    /// <summary>  
    /// Removes all whitespace characters from the specified <see cref="ReadOnlySpan{T}"/> of characters.  
    /// </summary>  
    public static ReadOnlySpan<char> RemoveWhitespace(ReadOnlySpan<char> span)
    {
        char[] chars = new char[span.Length];
        int clear = 0;
        foreach (var ch in span)
        {
            if (!char.IsWhiteSpace(ch))
            {
                chars[clear] = ch;
                clear++;
            }
        }

        // The buffer is sized for the worst case of no whitespace, and only the first clear slots
        // are exposed. For example, "a b\tc" fills 3 of its 5 slots.
        return new ReadOnlySpan<char>(chars, 0, clear);
    }


    /// <summary>
    /// Maps each char on its own, so the output length always equals the input length.
    /// </summary>
    public static ReadOnlySpan<char> ToUpperInvariant(ReadOnlySpan<char> span)
    {
        Span<char> result = new char[span.Length];
        for (int i = 0; i < span.Length; i++)
        {
            result[i] = char.ToUpperInvariant(span[i]);
        }

        return result;
    }
}
