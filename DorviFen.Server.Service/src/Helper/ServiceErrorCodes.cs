namespace DorviFen.Server.Service.Helper
{
    /// <summary>
    /// Error codes of the authorization managers, sent to the client in the fault. They follow the
    /// codes the managers use as plain numbers: 3xxx refused, 4xxx wrong request.
    /// </summary>
    public enum ServiceErrorCodes
    {
        Unauthorized = 3006,
        NoToken = 3008,
        TokenExpired = 3009,
        TokenInvalidIP = 3010,
        TokenInvalidIssuer = 3011,
        GenericWrongParameter = 4004,
        MissingEqualsCharAuthorizationHeader = 4007,
        RepeatedNameAuthorizationHeader = 4008,
        MalformedToken = 4010,
        License = 4013,
        LicenseIsExpired = 4014,
        MaximumUsersWasReached = 4015
    }
}
