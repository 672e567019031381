/*
 * Event arguments for a notification state transition, holding the previous and new values as
 * public fields filled by the constructor.
 */
using System;

namespace BlinkStickStatus.Classes
{
    public class NotificationStateChangedEventArgs:EventArgs
    {
        public NotificationStateEnum OldState;
        public NotificationStateEnum NewState;

        public NotificationStateChangedEventArgs(NotificationStateEnum oldState, NotificationStateEnum newState)
        {
            OldState = oldState;
            NewState = newState;
        }
    }
}
