using System;
using Xamarin.Forms;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Runs the callback every interval on the main thread from Start until Stop; a stopped timer
    /// does not start again.
    /// </summary>
    public class CancellableTimer
    {
        readonly TimeSpan interval;
        readonly Action callback;
        bool stopped;

        public CancellableTimer(TimeSpan interval, Action callback)
        {
            this.interval = interval;
            this.callback = callback;
        }

        public void Start()
        {
            Device.StartTimer(interval, () =>
            {
                if (stopped)
                {
                    return false;
                }
                callback();
                return true;
            });
        }

        public void Stop()
        {
            stopped = true;
        }
    }
}
