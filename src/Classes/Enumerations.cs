using System;

namespace BlinkStickStatus.Classes
{
    #region Enumerations

    /// <summary>
    /// Defines the color of the notification.
    /// </summary>
    public enum ColorPresetEnum
    {
        Red,
        Green,
        Blue,
        Yellow,
        Orange,
        Custom
    }

    /// <summary>
    /// Defines the speed of the notification.
    /// </summary>
    public enum SpeedPresetEnum
    {
        Slow = 0,
        Medium = 1,
        Fast = 2
    }

    /// <summary>
    /// Defines the notification type.
    /// </summary>
    public enum TypePresetEnum
    {
        Blink = 0,
        Pulse = 1,
        Flash = 2,
        Morph = 3
    }

    /// <summary>
    /// Defines all the notification states
    /// </summary>
    public enum NotificationStateEnum
    {
        /// <summary>
        /// These values must stay contiguous from 0, because TestForm casts the combo box index
        /// straight to this enum. Renaming a member also changes the text shown in that list.
        /// </summary>
        Available = 0,
        AvailableIdle = 1,
        Busy = 2,
        DoNotDisturb = 3,
        BeRightBack = 4,
        OffWork = 5,
        Away = 6,
        IncommingCall = 7,
        IncommingIM = 8,
        OnCall = 9,
        Offline = 10
    }

    public enum LogLevelEnum
    {
        Off = 0x0,
        Light = 0x1,
        Full = 0x2
    }

    public enum ConnectionStatusEnum
    {
        Incomming,
        Outgoing,
        Connected,
        Disconnected
    }

    public enum MessageDirection
    {
        Incoming,
        Outgoing
    }

    /// <summary>
    /// Each member is a separate bit, so keys combine. For example, Control | Shift is 6.
    /// </summary>
    [Flags]
    public enum ModifierKeys : uint
    {
        Alt = 1,
        Control = 2,
        Shift = 4,
        Win = 8
    }

    #endregion

}
