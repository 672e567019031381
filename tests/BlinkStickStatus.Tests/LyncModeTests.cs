/*
 * Runs the whole program in Lync mode. The constructor writes an uninstall registry entry for Lync
 * under the current user and points LYNC_CLIENT_FILE at this test's temp file. Each test scripts
 * the client by appending lines, both before Start creates the program and while it runs. Shows
 * waits for a light state and, if one is given, a colour; Pump lets a stretch of time pass through
 * WaitFor; Window opens an xmessage window and returns its X id. Dispose ends the program, kills
 * any window, clears the variable, removes the registry entry and deletes the file.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Microsoft.Lync.Model;
using Microsoft.Win32;
using Xunit;
using static BlinkStickStatus.Classes.NotificationStateEnum;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// Lync mode through MainForm, with Lync installed in the tests' registry; the Lync stand-in
    /// follows a temp file of each test's own.
    /// </summary>
    [Collection("Program")]
    public class LyncModeTests : IDisposable
    {
        /// <summary>
        /// LyncManagerTests also uses this path, under both the user and the machine hives.
        /// </summary>
        public const string LyncEntry = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\Lync";

        private readonly string file = Path.GetTempFileName();
        private RunningProgram program;
        private Process window;

        public LyncModeTests()
        {
            Environment.SetEnvironmentVariable("LYNC_CLIENT_FILE", file);
            Install(Registry.CurrentUser, "Microsoft Lync 2013", "15.0.4711.1000");
        }

        internal static void Install(RegistryKey root, string displayName, string version)
        {
            // CreateSubKey opens the key if it already exists. A second call therefore overwrites
            // both values, which is how FirstStart replaces Lync with "Other program".
            using (RegistryKey key = root.CreateSubKey(LyncEntry))
            {
                key.SetValue("DisplayName", displayName);
                key.SetValue("DisplayVersion", version);
            }
        }

        public void Dispose()
        {
            // Ends the program before its Lync client file and registry entry are removed.
            Exit();
            // window is null unless the test opened one.
            window?.Kill();
            Environment.SetEnvironmentVariable("LYNC_CLIENT_FILE", null);
            Registry.CurrentUser.DeleteSubKeyTree(LyncEntry, false);
            File.Delete(file);
        }

        private void Start(params string[] lines)
        {
            Write(lines);
            // The lines are written first, so the client is already in that state when the program
            // starts.
            program = new RunningProgram();
        }

        private void Exit()
        {
            // Because of the null check, Dispose can call Exit again after a test has already
            // called it.
            if (program != null)
            {
                // Exit leaves LyncManager running, connected to this test's Lync.
                program.Get<LyncManager>("lyncManager").Stop();
                program.Dispose();
                program = null;
            }
        }

        private void Write(params string[] lines)
        {
            File.AppendAllText(file, string.Join("\n", lines) + "\n");
        }

        private string Connected
        {
            get { return program.Get<Label>("labelLyncConnectedInfo").Text; }
        }

        private void Shows(NotificationStateEnum state, string color = null)
        {
            RunningProgram.WaitFor(() => program.Light.NotificationState == state, state.ToString());
            if (color != null)
            {
                RunningProgram.WaitForColor(color);
            }
        }

        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The limit is ms + 1000, so the wait ends on the elapsed time and not on its own
            // timeout.
            RunningProgram.WaitFor(() => watch.ElapsedMilliseconds > ms, "time", ms + 1000);
        }

        // Another program's window (xmessage) as the conversation window; gives its X id.
        private string Window()
        {
            // The process id in the class name lets the search find only this test's window.
            string name = "conversation" + Process.GetCurrentProcess().Id;
            window = Process.Start("xmessage", "-name " + name + " hello");
            // The search is synced and limited to visible windows, so it waits until the xmessage
            // window is shown.
            return RunningProgram.Xdo("search --sync --onlyvisible --classname " + name);
        }

        [Fact]
        public void FirstStartChoosesLyncModeOnlyWithLyncInstalled()
        {
            // The constructor installed Lync, so the first start picks Lync mode.
            Start();
            Assert.Equal(ApplicationModeEnum.Lync, program.Settings.ApplicationMode);
            Exit();
            // Overwriting DisplayName leaves no Lync entry, so the next first start picks Manual.
            Install(Registry.CurrentUser, "Other program", "1.0");
            Start();
            Assert.Equal(ApplicationModeEnum.Manual, program.Settings.ApplicationMode);
        }

        [Fact]
        public void LyncModeShowsConnectionAndVersionAndFollowsTheAvailability()
        {
            Start("signin", "3000");
            Shows(Available, "#00FF00");
            Assert.Equal("Yes", Connected);
            // The version label shows the registry's DisplayVersion.
            Assert.Equal("15.0.4711.1000", program.Get<Label>("labelLyncVersionInfo").Text);
            Write("6000");
            Shows(Busy, "#FF0000");
        }

        [Fact]
        public void MyStatusMenuPublishesToLyncAndTheLightFollows()
        {
            Start("signin", "3000");
            Shows(Available);
            program.ChooseStatus(DoNotDisturb);
            Shows(DoNotDisturb);
            // 9000 is the availability that the manager maps to DoNotDisturb, and it is what was
            // published to the client.
            Assert.Equal(9000, LyncClient.GetClient().Self.Contact.GetContactInformation(ContactInformationType.Availability));
        }

        [Fact]
        public void CallShowsUntilEndedAndMessageUntilItsWindowComesToFront()
        {
            Start("signin", "3000");
            Shows(Available, "#00FF00");
            Write("call ringing");
            // In this setup, an incoming call and an incoming message both show blue.
            Shows(IncommingCall, "#0000FF");
            Write("call answered");
            Shows(OnCall);
            Write("call ended");
            Shows(Available, "#00FF00");

            // xmessage serves as the conversation window. Focusing it ends the message and brings
            // back Available's green.
            string conversation = Window();
            Write("im " + conversation + " alice hello");
            Shows(IncommingIM, "#0000FF");
            RunningProgram.Xdo("windowfocus " + conversation);
            Shows(Available, "#00FF00");
        }

        [Fact]
        public void TickedCallsAndMessagesShowOnlyWhileLockedAndDisabledStatesNever()
        {
            Start("signin", "3000");
            Shows(Available);
            var asked = new ConcurrentQueue<string>();
            // Added after the handlers already attached, so it sees the Allow they left. Each
            // asked state is queued, with " refused" added when it was denied.
            program.Get<LyncManager>("lyncManager").NotificationStateChanging += (o, e) => asked.Enqueue(e.NewState + (e.Allow ? "" : " refused"));
            Action<string> wait = what => RunningProgram.WaitFor(() => asked.Contains(what), what);

            // With the box ticked and the screen unlocked, calls and messages are refused.
            program.Get<CheckBox>("checkBoxCallAndIMNotificationsWhenLocked").Checked = true;
            Write("call ringing", "call ended", "im 0x7000001 alice hello");
            wait("IncommingCall refused");
            wait("IncommingIM refused");
            // Unread but not shown, the message must not hide a new availability.
            Write("6000");
            // The unread message did not stop the new availability from showing.
            Shows(Busy);
            Assert.DoesNotContain("IncommingCall", asked);
            Assert.DoesNotContain("IncommingIM", asked);
            // Closes the message window so it plays no part in the locked steps below.
            Write("close 0x7000001");

            // Once locked, a ring shows, and ending the call returns to Busy.
            program.Light.SetLock(true);
            Write("call ringing");
            Shows(IncommingCall);
            Write("call ended");
            Shows(Busy);

            // A disabled IncommingCall is refused even while locked.
            program.Settings.Notifications[IncommingCall].Enabled = false;
            // The queue is emptied so the check below sees only the new ring.
            while (asked.TryDequeue(out string _)) { }
            Write("call ringing");
            wait("IncommingCall refused");
            Assert.DoesNotContain("IncommingCall", asked);
        }

        [Fact]
        public void LyncNotRunningShowsOfflineAndIsFoundWhenItStarts()
        {
            Start("exit");
            RunningProgram.WaitFor(() => Connected == "No", "No");
            // Waits 1.2 s after the label says "No" before checking for Offline and black.
            Pump(1200);
            Shows(Offline, "#000000");
            Write("start", "signin", "3000");
            Shows(Available, "#00FF00");
            Assert.Equal("Yes", Connected);
            Write("exit");
            RunningProgram.WaitFor(() => Connected == "No", "No again");
            Pump(1200);
            Shows(Offline, "#000000");
        }

        [Fact]
        public void SwitchingModesStartsAndStopsLyncIdleAndWindowWatching()
        {
            Start("signin", "9000");
            Shows(DoNotDisturb);
            int windowChanges = 0;
            program.Get<ActiveWindowMonitor>("activeWindowMonitor").ActiveWindowChanged += (o, e) => windowChanges++;
            string other = Window();

            // Manual mode shows "Disabled" for the connection and goes back to Available.
            program.Get<RadioButton>("radioButtonManualMode").Checked = true;
            Assert.Equal("Disabled", Connected);
            Shows(Available);
            windowChanges = 0;
            // While in Manual mode, neither a new availability nor a focus change reaches the
            // light or the window events. Only the 1 s idle timeout changes it, to Away.
            Write("6000");
            RunningProgram.Xdo("windowfocus " + other);
            program.Get<IdleManager>("idleManager").IdleTimeout = 1;
            Shows(Away);
            Assert.Equal(0, windowChanges);
            // Moving the mouse ends the idle period.
            RunningProgram.Xdo("mousemove_relative 5 5");
            Shows(Available);

            program.Get<RadioButton>("radioButtonIntegrateWithLync").Checked = true;
            // Back in Lync mode, the light picks up the 6000 written earlier and shows Busy.
            Shows(Busy);
            Assert.Equal("Yes", Connected);
            RunningProgram.WaitFor(() => windowChanges > 0, "the window watched");
            // 2.5 s later the light is still Busy, although IdleTimeout is still 1.
            Pump(2500);
            Assert.Equal(Busy, program.Light.NotificationState);
        }
    }
}
