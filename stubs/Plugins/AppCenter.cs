// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes:
// Start records the call and sends nothing; no AppCenter service can be reached from here.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    // Named by App.OnStart as a service to start; it tracks nothing.
    public static class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    // Named by App.OnStart as a service to start; it reports nothing.
    public static class Crashes
    {
    }
}
