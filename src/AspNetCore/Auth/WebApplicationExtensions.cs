/*
 * Maps GET /validate-auth behind the chosen authentication schemes. An authenticated caller gets
 * 200 with a small identity record, and anyone else gets 401. The schemes come from the same flag
 * conversion the attribute uses, passed in through a private IAuthorizeData.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System.Security.Claims;
using System.Security.Principal;

namespace Veldevo.Library.AspNetCore.Auth
{
    public static class WebApplicationExtensions
    {
        private static IResult ValidateLogin(HttpContext context)
        {
            var identity = context.User.Identity;
            // This also rejects an identity that exists but is not authenticated, besides what the
            // authorization requirement already blocks.
            if (identity is not null && identity.IsAuthenticated)
            {
                return Results.Ok(new IdentityDto(
                    IsAuthenticated: identity.IsAuthenticated,
                    AuthenticationType: identity.AuthenticationType,
                    Name: identity.Name
                ));
            }

            return Results.Unauthorized();
        }

        public static WebApplication UseValidateLoginEndpoint(this WebApplication application, Oc6AuthSchemeFlag schemes)
        {
            application
                .MapGet(
                    "/validate-auth",
                    ValidateLogin
                )
                .WithDescription("Validates if the current user is authenticated.")
                .Produces<IdentityDto>(StatusCodes.Status200OK)
                .Produces(StatusCodes.Status200OK)
                .Produces(StatusCodes.Status401Unauthorized)
                .RequireAuthorization(new AuthorizeData(schemes));
            return application;
        }

        /// <summary>
        /// A positional record implementing IIdentity, so the three identity values become both the
        /// interface members and the JSON response body.
        /// </summary>
        public record IdentityDto(
            bool IsAuthenticated,
            string AuthenticationType,
            string Name
        )
        : IIdentity;

        private class AuthorizeData : IAuthorizeData
        {
            private readonly Oc6AuthSchemeFlag schemes;

            public AuthorizeData(Oc6AuthSchemeFlag schemes)
            {
                this.schemes = schemes;
            }

            /// <summary>
            /// No policy and no roles are required, so only the scheme list limits who may call the
            /// endpoint.
            /// </summary>
            public string Policy { get => null; set => throw new NotImplementedException(); }
            public string Roles { get => null; set => throw new NotImplementedException(); }
            /// <summary>
            /// Computed from the stored flags on every read, so it always matches the constructor
            /// argument.
            /// </summary>
            public string AuthenticationSchemes { get => schemes.ToAuthenticationSchemeString(); set => throw new NotImplementedException(); }
        }
    }
}
