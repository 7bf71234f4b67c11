/*
 * Computes the edit distance between two strings, meaning the fewest single-character insertions,
 * deletions and substitutions that turn one string into the other, by filling a table row by row.
 */
using Veldevo.Library.Maths;

namespace Veldevo.Library.Text;

public static class Levenshtein
{
    public static int Compute(string inputString, string compareString)
    {
        ArgumentNullException.ThrowIfNull(inputString);
        ArgumentNullException.ThrowIfNull(compareString);

        return Compute(inputString.AsSpan(), compareString.AsSpan());
    }

    public static int Compute(ReadOnlySpan<char> inputSpan, ReadOnlySpan<char> compareSpan)
    {
        int inputLength = inputSpan.Length;
        int compareLength = compareSpan.Length;

        // An empty side needs one edit per character of the other side, so "" against "abc"
        // returns 3 without building the table.
        if (inputLength == 0)
            return compareLength;

        if (compareLength == 0)
            return inputLength;

        // Cell [i, j] holds the distance between the first i input characters and the first j
        // compare characters. Row 0 and column 0 are the costs against an empty prefix.
        int[,] distance = new int[inputLength + 1, compareLength + 1];

        for (int i = 1; i <= inputLength; i++)
            distance[i, 0] = i;
        for (int j = 1; j <= compareLength; j++)
            distance[0, j] = j;

        for (int i = 1; i <= inputLength; i++)
        {
            for (int j = 1; j <= compareLength; j++)
            {
                int cost = (compareSpan[j - 1] == inputSpan[i - 1]) ? 0 : 1;

                int deletion = distance[i - 1, j] + 1;
                int insertion = distance[i, j - 1] + 1;
                int substitution = distance[i - 1, j - 1] + cost;

                distance[i, j] = IntegerMath.Min(deletion, insertion, substitution);
            }
        }

        return distance[inputLength, compareLength];
    }
}
