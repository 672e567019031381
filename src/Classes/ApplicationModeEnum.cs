namespace BlinkStickStatus.Classes
{
    #region Enumerations

    /// <summary>
    /// The mode in which the application is running.
    /// </summary>
    public enum ApplicationModeEnum
    {
        /// <summary>
        /// The application is controled manually by the user.
        /// </summary>
        Manual,
        /// <summary>
        /// The application is controled by the Lync client.
        /// </summary>
        Lync
    }

    #endregion

}
