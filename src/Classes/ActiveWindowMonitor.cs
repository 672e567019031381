using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using log4net;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Watches which window is in the foreground and reports each change. It polls user32's
    /// GetForegroundWindow, because Windows has no event for it that works without a hook.
    /// </summary>
    public class ActiveWindowMonitor
    {
        private static readonly ILog log = LogManager.GetLogger("ActiveWindowMonitor");

        /// <summary>
        /// How often the foreground window is checked, in milliseconds.
        /// </summary>
        private const int PollInterval = 250;

        private const int MaxClassNameLength = 256;

        private readonly object sync = new object();
        private readonly object pollLock = new object();
        private Timer timer;
        private bool running;
        private IntPtr lastHandle = IntPtr.Zero;
        private bool errorLogged;

        /// <summary>
        /// Raised on a thread pool thread when another window comes to the foreground. The first
        /// check after Start reports the window that is in front at that moment.
        /// </summary>
        public event EventHandler<ActiveWindowChangedEventArgs> ActiveWindowChanged;

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        /// <summary>
        /// Starts watching. Calling it again while running does nothing.
        /// </summary>
        public void Start()
        {
            lock (this.sync)
            {
                if (this.running)
                {
                    return;
                }

                this.running = true;
                this.lastHandle = IntPtr.Zero;
                this.timer = new Timer(this.Poll, null, 0, PollInterval);
            }

            log.Debug("Active window monitor started");
        }

        /// <summary>
        /// Stops watching. Calling it while stopped does nothing.
        /// </summary>
        public void Stop()
        {
            lock (this.sync)
            {
                if (!this.running)
                {
                    return;
                }

                this.running = false;
                this.timer.Dispose();
                this.timer = null;
            }

            log.Debug("Active window monitor stopped");
        }

        protected virtual void OnActiveWindowChanged(ActiveWindowChangedEventArgs e)
        {
            EventHandler<ActiveWindowChangedEventArgs> handler = this.ActiveWindowChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void Poll(object state)
        {
            // A slow check must not overlap the next tick; that tick is skipped instead.
            if (!Monitor.TryEnter(this.pollLock))
            {
                return;
            }

            try
            {
                if (!this.running)
                {
                    return;
                }

                IntPtr handle = GetForegroundWindow();
                if (handle == this.lastHandle)
                {
                    return;
                }

                this.lastHandle = handle;
                if (handle == IntPtr.Zero)
                {
                    return;
                }

                StringBuilder className = new StringBuilder(MaxClassNameLength);
                int length = GetClassName(handle, className, className.Capacity);
                string name = length > 0 ? className.ToString() : "";

                log.DebugFormat("Active window changed to 0x{0:x} ({1})", handle.ToInt64(), name);

                if (this.running)
                {
                    this.OnActiveWindowChanged(new ActiveWindowChangedEventArgs(handle, name));
                }
            }
            catch (Exception ex)
            {
                // A missing user32 would fail on every tick, so it is logged once.
                if (!this.errorLogged)
                {
                    this.errorLogged = true;
                    log.ErrorFormat("Unable to read the active window: {0}", ex);
                }
            }
            finally
            {
                Monitor.Exit(this.pollLock);
            }
        }
    }

    /// <summary>
    /// Tells which window came to the foreground.
    /// </summary>
    public class ActiveWindowChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The window's handle (under Mono on Linux, its X window id).
        /// </summary>
        public IntPtr Handle { get; private set; }

        /// <summary>
        /// The window's class name, or "" when it has none.
        /// </summary>
        public string ClassName { get; private set; }

        public ActiveWindowChangedEventArgs(IntPtr handle, string className)
        {
            this.Handle = handle;
            this.ClassName = className;
        }
    }
}
