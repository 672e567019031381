/*
 * Runs a LyncManager against the Lync client the tests load, and scripts that client by appending
 * command lines to the file named in LYNC_CLIENT_FILE. Every manager event adds a text entry to a
 * shared list under its lock. Expect compares the entries seen since it last cleared with the
 * expected ones, waiting a short time for them to arrive. The constructor sets the variable and
 * wires the events before any test starts the manager, and Dispose stops the manager and the
 * window monitor, clears the variable and deletes the file. A test may name one refused state, and
 * the NotificationStateChanging handler then denies every change to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using BlinkStickStatus.Classes;
using Microsoft.Win32;
using Xunit;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// LyncManager against the Lync stand-in (stubs/Lync), driven through a temp file of each
    /// test's own named in LYNC_CLIENT_FILE.
    /// </summary>
    [Collection("Program")]
    public class LyncManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test gets a temp file
        /// of its own.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        /// <summary>
        /// Holds entries such as "Offline&gt;Available", "connected" and "disconnected". Event
        /// threads and the test thread share it, so every access takes its lock.
        /// </summary>
        private readonly List<string> seen = new List<string>();
        private readonly LyncManager lync = new LyncManager();
        private readonly ActiveWindowMonitor monitor = new ActiveWindowMonitor();
        /// <summary>
        /// Null refuses nothing.
        /// </summary>
        private NotificationStateEnum? refused;

        public LyncManagerTests()
        {
            Environment.SetEnvironmentVariable("LYNC_CLIENT_FILE", this.file);
            this.lync.WindowMonitor = this.monitor;
            // Allow is false only when the new state equals refused. With refused null, every
            // comparison is unequal and every change passes.
            this.lync.NotificationStateChanging += (o, e) => e.Allow = e.NewState != this.refused;
            this.lync.NotificationStateChanged += (o, e) => this.Add(e.OldState + ">" + e.NewState);
            this.lync.LyncConnectionChanged += (o, e) => this.Add(this.lync.ConnectedToLync ? "connected" : "disconnected");
        }

        public void Dispose()
        {
            // The manager stops before the variable is cleared and the file is deleted, so it does
            // not go on reading a file that no longer exists.
            this.lync.Stop();
            this.monitor.Stop();
            Environment.SetEnvironmentVariable("LYNC_CLIENT_FILE", null);
            File.Delete(this.file);
        }

        [Fact]
        public void AvailabilityRangesMapToStates()
        {
            // Each pair tests the ends of one range: 3000–3499 Available, 3500–5999 AvailableIdle,
            // 6000–8999 Busy, 9000–11999 DoNotDisturb, 12000–14999 BeRightBack, 15000–15499 Away,
            // 15500–17999 OffWork. Values below 3000, including -1, and values from 18000 up are
            // Offline.
            var table = new[]
            {
                (0, NotificationStateEnum.Offline), (2999, NotificationStateEnum.Offline),
                (3000, NotificationStateEnum.Available), (3499, NotificationStateEnum.Available),
                (3500, NotificationStateEnum.AvailableIdle), (5999, NotificationStateEnum.AvailableIdle),
                (6000, NotificationStateEnum.Busy), (6500, NotificationStateEnum.Busy), (8999, NotificationStateEnum.Busy),
                (9000, NotificationStateEnum.DoNotDisturb), (11999, NotificationStateEnum.DoNotDisturb),
                (12000, NotificationStateEnum.BeRightBack), (14999, NotificationStateEnum.BeRightBack),
                (15000, NotificationStateEnum.Away), (15499, NotificationStateEnum.Away),
                (15500, NotificationStateEnum.OffWork), (17999, NotificationStateEnum.OffWork),
                (18000, NotificationStateEnum.Offline), (-1, NotificationStateEnum.Offline)
            };
            foreach (var row in table)
            {
                // The failure message names the value and the state it should map to.
                Assert.True(row.Item2 == LyncManager.StateFromAvailability(row.Item1), row.Item1 + " should be " + row.Item2);
            }
        }

        [Fact]
        public void LyncVersionIsTheMachinesEntryBeforeTheUsers()
        {
            try
            {
                // The user entry is written first and the machine entry second. The machine's
                // version is returned while its entry exists, and the user's version once that
                // entry is deleted.
                LyncModeTests.Install(Registry.CurrentUser, "Lync", "2.0");
                LyncModeTests.Install(Registry.LocalMachine, "Microsoft Lync 2013", "1.0");
                Assert.Equal("1.0", LyncManager.GetLyncVersion());
                Registry.LocalMachine.DeleteSubKeyTree(LyncModeTests.LyncEntry);
                Assert.Equal("2.0", LyncManager.GetLyncVersion());
            }
            finally
            {
                // With throwOnMissingSubKey set to false, cleanup does not throw when a key is
                // already gone, as the machine key is after the test body.
                Registry.LocalMachine.DeleteSubKeyTree(LyncModeTests.LyncEntry, false);
                Registry.CurrentUser.DeleteSubKeyTree(LyncModeTests.LyncEntry, false);
            }
        }

        [Fact]
        public void CallRingsThenIsOnCallThenAvailabilityAgain()
        {
            // Signed in at 3000, the client connects and the manager reports Offline>Available.
            this.StartSignedIn("3000", "Offline>Available");
            this.Write("call ringing");
            this.Expect("Available>IncommingCall");
            // Answering also sets 6000, so the end of the call returns to Busy, not to Available.
            this.Write("call answered", "6000");
            this.Expect("IncommingCall>OnCall");
            this.Write("call ended");
            this.Expect("OnCall>Busy");
        }

        [Fact]
        public void MessageShowsUntilItsWindowComesToFront()
        {
            // The real monitor and user32 stand-in: the conversation window is the X root
            // window, focused by the test itself. Needs an X display (xvfb-run).
            IntPtr display = XOpenDisplay(null);
            Assert.True(display != IntPtr.Zero, "no X display");
            try
            {
                IntPtr window = XDefaultRootWindow(display);
                // Window 1 is X's PointerRoot, so the root window does not have focus when the
                // message arrives.
                this.FocusWindow(display, new IntPtr(1));
                this.monitor.Start();
                this.StartSignedIn("6000", "Offline>Busy");
                // A message line reads "im", the window id in decimal, the sender and the text.
                this.Write("im " + window.ToInt64() + " alice hello");
                this.Expect("Busy>IncommingIM");
                this.FocusWindow(display, window);
                this.Expect("IncommingIM>Busy");
                // A message for the window that is already in front brings no change, so no entry
                // is expected.
                this.Write("im " + window.ToInt64() + " alice seen at once");
                this.Expect();
            }
            finally
            {
                // Puts focus back on PointerRoot, even after a failure, so later tests do not
                // start with the root window focused.
                this.FocusWindow(display, new IntPtr(1));
                XCloseDisplay(display);
            }
        }

        [Fact]
        public void RefusedChangeIsNotShownNorRemembered()
        {
            this.refused = NotificationStateEnum.Away;
            this.StartSignedIn("3000", "Offline>Available");
            // 15000 is Away, which the handler refuses, so no entry is added.
            this.Write("15000");
            this.Expect();
            this.Write("6000");
            // The next change is reported from Available, which shows that the refused Away was
            // never kept as the current state.
            this.Expect("Available>Busy");
        }

        [Fact]
        public void ChangeLyncStateIsShownThroughLync()
        {
            this.StartSignedIn("3000", "Offline>Available");
            // The request goes to the client, and the manager's own change event reports it back.
            this.lync.ChangeLyncState(NotificationStateEnum.DoNotDisturb);
            this.Expect("Available>DoNotDisturb");
        }

        [Fact]
        public void ConnectionIsLostAndFoundAgain()
        {
            // The client is told to exit before the manager starts, so Start finds no client
            // running and reports Offline>Offline with no connection.
            this.Write("exit");
            this.lync.Start();
            this.Expect("Offline>Offline");
            Assert.False(this.lync.ConnectedToLync);
            // Each command is written as its own line: start the client, sign in, then set
            // availability.
            this.Write("start", "signin", "3000");
            this.Expect("connected", "Offline>Available");
            this.Write("signout");
            this.Expect("disconnected", "Available>Offline");
            this.Write("signin");
            this.Expect("connected", "Offline>Available");
            this.Write("exit");
            this.Expect("disconnected", "Available>Offline");
            this.Write("start", "signin", "9000");
            this.Expect("connected", "Offline>DoNotDisturb");
        }

        private void StartSignedIn(string availability, string state)
        {
            // The lines are written before Start so the client is already signed in when the
            // manager connects.
            this.Write("signin", availability);
            this.lync.Start();
            this.Expect("connected", state);
        }

        private void Add(string entry)
        {
            lock (this.seen)
            {
                this.seen.Add(entry);
            }
        }

        private void Write(params string[] lines)
        {
            // Appends lines rather than replacing the file. Every line ends in a newline, so each
            // command is a whole line.
            File.AppendAllText(this.file, string.Join("\n", lines) + "\n");
        }

        /// <summary>
        /// Waits (5 s at most) for exactly these entries since the last call, then a little
        /// more to see that nothing else follows.
        /// </summary>
        private void Expect(params string[] expected)
        {
            // With nothing expected, want is empty and the loop ends at once if no entry has come.
            string want = string.Join(", ", expected);
            // Polls at most 100 times at 50 ms, about 5 s, until the entries seen match.
            for (int i = 0; i < 100 && this.Seen(false) != want; i++)
            {
                Thread.Sleep(50);
            }

            // The extra 300 ms lets late entries arrive. Any of them makes the final comparison
            // fail, and that comparison also clears the list for the next Expect.
            Thread.Sleep(300);
            Assert.Equal(want, this.Seen(true));
        }

        private string Seen(bool clear)
        {
            lock (this.seen)
            {
                string all = string.Join(", ", this.seen);
                if (clear)
                {
                    this.seen.Clear();
                }

                return all;
            }
        }

        private void FocusWindow(IntPtr display, IntPtr window)
        {
            // revertTo 1 is RevertToPointerRoot.
            XSetInputFocus(display, window, 1, IntPtr.Zero);
            // XSync flushes the request and waits for the server to handle it, so the focus has
            // changed before the test goes on. Passing false keeps events that are already queued.
            XSync(display, false);
        }

        [DllImport("libX11")]
        private static extern IntPtr XOpenDisplay(string name);

        [DllImport("libX11")]
        private static extern IntPtr XDefaultRootWindow(IntPtr display);

        [DllImport("libX11")]
        private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

        [DllImport("libX11")]
        private static extern int XSync(IntPtr display, bool discard);

        [DllImport("libX11")]
        private static extern int XCloseDisplay(IntPtr display);
    }
}
