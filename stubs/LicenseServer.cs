// Stand-in for the licence server (the COM server behind MiriVia.ICEILicense), which is outside
// code that can't be had here. It always refuses.
namespace MiriVia
{
    internal class CEILicenseServer : ICEILicense
    {
        public bool IsLicensed(uint AFeatureID) => false;
    }
}
