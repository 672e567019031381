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

                selector.Notification = notification;
                Assert.Equal(0, raised);
                Assert.Equal(TypePresetEnum.Morph, ComboOf<TypePresetEnum>(selector).SelectedItem);

                ComboOf<TypePresetEnum>(selector).SelectedItem = TypePresetEnum.Blink;
                ComboOf<SpeedPresetEnum>(selector).SelectedItem = SpeedPresetEnum.Fast;
                ComboOf<ColorPresetEnum>(selector).SelectedItem = ColorPresetEnum.Blue;
                selector.Controls.OfType<CheckBox>().Single().Checked = false;

                Assert.Equal(4, raised);
                Assert.Equal(TypePresetEnum.Blink, notification.TypePreset);
                Assert.Equal(SpeedPresetEnum.Fast, notification.SpeedPreset);
                Assert.Equal(ColorPresetEnum.Blue, notification.ColorPreset);
                Assert.False(notification.Enabled);

                // Filling the editors from another object neither raises nor writes into the old one.
                selector.Notification = new NotificationSettings();
                selector.Notification = null;
                Assert.Equal(4, raised);
                Assert.Equal(TypePresetEnum.Blink, notification.TypePreset);
                Assert.False(ComboOf<TypePresetEnum>(selector).Enabled);
            }
        }

        /// <summary>
        /// Shows the popup and types the keys once it has the focus; gives up after about ten
        /// seconds so a broken popup fails the test instead of hanging the run.
        /// </summary>
        private static NotificationStateEnum Popup(NotificationStateEnum current, string keys)
        {
            bool timedOut = false;
            int ticks = 0;
            NotificationStateEnum result;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (o, e) =>
                {
                    Form form = Application.OpenForms.OfType<StatusSelectorForm>().FirstOrDefault();
                    if (form == null)
                        return;
                    if (++ticks > 100)
                    {
                        timer.Stop();
                        timedOut = true;
                        form.Close();
                        return;
                    }
                    if (!form.Visible || !form.ContainsFocus)
                        return;
                    timer.Stop();
                    SendKeys.SendWait(keys);
                };
                timer.Start();
                result = StatusSelectorForm.DisplayForm(new ApplicationSettings(), current);
            }
            Assert.False(timedOut, "the popup never took the focus or ignored the keys");
            return result;
        }

        [Fact]
        public void PopupAnswersOfflineOnEscape()
        {
            Assert.Equal(NotificationStateEnum.Offline, Popup(NotificationStateEnum.Busy, "{ESC}"));
        }

        [Fact]
        public void PopupAnswersTheStateChosenWithArrowsAndEnter()
        {
            // The list runs Available, Busy, Do Not Disturb, ... starting on the current state.
            Assert.Equal(NotificationStateEnum.Busy, Popup(NotificationStateEnum.Busy, "{ENTER}"));
            Assert.Equal(NotificationStateEnum.DoNotDisturb, Popup(NotificationStateEnum.Busy, "{DOWN}{ENTER}"));
            Assert.Equal(NotificationStateEnum.Available, Popup(NotificationStateEnum.Busy, "{UP}{ENTER}"));
        }

        [Fact]
        public void LogFormShowsLinesFromBeforeItsHandleAndFromOtherThreads()
        {
            using (var form = new LogForm())
            {
                form.AppendLine("first");
                form.Show();
                var thread = new Thread(() => form.AppendLine("second"));
                thread.Start();
                thread.Join();

                TextBox box = form.Controls.OfType<TextBox>().Single();
                for (int i = 0; i < 200 && !box.Text.Contains("second"); i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                Assert.Equal(new[] { "first", "second" }, box.Lines.Where(l => l != "").ToArray());

                // Closing only hides it, so it can be shown again.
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

                Assert.Equal(cards.ClientRectangle, cards.TabPages[1].Bounds);
            }
        }
    }
}
