/*
 * A modal settings dialog for a BlinkStick device. It lists the serial numbers of attached devices
 * that open successfully, offers LED counts 1 to 64, three channel choices and a brightness track
 * bar. The caller creates the form, calls LoadSettings to fill the controls from a settings
 * object, and after the dialog closes calls SaveSettings to copy the controls back. Brightness is
 * stored as ten times the track bar position.
 */
using System;
using System.Windows.Forms;
using BlinkStickDotNet;
using BlinkStickStatus.Classes;
using BlinkStickStatus.Properties;

namespace BlinkStickStatus
{
    public class BlinkStickSettingsForm : Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelSerialNumber;
        private System.Windows.Forms.Label labelChannel;
        private System.Windows.Forms.Label labelNumberOfLEDs;
        private System.Windows.Forms.ComboBox comboBoxBlinkStickSerialNumber;
        private System.Windows.Forms.Label labelSerialNumberHint;
        private System.Windows.Forms.RadioButton radioButtonChannelR;
        private System.Windows.Forms.RadioButton radioButtonChannelG;
        private System.Windows.Forms.RadioButton radioButtonChannelB;
        private System.Windows.Forms.ComboBox comboBoxNumberOfLEDs;
        private System.Windows.Forms.Label labelChannelHint;
        private System.Windows.Forms.Label labelNumberOfLEDsHint;
        private System.Windows.Forms.Button buttonRefreshBlinkStickInfo;
        private System.Windows.Forms.Label labelBrightness;
        private System.Windows.Forms.TrackBar trackBarBrightness;
        private System.Windows.Forms.Label labelOnePercent;
        private System.Windows.Forms.Label labelHundredPercent;
        private Button buttonDefaults;

        public BlinkStickSettingsForm()
        {
            InitializeComponent();

            RefreshBlinkSticks();

            // This runs after InitializeComponent, so the list exists before LoadSettings is
            // called. The items are boxed ints, so IndexOf with an int setting finds a match only
            // for values 1 to 64.
            for (int i = 1; i <= 64; i++)
            {
                comboBoxNumberOfLEDs.Items.Add(i);
            }
        }

        private void RefreshBlinkSticks()
        {
            comboBoxBlinkStickSerialNumber.Items.Clear();

            // The serial list is rebuilt from scratch on each call, so unplugged devices disappear
            // after a refresh.
            BlinkStick[] blinkSticks= BlinkStick.FindAll();
            foreach (BlinkStick blinkStick in blinkSticks)
            {
                // Only devices whose OpenDevice returns true are listed.
                if (blinkStick.OpenDevice())
                {
                    comboBoxBlinkStickSerialNumber.Items.Add(blinkStick.Serial);  
                }
            }
        }

        private void buttonRefreshBlinkStickInfo_Click(object sender, EventArgs e)
        {
            RefreshBlinkSticks();
        }

        public void LoadSettings(BlinkStickSettings blinkStickSettings)
        {
            comboBoxBlinkStickSerialNumber.Text = blinkStickSettings.SerialNumber;
            // A count outside 1 to 64 gives index -1, which leaves nothing selected.
            comboBoxNumberOfLEDs.SelectedIndex = comboBoxNumberOfLEDs.Items.IndexOf(blinkStickSettings.NumberOfLeds);
            radioButtonChannelR.Checked = blinkStickSettings.Channel == 0;
            radioButtonChannelG.Checked = blinkStickSettings.Channel == 1;
            radioButtonChannelB.Checked = blinkStickSettings.Channel == 2;
            // Integer division maps a setting of 55 to 5. The track bar accepts only 1 to 10 (the
            // default Maximum), so Brightness must be between 10 and 109.
            trackBarBrightness.Value = blinkStickSettings.Brightness/10;
        }

        public void SaveSettings(BlinkStickSettings blinkStickSettings)
        {
            blinkStickSettings.SerialNumber = comboBoxBlinkStickSerialNumber.Text;
            // An LED count must be selected before this is called, because the selected index is
            // used directly.
            blinkStickSettings.NumberOfLeds = (int)comboBoxNumberOfLEDs.Items[comboBoxNumberOfLEDs.SelectedIndex];
            // When no radio button is checked, the channel falls back to 0.
            if(radioButtonChannelR.Checked) blinkStickSettings.Channel = 0;
            else if (radioButtonChannelG.Checked) blinkStickSettings.Channel = 1;
            else if (radioButtonChannelB.Checked) blinkStickSettings.Channel = 2;
            else blinkStickSettings.Channel = 0;
            // Positions 1 to 10 are saved as 10 to 100.
            blinkStickSettings.Brightness = trackBarBrightness.Value*10;
        }

        private void buttonDefaults_Click(object sender, EventArgs e)
        {
            comboBoxBlinkStickSerialNumber.Text = "";
            comboBoxNumberOfLEDs.SelectedIndex = comboBoxNumberOfLEDs.Items.IndexOf(8);
            radioButtonChannelR.Checked = true;
            // Position 10 is the track bar maximum and is saved as 100.
            trackBarBrightness.Value = 10;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The track bar is wrapped in BeginInit and EndInit so that Minimum, Maximum and Value are
        /// applied together.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (BlinkStickSettingsForm));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelSerialNumber = new System.Windows.Forms.Label();
            this.labelChannel = new System.Windows.Forms.Label();
            this.labelNumberOfLEDs = new System.Windows.Forms.Label();
            this.comboBoxBlinkStickSerialNumber = new System.Windows.Forms.ComboBox();
            this.labelSerialNumberHint = new System.Windows.Forms.Label();
            this.radioButtonChannelR = new System.Windows.Forms.RadioButton();
            this.radioButtonChannelG = new System.Windows.Forms.RadioButton();
            this.radioButtonChannelB = new System.Windows.Forms.RadioButton();
            this.comboBoxNumberOfLEDs = new System.Windows.Forms.ComboBox();
            this.labelChannelHint = new System.Windows.Forms.Label();
            this.labelNumberOfLEDsHint = new System.Windows.Forms.Label();
            this.buttonRefreshBlinkStickInfo = new System.Windows.Forms.Button();
            this.labelBrightness = new System.Windows.Forms.Label();
            this.trackBarBrightness = new System.Windows.Forms.TrackBar();
            this.labelOnePercent = new System.Windows.Forms.Label();
            this.labelHundredPercent = new System.Windows.Forms.Label();
            this.buttonDefaults = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(191, 254);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(272, 254);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // labelSerialNumber
            // 
            this.labelSerialNumber.AutoSize = true;
            this.labelSerialNumber.Location = new System.Drawing.Point(28, 13);
            this.labelSerialNumber.Name = "labelSerialNumber";
            this.labelSerialNumber.Size = new System.Drawing.Size(76, 13);
            this.labelSerialNumber.TabIndex = 2;
            this.labelSerialNumber.Text = "Serial Number:";
            // 
            // labelChannel
            // 
            this.labelChannel.AutoSize = true;
            this.labelChannel.Location = new System.Drawing.Point(55, 137);
            this.labelChannel.Name = "labelChannel";
            this.labelChannel.Size = new System.Drawing.Size(49, 13);
            this.labelChannel.TabIndex = 3;
            this.labelChannel.Text = "Channel:";
            // 
            // labelNumberOfLEDs
            // 
            this.labelNumberOfLEDs.AutoSize = true;
            this.labelNumberOfLEDs.Location = new System.Drawing.Point(16, 191);
            this.labelNumberOfLEDs.Name = "labelNumberOfLEDs";
            this.labelNumberOfLEDs.Size = new System.Drawing.Size(88, 13);
            this.labelNumberOfLEDs.TabIndex = 4;
            this.labelNumberOfLEDs.Text = "Number of LEDs:";
            // 
            // comboBoxBlinkStickSerialNumber
            // 
            this.comboBoxBlinkStickSerialNumber.FormattingEnabled = true;
            this.comboBoxBlinkStickSerialNumber.Location = new System.Drawing.Point(110, 10);
            this.comboBoxBlinkStickSerialNumber.Name = "comboBoxBlinkStickSerialNumber";
            this.comboBoxBlinkStickSerialNumber.Size = new System.Drawing.Size(201, 21);
            this.comboBoxBlinkStickSerialNumber.Sorted = true;
            this.comboBoxBlinkStickSerialNumber.TabIndex = 5;
            // 
            // labelSerialNumberHint
            // 
            this.labelSerialNumberHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelSerialNumberHint.Location = new System.Drawing.Point(110, 36);
            this.labelSerialNumberHint.Name = "labelSerialNumberHint";
            this.labelSerialNumberHint.Size = new System.Drawing.Size(241, 28);
            this.labelSerialNumberHint.TabIndex = 6;
            this.labelSerialNumberHint.Text = "First BlinkStick found connected to the computer will be used when this setting is" +
    " empty";
            // 
            // radioButtonChannelR
            // 
            this.radioButtonChannelR.AutoSize = true;
            this.radioButtonChannelR.Location = new System.Drawing.Point(111, 135);
            this.radioButtonChannelR.Name = "radioButtonChannelR";
            this.radioButtonChannelR.Size = new System.Drawing.Size(33, 17);
            this.radioButtonChannelR.TabIndex = 7;
            this.radioButtonChannelR.TabStop = true;
            this.radioButtonChannelR.Text = "R";
            this.radioButtonChannelR.UseVisualStyleBackColor = true;
            // 
            // radioButtonChannelG
            // 
            this.radioButtonChannelG.AutoSize = true;
            this.radioButtonChannelG.Location = new System.Drawing.Point(147, 135);
            this.radioButtonChannelG.Name = "radioButtonChannelG";
            this.radioButtonChannelG.Size = new System.Drawing.Size(33, 17);
            this.radioButtonChannelG.TabIndex = 8;
            this.radioButtonChannelG.TabStop = true;
            this.radioButtonChannelG.Text = "G";
            this.radioButtonChannelG.UseVisualStyleBackColor = true;
            // 
            // radioButtonChannelB
            // 
            this.radioButtonChannelB.AutoSize = true;
            this.radioButtonChannelB.Location = new System.Drawing.Point(186, 135);
            this.radioButtonChannelB.Name = "radioButtonChannelB";
            this.radioButtonChannelB.Size = new System.Drawing.Size(32, 17);
            this.radioButtonChannelB.TabIndex = 9;
            this.radioButtonChannelB.TabStop = true;
            this.radioButtonChannelB.Text = "B";
            this.radioButtonChannelB.UseVisualStyleBackColor = true;
            // 
            // comboBoxNumberOfLEDs
            // 
            this.comboBoxNumberOfLEDs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxNumberOfLEDs.FormattingEnabled = true;
            this.comboBoxNumberOfLEDs.Location = new System.Drawing.Point(110, 188);
            this.comboBoxNumberOfLEDs.Name = "comboBoxNumberOfLEDs";
            this.comboBoxNumberOfLEDs.Size = new System.Drawing.Size(44, 21);
            this.comboBoxNumberOfLEDs.TabIndex = 10;
            // 
            // labelChannelHint
            // 
            this.labelChannelHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelChannelHint.Location = new System.Drawing.Point(110, 157);
            this.labelChannelHint.Name = "labelChannelHint";
            this.labelChannelHint.Size = new System.Drawing.Size(237, 17);
            this.labelChannelHint.TabIndex = 11;
            this.labelChannelHint.Text = "Applies only to BlinkStick Pro in Multi-LED mode";
            // 
            // labelNumberOfLEDsHint
            // 
            this.labelNumberOfLEDsHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelNumberOfLEDsHint.Location = new System.Drawing.Point(110, 214);
            this.labelNumberOfLEDsHint.Name = "labelNumberOfLEDsHint";
            this.labelNumberOfLEDsHint.Size = new System.Drawing.Size(241, 30);
            this.labelNumberOfLEDsHint.TabIndex = 12;
            this.labelNumberOfLEDsHint.Text = "Specify how many LEDs to control in Multi-LED mode for BlinkStick Pro, Square and" +
    " Strip";
            // 
            // buttonRefreshBlinkStickInfo
            // 
            this.buttonRefreshBlinkStickInfo.Image = global::BlinkStickStatus.Properties.Resources.arrow_refresh;
            this.buttonRefreshBlinkStickInfo.Location = new System.Drawing.Point(316, 8);
            this.buttonRefreshBlinkStickInfo.Name = "buttonRefreshBlinkStickInfo";
            this.buttonRefreshBlinkStickInfo.Size = new System.Drawing.Size(28, 23);
            this.buttonRefreshBlinkStickInfo.TabIndex = 17;
            this.buttonRefreshBlinkStickInfo.UseVisualStyleBackColor = true;
            this.buttonRefreshBlinkStickInfo.Click += new System.EventHandler(this.buttonRefreshBlinkStickInfo_Click);
            // 
            // labelBrightness
            // 
            this.labelBrightness.AutoSize = true;
            this.labelBrightness.Location = new System.Drawing.Point(45, 77);
            this.labelBrightness.Name = "labelBrightness";
            this.labelBrightness.Size = new System.Drawing.Size(59, 13);
            this.labelBrightness.TabIndex = 18;
            this.labelBrightness.Text = "Brightness:";
            // 
            // trackBarBrightness
            // 
            this.trackBarBrightness.AutoSize = false;
            this.trackBarBrightness.LargeChange = 3;
            this.trackBarBrightness.Location = new System.Drawing.Point(110, 77);
            this.trackBarBrightness.Minimum = 1;
            this.trackBarBrightness.Name = "trackBarBrightness";
            this.trackBarBrightness.Size = new System.Drawing.Size(237, 27);
            this.trackBarBrightness.TabIndex = 19;
            this.trackBarBrightness.Value = 10;
            // 
            // labelOnePercent
            // 
            this.labelOnePercent.AutoSize = true;
            this.labelOnePercent.Location = new System.Drawing.Point(116, 108);
            this.labelOnePercent.Name = "labelOnePercent";
            this.labelOnePercent.Size = new System.Drawing.Size(27, 13);
            this.labelOnePercent.TabIndex = 20;
            this.labelOnePercent.Text = "10%";
            // 
            // labelHundredPercent
            // 
            this.labelHundredPercent.AutoSize = true;
            this.labelHundredPercent.Location = new System.Drawing.Point(311, 106);
            this.labelHundredPercent.Name = "labelHundredPercent";
            this.labelHundredPercent.Size = new System.Drawing.Size(33, 13);
            this.labelHundredPercent.TabIndex = 21;
            this.labelHundredPercent.Text = "100%";
            // 
            // buttonDefaults
            // 
            this.buttonDefaults.Location = new System.Drawing.Point(12, 254);
            this.buttonDefaults.Name = "buttonDefaults";
            this.buttonDefaults.Size = new System.Drawing.Size(75, 23);
            this.buttonDefaults.TabIndex = 22;
            this.buttonDefaults.Text = "Defaults";
            this.buttonDefaults.UseVisualStyleBackColor = true;
            this.buttonDefaults.Click += new System.EventHandler(this.buttonDefaults_Click);
            // 
            // BlinkStickSettingsForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(359, 289);
            this.Controls.Add(this.buttonDefaults);
            this.Controls.Add(this.labelHundredPercent);
            this.Controls.Add(this.labelOnePercent);
            this.Controls.Add(this.trackBarBrightness);
            this.Controls.Add(this.labelBrightness);
            this.Controls.Add(this.buttonRefreshBlinkStickInfo);
            this.Controls.Add(this.labelNumberOfLEDsHint);
            this.Controls.Add(this.labelChannelHint);
            this.Controls.Add(this.comboBoxNumberOfLEDs);
            this.Controls.Add(this.radioButtonChannelB);
            this.Controls.Add(this.radioButtonChannelG);
            this.Controls.Add(this.radioButtonChannelR);
            this.Controls.Add(this.labelSerialNumberHint);
            this.Controls.Add(this.comboBoxBlinkStickSerialNumber);
            this.Controls.Add(this.labelNumberOfLEDs);
            this.Controls.Add(this.labelChannel);
            this.Controls.Add(this.labelSerialNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlinkStickSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BlinkStick Settings";
            ((System.ComponentModel.ISupportInitialize)(this.trackBarBrightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
