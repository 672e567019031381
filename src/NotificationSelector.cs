/*
 * Edits one NotificationSettings object in place through a checkbox, three drop-downs filled with
 * enum values and a colour button. Data moves two ways: SettingsToControls copies the object into
 * the editors while ignoreComponentUpdate is set, and each editor's handler writes its one field
 * back and raises SettingsChanged. The flag is needed because setting Checked or SelectedItem from
 * code fires the same handlers a user edit does. NotificationState only drives the label text and
 * is set apart from Notification.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BlinkStickStatus.Classes;

namespace BlinkStickStatus
{
    /// <summary>
    /// Shows one notification state's description and edits its NotificationSettings in place:
    /// whether it is enabled, its colour, its pattern and the pattern's speed.
    /// </summary>
    public class NotificationSelector : UserControl
    {
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.CheckBox checkBoxEnabled;
        private System.Windows.Forms.ComboBox comboBoxColor;
        private System.Windows.Forms.Button buttonCustomColor;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.ComboBox comboBoxSpeed;

        /// <summary>
        /// Set while the editors are filled from Notification, so filling them isn't taken for a
        /// user edit.
        /// </summary>
        private bool ignoreComponentUpdate;

        private NotificationSettings notification;
        private NotificationStateEnum notificationState;

        /// <summary>
        /// Raised after each user edit has been written into Notification.
        /// </summary>
        public event EventHandler<EventArgs> SettingsChanged;

        /// <summary>
        /// The settings this control edits. Null leaves the editors empty and disabled. Setting it
        /// fills the editors without raising SettingsChanged.
        /// </summary>
        public NotificationSettings Notification
        {
            get { return this.notification; }
            set
            {
                this.notification = value;
                this.SettingsToControls();
            }
        }

        /// <summary>
        /// The state whose description the control shows.
        /// </summary>
        public NotificationStateEnum NotificationState
        {
            get { return this.notificationState; }
            set
            {
                this.notificationState = value;
                this.labelDescription.Text = NotificationSettings.GetDescription(value);
            }
        }

        public NotificationSelector()
        {
            InitializeComponent();

            // The combos hold the boxed enum values themselves, in Enum.GetValues order, so
            // SelectedItem can be set straight from the settings and cast back in the handlers.
            foreach (var value in Enum.GetValues(typeof(ColorPresetEnum)))
            {
                this.comboBoxColor.Items.Add(value);
            }
            foreach (var value in Enum.GetValues(typeof(TypePresetEnum)))
            {
                this.comboBoxType.Items.Add(value);
            }
            foreach (var value in Enum.GetValues(typeof(SpeedPresetEnum)))
            {
                this.comboBoxSpeed.Items.Add(value);
            }

            this.NotificationState = NotificationStateEnum.Available;
            // notification is still null here, so the editors start disabled and empty until
            // Notification is set.
            this.SettingsToControls();
        }

        protected void OnSettingsChanged()
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(this, new EventArgs());
            }
        }

        private void SettingsToControls()
        {
            this.ignoreComponentUpdate = true;
            // The finally clears the flag even if filling throws; left set, it would make every
            // later user edit go unrecorded.
            try
            {
                bool hasNotification = this.notification != null;

                this.checkBoxEnabled.Enabled = hasNotification;
                this.comboBoxColor.Enabled = hasNotification;
                this.buttonCustomColor.Enabled = hasNotification;
                this.comboBoxType.Enabled = hasNotification;
                this.comboBoxSpeed.Enabled = hasNotification;

                if (hasNotification)
                {
                    this.checkBoxEnabled.Checked = this.notification.Enabled;
                    // Setting SelectedItem raises SelectedIndexChanged, whose handler returns
                    // early because of the flag.
                    this.comboBoxColor.SelectedItem = this.notification.ColorPreset;
                    this.comboBoxType.SelectedItem = this.notification.TypePreset;
                    this.comboBoxSpeed.SelectedItem = this.notification.SpeedPreset;
                    // The button shows the effective colour, so for a preset it shows the preset
                    // rather than CustomColor; Orange shows 255,128,0.
                    this.buttonCustomColor.BackColor = this.notification.SelectedColor;
                }
                else
                {
                    this.checkBoxEnabled.Checked = false;
                    // Index -1 clears the selection, and that is why the combo handlers check
                    // SelectedIndex before casting.
                    this.comboBoxColor.SelectedIndex = -1;
                    this.comboBoxType.SelectedIndex = -1;
                    this.comboBoxSpeed.SelectedIndex = -1;
                    this.buttonCustomColor.BackColor = SystemColors.Control;
                }
            }
            finally
            {
                this.ignoreComponentUpdate = false;
            }
        }

        private void checkBoxEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (this.ignoreComponentUpdate || this.notification == null)
                return;

            this.notification.Enabled = this.checkBoxEnabled.Checked;
            OnSettingsChanged();
        }

        private void comboBoxColor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With nothing selected SelectedItem is null, and unboxing null to the enum would
            // throw, so the index is checked first.
            if (this.ignoreComponentUpdate || this.notification == null || this.comboBoxColor.SelectedIndex < 0)
                return;

            this.notification.ColorPreset = (ColorPresetEnum)this.comboBoxColor.SelectedItem;
            // Picking Custom here shows the stored CustomColor, which is white unless the colour
            // dialog has set it.
            this.buttonCustomColor.BackColor = this.notification.SelectedColor;
            OnSettingsChanged();
        }

        private void buttonCustomColor_Click(object sender, EventArgs e)
        {
            // No ignoreComponentUpdate check is needed, because SettingsToControls only sets
            // BackColor and never clicks the button.
            if (this.notification == null)
                return;

            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog opens on the effective colour, so pressing OK unchanged still
                // switches to Custom; from Green, CustomColor becomes 0,255,0 and the preset
                // becomes Custom.
                dialog.Color = this.notification.SelectedColor;
                dialog.FullOpen = true;
                // Cancelling leaves the settings as they were and raises no event.
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                this.notification.CustomColor = dialog.Color;
                this.notification.ColorPreset = ColorPresetEnum.Custom;
            }

            // Shows the new colour without going through the combo's handler again.
            this.SettingsToControls();
            OnSettingsChanged();
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreComponentUpdate || this.notification == null || this.comboBoxType.SelectedIndex < 0)
                return;

            this.notification.TypePreset = (TypePresetEnum)this.comboBoxType.SelectedItem;
            OnSettingsChanged();
        }

        private void comboBoxSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ignoreComponentUpdate || this.notification == null || this.comboBoxSpeed.SelectedIndex < 0)
                return;

            this.notification.SpeedPreset = (SpeedPresetEnum)this.comboBoxSpeed.SelectedItem;
            OnSettingsChanged();
        }

        /// <summary>
        /// The layout is fixed in pixels on two rows inside the 290 by 54 control: the description
        /// and Enabled on top, then colour, custom button, pattern and speed below.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDescription = new System.Windows.Forms.Label();
            this.checkBoxEnabled = new System.Windows.Forms.CheckBox();
            this.comboBoxColor = new System.Windows.Forms.ComboBox();
            this.buttonCustomColor = new System.Windows.Forms.Button();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.comboBoxSpeed = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelDescription
            // 
            this.labelDescription.AutoEllipsis = true;
            this.labelDescription.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelDescription.Location = new System.Drawing.Point(0, 5);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(210, 17);
            this.labelDescription.TabIndex = 0;
            // 
            // checkBoxEnabled
            // 
            this.checkBoxEnabled.Location = new System.Drawing.Point(216, 3);
            this.checkBoxEnabled.Name = "checkBoxEnabled";
            this.checkBoxEnabled.Size = new System.Drawing.Size(72, 20);
            this.checkBoxEnabled.TabIndex = 1;
            this.checkBoxEnabled.Text = "Enabled";
            this.checkBoxEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEnabled_CheckedChanged);
            // 
            // comboBoxColor
            // 
            this.comboBoxColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColor.Location = new System.Drawing.Point(0, 28);
            this.comboBoxColor.Name = "comboBoxColor";
            this.comboBoxColor.Size = new System.Drawing.Size(76, 21);
            this.comboBoxColor.TabIndex = 2;
            this.comboBoxColor.SelectedIndexChanged += new System.EventHandler(this.comboBoxColor_SelectedIndexChanged);
            // 
            // buttonCustomColor
            // 
            this.buttonCustomColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCustomColor.Location = new System.Drawing.Point(80, 28);
            this.buttonCustomColor.Name = "buttonCustomColor";
            this.buttonCustomColor.Size = new System.Drawing.Size(24, 21);
            this.buttonCustomColor.TabIndex = 3;
            this.buttonCustomColor.UseVisualStyleBackColor = false;
            this.buttonCustomColor.Click += new System.EventHandler(this.buttonCustomColor_Click);
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(110, 28);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(88, 21);
            this.comboBoxType.TabIndex = 4;
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // comboBoxSpeed
            // 
            this.comboBoxSpeed.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpeed.Location = new System.Drawing.Point(204, 28);
            this.comboBoxSpeed.Name = "comboBoxSpeed";
            this.comboBoxSpeed.Size = new System.Drawing.Size(84, 21);
            this.comboBoxSpeed.TabIndex = 5;
            this.comboBoxSpeed.SelectedIndexChanged += new System.EventHandler(this.comboBoxSpeed_SelectedIndexChanged);
            // 
            // NotificationSelector
            // 
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.checkBoxEnabled);
            this.Controls.Add(this.comboBoxColor);
            this.Controls.Add(this.buttonCustomColor);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.comboBoxSpeed);
            this.Name = "NotificationSelector";
            this.Size = new System.Drawing.Size(290, 54);
            this.ResumeLayout(false);
        }
    }
}
