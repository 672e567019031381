using BlinkStickDotNet;
using BlinkStickStatus.Classes;
using BlinkStickStatus.Properties;
using log4net;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace BlinkStickStatus
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Used only to suppress events when changing
        /// UI components
        /// </summary>
        private bool IgnoreComponentUpdate { get; set; }

        private KeyboardHook keyboardHook;

        private bool keyboardHookSettingsChanged = false;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private bool AllowExit = false;
        private bool FirstTimeShown = false;
        private bool BlinkStickInfoUpdated = false;

        public EventManager EventManager;

        private ApplicationSettings settings;
        private ApplicationData data;
        private LyncManager lyncManager;
        private NotificationManager notificationManager;
        private ActiveWindowMonitor activeWindowMonitor;
        private IdleManager idleManager;

        private LogForm logForm = new LogForm();
        private TestForm testForm;

        private static string _ApplicationVersion = "";
        public static string ApplicationVersion
        {
            get
            {
                if (_ApplicationVersion == "")
                {
                    _ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    _ApplicationVersion = _ApplicationVersion.Substring(0, _ApplicationVersion.LastIndexOf('.'));
                    _ApplicationVersion = _ApplicationVersion.Substring(0, _ApplicationVersion.LastIndexOf('.'));
                    _ApplicationVersion = _ApplicationVersion + "-" + MainForm.ApplicationConfiguration;
                }

                return _ApplicationVersion;
            }
        }

        public static string ApplicationConfiguration
        {
            get
            {
                var assembly = Assembly.GetExecutingAssembly();
                var attributes = assembly.GetCustomAttributes(true);
                // This matches the exact attribute type and takes the first one found. A missing
                // attribute or an empty Configuration both give "".
                var assemblyConfig = attributes.FirstOrDefault(a => a.GetType() == typeof(AssemblyConfigurationAttribute));

                if (assemblyConfig != null)
                {
                    var assemblyConfigurationAttribute = (AssemblyConfigurationAttribute)assemblyConfig;
                    if (assemblyConfigurationAttribute.Configuration != "")
                    {
                        return assemblyConfigurationAttribute.Configuration;
                    }
                }

                return "";
            }
        }


        private static readonly ILog log = LogManager.GetLogger("MainForm");
        /// <summary>
        /// This starts true so the status icons are rendered on the first opening of the menu.
        /// Selector edits set it again.
        /// </summary>
        private bool statusMenuColorsNeedRefresh = true;

        /// <summary>
        /// BlinkStick Status Icon size
        /// </summary>
        public enum IconSizeDimensions
        {
            IconSize16x16Pixels = 16,
            IconSize24x24Pixels = 24,
            IconSize32x32Pixels = 32,
            IconSize48x48Pixels = 48,
            IconSize64x64Pixels = 64,
            IconSize96x96Pixels = 96,
            IconSize128x128Pixels = 128
        }

        public MainForm()
        {
            InitializeComponent();

            // This moves the card layout up 5 px and adds 5 px to its height, so its bottom edge
            // stays where it was.
            cardLayoutControl.Top = cardLayoutControl.Top - 5;
            cardLayoutControl.Height = cardLayoutControl.Height + 5;
        }

        public void SetupKeyboardHook()
        {
            // The old hook is disposed before anything else, so at most one hook exists. With the
            // popup disabled, none is left.
            if (keyboardHook != null)
            {
                keyboardHook.Dispose();
                keyboardHook = null;
            }

            if (settings.Popup.Enabled)
            {
                keyboardHook = new KeyboardHook();

                //register a hotkey
                keyboardHook.KeyPressed += delegate (object o, KeyPressedEventArgs e)
                {
                    // The popup is shown even when the device or Lync is down. Only applying the
                    // chosen state depends on the connection check.
                    NotificationStateEnum state = StatusSelectorForm.DisplayForm(settings, notificationManager.NotificationState);

                    if (CheckBlinkStickAndLyncConnected())
                    {
                        this.SetManualState(state);
                    }
                };
                try
                {
                    keyboardHook.RegisterHotKey(settings.Popup.Modifier, settings.Popup.Key);
                }
                catch (InvalidOperationException ex)
                {
                    // A hotkey already taken elsewhere surfaces as InvalidOperationException, and
                    // only that case prompts the user. Other errors are just logged.
                    log.ErrorFormat("Error while registering hot key: {0}", ex);
                    MessageBox.Show("Could not register hot key for status. Please change it in the settings", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error while registering hot key: {0}", ex);
                }
            }
        }

        public void Startup()
        {
            // The shutdown request and the second-instance notice arrive through EventSignalled,
            // possibly off the UI thread, hence the Invoke calls below.
            EventManager.Subscribe("BlinkStickStatus_shutdown", false);
            EventManager.EventSignalled += (o, e) =>
            {
                if (e.EventName == "BlinkStickStatus")
                {
                    log.Info("Received notification about another instance being launched");

                    //Pass UI update to UI thread
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(() => ProcessGlobalEvent(e.EventName)));
                        return;
                    }

                    ProcessGlobalEvent(e.EventName);
                }
                else if (e.EventName == "BlinkStickStatus_shutdown")
                {
                    log.Info("Received request to shutdown");

                    //Pass UI update to UI thread
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new Action(() => exitToolStripMenuItem_Click(null, null)));
                        return;
                    }

                    exitToolStripMenuItem_Click(null, null);
                }
            };

#if !DEBUG
            logToolStripMenuItem.Visible = false;
            testToolStripMenuItem.Visible = false;
#endif

            settings = new ApplicationSettings();
            settings.Load();

            // The logger is configured only after settings load, because the log level comes from
            // settings.
            Classes.Logger.Setup(GenericFileStorage.DefaultSettingsFolder, logForm, settings.LogLevel);

            log.Info("------------------------------------------");
            log.InfoFormat("BlinkStick Status {0}-{1} application starting", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), MainForm.ApplicationConfiguration);

            this.Text = string.Format("BlinkStick Status {0}", ApplicationVersion);

            data = new ApplicationData();
            data.Load();

            //Check if BlinkStick Client is running
            if (!EventManager.Subscribe("blinkstick_client", true))
            {
                // A false result from Subscribe is taken to mean BlinkStick Client already holds
                // this event.
                log.Info("Detected BlinkStick Client running");


                if (data.DismissBlinkStickClientWarning)
                {
                    log.Debug("BlinkStick Client running warning auto-dismissed");
                }
                else
                {
                    CustomMessageBox.MsgBox msgbox = new CustomMessageBox.MsgBox("BlinkStick Status detected that BlinkStick Client is running.\r\n\r\nPlease ensure that both applications don't use the same\r\nBlinkStick device as they may not function correctly.", "Warning", MessageBoxIcon.Warning);
                    msgbox.SetButtons(new string[] { "Close" });
                    msgbox.SetCheckbox("Don't show this message again");
                    msgbox.ShowDialog();
                    // The dismissal is saved at once, so it persists even if the application later
                    // exits abnormally.
                    if (msgbox.CheckboxChecked)
                    {
                        data.DismissBlinkStickClientWarning = true;
                        try
                        {
                            data.Save();
                        }
                        catch (Exception ex)
                        {
                            log.ErrorFormat("Unable to save application data: {0}", ex.Message, this.Text);
                            MessageBox.Show("Unable to save application data: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }


                }
            }

            // On first run, Lync mode is chosen only when a non-empty Lync version is detected.
            // Otherwise manual mode is used.
            if (settings.FirstTimeLoad)
            {
                string lyncVersion = LyncManager.GetLyncVersion();

                if (lyncVersion != null && lyncVersion.Trim() != "")
                {
                    settings.ApplicationMode = ApplicationModeEnum.Lync;
                }
                else
                {
                    settings.ApplicationMode = ApplicationModeEnum.Manual;
                }
            }

            // This runs before lyncManager and notificationManager exist, so SettingsToControls
            // and anything it triggers must not touch them.
            this.SettingsToControls();

            //Watch for sleep mode or locking the workstation
            try
            {
                // The handlers read notificationManager when they run, not when they are
                // subscribed. It is assigned further down.
                SystemEvents.PowerModeChanged += (o, e) =>
                {
                    switch (e.Mode)
                    {
                        case Microsoft.Win32.PowerModes.Resume:
                            log.Info("Computer is resuming");
                            notificationManager.Resume();
                            break;
                        case Microsoft.Win32.PowerModes.Suspend:
                            log.Info("Computer is going to sleep");
                            notificationManager.Suspend();
                            break;
                    }
                };
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to subscribe to power mode change: {0}", ex);
            }

            try
            {
                SystemEvents.SessionSwitch += (o, e) =>
                {
                    switch (e.Reason)
                    {
                        case Microsoft.Win32.SessionSwitchReason.SessionLock:
                            log.Info("Session lock detected");

                            //Pass UI update to UI thread
                            this.Invoke(new Action(() => notificationManager.SetLock(true)));
                            break;
                        case Microsoft.Win32.SessionSwitchReason.SessionUnlock:
                            log.Info("Session unlock");

                            this.Invoke(new Action(() => notificationManager.SetLock(false)));
                            break;
                    }

                };
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to subscribe to session switch change: {0}", ex);
            }

            this.lyncManager = new LyncManager();
            this.lyncManager.MainForm = this;

            notificationManager = new NotificationManager();
            notificationManager.MainForm = this;

            this.activeWindowMonitor = new ActiveWindowMonitor();
            this.idleManager = new IdleManager();

            this.lyncManager.WindowMonitor = this.activeWindowMonitor;

            this.testForm = new TestForm { NotificationManager = notificationManager };
            this.testForm.EventFromLyncSettingChanged += (o, ee) =>
            {
                if (this.testForm.EnableEventsFromLync && settings.ApplicationMode == ApplicationModeEnum.Lync)
                    lyncManager.Start();
                else
                    lyncManager.Stop();
            };

            // Allow starts from the per-state Enabled flag, so a disabled state is never reported.
            // The locked-only rule further down can only narrow that.
            lyncManager.NotificationStateChanging += (o, ee) =>
            {

                //if turned off - don't allow
                ee.Allow = settings.Notifications[ee.NewState].Enabled;

                //If application is in Lync mode..
                if (ee.Allow && settings.ApplicationMode == ApplicationModeEnum.Lync)
                {
                    //Show only Incoming call or Incoming Im state
                    if (ee.NewState == NotificationStateEnum.IncommingCall || ee.NewState == NotificationStateEnum.IncommingIM)
                    {
                        // This overrides the Allow value computed above, so with the option on,
                        // incoming call and IM states pass only while the session is locked.
                        if (settings.Lync.CallAndIMNotificationsWhenLocked)
                        {
                            ee.Allow = this.notificationManager.IsLocked;
                        }
                    }
                }
            };

            lyncManager.NotificationStateChanged += (o, ee) =>
            {
                notificationManager.NotificationState = ee.NewState;
            };

            lyncManager.LyncConnectionChanged += (o, ee) =>
            {
                //Pass UI update to UI thread
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action(() => UpdateUI()));
                    return;
                }

                this.UpdateUI();
            };


            notificationManager.BlinkStickConnected += (o, ee) =>
            {
                // These handlers always post to the window, so they must not run before the window
                // handle exists. They don't wait, as the UI thread may be waiting in Stop for the
                // light's thread that raises them.
                this.BeginInvoke(new Action(() => UpdateUI()));
            };

            notificationManager.BlinkStickDisconnected += (o, ee) =>
            {
                this.BeginInvoke(new Action(() => UpdateUI()));
            };

            notificationManager.NotificationStateChanged += (o, ee) =>
            {
                this.Invoke(new Action(() => UpdateUI()));

                this.Invoke(new Action(() => UpdateIcon()));
            };

            //Hook into all settings selectors so we know when to refresh Drop down menu icons
            IEnumerable<Control> all = this.GetAll(this, typeof(NotificationSelector));
            // Any colour change in a selector marks the tray status icons stale, so they are
            // redrawn on the next dropdown opening.
            foreach (NotificationSelector control in all)
            {
                control.SettingsChanged += delegate (object o, EventArgs e) { statusMenuColorsNeedRefresh = true; };
            }

            foreach (TabPage tabPage in cardLayoutControl.TabPages)
            {
                tabPage.BackColor = SystemColors.Control;
            }

            //Setup detecting idle status
            idleManager.Idle += (o, e) =>
            {
                log.Info("Idle detected");
                Invoke(new Action(() => notificationManager.SetIdle(true)));
            };
            idleManager.Active += (o, e) =>
            {
                log.Info("Activity detected");
                Invoke(new Action(() => notificationManager.SetIdle(false)));
            };
            // Selecting the first entry also switches the card layout through
            // listBoxMenu_SelectedIndexChanged.
            listBoxMenu.SelectedIndex = 0;

            //Setup Copyright 
            {
                DateTime now = DateTime.Now;
                if (now.Year <= 2014)
                {
                    this.labelCopyright.Text = string.Format("Copyright © Example Devices Co. 2014");
                }
                else
                {
                    this.labelCopyright.Text = string.Format("Copyright © Example Devices Co. 2014-{0}", DateTime.Now.Year);
                }
            }

            // This comes last because the hotkey handler uses settings and notificationManager.
            SetupKeyboardHook();
        }

        private void SettingsToControls()
        {
            // This suppresses the change handlers while controls are filled from settings, so
            // loading values doesn't write them back or restart managers. It must be cleared at
            // the end.
            IgnoreComponentUpdate = true;

            //Setup notifications area
            IEnumerable<Control> all = this.GetAll(this, typeof(NotificationSelector));
            foreach (NotificationSelector control in all)
            {
                control.Notification = settings.Notifications[control.NotificationState];
            }
            checkBoxCallAndIMNotificationsWhenLocked.Checked = settings.Lync.CallAndIMNotificationsWhenLocked;

            //// General Options
            radioButtonIntegrateWithLync.Checked = settings.ApplicationMode == ApplicationModeEnum.Lync;
            radioButtonManualMode.Checked = settings.ApplicationMode == ApplicationModeEnum.Manual;

            //Tray Status Menu
            toolStripMenuItemAppearAway.Tag = NotificationStateEnum.Away;
            // The status menu handlers cast Tag to NotificationStateEnum, so every status item
            // needs one here.
            toolStripMenuItemAvailable.Tag = NotificationStateEnum.Available;
            toolStripMenuItemBeRightBack.Tag = NotificationStateEnum.BeRightBack;
            toolStripMenuItemBusy.Tag = NotificationStateEnum.Busy;
            toolStripMenuItemDoNotDisturb.Tag = NotificationStateEnum.DoNotDisturb;
            toolStripMenuItemOffWork.Tag = NotificationStateEnum.OffWork;

            //Setup popup combo
            foreach (Keys key in (Keys[])Enum.GetValues(typeof(Keys)))
            {
                //only allow keys from the following ranges
                if (key == Keys.Escape || key == Keys.Return || (key >= Keys.Space && key <= Keys.Help) || (key >= Keys.A && key <= Keys.Z) || (key >= Keys.NumPad0 && key <= Keys.F24))
                {
                    // Keys has several names for one value (Return and Enter, for example).
                    // Contains compares values, so each key appears only once.
                    if (!comboBoxPopupKey.Items.Contains(key))
                    {
                        comboBoxPopupKey.Items.Add(key);
                    }
                }
            }
            // Sorting is turned on after the items are added, so the IndexOf below finds the
            // position in sorted order. A saved key that isn't in the list gives -1, which leaves
            // nothing selected.
            comboBoxPopupKey.Sorted = true;
            comboBoxPopupKey.SelectedIndex = comboBoxPopupKey.Items.IndexOf(settings.Popup.Key);
            checkBoxEnablePopupHotkey.Checked = settings.Popup.Enabled;
            checkBoxPopupCtrl.Checked = settings.Popup.Modifier.HasFlag(Classes.ModifierKeys.Control);
            checkBoxPopupAlt.Checked = settings.Popup.Modifier.HasFlag(Classes.ModifierKeys.Alt);
            checkBoxPopupWin.Checked = settings.Popup.Modifier.HasFlag(Classes.ModifierKeys.Win);

            //Setup Logging Level
            comboBoxlogLevel.SelectedIndex = (int)settings.LogLevel;

            //Setup start with windows
            this.checkBoxStartWithWindows.Checked = settings.StartWithWindows;

            //Setup application information
            this.labelVersionNumber.Text = MainForm.ApplicationVersion;

            // NumericUpDown throws if the value is outside Minimum..Maximum (1..999 in the
            // designer), so a saved AutoAwayMinutes outside that range fails here.
            numericUpDownAwayTimeout.Value = settings.AutoAwayMinutes;

            IgnoreComponentUpdate = false;
        }

        public void Start()
        {
            // This re-applies the startup registration each time, so it matches the current
            // settings after an import or reset.
            RegisterStartup(settings.StartWithWindows);

            //Start monitoring for idle
            idleManager.IdleTimeout = settings.AutoAwayMinutes * 60;

            // Settings must be assigned before Start, so that a restart after an import or reset
            // uses the new object.
            notificationManager.Settings = settings;
            testForm.Settings = settings;
            notificationManager.Start();

            UpdateUI();
            ApplyApplicationMode();

            UpdateIcon();
            // The tray icon becomes visible only after it has been drawn with the current status
            // colour.
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// Stop halts every manager. Start brings back notificationManager and only the managers
        /// the current mode needs.
        /// </summary>
        private void Stop()
        {
            lyncManager.Stop();
            activeWindowMonitor.Stop();
            notificationManager.Stop();
            idleManager.Stop();

            // The device may be another one after Start, so its details are read again.
            BlinkStickInfoUpdated = false;
        }

        private void ProcessGlobalEvent(string eventName)
        {
            // Another instance was started, so this one shows a balloon and opens its settings
            // window instead.
            if (eventName == "BlinkStickStatus")
            {
                notifyIcon.BalloonTipTitle = "Information";
                notifyIcon.BalloonTipText = "BlinkStick Status is already running!";
                notifyIcon.ShowBalloonTip(5 * 1000);
                this.settingsToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Manually set state from menu
        /// </summary>
        /// <param name="state"></param>
        private void SetManualState(NotificationStateEnum state)
        {
            //never set status to Offline from menu
            if (state != NotificationStateEnum.Offline)
            {
                // In Lync mode the state goes to Lync, and the light follows through the Lync
                // NotificationStateChanged event rather than being set here.
                if (this.settings.ApplicationMode == ApplicationModeEnum.Lync)
                {
                    if (this.lyncManager.ConnectedToLync)
                    {
                        this.lyncManager.ChangeLyncState(state);
                    }
                }
                else
                {
                    this.notificationManager.NotificationState = state;
                }
            }

            // The state is remembered even when it is Offline or wasn't applied (Lync
            // disconnected). ApplyApplicationMode maps a stored Offline to Available.
            this.data.LastNotificationState = state;
        }

        private void ApplyApplicationMode()
        {
            if (settings.ApplicationMode == ApplicationModeEnum.Lync)
            {
                lyncManager.Start();
                activeWindowMonitor.Start();

                //Stop idle monitoring as Lync will handle that
                idleManager.Stop();
            }
            else
            {
                lyncManager.Stop();
                activeWindowMonitor.Stop();

                // Returning to manual mode restores the last chosen state. Offline never shows as
                // a manual state, so it becomes Available.
                if (data.LastNotificationState != NotificationStateEnum.Offline)
                {
                    notificationManager.NotificationState = data.LastNotificationState;
                }
                else
                {
                    notificationManager.NotificationState = NotificationStateEnum.Available;
                }

                // Idle detection runs only in manual mode. In Lync mode it is stopped so the two
                // don't both drive the status.
                idleManager.Start();
            }
        }

        private void UpdatePopupModifierKeys()
        {
            // The flags are rebuilt from all three boxes, so unchecking one removes it.
            settings.Popup.Modifier = 0;

            if (checkBoxPopupCtrl.Checked)
                settings.Popup.Modifier |= Classes.ModifierKeys.Control;
            if (checkBoxPopupAlt.Checked)
                settings.Popup.Modifier |= Classes.ModifierKeys.Alt;
            if (checkBoxPopupWin.Checked)
                settings.Popup.Modifier |= Classes.ModifierKeys.Win;

            // The hook isn't rebuilt here. FormClosing re-registers it when the window is hidden,
            // so a half-edited combination is never registered.
            this.keyboardHookSettingsChanged = true;
        }

        private IEnumerable<Control> GetAll(Control control, Type type)
        {
            var controls = control.Controls.Cast<Control>();

            // This recurses through all descendants and matches the exact type only, so subclasses
            // of the requested type are not returned.
            return controls.SelectMany(ctrl => GetAll(ctrl, type)).Concat(controls).Where(c => c.GetType() == type);
        }

        public static void RegisterStartup(bool register)
        {
            Classes.StartupManager.RegisterStartup(register, "BlinkStickStatus", Application.ExecutablePath);
        }

        /// <summary>
        /// Actual application Exit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AllowExit = true;
            this.Close();
        }

        private void checkBoxCallAndIMNotificationsWhenLocked_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            settings.Lync.CallAndIMNotificationsWhenLocked = checkBoxCallAndIMNotificationsWhenLocked.Checked;
        }

        private void logToolStripMenuItem_Click(object sender, EventArgs e)
        {
            logForm.Show();
        }

        /// <summary>
        /// Displays main settings form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!this.FirstTimeShown)
            {
                this.FirstTimeShown = true;
                // Load moved the window off-screen, so the first real show brings Left back to the
                // horizontal centre of the primary working area.
                this.Left = (Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2;
            }

            this.ShowInTaskbar = true;
            this.Visible = true;
            this.Activate();
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
            testForm.Show();
        }

        private void notifyIcon_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // NotifyIcon opens its ContextMenuStrip only on a right click, so a left click
                // calls the non-public ShowContextMenu by reflection. If that private member isn't
                // found, mInfo is null and Invoke throws.
                MethodInfo mInfo = typeof(NotifyIcon).GetMethod("ShowContextMenu", BindingFlags.Instance | BindingFlags.NonPublic);
                mInfo.Invoke(notifyIcon, null);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Left menu selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            // listBoxMenu entries and card pages must stay in the same order, because the index is
            // copied across.
            this.cardLayoutControl.SelectedIndex = listBoxMenu.SelectedIndex;
        }

        private void buttonRefreshBlinkStickInfo_Click(object sender, EventArgs e)
        {
            //Clear and refresh BlinkStick info
            this.BlinkStickInfoUpdated = false;

            // Clearing the flag makes UpdateUI read the device details again.
            UpdateUI();
        }

        private void radioButtonManualMode_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            // Only the manual radio has a handler. Because the two radios are grouped, it fires on
            // both check and uncheck, which covers switching in either direction.
            this.settings.ApplicationMode = (radioButtonManualMode.Checked) ? ApplicationModeEnum.Manual : ApplicationModeEnum.Lync;

            if (this.settings.ApplicationMode == ApplicationModeEnum.Lync)
            {
                // Switching to Lync clears the manual state so the light shows Offline until Lync
                // reports a status.
                this.notificationManager.NotificationState = NotificationStateEnum.Offline;
            }

            this.ApplyApplicationMode();
            this.UpdateUI();
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.CheckBlinkStickAndLyncConnected())
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;

                this.SetManualState((NotificationStateEnum)item.Tag);
            }
        }

        private void checkBoxEnablePopupHotkey_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            // This handler is wired to Click rather than CheckedChanged, so it runs only on a user
            // click. Setting Checked in code never triggers it.
            this.settings.Popup.Enabled = checkBoxEnablePopupHotkey.Checked;

            keyboardHookSettingsChanged = true;

            //Update UI
            this.UpdateUI();
        }

        private void checkBoxPopupCtrl_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            this.UpdatePopupModifierKeys();
        }

        private void checkBoxPopupAlt_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            this.UpdatePopupModifierKeys();
        }

        private void checkBoxPopupWin_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            this.UpdatePopupModifierKeys();
        }

        private void comboBoxPopupKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            settings.Popup.Key = (Keys)comboBoxPopupKey.Items[comboBoxPopupKey.SelectedIndex];

            keyboardHookSettingsChanged = true;
        }

        private void statusToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (this.statusMenuColorsNeedRefresh)
            {
                this.statusMenuColorsNeedRefresh = false;

                // Every dropdown item must be a ToolStripMenuItem with a NotificationStateEnum
                // Tag. A separator or an untagged item would make this loop throw.
                foreach (ToolStripMenuItem menuItemStatus in this.statusToolStripMenuItem.DropDownItems)
                    menuItemStatus.Image = this.settings.Notifications[(NotificationStateEnum)menuItemStatus.Tag].RenderBitmapForStatus(16, 16);
            }
        }

        private void comboBoxlogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            // The logger is reconfigured only when the level actually changes.
            if ((int)settings.LogLevel != comboBoxlogLevel.SelectedIndex)
            {
                settings.LogLevel = (LogLevelEnum)comboBoxlogLevel.SelectedIndex;
                Classes.Logger.Setup(GenericFileStorage.DefaultSettingsFolder, logForm, settings.LogLevel);
            }
        }

        private void checkBoxStartWithWindows_CheckedChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            settings.StartWithWindows = this.checkBoxStartWithWindows.Checked;

            RegisterStartup(settings.StartWithWindows);
        }

        private void linkLabelOpenPopup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            NotificationStateEnum state = StatusSelectorForm.DisplayForm(settings, notificationManager.NotificationState);

            // The test link doesn't show error dialogs when the device or Lync is unavailable.
            if (CheckBlinkStickAndLyncConnected(showMessage: false))
            {
                SetManualState(state);
            }
        }

        private void buttonResetSettings_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to reset all settings to defaults?", "Confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
            {
                this.Stop();

                // A new object without Load holds the defaults, and replaces the current settings
                // only after the managers are stopped.
                settings = new ApplicationSettings();
                this.SettingsToControls();

                this.Start();
                SetupKeyboardHook();
            }
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Settings File (*.json)|*.json|All files (*.*)|*.*";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The import loads into a separate object, so a file that fails to load leaves
                    // the current settings and managers untouched.
                    ApplicationSettings applicationSettings = new ApplicationSettings();
                    try
                    {
                        applicationSettings.Load(dialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Unable to import settings: {0}", ex);
                        MessageBox.Show(string.Format("Unable to import settings: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    this.Stop();

                    //Set settings
                    this.settings = applicationSettings;
                    this.SettingsToControls();

                    this.Start();
                    SetupKeyboardHook();
                }
            }
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "Settings File (*.json)|*.json|All files (*.*)|*.*";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    try
                    {
                        settings.Save(dialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Unable to export settings: {0}", ex);
                        MessageBox.Show(string.Format("Unable to export settings: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void buttonBlinkStickSettings_Click(object sender, EventArgs e)
        {
            using (BlinkStickSettingsForm bssf = new BlinkStickSettingsForm())
            {
                bssf.LoadSettings(settings.BlinkStick);

                if (bssf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    bssf.SaveSettings(settings.BlinkStick);

                    //BlinkStick Settings have changed, so to make sure notification manager
                    //uses the right settings BlinkStick needs to be recreated
                    this.Stop();
                    this.Start();
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The last menu entry is "About and Support".
            listBoxMenu.SelectedIndex = listBoxMenu.Items.Count - 1;
            settingsToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Refresh notification manager UI
        /// </summary>
        private void UpdateUI()
        {
            // Device details are read once per connection. BlinkStickInfoUpdated is cleared on
            // disconnect or by the refresh button to force a new read.
            if (notificationManager.Connected)
            {
                if (!BlinkStickInfoUpdated)
                {
                    BlinkStickInfoUpdated = true;
                    UpdateBlinkStickInfo();
                }
            }
            else
            {
                labelBlinkStickConnectedInfo.Text = "No";
                labelBlinkStickConnectedInfo.ForeColor = Color.Red;

                labelBlinkStickManufacturerInfo.Text = "";
                labelBlinkStickModeInfo.Text = "";

                // While disconnected, the configured serial number is still shown so the user can
                // see which device is expected.
                if (settings.BlinkStick.SerialNumber == "")
                {
                    labelBlinkStickSerialNumberInfo.Text = "";
                }
                else
                {
                    labelBlinkStickSerialNumberInfo.Text = settings.BlinkStick.SerialNumber;
                }

                labelBlinkStickProductInfo.Text = "";

                BlinkStickInfoUpdated = false;
            }


            if (settings.ApplicationMode == ApplicationModeEnum.Lync)
            {
                if (lyncManager.ConnectedToLync)
                {
                    labelLyncConnectedInfo.Text = "Yes";
                    labelLyncConnectedInfo.ForeColor = Color.Green;
                }
                else
                {
                    labelLyncConnectedInfo.Text = "No";
                    labelLyncConnectedInfo.ForeColor = Color.Red;
                }
            }
            else
            {
                labelLyncConnectedInfo.Text = "Disabled";
                labelLyncConnectedInfo.ForeColor = SystemColors.ControlText;
            }

            labelLyncVersionInfo.Text = BlinkStickStatus.Classes.LyncManager.GetLyncVersion();

            checkBoxPopupCtrl.Enabled = checkBoxEnablePopupHotkey.Checked;
            checkBoxPopupAlt.Enabled = checkBoxEnablePopupHotkey.Checked;
            checkBoxPopupWin.Enabled = checkBoxEnablePopupHotkey.Checked;
            comboBoxPopupKey.Enabled = checkBoxEnablePopupHotkey.Checked;

            // NotifyIcon.Text throws beyond 63 characters, and the fixed part "BlinkStick Status
            // (" plus ")" takes 20, so a state description can be at most 43 characters long.
            notifyIcon.Text = string.Format("BlinkStick Status ({0})", NotificationSettings.GetDescription(notificationManager.NotificationState));
        }

        private void UpdateBlinkStickInfo()
        {
            //Display BlinkStick info
            labelBlinkStickConnectedInfo.Text = "Yes";
            labelBlinkStickConnectedInfo.ForeColor = Color.Green;

            labelBlinkStickManufacturerInfo.Text = notificationManager.Led.ManufacturerName;
            labelBlinkStickSerialNumberInfo.Text = notificationManager.Led.Serial;

            switch (notificationManager.Led.BlinkStickDevice)
            {
                case BlinkStickDeviceEnum.Unknown:
                    labelBlinkStickProductInfo.Text = "Unknown";
                    break;
                case BlinkStickDeviceEnum.BlinkStick:
                    labelBlinkStickProductInfo.Text = "BlinkStick";
                    break;
                case BlinkStickDeviceEnum.BlinkStickPro:
                    labelBlinkStickProductInfo.Text = "BlinkStick Pro";
                    break;
                case BlinkStickDeviceEnum.BlinkStickStrip:
                    labelBlinkStickProductInfo.Text = "BlinkStick Strip";
                    break;
                case BlinkStickDeviceEnum.BlinkStickSquare:
                    labelBlinkStickProductInfo.Text = "BlinkStick Square";
                    break;
            }

            // The firmware version is appended to the product name, for example "BlinkStick Pro
            // 2.1".
            labelBlinkStickProductInfo.Text += string.Format(" {0}.{1}", notificationManager.Led.VersionMajor, notificationManager.Led.VersionMinor);
            //Get BlinkStick Mode for BlinkStick Pro
            if (notificationManager.Led.BlinkStickDevice != BlinkStickDeviceEnum.BlinkStick)
            {
                // GetMode is queried for every type except the original BlinkStick, which always
                // shows RGB. A failing read shows "Error" instead of stopping the update.
                try
                {
                    switch (notificationManager.Led.GetMode())
                    {
                        case 0:
                            labelBlinkStickModeInfo.Text = "RGB";
                            break;
                        case 1:
                            labelBlinkStickModeInfo.Text = "Inverse";
                            break;
                        case 2:
                            labelBlinkStickModeInfo.Text = "Multi-LED";
                            break;
                        case 3:
                            labelBlinkStickModeInfo.Text = "Multi-LED Mirror";
                            break;
                        default:
                            labelBlinkStickModeInfo.Text = "Unknown";
                            break;
                    }
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Unable to retrieve BlinkStick Mode: {0}", ex);
                    labelBlinkStickModeInfo.Text = "Error";
                }
            }
            else
            {
                labelBlinkStickModeInfo.Text = "RGB";
            }
        }

        /// <summary>
        /// Shown fires only the first time the form is displayed, so Start runs once from here.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            this.Start();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Mono raises Load again each time the window is shown; only the start hides it.
            if (this.FirstTimeShown)
                return;

            //Hide out of visible bounds and hide window so it doesn't appear in taskbar
            this.Left = -this.Width;
            // The window starts hidden and off-screen, so the tray application shows nothing and
            // no taskbar button at launch.
            ShowInTaskbar = false;
            this.Hide();

            //Ensure that window is hidden
            Application.DoEvents();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A Windows shutdown must never be cancelled, so it always counts as a real exit.
            if (e.CloseReason == CloseReason.WindowsShutDown)
            {
                this.AllowExit = true;
            }
            else
            {
                e.Cancel = !AllowExit;
            }

            // A plain close only hides the window, and that is the point where pending hotkey
            // edits are applied. Changed modifiers or keys take effect only after the settings
            // window is closed.
            if (!AllowExit)
            {
                if (keyboardHookSettingsChanged)
                {
                    keyboardHookSettingsChanged = false;
                    SetupKeyboardHook();
                }

                this.Visible = false;
                ShowInTaskbar = false;
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Settings and data are written only here (and on dismissing the client warning), so a
            // reset or an import is kept in memory until exit.
            log.Info("Saving settings");
            try
            {
                settings.Save();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to save application settings: {0}", ex.Message, this.Text);
                MessageBox.Show("Unable to save application settings: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            log.Info("Saving data");
            try
            {
                data.Save();
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to save application data: {0}", ex.Message, this.Text);
                MessageBox.Show("Unable to save application data: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            activeWindowMonitor.Stop();
            this.notificationManager.Stop();
            // Mono's NotifyIcon doesn't join the components container, and its finalizer hangs at exit.
            notifyIcon.Dispose();
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form from any control. Close then only hides
            // the window.
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
        }

        public Icon CreateIcon(Bitmap sourceBitmap, IconSizeDimensions iconSize)
        {
            // The template is scaled to the requested square size before the status dot is drawn
            // on it.
            var newBitmap = (Bitmap)sourceBitmap.GetThumbnailImage((int)iconSize, (int)iconSize, null, IntPtr.Zero);

            NotificationSettings status = null;

            // AvailableIdle has no colour of its own in the icon, so the Away colour is used.
            if (notificationManager.NotificationState == NotificationStateEnum.AvailableIdle)
            {
                status = settings.Notifications[NotificationStateEnum.Away];
            }
            else
            {
                status = settings.Notifications[notificationManager.NotificationState];
            }

            if (notificationManager != null)
            {
                // With the 128 px template this gives 64, so a 64x64 circle fills the bottom-right
                // quarter from (64,64), outlined with an 8 px pen in the contrast colour.
                int bitmapRadius = (int)iconSize / 2;
                using (var graphics = Graphics.FromImage(newBitmap))
                using (var brush = new SolidBrush(status.SelectedColor))
                using (var pen = new Pen(status.SelectedColor.ContrastColor(), 8))
                {
                    graphics.FillEllipse(brush, new Rectangle((int)iconSize - bitmapRadius, (int)iconSize - bitmapRadius, bitmapRadius, bitmapRadius));
                    graphics.DrawEllipse(pen, new Rectangle((int)iconSize - bitmapRadius, (int)iconSize - bitmapRadius, bitmapRadius, bitmapRadius));
                }
            }

            // An icon from a handle doesn't own it, so the icon is copied and the handle and the
            // thumbnail are released.
            IntPtr iconHandle = newBitmap.GetHicon();
            var newIcon = (Icon)Icon.FromHandle(iconHandle).Clone();
            DestroyIcon(iconHandle);
            newBitmap.Dispose();
            return newIcon;
        }


        private void UpdateIcon()
        {
            Icon oldIcon = notifyIcon.Icon;
            notifyIcon.Icon = this.CreateIcon(Resources.icon_template, IconSizeDimensions.IconSize128x128Pixels);
            oldIcon.Dispose();
        }


        /// <summary>
        /// Open web page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelBlinkStickDotCom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://www.status-light.example");
            }
            catch
            {
                MessageBox.Show("Unable to open url http://www.status-light.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Open support forums web url
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelSupportForums_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("http://forums.status-light.example");
            }
            catch
            {
                MessageBox.Show("Unable to open url http://forums.status-light.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Open support email url
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLabelSupportEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start("mailto:support@status-light.example");
            }
            catch
            {
                MessageBox.Show("Unable to open default email program for info@status-light.example", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void numericUpDownAwayTimeout_ValueChanged(object sender, EventArgs e)
        {
            if (IgnoreComponentUpdate)
                return;

            // This takes effect at once, in seconds. For example, 15 minutes gives 900.
            settings.AutoAwayMinutes = (int)numericUpDownAwayTimeout.Value;

            //Start monitoring for idle
            idleManager.IdleTimeout = settings.AutoAwayMinutes * 60;
        }

        private void linkLabelOpenLogFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The Logs folder exists only once logging has created it.
            if (Directory.Exists(Path.Combine(GenericFileStorage.DefaultSettingsFolder, "Logs")))
            {
                try
                {
                    System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
                    processInfo.FileName = Path.Combine(GenericFileStorage.DefaultSettingsFolder, "Logs");
                    processInfo.UseShellExecute = true;
                    processInfo.Verb = "open";

                    System.Diagnostics.Process.Start(processInfo);
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Unable to open log folder: {0}", ex);
                    MessageBox.Show("Unable to open log folder: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("Log folder does not exist.\r\n\r\nPlease enabled logging before accessing log folder.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Check if both BlinkStick and Lync are connected
        /// </summary>
        /// <returns>Returns true when both are connected and Lync/BlinkStick has been initialized</returns>
        private bool CheckBlinkStickAndLyncConnected(bool showMessage = true)
        {
            //BlinkStick needs to be connected
            if (!this.notificationManager.Connected)
            {
                if (showMessage)
                {
                    MessageBox.Show("Unable to change status, because BlinkStick is not connected.", this.Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return false;
            }

            // The device is required in both modes. Lync is checked only when the application is
            // not in manual mode.
            if (this.settings.ApplicationMode == ApplicationModeEnum.Manual)
            {
                return true;
            }

            if (this.lyncManager.ConnectedToLync)
            {
                return true;
            }

            if (showMessage)
            {
                MessageBox.Show("Unable to change status, because Lync is not running.", this.Text + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        public void HandleUnhandledException(object sender, ThreadExceptionEventArgs e)
        {
            log.FatalFormat("Unexpected application crash: {0}", e.Exception);

            // The default button is No, so pressing Enter on this dialog exits the application.
            if (MessageBox.Show(string.Format("An unexpected error has occurred.\r\n\r\n{0}\r\n\r\nContinue?", e.Exception.Message), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Error, MessageBoxDefaultButton.Button2) == DialogResult.No)
                Application.Exit();
        }
    }
}
