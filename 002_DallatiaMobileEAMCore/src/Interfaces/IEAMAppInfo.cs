/*
 * Returns the build and version numbers as strings, not parsed numbers.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IEAMAppInfo
    {
        string GetBuildNumber();

        string GetVersionNumber();
    }
}
