/*
 * Login contract with one method per client application, each returning success and passing back
 * the user's roles and any error text, plus a logout for the current session.
 */
namespace SelroVan
{
    public interface IUserAuthentication
    {
        bool AuthenticateFabricationManager(out string roles, out string errorDescription);
        bool AuthenticateProWriteS9(out string roles, out string errorDescription);
        bool AuthenticateProWriteD1(out string roles, out string errorDescription);
        bool AuthenticateDesignCalcs(out string roles, out string errorDescription);
        bool AuthenticatePRGStartPro(out string roles, out string errorDescription);
        bool AuthenticateFinglow(out string roles, out string errorDescription);
        void LogoutUser();
    }
}
