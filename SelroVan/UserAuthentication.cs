/*
 * Implements the login contract by showing a modal UserControl1 for the requested client and
 * turning the results it leaves behind into a bool, a roles string and an error text. The
 * constructor points the global Serilog logger at a daily rolling file in roaming application data
 * that keeps one file. Each public Authenticate method passes its enum member to the private
 * Authenticate. The latest window is kept so that LogoutUser can call into it.
 */
using Serilog;
using System;
using System.Windows;

namespace SelroVan
{
    public class UserAuthentication : IUserAuthentication
    {
        /// <summary>
        /// Holds the window from the latest Authenticate call; while it is null, LogoutUser does
        /// nothing.
        /// </summary>
        UserControl1 Auth0Window;

        public UserAuthentication()
        {
            try
            {
                string loggingLocation = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORVIDEX_Authorization.txt");
                // Log.Logger is static, so each new instance reconfigures logging for the whole
                // process.
                Log.Logger = new LoggerConfiguration()
                          .MinimumLevel.Debug()
                          .WriteTo.File(loggingLocation, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 1)
                          .CreateLogger();
            }
            catch (Exception ex)
            {
                // A logging setup failure is shown but not rethrown, so construction still
                // completes.
                MessageBox.Show("An exception Occurred during authentication when setting up logging please contact support at support@softwarevendor.example, exception: " + ex.Message, "Logging Exception", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Success needs a true dialog result and a results object, and then returns the results'
        /// isLoggedIn flag. Otherwise the method returns false and copies an error description only
        /// when the login result reports an error.
        /// </summary>
        private bool Authenticate(Constants.Clients selectedApp, out string role, out string errorDescription)
        {
            role = string.Empty;
            errorDescription = string.Empty;
            Auth0Window = new UserControl1(selectedApp);

            // Blocks until the window closes; the window's Closing handler derives the dialog
            // result from isLoggedIn.
            var result = Auth0Window.ShowDialog();

            UserAuthenticationResults userAuthResults = Auth0Window.userAuthenticationResults;

            if (result == true && userAuthResults != null)
            {
                role = userAuthResults.userRoles;

                Log.Information("User was successfully logged into the system");
                return userAuthResults.isLoggedIn;
            }

            // This is reached when the dialog result was not true or no results were set; after a
            // constructor failure, for example, errorDescription stays empty.
            if (userAuthResults != null && userAuthResults.loginResults.IsError)
            {
                errorDescription = userAuthResults.loginResults.ErrorDescription;
            }
            
            Log.Information("User was not successfully logged into the system");
            return false;
        }

        public bool AuthenticateFabricationManager(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.Fabrication_Manager, out roles, out errorDescription);
        }

        public bool AuthenticateProWriteS9(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.ProWriteS9, out roles, out errorDescription);
        }

        public bool AuthenticateProWriteD1(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.ProWriteD1, out roles, out errorDescription);
        }

        public bool AuthenticateDesignCalcs(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.DesignCalcs, out roles, out errorDescription);
        }

        public bool AuthenticateFinglow(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.Finglow, out roles, out errorDescription);
        }

        public bool AuthenticatePRGStartPro(out string roles, out string errorDescription)
        {
            return Authenticate(Constants.Clients.PRGStartPro, out roles, out errorDescription);
        }

        public void LogoutUser()
        {
            if (Auth0Window != null)
            {
                Log.Information("Logging user out");
                Auth0Window.Logout_User();
            }
        }
    }
}
