namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// Error codes sent to clients when a client group can't be deleted; 10xx application errors with
    /// numbers no literal code uses.
    /// </summary>
    public enum CommonErrorCodesEnum
    {
        ClientChildExistsError = 1031,
        ClientChildLocationExistsError = 1032,
        ClientContactExistsError = 1033
    }
}
