namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// Error codes sent to clients. ArgumentException (a sort or where field without a column) is the
    /// code the same case has elsewhere (ASE4001.NoMapForProperty).
    /// </summary>
    public enum APIExceptionEnum
    {
        ArgumentException = 4001
    }
}
