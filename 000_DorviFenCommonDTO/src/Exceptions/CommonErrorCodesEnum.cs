namespace DorviFen.Common.DTO.Exceptions
{
    /// <summary>
    /// Error codes sent to clients when a client group can't be deleted; 10xx application errors with
    /// numbers no literal code uses.
    /// </summary>
    public enum CommonErrorCodesEnum
    {
        ClientChildExistsError = 1020,
        ClientChildLocationExistsError = 1021,
        ClientContactExistsError = 1022
    }
}
