namespace BlinkStickStatus.Classes
{
    /// <summary>
    /// What the program remembers between runs that isn't a setting.
    /// </summary>
    public class ApplicationData : GenericFileStorage
    {
        /// <summary>
        /// The user chose not to be warned again that BlinkStick Client is running.
        /// </summary>
        public bool DismissBlinkStickClientWarning { get; set; }

        /// <summary>
        /// The last state chosen by hand.
        /// </summary>
        public NotificationStateEnum LastNotificationState { get; set; }

        protected override string DefaultFileName
        {
            get { return "data.json"; }
        }

        public ApplicationData()
        {
            this.LastNotificationState = NotificationStateEnum.Available;
        }

        /// <summary>
        /// Loads the data from the default file, keeping the defaults when there is none.
        /// </summary>
        public void Load()
        {
            this.LoadDefault();
        }
    }
}
