// Stand-in for the Lync client: the "client process" that follows the file named in
// LYNC_CLIENT_FILE. The commands are described at the top of LyncClient.cs.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Lync.Model.Conversation;

namespace Microsoft.Lync.Model
{
    internal sealed class ClientHost
    {
        internal const string FileVariable = "LYNC_CLIENT_FILE";

        private static readonly object HostLock = new object();
        private static ClientHost current;

        private readonly string path;
        private readonly ConcurrentQueue<Action> requests = new ConcurrentQueue<Action>();
        private readonly AutoResetEvent wake = new AutoResetEvent(false);
        private readonly List<byte> partialLine = new List<byte>();
        private long position;
        private volatile bool stopped;
        private volatile LyncClient client;

        private ClientHost(string path)
        {
            this.path = path;
            this.client = new LyncClient(this);

            // What the file already says holds before anyone asks.
            this.ReadNewLines();

            Thread thread = new Thread(this.Run);
            thread.IsBackground = true;
            thread.Name = "Lync client stand-in";
            thread.Start();
        }

        /// <summary>
        /// The client installation the environment names now, or null when none.
        /// </summary>
        internal static ClientHost Current
        {
            get
            {
                string file = Environment.GetEnvironmentVariable(FileVariable);
                lock (HostLock)
                {
                    if (current != null && current.path != file)
                    {
                        current.Stop();
                        current = null;
                    }

                    if (current == null && !string.IsNullOrEmpty(file))
                    {
                        current = new ClientHost(file);
                    }

                    return current;
                }
            }
        }

        /// <summary>
        /// The running client, or null after an exit.
        /// </summary>
        internal LyncClient Client
        {
            get { return this.client; }
        }

        internal static string[] Split(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Calls every handler on its own, so a failing one does not stop the others.
        /// </summary>
        internal static void Raise(Delegate handlers, object sender, EventArgs e)
        {
            if (handlers == null)
            {
                return;
            }

            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(sender, e);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("[Lync stand-in] event handler failed: {0}", ex.InnerException ?? ex);
                }
            }
        }

        /// <summary>
        /// Runs the action on the client's thread, in order with the file's commands.
        /// </summary>
        internal void Post(Action action)
        {
            this.requests.Enqueue(action);
            this.wake.Set();
        }

        private void Stop()
        {
            this.stopped = true;
            this.wake.Set();
            LyncClient running = this.client;
            this.client = null;
            if (running != null)
            {
                running.Disconnect();
            }
        }

        /// <summary>
        /// The client here lives in this program's own process, on a background thread that wakes
        /// at least every 50 milliseconds to apply posted actions and new lines of the file, one at
        /// a time; the real Lync client is a separate program that the SDK reaches through COM.
        /// </summary>
        private void Run()
        {
            while (!this.stopped)
            {
                // Another file (or none) named now: this installation is gone, its client exits.
                if (Environment.GetEnvironmentVariable(FileVariable) != this.path)
                {
                    lock (HostLock)
                    {
                        if (current == this)
                        {
                            current = null;
                        }
                    }

                    this.Stop();
                    return;
                }

                Action action;
                while (!this.stopped && this.requests.TryDequeue(out action))
                {
                    this.Try(action, "publish");
                }

                if (!this.stopped)
                {
                    this.ReadNewLines();
                }

                this.wake.WaitOne(50);
            }
        }

        private void ReadNewLines()
        {
            try
            {
                if (!File.Exists(this.path))
                {
                    return;
                }

                using (FileStream stream = new FileStream(this.path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                {
                    if (stream.Length < this.position)
                    {
                        this.position = 0;
                        this.partialLine.Clear();
                    }

                    stream.Seek(this.position, SeekOrigin.Begin);
                    byte[] buffer = new byte[4096];
                    int count;
                    while (!this.stopped && (count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        this.position += count;
                        for (int i = 0; i < count; i++)
                        {
                            if (buffer[i] != (byte)'\n')
                            {
                                this.partialLine.Add(buffer[i]);
                                continue;
                            }

                            string line = Encoding.UTF8.GetString(this.partialLine.ToArray()).TrimEnd('\r');
                            this.partialLine.Clear();
                            this.Try(() => this.Execute(line), line);
                        }
                    }
                }
            }
            catch (IOException ex)
            {
                Console.Error.WriteLine("[Lync stand-in] cannot read {0}: {1}", this.path, ex.Message);
            }
        }

        private void Try(Action action, string what)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("[Lync stand-in] '{0}' failed: {1}", what, ex);
            }
        }

        private void Execute(string line)
        {
            string[] words = Split(line);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }

            string command = words[0].ToLowerInvariant();
            LyncClient running = this.client;
            int availability;

            if (command == "start")
            {
                if (running == null)
                {
                    this.client = new LyncClient(this);
                }

                return;
            }

            if (running == null)
            {
                Complain("the client is not running", line);
                return;
            }

            if (int.TryParse(command, NumberStyles.Integer, CultureInfo.InvariantCulture, out availability)
                || (command == "availability" && words.Length == 2 && int.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out availability)))
            {
                running.Self.Contact.SetAvailability(availability);
                return;
            }

            switch (command)
            {
                case "exit":
                    this.client = null;
                    running.Disconnect();
                    return;
                case "signin":
                    running.SetState(ClientState.SignedIn);
                    return;
                case "signout":
                    running.SetState(ClientState.SignedOut);
                    running.ConversationManager.RemoveAll(true);
                    return;
            }

            if (running.State != ClientState.SignedIn)
            {
                Complain("the user is not signed in", line);
                return;
            }

            ConversationManager manager = running.ConversationManager;
            if (command == "call" && words.Length == 2)
            {
                this.Call(running, words[1].ToLowerInvariant(), line);
                return;
            }

            IntPtr window;
            if (words.Length >= 2 && TryParseWindow(words[1], out window))
            {
                Conversation.Conversation conversation = manager.Conversations.LastOrDefault(c => c.Window == window);
                if (command == "im" && words.Length >= 4)
                {
                    string text = string.Join(" ", words.Skip(3));
                    bool isNew = conversation == null;
                    if (isNew)
                    {
                        conversation = new Conversation.Conversation(window, running.Self.Contact);
                        conversation.Modalities[ModalityTypes.InstantMessage].SetState(ModalityState.Notified, false);
                    }

                    Participant sender = conversation.GetParticipant(words[2], !isNew);
                    if (isNew)
                    {
                        manager.Add(conversation);
                    }

                    ((InstantMessageModality)sender.Modalities[ModalityTypes.InstantMessage]).Receive(text);
                    return;
                }

                if (command == "close" && words.Length == 2)
                {
                    if (conversation == null)
                    {
                        Complain("no conversation has that window", line);
                        return;
                    }

                    manager.Remove(conversation);
                    return;
                }
            }

            Complain("unknown command", line);
        }

        private void Call(LyncClient running, string step, string line)
        {
            ConversationManager manager = running.ConversationManager;
            switch (step)
            {
                case "ringing":
                    Conversation.Conversation call = new Conversation.Conversation(IntPtr.Zero, running.Self.Contact);
                    call.AudioVideo.SetState(ModalityState.Notified, false);
                    manager.Add(call);
                    return;
                case "answered":
                    Conversation.Conversation ringing = manager.Conversations.LastOrDefault(c => c.AudioVideo.State == ModalityState.Notified);
                    if (ringing == null)
                    {
                        Complain("no call is ringing", line);
                        return;
                    }

                    ringing.AudioVideo.SetState(ModalityState.Connected, true);
                    return;
                case "ended":
                    Conversation.Conversation active = manager.Conversations.LastOrDefault(c => c.AudioVideo.State != ModalityState.Disconnected);
                    if (active == null)
                    {
                        Complain("no call is going on", line);
                        return;
                    }

                    active.AudioVideo.SetState(ModalityState.Disconnected, true);
                    manager.Remove(active);
                    return;
                default:
                    Complain("unknown command", line);
                    return;
            }
        }

        private static bool TryParseWindow(string text, out IntPtr window)
        {
            long value;
            bool ok = text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? long.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value)
                : long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
            window = ok ? new IntPtr(value) : IntPtr.Zero;
            return ok && value != 0;
        }

        private static void Complain(string why, string line)
        {
            Console.Error.WriteLine("[Lync stand-in] ignored '{0}': {1}", line, why);
        }
    }
}
