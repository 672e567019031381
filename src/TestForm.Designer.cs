namespace BlinkStickStatus
{
    partial class TestForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxStatus = new System.Windows.Forms.ComboBox();
            this.labelTestStatus = new System.Windows.Forms.Label();
            this.checkBoxEnableLync = new System.Windows.Forms.CheckBox();
            this.buttonStatusSelectorForm = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxStatus
            // 
            this.comboBoxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStatus.FormattingEnabled = true;
            this.comboBoxStatus.Location = new System.Drawing.Point(82, 43);
            this.comboBoxStatus.Name = "comboBoxStatus";
            this.comboBoxStatus.Size = new System.Drawing.Size(121, 21);
            this.comboBoxStatus.TabIndex = 0;
            this.comboBoxStatus.SelectedIndexChanged += new System.EventHandler(this.comboBoxStatus_SelectedIndexChanged);
            // 
            // labelTestStatus
            // 
            this.labelTestStatus.AutoSize = true;
            this.labelTestStatus.Location = new System.Drawing.Point(12, 46);
            this.labelTestStatus.Name = "labelTestStatus";
            this.labelTestStatus.Size = new System.Drawing.Size(64, 13);
            this.labelTestStatus.TabIndex = 1;
            this.labelTestStatus.Text = "Test Status:";
            // 
            // checkBoxEnableLync
            // 
            this.checkBoxEnableLync.AutoSize = true;
            this.checkBoxEnableLync.Location = new System.Drawing.Point(15, 13);
            this.checkBoxEnableLync.Name = "checkBoxEnableLync";
            this.checkBoxEnableLync.Size = new System.Drawing.Size(143, 17);
            this.checkBoxEnableLync.TabIndex = 2;
            this.checkBoxEnableLync.Text = "Enable events from Lync";
            this.checkBoxEnableLync.UseVisualStyleBackColor = true;
            this.checkBoxEnableLync.CheckedChanged += new System.EventHandler(this.checkBoxEnableLync_CheckedChanged);
            // 
            // buttonStatusSelectorForm
            // 
            this.buttonStatusSelectorForm.Location = new System.Drawing.Point(15, 87);
            this.buttonStatusSelectorForm.Name = "buttonStatusSelectorForm";
            this.buttonStatusSelectorForm.Size = new System.Drawing.Size(188, 23);
            this.buttonStatusSelectorForm.TabIndex = 3;
            this.buttonStatusSelectorForm.Text = "Status Form";
            this.buttonStatusSelectorForm.UseVisualStyleBackColor = true;
            this.buttonStatusSelectorForm.Click += new System.EventHandler(this.buttonStatusSelectorForm_Click);
            // 
            // TestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(234, 365);
            this.Controls.Add(this.buttonStatusSelectorForm);
            this.Controls.Add(this.checkBoxEnableLync);
            this.Controls.Add(this.labelTestStatus);
            this.Controls.Add(this.comboBoxStatus);
            this.Name = "TestForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "TestForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TestForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox comboBoxStatus;
        private System.Windows.Forms.Label labelTestStatus;
        private System.Windows.Forms.CheckBox checkBoxEnableLync;
        private System.Windows.Forms.Button buttonStatusSelectorForm;
    }
}
