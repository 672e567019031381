/*
 * Drives the running program through its tray menu, dialogs, device file and light object, then
 * checks the colours it writes, its labels and its saved data. Each test opens a RunningProgram in
 * a using block so it is disposed when the test ends, and fresh: false opens a second one that
 * keeps what the first saved. The private helpers read the captured console under its lock, reach
 * private fields and methods by reflection, and type keys into the test popup. The "Program"
 * collection makes xUnit run these tests one after another with the other classes in that
 * collection, since they share the console, the devices file and the settings folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Xunit;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// The status light: the tray menu, the device box, the test popup,
    /// the BlinkStick settings, lock and sleep, and the rules the light rests on.
    /// </summary>
    [Collection("Program")]
    public class LightTests
    {
        private const NotificationStateEnum Busy = NotificationStateEnum.Busy;
        private const NotificationStateEnum Away = NotificationStateEnum.Away;

        // The light writes to the console while the harness reads it: read under the writer's lock
        // (TextWriter.Synchronized's), or StringBuilder.ToString may fail mid-write.
        private static string Output()
        {
            // Returns all text written so far. Callers that want only new lines remember the
            // length first and take the substring after it.
            lock (Console.Out) return RunningProgram.Console.ToString();
        }

        /// <summary>
        /// Reads the instance field of that name, public or not, if there is one, and ignores args
        /// in that case. Otherwise it invokes the method of that name with args. A name that
        /// matches neither gives GetMethod null, and the Invoke call then throws, which fails the
        /// test.
        /// </summary>
        private static object Member(object o, string name, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo field = o.GetType().GetField(name, flags);
            return field != null ? field.GetValue(o) : o.GetType().GetMethod(name, flags).Invoke(o, args);
        }

        // Opens the popup from the Test Popup link and types the keys into it; closes it if they
        // don't.
        private static void Popup(RunningProgram program, params Keys[] keys)
        {
            // AnswerDialog is given the action that opens the popup and a callback that receives
            // the form. The callback types the keys and then closes the form, so the popup ends
            // closed whichever keys were typed.
            RunningProgram.AnswerDialog(() => program.Call("linkLabelOpenPopup_LinkClicked", null, null), form =>
            {
                RunningProgram.TypeKeys(form, keys);
                form.Close();
            });
        }

        [Fact]
        public void TrayStatusShowsOnTheLightAndTooltipAndComesBackAtNextStart()
        {
            // Choosing Busy turns the light red and puts the state in brackets in the tray
            // tooltip.
            using (var program = new RunningProgram())
            {
                program.ChooseStatus(Busy);
                RunningProgram.WaitForColor("#FF0000");
                Assert.Equal("BlinkStick Status (Busy)", program.Get<NotifyIcon>("notifyIcon").Text);
            }
            // fresh: false keeps the files the first instance saved, so this start comes up red on
            // Busy without any choice being made.
            using (var program = new RunningProgram(fresh: false))
            {
                RunningProgram.WaitForColor("#FF0000");
                Assert.Equal(Busy, program.Light.NotificationState);
            }
        }

        [Fact]
        public void StatusChangesReleaseTheTrayIconsTheyReplace()
        {
            using (var program = new RunningProgram())
            {
                // Collects and runs finalizers before reading the working set, so memory from
                // icons that were released counts as freed.
                Func<long> memory = () =>
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    return Process.GetCurrentProcess().WorkingSet64;
                };
                Action<int> change = count =>
                {
                    // Alternates Busy and Available so that every choice is a real change and
                    // replaces the tray icon. Every tenth choice also collects, which keeps
                    // garbage from piling up between measurements.
                    for (int i = 1; i <= count; i++)
                    {
                        program.ChooseStatus(i % 2 == 0 ? Busy : NotificationStateEnum.Available);
                        if (i % 10 == 0) memory();
                    }
                };
                // Ten warm-up changes come first, so one-time allocations are not part of the
                // baseline.
                change(10);
                long before = memory();
                change(300);
                // Each icon left behind holds 64 KB of pixels (128x128): 300 of them about 19 MB.
                Assert.InRange(memory() - before, long.MinValue, 8L << 20);
            }
        }

        [Fact]
        public void WithoutDeviceChoosingSaysNotConnectedAndChangesNothing()
        {
            // The empty string starts the program with no device present.
            using (var program = new RunningProgram(""))
            {
                // The returned string is the text of the message box that the choice raises.
                string text = RunningProgram.AnswerDialog(() => program.ChooseStatus(Busy));
                Assert.Contains("Unable to change status, because BlinkStick is not connected.", text);
                Assert.Equal(NotificationStateEnum.Available, program.Light.NotificationState);
                // The saved LastNotificationState stays Available too, so a choice that could not
                // be shown is not restored at the next start.
                Assert.Equal(NotificationStateEnum.Available, program.Get<ApplicationData>("data").LastNotificationState);
            }
        }

        [Fact]
        public void DeviceBoxFollowsPluggingAndTheLightResumesTheCurrentState()
        {
            // In this line, "BlinkStickPro 1" is reported in the Mode label as "Inverse", as the
            // expected box text below shows.
            string device = RunningProgram.Serial + " BlinkStickPro 1";
            using (var program = new RunningProgram(device))
            {
                int found = 0, lost = 0;
                program.Light.BlinkStickConnected += (o, e) => found++;
                program.Light.BlinkStickDisconnected += (o, e) => lost++;
                // Joins the five labels with '|'. With no device, the first reads "No" and the
                // other four are empty, which gives "No||||".
                Func<string> box = () => string.Join("|", new[] { "Connected", "Manufacturer", "SerialNumber", "Product", "Mode" }
                    .Select(n => program.Get<Label>("labelBlinkStick" + n + "Info").Text));
                Assert.Equal("Yes|BlinkStick stand-in|BS000001-3.1|BlinkStick Pro 3.1|Inverse", box());
                RunningProgram.WaitForColor("#00FF00");

                // Emptying the devices file unplugs the device. Writing the line back plugs it in
                // again.
                File.WriteAllText(RunningProgram.DevicesFile, "");
                RunningProgram.WaitFor(() => box() == "No||||", "the box to show no device");
                // Meanwhile the state changes (Lync sets it so); the light shows it on return.
                program.Light.NotificationState = Busy;
                File.WriteAllText(RunningProgram.DevicesFile, device + "\n");
                RunningProgram.WaitFor(() => box().StartsWith("Yes|BlinkStick stand-in|"), "the box to show the device");
                RunningProgram.WaitForColor("#FF0000");
                // One connect and one disconnect are counted. The handlers were attached after the
                // program had started, so the device present at start is not among them.
                Assert.Equal("1 1", found + " " + lost);
            }
        }

        [Fact]
        public void TestPopupShowsTheChosenStateAndEscapeChangesNothing()
        {
            using (var program = new RunningProgram())
            {
                // The list starts on the current state, Available; Busy is next.
                Popup(program, Keys.Down, Keys.Enter);
                RunningProgram.WaitForColor("#FF0000");
                Assert.Equal(Busy, program.Light.NotificationState);

                Popup(program, Keys.Escape);
                // Escape leaves the state on Busy.
                Assert.Equal(Busy, program.Light.NotificationState);
                // LastColor is checked at once, without a wait, because nothing new should have
                // been sent.
                Assert.Equal("#FF0000", RunningProgram.LastColor());
            }
        }

        [Fact]
        public void BlinkStickSettingsScaleBrightnessAndSetTheLedsOnTheChannel()
        {
            using (var program = new RunningProgram(RunningProgram.Serial + " BlinkStickPro 2"))
            {
                // The dialog's private controls are set by reflection. Setting DialogResult on a
                // modal form closes it, which accepts the settings.
                RunningProgram.AnswerDialog(() => program.Click("buttonBlinkStickSettings"), dialog =>
                {
                    ((TrackBar)Member(dialog, "trackBarBrightness")).Value = 5;
                    ((ComboBox)Member(dialog, "comboBoxNumberOfLEDs")).SelectedItem = 3;
                    ((RadioButton)Member(dialog, "radioButtonChannelG")).Checked = true;
                    dialog.DialogResult = DialogResult.OK;
                });
                // Green at 50 %, on LEDs 0 to 2 of channel G (1) only.
                for (int led = 0; led < 3; led++)
                {
                    RunningProgram.WaitForColor("#008000", 1, led);
                }
                // LED 3 on channel 1 has no colour at all, so only the three chosen LEDs were
                // written.
                Assert.Null(RunningProgram.LastColor(1, 3));
            }
        }

        [Fact]
        public void LockUnlockAndSleepResume()
        {
            using (var program = new RunningProgram())
            {
                program.ChooseStatus(Busy);
                RunningProgram.WaitForColor("#FF0000");
                program.Light.SetLock(true);
                Assert.True(program.Light.IsLocked);

                // Suspend blacks the light while the lock stays on, and Resume restores the state
                // it held, Busy's red.
                program.Light.Suspend();
                RunningProgram.WaitForColor("#000000");
                program.Light.Resume();
                RunningProgram.WaitForColor("#FF0000");

                program.Light.SetLock(false);
                Assert.False(program.Light.IsLocked);
            }
        }

        [Fact]
        public void DisabledStateIsOffAndBlinkAlternatesWithOff()
        {
            using (var program = new RunningProgram())
            {
                RunningProgram.WaitForColor("#00FF00");
                // The settings are changed in memory, with no dialog. A disabled Busy shows black.
                program.Settings.Notifications[Busy].Enabled = false;
                program.ChooseStatus(Busy);
                RunningProgram.WaitForColor("#000000");
                Thread.Sleep(1500); // longer than Busy's fade-in
                Assert.Equal("#000000", RunningProgram.LastColor());

                program.Settings.Notifications[Away].TypePreset = TypePresetEnum.Blink;
                program.ChooseStatus(Away);
                // Blink is seen as yellow, then off, then yellow again. Each colour is waited for
                // in that order.
                foreach (string color in new[] { "#FFFF00", "#000000", "#FFFF00" })
                {
                    RunningProgram.WaitForColor(color);
                }
            }
        }

        [Theory]
        [InlineData("BlinkStickStrip 3", 8)] // Multi-LED Mirror: NumberOfLeds (8) on channel R
        [InlineData("BlinkStick 2", 1)]      // the original BlinkStick has one LED, whatever its mode
        public void MultiLedModesSetEveryLedOthersTheSingleOne(string device, int leds)
        {
            // Remembers the console length so that only lines from this program are counted.
            int mark = Output().Length;
            using (new RunningProgram(RunningProgram.Serial + " " + device))
            {
                // Waits for green on the last LED index, leds - 1, of channel 0.
                RunningProgram.WaitForColor("#00FF00", 0, leds - 1);
                // Device lines start with the serial and end with the colour after the last space.
                // Cutting at the last space leaves the serial, channel and LED, so "serial 0 7
                // #00FF00" becomes "serial 0 7", and the number of distinct prefixes is the number
                // of LEDs written.
                int lit = Output().Substring(mark).Split('\n')
                    .Where(l => l.StartsWith(RunningProgram.Serial)).Select(l => l.Substring(0, l.LastIndexOf(' '))).Distinct().Count();
                Assert.Equal(leds, lit);
            }
        }

        [Fact]
        public void IdleShowsAwayThenTheStateBeforeAndAvailableIdleShowsAsAway()
        {
            using (var program = new RunningProgram())
            {
                // Kept as object because OnIdle and OnActive are reached by reflection through
                // Member, not by waiting out the real idle time.
                object idle = program.Get<IdleManager>("idleManager");
                program.ChooseStatus(Busy);
                // Going idle shows yellow. Going active again brings back Busy's red, and the
                // state is Busy again, not Away.
                Member(idle, "OnIdle");
                RunningProgram.WaitForColor("#FFFF00");
                Member(idle, "OnActive");
                RunningProgram.WaitForColor("#FF0000");
                Assert.Equal(Busy, program.Light.NotificationState);

                // Lync reports AvailableIdle, which has no colour of its own.
                program.Settings.Notifications[Away].ColorPreset = ColorPresetEnum.Blue;
                program.Light.NotificationState = NotificationStateEnum.AvailableIdle;
                // With Away's colour set to blue, AvailableIdle shows blue, which means it borrows
                // Away's colour.
                RunningProgram.WaitForColor("#0000FF");
            }
        }
    }
}
