/*
 * Handles certificate records attached to a candidate: create, update, delete, a paged list, a
 * count and a single read. Each call builds a new CandidateCertificateDAO from the current user's
 * database information and the SmartCV flag. For writes, the DTO is flattened into a positional
 * object array. For reads, rows come back through the base class reader helpers. Rights are
 * checked against RightsTable, which the constructor picks from the flag, so one instance keeps
 * one rights context for its whole life. Update and Delete first read the stored row through
 * GetById, which itself enforces the view right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;

namespace DorviFen.Server.BusinessLogic.Candidate
{
    public class CandidateCertificateBLL : BLLBase, ICandidateCertificateBLL
    {
        /// <summary>
        /// Set once in the constructor. It is passed to every DAO created here, and it also decides
        /// which rights table the checks use.
        /// </summary>
        private readonly bool IsSmartCV;
        /// <summary>
        /// Default rights table. Being readonly still lets the constructor overwrite it, which it
        /// does with "SMARTCV" when isSmartCV is true.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";

        /// <summary>
        /// The key column mapping is kept apart from the data columns below, and the constructor
        /// registers both with the base class.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                {"Id", "CERTNO"} 
            };

        /// <summary>
        /// Maps DTO property names to column names. The entries are in the same order as the values
        /// that ConvertDTOToCommonRecord builds.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                {"Date", "CERTDATE"},
                {"Name", "CERTNAME"},
                {"Description", "CERTDESCRIPTION"},
                {"Attachments", "CERTENCLOSE"},
                {"Day", "CERTDAY"},
                {"Month", "CERTMONTH"},
                {"Year", "CERTYEAR"},
                {"ExpireDate", "CERTEXPIREDATE"},
                {"CandidateId", "CERTMANR"}
            };

        public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>
            {
                {
                    "CandidateCertificateDTO",
                    "MACERT"
                }
            };

        /// <summary>
        /// For example, new CandidateCertificateBLL(true) checks rights against "SMARTCV" and
        /// passes true to each DAO, while false keeps "MITARBEITER". The two mapping dictionaries
        /// and the table mapping are handed to base class fields here.
        /// </summary>
        public CandidateCertificateBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            if (isSmartCV)
            {
                RightsTable = "SMARTCV";
            }
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping,
                                    };
            m_tableMappingDictionary = DTOToTableMapping;
        }

        /// <summary>
        /// Builds the values shared by create and update. The list is positional: the values carry
        /// no names, so only their index ties each one to its target. Inserting or moving an entry
        /// shifts every later value.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(CandidateCertificateDTO candidateCertificate)
        {
            return
                    new List<object>
                {
                    candidateCertificate.Date,
                    candidateCertificate.Name,
                    candidateCertificate.Description,
                    candidateCertificate.Attachments,
                    candidateCertificate.Day,
                    candidateCertificate.Month,
                    candidateCertificate.Year,
                    candidateCertificate.ExpireDate,
                    candidateCertificate.CandidateId
                };
        }
        private object[] ConvertDTOToCreateRecord(CandidateCertificateDTO candidateCertificate)
        {
            List<object> result = ConvertDTOToCommonRecord(candidateCertificate);
            return result.ToArray();
        }

        /// <summary>
        /// Prepends Id at index 0. Example: the create record holds 9 values with Date at index 0,
        /// while the update record holds 10, with Id at 0, Date at 1 and CandidateId at 9.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidateCertificateDTO candidateCertificate)
        {
            List<object> result = ConvertDTOToCommonRecord(candidateCertificate);
            result.Insert(0, candidateCertificate.Id);
            return result.ToArray();
        }


        /// <summary>
        /// The PrincipalPermission demand rejects unauthenticated callers before the body runs.
        /// Inside, only the Modify functional right is checked; there is no per-candidate data
        /// right check.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateCertificateDTO candidateCertificate)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Modify);
            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            object newId = iCandidateCertificateDAO.Create(ConvertDTOToCreateRecord(candidateCertificate));
            // A DBNull id from the DAO becomes -1. Any other value goes through Convert.ToInt32,
            // so a boxed decimal 42 returns 42.
            int result = newId is DBNull ? -1 : Convert.ToInt32(newId);
            return result;
        }

        /// <summary>
        /// Reads the stored row first, which also runs the view check inside GetById. The Modify
        /// data right is checked for both the stored CandidateId and the incoming one, so moving a
        /// certificate from candidate 5 to candidate 8 needs Modify rights on both.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateCertificateDTO candidateCertificate)
        {
            CandidateCertificateDTO storedCertificateDTO = GetById(candidateCertificate.Id);
            CheckDataRightById(RightsTable, storedCertificateDTO.CandidateId, DataRightsEnum.Modify);
            CheckDataRightById(RightsTable, candidateCertificate.CandidateId, DataRightsEnum.Modify);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Modify);

            // Reached only after every check has returned, so a check that throws stops the write
            // before any DAO exists.
            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            iCandidateCertificateDAO.Update(ConvertDTOToUpdateRecord(candidateCertificate));
        }

        /// <summary>
        /// Reads the stored row to learn which candidate owns the certificate. The Delete data
        /// right on that candidate and the Delete functional right are then checked before the DAO
        /// delete runs.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int candidateCertificateId)
        {
            CandidateCertificateDTO candidateCertificateDTO = GetById(candidateCertificateId);
            CheckDataRightById(RightsTable, candidateCertificateDTO.CandidateId, DataRightsEnum.Delete);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            iCandidateCertificateDAO.Delete(candidateCertificateId);
        }

        /// <summary>
        /// sortField goes through MapPropertyToColumn before reaching the DAO. The reader is
        /// disposed before filtering. CheckViewRightList gets the list by ref, with "CandidateId"
        /// as the property to check, so the method returns whatever list that call leaves.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateCertificateDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            string sortFieldStr = MapPropertyToColumn(sortField);
            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            List<CandidateCertificateDTO> certificateList;
            using (var reader = iCandidateCertificateDAO.GetAll(candidateId, sortFieldStr, pageNumber, pageSize))
            {
                certificateList = ReadDTOList<CandidateCertificateDTO, int>(reader);
            }
            CheckViewRightList<CandidateCertificateDTO>(RightsTable, ref certificateList, "CandidateId");
            return certificateList;
        }

        /// <summary>
        /// Returns the DAO count for the candidate, cast to int.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            return (int)iCandidateCertificateDAO.CountGetAll(candidateId);
        }

        /// <summary>
        /// The view right is checked on the row's CandidateId after reading. Returning from inside
        /// the using block still disposes the reader.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateCertificateDTO GetById(int candidateCertificateId)
        {
            ICandidateCertificateDAO iCandidateCertificateDAO = new CandidateCertificateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV);
            using (var reader = iCandidateCertificateDAO.GetById(candidateCertificateId))
            {
                CandidateCertificateDTO candidateCertificateDTO = ReadDTO<CandidateCertificateDTO, int>(reader);
                CheckViewRight(RightsTable, candidateCertificateDTO.CandidateId);
                return candidateCertificateDTO;
            }
        }
    }
}
