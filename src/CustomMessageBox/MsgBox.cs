using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomMessageBox
{
    /// <summary>
    /// A message box with buttons of any text and an optional checkbox under the message. Show it
    /// with ShowDialog; any button closes it.
    /// </summary>
    public class MsgBox : Form
    {
        private const int EdgeMargin = 12;
        private const int Spacing = 6;

        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.CheckBox checkBox;
        private Button[] buttons = new Button[0];

        /// <summary>
        /// Whether the icon and the checkbox show; their Visible is false until the form shows.
        /// </summary>
        private bool hasIcon;
        private bool hasCheckbox;

        /// <summary>
        /// Whether the checkbox was ticked. It stays readable after the dialog has closed.
        /// </summary>
        public bool CheckboxChecked
        {
            get { return this.checkBox.Checked; }
        }

        /// <summary>
        /// Makes a message box; add its buttons with SetButtons.
        /// </summary>
        /// <param name="text">The message; \r\n breaks lines</param>
        /// <param name="caption">The window title</param>
        /// <param name="icon">The system icon shown beside the message</param>
        public MsgBox(string text, string caption, MessageBoxIcon icon)
        {
            InitializeComponent();

            this.Text = caption;
            this.labelText.Text = text;

            Icon systemIcon = GetSystemIcon(icon);
            this.hasIcon = systemIcon != null;
            if (this.hasIcon)
            {
                this.pictureBoxIcon.Image = systemIcon.ToBitmap();
            }
            this.pictureBoxIcon.Visible = this.hasIcon;

            this.LayoutControls();
        }

        /// <summary>
        /// Replaces the buttons with one per label, right-aligned along the bottom. The first is
        /// the default button and the last answers Escape.
        /// </summary>
        public void SetButtons(string[] labels)
        {
            foreach (Button button in this.buttons)
            {
                this.Controls.Remove(button);
                button.Dispose();
            }

            this.buttons = new Button[labels.Length];
            for (int i = 0; i < labels.Length; i++)
            {
                Button button = new Button();
                button.Text = labels[i];
                button.DialogResult = DialogResult.OK;
                button.TabIndex = 2 + i;
                button.UseVisualStyleBackColor = true;
                this.buttons[i] = button;
                this.Controls.Add(button);
            }

            this.AcceptButton = labels.Length > 0 ? this.buttons[0] : null;
            this.CancelButton = labels.Length > 0 ? this.buttons[labels.Length - 1] : null;
            this.LayoutControls();
        }

        /// <summary>
        /// Shows a checkbox with this text under the message.
        /// </summary>
        public void SetCheckbox(string text)
        {
            this.checkBox.Text = text;
            this.checkBox.Visible = true;
            this.hasCheckbox = true;
            this.LayoutControls();
        }

        private static Icon GetSystemIcon(MessageBoxIcon icon)
        {
            // The enum's synonyms share values: Hand is Error and Stop, Exclamation is Warning,
            // Asterisk is Information.
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sizes the window to the message, the checkbox and the buttons.
        /// </summary>
        private void LayoutControls()
        {
            int textLeft = this.hasIcon ? this.pictureBoxIcon.Right + EdgeMargin : EdgeMargin;
            // Measured here rather than with GetPreferredSize, which Mono's CheckBox doesn't
            // answer with its text's size.
            Size textSize = TextRenderer.MeasureText(this.labelText.Text, this.labelText.Font);
            this.labelText.SetBounds(textLeft, EdgeMargin, textSize.Width + 4, textSize.Height + 2);

            int width = this.labelText.Right + EdgeMargin;
            int bottom = Math.Max(this.labelText.Bottom, this.hasIcon ? this.pictureBoxIcon.Bottom : 0);

            if (this.hasCheckbox)
            {
                // The box and its gap take about 24 pixels before the text.
                Size checkSize = TextRenderer.MeasureText(this.checkBox.Text, this.checkBox.Font);
                this.checkBox.SetBounds(textLeft, bottom + EdgeMargin, checkSize.Width + 28, Math.Max(checkSize.Height + 6, 20));
                width = Math.Max(width, this.checkBox.Right + EdgeMargin);
                bottom = this.checkBox.Bottom;
            }

            int buttonsWidth = 0;
            foreach (Button button in this.buttons)
            {
                button.Width = Math.Max(75, TextRenderer.MeasureText(button.Text, button.Font).Width + 16);
                buttonsWidth += button.Width + Spacing;
            }
            width = Math.Max(width, buttonsWidth - Spacing + 2 * EdgeMargin);

            int buttonTop = bottom + EdgeMargin + Spacing;
            int right = width - EdgeMargin;
            for (int i = this.buttons.Length - 1; i >= 0; i--)
            {
                this.buttons[i].SetBounds(right - this.buttons[i].Width, buttonTop, this.buttons[i].Width, 23);
                right -= this.buttons[i].Width + Spacing;
            }

            this.ClientSize = new Size(width, buttonTop + 23 + EdgeMargin);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.pictureBoxIcon.Image != null)
            {
                this.pictureBoxIcon.Image.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.labelText = new System.Windows.Forms.Label();
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Location = new System.Drawing.Point(EdgeMargin, EdgeMargin);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxIcon.TabStop = false;
            // 
            // labelText
            // 
            this.labelText.Name = "labelText";
            this.labelText.UseMnemonic = false;
            // 
            // checkBox
            // 
            this.checkBox.Name = "checkBox";
            this.checkBox.TabIndex = 1;
            this.checkBox.UseVisualStyleBackColor = true;
            this.checkBox.Visible = false;
            // 
            // MsgBox
            // 
            this.Controls.Add(this.pictureBoxIcon);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.checkBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MsgBox";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
        }
    }
}
