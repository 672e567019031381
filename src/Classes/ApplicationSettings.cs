using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// All the user's settings. A new object holds the defaults.
    /// </summary>
    public class ApplicationSettings : GenericFileStorage
    {
        /// <summary>
        /// True when Load found no settings file yet.
        /// </summary>
        [JsonIgnore]
        public bool FirstTimeLoad { get; private set; }

        public ApplicationModeEnum ApplicationMode { get; set; }

        /// <summary>
        /// Minutes without input before the status changes to Away.
        /// </summary>
        public int AutoAwayMinutes { get; set; }

        public BlinkStickSettings BlinkStick { get; set; }

        public LogLevelEnum LogLevel { get; set; }

        public LyncSettings Lync { get; set; }

        /// <summary>
        /// How each state shows on the BlinkStick.
        /// </summary>
        public Dictionary<NotificationStateEnum, NotificationSettings> Notifications { get; set; }

        public PopupSettings Popup { get; set; }

        public bool StartWithWindows { get; set; }

        protected override string DefaultFileName
        {
            get { return "settings.json"; }
        }

        public ApplicationSettings()
        {
            this.ApplicationMode = ApplicationModeEnum.Manual;
            this.AutoAwayMinutes = 15;
            this.BlinkStick = new BlinkStickSettings();
            this.LogLevel = LogLevelEnum.Off;
            this.Lync = new LyncSettings();
            this.Popup = new PopupSettings();
            this.StartWithWindows = false;

            // AvailableIdle has no selector of its own, but Lync reports it, so it has an entry
            // too, like Away.
            this.Notifications = new Dictionary<NotificationStateEnum, NotificationSettings>
            {
                { NotificationStateEnum.Available, new NotificationSettings(true, ColorPresetEnum.Green, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.AvailableIdle, new NotificationSettings(true, ColorPresetEnum.Yellow, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.Busy, new NotificationSettings(true, ColorPresetEnum.Red, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.DoNotDisturb, new NotificationSettings(true, ColorPresetEnum.Red, TypePresetEnum.Pulse, SpeedPresetEnum.Slow) },
                { NotificationStateEnum.BeRightBack, new NotificationSettings(true, ColorPresetEnum.Yellow, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.OffWork, new NotificationSettings(true, ColorPresetEnum.Orange, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.Away, new NotificationSettings(true, ColorPresetEnum.Yellow, TypePresetEnum.Morph, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.IncommingCall, new NotificationSettings(true, ColorPresetEnum.Blue, TypePresetEnum.Flash, SpeedPresetEnum.Fast) },
                { NotificationStateEnum.IncommingIM, new NotificationSettings(true, ColorPresetEnum.Blue, TypePresetEnum.Blink, SpeedPresetEnum.Medium) },
                { NotificationStateEnum.OnCall, new NotificationSettings(true, ColorPresetEnum.Red, TypePresetEnum.Pulse, SpeedPresetEnum.Slow) },
                { NotificationStateEnum.Offline, new NotificationSettings(true, ColorPresetEnum.Custom, TypePresetEnum.Morph, SpeedPresetEnum.Medium) { CustomColor = Color.Black } }
            };
        }

        /// <summary>
        /// Loads the settings from the default file; FirstTimeLoad tells when there was none.
        /// </summary>
        public void Load()
        {
            this.FirstTimeLoad = !this.LoadDefault();
        }

        /// <summary>
        /// Loads the settings from a file. Throws when the file can't be read.
        /// </summary>
        public void Load(string path)
        {
            this.LoadFromFile(path);
        }
    }

    /// <summary>
    /// Which BlinkStick is used and how.
    /// </summary>
    public class BlinkStickSettings
    {
        /// <summary>
        /// The device's serial; empty means the first one found.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// LEDs set in Multi-LED mode.
        /// </summary>
        public int NumberOfLeds { get; set; }

        /// <summary>
        /// Channel used in Multi-LED mode: 0, 1 and 2 stand for R, G and B.
        /// </summary>
        public int Channel { get; set; }

        /// <summary>
        /// Brightness in percent.
        /// </summary>
        public int Brightness { get; set; }

        public BlinkStickSettings()
        {
            this.SerialNumber = "";
            this.NumberOfLeds = 8;
            this.Channel = 0;
            this.Brightness = 100;
        }
    }

    /// <summary>
    /// Settings of the Lync integration.
    /// </summary>
    public class LyncSettings
    {
        /// <summary>
        /// Show incoming calls and messages only while the PC is locked.
        /// </summary>
        public bool CallAndIMNotificationsWhenLocked { get; set; }
    }

    /// <summary>
    /// Settings of the status popup and its global hotkey.
    /// </summary>
    public class PopupSettings
    {
        public bool Enabled { get; set; }

        public ModifierKeys Modifier { get; set; }

        public Keys Key { get; set; }

        public PopupSettings()
        {
            this.Enabled = true;
            this.Modifier = ModifierKeys.Control | ModifierKeys.Alt;
            this.Key = Keys.S;
        }
    }
}
