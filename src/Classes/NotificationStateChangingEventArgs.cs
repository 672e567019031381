using System;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Asks the handlers whether a new state may be shown. A handler refuses it by setting Allow
    /// to false; the state then stays as it was and NotificationStateChanged is not raised.
    /// </summary>
    public class NotificationStateChangingEventArgs : EventArgs
    {
        /// <summary>
        /// The state about to be shown.
        /// </summary>
        public NotificationStateEnum NewState { get; private set; }

        /// <summary>
        /// Whether the change goes ahead. It starts true.
        /// </summary>
        public bool Allow { get; set; }

        public NotificationStateChangingEventArgs(NotificationStateEnum newState)
        {
            this.NewState = newState;
            this.Allow = true;
        }
    }
}
