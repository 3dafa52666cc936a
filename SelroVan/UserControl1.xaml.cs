/*
 * Runs one login in a WPF window through the Auth0 OIDC client and records the outcome for the
 * caller. The constructor reads two environment variables, picks the dev or prod domain and the
 * client ID, and points the shared registry key at the client's subkey. The Loaded event then
 * starts the async login. Before login, a session file is checked against a registry hash and its
 * timeout, and logout runs on a mismatch or an expiry. After login, roles are joined, and a
 * session timeout claim decides whether the session file and hash are written, kept or removed.
 * Closing maps the outcome to the dialog result.
 */
using IdentityModel.OidcClient;
using Auth0.OidcClient;
using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using Newtonsoft.Json;
using IdentityModel;
using System.Collections.Generic;
using Microsoft.Win32;
using System.IO;
using Serilog;

namespace SelroVan
{
    public partial class UserControl1 : Window
    {
        /// <summary>
        /// Stays null if the constructor throws before building the client; Logout_User checks for
        /// this.
        /// </summary>
        Auth0Client client;
        Auth0ClientOptions clientOptions = new Auth0ClientOptions();
        /// <summary>
        /// Stays null when login never ran or threw, and the Closing handler and the caller both
        /// treat that as failure.
        /// </summary>
        public UserAuthenticationResults userAuthenticationResults { get; private set; }
        /// <summary>
        /// Set only from a session file that passed the hash check; a null value later makes a
        /// fresh session record be written.
        /// </summary>
        userSessionInfo sessionInfo;
        /// <summary>
        /// These hold raw environment values, which are null when a variable is unset.
        /// </summary>
        string envDevValue;
        string envCloudValue;

        //Have to create a method to get the Window object from the WPF thread because when we create this class outside of the WPF thread the browser does not work 
        private Window GetAuth0Window()
        {
            return this.auth0Window;
        }

        /// <summary>
        /// Picks the dev tenant only when TORVIDEX_DEVELOPMENT equals "true" ignoring case; any
        /// other value or an unset variable selects prod.
        /// </summary>
        public UserControl1(Constants.Clients requestedClient)
        {
            InitializeComponent();

            try
            {
                ParseEnvVariables();

                string domain = string.Empty;
                string fmClientId = string.Empty;
                string pwClientId = string.Empty;
                string dcClientId = string.Empty;
                string prgStartProClientId = string.Empty;
                string finglowClientId = string.Empty;

                if (envDevValue != null && envDevValue.ToLower().Equals("true"))
                {
                    domain = Constants.DevDomainID;
                    fmClientId = Constants.DevFMClientID;
                    pwClientId = Constants.DevPWClientID;
                    dcClientId = Constants.DevDCClientID;
                    prgStartProClientId = Constants.DevPRGStartProClientID;
                    finglowClientId = Constants.DevFGClientID;
                }
                else
                {
                    domain = Constants.ProdDomainID;
                    fmClientId = Constants.ProdFMClientID;
                    pwClientId = Constants.ProdPWClientID;
                    dcClientId = Constants.ProdDCClientID;
                    prgStartProClientId = Constants.ProdPRGStartProClientID;
                    finglowClientId = Constants.ProdFGClientID;
                }

                string clientId = string.Empty;
                // Without this reset, a second window would append its name to the previous
                // suffix, for example FabricationManager followed by PRG.
                Constants.ApplicationKey = Constants.RegistryRoot;

                switch (requestedClient)
                {
                    case Constants.Clients.Fabrication_Manager:
                        clientId = fmClientId;
                        Constants.ApplicationKey += "FabricationManager";
                        break;
                    case Constants.Clients.ProWriteS9:
                        clientId = pwClientId;
                        Constants.ApplicationKey += "ProWrite S9";
                        break;
                    // ProWriteD1 shares the ProWrite client ID with ProWriteS9 but writes to its
                    // own registry subkey.
                    case Constants.Clients.ProWriteD1:
                        clientId = pwClientId;
                        Constants.ApplicationKey += "ProWrite D1";
                        break;
                    case Constants.Clients.DesignCalcs:
                        clientId = dcClientId;
                        Constants.ApplicationKey += "DesignCalc";
                        break;
                    case Constants.Clients.PRGStartPro:
                        clientId = prgStartProClientId;
                        Constants.ApplicationKey += "PRG";
                        break;
                    case Constants.Clients.Finglow:
                        clientId = finglowClientId;
                        Constants.ApplicationKey += "Finglow";
                        break;
                    // This is reached only for a value that is not a named member, such as a cast
                    // integer; clientId then stays empty.
                    default:
                        Log.Error("An unsupported client is requesting authorization, client: " + requestedClient.ToString());
                        this.Close();
                        break;
                }


                clientOptions.Domain = domain;
                clientOptions.ClientId = clientId;
                // Passes the method rather than the window, so the window is looked up only when
                // the login page is shown.
                clientOptions.Browser = new WebBrowserBrowser(GetAuth0Window, false);

                this.client = new Auth0Client(clientOptions);

                clientOptions.PostLogoutRedirectUri = clientOptions.RedirectUri;
                              
            }
            catch (Exception ex)
            {
                Log.Error("An unexpected error occured attempting to start user authentication, error message: " + ex.Message);
                MessageBox.Show("An unexpected error occured attempting to start user authentication. Please contact support at support@softwarevendor.example", "Authentication Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                // A dialog result can be set only once the window is shown as a dialog, so it is
                // set from the dispatcher, which runs it after ShowDialog has begun.
                this.Dispatcher.BeginInvoke(new Action(() => this.DialogResult = false));
            }
        }

        /// <summary>
        /// Because this is async void and cannot be awaited, it reports back only by setting
        /// userAuthenticationResults and closing the window. Closing then sets the dialog result.
        /// </summary>
        private async void PerformAuthentication()
        {
            LoginResult loginResult = null;
            try
            {
                //Check to see if there is a session file present
                if (File.Exists(Constants.SessionInfoFile))
                {
                    var sessionFileValue = File.ReadAllText(Constants.SessionInfoFile);

                    // The hash covers the exact file text, so any change to the JSON, even in
                    // whitespace, produces a mismatch and forces a logout.
                    string receivedHash = sessionFileValue.ToSha256();
                    // The hash is read from the current client's subkey; a missing subkey or value
                    // returns null and counts as a mismatch.
                    string currentHash = GetValueFromRegistry(Constants.ApplicationKey, Constants.SessionInfoKeyName);

                    if (currentHash == null || receivedHash != currentHash)
                    {
                        //if there is a session file but there is no matching hash in the registry we know something untrustworthy is happening 
                        await this.client.LogoutAsync();
                    }
                    else
                    {
                        sessionInfo = JsonConvert.DeserializeObject<userSessionInfo>(sessionFileValue);

                        //Check to see if the user's session has expired and we should log them out
                        if ((DateTime.Now - sessionInfo.initialLoginDate).TotalMinutes > sessionInfo.timeoutMinutes)
                        {
                            await this.client.LogoutAsync();
                        }
                    }
                }

                //Log user in
                loginResult = await Get_Login_Result();
 
                // Login fails on an error result or on a user that is missing or not
                // authenticated. Roles are then null and the raw login result is kept so the
                // caller can read its error description.
                if (loginResult.IsError || loginResult.User == null || loginResult.User.Identity == null || !loginResult.User.Identity.IsAuthenticated)
                {
                    if (loginResult.IsError)
                    {
                        Log.Error("Login result returned an error, login error: " + loginResult.Error);
                    }
                    else
                    {
                        Log.Error("User could not be successfully logged in.");
                    }
                    userAuthenticationResults = new UserAuthenticationResults(null, false, loginResult);
                }
                else //We logged the user in successfully so we look at the users roles
                {
                    var joinedRoles = string.Empty;
                    // Matching claim values are joined in order; for example, "admin" and "viewer"
                    // become "admin,viewer", and no matches leave an empty string.
                    var rolesValue = loginResult.User.Claims.Where(x => x.Type == "https://tormerio.com/roles");

                    if (rolesValue != null)
                    {
                        foreach (var roleValue in rolesValue)
                        {
                            if (string.IsNullOrEmpty(joinedRoles) || string.IsNullOrWhiteSpace(joinedRoles))
                            {
                                joinedRoles += roleValue.Value;
                            }
                            else
                            {
                                joinedRoles += ("," + roleValue.Value);
                            }
                        }
                    }
                    else
                    {
                        Log.Error("No roles found for this user");
                        this.DialogResult = false;
                    }

                    // If this claim is present, the session file and hash are kept or written; if
                    // it is absent, both are removed.
                    var sessionTimeoutValue = loginResult.User.Claims.Where(x => x.Type == "https://tormerio.com/session_timeout");

                    if (sessionTimeoutValue != null && sessionTimeoutValue.Count() > 0)
                    {
                        // Only the first sid value and the first timeout value are used.
                        var sessionIdValue = loginResult.User.Claims.Where(x => x.Type == "sid");

                        if (File.Exists(Constants.SessionInfoFile) && sessionInfo != null)
                        {
                            // A verified session with the same sid is left untouched, so its
                            // original login time keeps counting toward the timeout; a different
                            // sid starts a new record.
                            if (sessionInfo.sessionId != sessionIdValue.FirstOrDefault().Value)
                            {
                                // Convert.ToInt32 throws for a non-numeric timeout claim, which
                                // ends in the catch block and fails the login.
                                sessionInfo = new userSessionInfo(sessionIdValue.FirstOrDefault().Value, DateTime.Now, Convert.ToInt32(sessionTimeoutValue.FirstOrDefault().Value));
                                string sessionInfoWrite = JsonConvert.SerializeObject(sessionInfo);
                                File.WriteAllText(Constants.SessionInfoFile, sessionInfoWrite);
                                // The hash is taken from the same string that was just written, so
                                // the next check matches unless the file changes.
                                SetValueToRegistry(Constants.ApplicationKey, Constants.SessionInfoKeyName, sessionInfoWrite.ToSha256());
                            }
                        }
                        else
                        {
                            // Reached when no file existed or the file failed the hash check,
                            // which leaves sessionInfo null; any old file and hash are replaced.
                            sessionInfo = new userSessionInfo(sessionIdValue.FirstOrDefault().Value, DateTime.Now, Convert.ToInt32(sessionTimeoutValue.FirstOrDefault().Value));
                            string sessionInfoWrite = JsonConvert.SerializeObject(sessionInfo);
                            // Needed because the TORVIDEX folder under temp may not exist yet.
                            Directory.CreateDirectory(Path.GetDirectoryName(Constants.SessionInfoFile));
                            File.WriteAllText(Constants.SessionInfoFile, sessionInfoWrite);
                            SetValueToRegistry(Constants.ApplicationKey, Constants.SessionInfoKeyName, sessionInfoWrite.ToSha256());
                        }
                    }
                    else
                    {
                        // The registry value is removed only when a file was found to delete.
                        if (File.Exists(Constants.SessionInfoFile))
                        {
                            File.Delete(Constants.SessionInfoFile);
                            DeleteValueFromRegistry(Constants.ApplicationKey, Constants.SessionInfoKeyName);
                        }
                    }

                    // The login counts as successful even when the roles string is empty.
                    userAuthenticationResults = new UserAuthenticationResults(joinedRoles, true, loginResult);
                }
                this.Close();
            }
            catch (Exception ex)
            {
                // Covers exceptions from logout, file, registry, claim parsing or login. The
                // dialog result is forced to false whatever results were set so far.
                Log.Error("An unexpected error occured during user authentication, error message: " + ex.Message);
                MessageBox.Show("An unexpected error occured during user authentication. Please contact support at support@softwarevendor.example, exception: " + ex.Message, "Authentication Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                this.DialogResult = false;          
                this.Close();
            }
        }

        /// <summary>
        /// Returns null when either the subkey or the value is missing.
        /// </summary>
        private string GetValueFromRegistry(string subKey, string keyName)
        {
            string value;
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (key == null)
            {
                value = null;
            }
            else
            {
                value = key.GetValue(keyName)?.ToString();
            }
            key?.Close();
            return value;
        }

        /// <summary>
        /// Creates the subkey under HKEY_CURRENT_USER when it is missing, so a client's first login
        /// needs no prior setup.
        /// </summary>
        private void SetValueToRegistry(string subKey, string keyName, string keyValue)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (key == null)
            {
                key = Registry.CurrentUser.CreateSubKey(subKey, true);
            }
            key.SetValue(keyName, keyValue);
            key.Close();
        }

        /// <summary>
        /// Does nothing when the subkey is missing, and the false argument keeps DeleteValue from
        /// throwing when the value is missing.
        /// </summary>
        private void DeleteValueFromRegistry(string subKey, string keyName)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(subKey, true);
            if (key != null)
            {
                key.DeleteValue(keyName, false);
                key.Close();
            }
        }

        private async Task<LoginResult> Get_Login_Result()
        {
            LoginResult loginResult;
            // The extra "connection" parameter is sent only when TORVIDEXCloud is "true" and
            // TORVIDEX_DEVELOPMENT is explicitly "false"; an unset dev variable skips it.
            if (envCloudValue != null && envCloudValue.ToLower().Equals("true") && envDevValue != null && envDevValue.ToLower().Equals("false"))
            {
                var extraParameters = new Dictionary<string, string>() { { "connection", "Cloud" } };
                loginResult = await this.client.LoginAsync(extraParameters);
            }
            else
            {
                loginResult = await this.client.LoginAsync();
            }
            return loginResult;
        }

        /// <summary>
        /// These are read once per window in the constructor, so changes to the variables apply
        /// only to windows created later.
        /// </summary>
        private void ParseEnvVariables()
        {
            envDevValue = Environment.GetEnvironmentVariable("TORVIDEX_DEVELOPMENT");
            envCloudValue = Environment.GetEnvironmentVariable("TORVIDEXCloud");
        }

        //This method will log the user out of authentication
        public async void Logout_User()
        {
            // A null client means the constructor threw before building it, so the window is just
            // closed. Because this method is async void, LogoutUser returns before the logout
            // finishes.
            if (this.client != null)
            {
                await this.client.LogoutAsync();
            }
            else
            {
                Log.Error("A call to log the user out prior to logging in occurred");
                this.Close();
            }
        }

        #region VS Events

        private void Auth0Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The call is not awaited, so the window stays open until PerformAuthentication calls
            // Close.
            PerformAuthentication();
        }

        private void Auth0Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This runs on every close, and the value set here is what ShowDialog returns to
            // Authenticate.
            if (this.userAuthenticationResults != null && this.userAuthenticationResults.isLoggedIn)
                this.DialogResult = true;
            else
                this.DialogResult = false;
        }

        #endregion VS Events
    }
}
