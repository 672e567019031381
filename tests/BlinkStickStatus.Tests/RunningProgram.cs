using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using BlinkStickStatus.Classes;
using Xunit;

namespace BlinkStickStatus.Tests
{
    /// <summary>
    /// Tests that share the process-wide settings folder, device file, events and console run
    /// one at a time, all in the tests' own folders.
    /// </summary>
    [CollectionDefinition("Program", DisableParallelization = true)]
    public class ProgramCollection : ICollectionFixture<ProgramCollection>
    {
        public ProgramCollection()
        {
            RuntimeHelpers.RunClassConstructor(typeof(RunningProgram).TypeHandle);
        }
    }

    /// <summary>
    /// The program as Program.Main joins it, in this process: MainForm with its EventManager,
    /// its window handle, Startup and Start (what Shown runs). Settings, data, events and the
    /// device file live in a folder of the tests' own; the device's colours are read from the
    /// console.
    /// </summary>
    public sealed class RunningProgram : IDisposable
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "BlinkStickStatus.Tests." + Process.GetCurrentProcess().Id);
        public static readonly string DevicesFile = Path.Combine(Folder, "devices.txt");
        public static readonly string SettingsFolder;
        public static readonly StringWriter Console = new StringWriter();

        public const string Serial = "BS000001-3.1";

        static RunningProgram()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Folder); // where Mono's file dialogs open when their last folder is gone
            Environment.SetEnvironmentVariable("WIN32_EVENT_DIR", Path.Combine(Folder, "events"));
            Environment.SetEnvironmentVariable("BLINKSTICK_DEVICES", DevicesFile);
            Environment.SetEnvironmentVariable("LYNC_CLIENT_FILE", null);
            // Mono keeps the registry in files: the machine's where MONO_REGISTRY_PATH says, the
            // user's under HOME as read at the process's start. Both are the tests' own, here
            // and in the programs started from here.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Environment.SetEnvironmentVariable("HOME", Folder);
            typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(Folder, ".mono", "registry"));
            SettingsFolder = GenericFileStorage.DefaultSettingsFolder;
            System.Console.SetOut(TextWriter.Synchronized(Console));
        }

        public MainForm Form { get; private set; }
        public EventManager Events { get; private set; }

        /// <summary>
        /// Starts the program with the given devices plugged in, from the settings and data left
        /// by the last run unless fresh is set.
        /// </summary>
        public RunningProgram(string devices = Serial + " BlinkStickPro 0", bool fresh = true)
        {
            if (fresh && Directory.Exists(SettingsFolder))
            {
                Directory.Delete(SettingsFolder, true);
            }
            File.WriteAllText(DevicesFile, devices + "\n");

            this.Form = new MainForm();
            this.Events = new EventManager();
            Assert.True(this.Events.Subscribe("BlinkStickStatus", false));
            this.Form.EventManager = this.Events;
            IntPtr handle = this.Form.Handle;
            this.Form.Startup();
            this.Form.Start();
        }

        public T Get<T>(string field)
        {
            return (T)typeof(MainForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(this.Form);
        }

        public ApplicationSettings Settings { get { return this.Get<ApplicationSettings>("settings"); } }
        public NotificationManager Light { get { return this.Get<NotificationManager>("notificationManager"); } }

        /// <summary>
        /// Calls one of MainForm's handlers as its control would.
        /// </summary>
        public void Call(string method, params object[] args)
        {
            typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(this.Form, args);
        }

        public void Click(string control)
        {
            this.Call(control + "_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Chooses a state from the tray's "My Status" menu.
        /// </summary>
        public void ChooseStatus(NotificationStateEnum state)
        {
            ToolStripMenuItem item = this.Get<ToolStripMenuItem>("statusToolStripMenuItem").DropDownItems.Cast<ToolStripMenuItem>().Single(i => (NotificationStateEnum)i.Tag == state);
            this.Call("statusToolStripMenuItem_Click", item, EventArgs.Empty);
        }

        /// <summary>
        /// Keeps the window's messages flowing (the managers Invoke on it) until the condition
        /// holds, and fails after the timeout.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The last colour the device was sent on a LED, or null.
        /// </summary>
        public static string LastColor(int channel = 0, int led = 0)
        {
            string prefix = string.Format("{0} {1} {2} ", Serial, channel, led);
            string output;
            lock (System.Console.Out)
            {
                output = Console.ToString();
            }
            string line = output.Split('\n').LastOrDefault(l => l.StartsWith(prefix));
            return line == null ? null : line.Substring(prefix.Length).Trim();
        }

        /// <summary>
        /// Waits until the device shows the colour, as the pattern settles.
        /// </summary>
        public static void WaitForColor(string color, int channel = 0, int led = 0)
        {
            WaitFor(() => LastColor(channel, led) == color, "the light to show " + color + " (last " + LastColor(channel, led) + ")");
        }

        /// <summary>
        /// Answers the next message box or dialog that opens with the action, and returns its
        /// text; fails when none opens.
        /// </summary>
        public static string AnswerDialog(Action open, Action<Form> answer = null)
        {
            string text = null;
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (o, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                    if (dialog == null)
                    {
                        return;
                    }
                    timer.Stop();
                    text = string.Join("\n", Texts(dialog));
                    (answer ?? (f => f.Close()))(dialog);
                };
                timer.Start();
                open();
            }
            Assert.True(text != null, "no dialog opened");
            return text;
        }

        /// <summary>
        /// Types keys into a form as typed keys reach it (SendKeys reaches nothing under Mono
        /// without a window manager).
        /// </summary>
        public static void TypeKeys(Form form, params Keys[] keys)
        {
            Control target = form.ActiveControl ?? form;
            foreach (Keys key in keys)
            {
                Message msg = Message.Create(target.Handle, 0x100 /* WM_KEYDOWN */, (IntPtr)key, IntPtr.Zero);
                target.PreProcessMessage(ref msg);
            }
        }

        /// <summary>
        /// Runs xdotool (keys, mouse and windows on the test's X display) and gives what it printed.
        /// </summary>
        public static string Xdo(string args)
        {
            using (var xdo = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string output = xdo.StandardOutput.ReadToEnd().Trim();
                xdo.WaitForExit();
                return output;
            }
        }

        private static string[] Texts(Control control)
        {
            var texts = control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(control)).Where(s => s != null);
            return new[] { control.Text }.Concat(texts).Concat(control.Controls.Cast<Control>().SelectMany(Texts)).ToArray();
        }

        /// <summary>
        /// Exits as the tray's Exit item does.
        /// </summary>
        public void Exit()
        {
            if (!this.Form.IsDisposed)
            {
                this.Click("exitToolStripMenuItem");
            }
        }

        public void Dispose()
        {
            this.Exit();
            // The hotkey is released with the process; here the next program runs in the same one.
            KeyboardHook hook = this.Get<KeyboardHook>("keyboardHook");
            if (hook != null)
            {
                hook.Dispose();
            }
            this.Events.Dispose();
            this.Form.Dispose();
        }
    }
}
