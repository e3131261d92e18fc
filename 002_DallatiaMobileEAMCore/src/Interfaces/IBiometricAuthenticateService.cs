/*
 * Declares two interfaces. One names the biometric type, authenticates asynchronously to a bool
 * and reports whether fingerprint is enabled; the other exposes RegisterOrAuthenticate and
 * CheckSDKGreater29.
 */
using System.Threading.Tasks;

namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IBiometricAuthenticateService
    {
        string GetAuthenticationType();

        Task<bool> AuthenticateUserIDWithTouchID();

        bool fingerprintEnabled();
    }

    public interface IBiometricPieAuthenticate
    {
        void RegisterOrAuthenticate();

        bool CheckSDKGreater29();
    }
}
