/*
 * Checks that DaDk gives the tag Da-Dk and a CultureInfo named da-DK.
 */
using Veldevo.Library.Localization;

namespace Veldevo.Library.Tests;

public class LocalizationTests
{
    [Fact]
    public void CultureCodeGivesItsTagAndCulture()
    {
        Assert.Equal("Da-Dk", CultureCode.DaDk.ToCultureString());
        Assert.Equal("da-DK", CultureCode.DaDk.ToCultureInfo().Name);
    }
}
