using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;
using Microsoft.Lync.Model;
using Microsoft.Lync.Model.Conversation;
using Microsoft.Lync.Model.Extensibility;
using Microsoft.Win32;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Follows the user's presence in the running Lync client and turns it into notification
    /// states: the availability, overridden by ringing calls, calls in progress and unread
    /// instant messages while they last.
    /// </summary>
    /// <remarks>
    /// Everything that happens (Lync's events, the connection check, window changes) is queued
    /// and handled one at a time on a thread pool thread, so the events are raised in order and
    /// never while a lock is held. Stop and Start drop whatever is still queued.
    /// </remarks>
    public class LyncManager
    {
        private static readonly ILog log = LogManager.GetLogger("LyncManager");

        /// <summary>
        /// How often the connection to Lync is checked, in milliseconds.
        /// </summary>
        private const int ConnectInterval = 2000;

        /// <summary>
        /// Where Windows records the installed programs.
        /// </summary>
        private const string UninstallKey = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        private readonly object sync = new object();
        private readonly Queue<KeyValuePair<int, Action>> queue = new Queue<KeyValuePair<int, Action>>();
        private readonly List<ConversationWatcher> watchers = new List<ConversationWatcher>();

        private bool draining;
        private volatile int generation;
        private int runningGeneration;
        private volatile bool started;
        private volatile bool connectedToLync;
        private Timer connectTimer;
        private ActiveWindowMonitor windowMonitor;

        private LyncClient client;
        private Contact selfContact;
        private ConversationManager conversationManager;
        private NotificationStateEnum availabilityState = NotificationStateEnum.Offline;
        private IntPtr activeWindow = IntPtr.Zero;

        /// <summary>
        /// The state last asked for (null: none since Start), so each change is raised once.
        /// </summary>
        private NotificationStateEnum? requestedState;

        /// <summary>
        /// The state last allowed by the NotificationStateChanging handlers.
        /// </summary>
        private NotificationStateEnum notificationState = NotificationStateEnum.Offline;

        #region Events

        /// <summary>
        /// Raised before a new state is shown; a handler may refuse it with Allow = false.
        /// </summary>
        public event EventHandler<NotificationStateChangingEventArgs> NotificationStateChanging;

        /// <summary>
        /// Raised when an allowed new state is shown.
        /// </summary>
        public event EventHandler<NotificationStateChangedEventArgs> NotificationStateChanged;

        /// <summary>
        /// Raised when the connection to a signed-in Lync client is made or lost.
        /// </summary>
        public event EventHandler<EventArgs> LyncConnectionChanged;

        protected void OnNotificationStateChanging(NotificationStateChangingEventArgs e)
        {
            EventHandler<NotificationStateChangingEventArgs> handler = this.NotificationStateChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnNotificationStateChanged(NotificationStateChangedEventArgs e)
        {
            EventHandler<NotificationStateChangedEventArgs> handler = this.NotificationStateChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected void OnLyncConnectionChanged()
        {
            EventHandler<EventArgs> handler = this.LyncConnectionChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The application's main window.
        /// </summary>
        public MainForm MainForm { get; set; }

        /// <summary>
        /// Tells which window is in front; an unread message is read once its conversation's
        /// window comes to the front.
        /// </summary>
        public ActiveWindowMonitor WindowMonitor
        {
            get
            {
                return this.windowMonitor;
            }
            set
            {
                lock (this.sync)
                {
                    if (this.windowMonitor != null)
                    {
                        this.windowMonitor.ActiveWindowChanged -= this.WindowMonitor_ActiveWindowChanged;
                    }

                    this.windowMonitor = value;
                    if (this.windowMonitor != null && this.started)
                    {
                        this.windowMonitor.ActiveWindowChanged += this.WindowMonitor_ActiveWindowChanged;
                    }
                }
            }
        }

        /// <summary>
        /// True while the Lync client runs and the user is signed in.
        /// </summary>
        public bool ConnectedToLync
        {
            get { return this.connectedToLync; }
        }

        #endregion

        #region Start and stop

        /// <summary>
        /// Connects to Lync, and keeps trying while Lync isn't running or signed in. Calling it
        /// again while started does nothing.
        /// </summary>
        public void Start()
        {
            lock (this.sync)
            {
                if (this.started)
                {
                    return;
                }

                log.Info("Starting Lync monitoring");
                this.generation++;
                this.started = true;
                this.requestedState = null;
                if (this.windowMonitor != null)
                {
                    this.windowMonitor.ActiveWindowChanged += this.WindowMonitor_ActiveWindowChanged;
                }

                this.connectTimer = new Timer(o => this.Post(this.Refresh), null, 0, ConnectInterval);
            }
        }

        /// <summary>
        /// Lets go of Lync and stops trying to connect. Work still queued is dropped, so no
        /// event is raised afterwards (except one a handler may already be receiving).
        /// </summary>
        public void Stop()
        {
            lock (this.sync)
            {
                if (!this.started)
                {
                    return;
                }

                log.Info("Stopping Lync monitoring");
                this.generation++;
                this.started = false;
                this.connectTimer.Dispose();
                this.connectTimer = null;
                if (this.windowMonitor != null)
                {
                    this.windowMonitor.ActiveWindowChanged -= this.WindowMonitor_ActiveWindowChanged;
                }

                this.DetachSession();
                this.DetachClient();
                this.connectedToLync = false;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Publishes the state as the user's availability in Lync. The light follows when Lync
        /// reports the change. States that are not an availability are ignored.
        /// </summary>
        public void ChangeLyncState(NotificationStateEnum state)
        {
            int availability = AvailabilityFromState(state);
            if (availability == 0)
            {
                log.WarnFormat("{0} can't be published to Lync", state);
                return;
            }

            Self self;
            lock (this.sync)
            {
                self = this.connectedToLync && this.client != null ? this.client.Self : null;
            }

            if (self == null)
            {
                log.Warn("Not connected to Lync, state not changed");
                return;
            }

            log.InfoFormat("Publishing availability {0} ({1}) to Lync", availability, state);
            try
            {
                Dictionary<PublishableContactInformationType, object> items = new Dictionary<PublishableContactInformationType, object>();
                items.Add(PublishableContactInformationType.Availability, availability);
                self.BeginPublishContactInformation(items, result =>
                {
                    try
                    {
                        self.EndPublishContactInformation(result);
                    }
                    catch (Exception ex)
                    {
                        log.ErrorFormat("Unable to publish availability: {0}", ex.Message);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to publish availability: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The installed Lync client's version, or null when none is installed: the
        /// DisplayVersion of the Uninstall entry whose DisplayName names Lync, the machine's
        /// entries first, then the current user's.
        /// </summary>
        public static string GetLyncVersion()
        {
            try
            {
                foreach (RegistryKey root in new[] { Registry.LocalMachine, Registry.CurrentUser })
                {
                    using (RegistryKey uninstall = root.OpenSubKey(UninstallKey))
                    {
                        foreach (string name in uninstall == null ? new string[0] : uninstall.GetSubKeyNames())
                        {
                            using (RegistryKey entry = uninstall.OpenSubKey(name))
                            {
                                string displayName = Convert.ToString(entry.GetValue("DisplayName"));
                                if (displayName.IndexOf("Lync", StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    return Convert.ToString(entry.GetValue("DisplayVersion"));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to get Lync version: {0}", ex.Message);
            }

            return null;
        }

        /// <summary>
        /// The state for a Lync availability value, by Lync's ranges: 3000 available, 3500
        /// inactive, 6000 busy (6500 busy and inactive), 9000 do not disturb, 12000 be right
        /// back, 15000 away, 15500 off work, 18000 offline. Anything else is Offline.
        /// </summary>
        public static NotificationStateEnum StateFromAvailability(int availability)
        {
            if (availability >= 3000 && availability < 3500)
            {
                return NotificationStateEnum.Available;
            }
            else if (availability >= 3500 && availability < 6000)
            {
                return NotificationStateEnum.AvailableIdle;
            }
            else if (availability >= 6000 && availability < 9000)
            {
                return NotificationStateEnum.Busy;
            }
            else if (availability >= 9000 && availability < 12000)
            {
                return NotificationStateEnum.DoNotDisturb;
            }
            else if (availability >= 12000 && availability < 15000)
            {
                return NotificationStateEnum.BeRightBack;
            }
            else if (availability >= 15000 && availability < 15500)
            {
                return NotificationStateEnum.Away;
            }
            else if (availability >= 15500 && availability < 18000)
            {
                return NotificationStateEnum.OffWork;
            }

            return NotificationStateEnum.Offline;
        }

        #endregion

        #region Private methods

        private static int AvailabilityFromState(NotificationStateEnum state)
        {
            switch (state)
            {
                case NotificationStateEnum.Available:
                    return 3000;
                case NotificationStateEnum.Busy:
                    return 6000;
                case NotificationStateEnum.DoNotDisturb:
                    return 9000;
                case NotificationStateEnum.BeRightBack:
                    return 12000;
                case NotificationStateEnum.Away:
                    return 15000;
                case NotificationStateEnum.OffWork:
                    return 15500;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Queues work; it is dropped if Stop or Start come before it runs.
        /// </summary>
        private void Post(Action action)
        {
            lock (this.queue)
            {
                this.queue.Enqueue(new KeyValuePair<int, Action>(this.generation, action));
                if (this.draining)
                {
                    return;
                }

                this.draining = true;
            }

            ThreadPool.QueueUserWorkItem(o => this.Drain());
        }

        private void Drain()
        {
            while (true)
            {
                KeyValuePair<int, Action> item;
                lock (this.queue)
                {
                    if (this.queue.Count == 0)
                    {
                        this.draining = false;
                        return;
                    }

                    item = this.queue.Dequeue();
                }

                if (item.Key != this.generation || !this.started)
                {
                    continue;
                }

                this.runningGeneration = item.Key;
                try
                {
                    item.Value();
                }
                catch (Exception ex)
                {
                    log.ErrorFormat("Error while handling Lync: {0}", ex);
                }
            }
        }

        /// <summary>
        /// True while the work being run still belongs to the current Start.
        /// </summary>
        private bool Current
        {
            get { return this.started && this.runningGeneration == this.generation; }
        }

        /// <summary>
        /// Connects, or notices a lost connection; raises LyncConnectionChanged on a change.
        /// </summary>
        private void Refresh()
        {
            bool changed;
            lock (this.sync)
            {
                if (!this.Current)
                {
                    return;
                }

                bool wasConnected = this.connectedToLync;
                this.RefreshConnection();
                changed = wasConnected != this.connectedToLync;
            }

            if (changed && this.Current)
            {
                log.InfoFormat("Lync connection changed: {0}", this.connectedToLync ? "connected" : "disconnected");
                this.OnLyncConnectionChanged();
            }

            this.UpdateState();
        }

        private void RefreshConnection()
        {
            ClientState clientState = ClientState.Invalid;
            if (this.client != null)
            {
                try
                {
                    clientState = this.client.State;
                }
                catch (Exception ex)
                {
                    log.DebugFormat("Lync client lost: {0}", ex.Message);
                }

                if (clientState == ClientState.Invalid)
                {
                    // Lync has exited. The loss is reported now; a Lync started again is found
                    // by the next check.
                    this.DetachSession();
                    this.DetachClient();
                    this.connectedToLync = false;
                    return;
                }
            }

            if (this.client == null)
            {
                try
                {
                    LyncClient found = LyncClient.GetClient();
                    found.StateChanged += this.Client_StateChanged;
                    found.ClientDisconnected += this.Client_ClientDisconnected;
                    this.client = found;
                    clientState = found.State;
                    log.Debug("Found Lync client");
                }
                catch (Exception ex)
                {
                    // ClientNotFoundException while Lync isn't running, as expected; try later.
                    log.DebugFormat("Lync client not found: {0}", ex.Message);
                    return;
                }
            }

            if (clientState == ClientState.SignedIn && !this.connectedToLync)
            {
                this.connectedToLync = this.AttachSession();
            }
            else if (clientState != ClientState.SignedIn && this.connectedToLync)
            {
                this.DetachSession();
                this.connectedToLync = false;
            }
        }

        /// <summary>
        /// Subscribes to the signed-in user's availability and the conversations.
        /// </summary>
        private bool AttachSession()
        {
            try
            {
                this.selfContact = this.client.Self.Contact;
                this.selfContact.ContactInformationChanged += this.Self_ContactInformationChanged;
                this.conversationManager = this.client.ConversationManager;
                this.conversationManager.ConversationAdded += this.ConversationManager_ConversationAdded;
                this.conversationManager.ConversationRemoved += this.ConversationManager_ConversationRemoved;
                foreach (Conversation conversation in this.conversationManager.Conversations)
                {
                    this.AddWatcher(this.CreateWatcher(conversation));
                }

                this.availabilityState = this.ReadAvailability();
                return true;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to connect to Lync: {0}", ex.Message);
                this.DetachSession();
                return false;
            }
        }

        private void DetachSession()
        {
            if (this.selfContact != null)
            {
                this.selfContact.ContactInformationChanged -= this.Self_ContactInformationChanged;
                this.selfContact = null;
            }

            if (this.conversationManager != null)
            {
                this.conversationManager.ConversationAdded -= this.ConversationManager_ConversationAdded;
                this.conversationManager.ConversationRemoved -= this.ConversationManager_ConversationRemoved;
                this.conversationManager = null;
            }

            foreach (ConversationWatcher watcher in this.watchers)
            {
                this.ReleaseWatcher(watcher);
            }

            this.watchers.Clear();
            this.availabilityState = NotificationStateEnum.Offline;
        }

        private void DetachClient()
        {
            if (this.client != null)
            {
                this.client.StateChanged -= this.Client_StateChanged;
                this.client.ClientDisconnected -= this.Client_ClientDisconnected;
                this.client = null;
            }
        }

        private NotificationStateEnum ReadAvailability()
        {
            try
            {
                object value = this.selfContact.GetContactInformation(ContactInformationType.Availability);
                int availability = value == null ? 0 : Convert.ToInt32(value);
                log.DebugFormat("Lync availability is {0}", availability);
                return StateFromAvailability(availability);
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Unable to read Lync availability: {0}", ex.Message);
                return NotificationStateEnum.Offline;
            }
        }

        /// <summary>
        /// Subscribes to the conversation at once, so nothing it raises later is missed.
        /// </summary>
        private ConversationWatcher CreateWatcher(Conversation conversation)
        {
            ConversationWatcher watcher = new ConversationWatcher(conversation);
            watcher.CallStatusChanged += this.Watcher_CallStatusChanged;
            watcher.MessageReceived += this.Watcher_MessageReceived;
            watcher.CallStatus = watcher.Attach();
            return watcher;
        }

        private void AddWatcher(ConversationWatcher watcher)
        {
            if (this.watchers.Any(w => w.Conversation == watcher.Conversation))
            {
                this.ReleaseWatcher(watcher);
                return;
            }

            this.watchers.Add(watcher);
        }

        private void ReleaseWatcher(ConversationWatcher watcher)
        {
            watcher.CallStatusChanged -= this.Watcher_CallStatusChanged;
            watcher.MessageReceived -= this.Watcher_MessageReceived;
            watcher.Detach();
        }

        /// <summary>
        /// Works out the state to show and raises it if it differs from the last one asked for.
        /// </summary>
        private void UpdateState()
        {
            NotificationStateEnum state;
            lock (this.sync)
            {
                if (!this.Current)
                {
                    return;
                }

                if (!this.connectedToLync)
                {
                    state = NotificationStateEnum.Offline;
                }
                else if (this.watchers.Any(w => w.CallStatus == ConnectionStatusEnum.Incomming))
                {
                    state = NotificationStateEnum.IncommingCall;
                }
                else if (this.watchers.Any(w => w.CallStatus == ConnectionStatusEnum.Connected))
                {
                    state = NotificationStateEnum.OnCall;
                }
                else if (this.watchers.Any(w => w.Unread))
                {
                    state = NotificationStateEnum.IncommingIM;
                }
                else
                {
                    state = this.availabilityState;
                }

                if (this.requestedState == state)
                {
                    return;
                }

                this.requestedState = state;
            }

            NotificationStateChangingEventArgs changing = new NotificationStateChangingEventArgs(state);
            this.OnNotificationStateChanging(changing);
            if (!changing.Allow)
            {
                log.DebugFormat("State change to {0} not allowed", state);

                // A refused call or message is asked for again at the next update, and meanwhile
                // the availability shows.
                NotificationStateEnum availability;
                lock (this.sync)
                {
                    availability = this.availabilityState;
                    if (state == availability || state == NotificationStateEnum.Offline)
                    {
                        return;
                    }
                    this.requestedState = null;
                }

                if (availability == this.notificationState)
                {
                    return;
                }

                changing = new NotificationStateChangingEventArgs(availability);
                this.OnNotificationStateChanging(changing);
                if (!changing.Allow)
                {
                    return;
                }
                state = availability;
            }

            if (!this.Current)
            {
                return;
            }

            NotificationStateEnum oldState = this.notificationState;
            this.notificationState = state;
            log.InfoFormat("State changed from {0} to {1}", oldState, state);
            this.OnNotificationStateChanged(new NotificationStateChangedEventArgs(oldState, state));
        }

        #endregion

        #region Lync and window events (queued)

        private void Client_StateChanged(object sender, ClientStateChangedEventArgs e)
        {
            log.DebugFormat("Lync client state changed from {0} to {1}", e.OldState, e.NewState);
            this.Post(this.Refresh);
        }

        private void Client_ClientDisconnected(object sender, EventArgs e)
        {
            log.Debug("Lync client disconnected");
            this.Post(this.Refresh);
        }

        private void Self_ContactInformationChanged(object sender, ContactInformationChangedEventArgs e)
        {
            if (!e.ChangedContactInformation.Contains(ContactInformationType.Availability))
            {
                return;
            }

            this.Post(() =>
            {
                lock (this.sync)
                {
                    if (this.selfContact == null || !this.Current)
                    {
                        return;
                    }

                    this.availabilityState = this.ReadAvailability();
                }

                this.UpdateState();
            });
        }

        private void ConversationManager_ConversationAdded(object sender, ConversationManagerEventArgs e)
        {
            // Subscribed here, on Lync's thread, before Lync raises the conversation's first
            // events; its events are queued after this.
            ConversationWatcher watcher = this.CreateWatcher(e.Conversation);
            this.Post(() =>
            {
                lock (this.sync)
                {
                    if (this.conversationManager == null || !this.Current)
                    {
                        this.ReleaseWatcher(watcher);
                        return;
                    }

                    this.AddWatcher(watcher);
                }

                this.UpdateState();
            });
        }

        private void ConversationManager_ConversationRemoved(object sender, ConversationManagerEventArgs e)
        {
            Conversation conversation = e.Conversation;
            this.Post(() =>
            {
                lock (this.sync)
                {
                    ConversationWatcher watcher = this.watchers.FirstOrDefault(w => w.Conversation == conversation);
                    if (watcher == null)
                    {
                        return;
                    }

                    this.ReleaseWatcher(watcher);
                    this.watchers.Remove(watcher);
                }

                this.UpdateState();
            });
        }

        private void Watcher_CallStatusChanged(object sender, ConnectionStatusEnum status)
        {
            ConversationWatcher watcher = (ConversationWatcher)sender;
            log.DebugFormat("Call status changed to {0}", status);
            this.Post(() =>
            {
                lock (this.sync)
                {
                    watcher.CallStatus = status;
                }

                this.UpdateState();
            });
        }

        private void Watcher_MessageReceived(object sender, string message, string participantName)
        {
            ConversationWatcher watcher = (ConversationWatcher)sender;
            log.DebugFormat("Instant message received from {0}", participantName);
            this.Post(() =>
            {
                lock (this.sync)
                {
                    // A message to the window already in front is seen as it arrives.
                    IntPtr window = watcher.GetWindowHandle();
                    watcher.Unread = window == IntPtr.Zero || window != this.activeWindow;
                }

                this.UpdateState();
            });
        }

        private void WindowMonitor_ActiveWindowChanged(object sender, ActiveWindowChangedEventArgs e)
        {
            IntPtr handle = e.Handle;
            this.Post(() =>
            {
                lock (this.sync)
                {
                    this.activeWindow = handle;
                    foreach (ConversationWatcher watcher in this.watchers.Where(w => w.Unread))
                    {
                        if (watcher.GetWindowHandle() == handle)
                        {
                            log.Debug("Conversation window brought to front, message read");
                            watcher.Unread = false;
                        }
                    }
                }

                this.UpdateState();
            });
        }

        #endregion

        /// <summary>
        /// Watches one conversation for its call's progress and its incoming messages.
        /// </summary>
        private sealed class ConversationWatcher
        {
            private readonly List<InstantMessageModality> messageModalities = new List<InstantMessageModality>();
            private Modality audioVideo;
            private IntPtr windowHandle = IntPtr.Zero;

            public ConversationWatcher(Conversation conversation)
            {
                this.Conversation = conversation;
                this.CallStatus = ConnectionStatusEnum.Disconnected;
            }

            public event CallStatusChanged CallStatusChanged;

            public event MessageReceived MessageReceived;

            public Conversation Conversation { get; private set; }

            /// <summary>
            /// The call's status as LyncManager last saw it.
            /// </summary>
            public ConnectionStatusEnum CallStatus { get; set; }

            /// <summary>
            /// True from an incoming message until its window comes to the front.
            /// </summary>
            public bool Unread { get; set; }

            /// <summary>
            /// Subscribes to the conversation; gives the call's status at this moment.
            /// </summary>
            public ConnectionStatusEnum Attach()
            {
                this.Conversation.ParticipantAdded += this.Conversation_ParticipantAdded;
                foreach (Participant participant in this.Conversation.Participants)
                {
                    this.WatchParticipant(participant);
                }

                Modality modality;
                if (this.Conversation.Modalities.TryGetValue(ModalityTypes.AudioVideo, out modality))
                {
                    this.audioVideo = modality;
                    this.audioVideo.ModalityStateChanged += this.AudioVideo_ModalityStateChanged;
                    return ToConnectionStatus(modality.State);
                }

                return ConnectionStatusEnum.Disconnected;
            }

            public void Detach()
            {
                this.Conversation.ParticipantAdded -= this.Conversation_ParticipantAdded;
                if (this.audioVideo != null)
                {
                    this.audioVideo.ModalityStateChanged -= this.AudioVideo_ModalityStateChanged;
                    this.audioVideo = null;
                }

                lock (this.messageModalities)
                {
                    foreach (InstantMessageModality modality in this.messageModalities)
                    {
                        modality.InstantMessageReceived -= this.Modality_InstantMessageReceived;
                    }

                    this.messageModalities.Clear();
                }
            }

            /// <summary>
            /// The conversation window's handle, or zero when it can't be had.
            /// </summary>
            public IntPtr GetWindowHandle()
            {
                if (this.windowHandle == IntPtr.Zero)
                {
                    try
                    {
                        Automation automation = LyncClient.GetAutomation();
                        ConversationWindow window = automation.GetConversationWindow(this.Conversation);
                        this.windowHandle = window == null ? IntPtr.Zero : window.Handle;
                    }
                    catch (Exception ex)
                    {
                        log.DebugFormat("Unable to get conversation window: {0}", ex.Message);
                    }
                }

                return this.windowHandle;
            }

            private static ConnectionStatusEnum ToConnectionStatus(ModalityState state)
            {
                switch (state)
                {
                    case ModalityState.Notified:
                        return ConnectionStatusEnum.Incomming;
                    case ModalityState.Connecting:
                        return ConnectionStatusEnum.Outgoing;
                    case ModalityState.Connected:
                        return ConnectionStatusEnum.Connected;
                    default:
                        return ConnectionStatusEnum.Disconnected;
                }
            }

            private void WatchParticipant(Participant participant)
            {
                Modality modality;
                if (participant.IsSelf || !participant.Modalities.TryGetValue(ModalityTypes.InstantMessage, out modality))
                {
                    return;
                }

                InstantMessageModality messages = modality as InstantMessageModality;
                if (messages == null)
                {
                    return;
                }

                lock (this.messageModalities)
                {
                    if (!this.messageModalities.Contains(messages))
                    {
                        this.messageModalities.Add(messages);
                        messages.InstantMessageReceived += this.Modality_InstantMessageReceived;
                    }
                }
            }

            private void Conversation_ParticipantAdded(object sender, ParticipantCollectionChangedEventArgs e)
            {
                this.WatchParticipant(e.Participant);
            }

            private void AudioVideo_ModalityStateChanged(object sender, ModalityStateChangedEventArgs e)
            {
                CallStatusChanged handler = this.CallStatusChanged;
                if (handler != null)
                {
                    handler(this, ToConnectionStatus(e.NewState));
                }
            }

            private void Modality_InstantMessageReceived(object sender, MessageSentEventArgs e)
            {
                string participantName = "";
                foreach (Participant participant in this.Conversation.Participants)
                {
                    Modality modality;
                    if (participant.Modalities.TryGetValue(ModalityTypes.InstantMessage, out modality) && modality == sender)
                    {
                        participantName = Convert.ToString(participant.Contact.GetContactInformation(ContactInformationType.DisplayName));
                    }
                }

                MessageReceived handler = this.MessageReceived;
                if (handler != null)
                {
                    handler(this, e.Text, participantName);
                }
            }
        }
    }
}
