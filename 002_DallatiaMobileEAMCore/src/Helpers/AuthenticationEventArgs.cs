using System;

namespace Dallatia.Mobile.EAM.Core.Helpers
{
    /// <summary>
    /// Outcome of the product authentication popup. NextAction is "" when no follow-up was
    /// chosen, never null.
    /// </summary>
    public class AuthenticationEventArgs : EventArgs
    {
        public AuthenticationEventArgs(bool authenticationCompleted, bool authenticationResult, string eventId, string nextAction)
        {
            AuthenticationComepleted = authenticationCompleted;
            AuthenticationResult = authenticationResult;
            EventId = eventId;
            NextAction = nextAction;
        }

        public bool AuthenticationComepleted { get; }
        public bool AuthenticationResult { get; }
        public string EventId { get; }
        public string NextAction { get; }
    }
}
