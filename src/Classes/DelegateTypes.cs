/*
 * Callback signatures for call status changes, received messages with participant name, messaging
 * errors and sent-message contexts.
 */
using System;

namespace BlinkStickStatus.Classes
{
    public delegate void CallStatusChanged(object sender, ConnectionStatusEnum status);
    public delegate void MessageReceived(object sender, string message, string participantName);
    public delegate void MessageError(Exception ex);
    public delegate void MessageSent(MessageContext context);

}
