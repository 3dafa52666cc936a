/*
 * Holds the fixed settings the login window reads: the client applications, one development and
 * one production identity domain with a client ID for each application, the session file path
 * under the user's temp folder, and the registry path and value name that store that file's hash.
 */
using System.IO;

namespace SelroVan
{
    public static class Constants
    {
        public enum Clients
        {
            Fabrication_Manager,
            ProWriteS9,
            ProWriteD1,
            DesignCalcs,
            PRGStartPro,
            Finglow
        }

        public static readonly string DevDomainID = "dev-tenant.auth0.example";
        public static readonly string DevFMClientID = "#DEV_FMCLIENTID#";
        public static readonly string DevPWClientID = "#DEV_PWCLIENTID#";
        public static readonly string DevDCClientID = "#DEV_DCCLIENTID#";
        public static readonly string DevPRGStartProClientID = "#DEV_PRGSTARTPROCLIENTID#";
        public static readonly string DevFGClientID = "#DEV_FGCLIENTID#";

        public static readonly string ProdDomainID = "prod-tenant.auth0.example";
        public static readonly string ProdFMClientID = "#FMCLIENTID#";
        public static readonly string ProdPWClientID = "#PWCLIENTID#";
        public static readonly string ProdDCClientID = "#DCCLIENTID#";
        public static readonly string ProdPRGStartProClientID = "#PRGSTARTPROCLIENTID#";
        public static readonly string ProdFGClientID = "#FGCLIENTID#";

        /// <summary>
        /// One file is shared by all clients, while its hash is kept under each client's own
        /// subkey.
        /// </summary>
        public static readonly string SessionInfoFile = Path.Combine(Path.GetTempPath(), "TORVIDEX\\user_session_info.json");
        /// <summary>
        /// Each UserControl1 constructor sets it to RegistryRoot plus the client's subkey name, so
        /// every client keeps one subkey however many windows a process opens.
        /// </summary>
        public static string ApplicationKey = @"SOFTWARE\Computer Engineering, Inc.\";
        /// <summary>
        /// Field initializers run in textual order, so this keeps the unmodified base path, which
        /// the constructors restore before appending a client subkey.
        /// </summary>
        public static readonly string RegistryRoot = ApplicationKey;
        public static readonly string SessionInfoKeyName = "SessionInfoHash";
    }
}
