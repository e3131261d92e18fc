// Counts the HTTP requests the app has out (from HttpClient's diagnostic events), so the phone waits for their
// answers before it shows the screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AndroidHost
{
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        const string RequestEvent = "System.Net.Http.Request";
        const string ResponseEvent = "System.Net.Http.Response";
        static readonly object gate = new object();
        static bool started;
        static int inFlight;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Start()
        {
            lock (gate)
            {
                if (!started)
                {
                    started = true;
                    DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
                }
            }
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this, name => name == RequestEvent || name == ResponseEvent);
            }
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == RequestEvent)
            {
                Interlocked.Increment(ref inFlight);
            }
            else if (e.Key == ResponseEvent)
            {
                Interlocked.Decrement(ref inFlight);
            }
        }

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }
    }
}
