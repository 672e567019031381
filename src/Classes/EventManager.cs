using System;
using System.Collections.Generic;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Keeps the named events this program listens to, one Event per name, and raises
    /// EventSignalled with the name when another process signals one of them.
    /// </summary>
    public class EventManager : IDisposable
    {
        private readonly Dictionary<string, Event> events = new Dictionary<string, Event>();

        public event EventHandler<EventSignalledEventArgs> EventSignalled;

        protected void OnEventSignalled(string eventName)
        {
            if (EventSignalled != null)
            {
                EventSignalled(this, new EventSignalledEventArgs(eventName));
            }
        }

        /// <summary>
        /// Creates the named event and listens to it.
        /// </summary>
        /// <param name="name">The event's name</param>
        /// <param name="checkOnly">Only find out whether another program holds the event, and keep nothing</param>
        /// <returns>False when another program already holds the event</returns>
        public bool Subscribe(string name, bool checkOnly)
        {
            Event ev = new Event(name);
            bool created = !ev.EventAlreadyExists();

            if (checkOnly)
            {
                ev.Cancel();
                ev.Dispose();
                return created;
            }

            ev.EventSignalled += (o, e) => this.OnEventSignalled(name);
            this.events[name] = ev;
            return created;
        }

        /// <summary>
        /// Signals a subscribed event, waking the program that holds it.
        /// </summary>
        public void Signal(string name)
        {
            this.events[name].SignalEvent();
        }

        /// <summary>
        /// Cancels and releases every event, so their wait threads end.
        /// </summary>
        public void Dispose()
        {
            foreach (Event ev in this.events.Values)
            {
                ev.Cancel();
                ev.Dispose();
            }
            this.events.Clear();
        }
    }
}
