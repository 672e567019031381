using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Watches for the user going idle: raises Idle once when there has been no input for
    /// IdleTimeout seconds, and Active once when input comes again.
    /// </summary>
    public class IdleManager
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// How often the last input is checked, in milliseconds.
        /// </summary>
        private const int PollInterval = 1000;

        private Timer timer;
        private bool isIdle;

        /// <summary>
        /// Seconds without input before the user counts as idle. A change applies from the next
        /// check on.
        /// </summary>
        public int IdleTimeout { get; set; }

        public event EventHandler<EventArgs> Idle;
        public event EventHandler<EventArgs> Active;

        protected void OnIdle()
        {
            if (Idle != null)
            {
                Idle(this, EventArgs.Empty);
            }
        }

        protected void OnActive()
        {
            if (Active != null)
            {
                Active(this, EventArgs.Empty);
            }
        }

        public void Start()
        {
            if (this.timer == null)
            {
                this.isIdle = false;
                this.timer = new Timer(this.Check, null, PollInterval, PollInterval);
            }
        }

        public void Stop()
        {
            if (this.timer != null)
            {
                this.timer.Dispose();
                this.timer = null;
            }
        }

        private void Check(object state)
        {
            LASTINPUTINFO info = new LASTINPUTINFO();
            info.cbSize = (uint)Marshal.SizeOf(info);

            if (!GetLastInputInfo(ref info))
            {
                return;
            }

            // Both clocks are milliseconds since the system started and wrap around together.
            uint idleMilliseconds = (uint)Environment.TickCount - info.dwTime;
            bool idle = idleMilliseconds >= (uint)this.IdleTimeout * 1000;

            if (idle != this.isIdle)
            {
                this.isIdle = idle;
                if (idle)
                {
                    this.OnIdle();
                }
                else
                {
                    this.OnActive();
                }
            }
        }
    }
}
