/*
 * Serves a lightweight view of candidates assigned to positions. Reads, counts and searches go
 * straight to a PositionAssignedCandidateDAO opened with the current user's database information
 * and name. Create, update and delete copy the lightweight DTO into a full
 * PositionAssignedCandidateDTO and hand it to Position.PositionAssignedCandidateBLL. Sort fields
 * pass through an overridden MapPropertyToColumn that puts table aliases in front of a few column
 * names. GetAll and Search are paged, and each has a count method that takes the same filter
 * argument; GetById also checks the caller's view right on the owning position.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.DataAccess.Lightweight;
using DorviFen.Server.DataAccess.Lightweight.Interface;
using System.Text.RegularExpressions;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Lightweight
{   
    public class PositionAssignedCandidateBLL : BLLBase, IPositionAssignedCandidateBLL
    {   
        /// <summary>
        /// The key property Id maps to LNR.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
        {
            {"Id", "LNR"}            
        };

        /// <summary>
        /// Besides the assignment's own columns, this table covers candidate fields (Candidate*)
        /// and position fields (Position*); STATUS, BEARBEITER, NR, BEMERK, PARTNERID and
        /// PARTNERREFID are the names MapPropertyToColumn prefixes with a table alias.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
        {
            {"PositionId", "NR"},         
            {"CandidateId", "MANR"},      
            {"ActionCall", "ANRUFEN"},    
            {"ActionWrite", "ANSCHREIBEN"},   
            {"ActionCalled", "ANGERUFEN"},    
            {"ActionCalledBy", "ANGERUFEN_B"},    
            {"ActionCalledDate", "ANGERUFEN_D"},    
            {"ActionLetter", "ANGESCHRIEBENB"},   
            {"ActionLetterBy", "ANGESCHRIEBENB_B"},   
            {"ActionLetterDate", "ANGESCHRIEBENB_D"},   
            {"ActionFax", "ANGESCHRIEBENF"},  
            {"ActionFaxBy", "ANGESCHRIEBENF_B"},  
            {"ActionFaxDate", "ANGESCHRIEBENF_D"},  
            {"ActionEmail", "ANGESCHRIEBENE"},    
            {"ActionEmailBy", "ANGESCHRIEBENE_B"},    
            {"ActionEmailDate", "ANGESCHRIEBENE_D"},    
            {"ActionResume", "PROFIL"},   
            {"ActionResumeBy", "PROFIL_B"},   
            {"ActionResumeDate", "PROFIL_D"},   
            {"Offered", "ANGEBOTEN"},     
            {"OfferedBy", "ANGEBOTEN_B"}, 
            {"OfferedDate", "ANGEBOTEN_D"},   
            {"OfferedPurchasePrice", "ANGEBOTEN_EK"}, 
            {"OfferedPurchasePriceCurrency", "ANGEBOTEN_EK_W"},   
            {"OfferedSalesPrice", "ANGEBOTEN_VK"},    
            {"OfferedSalesPriceCurrency", "ANGEBOTEN_VK_W"},  
            {"Presented", "VORGESTELLT"}, 
            {"PresentedBy", "VORGESTELLT_B"}, 
            {"PresentedDate", "VORGESTELLT_D"},   
            {"InterviewedLocation", "VORGESTELLT_ORT"},   
            {"Rejected", "ABGELEHNT"},    
            {"Accepted", "VERMITTELT"},   
            {"NotAvailable", "NICHTVERF"},    
            {"NotMatching", "NICHTFACHLICH"}, 
            {"NoInterest", "KEININTERESSE"},  
            {"Comments", "BEMERK"},   
            {"Interested", "INTEREST"},   
            {"InterestedBy", "INTEREST_B"},   
            {"InterestedDate", "INTEREST_D"}, 
            {"SMSSent", "SMSSENT"},   
            {"SMSSentBy", "SMSSENT_B"},   
            {"SMSSentDate", "SMSSENT_D"}, 
            {"ApplicationSource", "APSOURCE"},    
            {"ActionSmartCV", "ANGESCHRIEBENSCV"},    
            {"ActionSmartCVBy", "ANGESCHRIEBENSCV_B"},    
            {"ActionSmartCVDate", "ANGESCHRIEBENSCV_D"},  
            {"PartnerId", "PARTNERID"},   
            {"PartnerRefId", "PARTNERREFID"}, 
            {"ClientRemarks", "KD_BEMERK"},   
            {"PurchasePriceHour", "ANGEBOTEN_EK_H"},  
            {"PurchasePriceDay", "ANGEBOTEN_EK_D"},   
            {"SalesPriceHour", "ANGEBOTEN_VK_H"}, 
            {"SalesPriceDay", "ANGEBOTEN_VK_D"},  
            {"CC", "ANGEBOTEN_CC"},   
            {"Profit", "PROFIT"}, 
            {"ProfitPercent", "PROFIT_P"},    
            {"ProfitHour", "PROFIT_H"},   
            {"ProfitHourPercent", "PROFIT_H_P"},  
            {"ProfitDay", "PROFIT_D"},    
            {"ProfitDayPercent", "PROFIT_D_P"},   
            {"RealStartDate", "ACT_BEGINN"},  
            {"Ranking", "MA_RANK"},   
            {"RankingSkills", "MA_SKILLS_RANK"},  
            {"InterestClient", "INTERES_KD"}, 
            {"InterestClientBy", "INTERES_KD_B"}, 
            {"InterestClientDate", "INTERES_KD_D"},   
            {"InterestPartner", "INTERES_PA"},    
            {"InterestPartnerBy", "INTERES_PA_B"},    
            {"InterestPartnerDate", "INTERES_PA_D"},  
            {"OfferedPurchaseFixedGrossPrice", "ANGEBOTEN_EK_BRUT"},  
            {"OfferedSalesFixedGrossPrice", "ANGEBOTEN_VK_BRUT"}, 
            {"OfferedPurchaseHourGrossPrice", "ANGEBOTEN_EK_H_BRUT"}, 
            {"OfferedPurchaseDayGrossPrice", "ANGEBOTEN_EK_D_BRUT"},  
            {"OfferedSalesHourGrossPrice", "ANGEBOTEN_VK_H_BRUT"},    
            {"OfferedSalesDayGrossPrice", "ANGEBOTEN_VK_D_BRUT"}, 
            {"ServiceType", "LEISTUNGSART"},  
            {"ServiceCategory", "BERATERKATEGORIE"},  
            {"SyncPrices", "EKVK_SYNC"},  
            {"Interview", "CA_INTERVIEW"},    
            {"InterviewBy", "CA_INTERVIEW_B"},    
            {"InterviewDate", "CA_INTERVIEW_D"},  
            {"InterviewLocation", "CA_INTERVIEW_ORT"},    
            {"CandidateSalutation", "ANREDE"},    
            {"CandidateFirstName", "VORNAME"},    
            {"CandidateLastName", "NACHNAME"},    
            {"CandidateTitle", "TITEL"},  
            {"CandidateTelPrivate", "TELPRIV"},   
            {"CandidateTelWork", "TELARB"},   
            {"CandidateTelFax", "TELEFAX"},   
            {"CandidateTelCell", "TELMOBIL"}, 
            {"CandidateTelProject", "TELPROJEKT"},    
            {"CandidateEmailOne", "EMAIL"},   
            {"CandidateEmailTwo", "EMAIL2"},  
            {"CandidateEmailThree", "EMAIL3"},    
            {"PositionStatus", "STATUS"},     
            {"PositionCreationDate", "EINGANG_D"},    
            {"PositionDateDue", "AF_ENDDATE"},    
            {"PositionUser", "BEARBEITER"},
            {"PositionMainClientContact", "KDNR"}
        };

        /// <summary>
        /// Table name that GetById passes to CheckViewRight together with the result's PositionId.
        /// </summary>
        private static readonly string RightsTable = "ANFRAGEN";
	
        public PositionAssignedCandidateBLL()
        {
            // Both mapping tables go into the inherited m_mapDictionaries list, with the key
            // mapping first.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        
        /// <summary>
        /// Maps the property name through the base mapping, then puts AF or AFMA in front of a few
        /// column names. Each pattern is anchored with ^ and $, so it fires only when the whole
        /// mapped string is exactly that name; a string that carries a direction or a second column
        /// is left as the base produced it. Example: if the base returns STATUS, the result is
        /// AF.STATUS; BEMERK becomes AFMA.BEMERK; MANR stays bare.
        /// </summary>
        protected override string MapPropertyToColumn(string propertiesNames)
        {

            string queryOrder;
            queryOrder = base.MapPropertyToColumn(propertiesNames);
            // The replacements run one after another, but a prefixed result contains a dot and no
            // longer matches any later anchored pattern, so no column gets two prefixes.
            queryOrder = Regex.Replace(queryOrder, "^(?<status>STATUS)$", "AF.${status}");
            queryOrder = Regex.Replace(queryOrder, "^(?<user>BEARBEITER)$", "AF.${user}");
            // PARTNERID and the names in the next pattern get the same AFMA prefix; they are just
            // spread over two patterns.
            queryOrder = Regex.Replace(queryOrder, "^(?<partner>PARTNERID)$", "AFMA.${partner}");
            queryOrder = Regex.Replace(queryOrder, "^(?<column>NR|BEMERK|PARTNERREFID)$", "AFMA.${column}");
            return queryOrder;
        }
        
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(PositionAssignedCandidateLDTO dto)
        {

            Position.Interface.IPositionAssignedCandidateBLL positionAssignedCandidateBLL = new Position.PositionAssignedCandidateBLL();
            PositionAssignedCandidateDTO positionAssignedCandidateDTO = new PositionAssignedCandidateDTO();
            // The lightweight DTO is copied onto a freshly built full DTO, so any field CopyToDTO
            // does not set keeps the new DTO's initial value; the key from the full Create is
            // returned as is.
            dto.CopyToDTO(positionAssignedCandidateDTO);
            return positionAssignedCandidateBLL.Create(positionAssignedCandidateDTO);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(PositionAssignedCandidateLDTO dto)
        {
            Position.Interface.IPositionAssignedCandidateBLL positionAssignedCandidateBLL = new Position.PositionAssignedCandidateBLL();
            // Unlike Create, the stored record is loaded first and then overlaid, so fields the
            // lightweight DTO does not write keep their stored values instead of being reset.
            PositionAssignedCandidateDTO positionAssignedCandidateDTO = positionAssignedCandidateBLL.GetById(dto.Id);
            dto.CopyToDTO(positionAssignedCandidateDTO);
            positionAssignedCandidateBLL.Update(positionAssignedCandidateDTO);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int positionId)
        {
            Position.Interface.IPositionAssignedCandidateBLL positionAssignedCandidateBLL = new Position.PositionAssignedCandidateBLL();
            // The value is passed as the key to the full business object's Delete.
            positionAssignedCandidateBLL.Delete(positionId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedCandidateLDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize)
        {
            // The sort property is mapped, with its aliases, before the DAO builds the paged
            // query; pageNumber and pageSize go through unchanged.
            string orderColumn = MapPropertyToColumn(sortField);
            // This DAO takes the user's name as well as the database information.
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionAssignedCandidateLDTO> result;
            using (var reader = positionAssignedCandidateDAO.GetAll(positionId, orderColumn, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionAssignedCandidateLDTO, int>(reader);
            }

            return result;
        }
        
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll(int positionId)
        {
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Counts rows for the same positionId that GetAll pages over, so callers can work out
            // the number of pages; the DAO's result is cast to Int32.
            return (Int32) positionAssignedCandidateDAO.CountGetAll(positionId);
        }
        
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<PositionAssignedCandidateLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            string orderColumn = MapPropertyToColumn(sortField);
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionAssignedCandidateLDTO> result;
            // CountSearch uses the same conversion, so a search page and its count agree only when
            // both are given the same whereClause.
            string whereClauseResult = ConvertWhereClause(whereClause);
            using (var reader = positionAssignedCandidateDAO.Search(whereClauseResult, orderColumn, pageNumber, pageSize))
            {
                result = ReadDTOList<PositionAssignedCandidateLDTO, int>(reader);
            }

            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            string whereClauseResult = ConvertWhereClause(whereClause);
            return (Int32) positionAssignedCandidateDAO.CountSearch(whereClauseResult);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public PositionAssignedCandidateLDTO GetById(int id)
        {
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            using (var reader = positionAssignedCandidateDAO.GetById(id))
            {
                var result = ReadDTO<PositionAssignedCandidateLDTO, int>(reader);
                // The view right is checked against RightsTable for the record's position after
                // the row is read and before the DTO is returned, while the reader is still open.
                CheckViewRight(RightsTable, result.PositionId);
                return result;
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated=true)]
        public List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            string orderColumn = MapPropertyToColumn(sortField);
            IPositionAssignedCandidateDAO positionAssignedCandidateDAO = new PositionAssignedCandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<PositionAssignedCandidateLDTO> result;
            string whereClauseResult = ConvertWhereClause(whereClause);
            // Page 1 with a page size of int.MaxValue asks for every match in a single page;
            // ConvertToListMiniDTO then reduces the rows to MiniDTO entries using the given fields
            // and separator.
            using (var reader = positionAssignedCandidateDAO.Search(whereClauseResult, orderColumn, 1, int.MaxValue))
            {
                result = ReadDTOList<PositionAssignedCandidateLDTO, int>(reader);
            }

            return ConvertToListMiniDTO<PositionAssignedCandidateLDTO, int>(result, fields, separator);
        }  

    }
}
