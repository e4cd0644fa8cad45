/*
 * Reads and writes candidate references through CandidateReferenceDAO. Create, Update, Delete,
 * GetAll and GetById run functional and data rights checks from BLLBase before or after touching
 * the DAO. The constructor's flag chooses the rights table ("MITARBEITER" or "SMARTCV") and is
 * also passed to every DAO the class builds, so one instance works in only one of the two modes.
 * Writes flatten the DTO into a positional object array whose order must match what the DAO
 * expects. Reads turn an IDataReader into DTOs with the inherited ReadDTO helpers and then apply
 * view-right checks. Delete calls GetById first, so it runs that method's read checks before its
 * own.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;

#endregion

namespace DorviFen.Server.BusinessLogic.Candidate
{
    public class CandidateReferenceBLL : BLLBase, ICandidateReferenceBLL
    {
        /// <summary>
        /// Set once in the constructor and passed to every DAO this class creates, so reads and
        /// writes use the same mode the rights table was chosen for.
        /// </summary>
        private readonly bool IsSmartCV;
        /// <summary>
        /// Rights table name handed to every rights check. The initializer gives the default, and
        /// the constructor replaces it with "SMARTCV" when the flag is set, which a readonly field
        /// allows only inside a constructor.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";

        /// <summary>
        /// Maps the record properties shared with other records (id, dates, creator, editor) to
        /// their column names. It is kept apart from the reference-specific map and added to the
        /// map list first in the constructor.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
                                                                                            {
                                                                                                {
                                                                                                    "Id",
                                                                                                    "REFNO"
                                                                                                },
                                                                                                {
                                                                                                    "CreationDate",
                                                                                                    "ERFDATUM"
                                                                                                },
                                                                                                {
                                                                                                    "ChangeDate",
                                                                                                    "AENDDATUM"
                                                                                                },
                                                                                                {
                                                                                                    "CreatedBy",
                                                                                                    "CREATOR"
                                                                                                },
                                                                                                {
                                                                                                    "LastEditor",
                                                                                                    "LAST_EDITOR"
                                                                                                }
                                                                                            };

        /// <summary>
        /// Maps each reference DTO property name to its column. Together with the base map, it
        /// forms the list the constructor hands to the inherited m_mapDictionaries.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
                                                                                        {
                                                                                            {
                                                                                                "CandidateId",
                                                                                                "REFMANR"
                                                                                            },
                                                                                            {
                                                                                                "Company",
                                                                                                "REFFIRMA"
                                                                                            },
                                                                                            {
                                                                                                "Salutation",
                                                                                                "REFSALUT"
                                                                                            },
                                                                                            {
                                                                                                "Title",
                                                                                                "REFTITLE"
                                                                                            },
                                                                                            {
                                                                                                "Firstname",
                                                                                                "REFFIRSTNAME"
                                                                                            },
                                                                                            {
                                                                                                "Lastname",
                                                                                                "REFLASTNAME"
                                                                                            },
                                                                                            {
                                                                                                "Phone",
                                                                                                "REFPHONE"
                                                                                            },
                                                                                            {
                                                                                                "Fax",
                                                                                                "REFFAX"
                                                                                            },
                                                                                            {
                                                                                                "EMail",
                                                                                                "REFEMAIL"
                                                                                            },
                                                                                            {
                                                                                                "Homepage",
                                                                                                "REFHOMEPAGE"
                                                                                            },
                                                                                            {
                                                                                                "ReferenceText",
                                                                                                "REFEVALUATION"
                                                                                            },
                                                                                            {
                                                                                                "ReferenceChecked",
                                                                                                "REFCHECK"
                                                                                            },
                                                                                            {
                                                                                                "User",
                                                                                                "REFUSER"
                                                                                            },
                                                                                            {
                                                                                                "ReferenceCheckDate",
                                                                                                "REFCHECKDATE"
                                                                                            },
                                                                                            {
                                                                                                "Attachments",
                                                                                                "REFENCLOSE"
                                                                                            },
                                                                                            {
                                                                                                "Type",
                                                                                                "REFTYP"
                                                                                            }
                                                                                        };

        /// <summary>
        /// The flag fixes the rights table for the lifetime of the instance. Both maps go into a
        /// new m_mapDictionaries list, base map first, replacing whatever list the field held
        /// before.
        /// </summary>
        public CandidateReferenceBLL(bool isSmartCV)
        {
            IsSmartCV = isSmartCV;
            if (isSmartCV)
            {
                RightsTable = "SMARTCV";
            }
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        /// <summary>
        /// Converts DTO to common record for datasource update/create operation
        /// </summary>
        /// <param name="reference">DTO to convert</param>
        /// <returns>Common record</returns>
        private List<object> ConvertDTOToCommonRecord(CandidateReferenceDTO reference)
        {
            // The order is positional: 16 values, Company first and CandidateId last. The create
            // and update arrays are both built from this list, so inserting or moving a field
            // shifts the position of every value after it in both.
            return new List<object>
                       {
                           reference.Company,
                           reference.Salutation,
                           reference.Title,
                           reference.Firstname,
                           reference.Lastname,
                           reference.Phone,
                           reference.Fax,
                           reference.EMail,
                           reference.Homepage,
                           reference.ReferenceText,
                           reference.ReferenceChecked,
                           reference.User,
                           reference.ReferenceCheckDate,
                           reference.Attachments,
                           reference.Type,
                           reference.CandidateId
                       };
        }

        /// <summary>
        /// Converts DTO to array of objects for create user call
        /// </summary>
        /// <param name="reference">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToCreateRecord(CandidateReferenceDTO reference)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(reference);

            // The current user's name is appended last, making a 17-element create array: the 16
            // common values, then the name at index 16.
            commonRecord.Add(CurrentUserIdentity.Name);

            return commonRecord.ToArray();
        }

        /// <summary>
        /// Converts DTO to array of objects for update user call
        /// </summary>
        /// <param name="reference">DTO to convert</param>
        /// <returns>Array of objects</returns>
        private object[] ConvertDTOToUpdateRecord(CandidateReferenceDTO reference)
        {
            List<object> commonRecord = ConvertDTOToCommonRecord(reference);

            // The Id goes to index 0, ahead of the common values. The update array therefore has
            // 18 elements: Id, the 16 common values, then the user name at index 17.
            commonRecord.Insert(0, reference.Id);

            commonRecord.Add(CurrentUserIdentity.Name);

            return commonRecord.ToArray();
        }

        /// <summary>
        /// Creates references
        /// </summary>
        /// <param name="reference">Candidate reference DTO</param>
        /// <returns>Id of created record</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(CandidateReferenceDTO reference)
        {
            // Creating a reference checks the functional right and the change right on the
            // candidate.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.MITARBEITER_AN_REFERENZEN);
            // Change rights are checked on the candidate the new reference will belong to, because
            // the new reference has no stored row of its own yet.
            CheckDataRightById(RightsTable, reference.CandidateId, DataRightsEnum.OPTION_AEN);

            // A fresh DAO is created for each call from the current user's database information,
            // together with the SmartCV flag.
            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            object val = dao.Create(ConvertDTOToCreateRecord(reference));
            // A DBNull from the DAO becomes -1. Any other value is converted: a returned decimal
            // 42, for example, gives 42.
            int id = (val is DBNull) ? -1 : Convert.ToInt32(val);
            return id;
        }

        /// <summary>
        /// Updates references
        /// </summary>
        /// <param name="reference">Candidate reference DTO</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(CandidateReferenceDTO reference)
        {
            // The data right is checked against the candidate id carried in the incoming DTO,
            // before the functional right, and against the stored owner before any write.
            CheckDataRightById(RightsTable, reference.CandidateId, DataRightsEnum.OPTION_AEN);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.MITARBEITER_AEN_REFERENZEN);

            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            CandidateReferenceDTO stored;
            // The stored row is read through the DAO directly rather than through GetById, so only
            // the change rights are required here, not the view checks GetById runs.
            using (IDataReader reader = dao.GetById(reference.Id))
            {
                stored = ReadDTO<CandidateReferenceDTO, int>(reader);
            }
            // Because both the stored and the incoming candidate are checked, moving a reference
            // from candidate 5 to candidate 9 needs change rights on both candidates.
            CheckDataRightById(RightsTable, stored.CandidateId, DataRightsEnum.OPTION_AEN);
            // The update array is built from the incoming DTO, so every column, CandidateId
            // included, takes the caller's values rather than the stored ones.
            dao.Update(ConvertDTOToUpdateRecord(reference));
        }

        /// <summary>
        /// Deletes reference
        /// </summary>
        /// <param name="referenceId">Id of reference to delete</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int referenceId)
        {
            //check data rights
            CandidateReferenceDTO reference = GetById(referenceId);
            // GetById above has already run its functional check and its view check on the
            // candidate. Deletion then additionally requires the delete data right on that
            // candidate and the delete functional right.
            CheckDataRightById(RightsTable, reference.CandidateId, DataRightsEnum.OPTION_LOE);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.MITARBEITER_LOE_REFERENZEN);

            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            dao.Delete(referenceId);
        }

        /// <summary>
        /// Gets all references of candidate
        /// </summary>
        /// <param name="candidateId">Candidate Id</param>
        /// <param name="sortField">Property name by which sort is proceeded (prefixed with + or -)</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <returns>List of candidate references</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<CandidateReferenceDTO> GetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            // Only the functional right is checked up front. Per-candidate view rights are applied
            // to the rows after they are loaded.
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.MITARBEITER_CHK_REFERENZEN);
            
            // The sort field names a DTO property, optionally prefixed with + or -, and is turned
            // into a column name before it reaches the DAO.
            string sortColumn = MapPropertyToColumn(sortField);

            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            List<CandidateReferenceDTO> ret;
            // Paging happens in the DAO, so pageNumber and pageSize pick the rows before the
            // view-right helper sees them.
            using (IDataReader reader = dao.GetAll(candidateId, sortColumn, pageNumber, pageSize))
            {
                ret = ReadDTOList<CandidateReferenceDTO, int>(reader);
            }

            // The list is passed by ref so the helper can hand back a different list.
            // "CandidateId" names the DTO property that holds the id to check.
            CheckViewRightList<CandidateReferenceDTO>(RightsTable, ref ret, "CandidateId");

            return ret;
        }

        /// <summary>
        /// Count references
        /// </summary>
        /// <param name="candidateId">Candidate Id</param>        
        /// <returns>count of references</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int candidateId)
        {
            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);
            // Gives the total for paging through GetAll with the same candidate id. The count does
            // not go through the view-right step that GetAll applies to its rows.
            return (int) dao.CountGetAll(candidateId);
        }

        /// <summary>
        /// Reads one reference and checks view rights on its candidate. Delete calls this method to
        /// learn which candidate to check before it deletes.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public CandidateReferenceDTO GetById(int referenceId)
        {
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.MITARBEITER_CHK_REFERENZEN);
            
            ICandidateReferenceDAO dao = new CandidateReferenceDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV);

            using (IDataReader reader = dao.GetById(referenceId))
            {
                // The view check runs inside the using block, so the reader is disposed whether
                // the check passes or throws, and if it throws no DTO is returned.
                CandidateReferenceDTO dtoRef = ReadDTO<CandidateReferenceDTO, int>(reader);
                CheckViewRight(RightsTable, dtoRef.CandidateId);
                return dtoRef;
            }
        }
    }
}
