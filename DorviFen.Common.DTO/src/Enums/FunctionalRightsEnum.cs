/*
 * Lists the functional rights the application checks. The rights check compares each value's
 * Description text against the names stored in the user's rights list, so editing a Description
 * changes which stored right that value matches. The names mix upper-case stored forms such as
 * KONTAKT, KUNDEN and MITARBEITER entries with mixed-case ones.
 */
using System.ComponentModel;

namespace DorviFen.Common.DTO.Enums
{
    /// <summary>
    /// Functional rights. The description of each value is the right's name in the user's rights list
    /// (SYSBEARB.RI_&lt;rights table&gt;) that the functional-rights check compares.
    /// </summary>
    public enum FunctionalRightsEnum
    {
        /// <summary>
        /// Every Description repeats its member name exactly. The members are sorted by name in
        /// ordinal, case-sensitive order, and their implicit numbers count up from 0 in that order,
        /// so inserting a value shifts the number of every later member.
        /// </summary>
        [Description("AddSocialNetworkItem")]
        AddSocialNetworkItem,

        [Description("BusinessOpportunities")]
        BusinessOpportunities,

        [Description("Candidate")]
        Candidate,

        [Description("CandidateDelete")]
        CandidateDelete,

        [Description("Change")]
        Change,

        [Description("Create")]
        Create,

        [Description("CreateResume")]
        CreateResume,

        [Description("Delete")]
        Delete,

        [Description("DeleteSocialNetworkItem")]
        DeleteSocialNetworkItem,

        [Description("Edit")]
        Edit,

        /// <summary>
        /// The Description keeps the lower-case "by" in this name.
        /// </summary>
        [Description("GetSocialNetworkItemsbyClient")]
        GetSocialNetworkItemsbyClient,

        [Description("ImportFiles")]
        ImportFiles,

        [Description("Insert")]
        Insert,

        [Description("KONTAKTAENDERN")]
        KONTAKTAENDERN,

        [Description("KONTAKTHINZUFUEGEN")]
        KONTAKTHINZUFUEGEN,

        [Description("KONTAKTLOESCHEN")]
        KONTAKTLOESCHEN,

        [Description("KUNDEN_AEN_LOCATION")]
        KUNDEN_AEN_LOCATION,

        [Description("KUNDEN_ALL")]
        KUNDEN_ALL,

        [Description("KUNDEN_AN_LOCATION")]
        KUNDEN_AN_LOCATION,

        [Description("KUNDEN_LOE_LOCATION")]
        KUNDEN_LOE_LOCATION,

        [Description("MITARBEITER_AEN_REFERENZEN")]
        MITARBEITER_AEN_REFERENZEN,

        [Description("MITARBEITER_AN_REFERENZEN")]
        MITARBEITER_AN_REFERENZEN,

        [Description("MITARBEITER_CHK_REFERENZEN")]
        MITARBEITER_CHK_REFERENZEN,

        [Description("MITARBEITER_LOE_REFERENZEN")]
        MITARBEITER_LOE_REFERENZEN,

        [Description("Manage")]
        Manage,

        [Description("ManageSocialNetworkItems")]
        ManageSocialNetworkItems,

        [Description("Modify")]
        Modify,

        /// <summary>
        /// READ is a separate right from ReadAll and ReadSingle: their texts differ, not just their
        /// case.
        /// </summary>
        [Description("READ")]
        READ,

        [Description("READCONFIDENTIALCONTACTS")]
        READCONFIDENTIALCONTACTS,

        [Description("READKONTAKT")]
        READKONTAKT,

        [Description("ReadAll")]
        ReadAll,

        [Description("ReadSingle")]
        ReadSingle,

        [Description("ReminderCreate")]
        ReminderCreate,

        [Description("ReminderDelete")]
        ReminderDelete,

        [Description("ReminderUpdate")]
        ReminderUpdate,

        [Description("ReminderView")]
        ReminderView,

        [Description("Timesheet")]
        Timesheet,

        [Description("Update")]
        Update,

        [Description("UpdateResume")]
        UpdateResume
    }
}
