namespace DorviFen.Server.BusinessLogic.Enums
{
    /// <summary>
    /// Application Status values
    /// </summary>
    public enum ApplicationStatus : byte
    {
        /// <summary>
        /// New
        /// </summary>
        New = 0,
        /// <summary>
        /// Addressable
        /// </summary>
        Addressable = 1,
        /// <summary>
        /// In Processing
        /// </summary>
        InProcessing = 2,
        /// <summary>
        /// Waiting
        /// </summary>
        Waiting = 3,
        /// <summary>
        /// Completed
        /// </summary>
        Completed = 4,
        /// <summary>
        /// Abandoned
        /// </summary>
        Abandoned = 5,
        /// <summary>
        /// Postponed
        /// </summary>
        Postponed = 6
    }
}
