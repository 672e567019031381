/*
 * Drives the whole program through RunningProgram: it edits the settings page's controls, clicks
 * its buttons and answers its dialogs, then checks what the form shows, what was saved and the
 * colours sent to the device. Each test keeps its program in p, and Dispose exits it, so the next
 * test in the "Program" collection starts cleanly in the same process. Helpers reach controls by
 * field name through reflection. The last tests use ApplicationSettings and NotificationSettings
 * directly, with no program running.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Microsoft.Win32;
using Newtonsoft.Json;
using Xunit;
using static BlinkStickStatus.Classes.ColorPresetEnum;
using static BlinkStickStatus.Classes.NotificationStateEnum;
using static BlinkStickStatus.Tests.RunningProgram;

namespace BlinkStickStatus.Tests
{
    [Collection("Program")]
    public class SettingsTests : IDisposable
    {
        private RunningProgram p;

        /// <summary>
        /// The null check covers the tests that never start a program.
        /// </summary>
        public void Dispose() => this.p?.Dispose();

        /// <summary>
        /// The null-conditional gives null when the form has no such field, so asking a
        /// non-message-box form for msgbox_text returns null instead of throwing.
        /// </summary>
        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(owner);

        /// <summary>
        /// Each state's selector holds several combo boxes, and the one wanted is the only one
        /// containing the value; for example, Red is only in the colour box. Single throws if no
        /// box, or more than one, holds the value.
        /// </summary>
        private ComboBox Combo(string state, object value) => this.p.Get<Control>("notificationSelector" + state).Controls.OfType<ComboBox>().Single(c => c.Items.Contains(value));

        private void Pick(string state, object value) => this.Combo(state, value).SelectedItem = value;

        private void Edit(int minutes, ColorPresetEnum color)
        {
            this.p.Get<NumericUpDown>("numericUpDownAwayTimeout").Value = minutes;
            this.Pick("Available", color);
        }

        /// <summary>
        /// Shows the timeout box, the idle manager's timeout and the Available colour; Edit(7,
        /// Blue) gives "7 420 Blue", since the idle timeout is in seconds.
        /// </summary>
        private string Shown() =>
            this.p.Get<NumericUpDown>("numericUpDownAwayTimeout").Value + " " + this.p.Get<IdleManager>("idleManager").IdleTimeout + " " + this.Combo("Available", Red).SelectedItem;

        // Answers the file dialog the handler opens with the path, then closes what stays or follows; returns a message box's text.
        private string ChooseFile(string handler, string path)
        {
            string message = null;
            using (var timer = new Timer { Interval = 100 })
            {
                // Every 100 ms, each modal form is closed, keeping the last message-box text seen.
                // The timer only starts once the path is typed, so it cannot close the file dialog
                // before it is answered.
                timer.Tick += (o, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => { message = Field<string>(f, "msgbox_text") ?? message; f.Close(); });
                AnswerDialog(() => this.p.Click(handler), dialog =>
                {
                    // The path box is found as the dialog's only combo box with the editable
                    // DropDown style.
                    dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    timer.Start();
                    dialog.AcceptButton.PerformClick();
                });
            }
            // Stays null when no message box followed, as after a successful export.
            return message;
        }

        [Fact]
        public void SettingsAreKeptAfterExitAndStart()
        {
            this.p = new RunningProgram();
            this.Edit(7, Blue);
            this.p.Get<CheckBox>("checkBoxEnablePopupHotkey").Checked = false;
            this.p.Call("checkBoxEnablePopupHotkey_CheckedChanged", null, EventArgs.Empty); // as a click does
            this.p.Dispose();
            // fresh: false keeps the settings folder, so the new program loads what the last one
            // saved.
            this.p = new RunningProgram(fresh: false);
            Assert.Equal("7 420 Blue False", this.Shown() + " " + this.p.Get<CheckBox>("checkBoxEnablePopupHotkey").Checked);
            // With the popup hotkey turned off and saved, no keyboard hook is created at start.
            Assert.Null(this.p.Get<KeyboardHook>("keyboardHook"));
            WaitForColor("#0000FF");
        }

        [Fact]
        public void ExportImportsBackAndABrokenFileChangesNothing()
        {
            string file = Path.Combine(Folder, "export.json");
            File.Delete(file);
            this.p = new RunningProgram();
            this.Edit(9, Orange);
            this.ChooseFile("buttonExport", file);
            // The values are changed after export so that the import's effect can be seen, both on
            // the form and on the light.
            this.Edit(20, Red);
            WaitForColor("#FF0000");
            this.ChooseFile("buttonImport", file);
            Assert.Equal("9 540 Orange", this.Shown());
            WaitForColor("#FF8000");

            // A lone brace is not valid JSON; the import reports it in a message box and leaves
            // the shown values as they were.
            File.WriteAllText(file, "{");
            Assert.StartsWith("Unable to import settings: ", this.ChooseFile("buttonImport", file));
            Assert.Equal("9 540 Orange", this.Shown());
        }

        [Fact]
        public void ResetConfirmedShowsAndAppliesTheDefaults()
        {
            this.p = new RunningProgram();
            this.Edit(30, Blue);
            WaitForColor("#0000FF");
            // The reset asks for confirmation first; its accept button confirms.
            AnswerDialog(() => this.p.Click("buttonResetSettings"), box => box.AcceptButton.PerformClick());
            // The defaults: 15 minutes (900 seconds of idle timeout) and Green.
            Assert.Equal("15 900 Green", this.Shown());
            WaitForColor("#00FF00");
        }

        [Fact]
        public void BlinkStickDialogListsSerialsAndAppliesValuesOrDefaults()
        {
            // Each device-file line is serial, model and a number; two devices are plugged in
            // here, so the dialog lists both serials.
            this.p = new RunningProgram("BS000000-1.0 BlinkStick 0\n" + Serial + " BlinkStickPro 2");
            string listed = null;
            AnswerDialog(() => this.p.Click("buttonBlinkStickSettings"), dialog =>
            {
                listed = string.Join(" ", Field<ComboBox>(dialog, "comboBoxBlinkStickSerialNumber").Items.Cast<string>());
                ((BlinkStickSettingsForm)dialog).LoadSettings(new BlinkStickSettings { SerialNumber = Serial, Brightness = 50, Channel = 1, NumberOfLeds = 3 });
                dialog.AcceptButton.PerformClick();
            });
            Assert.Equal("BS000000-1.0 " + Serial, listed);
            // Brightness 50 halves Available's green, from #00FF00 to #008000. Three LEDs on
            // channel 1 make index 2 the last one lit, so index 3 is never sent a colour.
            WaitForColor("#008000", 1, 2);
            Assert.Null(LastColor(1, 3));

            AnswerDialog(() => this.p.Click("buttonBlinkStickSettings"), dialog => { Field<Button>(dialog, "buttonDefaults").PerformClick(); dialog.AcceptButton.PerformClick(); });
            // Comparing serialized JSON checks every saved property against a fresh instance's
            // defaults at once.
            Assert.Equal(JsonConvert.SerializeObject(new BlinkStickSettings()), JsonConvert.SerializeObject(this.p.Settings.BlinkStick));
        }

        [Fact]
        public void SelectorEditsChangeTheLightAndTheMenuDots()
        {
            this.p = new RunningProgram();
            WaitForColor("#00FF00");
            // Disabling Available's notification turns the light off, shown as black.
            this.p.Get<Control>("notificationSelectorAvailable").Controls.OfType<CheckBox>().Single().Checked = false;
            WaitForColor("#000000");
            // The menu is opened again after the colour edit so the Busy item's image is redrawn;
            // its centre pixel must then be blue.
            Action openMenu = () => this.p.Call("statusToolStripMenuItem_DropDownOpening", null, EventArgs.Empty);
            openMenu();
            this.p.ChooseStatus(Busy);
            this.Pick("Busy", Blue);
            WaitForColor("#0000FF");
            openMenu();
            Assert.Equal(Color.Blue.ToArgb(), ((Bitmap)this.p.Get<ToolStripMenuItem>("toolStripMenuItemBusy").Image).GetPixel(8, 8).ToArgb());

            this.Pick("Busy", TypePresetEnum.Blink);
            this.Pick("Busy", SpeedPresetEnum.Slow);
            // Blink goes through an off phase, so black is eventually sent; the speed change must
            // reach the notification manager's own settings.
            WaitForColor("#000000");
            Assert.Equal(SpeedPresetEnum.Slow, this.p.Light.Settings.Notifications[Busy].SpeedPreset);

            // The state is set on the manager directly; the IM selector's edits then apply to the
            // light at once.
            this.p.Light.NotificationState = IncommingIM;
            this.Pick("IM", Orange);
            WaitForColor("#FF8000");
        }

        [Fact]
        public void AdvancedPageLogsToFileAndRegistersStartup()
        {
            string log = Path.Combine(SettingsFolder, "Logs", "BlinkStickStatus.log"), run = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run";
            this.p = new RunningProgram();
            // Nothing has been logged yet, so the link reports that the folder is missing.
            Assert.Contains("Log folder does not exist", AnswerDialog(() => this.p.Call("linkLabelOpenLogFolder_LinkClicked", null, null)));
            var level = this.p.Get<ComboBox>("comboBoxlogLevel");
            // Busy is chosen at level 1 and Away at level 0, so only the first status change is
            // written to the file.
            level.SelectedIndex = 1;
            this.p.ChooseStatus(Busy);
            level.SelectedIndex = 0;
            this.p.ChooseStatus(Away);
            Assert.Contains("to Busy", File.ReadAllText(log));
            Assert.DoesNotContain("to Away", File.ReadAllText(log));

            var start = this.p.Get<CheckBox>("checkBoxStartWithWindows");
            start.Checked = true;
            // The Run value is the executable path in quotes; the registry is file-backed in the
            // tests' folder, as RunningProgram sets up.
            Assert.Equal("\"" + Application.ExecutablePath + "\"", Registry.GetValue(run, "BlinkStickStatus", null));
            start.Checked = false;
            Assert.Null(Registry.GetValue(run, "BlinkStickStatus", null));
        }

        [Fact]
        public void MenuListSwitchesPagesAndAboutShowsVersionAndLinks()
        {
            this.p = new RunningProgram();
            // Via the left list's last entry.
            this.p.Click("aboutToolStripMenuItem");
            // The about item switches the card layout to the about page, and all three links must
            // sit on that page.
            var about = this.p.Get<CardLayoutControl>("cardLayoutControl").SelectedTab;
            Assert.Same(this.p.Get<TabPage>("tabPageAbout"), about);
            Assert.Equal("1.0-Debug", this.p.Get<Label>("labelVersionNumber").Text);
            Assert.Equal("Copyright © Example Devices Co. 2014-" + DateTime.Now.Year, this.p.Get<Label>("labelCopyright").Text);
            Assert.All(new[] { "BlinkStickDotCom", "SupportForums", "SupportEmail" }, link => Assert.Same(about, this.p.Get<LinkLabel>("linkLabel" + link).Parent));
        }

        [Fact]
        public void DebugLogAndTestWindowsWork()
        {
            this.p = new RunningProgram();
            // Index 2 makes the status change reach the log window.
            this.p.Get<ComboBox>("comboBoxlogLevel").SelectedIndex = 2;
            this.p.Click("logToolStripMenuItem");
            var logForm = this.p.Get<LogForm>("logForm");
            this.p.ChooseStatus(Busy);
            // The log window fills as messages are handled, so WaitFor keeps them flowing until
            // the line appears.
            WaitFor(() => logForm.Visible && logForm.Controls[0].Text.Contains("to Busy"), "the line");
            logForm.Close();

            this.p.Click("testToolStripMenuItem");
            var test = this.p.Get<TestForm>("testForm");
            // Lync is turned off so the status box is enabled and sets the light's state directly.
            Field<CheckBox>(test, "checkBoxEnableLync").Checked = false;
            var status = Field<ComboBox>(test, "comboBoxStatus");
            Assert.True(test.Visible && status.Enabled);
            status.SelectedItem = OnCall;
            Assert.Equal(OnCall, this.p.Light.NotificationState);

            // The selector button opens a dialog whose text starts with "Select Status";
            // AnswerDialog closes it.
            Assert.StartsWith("Select Status", AnswerDialog(() => Field<Button>(test, "buttonStatusSelectorForm").PerformClick()));
            test.Close();
        }

        /// <summary>
        /// Flattens every setting, plus the Offline notification only, into one string in a fixed
        /// order; an empty serial shows up as two spaces in a row.
        /// </summary>
        private static string Describe(ApplicationSettings s)
        {
            var n = s.Notifications[Offline];
            return string.Join(" ", s.FirstTimeLoad, s.ApplicationMode, s.AutoAwayMinutes, s.LogLevel, s.StartWithWindows, s.Lync.CallAndIMNotificationsWhenLocked, s.BlinkStick.SerialNumber,
                s.BlinkStick.NumberOfLeds, s.BlinkStick.Channel, s.BlinkStick.Brightness, s.Popup.Enabled, s.Popup.Modifier, s.Popup.Key, n.Enabled, n.ColorPreset, n.CustomColor.Name, n.TypePreset, n.SpeedPreset);
        }

        [Fact]
        public void LoadGivesDefaultsOrWhatWasSavedAndThrowsOnABrokenFile()
        {
            // Without a settings folder, Load finds no file and gives the defaults, with
            // FirstTimeLoad true.
            if (Directory.Exists(SettingsFolder)) Directory.Delete(SettingsFolder, true);
            var s = new ApplicationSettings();
            s.Load();
            Assert.Equal("True Manual 15 Off False False  8 0 100 True Alt, Control S True Custom Black Morph Medium", Describe(s));

            s = new ApplicationSettings { ApplicationMode = ApplicationModeEnum.Lync, AutoAwayMinutes = 42, LogLevel = LogLevelEnum.Full, StartWithWindows = true,
                BlinkStick = { SerialNumber = "BS9", NumberOfLeds = 5, Channel = 2, Brightness = 30 }, Lync = { CallAndIMNotificationsWhenLocked = true },
                Popup = { Enabled = false, Modifier = Classes.ModifierKeys.Win, Key = Keys.F7 } };
            // FromArgb(1, 2, 3) is opaque, so the colour's name reads "ff010203" once it is loaded
            // back.
            s.Notifications[Offline] = new NotificationSettings(true, Blue, TypePresetEnum.Flash, SpeedPresetEnum.Fast) { CustomColor = Color.FromArgb(1, 2, 3) };
            string file = Path.Combine(Folder, "all.json");
            s.Save(file);
            s = new ApplicationSettings();
            s.Load(file);
            Assert.Equal("False Lync 42 Full True True BS9 5 2 30 False Win F7 True Blue ff010203 Flash Fast", Describe(s));

            File.WriteAllText(file, "{");
            // Load throws on broken JSON, whereas the form's import catches the error and shows a
            // message instead.
            Assert.ThrowsAny<JsonException>(() => s.Load(file));
        }

        [Fact]
        public void PresetsGiveTheirColoursAndDescriptionsFitTheTooltip()
        {
            // The custom colour has zero alpha, but SelectedColor comes back opaque: 10, 20, 30
            // becomes FF0A141E.
            var n = new NotificationSettings { CustomColor = Color.FromArgb(0, 10, 20, 30) };
            Assert.Equal("FFFF0000 FF00FF00 FF0000FF FFFFFF00 FFFF8000 FF0A141E", string.Join(" ",
                new[] { Red, Green, Blue, Yellow, Orange, Custom }.Select(c => { n.ColorPreset = c; return n.SelectedColor.ToArgb().ToString("X8"); })));
            // Every state's description must be 1 to 43 characters long to fit the tooltip.
            Assert.All(Enum.GetValues(typeof(NotificationStateEnum)).Cast<NotificationStateEnum>(), state => Assert.InRange(NotificationSettings.GetDescription(state).Length, 1, 43));
        }
    }
}
