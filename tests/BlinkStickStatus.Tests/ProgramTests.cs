/*
 * Starts the built program either as a separate mono process or in-process through RunningProgram.
 * Then it checks the start, the rule of one instance at a time, the shutdown signal, the
 * BlinkStick Client warning and saving on exit. The separate process writes each colour to
 * standard output, which WaitForGreen reads line by line. Other tests use EventManager and Event
 * on their own to check how named events are held, signalled and released.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// The start, one instance at a time, the shutdown request, the BlinkStick Client warning
    /// and Exit.
    /// </summary>
    [Collection("Program")]
    public class ProgramTests
    {
        /// <summary>
        /// Starts the built program under Mono as the README does, with the tests' folders.
        /// </summary>
        private static Process StartProcess()
        {
            // The assembly path is quoted so a path with spaces stays one argument.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(MainForm).Assembly.Location + "\"");
            info.UseShellExecute = false;
            // Standard output is redirected so WaitForGreen can read the colour lines.
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        private static void WriteSettings(string json)
        {
            Directory.CreateDirectory(RunningProgram.SettingsFolder);
            File.WriteAllText(Path.Combine(RunningProgram.SettingsFolder, "settings.json"), json);
        }

        /// <summary>
        /// Waits until the process's light shows Available's green, once the fade-in has ended.
        /// </summary>
        private static void WaitForGreen(Process process)
        {
            string line;
            // Reads until the line for channel 0, LED 0 in green, or until the output ends.
            while ((line = process.StandardOutput.ReadLine()) != null && line != RunningProgram.Serial + " 0 0 #00FF00")
            {
            }
            // A null line means the process ended its output without ever showing green.
            Assert.NotNull(line);
        }

        [Fact]
        public void StartShowsTheStatusOnTheLightAndLogsStarting()
        {
            // Removing the settings folder makes this a first start. The written settings then set
            // LogLevel to Light.
            if (Directory.Exists(RunningProgram.SettingsFolder)) Directory.Delete(RunningProgram.SettingsFolder, true);
            WriteSettings("{ \"LogLevel\": \"Light\" }");
            File.WriteAllText(RunningProgram.DevicesFile, RunningProgram.Serial + " BlinkStickPro 0\n");

            using (Process process = StartProcess())
            {
                try
                {
                    WaitForGreen(process);
                    Assert.Contains("application starting", File.ReadAllText(Path.Combine(RunningProgram.SettingsFolder, "Logs", "BlinkStickStatus.log")));
                }
                finally
                {
                    // Kill sits in finally, so the process ends even when an assertion fails.
                    process.Kill();
                }
            }
        }

        [Fact]
        public void SecondStartEndsAtOnceAndTheFirstOpensItsSettings()
        {
            using (var program = new RunningProgram())
            using (Process second = StartProcess())
            {
                // The second instance must end on its own within 20 s, and the first one then
                // shows its settings window.
                Assert.True(second.WaitForExit(20000), "the second instance kept running");
                RunningProgram.WaitFor(() => program.Form.Visible, "the settings window");
                Assert.Equal("BlinkStick Status is already running!", program.Get<NotifyIcon>("notifyIcon").BalloonTipText);
            }
        }

        [Fact]
        public void ShutdownRequestSavesAndEndsTheProcess()
        {
            if (Directory.Exists(RunningProgram.SettingsFolder)) Directory.Delete(RunningProgram.SettingsFolder, true);
            File.WriteAllText(RunningProgram.DevicesFile, RunningProgram.Serial + " BlinkStickPro 0\n");
            using (Process process = StartProcess())
            using (var manager = new EventManager())
            {
                WaitForGreen(process);
                // Subscribing fails while the running program holds the shutdown event. That
                // failure shows the program is up before the signal is sent.
                Assert.False(manager.Subscribe("BlinkStickStatus_shutdown", false));
                manager.Signal("BlinkStickStatus_shutdown");

                // The process must exit within 10 s, and both settings.json and data.json must
                // exist, although the folder was deleted before the start.
                Assert.True(process.WaitForExit(10000), "the process kept running");
                Assert.True(File.Exists(Path.Combine(RunningProgram.SettingsFolder, "settings.json")));
                Assert.True(File.Exists(Path.Combine(RunningProgram.SettingsFolder, "data.json")));
            }
        }

        [Fact]
        public void SubscribeKeepsTheEventUnlessOnlyChecking()
        {
            using (var first = new EventManager())
            using (var second = new EventManager())
            {
                // Checking a free event keeps nothing, so it stays free.
                Assert.True(first.Subscribe("test_event", true));
                // Checking twice gives true both times, because a check holds nothing.
                Assert.True(first.Subscribe("test_event", true));

                string signalled = null;
                first.EventSignalled += (o, e) => signalled = e.EventName;
                // Subscribing with false holds the event, so the second manager can neither check
                // nor take it.
                Assert.True(first.Subscribe("test_event", false));
                Assert.False(second.Subscribe("test_event", true));
                Assert.False(second.Subscribe("test_event", false));

                // A signal from the second manager reaches the handler of the first manager, which
                // holds the event.
                second.Signal("test_event");
                RunningProgram.WaitFor(() => signalled == "test_event", "the signal");

                // Released, the event is free again.
                first.Dispose();
                Assert.True(second.Subscribe("test_event", true));
            }
        }

        [Fact]
        public void DisposedEventStopsWaitingWithoutCancel()
        {
            Thread waiter = null;
            // A single Event is used without a manager. Its handler records the thread that
            // delivered the signal.
            var ev = new Event("test_dispose");
            ev.EventSignalled += (o, e) => waiter = Thread.CurrentThread;
            ev.SignalEvent();
            RunningProgram.WaitFor(() => waiter != null, "the signal");

            ev.Dispose();
            // After Dispose, that wait thread must end within 3 s.
            Assert.True(waiter.Join(3000), "the wait thread still runs");
        }

        [Fact]
        public void ClientWarningDismissedStaysDismissed()
        {
            using (var client = new EventManager())
            {
                // Holding "blinkstick_client" makes the program see the client as running.
                Assert.True(client.Subscribe("blinkstick_client", false));

                // A program is started and disposed, and the warning it raises is answered by
                // ticking its one check box and closing it.
                string text = RunningProgram.AnswerDialog(() => new RunningProgram().Dispose(), dialog =>
                {
                    dialog.Controls.OfType<CheckBox>().Single().Checked = true;
                    dialog.Close();
                });
                Assert.Contains("BlinkStick Client is running", text);
                // The dismissal is saved in data.json as DismissBlinkStickClientWarning.
                Assert.True(JObject.Parse(File.ReadAllText(Path.Combine(RunningProgram.SettingsFolder, "data.json")))["DismissBlinkStickClientWarning"].Value<bool>());

                // No dialog the next time: Startup returns without waiting for one.
                using (var program = new RunningProgram(fresh: false))
                {
                    Assert.True(program.Get<ApplicationData>("data").DismissBlinkStickClientWarning);
                }
            }
        }

        [Fact]
        public void ExitSavesSettingsAndDataAndStopsTheLight()
        {
            // Not in a using block, because the checks need the program already disposed.
            var program = new RunningProgram();
            RunningProgram.WaitForColor("#00FF00");
            program.Settings.AutoAwayMinutes = 7;
            program.ChooseStatus(NotificationStateEnum.Busy);
            program.Dispose();

            // Exit leaves the light black.
            Assert.Equal("#000000", RunningProgram.LastColor());
            // New settings and data objects load from the files that Exit wrote, so these values
            // prove they were saved.
            var settings = new ApplicationSettings();
            settings.Load();
            Assert.Equal(7, settings.AutoAwayMinutes);
            var data = new ApplicationData();
            data.Load();
            Assert.Equal(NotificationStateEnum.Busy, data.LastNotificationState);
        }
    }
}
