using System;
using System.Drawing;
using System.Windows.Forms;
using BlinkStickStatus.Classes;

namespace BlinkStickStatus
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            using (EventManager eventManager = new EventManager())
            {
                // Another instance holds the event: it is told to show itself, and this one ends.
                if (!eventManager.Subscribe("BlinkStickStatus", false))
                {
                    eventManager.Signal("BlinkStickStatus");
                    return;
                }

                MainForm mainForm = new MainForm();
                mainForm.EventManager = eventManager;
                Application.ThreadException += mainForm.HandleUnhandledException;
                // The window handle is created before the form starts: the event, device, Lync and
                // idle handlers Invoke on it, and Mono drops the handle of a form hidden in its Load
                // unless it already exists. Mono would then centre the form after Load moved it
                // out of sight, so it is centred here instead.
                IntPtr handle = mainForm.Handle;
                Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                mainForm.StartPosition = FormStartPosition.Manual;
                mainForm.Location = new Point((workingArea.Width - mainForm.Width) / 2, (workingArea.Height - mainForm.Height) / 2);

                mainForm.Startup();

                Application.Run(mainForm);
            }
        }
    }
}
