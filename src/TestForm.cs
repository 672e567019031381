/*
 * Test window for setting the notification state by hand. While the Lync checkbox is ticked, the
 * manual status picker is disabled, and each toggle raises EventFromLyncSettingChanged. Otherwise,
 * a status chosen in the combo box or the status selector dialog is written to
 * NotificationManager. NotificationManager and Settings must be assigned before those handlers
 * run.
 */
using System;
using System.Windows.Forms;
using BlinkStickStatus.Classes;

namespace BlinkStickStatus
{
    public partial class TestForm : Form
    {
        /// <summary>
        /// Unless set to true, closing is cancelled, so the form is only hidden.
        /// </summary>
        public bool AllowExit = false;

        public event EventHandler<EventArgs> EventFromLyncSettingChanged;
        public ApplicationSettings Settings { get; set; }

        protected void OnEventFromLyncSettingChanged()
        {
            if (EventFromLyncSettingChanged != null)
            {
                EventFromLyncSettingChanged(this, new EventArgs());
            }
        }

        public bool EnableEventsFromLync
        {
            get { return checkBoxEnableLync.Checked; }
        }
        public NotificationManager NotificationManager { get; set; }
        
        public TestForm()
        {
            InitializeComponent();

            #region Initialise the form

            foreach (var stateValue in Enum.GetValues(typeof(NotificationStateEnum)))
            {
                comboBoxStatus.Items.Add(stateValue);
            }

            checkBoxEnableLync.Checked = true;

            // Runs the handler so the status controls start disabled, matching the ticked box.
            checkBoxEnableLync_CheckedChanged(null, null);

            #endregion
        }

        private void comboBoxStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxStatus.SelectedIndex >= 0)
            {
                // Index equals the enum value because items were added in declaration order and
                // the values run 0 to 10 without gaps.
                this.NotificationManager.NotificationState = (NotificationStateEnum)comboBoxStatus.SelectedIndex;
            }
        }

        private void checkBoxEnableLync_CheckedChanged(object sender, EventArgs e)
        {
            comboBoxStatus.Enabled = !checkBoxEnableLync.Checked;
            labelTestStatus.Enabled = !checkBoxEnableLync.Checked;
            OnEventFromLyncSettingChanged();
        }

        private void TestForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = !AllowExit;
            this.Hide();
        }

        private void buttonStatusSelectorForm_Click(object sender, EventArgs e)
        {
            var state = StatusSelectorForm.DisplayForm(this.Settings, NotificationManager.NotificationState);

            // An Offline result leaves the current state unchanged.
            if (state != NotificationStateEnum.Offline)
            {
                this.NotificationManager.NotificationState = state;
            }
        }
    }
}
