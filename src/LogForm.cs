using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BlinkStickStatus
{
    /// <summary>
    /// A window that shows log lines as they are written. Closing it only hides it.
    /// </summary>
    public class LogForm : Form
    {
        /// <summary>
        /// At most this many lines wait for the handle, the latest ones, so a window that is never
        /// shown doesn't hold the whole log in memory.
        /// </summary>
        private const int MaxPendingLines = 1000;

        private System.Windows.Forms.TextBox textBoxLog;

        /// <summary>
        /// Lines appended before the window handle exists, shown once it does.
        /// </summary>
        private readonly List<string> pendingLines = new List<string>();

        private readonly object pendingLock = new object();

        /// <summary>
        /// True while the handle exists and the pending lines have been shown, so new lines go
        /// straight to the UI thread.
        /// </summary>
        private bool handleReady;

        public LogForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Adds a line to the end of the log. Safe to call from any thread.
        /// </summary>
        public void AppendLine(string line)
        {
            lock (this.pendingLock)
            {
                if (!this.handleReady)
                {
                    if (this.pendingLines.Count >= MaxPendingLines)
                    {
                        this.pendingLines.RemoveAt(0);
                    }
                    this.pendingLines.Add(line);
                    return;
                }
            }

            try
            {
                this.BeginInvoke(new Action(() => this.AddText(line + Environment.NewLine)));
            }
            catch (InvalidOperationException)
            {
                // The handle went away after the check above; the window is being disposed.
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Runs on the UI thread, so the pending lines can go into the text box directly.
            lock (this.pendingLock)
            {
                if (this.pendingLines.Count > 0)
                {
                    this.AddText(string.Join(Environment.NewLine, this.pendingLines) + Environment.NewLine);
                    this.pendingLines.Clear();
                }
                this.handleReady = true;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            lock (this.pendingLock)
            {
                this.handleReady = false;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // The user's close only hides the window, so it can be shown again with its lines.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
        }

        private void AddText(string text)
        {
            // AppendText moves the caret to the end and scrolls there.
            this.textBoxLog.AppendText(text);
            this.textBoxLog.SelectionStart = this.textBoxLog.TextLength;
            this.textBoxLog.ScrollToCaret();
        }

        private void InitializeComponent()
        {
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxLog
            // 
            this.textBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxLog.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 8.25F);
            this.textBoxLog.MaxLength = 0;
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ReadOnly = true;
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.TabIndex = 0;
            this.textBoxLog.WordWrap = false;
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 360);
            this.Controls.Add(this.textBoxLog);
            this.Name = "LogForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BlinkStick Status Log";
            this.ResumeLayout(false);
        }
    }
}
