/*
 * Declares two argument-free calls that open app settings or location settings.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IAppSettingsManager
    {
        void OpenAppSettings();

        void OpenLocationSettings();
    }
}
