namespace DorviFen.Common.DTO.Enums
{
    /// <summary>
    /// The modules. The numbers are stored in the database (contacts, statuses, views, offers) and
    /// those of RightModule are the data-rights modules, so a value must never be renumbered. Every
    /// name has a value of its own: the code looks modules up by name.
    /// </summary>
    public enum DorviFenModule
    {
        Application = 1,
        Candidate = 2,
        Client = 3,
        Position = 4,
        Anfragen = 5,
        Contract = 6,
        PositionType = 7,
        BusinessOpportunity = 8,
        CandidateResume = 9,
        BusinessContacts = 10,
        CLIENTS = 11,
        Employee = 12,
        Project = 13,
        Applicant = 14,
        Dynamic = 15,
        SmartCv = 16,
        SmartCV = 300
    }
}
