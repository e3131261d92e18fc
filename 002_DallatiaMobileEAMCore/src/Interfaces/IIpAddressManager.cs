/*
 * Declares one method, GetIpAddress, returning an address as a string.
 */
namespace Dallatia.Mobile.EAM.Core.Interfaces
{
    public interface IIpAddressManager
    {
        string GetIpAddress();
    }
}
