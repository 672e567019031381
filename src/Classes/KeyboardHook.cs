using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Registers a global hotkey and raises KeyPressed when it is pressed, wherever the focus is.
    /// </summary>
    public sealed class KeyboardHook : IDisposable
    {
        private const int WM_HOTKEY = 0x0312;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// The window that receives the hotkey messages.
        /// </summary>
        private class Window : NativeWindow, IDisposable
        {
            public event EventHandler<KeyPressedEventArgs> KeyPressed;

            public Window()
            {
                // Mono needs a caption.
                this.CreateHandle(new CreateParams { Caption = "" });
            }

            protected override void WndProc(ref Message m)
            {
                base.WndProc(ref m);

                if (m.Msg == WM_HOTKEY && KeyPressed != null)
                {
                    // The low word holds the modifiers and the high word the key.
                    Keys key = (Keys)(((int)m.LParam >> 16) & 0xFFFF);
                    ModifierKeys modifier = (ModifierKeys)((int)m.LParam & 0xFFFF);

                    KeyPressed(this, new KeyPressedEventArgs(modifier, key));
                }
            }

            public void Dispose()
            {
                // Mono can destroy only a Control's window, so there the handle is released.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    this.ReleaseHandle();
                }
                else
                {
                    this.DestroyHandle();
                }
            }
        }

        private readonly Window window = new Window();
        private int currentId;

        /// <summary>
        /// Raised when a registered hotkey is pressed.
        /// </summary>
        public event EventHandler<KeyPressedEventArgs> KeyPressed;

        public KeyboardHook()
        {
            this.window.KeyPressed += (sender, args) =>
            {
                if (KeyPressed != null)
                {
                    KeyPressed(this, args);
                }
            };
        }

        /// <summary>
        /// Registers a global hotkey. Throws InvalidOperationException when the system refuses
        /// the combination, for example because another program holds it.
        /// </summary>
        public void RegisterHotKey(ModifierKeys modifier, Keys key)
        {
            this.currentId = this.currentId + 1;

            if (!RegisterHotKey(this.window.Handle, this.currentId, (uint)modifier, (uint)key))
            {
                throw new InvalidOperationException("Couldn't register the hot key.");
            }
        }

        /// <summary>
        /// Unregisters every hotkey and releases the window.
        /// </summary>
        public void Dispose()
        {
            for (int i = this.currentId; i > 0; i--)
            {
                UnregisterHotKey(this.window.Handle, i);
            }

            this.window.Dispose();
        }
    }

    /// <summary>
    /// The hotkey that was pressed.
    /// </summary>
    public class KeyPressedEventArgs : EventArgs
    {
        public ModifierKeys Modifier { get; private set; }

        public Keys Key { get; private set; }

        public KeyPressedEventArgs(ModifierKeys modifier, Keys key)
        {
            this.Modifier = modifier;
            this.Key = key;
        }
    }
}
