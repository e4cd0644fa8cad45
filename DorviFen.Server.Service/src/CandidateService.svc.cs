using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web.Hosting;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Candidate;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Helper;
using System.Collections.Generic;

namespace DorviFen.Server.Service
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [ServiceBehaviorAttribute(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CandidateService : ICandidateService
    {
        public static readonly string Route = "Candidate";

        public static readonly string ParserPath = Path.Combine("Parser", "DorviFen.Common.Parser.exe");
        public static readonly string DocExtractorPath = @"DocExtractor\minetext.exe";
        public static readonly string TempPath = "Temp";
        #region Candidate

        // Creates an instance of the logic class;
        private ICandidateBLL CreateCandidateLogic()
        {
            return new CandidateBLL(false, false);
        }

        // Creates an instance of the logic class;
        private ICandidateBLL CreateExtendedCandidateLogic()
        {
            return new CandidateBLL(false, true);
        }

        /// <summary>
        /// Service that allows CandidateExtendedDTO to be created by calling CandidateBLL.Create().
        /// </summary>
        /// <param name="candidate">CandidateExtendedDTO to be created.</param>
        /// <returns>ID of the new candidate.</returns>
        public int CandidateCreate(CandidateExtendedDTO candidate)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.Create(candidate);
        }

        /// <summary>
        /// Service that allows CandidateExtendedDTO to be updated by calling CandidateBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateExtendedDTO to be updated.</param>
        /// <param name="candidate">CandidateExtendedDTO to be updated with.</param>
        public void CandidateUpdate(string id, CandidateExtendedDTO candidate)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            ServiceHelper.ParseIntId(id);
            candidateBLL.Update(candidate);
        }

        /// <summary>
        /// Service that allows CandidateExtendedDTO to be deleted by calling CandidateBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateExtendedDTO to be deleted.</param>
        public void CandidateDelete(string id)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateDTO to be retrieved by calling CandidateBLL.GetAll().
        /// </summary>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateDTO.</returns>
        public List<CandidateDTO> CandidateGetAll(string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.GetAll(sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateDTO to be retrieved by calling CandidateBLL.CountGetAll().
        /// </summary>
        /// <returns>Count of all CandidateDTO.</returns>
        public int CandidateCountGetAll()
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.CountGetAll();
        }

        /// <summary>
        /// Service that allows CandidateExtendedDTO to be retrieved by calling CandidateBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateExtendedDTO to be retrieved.</param>
        /// <returns>CandidateExtendedDTO with requested ID.</returns>
        public CandidateExtendedDTO CandidateGetById(string id)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateBLL.GetById(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateDTO to be retrieved by calling CandidateBLL.GetByName().
        /// </summary>
        /// <param name="firstName">First name that should be searched by.</param>
        /// <param name="lastName">Last name that should be searched by.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of matching CandidateDTO.</returns>
        public List<CandidateDTO> CandidateGetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.GetByName(firstName, lastName, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of matching CandidateDTO to be retrieved by calling CandidateBLL.CountGetByName().
        /// </summary>
        /// <param name="firstName">First name that should be searched by.</param>
        /// <param name="lastName">Last name that should be searched by.</param>
        /// <returns>Count of matching CandidateDTO.</returns>
        public int CandidateCountGetByName(string firstName, string lastName)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.CountGetByName(firstName, lastName);
        }

        /// <summary>
        /// Service that allows list of CandidateDTO to be retrieved by calling CandidateBLL.GetByPartner().
        /// </summary>
        /// <param name="partner">Partner that should be searched by.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of matching CandidateDTO.</returns>
        public List<CandidateDTO> CandidateGetByPartner(string partner, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.GetByPartner(partner, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of matching CandidateDTO to be retrieved by calling CandidateBLL.CountGetByPartner().
        /// </summary>
        /// <param name="partner">Partner that should be searched by.</param>
        /// <returns>Count of matching CandidateDTO.</returns>
        public int CandidateCountGetByPartner(string partner)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.CountGetByPartner(partner);
        }

        /// <summary>
        /// Service that allows list of CandidateDTO to be retrieved by calling CandidateBLL.GetByCompany().
        /// </summary>
        /// <param name="company">Company that should be searched by.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of matching CandidateDTO.</returns>
        public List<CandidateDTO> CandidateGetByCompany(string company, string sortField, int pageNumber,
            int pageSize)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.GetByCompany(company, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of matching CandidateDTO to be retrieved by calling CandidateBLL.CountGetByCompany().
        /// </summary>
        /// <param name="company">Company that should be searched by.</param>
        /// <returns>Count of matching CandidateDTO.</returns>
        public int CandidateCountGetByCompany(string company)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.CountGetByCompany(company);
        }

        /// <summary>
        /// Service that allows a list of CandidateDTO to be retrieved based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateDTO according to search criteria, sorted by sortField and divided to pages.</returns>
        public List<CandidateDTO> CandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.Search(whereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows a list of CandidateExtendedDTO to be retrieved based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateExtendedDTO according to search criteria, sorted by sortField and divided to pages.</returns>
        public List<CandidateExtendedDTO> ExtendedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL candidateBLL = CreateExtendedCandidateLogic();
            return candidateBLL.ExtendedSearch(whereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows getting count of CandidateDTO based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <returns>Count of CandidateDTO according to search criteria.</returns>
        public int CandidateCountSearch(string whereClause)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.CountSearch(whereClause);
        }

        /// <summary>
        /// Service that allows a list of MiniDTO whith ints to be retrieved based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <param name="fields">Fields to be searched.</param>
        /// <param name="separator">Separator for fields row.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <returns>List of MiniDTO according to search criteria.</returns>
        public List<MiniDTO<int>> CandidateMiniSearch(string whereClause, string fields, string separator, string sortField)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.MiniSearch(whereClause, fields, separator, sortField);
        }

        /// <summary>
        /// Service that allows fill percentage of CandidateDTO to be retrieved by calling CandidateBLL.CalculateFillPercentage.
        /// </summary>
        /// <param name="id">Candidate ID.</param>
        /// <returns>Fill percentage of the Candidate.</returns>
        public int CandidateCalculateFillPercentage(string id)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateBLL.CalculateFillPercentage(intId);
        }

        public CandidateDTO CandidateParseFromFile(DocumentDTO file, string language)
        {
            ICandidateBLL candidateBLL = CreateCandidateLogic();
            return candidateBLL.ParseFromFile(file, language, 
                Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", ParserPath),
                Path.Combine(HostingEnvironment.ApplicationPhysicalPath,"App_Data", DocExtractorPath),
                Path.Combine(HostingEnvironment.ApplicationPhysicalPath,"App_Data", TempPath));
        }

        #endregion

        #region Candidate Education

        // Creates an instance of the logic class;
        private ICandidateEducationBLL CreateCandidateEducationLogic()
        {
            return new CandidateEducationBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateEducationDTO to be created by calling CandidateEducationBLL.Create().
        /// </summary>
        /// <param name="education">CandidateEducationDTO to be created.</param>
        /// <returns>ID of the new CandidateEducationDTO.</returns>
        public int CandidateEducationCreate(CandidateEducationDTO education)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            return candidateEducationBLL.Create(education);
        }

        /// <summary>
        /// Service that allows CandidateEducationDTO to be updated by calling CandidateEducationBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateEducationDTO to be updated.</param>
        /// <param name="education">CandidateEducationDTO to be updated with.</param>
        public void CandidateEducationUpdate(string id, CandidateEducationDTO education)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            ServiceHelper.ParseIntId(id);
            candidateEducationBLL.Update(education);
        }

        /// <summary>
        /// Service that allows CandidateEducationDTO to be deleted by calling CandidateEducationBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateEducationDTO to be deleted.</param>
        public void CandidateEducationDelete(string id)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateEducationBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateEducationDTO to be retrieved by calling CandidateEducationBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateEducationDTO for given candidate.</returns>
        public List<CandidateEducationDTO> CandidateEducationGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            return candidateEducationBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateEducationDTO for given Candidate to be retrieved by calling CandidateEducationBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidateEducationDTO for given Candidate.</returns>
        public int CandidateEducationCountGetAll(int candidateId)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            return candidateEducationBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidateEducationDTO to be retrieved by calling CandidateEducationBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateEducationDTO to be retrieved.</param>
        /// <returns>CandidateEducationDTO with requested ID.</returns>
        public CandidateEducationDTO CandidateEducationGetById(string id)
        {
            ICandidateEducationBLL candidateEducationBLL = CreateCandidateEducationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateEducationBLL.GetById(intId);
        }

        #endregion

        #region Candidate Photo

        // Creates an instance of the logic class;
        private ICandidatePhotoBLL CreateCandidatePhotoLogic()
        {
            return new CandidatePhotoBLL(false);
        }

        /// <summary>
        /// Service that allows CandidatePhotoDTO to be created by calling CandidatePhotoBLL.Create().
        /// </summary>
        /// <param name="photo">CandidatePhotoDTO to be created.</param>
        public void CandidatePhotoCreate(CandidatePhotoDTO photo)
        {
            ICandidatePhotoBLL candidatePhotoBLL = CreateCandidatePhotoLogic();
            candidatePhotoBLL.Create(photo);
        }

        /// <summary>
        /// Service that allows CandidatePhotoDTO to be updated by calling CandidatePhotoBLL.Update().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="photo">CandidatePhotoDTO to be updated with.</param>
        public void CandidatePhotoUpdate(string candidateId, CandidatePhotoDTO photo)
        {
            ICandidatePhotoBLL candidatePhotoBLL = CreateCandidatePhotoLogic();
            ServiceHelper.ParseIntId(candidateId);
            candidatePhotoBLL.Update(photo);
        }

        /// <summary>
        /// Service that allows CandidatePhotoDTO to be deleted by calling CandidatePhotoBLL.Delete().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate for photo to be deleted.</param>
        public void CandidatePhotoDelete(string candidateId)
        {
            ICandidatePhotoBLL candidatePhotoBLL = CreateCandidatePhotoLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            candidatePhotoBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows CandidatePhotoDTO to be retrieved by calling CandidatePhotoBLL.GetById().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate for Photo to be retrieved.</param>
        /// <returns>CandidatePhotoDTO with requested ID.</returns>
        public CandidatePhotoDTO CandidatePhotoGet(string candidateId)
        {
            ICandidatePhotoBLL candidatePhotoBLL = CreateCandidatePhotoLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            return candidatePhotoBLL.GetById(intId);
        }

        #endregion

        #region Candidate Experience

        // Creates an instance of the logic class;
        private ICandidateExperienceBLL CreateCandidateExperienceLogic()
        {
            return new CandidateExperienceBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateExperienceDTO to be created by calling CandidateExperienceBLL.Create().
        /// </summary>
        /// <param name="experience">CandidateExperienceDTO to be created.</param>
        /// <returns>ID of the new CandidateExperienceDTO.</returns>
        public int CandidateExperienceCreate(CandidateExperienceDTO experience)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            return candidateExperienceBLL.Create(experience);
        }

        /// <summary>
        /// Service that allows CandidateExperienceDTO to be updated by calling CandidateExperienceBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateExperienceDTO to be updated.</param>
        /// <param name="experience">CandidateExperienceDTO to be updated with.</param>
        public void CandidateExperienceUpdate(string id, CandidateExperienceDTO experience)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            ServiceHelper.ParseIntId(id);
            candidateExperienceBLL.Update(experience);
        }

        /// <summary>
        /// Service that allows CandidateExperienceDTO to be deleted by calling CandidateExperienceBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateExperienceDTO to be deleted.</param>
        public void CandidateExperienceDelete(string id)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateExperienceBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateExperienceDTO to be retrieved by calling CandidateExperienceBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateExperienceDTO for given candidate.</returns>
        public List<CandidateExperienceDTO> CandidateExperienceGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            return candidateExperienceBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateExperienceDTO for given Candidate to be retrieved by calling CandidateExperienceBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidateExperienceDTO for given Candidate.</returns>
        public int CandidateExperienceCountGetAll(int candidateId)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            return candidateExperienceBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidateExperienceDTO to be retrieved by calling CandidateExperienceBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateExperienceDTO to be retrieved.</param>
        /// <returns>CandidateExperienceDTO with requested ID.</returns>
        public CandidateExperienceDTO CandidateExperienceGetById(string id)
        {
            ICandidateExperienceBLL candidateExperienceBLL = CreateCandidateExperienceLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateExperienceBLL.GetById(intId);
        }

        #endregion

        #region Candidate Filter

        // Creates an instance of the logic class;
        private ICandidateFilterBLL CreateCandidateFilterLogic()
        {
            return new CandidateFilterBLL();
        }

        /// <summary>
        /// Service that allows CandidateFilterDTO to be created by calling CandidateFilterBLL.Create().
        /// </summary>
        /// <param name="filter">CandidateFilterDTO to be created.</param>
        /// <returns>ID of the new CandidateFilterDTO.</returns>
        public int CandidateFilterCreate(CandidateFilterDTO filter)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            return candidateFilterBLL.Create(filter);
        }

        /// <summary>
        /// Service that allows CandidateFilterDTO to be updated by calling CandidateFilterBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateFilterDTO to be updated.</param>
        /// <param name="filter">CandidateFilterDTO to be updated with.</param>
        public void CandidateFilterUpdate(string id, CandidateFilterDTO filter)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            ServiceHelper.ParseIntId(id);
            candidateFilterBLL.Update(filter);
        }

        /// <summary>
        /// Service that allows CandidateFilterDTO to be deleted by calling CandidateFilterBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateFilterDTO to be deleted.</param>
        public void CandidateFilterDelete(string id)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateFilterBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateFilterDTO to be retrieved by calling CandidateFilterBLL.GetAll().
        /// </summary>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateFilterDTO.</returns>
        public List<CandidateFilterDTO> CandidateFilterGetAll(string sortField, int pageNumber, int pageSize)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            return candidateFilterBLL.GetAll(sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateFilterDTO to be retrieved by calling CandidateFilterBLL.CountGetAll().
        /// </summary>
        /// <returns>Count of all CandidateFilterDTO.</returns>
        public int CandidateFilterCountGetAll()
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            return candidateFilterBLL.CountGetAll();
        }

        /// <summary>
        /// Service that allows CandidateFilterDTO to be retrieved by calling CandidateFilterBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateFilterDTO to be retrieved.</param>
        /// <returns>CandidateFilterDTO with requested ID.</returns>
        public CandidateFilterDTO CandidateFilterGetById(string id)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateFilterBLL.GetById(intId);
        }

        /// <summary>
        /// Service that allows CandidateFilterDTO to be retrieved by calling CandidateFilterBLL.GetByPosition().
        /// </summary>
        /// <param name="id">ID of the Position that should be searched by.</param>
        /// <returns>CandidateFilterDTO with requested Position ID.</returns>
        public CandidateFilterDTO CandidateFilterGetByPosition(string id)
        {
            ICandidateFilterBLL candidateFilterBLL = CreateCandidateFilterLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateFilterBLL.GetByPosition(intId);
        }

        #endregion

        #region Candidate Reference

        // Creates an instance of the logic class;
        private ICandidateReferenceBLL CreateCandidateReferenceLogic()
        {
            return new CandidateReferenceBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateReferenceDTO to be created by calling CandidateReferenceBLL.Create().
        /// </summary>
        /// <param name="reference">CandidateReferenceDTO to be created.</param>
        /// <returns>ID of the new CandidateReferenceDTO.</returns>
        public int CandidateReferenceCreate(CandidateReferenceDTO reference)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            return candidateReferenceBLL.Create(reference);
        }

        /// <summary>
        /// Service that allows CandidateReferenceDTO to be updated by calling CandidateReferenceBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateReferenceDTO to be updated.</param>
        /// <param name="reference">CandidateReferenceDTO to be updated with.</param>
        public void CandidateReferenceUpdate(string id, CandidateReferenceDTO reference)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            ServiceHelper.ParseIntId(id);
            candidateReferenceBLL.Update(reference);
        }

        /// <summary>
        /// Service that allows CandidateReferenceDTO to be deleted by calling CandidateReferenceBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateReferenceDTO to be deleted.</param>
        public void CandidateReferenceDelete(string id)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateReferenceBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateReferenceDTO to be retrieved by calling CandidateReferenceBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateReferenceDTO for given candidate.</returns>
        public List<CandidateReferenceDTO> CandidateReferenceGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            return candidateReferenceBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateReferenceDTO for given Candidate to be retrieved by calling CandidateReferenceBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidateReferenceDTO for given Candidate.</returns>
        public int CandidateReferenceCountGetAll(int candidateId)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            return candidateReferenceBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidateReferenceDTO to be retrieved by calling CandidateReferenceBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateReferenceDTO to be retrieved.</param>
        /// <returns>CandidateReferenceDTO with requested ID.</returns>
        public CandidateReferenceDTO CandidateReferenceGetById(string id)
        {
            ICandidateReferenceBLL candidateReferenceBLL = CreateCandidateReferenceLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateReferenceBLL.GetById(intId);
        }

        #endregion

        #region Candidate Resume

        // Creates an instance of the logic class;
        private ICandidateResumeBLL CreateCandidateResumeLogic()
        {
            return new CandidateResumeBLL();
        }

        /// <summary>
        /// Service that allows CandidateResumeDTO to be created by calling CandidateResumeBLL.Create().
        /// </summary>
        /// <param name="resume">CandidateResumeDTO to be created.</param>
        public void CandidateResumeCreate(CandidateResumeDTO resume)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            candidateResumeBLL.Create(resume);
        }

        /// <summary>
        /// Service that allows CandidateResumeDTO to be updated by calling CandidateResumeBLL.Update().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="resume">CandidateResumeDTO to be updated with.</param>
        public void CandidateResumeUpdate(string candidateId, CandidateResumeDTO resume)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            ServiceHelper.ParseIntId(candidateId);
            candidateResumeBLL.Update(resume);
        }

        /// <summary>
        /// Service that allows CandidateResumeDTO to be deleted by calling CandidateResumeBLL.Delete().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate to delete resume of.</param>
        public void CandidateResumeDelete(string candidateId)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            candidateResumeBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows CandidateResumeDTO to be retrieved by calling CandidateResumeBLL.GetById().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate whose resume is to be retrieved.</param>
        /// <returns>CandidateResumeDTO with requested ID.</returns>
        public CandidateResumeDTO CandidateResumeGet(string candidateId)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            return candidateResumeBLL.GetById(intId);
        }

        /// <summary>
        /// Service that allows a list of CandidateResumeDTO to be retrieved based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateResumeDTO according to search criteria, sorted by sortField and divided to pages.</returns>
        public List<CandidateResumeDTO> CandidateResumeSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            return candidateResumeBLL.Search(whereClause, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows getting count of CandidateResumeDTO based on search criteria.
        /// </summary>
        /// <param name="whereClause">SQL WHERE clause.</param>
        /// <returns>Count of CandidateResumeDTO according to search criteria.</returns>
        public int CandidateResumeCountSearch(string whereClause)
        {
            ICandidateResumeBLL candidateResumeBLL = CreateCandidateResumeLogic();
            return candidateResumeBLL.CountSearch(whereClause);
        }

        #endregion

        #region Candidate Imported Resume

        // Creates an instance of the logic class;
        private ICandidateImportedResumeBLL CreateCandidateImportedResumeLogic()
        {
            return new CandidateImportedResumeBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateImportedResumeDTO to be created by calling CandidateImportedResumeBLL.Create().
        /// </summary>
        /// <param name="resume">CandidateImportedResumeDTO to be created.</param>
        public void CandidateImportedResumeCreate(CandidateImportedResumeDTO resume)
        {
            ICandidateImportedResumeBLL candidateImportedResumeBLL = CreateCandidateImportedResumeLogic();
            candidateImportedResumeBLL.Create(resume);
        }

        /// <summary>
        /// Service that allows a resume document to be imported by calling CandidateImportedResumeBLL.ImportResume().
        /// </summary>
        /// <param name="resume">Resume document to be imported.</param>
        public int CandidateImportedResumeImport(DocumentDTO resume)
        {
            ICandidateImportedResumeBLL candidateImportedResumeBLL = CreateCandidateImportedResumeLogic();
            return candidateImportedResumeBLL.ImportResume(resume);
        }

        /// <summary>
        /// Service that allows CandidateImportedResumeDTO to be updated by calling CandidateImportedResumeBLL.Update().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="resume">CandidateImportedResumeDTO to be updated with.</param>
        public void CandidateImportedResumeUpdate(string candidateId, CandidateImportedResumeDTO resume)
        {
            ICandidateImportedResumeBLL candidateImportedResumeBLL = CreateCandidateImportedResumeLogic();
            ServiceHelper.ParseIntId(candidateId);
            candidateImportedResumeBLL.Update(resume);
        }

        /// <summary>
        /// Service that allows CandidateImportedResumeDTO to be deleted by calling CandidateImportedResumeBLL.Delete().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate to delete resume of.</param>
        public void CandidateImportedResumeDelete(string candidateId)
        {
            ICandidateImportedResumeBLL candidateImportedResumeBLL = CreateCandidateImportedResumeLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            candidateImportedResumeBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows CandidateImportedResumeDTO to be retrieved by calling CandidateImportedResumeBLL.GetById().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate whose resume is to be retrieved.</param>
        /// <returns>CandidateImportedResumeDTO with requested ID.</returns>
        public CandidateImportedResumeDTO CandidateImportedResumeGet(string candidateId)
        {
            ICandidateImportedResumeBLL candidateImportedResumeBLL = CreateCandidateImportedResumeLogic();
            int intId = ServiceHelper.ParseIntId(candidateId);
            return candidateImportedResumeBLL.GetById(intId);
        }

        #endregion

        #region Candidate Certificate

        // Creates an instance of the logic class;
        private ICandidateCertificateBLL CreateCandidateCertificateLogic()
        {
            return new CandidateCertificateBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateCertificateDTO to be created by calling CandidateCertificateBLL.Create().
        /// </summary>
        /// <param name="certificate">CandidateCertificateDTO to be created.</param>
        /// <returns>ID of the new CandidateCertificateDTO.</returns>
        public int CandidateCertificateCreate(CandidateCertificateDTO certificate)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            return candidateCertificateBLL.Create(certificate);
        }

        /// <summary>
        /// Service that allows CandidateCertificateDTO to be updated by calling CandidateCertificateBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateCertificateDTO to be updated.</param>
        /// <param name="certificate">CandidateCertificateDTO to be updated with.</param>
        public void CandidateCertificateUpdate(string id, CandidateCertificateDTO certificate)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            ServiceHelper.ParseIntId(id);
            candidateCertificateBLL.Update(certificate);
        }

        /// <summary>
        /// Service that allows CandidateCertificateDTO to be deleted by calling CandidateCertificateBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateCertificateDTO to be deleted.</param>
        public void CandidateCertificateDelete(string id)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateCertificateBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateCertificateDTO to be retrieved by calling CandidateCertificateBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateCertificateDTO for given candidate.</returns>
        public List<CandidateCertificateDTO> CandidateCertificateGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            return candidateCertificateBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateCertificateDTO for given Candidate to be retrieved by calling CandidateCertificateBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidateCertificateDTO for given Candidate.</returns>
        public int CandidateCertificateCountGetAll(int candidateId)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            return candidateCertificateBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidateCertificateDTO to be retrieved by calling CandidateCertificateBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateCertificateDTO to be retrieved.</param>
        /// <returns>CandidateCertificateDTO with requested ID.</returns>
        public CandidateCertificateDTO CandidateCertificateGetById(string id)
        {
            ICandidateCertificateBLL candidateCertificateBLL = CreateCandidateCertificateLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateCertificateBLL.GetById(intId);
        }

        #endregion

        #region Candidate Association

        // Creates an instance of the logic class;
        private ICandidateAssociationBLL CreateCandidateAssociationLogic()
        {
            return new CandidateAssociationBLL(false);
        }

        /// <summary>
        /// Service that allows CandidateAssociationDTO to be created by calling CandidateAssociationBLL.Create().
        /// </summary>
        /// <param name="association">CandidateAssociationDTO to be created.</param>
        /// <returns>ID of the new CandidateAssociationDTO.</returns>
        public int CandidateAssociationCreate(CandidateAssociationDTO association)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            return candidateAssociationBLL.Create(association);
        }

        /// <summary>
        /// Service that allows CandidateAssociationDTO to be updated by calling CandidateAssociationBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidateAssociationDTO to be updated.</param>
        /// <param name="association">CandidateAssociationDTO to be updated with.</param>
        public void CandidateAssociationUpdate(string id, CandidateAssociationDTO association)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            ServiceHelper.ParseIntId(id);
            candidateAssociationBLL.Update(association);
        }

        /// <summary>
        /// Service that allows CandidateAssociationDTO to be deleted by calling CandidateAssociationBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidateAssociationDTO to be deleted.</param>
        public void CandidateAssociationDelete(string id)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidateAssociationBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidateAssociationDTO to be retrieved by calling CandidateAssociationBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidateAssociationDTO for given candidate.</returns>
        public List<CandidateAssociationDTO> CandidateAssociationGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            return candidateAssociationBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidateAssociationDTO for given Candidate to be retrieved by calling CandidateAssociationBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidateAssociationDTO for given Candidate.</returns>
        public int CandidateAssociationCountGetAll(int candidateId)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            return candidateAssociationBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidateAssociationDTO to be retrieved by calling CandidateAssociationBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidateAssociationDTO to be retrieved.</param>
        /// <returns>CandidateAssociationDTO with requested ID.</returns>
        public CandidateAssociationDTO CandidateAssociationGetById(string id)
        {
            ICandidateAssociationBLL candidateAssociationBLL = CreateCandidateAssociationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidateAssociationBLL.GetById(intId);
        }

        #endregion

        #region Candidate Publication

        // Creates an instance of the logic class;
        private ICandidatePublicationBLL CreateCandidatePublicationLogic()
        {
            return new CandidatePublicationBLL(false);
        }

        /// <summary>
        /// Service that allows CandidatePublicationDTO to be created by calling CandidatePublicationBLL.Create().
        /// </summary>
        /// <param name="publication">CandidatePublicationDTO to be created.</param>
        /// <returns>ID of the new CandidatePublicationDTO.</returns>
        public int CandidatePublicationCreate(CandidatePublicationDTO publication)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            return candidatePublicationBLL.Create(publication);
        }

        /// <summary>
        /// Service that allows CandidatePublicationDTO to be updated by calling CandidatePublicationBLL.Update().
        /// </summary>
        /// <param name="id">ID of the CandidatePublicationDTO to be updated.</param>
        /// <param name="publication">CandidatePublicationDTO to be updated with.</param>
        public void CandidatePublicationUpdate(string id, CandidatePublicationDTO publication)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            ServiceHelper.ParseIntId(id);
            candidatePublicationBLL.Update(publication);
        }

        /// <summary>
        /// Service that allows CandidatePublicationDTO to be deleted by calling CandidatePublicationBLL.Delete().
        /// </summary>
        /// <param name="id">ID of the CandidatePublicationDTO to be deleted.</param>
        public void CandidatePublicationDelete(string id)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            candidatePublicationBLL.Delete(intId);
        }

        /// <summary>
        /// Service that allows list of CandidatePublicationDTO to be retrieved by calling CandidatePublicationBLL.GetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <param name="sortField">Column that should be sorted by.</param>
        /// <param name="pageNumber">Page number that should be retrieved.</param>
        /// <param name="pageSize">Number of items that should be retrieved on pageNumber.</param>
        /// <returns>List of CandidatePublicationDTO for given candidate.</returns>
        public List<CandidatePublicationDTO> CandidatePublicationGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            return candidatePublicationBLL.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Service that allows count of all CandidatePublicationDTO for given Candidate to be retrieved by calling CandidatePublicationBLL.CountGetAll().
        /// </summary>
        /// <param name="candidateId">ID of the Candidate.</param>
        /// <returns>Count of all CandidatePublicationDTO for given Candidate.</returns>
        public int CandidatePublicationCountGetAll(int candidateId)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            return candidatePublicationBLL.CountGetAll(candidateId);
        }

        /// <summary>
        /// Service that allows CandidatePublicationDTO to be retrieved by calling CandidatePublicationBLL.GetById().
        /// </summary>
        /// <param name="id">ID of the CandidatePublicationDTO to be retrieved.</param>
        /// <returns>CandidatePublicationDTO with requested ID.</returns>
        public CandidatePublicationDTO CandidatePublicationGetById(string id)
        {
            ICandidatePublicationBLL candidatePublicationBLL = CreateCandidatePublicationLogic();
            int intId = ServiceHelper.ParseIntId(id);
            return candidatePublicationBLL.GetById(intId);
        }
        #endregion
    }
}
