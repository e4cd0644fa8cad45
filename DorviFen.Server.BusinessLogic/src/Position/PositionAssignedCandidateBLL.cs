/*
 * Manages the records that link a candidate to a position. Each link carries progress flags with
 * their By and Date values, plus prices, profits and interest states. Every public method builds a
 * new PositionAssignedCandidateDAO from the current user's database information and name. It then
 * either writes a positional object array made from the DTO, or reads rows back through the base
 * reader helpers. Rights are checked against the fixed "ANFRAGEN" rights table, keyed by the
 * link's PositionId rather than its CandidateId. Search and CountSearch pass the where clause
 * through ConvertWhereClause before the DAO sees it, and Delete reads the stored link through
 * GetById first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;

using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Position;
using DorviFen.Common.Converters;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.DataAccess.Position.Interface;


namespace DorviFen.Server.BusinessLogic.Position
{
    public class PositionAssignedCandidateBLL : BLLBase, IPositionAssignedCandidateBLL
    {
        /// <summary>
        /// Static and fixed, so every instance checks rights against the same table; no constructor
        /// argument changes it.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";

        #region Property to Column Mapping

        /// <summary>
        /// Maps Id to the key column LNR. It is held apart from the data columns so the constructor
        /// can register the two dictionaries as separate entries with the base class.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                {
                    "Id", 
                    "LNR"
                }
            };
        /// <summary>
        /// Maps each DTO property name to its column. Many flags come in groups of three: the flag,
        /// a By property and a Date property, whose columns share a stem with _B and _D added. For
        /// example, Offered, OfferedBy and OfferedDate map to ANGEBOTEN, ANGEBOTEN_B and
        /// ANGEBOTEN_D. Prices follow a similar pattern, with _H and _D for hour and day and _BRUT
        /// on the gross variants.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                {
                    "PositionId", 
                    "POSITION_NR"
                },
                {
                    "CandidateId",
                    "MANR"
                },
                {
                    "ActionCall",
                    "ANRUFEN"
                },
                {
                    "ActionWrite",
                    "ANSCHREIBEN"
                },
                {
                    "ActionCalled",
                    "ANGERUFEN"
                },
                {
                    "ActionCalledBy",
                    "ANGERUFEN_B"
                },
                {
                    "ActionCalledDate",
                    "ANGERUFEN_D"
                },
                {
                    "ActionLetter",
                    "ANGESCHRIEBENB"
                },
                {
                    "ActionLetterBy",
                    "ANGESCHRIEBENB_B"
                },
                {
                    "ActionLetterDate",
                    "ANGESCHRIEBENB_D"
                },
                {
                    "ActionFax",
                    "ANGESCHRIEBENF"
                },
                {
                    "ActionFaxBy",
                    "ANGESCHRIEBENF_B"
                },
                {
                    "ActionFaxDate",
                    "ANGESCHRIEBENF_D"
                },
                {
                    "ActionEmail",
                    "ANGESCHRIEBENE"
                },
                {
                    "ActionEmailBy",
                    "ANGESCHRIEBENE_B"
                },
                {
                    "ActionEmailDate",
                    "ANGESCHRIEBENE_D"
                },
                {
                    "ActionResume",
                    "PROFIL"
                },
                {
                    "ActionResumeBy",
                    "PROFIL_B"
                },
                {
                    "ActionResumeDate",
                    "PROFIL_D"
                },
                {
                    "Offered",
                    "ANGEBOTEN"
                },
                {
                    "OfferedBy",
                    "ANGEBOTEN_B"
                },
                {
                    "OfferedDate",
                    "ANGEBOTEN_D"
                },
                {
                    "OfferedPurchasePrice",
                    "ANGEBOTEN_EK"
                },
                {
                    "OfferedPurchasePriceCurrency",
                    "ANGEBOTEN_EK_W"
                },
                {
                    "OfferedSalesPrice",
                    "ANGEBOTEN_VK"
                },
                {
                    "OfferedSalesPriceCurrency",
                    "ANGEBOTEN_VK_W"
                },
                {
                    "Presented",
                    "VORGESTELLT"
                },
                {
                    "PresentedBy",
                    "VORGESTELLT_B"
                },
                {
                    "PresentedDate",
                    "VORGESTELLT_D"
                },
                {
                    "InterviewedLocation",
                    "VORGESTELLT_ORT"
                },
                {
                    "Rejected",
                    "ABGELEHNT"
                },
                {
                    "Accepted",
                    "VERMITTELT"
                },
                {
                    "NotAvailable",
                    "NICHTVERF"
                },
                {
                    "NotMatching",
                    "NICHTFACHLICH"
                },
                {
                    "NoInterest",
                    "KEININTERESSE"
                },
                {
                    "Comments",
                    "BEMERK"
                },
                {
                    "Interested",
                    "INTEREST"
                },
                {
                    "InterestedBy",
                    "INTEREST_B"
                },
                {
                    "InterestedDate",
                    "INTEREST_D"
                },
                {
                    "SMSSent",
                    "SMSSENT"
                },
                {
                    "SMSSentBy",
                    "SMSSENT_B"
                },
                {
                    "SMSSentDate",
                    "SMSSENT_D"
                },
                {
                    "ApplicationSource",
                    "APSOURCE"
                },
                {
                    "ActionSmartCV",
                    "ANGESCHRIEBENSCV"
                },
                {
                    "ActionSmartCVBy",
                    "ANGESCHRIEBENSCV_B"
                },
                {
                    "ActionSmartCVDate",
                    "ANGESCHRIEBENSCV_D"
                },                
				{
					"PartnerId",
					"PARTNERID"
				},
				{
					"PartnerRefId",
					"PARTNERREFID"
				},
				{
					"ClientRemarks",
					"KD_BEMERK"
				},
				{
					"PurchasePriceHour",
					"ANGEBOTEN_EK_H"
				},
				{
					"PurchasePriceDay",
					"ANGEBOTEN_EK_D"
				},
				{
					"SalesPriceHour",
					"ANGEBOTEN_VK_H"
				},
				{
					"SalesPriceDay",
					"ANGEBOTEN_VK_D"
				},
				{
					"CC",
					"ANGEBOTEN_CC"
				},
				{
					"Profit",
					"PROFIT"
				},
				{
					"ProfitPercent",
					"PROFIT_P"
				},
				{
					"ProfitHour",
					"PROFIT_H"
				},
				{
					"ProfitHourPercent",
					"PROFIT_H_P"
				},
				{
					"ProfitDay",
					"PROFIT_D"
				},
				{
					"ProfitDayPercent",
					"PROFIT_D_P"
				},
				{
					"RealStartDate",
					"ACT_BEGINN"
				},
				{
					"Ranking",
					"MA_RANK"
				},
				{
					"RankingSkills",
					"MA_SKILLS_RANK"
				},
				{
					"InterestClient",
					"INTERES_KD"
				},
				{
					"InterestClientBy",
					"INTERES_KD_B"
				},
				{
					"InterestClientDate",
					"INTERES_KD_D"
				},
				{
					"InterestPartner",
					"INTERES_PA"
				},
				{
					"InterestPartnerBy",
					"INTERES_PA_B"
				},
				{
					"InterestPartnerDate",
					"INTERES_PA_D"
				},
				{
					"OfferedPurchaseFixedGrossPrice",
					"ANGEBOTEN_EK_BRUT"
				},
				{
					"OfferedSalesFixedGrossPrice",
					"ANGEBOTEN_VK_BRUT"
				},
				{
					"OfferedPurchaseHourGrossPrice",
					"ANGEBOTEN_EK_H_BRUT"
				},
				{
					"OfferedPurchaseDayGrossPrice",
					"ANGEBOTEN_EK_D_BRUT"
				},
				{
					"OfferedSalesHourGrossPrice",
					"ANGEBOTEN_VK_H_BRUT"
				},
				{
					"OfferedSalesDayGrossPrice",
					"ANGEBOTEN_VK_D_BRUT"
				},
				{
					"ServiceType",
					"LEISTUNGSART"
				},
				{
					"ServiceCategory",
					"BERATERKATEGORIE"
				},
				{
					"SyncPrices",
					"EKVK_SYNC"
				},
				{
					"Interview"
					, "CA_INTERVIEW"
				},
				{
					"InterviewBy",
					"CA_INTERVIEW_B"
				},
				{
					"InterviewDate",
					"CA_INTERVIEW_D"
				},
				{
					"InterviewLocation",
					"CA_INTERVIEW_ORT"
				}
            };
        #endregion

        /// <summary>
        /// Registers the key mapping and the data column mapping with the base class. The static
        /// dictionaries are shared by all instances, so changing an entry affects every instance.
        /// </summary>
        public PositionAssignedCandidateBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
        }

        /// <summary>
        /// Flattens the DTO into the value list shared by create and update. The list is
        /// positional: values carry no names, so only the index ties each one to its target.
        /// Adding, removing or reordering an entry shifts every later value by one place, so this
        /// list must change in step with whatever reads the resulting array.
        /// </summary>
        private List<object> ConvertDTOToCommonRecord(PositionAssignedCandidateDTO dto)
        {
            return new List<object>
                {
                    dto.PositionId,
                    dto.CandidateId,
                    dto.ActionCall,
                    dto.ActionWrite,
                    dto.ActionCalled,
                    dto.ActionCalledBy,
                    dto.ActionCalledDate,
                    dto.ActionLetter,
                    dto.ActionLetterBy,
                    dto.ActionLetterDate,
                    dto.ActionFax,
                    dto.ActionFaxBy,
                    dto.ActionFaxDate,
                    dto.ActionEmail,
                    dto.ActionEmailBy,
                    dto.ActionEmailDate,
                    dto.ActionResume,
                    dto.ActionResumeBy,
                    dto.ActionResumeDate,
                    dto.Offered,
                    dto.OfferedBy,
                    dto.OfferedDate,
                    dto.OfferedPurchasePrice,
                    dto.OfferedPurchasePriceCurrency,
                    dto.OfferedSalesPrice,
                    dto.OfferedSalesPriceCurrency,
                    dto.Presented,
                    dto.PresentedBy,
                    dto.PresentedDate,
                    dto.PresentedDate,
                    dto.InterviewedLocation,
                    dto.Rejected,
                    dto.Accepted,
                    dto.NotAvailable,
                    dto.NotMatching,
                    dto.NoInterest,
                    dto.Comments,
                    dto.Interested,
                    dto.InterestedBy,
                    dto.InterestedDate,
                    dto.SMSSent,
                    dto.SMSSentBy,
                    dto.SMSSentDate,
                    dto.ApplicationSource,
                    dto.ActionSmartCV,
                    dto.ActionSmartCVBy,
                    dto.ActionSmartCVDate,
					dto.PartnerId,
					dto.PartnerRefId,
					dto.ClientRemarks,
					dto.PurchasePriceHour,
					dto.PurchasePriceDay,
					dto.SalesPriceHour,
					dto.SalesPriceDay,
					dto.CC,
					dto.Profit,
					dto.ProfitPercent,
					dto.ProfitHour,
					dto.ProfitHourPercent,
					dto.ProfitDay,
					dto.ProfitDayPercent,
					dto.RealStartDate,
					dto.Ranking,
					dto.RankingSkills,
					dto.InterestClient,
					dto.InterestClientBy,
					dto.InterestClientDate,
					dto.InterestPartner,
					dto.InterestPartnerBy,
					dto.InterestPartnerDate,
					dto.OfferedPurchaseFixedGrossPrice,
					dto.OfferedSalesFixedGrossPrice,
					dto.OfferedPurchaseHourGrossPrice,
					dto.OfferedPurchaseDayGrossPrice,
					dto.OfferedSalesHourGrossPrice,
					dto.OfferedSalesDayGrossPrice,
					dto.ServiceType,
					dto.ServiceCategory,
					dto.SyncPrices,
					dto.Interview,
					dto.InterviewBy,
					dto.InterviewDate,
					dto.InterviewDate,
					dto.InterviewLocation
                };
        }
        /// <summary>
        /// The create record is the common list unchanged, so PositionId sits at index 0 and
        /// CandidateId at index 1.
        /// </summary>
        private object[] ConvertDTOToCreateRecord(PositionAssignedCandidateDTO dto)
        {
            List<object> result = ConvertDTOToCommonRecord(dto);
            return result.ToArray();
        }
        /// <summary>
        /// Id goes to index 0 and every other value moves one place later. PositionId therefore
        /// sits at index 1 in an update record, against index 0 in a create record.
        /// </summary>
        private object[] ConvertDTOToUpdateRecord(PositionAssignedCandidateDTO dto)
        {
            List<object> result = ConvertDTOToCommonRecord(dto);
            result.Insert(0, dto.Id);
            return result.ToArray();
        }


        /// <summary>
        /// Needs an authenticated principal and the Create functional right on "ANFRAGEN". No data
        /// right on the target position is checked in this method.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionAssignedCandidateDTO dto)
        {            
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);
            // Besides the database information, the DAO receives the current user's name; every
            // method in this class constructs it the same way.
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            object newId = iPositionAssignedCandidateDAO.Create(ConvertDTOToCreateRecord(dto));
            // A DBNull id from the DAO is returned as -1, so a caller can test for -1 when no id
            // came back. Any other value goes through Convert.ToInt32.
            int result = newId is DBNull ? -1 : Convert.ToInt32(newId);
            return result;
        }

        /// <summary>
        /// Checks the Modify data right against the PositionId in the DTO being written, then the
        /// Modify functional right. Both run before the DAO is created, so a check that throws
        /// leaves the stored row untouched.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionAssignedCandidateDTO dto)
        {

            CheckDataRightById(RightsTable, dto.PositionId, DataRightsEnum.Modify);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Modify);

            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO =
                new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);

            iPositionAssignedCandidateDAO.Update(ConvertDTOToUpdateRecord(dto)); 
        }

        /// <summary>
        /// positionId is passed both to GetById and to the DAO's Delete as the record's id. GetById
        /// first enforces the view right on the stored link. The Modify data right on that link's
        /// PositionId and the Delete functional right are then checked before anything is removed.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionId)
        {
            PositionAssignedCandidateDTO positionDTO = GetById(positionId);
            CheckDataRightById(RightsTable, positionDTO.PositionId, DataRightsEnum.Modify);
            CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            iPositionAssignedCandidateDAO.Delete(positionId);
        }

        /// <summary>
        /// Returns one page of links for the given position. sortField goes through
        /// MapPropertyToColumn first, while pageNumber and pageSize pass to the DAO unchanged. The
        /// reader is disposed when the using block ends, after ReadDTOList has built the list from
        /// it.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedCandidateDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            string sortFieldStr = MapPropertyToColumn(sortField);
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<PositionAssignedCandidateDTO> positionList;
            using (var reader = iPositionAssignedCandidateDAO.GetAll(positionId, sortFieldStr, pageNumber, pageSize))
            {
                positionList = ReadDTOList<PositionAssignedCandidateDTO, int>(reader);
            }
            return positionList;
        }

        /// <summary>
        /// Returns the DAO count of links for the position, cast to int. It runs no rights check
        /// beyond the authentication demand.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            return (int)iPositionAssignedCandidateDAO.CountGetAll(positionId);
        }

        /// <summary>
        /// Reads one link and checks the view right on its PositionId before returning it. Delete
        /// depends on this check, because it reads through this method. Returning from inside the
        /// using block still disposes the reader.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionAssignedCandidateDTO GetById(int id)
        {
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            using (var reader = iPositionAssignedCandidateDAO.GetById(id))
            {
                PositionAssignedCandidateDTO dto = ReadDTO<PositionAssignedCandidateDTO, int>(reader);
				CheckViewRight(RightsTable, dto.PositionId);
                return dto;
            }
        }

        /// <summary>
        /// Counts links by candidate rather than by position, passing the candidate id straight to
        /// the DAO and casting the result to int.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetByCandidate(int candidateId)
        {
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            return (int)iPositionAssignedCandidateDAO.CountGetByCandidate(candidateId);
        }

        /// <summary>
        /// Search across links with a caller-supplied condition. sortField goes through
        /// MapPropertyToColumn, and paging values pass to the DAO unchanged.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedCandidateDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
        	string sortFieldStr = MapPropertyToColumn(sortField);
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
            List<PositionAssignedCandidateDTO> positionList;
    		// CountSearch uses the same ConvertWhereClause call, so Search and CountSearch on the
    		// same input send the same converted text to their DAO calls.
    		string whereClauseStr = ConvertWhereClause(whereClause);

            using (var reader = iPositionAssignedCandidateDAO.Search(whereClauseStr, sortFieldStr, pageNumber, pageSize))
            {
                positionList = ReadDTOList<PositionAssignedCandidateDTO, int>(reader);
            }
            return positionList;
        }

        /// <summary>
        /// Count counterpart to Search. It converts the clause the same way but takes no sort or
        /// paging, and casts the DAO result to int.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            IPositionAssignedCandidateDAO iPositionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),CurrentUserIdentity.Name);
    		string whereClauseStr = ConvertWhereClause(whereClause);
            return (int)iPositionAssignedCandidateDAO.CountSearch(whereClauseStr);
        }
    }
}
