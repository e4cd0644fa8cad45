/*
 * Extends the user data contract with module switches, synchronisation settings and per-module
 * rights; the serializer writes the UserDTO members first. The switches are nullable flags with no
 * default set here. The rights come as twelve pairs of strings, one FunctionalRights and one
 * DataRights member per module, and this class neither parses nor checks their format.
 */
using System;
using System.Runtime.Serialization;

namespace DorviFen.Common.DTO.System
{
    /// <summary>
    /// A user with the module switches and the functional (*FunctionalRights) and data (*DataRights)
    /// rights lists.
    /// </summary>
    [DataContract]
    public class UserExtendedDTO : UserDTO
    {
        /// <summary>
        /// Nothing in this class ties IsAdmin to the module switches or the rights strings; each is
        /// read on its own.
        /// </summary>
        [DataMember]
        public bool? IsAdmin { get; set; }

        [DataMember]
        public bool? IsTasksModuleEnabled { get; set; }

        [DataMember]
        public bool? IsCandidateModuleEnabled { get; set; }

        [DataMember]
        public bool? IsClientModuleEnabled { get; set; }

        [DataMember]
        public bool? IsPositionModuleEnabled { get; set; }

        [DataMember]
        public bool? IsOfferModuleEnabled { get; set; }

        [DataMember]
        public bool? IsProjectModuleEnabled { get; set; }

        [DataMember]
        public bool? IsDocumentModuleEnabled { get; set; }

        [DataMember]
        public bool? IsApplicationsModuleEnabled { get; set; }

        [DataMember]
        public bool? IsNewsletterModuleEnabled { get; set; }

        [DataMember]
        public bool? IsArchiveEnabled { get; set; }

        [DataMember]
        public bool? IsExportItEnabled { get; set; }

        /// <summary>
        /// IsMGReportsModuleEnabled, IsBusinessReportModuleEnabled and IsReportsModuleEnabled
        /// further down are three independent data members.
        /// </summary>
        [DataMember]
        public bool? IsMGReportsModuleEnabled { get; set; }

        [DataMember]
        public bool? IsJobMarketModuleEnabled { get; set; }

        [DataMember]
        public bool? IsSMSModuleEnabled { get; set; }

        [DataMember]
        public bool? IsSmartCVModuleEnabled { get; set; }

        [DataMember]
        public bool? IsBusinessReportModuleEnabled { get; set; }

        /// <summary>
        /// The three synchronize switches, ListenOnlineUpdate, OutlookSyncDate and the
        /// SynchronizeProfile and SynchronizeStore strings are stored independently; none is
        /// derived from another here.
        /// </summary>
        [DataMember]
        public bool? IsCandidateSynchronizeEnabled { get; set; }

        [DataMember]
        public bool? IsClientSynchronizeEnabled { get; set; }

        [DataMember]
        public bool? IsReminderSynchronizeEnabled { get; set; }

        [DataMember]
        public bool? ListenOnlineUpdate { get; set; }

        [DataMember]
        public DateTime? OutlookSyncDate { get; set; }

        [DataMember]
        public string SynchronizeProfile { get; set; }

        [DataMember]
        public string SynchronizeStore { get; set; }

        [DataMember]
        public bool? IsTapiEnabled { get; set; }

        /// <summary>
        /// The serialized member name is the property name as written, because DataMember sets no
        /// Name, so renaming the property changes the name that senders and receivers must use.
        /// </summary>
        [DataMember]
        public bool? IsPoratlsModuleEnabled { get; set; }

        /// <summary>
        /// A nullable int id; nothing in this class resolves it.
        /// </summary>
        [DataMember]
        public int? DataPolicyId { get; set; }

        /// <summary>
        /// Functional rights strings, one per module. The module switches above are separate, so a
        /// rights string may be present for a module whose switch is false or null.
        /// </summary>
        [DataMember]
        public string TasksFunctionalRights { get; set; }

        [DataMember]
        public string ApplicationsFunctionalRights { get; set; }

        [DataMember]
        public string CandidatesFunctionalRights { get; set; }

        [DataMember]
        public string SmartCVFunctionalRights { get; set; }

        [DataMember]
        public string ClientsFunctionalRights { get; set; }

        [DataMember]
        public string PositionsFunctionalRights { get; set; }

        [DataMember]
        public string OffersFunctionalRights { get; set; }

        [DataMember]
        public string ProjectsFunctionalRights { get; set; }

        [DataMember]
        public string NewsletterFunctionalRights { get; set; }

        [DataMember]
        public string DocumentsFunctionalRights { get; set; }

        [DataMember]
        public string ReportsFunctionalRights { get; set; }

        [DataMember]
        public string PortalsFunctionalRights { get; set; }

        /// <summary>
        /// Declared after the rights strings, but serialized in alphabetical order with the other
        /// members of this class, so its position here does not matter to the contract.
        /// </summary>
        [DataMember]
        public bool? IsReportsModuleEnabled { get; set; }

        /// <summary>
        /// Data rights strings, paired by module name with the functional rights strings above.
        /// </summary>
        [DataMember]
        public string TasksDataRights { get; set; }

        [DataMember]
        public string ApplicationsDataRights { get; set; }

        [DataMember]
        public string CandidatesDataRights { get; set; }

        [DataMember]
        public string SmartCVDataRights { get; set; }

        [DataMember]
        public string ClientsDataRights { get; set; }

        [DataMember]
        public string PositionsDataRights { get; set; }

        [DataMember]
        public string OffersDataRights { get; set; }

        [DataMember]
        public string ProjectsDataRights { get; set; }

        [DataMember]
        public string NewsletterDataRights { get; set; }

        [DataMember]
        public string DocumentsDataRights { get; set; }

        [DataMember]
        public string ReportsDataRights { get; set; }

        [DataMember]
        public string PortalsDataRights { get; set; }
    }
}
