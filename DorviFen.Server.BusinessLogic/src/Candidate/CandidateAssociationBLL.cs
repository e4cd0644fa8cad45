/*
 * Business layer for a candidate's association entries, which hold a start date, name, position
 * and description. Each public data method demands an authenticated principal and builds a fresh
 * CandidateAssociationDAO from the current user's database information. Writes check data and
 * functional rights against a rights table chosen in the constructor, then pass the DTO to the DAO
 * as a positional object array that ends with the current user's name. GetAll and GetById read
 * DTOs from a data reader through the base class and apply the view right of the owning candidate.
 * Delete goes through GetById, so it needs the view right as well as the delete rights.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Common.DTO.Candidate;

using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Candidate
{
    /// <summary>
    /// Holds no per-call state besides the SmartCV flag and rights table, so one instance can serve
    /// repeated calls for the same mode.
    /// </summary>
    public class CandidateAssociationBLL : BLLBase, ICandidateAssociationBLL
    {
        /// <summary>
        /// Passed to every DAO this class creates, so the DAO and the rights checks work in the
        /// same mode.
        /// </summary>
        private readonly bool IsSmartCV;

        /// <summary>
        /// Rights table name, MITARBEITER or SMARTCV.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";



        #region PropertyToColumnMapping

        /// <summary>
        /// Common for interface ,,ObjectBase'' properties mapping.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
        {
            {"Id", "AFFNO"},
            {"CreationDate", "ERFDATUM"},
            {"ChangeDate", "AENDDATUM"},
            {"CreatedBy", "CREATOR"},
            {"LastEditor", "LAST_EDITOR"}
        };

        /// <summary>
        /// Mapping class properties columns.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
        {
            {"CandidateId", "AFFMANR"},
            {"StartDate", "AFFSTARTDATE"},
            {"AssociationName", "AFFNAME"},
            {"Position", "AFFPOSITION"},
            {"Description", "AFFDESCRIPTION"}
        };

        #endregion



        /// <summary>
        /// Constructor for isSmartCv true/false. For SmartCv function.
        /// </summary>
        public CandidateAssociationBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            // The rights table stays MITARBEITER unless SmartCV mode is on, in which case every
            // rights check in this class targets SMARTCV.
            if (isSmartCV)
            {
                RightsTable = "SMARTCV";
            }

            // The base mappings come first, then the class mappings. Each maps a DTO property name
            // to a column name, for example StartDate to AFFSTARTDATE and Id to AFFNO.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }



        #region ConvertDTO

        /// <summary>
        /// The DAO receives values by position in an object array, so a value's slot identifies it,
        /// not its name. Reordering these five adds changes which column gets which value.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(CandidateAssociationDTO association)
        {
            List<object> data = new List<object>();
            data.Add(association.StartDate);
            data.Add(association.AssociationName);
            data.Add(association.Position);
            data.Add(association.Description);
            data.Add(association.CandidateId);
            return data;
        }

        /// <summary>
        /// Create record has six slots: StartDate, AssociationName, Position, Description,
        /// CandidateId, then the creating user's name.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(CandidateAssociationDTO association)
        {
            List<object> data = ConvertDTOToCommonRecord(association);
            data.Add(CurrentUserIdentity.Name);
            return data.ToArray();
        }

        /// <summary>
        /// Update record has seven slots: the record Id is inserted at index 0 ahead of the five
        /// common values, and the editing user's name is appended last.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(CandidateAssociationDTO association)
        {
            List<object> data = ConvertDTOToCommonRecord(association);
            data.Insert(0, association.Id);
            data.Add(CurrentUserIdentity.Name);
            return data.ToArray();
        }

        #endregion



        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateAssociationDTO association)
        {
            // Both the data right on the candidate and the functional right must pass before
            // the insert.
            CheckDataRightById(RightsTable, association.CandidateId, DataRightsEnum.Update, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            // A new DAO is built per call from the current user's database information, so no
            // connection state is kept between calls.
            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            object recordId = dao.Create(ConvertDTOToCreateRecord(association));
            // A DBNull id from the DAO becomes -1. Otherwise the value is converted, so a returned
            // 42 of any numeric type gives 42.
            int result = (recordId is DBNull) ? -1 : Convert.ToInt32(recordId);
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateAssociationDTO association)
        {
            // Rights are checked against the CandidateId carried in the incoming DTO, not against
            // the stored record.
            CheckDataRightById(RightsTable, association.CandidateId, DataRightsEnum.Update, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            dao.Update(ConvertDTOToUpdateRecord(association));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int associationId)
        {
            // Loading the stored record first means the delete rights are checked on the candidate
            // it really belongs to. Since GetById also checks the view right, a caller without
            // view right is stopped here.
            CandidateAssociationDTO association = GetById(associationId);

            // The Delete right is demanded on the candidate's data and as a functional right.
            CheckDataRightById(RightsTable, association.CandidateId, DataRightsEnum.Delete, null);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            dao.Delete(associationId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateAssociationDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // Callers pass a DTO property name. It is turned into a column name before it reaches
            // the DAO.
            string column = MapPropertyToColumn(sortField);

            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            List<CandidateAssociationDTO> list;
            // The reader is disposed as soon as the list is read, before any rights filtering
            // runs.
            using (IDataReader reader = dao.GetAll(candidateId, column, pageNumber, pageSize))
            {
                list = ReadDTOList<CandidateAssociationDTO, int>(reader);
            }

            // The list goes by ref, so the call may replace it. Entries are judged by their
            // CandidateId property.
            CheckViewRightList(RightsTable, ref list, "CandidateId");

            return list;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            // Only the authentication demand applies here; no data or view right check is made on
            // the count.
            return (int)dao.CountGetAll(candidateId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateAssociationDTO GetById(int associationId)
        {
            ICandidateAssociationDAO dao = new CandidateAssociationDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            using (IDataReader reader = dao.GetById(associationId))
            {
                // The view right is checked on the CandidateId just read, while the reader is
                // still open inside the using block.
                CandidateAssociationDTO association = ReadDTO<CandidateAssociationDTO, int>(reader);
                CheckViewRight(RightsTable, association.CandidateId);

                return association;
            }
        }
    }
}
