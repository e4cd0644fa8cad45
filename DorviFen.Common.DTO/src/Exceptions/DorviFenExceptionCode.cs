namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// Error codes sent to clients, chosen to fit the families of the literal codes: OrderByWrongArgument
    /// (a sort field without a column) is 4001 like ASE4001.NoMapForProperty; the application errors take
    /// 10xx numbers no literal uses (1006 beside ClientDeleteErrorIsAssigned 1007, 1030 after the converter
    /// initialisation errors 1029).
    /// </summary>
    public enum DorviFenExceptionCode
    {
        CandidateDeleteErrorIsAssigned = 1006,
        SIPConverterFailed = 1030,
        OrderByWrongArgument = 4001
    }
}
