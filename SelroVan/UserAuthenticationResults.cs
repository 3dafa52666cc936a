/*
 * Immutable outcome of one login attempt handed from the window to UserAuthentication:
 * comma-joined roles, which are null on failure, the success flag and the raw login result.
 */
using IdentityModel.OidcClient;

namespace SelroVan
{
    public class UserAuthenticationResults
    {
        public string userRoles { get; private set; }

        public bool isLoggedIn { get; private set; }

        public LoginResult loginResults { get; private set; }

        public UserAuthenticationResults(string userRoles, bool isLoggedIn, LoginResult loginResults)
        {
            this.userRoles = userRoles;
            this.isLoggedIn = isLoggedIn;
            this.loginResults = loginResults;
        }
    }
}
