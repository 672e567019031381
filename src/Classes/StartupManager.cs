using Microsoft.Win32;

namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// Starts the program with the user's session through the current user's Run key.
    /// </summary>
    public static class StartupManager
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Adds or removes the program under the current user's Run key.
        /// </summary>
        /// <param name="register">True adds the entry, false removes it</param>
        /// <param name="name">The entry's name</param>
        /// <param name="path">The program to start</param>
        public static void RegisterStartup(bool register, string name, string path)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RunKey))
            {
                if (register)
                {
                    key.SetValue(name, "\"" + path + "\"");
                }
                else
                {
                    key.DeleteValue(name, false);
                }
            }
        }
    }
}
