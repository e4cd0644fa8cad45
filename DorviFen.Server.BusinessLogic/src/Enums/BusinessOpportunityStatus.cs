namespace DorviFen.Server.BusinessLogic.Enums
{
    /// <summary>
    /// BusinessOpportunity Status values
    /// </summary>
    public enum BusinessOpportunityStatus : byte
    {
        /// <summary>
        /// Open
        /// </summary>
        Open = 0,
        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled = 1,
        /// <summary>
        /// Closed
        /// </summary>
        Closed = 2,
        /// <summary>
        /// Lost
        /// </summary>
        Lost = 3,
        /// <summary>
        /// Postponed
        /// </summary>
        Postponed = 4,
        /// <summary>
        /// Won
        /// </summary>
        Won = 5
    }
}
