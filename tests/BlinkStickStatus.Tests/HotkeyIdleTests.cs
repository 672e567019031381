/*
 * Tests the global hotkey (KeyboardHook) and the idle detection (IdleManager) on the real X
 * display the tests run on. Keys and mouse moves go through xdotool via RunningProgram.Xdo. Some
 * tests call the hook and the idle manager directly, and others start the whole program and check
 * the light's state and colour. Because a hotkey is held machine-wide, each test releases what it
 * registers: by Dispose, or by closing the settings window after a change. The "Program"
 * collection keeps xUnit from running these tests alongside the other tests in that collection.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Xunit;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// The popup's global hotkey and auto away, on the test's X display (keys and mouse by
    /// xdotool, which takes DISPLAY from the test run).
    /// </summary>
    [Collection("Program")]
    public class HotkeyIdleTests
    {
        private const ModifierKeys CtrlAlt = ModifierKeys.Control | ModifierKeys.Alt;
        /// <summary>
        /// Counts Move calls so that each call can put the pointer somewhere other than its last
        /// spot.
        /// </summary>
        private static int moves;

        private static void Move()
        {
            // ++moves % 2 * 50 alternates between 50 and 0. The first call goes to 150,150, the
            // second to 100,100, and so on, so every call is a real pointer move.
            RunningProgram.Xdo(string.Format("mousemove {0} {0}", 100 + ++moves % 2 * 50));
        }

        // Presses the keys; in the popup they open, goes one row down and presses Enter.
        private static string PressAndChooseNext(RunningProgram program, string keys, NotificationStateEnum next)
        {
            // The first action presses the keys and waits until the light reaches next. The second
            // answers the popup with Down and Enter, i.e. the row below the current state. The
            // returned string is what the first test checks for "Select Status".
            return RunningProgram.AnswerDialog(() =>
            {
                RunningProgram.Xdo("key " + keys);
                RunningProgram.WaitFor(() => program.Light.NotificationState == next, next + " chosen in the popup");
            }, popup => RunningProgram.TypeKeys(popup, Keys.Down, Keys.Enter));
        }

        private static bool IsFree(ModifierKeys modifier, Keys key)
        {
            // Disposing the probe hook releases the combination again if the registration
            // succeeded, so the check leaves nothing held.
            using (var hook = new KeyboardHook())
            {
                try
                {
                    hook.RegisterHotKey(modifier, key);
                    return true;
                }
                catch (InvalidOperationException)
                {
                    // Registration throws InvalidOperationException while another hook holds the
                    // same combination.
                    return false;
                }
            }
        }

        [Fact]
        public void HotkeyOpensThePopupAndItsChangesApplyWhenTheSettingsClose()
        {
            using (var program = new RunningProgram())
            {
                // Down from the starting state picks Busy, which the light then shows red.
                Assert.Contains("Select Status", PressAndChooseNext(program, "ctrl+alt+s", NotificationStateEnum.Busy));
                RunningProgram.WaitForColor("#FF0000");

                // Ctrl+B instead of Ctrl+Alt+S: nothing changes until the window closes.
                program.Get<CheckBox>("checkBoxPopupAlt").Checked = false;
                // Ctrl+B is chosen while the settings window is still open.
                program.Get<ComboBox>("comboBoxPopupKey").SelectedItem = Keys.B;
                // Until the window closes, the old Ctrl+Alt+S stays held and Ctrl+B stays free.
                Assert.False(IsFree(CtrlAlt, Keys.S));
                Assert.True(IsFree(ModifierKeys.Control, Keys.B));
                program.Click("buttonClose");
                // Closing the settings applies the change: Ctrl+Alt+S is released, and Ctrl+B now
                // opens the popup, where Down moves Busy to Do Not Disturb.
                Assert.True(IsFree(CtrlAlt, Keys.S));
                PressAndChooseNext(program, "ctrl+b", NotificationStateEnum.DoNotDisturb);

                CheckBox enabled = program.Get<CheckBox>("checkBoxEnablePopupHotkey");
                enabled.Checked = false;
                program.Call("checkBoxEnablePopupHotkey_CheckedChanged", enabled, EventArgs.Empty);
                program.Click("buttonClose");
                // With the hotkey disabled and the settings closed, Ctrl+B is held by nothing.
                Assert.True(IsFree(ModifierKeys.Control, Keys.B));
            }
        }

        [Fact]
        public void HotkeyHeldElsewhereAsksForAnotherOne()
        {
            using (var holder = new KeyboardHook())
            {
                // Holding Ctrl+Alt+S first makes the program's own registration fail at start-up,
                // which shows the dialog checked below.
                holder.RegisterHotKey(CtrlAlt, Keys.S);
                RunningProgram program = null;
                try
                {
                    Assert.Contains("Could not register hot key for status. Please change it in the settings", RunningProgram.AnswerDialog(() => program = new RunningProgram()));
                }
                finally
                {
                    // The program is disposed only if its constructor returned; the holder's using
                    // block then frees the hotkey.
                    if (program != null)
                    {
                        program.Dispose();
                    }
                }
            }
        }

        [Fact]
        public void HotkeyIsRefusedWhileHeldAndFreeAfterDispose()
        {
            var first = new KeyboardHook();
            KeyPressedEventArgs pressed = null;
            first.KeyPressed += (o, e) => pressed = e;
            first.RegisterHotKey(CtrlAlt, Keys.K);
            using (var second = new KeyboardHook())
            {
                // A second hook cannot take the combination while the first holds it.
                Assert.Throws<InvalidOperationException>(() => second.RegisterHotKey(CtrlAlt, Keys.K));
                RunningProgram.Xdo("key ctrl+alt+k");
                RunningProgram.WaitFor(() => pressed != null, "the key press");
                // The press reaches the hook that holds the combination, with the modifiers and
                // the key it was registered with.
                Assert.Equal(CtrlAlt + " " + Keys.K, pressed.Modifier + " " + pressed.Key);

                first.Dispose();
                // Once the first hook is disposed, the same registration on the second hook
                // succeeds.
                second.RegisterHotKey(CtrlAlt, Keys.K);
            }
        }

        [Fact]
        public void IdleIsRaisedOnceAndActiveOnceAndANewTimeoutAppliesAtOnce()
        {
            var idle = new IdleManager { IdleTimeout = 60 };
            int idles = 0, actives = 0;
            // The counters use Interlocked because the events may come on a thread other than the
            // test's.
            idle.Idle += (o, e) => Interlocked.Increment(ref idles);
            idle.Active += (o, e) => Interlocked.Increment(ref actives);
            Move();
            idle.Start();
            try
            {
                Thread.Sleep(2500);
                // With a 60-second timeout, 2.5 seconds without input raise no Idle.
                Assert.Equal(0, idles);
                idle.IdleTimeout = 1;
                // Lowering the timeout to one second takes effect on the running manager, without
                // a restart.
                RunningProgram.WaitFor(() => idles == 1, "Idle");
                Thread.Sleep(2500);
                Move();
                RunningProgram.WaitFor(() => actives == 1, "Active");
                // Another 2.5 seconds of staying idle did not raise Idle a second time before the
                // move raised Active.
                Assert.Equal(1, idles);
            }
            finally
            {
                idle.Stop();
            }
        }

        [Fact]
        public void ManualModeShowsAwayWhenIdleAndTheStateAgainOnInput()
        {
            using (var program = new RunningProgram())
            {
                // Takes the running program's own IdleManager from its field named "idleManager".
                IdleManager idle = program.Get<IdleManager>("idleManager");
                try
                {
                    program.ChooseStatus(NotificationStateEnum.Busy);
                    // The move restarts the idle time, so the one-second timeout is counted from
                    // here.
                    Move();
                    idle.IdleTimeout = 1;
                    // Idle turns the manually chosen Busy into Away, which the light shows yellow.
                    RunningProgram.WaitFor(() => program.Light.NotificationState == NotificationStateEnum.Away, "Away");
                    RunningProgram.WaitForColor("#FFFF00");
                    // The timeout goes back to 60 before the move, so the program does not go idle
                    // again straight after becoming active.
                    idle.IdleTimeout = 60;
                    Move();
                    // Input brings back the state chosen before Away, and the light returns to
                    // red.
                    RunningProgram.WaitFor(() => program.Light.NotificationState == NotificationStateEnum.Busy, "Busy again");
                    RunningProgram.WaitForColor("#FF0000");
                }
                finally
                {
                    // Exit leaves it running.
                    idle.Stop();
                }
            }
        }
    }
}
