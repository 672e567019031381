/*
 * Stand-in for the Lync 2013 client and its client SDK (Microsoft.Lync.Model). Both are a
 * Windows program that no package registry serves, so this assembly takes the SDK's name and
 * namespaces and has only the members the program's LyncManager uses. What the "client"
 * does is driven by a text file.
 *
 * LYNC_CLIENT_FILE (environment variable) names the file.
 *   - Not set: the client is not running. LyncClient.GetClient() throws
 *     ClientNotFoundException, as the SDK does then.
 *   - Set: the client is running, signed out, with no availability yet.
 *     At the first GetClient() the file is read from its start (the file need not exist yet),
 *     and from then on a background thread follows the lines appended to it while the program
 *     runs (append with >>; a file that shrinks is read again from its start). Setting the
 *     variable to another file, or unsetting it, makes that client exit; the next
 *     GetClient() starts the one the variable names then.
 *
 * The file: one command a line, words separated by spaces; blank lines and lines starting
 * with # are ignored.
 *   signin                  the user signs in
 *   signout                 the user signs out (open conversations close)
 *   exit                    the client exits: it is no longer running
 *   start                   the client runs again after an exit (signed out, no availability)
 *   3000                    the user's availability, any whole number (3000, 6500, 15500, ...);
 *                           "availability 3000" says the same
 *   call ringing            an incoming call rings (a new conversation)
 *   call answered           the latest ringing call is connected
 *   call ended              the latest call ends and its conversation closes
 *   im WINDOW NAME TEXT...  an instant message from NAME (one word) saying TEXT, in the
 *                           conversation whose window is the X window WINDOW (hex such as
 *                           0x1a00007, or decimal; the id `xdotool search --class NAME` prints).
 *                           It opens a new conversation unless one with that window is open.
 *   close WINDOW            the conversation with that window closes
 * Calls and messages need the user signed in; lines that cannot apply are reported on stderr.
 * Availability published through Self.BeginPublishContactInformation changes the availability
 * and raises ContactInformationChanged, as the real client does. Events are raised on the
 * stand-in's own thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Lync.Model.Extensibility;

namespace Microsoft.Lync.Model
{
    /// <summary>
    /// The running Lync client.
    /// </summary>
    public sealed class LyncClient
    {
        private volatile ClientState state = ClientState.SignedOut;

        internal LyncClient(ClientHost host)
        {
            this.Host = host;
            this.Self = new Self(this);
            this.ConversationManager = new Conversation.ConversationManager();
        }

        /// <summary>
        /// Raised when the client signs in or out or exits.
        /// </summary>
        public event EventHandler<ClientStateChangedEventArgs> StateChanged;

        /// <summary>
        /// Raised when the client process has gone.
        /// </summary>
        public event EventHandler ClientDisconnected;

        public ClientState State
        {
            get { return this.state; }
        }

        public Self Self { get; private set; }

        public Conversation.ConversationManager ConversationManager { get; private set; }

        internal ClientHost Host { get; private set; }

        /// <summary>
        /// Gives the running client; throws ClientNotFoundException when none runs.
        /// </summary>
        public static LyncClient GetClient()
        {
            ClientHost host = ClientHost.Current;
            LyncClient client = host == null ? null : host.Client;
            if (client == null)
            {
                throw new ClientNotFoundException("The host process is not running", null);
            }

            return client;
        }

        /// <summary>
        /// Gives access to the client's windows; throws ClientNotFoundException when none runs.
        /// </summary>
        public static Automation GetAutomation()
        {
            GetClient();
            return new Automation();
        }

        internal void SetState(ClientState newState)
        {
            ClientState oldState = this.state;
            if (oldState == newState)
            {
                return;
            }

            this.state = newState;
            ClientHost.Raise(this.StateChanged, this, new ClientStateChangedEventArgs(oldState, newState));
        }

        internal void Disconnect()
        {
            this.SetState(ClientState.Invalid);
            this.ConversationManager.RemoveAll(false);
            ClientHost.Raise(this.ClientDisconnected, this, EventArgs.Empty);
        }
    }

    public enum ClientState
    {
        Invalid = -1,
        SignedOut = 1,
        SignedIn = 3
    }

    public class ClientStateChangedEventArgs : EventArgs
    {
        internal ClientStateChangedEventArgs(ClientState oldState, ClientState newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
        }

        public ClientState OldState { get; private set; }

        public ClientState NewState { get; private set; }
    }

    /// <summary>
    /// The signed-in user.
    /// </summary>
    public sealed class Self
    {
        private readonly LyncClient client;

        internal Self(LyncClient client)
        {
            this.client = client;
            this.Contact = new Contact(client, null);
        }

        public Contact Contact { get; private set; }

        /// <summary>
        /// Publishes the user's information; only Availability has an effect here.
        /// </summary>
        public IAsyncResult BeginPublishContactInformation(IDictionary<PublishableContactInformationType, object> items, AsyncCallback callback, object state)
        {
            PublishResult result = new PublishResult(state);
            Dictionary<PublishableContactInformationType, object> values = new Dictionary<PublishableContactInformationType, object>(items);
            this.client.Host.Post(() =>
            {
                object value;
                if (this.client.State != ClientState.SignedIn)
                {
                    result.Error = new LyncClientException("The user is not signed in", null);
                }
                else if (values.TryGetValue(PublishableContactInformationType.Availability, out value))
                {
                    this.Contact.SetAvailability(Convert.ToInt32(value));
                }

                result.Complete();
                if (callback != null)
                {
                    callback(result);
                }
            });
            return result;
        }

        public void EndPublishContactInformation(IAsyncResult asyncResult)
        {
            PublishResult result = (PublishResult)asyncResult;
            result.AsyncWaitHandle.WaitOne();
            if (result.Error != null)
            {
                throw result.Error;
            }
        }

        private sealed class PublishResult : IAsyncResult
        {
            private readonly ManualResetEvent done = new ManualResetEvent(false);

            public PublishResult(object state)
            {
                this.AsyncState = state;
            }

            public Exception Error { get; set; }

            public object AsyncState { get; private set; }

            public WaitHandle AsyncWaitHandle
            {
                get { return this.done; }
            }

            public bool CompletedSynchronously
            {
                get { return false; }
            }

            public bool IsCompleted
            {
                get { return this.done.WaitOne(0); }
            }

            public void Complete()
            {
                this.done.Set();
            }
        }
    }

    /// <summary>
    /// A person: the user (Self.Contact) or a conversation participant.
    /// </summary>
    public sealed class Contact
    {
        private readonly LyncClient client;
        private readonly string displayName;
        private volatile int availability;

        internal Contact(LyncClient client, string displayName)
        {
            this.client = client;
            this.displayName = displayName;
        }

        public event EventHandler<ContactInformationChangedEventArgs> ContactInformationChanged;

        /// <summary>
        /// Availability gives an int (0 until one is set), DisplayName a string.
        /// </summary>
        public object GetContactInformation(ContactInformationType type)
        {
            switch (type)
            {
                case ContactInformationType.Availability:
                    return this.availability;
                case ContactInformationType.DisplayName:
                    return this.displayName;
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        internal void SetAvailability(int value)
        {
            this.availability = value;
            if (this.client != null && this.client.State == ClientState.SignedIn)
            {
                ClientHost.Raise(this.ContactInformationChanged, this, new ContactInformationChangedEventArgs(new[] { ContactInformationType.Availability }));
            }
        }
    }

    public enum ContactInformationType
    {
        Availability = 0,
        DisplayName = 10
    }

    public enum PublishableContactInformationType
    {
        Availability = 0
    }

    public class ContactInformationChangedEventArgs : EventArgs
    {
        internal ContactInformationChangedEventArgs(IEnumerable<ContactInformationType> changed)
        {
            this.ChangedContactInformation = changed;
        }

        public IEnumerable<ContactInformationType> ChangedContactInformation { get; private set; }
    }

    public class LyncClientException : Exception
    {
        public LyncClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public class ClientNotFoundException : LyncClientException
    {
        public ClientNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
