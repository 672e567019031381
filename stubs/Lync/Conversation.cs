// Stand-in for the Lync client SDK's conversation types; see LyncClient.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Lync.Model.Conversation
{
    /// <summary>
    /// The client's open conversations.
    /// </summary>
    public sealed class ConversationManager
    {
        private readonly List<Conversation> conversations = new List<Conversation>();

        public event EventHandler<ConversationManagerEventArgs> ConversationAdded;

        public event EventHandler<ConversationManagerEventArgs> ConversationRemoved;

        public IList<Conversation> Conversations
        {
            get
            {
                lock (this.conversations)
                {
                    return this.conversations.ToList().AsReadOnly();
                }
            }
        }

        internal void Add(Conversation conversation)
        {
            lock (this.conversations)
            {
                this.conversations.Add(conversation);
            }

            ClientHost.Raise(this.ConversationAdded, this, new ConversationManagerEventArgs(conversation));
        }

        internal void Remove(Conversation conversation)
        {
            lock (this.conversations)
            {
                if (!this.conversations.Remove(conversation))
                {
                    return;
                }
            }

            ClientHost.Raise(this.ConversationRemoved, this, new ConversationManagerEventArgs(conversation));
        }

        internal void RemoveAll(bool raise)
        {
            foreach (Conversation conversation in this.Conversations)
            {
                if (raise)
                {
                    this.Remove(conversation);
                }
                else
                {
                    lock (this.conversations)
                    {
                        this.conversations.Remove(conversation);
                    }
                }
            }
        }
    }

    public class ConversationManagerEventArgs : EventArgs
    {
        internal ConversationManagerEventArgs(Conversation conversation)
        {
            this.Conversation = conversation;
        }

        public Conversation Conversation { get; private set; }
    }

    /// <summary>
    /// A conversation: a call, instant messages or both.
    /// </summary>
    public sealed class Conversation
    {
        private readonly List<Participant> participants = new List<Participant>();

        internal Conversation(IntPtr window, Contact self)
        {
            this.Window = window;
            // The audio/video entry here is a plain Modality, whereas the Lync SDK gives an
            // AVModality for it, and the SDK also lists sharing modalities that this dictionary
            // lacks.
            this.Modalities = new Dictionary<ModalityTypes, Modality>
            {
                { ModalityTypes.InstantMessage, new InstantMessageModality() },
                { ModalityTypes.AudioVideo, new Modality() }
            };
            this.participants.Add(new Participant(self, true));
        }

        public event EventHandler<ParticipantCollectionChangedEventArgs> ParticipantAdded;

        public IDictionary<ModalityTypes, Modality> Modalities { get; private set; }

        public IList<Participant> Participants
        {
            get
            {
                lock (this.participants)
                {
                    return this.participants.ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// The X window id of the conversation's window (zero for calls).
        /// </summary>
        internal IntPtr Window { get; private set; }

        internal Modality AudioVideo
        {
            get { return this.Modalities[ModalityTypes.AudioVideo]; }
        }

        /// <summary>
        /// The remote participant with that name, added (and ParticipantAdded raised) if new.
        /// </summary>
        internal Participant GetParticipant(string name, bool raise)
        {
            Participant participant;
            lock (this.participants)
            {
                participant = this.participants.FirstOrDefault(p => !p.IsSelf && (string)p.Contact.GetContactInformation(ContactInformationType.DisplayName) == name);
                if (participant != null)
                {
                    return participant;
                }

                participant = new Participant(new Contact(null, name), false);
                this.participants.Add(participant);
            }

            if (raise)
            {
                ClientHost.Raise(this.ParticipantAdded, this, new ParticipantCollectionChangedEventArgs(participant));
            }

            return participant;
        }
    }

    public sealed class Participant
    {
        internal Participant(Contact contact, bool isSelf)
        {
            this.Contact = contact;
            this.IsSelf = isSelf;
            this.Modalities = new Dictionary<ModalityTypes, Modality>
            {
                { ModalityTypes.InstantMessage, new InstantMessageModality() }
            };
        }

        public Contact Contact { get; private set; }

        public bool IsSelf { get; private set; }

        public IDictionary<ModalityTypes, Modality> Modalities { get; private set; }
    }

    public class ParticipantCollectionChangedEventArgs : EventArgs
    {
        internal ParticipantCollectionChangedEventArgs(Participant participant)
        {
            this.Participant = participant;
        }

        public Participant Participant { get; private set; }
    }

    [Flags]
    public enum ModalityTypes
    {
        InstantMessage = 1,
        AudioVideo = 2
    }

    public enum ModalityState
    {
        Disconnected = 1,
        Connecting = 2,
        Notified = 3,
        Connected = 5
    }

    /// <summary>
    /// One way of talking in a conversation (audio/video or instant messages).
    /// </summary>
    public class Modality
    {
        private volatile ModalityState state = ModalityState.Disconnected;

        internal Modality()
        {
        }

        public event EventHandler<ModalityStateChangedEventArgs> ModalityStateChanged;

        public ModalityState State
        {
            get { return this.state; }
        }

        /// <summary>
        /// Changes the state; raises ModalityStateChanged only when asked to.
        /// </summary>
        internal void SetState(ModalityState newState, bool raise)
        {
            ModalityState oldState = this.state;
            this.state = newState;
            if (raise && oldState != newState)
            {
                ClientHost.Raise(this.ModalityStateChanged, this, new ModalityStateChangedEventArgs(newState));
            }
        }
    }

    public class ModalityStateChangedEventArgs : EventArgs
    {
        internal ModalityStateChangedEventArgs(ModalityState newState)
        {
            this.NewState = newState;
        }

        public ModalityState NewState { get; private set; }
    }

    public sealed class InstantMessageModality : Modality
    {
        internal InstantMessageModality()
        {
        }

        /// <summary>
        /// Raised on a participant's modality when that participant's message arrives.
        /// </summary>
        public event EventHandler<MessageSentEventArgs> InstantMessageReceived;

        internal void Receive(string text)
        {
            ClientHost.Raise(this.InstantMessageReceived, this, new MessageSentEventArgs(text));
        }
    }

    public class MessageSentEventArgs : EventArgs
    {
        internal MessageSentEventArgs(string text)
        {
            this.Text = text;
        }

        public string Text { get; private set; }
    }
}

namespace Microsoft.Lync.Model.Extensibility
{
    /// <summary>
    /// Access to the client's windows.
    /// </summary>
    public sealed class Automation
    {
        internal Automation()
        {
        }

        public ConversationWindow GetConversationWindow(Conversation.Conversation conversation)
        {
            return new ConversationWindow(conversation.Window);
        }
    }

    public sealed class ConversationWindow
    {
        internal ConversationWindow(IntPtr handle)
        {
            this.Handle = handle;
        }

        /// <summary>
        /// The window's handle (here the X window id named in the file).
        /// </summary>
        public IntPtr Handle { get; private set; }
    }
}
