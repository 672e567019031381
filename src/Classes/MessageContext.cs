namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// What the MessageSent delegate is given about a sent message.
    /// </summary>
    public class MessageContext
    {
    }
}
