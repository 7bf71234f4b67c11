/*
 * Authorization attribute that takes a set of scheme flags and turns them into the comma-separated
 * scheme list that ASP.NET Core expects. This lets an endpoint accept ApiKey, Oc6Auth or both.
 */
using Microsoft.AspNetCore.Authorization;
using Veldevo.Library.AspNetCore.Auth.Oc6Auth;
using System.Collections.Generic;

namespace Veldevo.Library.AspNetCore.Auth
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class Oc6AuthorizeAttribute : AuthorizeAttribute
    {
        public Oc6AuthorizeAttribute(Oc6AuthSchemeFlag schemes)
        {
            AuthenticationSchemes = schemes.ToAuthenticationSchemeString();
        }
    }

    internal static class Oc6AuthSchemeFlagExtensions
    {
        /// <summary>
        /// Names are added in a fixed order, ApiKey first. With both flags the result is the two
        /// names joined by a comma, and with neither it is an empty string.
        /// </summary>
        public static string ToAuthenticationSchemeString(this Oc6AuthSchemeFlag flag)
        {
            var schemes = new List<string>();
            if (flag.HasFlag(Oc6AuthSchemeFlag.ApiKey))
            {
                schemes.Add("ApiKey");
            }

            if (flag.HasFlag(Oc6AuthSchemeFlag.Oc6Auth))
            {
                schemes.Add(Oc6AuthConstants.Identity.Scheme);
            }

            return string.Join(",", schemes);
        }
    }
}
