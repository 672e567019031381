/*
 * Wraps a session-local named Win32 event so one process can notice another and signal it. The
 * constructor first tries to open an existing event of that name; if that works, the instance only
 * records the fact and can signal it. Otherwise it creates a manual-reset, unsignalled event and
 * starts a thread that polls it, resets it and raises EventSignalled. Cancel or Dispose stop that
 * loop, and Dispose also closes the handle.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;

namespace BlinkStickStatus.Classes
{
	public class Event : IDisposable
	{
		private const UInt32 INFINITE = 0xFFFFFFFF;
		private const UInt32 SYNCHRONIZE = 0x00100000;
		private const UInt32 EVENT_MODIFY_STATE = 0x00000002;

		private bool disposed = false;
		private bool eventAlreadyExists = false;
		public string Name { get; private set; }		
		private IntPtr eventHandle = IntPtr.Zero;

		public EventHandler<EventArgs> EventSignalled;

		public Event(string eventName)
		{
			// OpenEvent returns IntPtr.Zero when the event cannot be opened, which sends control
			// to the create branch.
			eventHandle= OpenEvent(SYNCHRONIZE | EVENT_MODIFY_STATE, false, "Local\\"+eventName);

			if (eventHandle == IntPtr.Zero)
			{
				Name = eventName;
				// Manual reset keeps the event signalled until WaitForSignal calls ResetEvent.
				eventHandle= CreateEvent (IntPtr.Zero, true, false, "Local\\"+eventName);

				if (eventHandle != IntPtr.Zero)
				{
					// A new Thread is a foreground thread by default, so the process keeps running
					// until the loop is cancelled.
					Thread thr= new Thread (WaitForSignal);
					thr.Start ();
				}
			}
			else
			{
				eventAlreadyExists = true;
			}
		}

		~Event()
		{
			Dispose (false);
		}

		[DllImport("kernel32.dll")]
		static extern uint WaitForSingleObject(IntPtr hHandle, uint dwMilliseconds);

		[DllImport("kernel32.dll")]
		static extern IntPtr CreateEvent(IntPtr lpEventAttributes, bool bManualReset, bool bInitialState, string lpName);

		[DllImport("kernel32.dll")]
		static extern bool SetEvent(IntPtr hEvent);

		[DllImport("kernel32.dll")]
		static extern IntPtr OpenEvent(UInt32 dwDesiredAccess, bool bInheritable, string lpName);

		[DllImport("kernel32.dll")]
		static extern bool CloseHandle(IntPtr hHandle);

		[DllImport("kernel32.dll")]
		static extern bool ResetEvent(IntPtr hEvent);

		public bool EventAlreadyExists()
		{
			return eventAlreadyExists;
		}

		public void SignalEvent()
		{
			if (eventHandle != IntPtr.Zero)
			{
				SetEvent(eventHandle);
			}
		}

		protected void OnEventSignalled()
		{
			if (EventSignalled != null)
			{
				EventSignalled(this, EventArgs.Empty);
			}
		}

		private bool CancelPending = false;

		private void WaitForSignal()
		{
			while (!CancelPending)
			{
				// With the one-second timeout, CancelPending is checked again at least once a
				// second; a return of 0 means the event was signalled.
				uint ret= WaitForSingleObject(eventHandle, 1000);

				if (ret == 0)
				{
					// Resetting before the handler runs means a signal that arrives during the
					// handler is caught on the next pass.
					ResetEvent(eventHandle);
					OnEventSignalled();
				}
			}
		}

		public void Cancel()
		{
			CancelPending = true;
		}

		protected virtual void Dispose(bool disposeManagedResources)
		{
			if (!disposed) {
				// The wait loop ends too, or it would keep waiting on the closed handle.
				CancelPending = true;
				if (eventHandle != IntPtr.Zero)
				{
					CloseHandle(eventHandle);
				}
				eventHandle = IntPtr.Zero;
				disposed = true;
			}
		}

		public void Dispose()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}
	}
}
