// Stand-in for the sign-in service client (Auth0Client, Auth0ClientOptions and WebBrowserBrowser
// of the package behind namespace Auth0.OidcClient), which is outside code that can't be had here.
// LoginAsync signs in the local user described by the JSON file that the environment variable
// SELROVAN_SIGNIN_FILE names, e.g. {"roles":["Admin","Viewer"],"session_timeout":30}
// (session_timeout may be left out); with no such file it answers with an error result. As the real
// service does, it always issues a session id ("sid"): the first sign-in starts a session with a new
// id, later ones answer with the same id until LogoutAsync ends the session. The session is kept in
// the file of the user file's name and ".session", so it outlasts the client and the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using IdentityModel.OidcClient;
using IdentityModel.OidcClient.Browser;
using Newtonsoft.Json.Linq;

namespace Auth0.OidcClient
{
    public class Auth0ClientOptions
    {
        public string Domain { get; set; }
        public string ClientId { get; set; }
        public IBrowser Browser { get; set; }
        public string RedirectUri { get; set; }
        public string PostLogoutRedirectUri { get; set; }
    }

    public class Auth0Client
    {
        public const string SignInFileVariable = "SELROVAN_SIGNIN_FILE";

        private readonly Auth0ClientOptions options;

        public Auth0Client(Auth0ClientOptions options)
        {
            this.options = options;
            options.RedirectUri ??= "https://" + options.Domain + "/callback";
        }

        public Task<LoginResult> LoginAsync(object extraParameters = null)
        {
            string path = Environment.GetEnvironmentVariable(SignInFileVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return Task.FromResult(new LoginResult("login_required", "No local user: set " + SignInFileVariable + " to a user settings file."));

            JObject settings = JObject.Parse(File.ReadAllText(path));
            var claims = new List<Claim>();
            foreach (JToken role in (JArray)settings["roles"] ?? new JArray())
                claims.Add(new Claim("https://tormerio.com/roles", (string)role));
            if (settings["session_timeout"] != null)
                claims.Add(new Claim("https://tormerio.com/session_timeout", (string)settings["session_timeout"]));
            if (!File.Exists(path + ".session"))
                File.WriteAllText(path + ".session", Guid.NewGuid().ToString("N"));
            claims.Add(new Claim("sid", File.ReadAllText(path + ".session")));

            var result = new LoginResult();
            // LoginResult.User has an internal setter; the sign-in service sets it from its own assembly.
            typeof(LoginResult).GetProperty(nameof(LoginResult.User)).SetValue(result, new ClaimsPrincipal(new ClaimsIdentity(claims, "local")));
            return Task.FromResult(result);
        }

        public Task LogoutAsync()
        {
            string path = Environment.GetEnvironmentVariable(SignInFileVariable);
            if (!string.IsNullOrEmpty(path) && File.Exists(path + ".session"))
                File.Delete(path + ".session");
            return Task.CompletedTask;
        }
    }

    /// <summary>The browser that SelroVan hands the client; the stand-in signs in without one, so it is never asked to show a page.</summary>
    public class WebBrowserBrowser : IBrowser
    {
        public WebBrowserBrowser(Func<Window> windowFactory, bool shouldCloseWindow = true)
        {
        }

        public Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default) => throw new NotSupportedException();
    }
}
