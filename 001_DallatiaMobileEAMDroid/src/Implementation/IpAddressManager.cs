using System.Net;
using Dallatia.Mobile.EAM.Core.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(Dallatia.Mobile.EAM.Droid.Implementation.IpAddressManager))]
namespace Dallatia.Mobile.EAM.Droid.Implementation
{
    /// <summary>
    /// This is used by Web Service Base and is used to provide the Device IP Address to the server
    /// so that in some API calls it can be logged.
    /// </summary>
    public class IpAddressManager : IIpAddressManager
    {
        public string GetIpAddress()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            // Takes the first resolved address, whose order the resolver decides. The ?. only
            // covers a null result; an empty array still throws.
            return Dns.GetHostAddresses(Dns.GetHostName())?[0]?.ToString();
#pragma warning restore CS0618 // Type or member is obsolete
        }
    }
}
