/*
 * Names shared by the Oc6Auth scheme's registration and the attributes that ask for it.
 */
namespace Veldevo.Library.AspNetCore.Auth.Oc6Auth
{
    public static class Oc6AuthConstants
    {
        public static class Identity
        {
            public const string Scheme = "Oc6Auth";
        }
    }
}
