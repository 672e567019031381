namespace BlinkStickStatus
{
    partial class MainForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.trayMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.statusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAvailable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBusy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDoNotDisturb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBeRightBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOffWork = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAppearAway = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listBoxMenu = new System.Windows.Forms.ListBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.cardLayoutControl = new BlinkStickStatus.Classes.CardLayoutControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.groupBoxOperation = new System.Windows.Forms.GroupBox();
            this.labelIntegrateWithLyncHint = new System.Windows.Forms.Label();
            this.labelManualModeHint = new System.Windows.Forms.Label();
            this.radioButtonManualMode = new System.Windows.Forms.RadioButton();
            this.radioButtonIntegrateWithLync = new System.Windows.Forms.RadioButton();
            this.groupBoxLync = new System.Windows.Forms.GroupBox();
            this.labelLyncVersionInfo = new System.Windows.Forms.Label();
            this.labelLyncVersion = new System.Windows.Forms.Label();
            this.labelLyncConnectedInfo = new System.Windows.Forms.Label();
            this.labelLyncConnected = new System.Windows.Forms.Label();
            this.groupBoxBlinkStick = new System.Windows.Forms.GroupBox();
            this.buttonBlinkStickSettings = new System.Windows.Forms.Button();
            this.labelBlinkStickProductInfo = new System.Windows.Forms.Label();
            this.labelBlinkStickProduct = new System.Windows.Forms.Label();
            this.buttonRefreshBlinkStickInfo = new System.Windows.Forms.Button();
            this.labelBlinkStickConnectedInfo = new System.Windows.Forms.Label();
            this.labelBlinkStickModeInfo = new System.Windows.Forms.Label();
            this.labelBlinkStickSerialNumberInfo = new System.Windows.Forms.Label();
            this.labelBlinkStickManufacturerInfo = new System.Windows.Forms.Label();
            this.labelBlinkStickConnected = new System.Windows.Forms.Label();
            this.labelBlinkStickMode = new System.Windows.Forms.Label();
            this.labelBlinkStickSerialNumber = new System.Windows.Forms.Label();
            this.labelBlinkStickManufacturer = new System.Windows.Forms.Label();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.groupBoxStatusPatterns = new System.Windows.Forms.GroupBox();
            this.notificationSelectorBusy = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorOffline = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorAvailable = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorAway = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorDoNotDisturb = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorOffWork = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorBeRightBack = new BlinkStickStatus.NotificationSelector();
            this.tabPagePopup = new System.Windows.Forms.TabPage();
            this.groupBoxStatusPopupSettings = new System.Windows.Forms.GroupBox();
            this.checkBoxEnablePopupHotkey = new System.Windows.Forms.CheckBox();
            this.comboBoxPopupKey = new System.Windows.Forms.ComboBox();
            this.checkBoxPopupCtrl = new System.Windows.Forms.CheckBox();
            this.checkBoxPopupWin = new System.Windows.Forms.CheckBox();
            this.checkBoxPopupAlt = new System.Windows.Forms.CheckBox();
            this.groupBoxPopupInfo = new System.Windows.Forms.GroupBox();
            this.linkLabelOpenPopup = new System.Windows.Forms.LinkLabel();
            this.labelPopupInfoText = new System.Windows.Forms.Label();
            this.tabPageNotifications = new System.Windows.Forms.TabPage();
            this.groupBoxLyncNotifications = new System.Windows.Forms.GroupBox();
            this.notificationSelectorIM = new BlinkStickStatus.NotificationSelector();
            this.checkBoxCallAndIMNotificationsWhenLocked = new System.Windows.Forms.CheckBox();
            this.notificationSelectorCall = new BlinkStickStatus.NotificationSelector();
            this.notificationSelectorOnCall = new BlinkStickStatus.NotificationSelector();
            this.tabPageImportExport = new System.Windows.Forms.TabPage();
            this.groupBoxImportExport = new System.Windows.Forms.GroupBox();
            this.buttonImport = new System.Windows.Forms.Button();
            this.labelExport = new System.Windows.Forms.Label();
            this.buttonExport = new System.Windows.Forms.Button();
            this.labelImport = new System.Windows.Forms.Label();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.gbAutomaticAway = new System.Windows.Forms.GroupBox();
            this.labelAutoAwayHint = new System.Windows.Forms.Label();
            this.numericUpDownAwayTimeout = new System.Windows.Forms.NumericUpDown();
            this.labelAutoAway = new System.Windows.Forms.Label();
            this.groupBoxWindowsStartup = new System.Windows.Forms.GroupBox();
            this.checkBoxStartWithWindows = new System.Windows.Forms.CheckBox();
            this.groupBoxLogging = new System.Windows.Forms.GroupBox();
            this.linkLabelOpenLogFolder = new System.Windows.Forms.LinkLabel();
            this.comboBoxlogLevel = new System.Windows.Forms.ComboBox();
            this.labelLoggingLevel = new System.Windows.Forms.Label();
            this.buttonResetSettings = new System.Windows.Forms.Button();
            this.tabPageAbout = new System.Windows.Forms.TabPage();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.linkLabelSupportEmail = new System.Windows.Forms.LinkLabel();
            this.linkLabelBlinkStickDotCom = new System.Windows.Forms.LinkLabel();
            this.linkLabelApplicationInfo = new System.Windows.Forms.LinkLabel();
            this.linkLabelSupportForums = new System.Windows.Forms.LinkLabel();
            this.labelVersionNumber = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.trayMenuStrip.SuspendLayout();
            this.cardLayoutControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            this.groupBoxOperation.SuspendLayout();
            this.groupBoxLync.SuspendLayout();
            this.groupBoxBlinkStick.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.groupBoxStatusPatterns.SuspendLayout();
            this.tabPagePopup.SuspendLayout();
            this.groupBoxStatusPopupSettings.SuspendLayout();
            this.groupBoxPopupInfo.SuspendLayout();
            this.tabPageNotifications.SuspendLayout();
            this.groupBoxLyncNotifications.SuspendLayout();
            this.tabPageImportExport.SuspendLayout();
            this.groupBoxImportExport.SuspendLayout();
            this.tabPageAdvanced.SuspendLayout();
            this.gbAutomaticAway.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAwayTimeout)).BeginInit();
            this.groupBoxWindowsStartup.SuspendLayout();
            this.groupBoxLogging.SuspendLayout();
            this.tabPageAbout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.trayMenuStrip;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "BlinkStick Status";
            this.notifyIcon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseUp);
            // 
            // trayMenuStrip
            // 
            this.trayMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripMenuItem,
            this.toolStripSeparator1,
            this.settingsToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.logToolStripMenuItem,
            this.testToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.trayMenuStrip.Name = "trayMenuStrip";
            this.trayMenuStrip.Size = new System.Drawing.Size(127, 142);
            // 
            // statusToolStripMenuItem
            // 
            this.statusToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAvailable,
            this.toolStripMenuItemBusy,
            this.toolStripMenuItemDoNotDisturb,
            this.toolStripMenuItemBeRightBack,
            this.toolStripMenuItemOffWork,
            this.toolStripMenuItemAppearAway});
            this.statusToolStripMenuItem.Name = "statusToolStripMenuItem";
            this.statusToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.statusToolStripMenuItem.Text = "My Status";
            this.statusToolStripMenuItem.DropDownOpening += new System.EventHandler(this.statusToolStripMenuItem_DropDownOpening);
            // 
            // toolStripMenuItemAvailable
            // 
            this.toolStripMenuItemAvailable.Name = "toolStripMenuItemAvailable";
            this.toolStripMenuItemAvailable.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemAvailable.Text = "Available";
            this.toolStripMenuItemAvailable.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripMenuItemBusy
            // 
            this.toolStripMenuItemBusy.Name = "toolStripMenuItemBusy";
            this.toolStripMenuItemBusy.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemBusy.Text = "Busy";
            this.toolStripMenuItemBusy.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripMenuItemDoNotDisturb
            // 
            this.toolStripMenuItemDoNotDisturb.Name = "toolStripMenuItemDoNotDisturb";
            this.toolStripMenuItemDoNotDisturb.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemDoNotDisturb.Text = "Do Not Disturb";
            this.toolStripMenuItemDoNotDisturb.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripMenuItemBeRightBack
            // 
            this.toolStripMenuItemBeRightBack.Name = "toolStripMenuItemBeRightBack";
            this.toolStripMenuItemBeRightBack.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemBeRightBack.Text = "Be Right Back";
            this.toolStripMenuItemBeRightBack.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripMenuItemOffWork
            // 
            this.toolStripMenuItemOffWork.Name = "toolStripMenuItemOffWork";
            this.toolStripMenuItemOffWork.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemOffWork.Text = "Off Work";
            this.toolStripMenuItemOffWork.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripMenuItemAppearAway
            // 
            this.toolStripMenuItemAppearAway.Name = "toolStripMenuItemAppearAway";
            this.toolStripMenuItemAppearAway.Size = new System.Drawing.Size(153, 22);
            this.toolStripMenuItemAppearAway.Text = "Appear Away";
            this.toolStripMenuItemAppearAway.Click += new System.EventHandler(this.statusToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(123, 6);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::BlinkStickStatus.Properties.Resources.cog;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.settingsToolStripMenuItem.Text = "Settings...";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::BlinkStickStatus.Properties.Resources.help;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.logToolStripMenuItem.Text = "Log...";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // testToolStripMenuItem
            // 
            this.testToolStripMenuItem.Name = "testToolStripMenuItem";
            this.testToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.testToolStripMenuItem.Text = "Test...";
            this.testToolStripMenuItem.Click += new System.EventHandler(this.testToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::BlinkStickStatus.Properties.Resources.door_out;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // listBoxMenu
            // 
            this.listBoxMenu.FormattingEnabled = true;
            this.listBoxMenu.Items.AddRange(new object[] {
            "General",
            "Status Colors",
            "Status Popup",
            "Lync Notifications",
            "Import/Export",
            "Advanced",
            "About and Support"});
            this.listBoxMenu.Location = new System.Drawing.Point(12, 12);
            this.listBoxMenu.Name = "listBoxMenu";
            this.listBoxMenu.Size = new System.Drawing.Size(119, 342);
            this.listBoxMenu.TabIndex = 11;
            this.listBoxMenu.SelectedIndexChanged += new System.EventHandler(this.listBoxMenu_SelectedIndexChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.Location = new System.Drawing.Point(405, 361);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // cardLayoutControl
            // 
            this.cardLayoutControl.Controls.Add(this.tabPageGeneral);
            this.cardLayoutControl.Controls.Add(this.tabPageStatus);
            this.cardLayoutControl.Controls.Add(this.tabPagePopup);
            this.cardLayoutControl.Controls.Add(this.tabPageNotifications);
            this.cardLayoutControl.Controls.Add(this.tabPageImportExport);
            this.cardLayoutControl.Controls.Add(this.tabPageAdvanced);
            this.cardLayoutControl.Controls.Add(this.tabPageAbout);
            this.cardLayoutControl.Location = new System.Drawing.Point(144, 12);
            this.cardLayoutControl.Name = "cardLayoutControl";
            this.cardLayoutControl.SelectedIndex = 0;
            this.cardLayoutControl.Size = new System.Drawing.Size(337, 344);
            this.cardLayoutControl.TabIndex = 13;
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.BackColor = System.Drawing.Color.Transparent;
            this.tabPageGeneral.Controls.Add(this.groupBoxOperation);
            this.tabPageGeneral.Controls.Add(this.groupBoxLync);
            this.tabPageGeneral.Controls.Add(this.groupBoxBlinkStick);
            this.tabPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(329, 318);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "Gnrl";
            // 
            // groupBoxOperation
            // 
            this.groupBoxOperation.Controls.Add(this.labelIntegrateWithLyncHint);
            this.groupBoxOperation.Controls.Add(this.labelManualModeHint);
            this.groupBoxOperation.Controls.Add(this.radioButtonManualMode);
            this.groupBoxOperation.Controls.Add(this.radioButtonIntegrateWithLync);
            this.groupBoxOperation.Location = new System.Drawing.Point(6, 6);
            this.groupBoxOperation.Name = "groupBoxOperation";
            this.groupBoxOperation.Size = new System.Drawing.Size(317, 122);
            this.groupBoxOperation.TabIndex = 6;
            this.groupBoxOperation.TabStop = false;
            this.groupBoxOperation.Text = "Integration";
            // 
            // labelIntegrateWithLyncHint
            // 
            this.labelIntegrateWithLyncHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelIntegrateWithLyncHint.Location = new System.Drawing.Point(23, 89);
            this.labelIntegrateWithLyncHint.Name = "labelIntegrateWithLyncHint";
            this.labelIntegrateWithLyncHint.Size = new System.Drawing.Size(264, 27);
            this.labelIntegrateWithLyncHint.TabIndex = 13;
            this.labelIntegrateWithLyncHint.Text = "Status is synchronized with Microsoft Lync. You can also change it via popup or tray icon menu.";
            // 
            // labelManualModeHint
            // 
            this.labelManualModeHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelManualModeHint.Location = new System.Drawing.Point(23, 39);
            this.labelManualModeHint.Name = "labelManualModeHint";
            this.labelManualModeHint.Size = new System.Drawing.Size(264, 27);
            this.labelManualModeHint.TabIndex = 12;
            this.labelManualModeHint.Text = "Control your status manually with popup or by right clicking application tray icon";
            // 
            // radioButtonManualMode
            // 
            this.radioButtonManualMode.AutoSize = true;
            this.radioButtonManualMode.Location = new System.Drawing.Point(6, 19);
            this.radioButtonManualMode.Name = "radioButtonManualMode";
            this.radioButtonManualMode.Size = new System.Drawing.Size(90, 17);
            this.radioButtonManualMode.TabIndex = 5;
            this.radioButtonManualMode.TabStop = true;
            this.radioButtonManualMode.Text = "Manual Mode";
            this.radioButtonManualMode.UseVisualStyleBackColor = true;
            this.radioButtonManualMode.CheckedChanged += new System.EventHandler(this.radioButtonManualMode_CheckedChanged);
            // 
            // radioButtonIntegrateWithLync
            // 
            this.radioButtonIntegrateWithLync.AutoSize = true;
            this.radioButtonIntegrateWithLync.Location = new System.Drawing.Point(6, 69);
            this.radioButtonIntegrateWithLync.Name = "radioButtonIntegrateWithLync";
            this.radioButtonIntegrateWithLync.Size = new System.Drawing.Size(115, 17);
            this.radioButtonIntegrateWithLync.TabIndex = 4;
            this.radioButtonIntegrateWithLync.TabStop = true;
            this.radioButtonIntegrateWithLync.Text = "Integrate with Lync";
            this.radioButtonIntegrateWithLync.UseVisualStyleBackColor = true;
            // 
            // groupBoxLync
            // 
            this.groupBoxLync.Controls.Add(this.labelLyncVersionInfo);
            this.groupBoxLync.Controls.Add(this.labelLyncVersion);
            this.groupBoxLync.Controls.Add(this.labelLyncConnectedInfo);
            this.groupBoxLync.Controls.Add(this.labelLyncConnected);
            this.groupBoxLync.Location = new System.Drawing.Point(6, 268);
            this.groupBoxLync.Name = "groupBoxLync";
            this.groupBoxLync.Size = new System.Drawing.Size(317, 67);
            this.groupBoxLync.TabIndex = 5;
            this.groupBoxLync.TabStop = false;
            this.groupBoxLync.Text = "Lync";
            // 
            // labelLyncVersionInfo
            // 
            this.labelLyncVersionInfo.AutoSize = true;
            this.labelLyncVersionInfo.Location = new System.Drawing.Point(121, 37);
            this.labelLyncVersionInfo.Name = "labelLyncVersionInfo";
            this.labelLyncVersionInfo.Size = new System.Drawing.Size(80, 13);
            this.labelLyncVersionInfo.TabIndex = 19;
            this.labelLyncVersionInfo.Text = "<Lync Version>";
            // 
            // labelLyncVersion
            // 
            this.labelLyncVersion.AutoSize = true;
            this.labelLyncVersion.Location = new System.Drawing.Point(42, 37);
            this.labelLyncVersion.Name = "labelLyncVersion";
            this.labelLyncVersion.Size = new System.Drawing.Size(71, 13);
            this.labelLyncVersion.TabIndex = 18;
            this.labelLyncVersion.Text = "Lync Version:";
            this.labelLyncVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLyncConnectedInfo
            // 
            this.labelLyncConnectedInfo.AutoSize = true;
            this.labelLyncConnectedInfo.Location = new System.Drawing.Point(121, 16);
            this.labelLyncConnectedInfo.Name = "labelLyncConnectedInfo";
            this.labelLyncConnectedInfo.Size = new System.Drawing.Size(71, 13);
            this.labelLyncConnectedInfo.TabIndex = 17;
            this.labelLyncConnectedInfo.Text = "<Connected>";
            // 
            // labelLyncConnected
            // 
            this.labelLyncConnected.AutoSize = true;
            this.labelLyncConnected.Location = new System.Drawing.Point(53, 16);
            this.labelLyncConnected.Name = "labelLyncConnected";
            this.labelLyncConnected.Size = new System.Drawing.Size(62, 13);
            this.labelLyncConnected.TabIndex = 16;
            this.labelLyncConnected.Text = "Connected:";
            // 
            // groupBoxBlinkStick
            // 
            this.groupBoxBlinkStick.Controls.Add(this.buttonBlinkStickSettings);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickProductInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickProduct);
            this.groupBoxBlinkStick.Controls.Add(this.buttonRefreshBlinkStickInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickConnectedInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickModeInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickSerialNumberInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickManufacturerInfo);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickConnected);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickMode);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickSerialNumber);
            this.groupBoxBlinkStick.Controls.Add(this.labelBlinkStickManufacturer);
            this.groupBoxBlinkStick.Location = new System.Drawing.Point(6, 134);
            this.groupBoxBlinkStick.Name = "groupBoxBlinkStick";
            this.groupBoxBlinkStick.Size = new System.Drawing.Size(317, 128);
            this.groupBoxBlinkStick.TabIndex = 4;
            this.groupBoxBlinkStick.TabStop = false;
            this.groupBoxBlinkStick.Text = "BlinkStick";
            // 
            // buttonBlinkStickSettings
            // 
            this.buttonBlinkStickSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBlinkStickSettings.Image = global::BlinkStickStatus.Properties.Resources.cog;
            this.buttonBlinkStickSettings.Location = new System.Drawing.Point(283, 13);
            this.buttonBlinkStickSettings.Name = "buttonBlinkStickSettings";
            this.buttonBlinkStickSettings.Size = new System.Drawing.Size(28, 23);
            this.buttonBlinkStickSettings.TabIndex = 19;
            this.buttonBlinkStickSettings.UseVisualStyleBackColor = true;
            this.buttonBlinkStickSettings.Click += new System.EventHandler(this.buttonBlinkStickSettings_Click);
            // 
            // labelBlinkStickProductInfo
            // 
            this.labelBlinkStickProductInfo.AutoSize = true;
            this.labelBlinkStickProductInfo.Location = new System.Drawing.Point(120, 39);
            this.labelBlinkStickProductInfo.Name = "labelBlinkStickProductInfo";
            this.labelBlinkStickProductInfo.Size = new System.Drawing.Size(56, 13);
            this.labelBlinkStickProductInfo.TabIndex = 18;
            this.labelBlinkStickProductInfo.Text = "<Product>";
            // 
            // labelBlinkStickProduct
            // 
            this.labelBlinkStickProduct.AutoSize = true;
            this.labelBlinkStickProduct.Location = new System.Drawing.Point(68, 39);
            this.labelBlinkStickProduct.Name = "labelBlinkStickProduct";
            this.labelBlinkStickProduct.Size = new System.Drawing.Size(47, 13);
            this.labelBlinkStickProduct.TabIndex = 17;
            this.labelBlinkStickProduct.Text = "Product:";
            // 
            // buttonRefreshBlinkStickInfo
            // 
            this.buttonRefreshBlinkStickInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefreshBlinkStickInfo.Image = global::BlinkStickStatus.Properties.Resources.arrow_refresh;
            this.buttonRefreshBlinkStickInfo.Location = new System.Drawing.Point(254, 13);
            this.buttonRefreshBlinkStickInfo.Name = "buttonRefreshBlinkStickInfo";
            this.buttonRefreshBlinkStickInfo.Size = new System.Drawing.Size(28, 23);
            this.buttonRefreshBlinkStickInfo.TabIndex = 16;
            this.buttonRefreshBlinkStickInfo.UseVisualStyleBackColor = true;
            this.buttonRefreshBlinkStickInfo.Click += new System.EventHandler(this.buttonRefreshBlinkStickInfo_Click);
            // 
            // labelBlinkStickConnectedInfo
            // 
            this.labelBlinkStickConnectedInfo.AutoSize = true;
            this.labelBlinkStickConnectedInfo.Location = new System.Drawing.Point(121, 18);
            this.labelBlinkStickConnectedInfo.Name = "labelBlinkStickConnectedInfo";
            this.labelBlinkStickConnectedInfo.Size = new System.Drawing.Size(71, 13);
            this.labelBlinkStickConnectedInfo.TabIndex = 15;
            this.labelBlinkStickConnectedInfo.Text = "<Connected>";
            // 
            // labelBlinkStickModeInfo
            // 
            this.labelBlinkStickModeInfo.AutoSize = true;
            this.labelBlinkStickModeInfo.Location = new System.Drawing.Point(121, 102);
            this.labelBlinkStickModeInfo.Name = "labelBlinkStickModeInfo";
            this.labelBlinkStickModeInfo.Size = new System.Drawing.Size(46, 13);
            this.labelBlinkStickModeInfo.TabIndex = 14;
            this.labelBlinkStickModeInfo.Text = "<Mode>";
            // 
            // labelBlinkStickSerialNumberInfo
            // 
            this.labelBlinkStickSerialNumberInfo.AutoSize = true;
            this.labelBlinkStickSerialNumberInfo.Location = new System.Drawing.Point(121, 60);
            this.labelBlinkStickSerialNumberInfo.Name = "labelBlinkStickSerialNumberInfo";
            this.labelBlinkStickSerialNumberInfo.Size = new System.Drawing.Size(85, 13);
            this.labelBlinkStickSerialNumberInfo.TabIndex = 12;
            this.labelBlinkStickSerialNumberInfo.Text = "<Serial Number>";
            // 
            // labelBlinkStickManufacturerInfo
            // 
            this.labelBlinkStickManufacturerInfo.AutoSize = true;
            this.labelBlinkStickManufacturerInfo.Location = new System.Drawing.Point(121, 81);
            this.labelBlinkStickManufacturerInfo.Name = "labelBlinkStickManufacturerInfo";
            this.labelBlinkStickManufacturerInfo.Size = new System.Drawing.Size(82, 13);
            this.labelBlinkStickManufacturerInfo.TabIndex = 13;
            this.labelBlinkStickManufacturerInfo.Text = "<Manufacturer>";
            // 
            // labelBlinkStickConnected
            // 
            this.labelBlinkStickConnected.AutoSize = true;
            this.labelBlinkStickConnected.Location = new System.Drawing.Point(53, 18);
            this.labelBlinkStickConnected.Name = "labelBlinkStickConnected";
            this.labelBlinkStickConnected.Size = new System.Drawing.Size(62, 13);
            this.labelBlinkStickConnected.TabIndex = 11;
            this.labelBlinkStickConnected.Text = "Connected:";
            // 
            // labelBlinkStickMode
            // 
            this.labelBlinkStickMode.AutoSize = true;
            this.labelBlinkStickMode.Location = new System.Drawing.Point(78, 102);
            this.labelBlinkStickMode.Name = "labelBlinkStickMode";
            this.labelBlinkStickMode.Size = new System.Drawing.Size(37, 13);
            this.labelBlinkStickMode.TabIndex = 10;
            this.labelBlinkStickMode.Text = "Mode:";
            // 
            // labelBlinkStickSerialNumber
            // 
            this.labelBlinkStickSerialNumber.AutoSize = true;
            this.labelBlinkStickSerialNumber.Location = new System.Drawing.Point(39, 60);
            this.labelBlinkStickSerialNumber.Name = "labelBlinkStickSerialNumber";
            this.labelBlinkStickSerialNumber.Size = new System.Drawing.Size(76, 13);
            this.labelBlinkStickSerialNumber.TabIndex = 8;
            this.labelBlinkStickSerialNumber.Text = "Serial Number:";
            // 
            // labelBlinkStickManufacturer
            // 
            this.labelBlinkStickManufacturer.AutoSize = true;
            this.labelBlinkStickManufacturer.Location = new System.Drawing.Point(42, 81);
            this.labelBlinkStickManufacturer.Name = "labelBlinkStickManufacturer";
            this.labelBlinkStickManufacturer.Size = new System.Drawing.Size(73, 13);
            this.labelBlinkStickManufacturer.TabIndex = 9;
            this.labelBlinkStickManufacturer.Text = "Manufacturer:";
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.AutoScroll = true;
            this.tabPageStatus.Controls.Add(this.groupBoxStatusPatterns);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStatus.Size = new System.Drawing.Size(329, 318);
            this.tabPageStatus.TabIndex = 2;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // groupBoxStatusPatterns
            // 
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorBusy);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorOffline);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorAvailable);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorAway);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorDoNotDisturb);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorOffWork);
            this.groupBoxStatusPatterns.Controls.Add(this.notificationSelectorBeRightBack);
            this.groupBoxStatusPatterns.Location = new System.Drawing.Point(6, 6);
            this.groupBoxStatusPatterns.Name = "groupBoxStatusPatterns";
            this.groupBoxStatusPatterns.Size = new System.Drawing.Size(308, 433);
            this.groupBoxStatusPatterns.TabIndex = 7;
            this.groupBoxStatusPatterns.TabStop = false;
            this.groupBoxStatusPatterns.Text = "Status Patterns";
            // 
            // notificationSelectorBusy
            // 
            this.notificationSelectorBusy.Location = new System.Drawing.Point(6, 14);
            this.notificationSelectorBusy.Name = "notificationSelectorBusy";
            this.notificationSelectorBusy.Notification = null;
            this.notificationSelectorBusy.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.Busy;
            this.notificationSelectorBusy.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorBusy.TabIndex = 1;
            // 
            // notificationSelectorOffline
            // 
            this.notificationSelectorOffline.Location = new System.Drawing.Point(6, 374);
            this.notificationSelectorOffline.Name = "notificationSelectorOffline";
            this.notificationSelectorOffline.Notification = null;
            this.notificationSelectorOffline.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.Offline;
            this.notificationSelectorOffline.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorOffline.TabIndex = 6;
            // 
            // notificationSelectorAvailable
            // 
            this.notificationSelectorAvailable.Location = new System.Drawing.Point(6, 74);
            this.notificationSelectorAvailable.Name = "notificationSelectorAvailable";
            this.notificationSelectorAvailable.Notification = null;
            this.notificationSelectorAvailable.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.Available;
            this.notificationSelectorAvailable.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorAvailable.TabIndex = 0;
            // 
            // notificationSelectorAway
            // 
            this.notificationSelectorAway.Location = new System.Drawing.Point(6, 314);
            this.notificationSelectorAway.Name = "notificationSelectorAway";
            this.notificationSelectorAway.Notification = null;
            this.notificationSelectorAway.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.Away;
            this.notificationSelectorAway.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorAway.TabIndex = 5;
            // 
            // notificationSelectorDoNotDisturb
            // 
            this.notificationSelectorDoNotDisturb.Location = new System.Drawing.Point(6, 134);
            this.notificationSelectorDoNotDisturb.Name = "notificationSelectorDoNotDisturb";
            this.notificationSelectorDoNotDisturb.Notification = null;
            this.notificationSelectorDoNotDisturb.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.DoNotDisturb;
            this.notificationSelectorDoNotDisturb.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorDoNotDisturb.TabIndex = 2;
            // 
            // notificationSelectorOffWork
            // 
            this.notificationSelectorOffWork.Location = new System.Drawing.Point(6, 254);
            this.notificationSelectorOffWork.Name = "notificationSelectorOffWork";
            this.notificationSelectorOffWork.Notification = null;
            this.notificationSelectorOffWork.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.OffWork;
            this.notificationSelectorOffWork.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorOffWork.TabIndex = 4;
            // 
            // notificationSelectorBeRightBack
            // 
            this.notificationSelectorBeRightBack.Location = new System.Drawing.Point(6, 194);
            this.notificationSelectorBeRightBack.Name = "notificationSelectorBeRightBack";
            this.notificationSelectorBeRightBack.Notification = null;
            this.notificationSelectorBeRightBack.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.BeRightBack;
            this.notificationSelectorBeRightBack.Size = new System.Drawing.Size(290, 54);
            this.notificationSelectorBeRightBack.TabIndex = 3;
            // 
            // tabPagePopup
            // 
            this.tabPagePopup.Controls.Add(this.groupBoxStatusPopupSettings);
            this.tabPagePopup.Controls.Add(this.groupBoxPopupInfo);
            this.tabPagePopup.Location = new System.Drawing.Point(4, 22);
            this.tabPagePopup.Name = "tabPagePopup";
            this.tabPagePopup.Size = new System.Drawing.Size(329, 318);
            this.tabPagePopup.TabIndex = 6;
            this.tabPagePopup.Text = "Popup";
            this.tabPagePopup.UseVisualStyleBackColor = true;
            // 
            // groupBoxStatusPopupSettings
            // 
            this.groupBoxStatusPopupSettings.Controls.Add(this.checkBoxEnablePopupHotkey);
            this.groupBoxStatusPopupSettings.Controls.Add(this.comboBoxPopupKey);
            this.groupBoxStatusPopupSettings.Controls.Add(this.checkBoxPopupCtrl);
            this.groupBoxStatusPopupSettings.Controls.Add(this.checkBoxPopupWin);
            this.groupBoxStatusPopupSettings.Controls.Add(this.checkBoxPopupAlt);
            this.groupBoxStatusPopupSettings.Location = new System.Drawing.Point(6, 6);
            this.groupBoxStatusPopupSettings.Name = "groupBoxStatusPopupSettings";
            this.groupBoxStatusPopupSettings.Size = new System.Drawing.Size(317, 74);
            this.groupBoxStatusPopupSettings.TabIndex = 6;
            this.groupBoxStatusPopupSettings.TabStop = false;
            this.groupBoxStatusPopupSettings.Text = "Status Popup Settings";
            // 
            // checkBoxEnablePopupHotkey
            // 
            this.checkBoxEnablePopupHotkey.AutoSize = true;
            this.checkBoxEnablePopupHotkey.Location = new System.Drawing.Point(10, 19);
            this.checkBoxEnablePopupHotkey.Name = "checkBoxEnablePopupHotkey";
            this.checkBoxEnablePopupHotkey.Size = new System.Drawing.Size(189, 17);
            this.checkBoxEnablePopupHotkey.TabIndex = 1;
            this.checkBoxEnablePopupHotkey.Text = "Enable status popup global hotkey";
            this.checkBoxEnablePopupHotkey.UseVisualStyleBackColor = true;
            this.checkBoxEnablePopupHotkey.Click += new System.EventHandler(this.checkBoxEnablePopupHotkey_CheckedChanged);
            // 
            // comboBoxPopupKey
            // 
            this.comboBoxPopupKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPopupKey.FormattingEnabled = true;
            this.comboBoxPopupKey.Location = new System.Drawing.Point(180, 42);
            this.comboBoxPopupKey.Name = "comboBoxPopupKey";
            this.comboBoxPopupKey.Size = new System.Drawing.Size(96, 21);
            this.comboBoxPopupKey.TabIndex = 4;
            this.comboBoxPopupKey.SelectedIndexChanged += new System.EventHandler(this.comboBoxPopupKey_SelectedIndexChanged);
            // 
            // checkBoxPopupCtrl
            // 
            this.checkBoxPopupCtrl.AutoSize = true;
            this.checkBoxPopupCtrl.Location = new System.Drawing.Point(37, 44);
            this.checkBoxPopupCtrl.Name = "checkBoxPopupCtrl";
            this.checkBoxPopupCtrl.Size = new System.Drawing.Size(41, 17);
            this.checkBoxPopupCtrl.TabIndex = 1;
            this.checkBoxPopupCtrl.Text = "Ctrl";
            this.checkBoxPopupCtrl.UseVisualStyleBackColor = true;
            this.checkBoxPopupCtrl.CheckedChanged += new System.EventHandler(this.checkBoxPopupCtrl_CheckedChanged);
            // 
            // checkBoxPopupWin
            // 
            this.checkBoxPopupWin.AutoSize = true;
            this.checkBoxPopupWin.Location = new System.Drawing.Point(129, 44);
            this.checkBoxPopupWin.Name = "checkBoxPopupWin";
            this.checkBoxPopupWin.Size = new System.Drawing.Size(45, 17);
            this.checkBoxPopupWin.TabIndex = 3;
            this.checkBoxPopupWin.Text = "Win";
            this.checkBoxPopupWin.UseVisualStyleBackColor = true;
            this.checkBoxPopupWin.CheckedChanged += new System.EventHandler(this.checkBoxPopupWin_CheckedChanged);
            // 
            // checkBoxPopupAlt
            // 
            this.checkBoxPopupAlt.AutoSize = true;
            this.checkBoxPopupAlt.Location = new System.Drawing.Point(85, 44);
            this.checkBoxPopupAlt.Name = "checkBoxPopupAlt";
            this.checkBoxPopupAlt.Size = new System.Drawing.Size(38, 17);
            this.checkBoxPopupAlt.TabIndex = 2;
            this.checkBoxPopupAlt.Text = "Alt";
            this.checkBoxPopupAlt.UseVisualStyleBackColor = true;
            this.checkBoxPopupAlt.CheckedChanged += new System.EventHandler(this.checkBoxPopupAlt_CheckedChanged);
            // 
            // groupBoxPopupInfo
            // 
            this.groupBoxPopupInfo.Controls.Add(this.linkLabelOpenPopup);
            this.groupBoxPopupInfo.Controls.Add(this.labelPopupInfoText);
            this.groupBoxPopupInfo.Location = new System.Drawing.Point(6, 86);
            this.groupBoxPopupInfo.Name = "groupBoxPopupInfo";
            this.groupBoxPopupInfo.Size = new System.Drawing.Size(317, 138);
            this.groupBoxPopupInfo.TabIndex = 5;
            this.groupBoxPopupInfo.TabStop = false;
            this.groupBoxPopupInfo.Text = "Info";
            // 
            // linkLabelOpenPopup
            // 
            this.linkLabelOpenPopup.AutoSize = true;
            this.linkLabelOpenPopup.Location = new System.Drawing.Point(7, 115);
            this.linkLabelOpenPopup.Name = "linkLabelOpenPopup";
            this.linkLabelOpenPopup.Size = new System.Drawing.Size(62, 13);
            this.linkLabelOpenPopup.TabIndex = 1;
            this.linkLabelOpenPopup.TabStop = true;
            this.linkLabelOpenPopup.Text = "Test Popup";
            this.linkLabelOpenPopup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpenPopup_LinkClicked);
            // 
            // labelPopupInfoText
            // 
            this.labelPopupInfoText.Location = new System.Drawing.Point(7, 20);
            this.labelPopupInfoText.Name = "labelPopupInfoText";
            this.labelPopupInfoText.Size = new System.Drawing.Size(307, 82);
            this.labelPopupInfoText.TabIndex = 0;
            this.labelPopupInfoText.Text = resources.GetString("labelPopupInfoText.Text");
            // 
            // tabPageNotifications
            // 
            this.tabPageNotifications.BackColor = System.Drawing.Color.Transparent;
            this.tabPageNotifications.Controls.Add(this.groupBoxLyncNotifications);
            this.tabPageNotifications.Location = new System.Drawing.Point(4, 22);
            this.tabPageNotifications.Name = "tabPageNotifications";
            this.tabPageNotifications.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNotifications.Size = new System.Drawing.Size(329, 318);
            this.tabPageNotifications.TabIndex = 1;
            this.tabPageNotifications.Text = "Notific";
            // 
            // groupBoxLyncNotifications
            // 
            this.groupBoxLyncNotifications.Controls.Add(this.notificationSelectorIM);
            this.groupBoxLyncNotifications.Controls.Add(this.checkBoxCallAndIMNotificationsWhenLocked);
            this.groupBoxLyncNotifications.Controls.Add(this.notificationSelectorCall);
            this.groupBoxLyncNotifications.Controls.Add(this.notificationSelectorOnCall);
            this.groupBoxLyncNotifications.Location = new System.Drawing.Point(7, 6);
            this.groupBoxLyncNotifications.Name = "groupBoxLyncNotifications";
            this.groupBoxLyncNotifications.Size = new System.Drawing.Size(316, 229);
            this.groupBoxLyncNotifications.TabIndex = 12;
            this.groupBoxLyncNotifications.TabStop = false;
            this.groupBoxLyncNotifications.Text = "Lync Notifications";
            // 
            // notificationSelectorIM
            // 
            this.notificationSelectorIM.Location = new System.Drawing.Point(6, 19);
            this.notificationSelectorIM.Name = "notificationSelectorIM";
            this.notificationSelectorIM.Notification = null;
            this.notificationSelectorIM.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.IncommingIM;
            this.notificationSelectorIM.Size = new System.Drawing.Size(303, 54);
            this.notificationSelectorIM.TabIndex = 8;
            // 
            // checkBoxCallAndIMNotificationsWhenLocked
            // 
            this.checkBoxCallAndIMNotificationsWhenLocked.AutoSize = true;
            this.checkBoxCallAndIMNotificationsWhenLocked.Location = new System.Drawing.Point(9, 201);
            this.checkBoxCallAndIMNotificationsWhenLocked.Name = "checkBoxCallAndIMNotificationsWhenLocked";
            this.checkBoxCallAndIMNotificationsWhenLocked.Size = new System.Drawing.Size(277, 17);
            this.checkBoxCallAndIMNotificationsWhenLocked.TabIndex = 11;
            this.checkBoxCallAndIMNotificationsWhenLocked.Text = "Call and IM notification only when PC is locked or idle";
            this.checkBoxCallAndIMNotificationsWhenLocked.UseVisualStyleBackColor = true;
            this.checkBoxCallAndIMNotificationsWhenLocked.CheckedChanged += new System.EventHandler(this.checkBoxCallAndIMNotificationsWhenLocked_CheckedChanged);
            // 
            // notificationSelectorCall
            // 
            this.notificationSelectorCall.Location = new System.Drawing.Point(6, 79);
            this.notificationSelectorCall.Name = "notificationSelectorCall";
            this.notificationSelectorCall.Notification = null;
            this.notificationSelectorCall.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.IncommingCall;
            this.notificationSelectorCall.Size = new System.Drawing.Size(303, 54);
            this.notificationSelectorCall.TabIndex = 9;
            // 
            // notificationSelectorOnCall
            // 
            this.notificationSelectorOnCall.Location = new System.Drawing.Point(6, 139);
            this.notificationSelectorOnCall.Name = "notificationSelectorOnCall";
            this.notificationSelectorOnCall.Notification = null;
            this.notificationSelectorOnCall.NotificationState = BlinkStickStatus.Classes.NotificationStateEnum.OnCall;
            this.notificationSelectorOnCall.Size = new System.Drawing.Size(303, 54);
            this.notificationSelectorOnCall.TabIndex = 10;
            // 
            // tabPageImportExport
            // 
            this.tabPageImportExport.Controls.Add(this.groupBoxImportExport);
            this.tabPageImportExport.Location = new System.Drawing.Point(4, 22);
            this.tabPageImportExport.Name = "tabPageImportExport";
            this.tabPageImportExport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImportExport.Size = new System.Drawing.Size(329, 318);
            this.tabPageImportExport.TabIndex = 3;
            this.tabPageImportExport.Text = "Import";
            this.tabPageImportExport.UseVisualStyleBackColor = true;
            // 
            // groupBoxImportExport
            // 
            this.groupBoxImportExport.Controls.Add(this.buttonImport);
            this.groupBoxImportExport.Controls.Add(this.labelExport);
            this.groupBoxImportExport.Controls.Add(this.buttonExport);
            this.groupBoxImportExport.Controls.Add(this.labelImport);
            this.groupBoxImportExport.Location = new System.Drawing.Point(7, 6);
            this.groupBoxImportExport.Name = "groupBoxImportExport";
            this.groupBoxImportExport.Size = new System.Drawing.Size(316, 104);
            this.groupBoxImportExport.TabIndex = 4;
            this.groupBoxImportExport.TabStop = false;
            this.groupBoxImportExport.Text = "Import and Export settings";
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(6, 29);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 23);
            this.buttonImport.TabIndex = 0;
            this.buttonImport.Text = "Import...";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // labelExport
            // 
            this.labelExport.AutoSize = true;
            this.labelExport.Location = new System.Drawing.Point(87, 63);
            this.labelExport.Name = "labelExport";
            this.labelExport.Size = new System.Drawing.Size(104, 13);
            this.labelExport.TabIndex = 3;
            this.labelExport.Text = "Export settings to file";
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(6, 58);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 23);
            this.buttonExport.TabIndex = 1;
            this.buttonExport.Text = "Export...";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // labelImport
            // 
            this.labelImport.AutoSize = true;
            this.labelImport.Location = new System.Drawing.Point(87, 34);
            this.labelImport.Name = "labelImport";
            this.labelImport.Size = new System.Drawing.Size(114, 13);
            this.labelImport.TabIndex = 2;
            this.labelImport.Text = "Import settings from file";
            // 
            // tabPageAdvanced
            // 
            this.tabPageAdvanced.Controls.Add(this.gbAutomaticAway);
            this.tabPageAdvanced.Controls.Add(this.groupBoxWindowsStartup);
            this.tabPageAdvanced.Controls.Add(this.groupBoxLogging);
            this.tabPageAdvanced.Controls.Add(this.buttonResetSettings);
            this.tabPageAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAdvanced.Size = new System.Drawing.Size(329, 318);
            this.tabPageAdvanced.TabIndex = 4;
            this.tabPageAdvanced.Text = "Adv";
            this.tabPageAdvanced.UseVisualStyleBackColor = true;
            // 
            // gbAutomaticAway
            // 
            this.gbAutomaticAway.Controls.Add(this.labelAutoAwayHint);
            this.gbAutomaticAway.Controls.Add(this.numericUpDownAwayTimeout);
            this.gbAutomaticAway.Controls.Add(this.labelAutoAway);
            this.gbAutomaticAway.Location = new System.Drawing.Point(7, 129);
            this.gbAutomaticAway.Name = "gbAutomaticAway";
            this.gbAutomaticAway.Size = new System.Drawing.Size(316, 64);
            this.gbAutomaticAway.TabIndex = 5;
            this.gbAutomaticAway.TabStop = false;
            this.gbAutomaticAway.Text = "Automatic Away";
            // 
            // labelAutoAwayHint
            // 
            this.labelAutoAwayHint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAutoAwayHint.AutoSize = true;
            this.labelAutoAwayHint.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelAutoAwayHint.Location = new System.Drawing.Point(110, 41);
            this.labelAutoAwayHint.Name = "labelAutoAwayHint";
            this.labelAutoAwayHint.Size = new System.Drawing.Size(200, 13);
            this.labelAutoAwayHint.TabIndex = 13;
            this.labelAutoAwayHint.Text = "This setting applies only in Manual mode.";
            this.labelAutoAwayHint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // numericUpDownAwayTimeout
            // 
            this.numericUpDownAwayTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.numericUpDownAwayTimeout.Location = new System.Drawing.Point(261, 14);
            this.numericUpDownAwayTimeout.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownAwayTimeout.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAwayTimeout.Name = "numericUpDownAwayTimeout";
            this.numericUpDownAwayTimeout.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownAwayTimeout.TabIndex = 1;
            this.numericUpDownAwayTimeout.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownAwayTimeout.ValueChanged += new System.EventHandler(this.numericUpDownAwayTimeout_ValueChanged);
            // 
            // labelAutoAway
            // 
            this.labelAutoAway.AutoSize = true;
            this.labelAutoAway.Location = new System.Drawing.Point(7, 16);
            this.labelAutoAway.Name = "labelAutoAway";
            this.labelAutoAway.Size = new System.Drawing.Size(245, 13);
            this.labelAutoAway.TabIndex = 0;
            this.labelAutoAway.Text = "Change my status to Away after this many minutes:";
            // 
            // groupBoxWindowsStartup
            // 
            this.groupBoxWindowsStartup.Controls.Add(this.checkBoxStartWithWindows);
            this.groupBoxWindowsStartup.Location = new System.Drawing.Point(7, 6);
            this.groupBoxWindowsStartup.Name = "groupBoxWindowsStartup";
            this.groupBoxWindowsStartup.Size = new System.Drawing.Size(316, 46);
            this.groupBoxWindowsStartup.TabIndex = 4;
            this.groupBoxWindowsStartup.TabStop = false;
            this.groupBoxWindowsStartup.Text = "Windows Startup";
            // 
            // checkBoxStartWithWindows
            // 
            this.checkBoxStartWithWindows.AutoSize = true;
            this.checkBoxStartWithWindows.Location = new System.Drawing.Point(9, 19);
            this.checkBoxStartWithWindows.Name = "checkBoxStartWithWindows";
            this.checkBoxStartWithWindows.Size = new System.Drawing.Size(291, 17);
            this.checkBoxStartWithWindows.TabIndex = 3;
            this.checkBoxStartWithWindows.Text = "Automatically start application when I log on to Windows";
            this.checkBoxStartWithWindows.UseVisualStyleBackColor = true;
            this.checkBoxStartWithWindows.CheckedChanged += new System.EventHandler(this.checkBoxStartWithWindows_CheckedChanged);
            // 
            // groupBoxLogging
            // 
            this.groupBoxLogging.Controls.Add(this.linkLabelOpenLogFolder);
            this.groupBoxLogging.Controls.Add(this.comboBoxlogLevel);
            this.groupBoxLogging.Controls.Add(this.labelLoggingLevel);
            this.groupBoxLogging.Location = new System.Drawing.Point(6, 58);
            this.groupBoxLogging.Name = "groupBoxLogging";
            this.groupBoxLogging.Size = new System.Drawing.Size(317, 65);
            this.groupBoxLogging.TabIndex = 1;
            this.groupBoxLogging.TabStop = false;
            this.groupBoxLogging.Text = "Logging";
            // 
            // linkLabelOpenLogFolder
            // 
            this.linkLabelOpenLogFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelOpenLogFolder.AutoSize = true;
            this.linkLabelOpenLogFolder.Location = new System.Drawing.Point(222, 45);
            this.linkLabelOpenLogFolder.Name = "linkLabelOpenLogFolder";
            this.linkLabelOpenLogFolder.Size = new System.Drawing.Size(86, 13);
            this.linkLabelOpenLogFolder.TabIndex = 2;
            this.linkLabelOpenLogFolder.TabStop = true;
            this.linkLabelOpenLogFolder.Text = "Open Log Folder";
            this.linkLabelOpenLogFolder.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelOpenLogFolder_LinkClicked);
            // 
            // comboBoxlogLevel
            // 
            this.comboBoxlogLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxlogLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxlogLevel.FormattingEnabled = true;
            this.comboBoxlogLevel.Items.AddRange(new object[] {
            "Off",
            "Light",
            "Full"});
            this.comboBoxlogLevel.Location = new System.Drawing.Point(190, 17);
            this.comboBoxlogLevel.Name = "comboBoxlogLevel";
            this.comboBoxlogLevel.Size = new System.Drawing.Size(121, 21);
            this.comboBoxlogLevel.TabIndex = 1;
            this.comboBoxlogLevel.SelectedIndexChanged += new System.EventHandler(this.comboBoxlogLevel_SelectedIndexChanged);
            // 
            // labelLoggingLevel
            // 
            this.labelLoggingLevel.AutoSize = true;
            this.labelLoggingLevel.Location = new System.Drawing.Point(7, 20);
            this.labelLoggingLevel.Name = "labelLoggingLevel";
            this.labelLoggingLevel.Size = new System.Drawing.Size(77, 13);
            this.labelLoggingLevel.TabIndex = 0;
            this.labelLoggingLevel.Text = "Logging Level:";
            // 
            // buttonResetSettings
            // 
            this.buttonResetSettings.Location = new System.Drawing.Point(167, 208);
            this.buttonResetSettings.Name = "buttonResetSettings";
            this.buttonResetSettings.Size = new System.Drawing.Size(156, 23);
            this.buttonResetSettings.TabIndex = 0;
            this.buttonResetSettings.Text = "Reset all settings to defaults";
            this.buttonResetSettings.UseVisualStyleBackColor = true;
            this.buttonResetSettings.Click += new System.EventHandler(this.buttonResetSettings_Click);
            // 
            // tabPageAbout
            // 
            this.tabPageAbout.Controls.Add(this.labelCopyright);
            this.tabPageAbout.Controls.Add(this.linkLabelSupportEmail);
            this.tabPageAbout.Controls.Add(this.linkLabelBlinkStickDotCom);
            this.tabPageAbout.Controls.Add(this.linkLabelApplicationInfo);
            this.tabPageAbout.Controls.Add(this.linkLabelSupportForums);
            this.tabPageAbout.Controls.Add(this.labelVersionNumber);
            this.tabPageAbout.Controls.Add(this.pictureBoxLogo);
            this.tabPageAbout.Location = new System.Drawing.Point(4, 22);
            this.tabPageAbout.Name = "tabPageAbout";
            this.tabPageAbout.Size = new System.Drawing.Size(329, 318);
            this.tabPageAbout.TabIndex = 5;
            this.tabPageAbout.Text = "About";
            this.tabPageAbout.UseVisualStyleBackColor = true;
            // 
            // labelCopyright
            // 
            this.labelCopyright.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelCopyright.Location = new System.Drawing.Point(0, 30);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(192, 44);
            this.labelCopyright.TabIndex = 3;
            this.labelCopyright.Text = "<Copyright>";
            this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // linkLabelSupportEmail
            // 
            this.linkLabelSupportEmail.AutoSize = true;
            this.linkLabelSupportEmail.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelSupportEmail.Location = new System.Drawing.Point(134, 180);
            this.linkLabelSupportEmail.Name = "linkLabelSupportEmail";
            this.linkLabelSupportEmail.Size = new System.Drawing.Size(86, 13);
            this.linkLabelSupportEmail.TabIndex = 2;
            this.linkLabelSupportEmail.TabStop = true;
            this.linkLabelSupportEmail.Text = "Support by Email";
            this.linkLabelSupportEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSupportEmail_LinkClicked);
            // 
            // linkLabelBlinkStickDotCom
            // 
            this.linkLabelBlinkStickDotCom.AutoSize = true;
            this.linkLabelBlinkStickDotCom.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelBlinkStickDotCom.Location = new System.Drawing.Point(134, 131);
            this.linkLabelBlinkStickDotCom.Name = "linkLabelBlinkStickDotCom";
            this.linkLabelBlinkStickDotCom.Size = new System.Drawing.Size(101, 13);
            this.linkLabelBlinkStickDotCom.TabIndex = 1;
            this.linkLabelBlinkStickDotCom.TabStop = true;
            this.linkLabelBlinkStickDotCom.Text = "www.status-light.example";
            this.linkLabelBlinkStickDotCom.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBlinkStickDotCom_LinkClicked);
            // 
            // linkLabelApplicationInfo
            // 
            this.linkLabelApplicationInfo.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.linkLabelApplicationInfo.Location = new System.Drawing.Point(134, 90);
            this.linkLabelApplicationInfo.Name = "linkLabelApplicationInfo";
            this.linkLabelApplicationInfo.Size = new System.Drawing.Size(184, 32);
            this.linkLabelApplicationInfo.TabIndex = 2;
            this.linkLabelApplicationInfo.Text = "BlinkStick Status is designed in UK by Example Devices Co.";
            // 
            // linkLabelSupportForums
            // 
            this.linkLabelSupportForums.AutoSize = true;
            this.linkLabelSupportForums.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelSupportForums.Location = new System.Drawing.Point(134, 155);
            this.linkLabelSupportForums.Name = "linkLabelSupportForums";
            this.linkLabelSupportForums.Size = new System.Drawing.Size(81, 13);
            this.linkLabelSupportForums.TabIndex = 0;
            this.linkLabelSupportForums.TabStop = true;
            this.linkLabelSupportForums.Text = "Support Forums";
            this.linkLabelSupportForums.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSupportForums_LinkClicked);
            // 
            // labelVersionNumber
            // 
            this.labelVersionNumber.AutoSize = true;
            this.labelVersionNumber.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.labelVersionNumber.Location = new System.Drawing.Point(134, 68);
            this.labelVersionNumber.Name = "labelVersionNumber";
            this.labelVersionNumber.Size = new System.Drawing.Size(101, 13);
            this.labelVersionNumber.TabIndex = 1;
            this.labelVersionNumber.Text = "labelVersionNumber";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Image = global::BlinkStickStatus.Properties.Resources.logo;
            this.pictureBoxLogo.Location = new System.Drawing.Point(15, 1);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(300, 108);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxLogo.TabIndex = 0;
            this.pictureBoxLogo.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(487, 396);
            this.Controls.Add(this.cardLayoutControl);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.listBoxMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BlinkStick Status Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.trayMenuStrip.ResumeLayout(false);
            this.cardLayoutControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.groupBoxOperation.ResumeLayout(false);
            this.groupBoxOperation.PerformLayout();
            this.groupBoxLync.ResumeLayout(false);
            this.groupBoxLync.PerformLayout();
            this.groupBoxBlinkStick.ResumeLayout(false);
            this.groupBoxBlinkStick.PerformLayout();
            this.tabPageStatus.ResumeLayout(false);
            this.groupBoxStatusPatterns.ResumeLayout(false);
            this.tabPagePopup.ResumeLayout(false);
            this.groupBoxStatusPopupSettings.ResumeLayout(false);
            this.groupBoxStatusPopupSettings.PerformLayout();
            this.groupBoxPopupInfo.ResumeLayout(false);
            this.groupBoxPopupInfo.PerformLayout();
            this.tabPageNotifications.ResumeLayout(false);
            this.groupBoxLyncNotifications.ResumeLayout(false);
            this.groupBoxLyncNotifications.PerformLayout();
            this.tabPageImportExport.ResumeLayout(false);
            this.groupBoxImportExport.ResumeLayout(false);
            this.groupBoxImportExport.PerformLayout();
            this.tabPageAdvanced.ResumeLayout(false);
            this.gbAutomaticAway.ResumeLayout(false);
            this.gbAutomaticAway.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAwayTimeout)).EndInit();
            this.groupBoxWindowsStartup.ResumeLayout(false);
            this.groupBoxWindowsStartup.PerformLayout();
            this.groupBoxLogging.ResumeLayout(false);
            this.groupBoxLogging.PerformLayout();
            this.tabPageAbout.ResumeLayout(false);
            this.tabPageAbout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ContextMenuStrip trayMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testToolStripMenuItem;
        private System.Windows.Forms.ListBox listBoxMenu;
        private System.Windows.Forms.Button buttonClose;
        private BlinkStickStatus.Classes.CardLayoutControl cardLayoutControl;
        private System.Windows.Forms.TabPage tabPageGeneral;
        private System.Windows.Forms.TabPage tabPageNotifications;
        private System.Windows.Forms.TabPage tabPageStatus;
        private System.Windows.Forms.TabPage tabPageImportExport;
        private System.Windows.Forms.TabPage tabPageAdvanced;
        private System.Windows.Forms.TabPage tabPageAbout;
        private System.Windows.Forms.CheckBox checkBoxCallAndIMNotificationsWhenLocked;
        private NotificationSelector notificationSelectorOnCall;
        private NotificationSelector notificationSelectorCall;
        private NotificationSelector notificationSelectorIM;
        private NotificationSelector notificationSelectorOffWork;
        private NotificationSelector notificationSelectorBeRightBack;
        private NotificationSelector notificationSelectorDoNotDisturb;
        private NotificationSelector notificationSelectorBusy;
        private NotificationSelector notificationSelectorAvailable;
        private NotificationSelector notificationSelectorAway;
        private NotificationSelector notificationSelectorOffline;
        private System.Windows.Forms.Button buttonResetSettings;
        private System.Windows.Forms.GroupBox groupBoxBlinkStick;
        private System.Windows.Forms.Label labelBlinkStickConnectedInfo;
        private System.Windows.Forms.Label labelBlinkStickModeInfo;
        private System.Windows.Forms.Label labelBlinkStickSerialNumberInfo;
        private System.Windows.Forms.Label labelBlinkStickManufacturerInfo;
        private System.Windows.Forms.Label labelBlinkStickConnected;
        private System.Windows.Forms.Label labelBlinkStickMode;
        private System.Windows.Forms.Label labelBlinkStickSerialNumber;
        private System.Windows.Forms.Label labelBlinkStickManufacturer;
        private System.Windows.Forms.GroupBox groupBoxLync;
        private System.Windows.Forms.GroupBox groupBoxOperation;
        private System.Windows.Forms.RadioButton radioButtonManualMode;
        private System.Windows.Forms.RadioButton radioButtonIntegrateWithLync;
        private System.Windows.Forms.Label labelLyncVersionInfo;
        private System.Windows.Forms.Label labelLyncVersion;
        private System.Windows.Forms.Label labelLyncConnectedInfo;
        private System.Windows.Forms.Label labelLyncConnected;
        private System.Windows.Forms.GroupBox groupBoxLogging;
        private System.Windows.Forms.ComboBox comboBoxlogLevel;
        private System.Windows.Forms.Label labelLoggingLevel;
        private System.Windows.Forms.Button buttonRefreshBlinkStickInfo;
        private System.Windows.Forms.ToolStripMenuItem statusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAvailable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBusy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDoNotDisturb;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBeRightBack;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOffWork;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAppearAway;
        private System.Windows.Forms.TabPage tabPagePopup;
        private System.Windows.Forms.ComboBox comboBoxPopupKey;
        private System.Windows.Forms.CheckBox checkBoxPopupWin;
        private System.Windows.Forms.CheckBox checkBoxPopupAlt;
        private System.Windows.Forms.CheckBox checkBoxPopupCtrl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.GroupBox groupBoxPopupInfo;
        private System.Windows.Forms.LinkLabel linkLabelOpenPopup;
        private System.Windows.Forms.Label labelPopupInfoText;
        private System.Windows.Forms.GroupBox groupBoxStatusPopupSettings;
        private System.Windows.Forms.CheckBox checkBoxEnablePopupHotkey;
        private System.Windows.Forms.Label labelBlinkStickProductInfo;
        private System.Windows.Forms.Label labelBlinkStickProduct;
        private System.Windows.Forms.GroupBox groupBoxWindowsStartup;
        private System.Windows.Forms.CheckBox checkBoxStartWithWindows;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Label labelExport;
        private System.Windows.Forms.Label labelImport;
        private System.Windows.Forms.Button buttonBlinkStickSettings;
        private System.Windows.Forms.Label labelIntegrateWithLyncHint;
        private System.Windows.Forms.Label labelManualModeHint;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelVersionNumber;
        private System.Windows.Forms.LinkLabel linkLabelApplicationInfo;
        private System.Windows.Forms.LinkLabel linkLabelSupportEmail;
        private System.Windows.Forms.LinkLabel linkLabelBlinkStickDotCom;
        private System.Windows.Forms.LinkLabel linkLabelSupportForums;
        private System.Windows.Forms.GroupBox gbAutomaticAway;
        private System.Windows.Forms.Label labelAutoAwayHint;
        private System.Windows.Forms.NumericUpDown numericUpDownAwayTimeout;
        private System.Windows.Forms.Label labelAutoAway;
        private System.Windows.Forms.LinkLabel linkLabelOpenLogFolder;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.GroupBox groupBoxStatusPatterns;
        private System.Windows.Forms.GroupBox groupBoxLyncNotifications;
        private System.Windows.Forms.GroupBox groupBoxImportExport;
    }
}
