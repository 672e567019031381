using System;
using System.Drawing;
using System.Windows.Forms;
using BlinkStickStatus.Classes;

namespace BlinkStickStatus
{
    /// <summary>
    /// The status popup: lists the states the tray's "My Status" menu offers, with the current one
    /// marked, and answers the one chosen by a click or by the arrow keys and Enter.
    /// </summary>
    public class StatusSelectorForm : Form
    {
        /// <summary>
        /// The states offered, in the order of the tray's "My Status" menu.
        /// </summary>
        private static readonly NotificationStateEnum[] States = new NotificationStateEnum[]
        {
            NotificationStateEnum.Available,
            NotificationStateEnum.Busy,
            NotificationStateEnum.DoNotDisturb,
            NotificationStateEnum.BeRightBack,
            NotificationStateEnum.OffWork,
            NotificationStateEnum.Away
        };

        private System.Windows.Forms.ListBox listBoxStates;

        private Font boldFont;
        private Bitmap[] bitmaps;
        private NotificationStateEnum currentState;

        /// <summary>
        /// Offline, which callers take as no change, until a state is chosen.
        /// </summary>
        private NotificationStateEnum selectedState = NotificationStateEnum.Offline;

        private StatusSelectorForm(ApplicationSettings settings, NotificationStateEnum currentState)
        {
            InitializeComponent();

            // Sized from the font, so the rows fit the list exactly whatever font the system has.
            this.listBoxStates.ItemHeight = Math.Max(20, this.listBoxStates.Font.Height + 10);
            this.ClientSize = new Size(this.listBoxStates.Font.Height * 15, this.listBoxStates.ItemHeight * States.Length + this.Padding.Vertical);

            this.currentState = currentState;
            this.boldFont = new Font(this.listBoxStates.Font, FontStyle.Bold);
            this.bitmaps = new Bitmap[States.Length];

            for (int i = 0; i < States.Length; i++)
            {
                NotificationSettings notification;
                if (settings.Notifications.TryGetValue(States[i], out notification))
                {
                    this.bitmaps[i] = notification.RenderBitmapForStatus(16, 16);
                }
                this.listBoxStates.Items.Add(States[i]);
            }

            // A state the list doesn't offer (an incoming call, say) leaves the first one selected.
            this.listBoxStates.SelectedIndex = Math.Max(0, Array.IndexOf(States, currentState));
        }

        /// <summary>
        /// Shows the popup modally and returns the state chosen, or Offline when it was closed
        /// without a choice.
        /// </summary>
        /// <param name="settings">Gives the colour of each state's dot</param>
        /// <param name="currentState">The state marked as current</param>
        public static NotificationStateEnum DisplayForm(ApplicationSettings settings, NotificationStateEnum currentState)
        {
            using (StatusSelectorForm form = new StatusSelectorForm(settings, currentState))
            {
                form.ShowDialog();
                return form.selectedState;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // The hotkey opens the popup while another program has the focus, so the keys must be
            // brought here.
            this.Activate();
            this.listBoxStates.Focus();
        }

        /// <summary>
        /// The popup's keys are all handled here, before the list sees them, so they work the
        /// same under Windows and Mono.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                    this.listBoxStates.SelectedIndex = Math.Max(0, this.listBoxStates.SelectedIndex - 1);
                    return true;
                case Keys.Down:
                    this.listBoxStates.SelectedIndex = Math.Min(States.Length - 1, this.listBoxStates.SelectedIndex + 1);
                    return true;
                case Keys.Enter:
                    this.Choose(this.listBoxStates.SelectedIndex);
                    return true;
                case Keys.Escape:
                    this.Close();
                    return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Choose(int index)
        {
            if (index < 0 || index >= States.Length)
                return;

            this.selectedState = States[index];
            this.Close();
        }

        private void listBoxStates_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.Choose(this.listBoxStates.IndexFromPoint(e.Location));
            }
        }

        private void listBoxStates_DrawItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= States.Length)
                return;

            e.DrawBackground();

            if (this.bitmaps[e.Index] != null)
            {
                e.Graphics.DrawImage(this.bitmaps[e.Index], e.Bounds.Left + 4, e.Bounds.Top + (e.Bounds.Height - 16) / 2, 16, 16);
            }

            Font font = States[e.Index] == this.currentState ? this.boldFont : e.Font;
            Rectangle textBounds = new Rectangle(e.Bounds.Left + 26, e.Bounds.Top, e.Bounds.Width - 26, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, NotificationSettings.GetDescription(States[e.Index]), font, textBounds, e.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);

            e.DrawFocusRectangle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.boldFont.Dispose();
                foreach (Bitmap bitmap in this.bitmaps)
                {
                    if (bitmap != null)
                    {
                        bitmap.Dispose();
                    }
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBoxStates = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxStates
            // 
            this.listBoxStates.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxStates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxStates.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listBoxStates.IntegralHeight = false;
            this.listBoxStates.Name = "listBoxStates";
            this.listBoxStates.TabIndex = 0;
            this.listBoxStates.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxStates_DrawItem);
            this.listBoxStates.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBoxStates_MouseUp);
            // 
            // StatusSelectorForm
            // 
            this.Controls.Add(this.listBoxStates);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatusSelectorForm";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Status";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
