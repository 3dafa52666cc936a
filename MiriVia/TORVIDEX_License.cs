using System;

namespace MiriVia
{
    /// <summary>
    /// Asks the licence server whether MiriVia is licensed; a refusal throws, so no calculation
    /// runs unlicensed.
    /// </summary>
    public class TORVIDEX_License
    {
        public const uint MiriViaFeatureId = 2;

        private static readonly ICEILicense server = new CEILicenseServer();

        public void CheckMiriViaLicense()
        {
            if (!server.IsLicensed(MiriViaFeatureId))
                throw new UnauthorizedAccessException("MiriVia is not licensed.");
        }
    }
}
