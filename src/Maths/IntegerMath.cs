/*
 * Gives the smallest of three integers through two nested Math.Min calls.
 */
namespace Veldevo.Library.Maths;

public static class IntegerMath
{
    public static int Min(int first, int second, int third)
    {
        return Math.Min(first, Math.Min(second, third));
    }
}
