/*
 * Supported cultures. Each name is a language and a region of two letters each, which
 * CultureCodeExtensions turns into a tag such as "Da-Dk".
 */
namespace Veldevo.Library.Localization
{
    public enum CultureCode
    {
        DaDk,
        EnUs
    }
}
