using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using BlinkStickDotNet;
using log4net;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Drives the BlinkStick: finds the device, notices it coming and going, and plays the
    /// current notification state's colour and pattern on it until the state changes.
    /// </summary>
    public class NotificationManager
    {
        private static readonly ILog log = LogManager.GetLogger("NotificationManager");

        /// <summary>
        /// How often the pattern is drawn, in milliseconds.
        /// </summary>
        private const int FrameInterval = 50;

        /// <summary>
        /// How often the devices are looked for, in milliseconds.
        /// </summary>
        private const int DeviceCheckInterval = 1000;

        private readonly object sync = new object();
        private Thread thread;
        private volatile bool running;

        private NotificationStateEnum notificationState = NotificationStateEnum.Offline;
        private DateTime stateStarted = DateTime.Now;
        private bool idle;
        private NotificationStateEnum stateBeforeIdle;
        private bool suspended;
        private int deviceMode;
        private byte channel;
        private int numberOfLeds;
        private Color lastColor = Color.Empty;

        public MainForm MainForm { get; set; }

        public ApplicationSettings Settings { get; set; }

        /// <summary>
        /// The device in use, null when none is connected.
        /// </summary>
        public BlinkStick Led { get; private set; }

        public bool Connected
        {
            get { return this.Led != null; }
        }

        /// <summary>
        /// Whether the session is locked, as the lock handler last reported.
        /// </summary>
        public bool IsLocked { get; private set; }

        public event EventHandler<NotificationStateChangedEventArgs> NotificationStateChanged;
        public event EventHandler<EventArgs> BlinkStickConnected;
        public event EventHandler<EventArgs> BlinkStickDisconnected;

        protected void OnNotificationStateChanged(NotificationStateEnum oldState, NotificationStateEnum newState)
        {
            if (NotificationStateChanged != null)
            {
                NotificationStateChanged(this, new NotificationStateChangedEventArgs(oldState, newState));
            }
        }

        protected void OnBlinkStickConnected()
        {
            if (BlinkStickConnected != null)
            {
                BlinkStickConnected(this, EventArgs.Empty);
            }
        }

        protected void OnBlinkStickDisconnected()
        {
            if (BlinkStickDisconnected != null)
            {
                BlinkStickDisconnected(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The state the light shows. A change raises NotificationStateChanged and starts the
        /// new state's pattern from its beginning.
        /// </summary>
        public NotificationStateEnum NotificationState
        {
            get { return this.notificationState; }
            set
            {
                NotificationStateEnum oldState;
                lock (this.sync)
                {
                    oldState = this.notificationState;
                    if (oldState == value)
                    {
                        return;
                    }
                    this.notificationState = value;
                    this.stateStarted = DateTime.Now;
                }

                log.InfoFormat("Notification state changed from {0} to {1}", oldState, value);
                this.OnNotificationStateChanged(oldState, value);
            }
        }

        /// <summary>
        /// Looks for the device and starts playing the current state on it.
        /// </summary>
        public void Start()
        {
            if (this.running)
            {
                return;
            }

            this.running = true;
            this.CheckDevice();

            this.thread = new Thread(this.Run);
            this.thread.IsBackground = true;
            this.thread.Start();
        }

        /// <summary>
        /// Stops playing, turns the light off and lets go of the device.
        /// </summary>
        public void Stop()
        {
            if (!this.running)
            {
                return;
            }

            this.running = false;
            this.thread.Join();
            this.thread = null;

            this.Send(Color.Black);
            this.Led = null;
        }

        /// <summary>
        /// Idle shows Away until activity brings back the state that was showing.
        /// </summary>
        public void SetIdle(bool idle)
        {
            if (idle == this.idle)
            {
                return;
            }

            this.idle = idle;
            if (idle)
            {
                this.stateBeforeIdle = this.NotificationState;
                this.NotificationState = NotificationStateEnum.Away;
            }
            else
            {
                this.NotificationState = this.stateBeforeIdle;
            }
        }

        public void SetLock(bool locked)
        {
            this.IsLocked = locked;
        }

        /// <summary>
        /// Turns the light off while the computer sleeps.
        /// </summary>
        public void Suspend()
        {
            lock (this.sync)
            {
                this.suspended = true;
            }
        }

        /// <summary>
        /// Shows the current state again after sleep.
        /// </summary>
        public void Resume()
        {
            lock (this.sync)
            {
                this.suspended = false;
                this.stateStarted = DateTime.Now;
            }
        }

        private void Run()
        {
            DateTime lastCheck = DateTime.Now;

            while (this.running)
            {
                if ((DateTime.Now - lastCheck).TotalMilliseconds >= DeviceCheckInterval)
                {
                    lastCheck = DateTime.Now;
                    this.CheckDevice();
                }

                this.Send(this.CurrentColor());
                Thread.Sleep(FrameInterval);
            }
        }

        /// <summary>
        /// Finds the configured device (the first one when no serial is set) and notices when it
        /// is plugged in or pulled out.
        /// </summary>
        private void CheckDevice()
        {
            string serial = this.Settings.BlinkStick.SerialNumber;
            BlinkStick found = BlinkStick.FindAll().FirstOrDefault(d => serial == "" || d.Serial == serial);

            if (this.Led == null && found != null && found.OpenDevice())
            {
                // The LEDs are chosen once for the device, so the ones lit are the ones turned off.
                this.deviceMode = found.BlinkStickDevice == BlinkStickDeviceEnum.BlinkStick ? 0 : found.GetMode();
                this.channel = (byte)this.Settings.BlinkStick.Channel;
                this.numberOfLeds = this.Settings.BlinkStick.NumberOfLeds;
                this.lastColor = Color.Empty;
                this.Led = found;
                log.InfoFormat("BlinkStick {0} connected", found.Serial);
                this.OnBlinkStickConnected();
            }
            else if (this.Led != null && (found == null || found.Serial != this.Led.Serial))
            {
                log.InfoFormat("BlinkStick {0} disconnected", this.Led.Serial);
                this.Led = null;
                this.OnBlinkStickDisconnected();
            }
        }

        /// <summary>
        /// The colour the light shows now: the state's colour scaled by the brightness and by the
        /// pattern at this moment, or black when the state is disabled or the computer sleeps.
        /// </summary>
        private Color CurrentColor()
        {
            NotificationSettings notification;
            double elapsed;
            lock (this.sync)
            {
                if (this.suspended)
                {
                    return Color.Black;
                }

                // AvailableIdle has no colour of its own, so the Away colour is used.
                NotificationStateEnum state = this.notificationState == NotificationStateEnum.AvailableIdle ? NotificationStateEnum.Away : this.notificationState;
                notification = this.Settings.Notifications[state];
                elapsed = (DateTime.Now - this.stateStarted).TotalMilliseconds;
            }

            if (!notification.Enabled)
            {
                return Color.Black;
            }

            double level = PatternLevel(notification.TypePreset, notification.SpeedPreset, elapsed) * this.Settings.BlinkStick.Brightness / 100.0;
            Color color = notification.SelectedColor;

            return Color.FromArgb((int)Math.Round(color.R * level), (int)Math.Round(color.G * level), (int)Math.Round(color.B * level));
        }

        /// <summary>
        /// How bright a pattern is at a moment, from 0 (off) to 1 (full colour).
        /// </summary>
        /// <param name="type">The pattern</param>
        /// <param name="speed">The pattern's speed</param>
        /// <param name="elapsed">Milliseconds since the pattern started</param>
        private static double PatternLevel(TypePresetEnum type, SpeedPresetEnum speed, double elapsed)
        {
            // One period of the pattern: 2 s slow, 1 s medium, 0.5 s fast.
            double period = 2000 / Math.Pow(2, (int)speed);
            double phase = (elapsed % period) / period;

            switch (type)
            {
                case TypePresetEnum.Blink:
                    return phase < 0.5 ? 1 : 0;
                case TypePresetEnum.Pulse:
                    return (1 - Math.Cos(2 * Math.PI * phase)) / 2;
                case TypePresetEnum.Flash:
                    return phase < 0.15 ? 1 : 0;
                default:
                    // Morph fades in over one period, then holds the colour.
                    return Math.Min(1, elapsed / period);
            }
        }

        /// <summary>
        /// Sends a colour to the device when it differs from the last one: to NumberOfLeds LEDs
        /// on the chosen channel in Multi-LED modes, otherwise to its single RGB LED.
        /// </summary>
        private void Send(Color color)
        {
            BlinkStick led = this.Led;
            if (led == null || color.ToArgb() == this.lastColor.ToArgb())
            {
                return;
            }

            try
            {
                if (this.deviceMode == 2 || this.deviceMode == 3)
                {
                    for (int i = 0; i < this.numberOfLeds; i++)
                    {
                        led.SetColor(this.channel, (byte)i, color.R, color.G, color.B);
                    }
                }
                else
                {
                    led.SetColor(color.R, color.G, color.B);
                }
                this.lastColor = color;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to set BlinkStick color: {0}", ex);
            }
        }
    }
}
