namespace DorviFen.Common.DTO.BusinessIntelligence
{
    /// <summary>
    /// Properties of BusinessOpportunityDTO by name, as sort fields.
    /// </summary>
    public enum BusinessOpportunityProperties
    {
        Stage
    }
}
