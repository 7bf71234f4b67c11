/*
 * The authentication schemes an endpoint accepts, combinable as flags.
 */
namespace Veldevo.Library.AspNetCore.Auth
{
    [Flags]
    public enum Oc6AuthSchemeFlag
    {
        ApiKey = 1,
        Oc6Auth = 2
    }
}
