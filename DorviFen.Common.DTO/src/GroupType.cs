namespace DorviFen.Common.DTO
{
    /// <summary>
    /// Types of client system groups (KDGRUPPEN.TYP); ordinary groups have none (0).
    /// </summary>
    public enum GroupType
    {
        NewLeads = 1
    }
}
