/*
 * Exercises the program's WinForms controls one at a time, without starting the whole program.
 * NotificationSelector must copy edits into the NotificationSettings it was given. The status
 * popup must answer keys with a state. LogForm must take lines before it has a handle and from
 * other threads. CardLayoutControl must size its pages. Because StatusSelectorForm.DisplayForm
 * does not return until its form closes, Popup types the keys from a WinForms timer whose ticks
 * run while DisplayForm waits. The "Program" collection makes xUnit run these tests one after
 * another with the other tests in that collection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Xunit;

namespace BlinkStickStatus.Tests
{
    [Collection("Program")]
    public class ControlsTests
    {
        /// <summary>
        /// Single throws unless exactly one combo has a first item of type T, so each enum's combo
        /// must be filled and be the only one of its kind.
        /// </summary>
        private static ComboBox ComboOf<T>(Control selector)
        {
            return selector.Controls.OfType<ComboBox>().Single(c => c.Items.Count > 0 && c.Items[0] is T);
        }

        [Fact]
        public void SelectorEditsWriteIntoNotificationAndRaiseSettingsChanged()
        {
            using (var selector = new NotificationSelector())
            {
                var notification = new NotificationSettings(true, ColorPresetEnum.Red, TypePresetEnum.Morph, SpeedPresetEnum.Medium);
                int raised = 0;
                selector.SettingsChanged += (o, e) => raised++;

                // Assigning a notification only loads the combos; raised stays 0.
                selector.Notification = notification;
                Assert.Equal(0, raised);
                Assert.Equal(TypePresetEnum.Morph, ComboOf<TypePresetEnum>(selector).SelectedItem);

                ComboOf<TypePresetEnum>(selector).SelectedItem = TypePresetEnum.Blink;
                ComboOf<SpeedPresetEnum>(selector).SelectedItem = SpeedPresetEnum.Fast;
                ComboOf<ColorPresetEnum>(selector).SelectedItem = ColorPresetEnum.Blue;
                selector.Controls.OfType<CheckBox>().Single().Checked = false;

                // Each of the four edits raises SettingsChanged once.
                Assert.Equal(4, raised);
                // The edits land in the same object that was assigned, not in a copy the test
                // would have to read back.
                Assert.Equal("False Blue Blink Fast", string.Join(" ", notification.Enabled, notification.ColorPreset, notification.TypePreset, notification.SpeedPreset));

                // Clearing the notification disables the combos and raises nothing.
                selector.Notification = null;
                Assert.Equal(4, raised);
                Assert.False(ComboOf<TypePresetEnum>(selector).Enabled);
            }
        }

        // Sends the keys the way typed keys go, from the focused control up to the form (SendKeys
        // reaches nothing under Mono without a window manager); gives up after ten seconds.
        private static NotificationStateEnum Popup(NotificationStateEnum current, params Keys[] keys)
        {
            int ticks = 0;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (o, e) =>
                {
                    Form form = Application.OpenForms.OfType<StatusSelectorForm>().FirstOrDefault();
                    // The tick counter advances only while the popup is visible. The first visible
                    // tick is skipped to give the form 100 ms more, the keys go in on tick 2, and
                    // after tick 100 (about ten seconds) the timer closes the form itself.
                    if (form == null || !form.Visible || ++ticks == 1)
                        return;
                    if (ticks > 100)
                    {
                        timer.Stop();
                        form.Close();
                        return;
                    }
                    if (ticks > 2)
                        return;
                    RunningProgram.TypeKeys(form, keys);
                };
                timer.Start();
                // Each tick is handled while this call waits, so the result is whatever the form
                // answered when the keys or the timer closed it.
                NotificationStateEnum result = StatusSelectorForm.DisplayForm(new ApplicationSettings(), current);
                // More than 100 ticks means the timer closed the form, so the typed keys never
                // produced an answer.
                Assert.True(ticks <= 100, "the popup ignored the keys");
                return result;
            }
        }

        [Fact]
        public void PopupAnswersTheChosenStateOrOfflineOnEscape()
        {
            // The list runs Available, Busy, Do Not Disturb, ... starting on the current state.
            Assert.Equal(NotificationStateEnum.Offline, Popup(NotificationStateEnum.Busy, Keys.Escape));
            Assert.Equal(NotificationStateEnum.Busy, Popup(NotificationStateEnum.Busy, Keys.Enter));
            // From Busy, one Down reaches Do Not Disturb, the next row.
            Assert.Equal(NotificationStateEnum.DoNotDisturb, Popup(NotificationStateEnum.Busy, Keys.Down, Keys.Enter));
            // Busy is the second row, so the first Up reaches Available; the second Up finds no
            // row above and stays there.
            Assert.Equal(NotificationStateEnum.Available, Popup(NotificationStateEnum.Busy, Keys.Up, Keys.Up, Keys.Enter));
        }

        [Fact]
        public void LogFormShowsLinesFromBeforeItsHandleAndFromOtherThreads()
        {
            using (var form = new LogForm())
            {
                // This line arrives before Show, while the form has no handle yet.
                form.AppendLine("first");
                form.Show();
                Thread thread = new Thread(() => form.AppendLine("second"));
                thread.Start();
                thread.Join();

                TextBox box = form.Controls.OfType<TextBox>().Single();
                // Pumps messages for up to about two seconds (200 rounds of 10 ms) until the line
                // from the other thread shows in the box.
                for (int i = 0; i < 200 && !box.Text.Contains("second"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Blank lines are dropped, so only the order and the text of the two lines are
                // checked.
                Assert.Equal(new[] { "first", "second" }, box.Lines.Where(l => l != "").ToArray());

                // Close only hides this form and leaves it undisposed, so it can be shown again.
                form.Close();
                Assert.False(form.IsDisposed);
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void CardLayoutPagesFillTheControl()
        {
            using (var form = new Form())
            {
                var cards = new CardLayoutControl { Size = new Size(337, 344) };
                cards.TabPages.Add(new TabPage("a"));
                cards.TabPages.Add(new TabPage("b"));
                form.Controls.Add(cards);
                form.Show();
                cards.SelectedIndex = 1;
                Application.DoEvents();

                // The selected page must cover the whole client area, with no room left for a tab
                // strip.
                Assert.Equal(cards.ClientRectangle, cards.TabPages[1].Bounds);
            }
        }
    }
}
