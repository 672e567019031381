/*
 * Event data that carries the name of the signalled event.
 */
using System;

namespace BlinkStickStatus.Classes
{
	public class EventSignalledEventArgs: EventArgs
	{
		public string EventName;
		
		public EventSignalledEventArgs(string eventName)
		{
			EventName = eventName;
		}
	}
}
