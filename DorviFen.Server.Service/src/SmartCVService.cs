/*
 * Exposes the SmartCV candidate REST operations. Each operation creates a fresh business-logic
 * object for its section (candidate, education, experience, reference, photo, imported resume,
 * certificate, association or publication), built with isSmartCV set, and forwards its arguments.
 * String ids from the URL go through ServiceHelper.ParseIntId, while list operations pass sort and
 * paging values through unchanged, each paired with a count operation. Only the search pair
 * decodes its input, and only file parsing adds server paths. No state is kept between calls.
 */
#region Includes
using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Candidate;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.Service.Helper;
using DorviFen.Server.Service.Resources;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Configuration;

#endregion

namespace DorviFen.Server.Service
{
    #region Service

    /// <summary>
    /// PerCall creates a new service instance for every request, so instance fields would not
    /// survive between calls. ASP.NET compatibility is allowed but not required, and
    /// HttpErrorHandler is attached as the service's error behavior.
    /// </summary>
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SmartCVService : ISmartCVService
    {
        /// <summary>
        /// Static read-only route name, readable without creating a service instance.
        /// </summary>
        public static readonly string Route = "SmartCV";
        
        #region Client Access Services
        /// <summary>
        /// Every factory below returns a new object on each call and passes isSmartCV: true, so no
        /// business object is shared between operations or requests.
        /// </summary>
        private ICandidateBLL CreateSmartCVLogic()
        {
            return new CandidateBLL(isSmartCV:true);
        }

        /// <summary>
        /// With one factory per section, each operation builds only the business object it needs.
        /// </summary>
        private ICandidateEducationBLL CreateSmartCVEducationLogic()
        {
            return new CandidateEducationBLL(isSmartCV:true);
        }

        private ICandidateExperienceBLL CreateSmartCVExperienceLogic()
        {
            return new CandidateExperienceBLL(isSmartCV:true);
        }

        private ICandidateReferenceBLL CreateSmartCVReferenceLogic()
        {
            return new CandidateReferenceBLL(isSmartCV:true);
        }

        private ICandidatePhotoBLL CreateSmartCVPhotoLogic()
        {
            return new CandidatePhotoBLL(isSmartCV: true);
        }

        private ICandidateImportedResumeBLL CreateSmartCVImportedResumeLogic()
        {
            return new CandidateImportedResumeBLL(isSmartCV: true);
        }

        private ICandidateCertificateBLL CreateSmartCVCertificateLogic()
        {
            return new CandidateCertificateBLL(isSmartCV:true);
        }

        /// <summary>
        /// Named after Candidate rather than SmartCV, yet built with isSmartCV: true like the rest.
        /// </summary>
        private ICandidateAssociationBLL CreateCandidateAssociationLogic()
        {
            return new CandidateAssociationBLL(isSmartCV: true);
        }

        private ICandidatePublicationBLL CreateCandidatePublicationLogic()
        {
            return new CandidatePublicationBLL(isSmartCV: true); 
        }

        #endregion

        /// <summary>
        /// Returns the int produced by the business layer's Create; the DTO goes through unchanged.
        /// </summary>
        public int SmartCVCreate(CandidateExtendedDTO candidate)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.Create(candidate);
        }

        /// <summary>
        /// Update receives the DTO alone; the path id is parsed into candidateId but not given to
        /// Update, so any id the business layer uses comes from the DTO. Every Update operation
        /// below has the same shape.
        /// </summary>
        public void SmartCVUpdate(string id, CandidateExtendedDTO candidate)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            int candidateId = ServiceHelper.ParseIntId(id);
            l.Update(candidate);
        }

        /// <summary>
        /// Here the parsed integer is passed on, so the path id selects the record to delete.
        /// </summary>
        public void SmartCVDelete(string id)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            int candidateId = ServiceHelper.ParseIntId(id);
            l.Delete(candidateId);
        }

        /// <summary>
        /// Sort and paging values pass through unchanged. SmartCVCountGetAll gives the total
        /// without paging arguments, so a client can size pages: 45 records at pageSize 20 means 3
        /// pages.
        /// </summary>
        public List<CandidateDTO> SmartCVGetAll(string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.GetAll(sortField, pageNumber, pageSize);
        }

        /// <summary>
        /// Takes no sort or paging arguments, since ordering and page size do not change a total.
        /// </summary>
        public int SmartCVCountGetAll()
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.CountGetAll();
        }
        
        public CandidateExtendedDTO SmartCVGetById(string id)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            int candidateId = ServiceHelper.ParseIntId(id);
            CandidateExtendedDTO r = l.GetById(candidateId);

            return r;
        }

        /// <summary>
        /// First and last name are separate filters. SmartCVCountGetByName needs the same two
        /// values to count the set the pages are drawn from.
        /// </summary>
        public List<CandidateDTO> SmartCVGetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.GetByName(firstName, lastName, sortField, pageNumber, pageSize);
        }

        public int SmartCVCountGetByName(string firstName, string lastName)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.CountGetByName(firstName, lastName);
        }

        /// <summary>
        /// Partner and company lookups follow the same list-plus-count pairing as name search.
        /// </summary>
        public List<CandidateDTO> SmartCVGetByPartner(string partner, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.GetByPartner(partner, sortField, pageNumber, pageSize);
        }

        public int SmartCVCountGetByPartner(string partner)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.CountGetByPartner(partner);
        }

        public List<CandidateDTO> SmartCVGetByCompany(string company, string sortField, int pageNumber, int pageSize)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.GetByCompany(company, sortField, pageNumber, pageSize);
        }

        public int SmartCVCountGetByCompany(string company)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.CountGetByCompany(company);
        }

        /// <summary>
        /// The where clause is URL-decoded before it reaches the business layer, so "a%3D1+b"
        /// becomes "a=1 b". SmartCVCountSearch decodes the same way, so both see identical text.
        /// </summary>
        public List<CandidateDTO> SmartCVSearch(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            whereClause = HttpUtility.UrlDecode(whereClause);
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.Search(whereClause, sortField, pageNumber, pageSize);
        }

        public int SmartCVCountSearch(string whereClause)
        {
            whereClause = HttpUtility.UrlDecode(whereClause);
            ICandidateBLL l = this.CreateSmartCVLogic();
            return l.CountSearch(whereClause);
        }

        /// <summary>
        /// The percentage is computed by the business layer for the candidate selected by the
        /// parsed id.
        /// </summary>
        public int SmartCVCalculateFillPercentage(String id)
        {
            ICandidateBLL l = this.CreateSmartCVLogic();
            int candidateId = ServiceHelper.ParseIntId(id);
            return l.CalculateFillPercentage(candidateId);
        }
        public CandidateDTO SmartCVParseFromFile(DocumentDTO file, string language)
        {
            var l = this.CreateSmartCVLogic();

            // Paths are built under App_Data in the application's physical root, so a root of
            // C:\site and a setting of parser give C:\site\App_Data\parser.
            // ApplicationPhysicalPath is null outside ASP.NET hosting, which makes Path.Combine
            // throw ArgumentNullException, and a rooted setting would discard the root and
            // App_Data.
            String sParserPath = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", CandidateService.ParserPath);
            String sDocExtractorPath = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", CandidateService.DocExtractorPath);
            String sTempPath = Path.Combine(HostingEnvironment.ApplicationPhysicalPath, "App_Data", CandidateService.TempPath);

            // The document, the language and the three built paths all go to the business layer
            // together.
            return l.ParseFromFile(file, language, sParserPath, sDocExtractorPath, sTempPath);
        }

        /// <summary>
        /// The education section returns the int given by the business layer's Create.
        /// </summary>
        public int SmartCVEducationCreate(CandidateEducationDTO education)
        {
            var l = this.CreateSmartCVEducationLogic();

            return l.Create(education);
        }

        /// <summary>
        /// Same Update shape: the id is parsed and the result is dropped, and the DTO alone is
        /// passed on.
        /// </summary>
        public void SmartCVEducationUpdate(String id, CandidateEducationDTO education)
        {
            var l = this.CreateSmartCVEducationLogic();

            ServiceHelper.ParseIntId(id);

            l.Update(education);
        }

        public void SmartCVEducationDelete(String id)
        {
            var l = this.CreateSmartCVEducationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        /// <summary>
        /// Child lists take candidateId as an int converted by the service framework. Single-record
        /// operations instead receive string ids and parse them with ServiceHelper.ParseIntId.
        /// </summary>
        public List<CandidateEducationDTO> SmartCVEducationGetAll(int candidateId, String sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateSmartCVEducationLogic();

            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int SmartCVEducationCountGetAll(int candidateId)
        {
            var l = this.CreateSmartCVEducationLogic();

            return l.CountGetAll(candidateId);
        }

        public CandidateEducationDTO SmartCVEducationGetById(String id)
        {
            var l = this.CreateSmartCVEducationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// Photo Create returns nothing, unlike the int-returning Create of the education,
        /// experience, reference, certificate, association and publication sections.
        /// Imported-resume Create is also void.
        /// </summary>
        public void SmartCVPhotoCreate(CandidatePhotoDTO photo)
        {
            var l = this.CreateSmartCVPhotoLogic();
            l.Create(photo);
        }

        /// <summary>
        /// Photo operations take a string named candidateId. Its parsed value selects the record
        /// for Delete and GetById, while Update relies on the DTO.
        /// </summary>
        public void SmartCVPhotoUpdate(String candidateId, CandidatePhotoDTO photo)
        {
            var l = this.CreateSmartCVPhotoLogic();

            ServiceHelper.ParseIntId(candidateId);
            l.Update(photo);
        }

        public void SmartCVPhotoDelete(String candidateId)
        {
            var l = this.CreateSmartCVPhotoLogic();

            int idNumber = ServiceHelper.ParseIntId(candidateId);
            l.Delete(idNumber);
        }

        public CandidatePhotoDTO SmartCVPhotoGet(String candidateId)
        {
            var l = this.CreateSmartCVPhotoLogic();

            int idNumber = ServiceHelper.ParseIntId(candidateId);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// Experience mirrors education: an int-returning Create, a DTO-only Update, and parsed ids
        /// for Delete and GetById.
        /// </summary>
        public int SmartCVExperienceCreate(CandidateExperienceDTO experience)
        {
            var l = this.CreateSmartCVExperienceLogic();

            return l.Create(experience);
        }

        public void SmartCVExperienceUpdate(String id, CandidateExperienceDTO experience)
        {
            var l = this.CreateSmartCVExperienceLogic();

            ServiceHelper.ParseIntId(id);

            l.Update(experience);
        }

        public void SmartCVExperienceDelete(String id)
        {
            var l = this.CreateSmartCVExperienceLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        /// <summary>
        /// candidateId limits the list to one candidate; sort and paging values are not checked
        /// here.
        /// </summary>
        public List<CandidateExperienceDTO> SmartCVExperienceGetAll(int candidateId, String sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateSmartCVExperienceLogic();
            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int SmartCVExperienceCountGetAll(int candidateId)
        {
            var l = this.CreateSmartCVExperienceLogic();
            return l.CountGetAll(candidateId);
        }

        public CandidateExperienceDTO SmartCVExperienceGetById(String id)
        {
            var l = this.CreateSmartCVExperienceLogic();
            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// The reference section follows the same pattern as experience.
        /// </summary>
        public int SmartCVReferenceCreate(CandidateReferenceDTO reference)
        {
            var l = this.CreateSmartCVReferenceLogic();

            return l.Create(reference);
        }

        public void SmartCVReferenceUpdate(String id, CandidateReferenceDTO reference)
        {
            var l = this.CreateSmartCVReferenceLogic();
            ServiceHelper.ParseIntId(id);
            l.Update(reference);
        }

        public void SmartCVReferenceDelete(String id)
        {
            var l = this.CreateSmartCVReferenceLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        public List<CandidateReferenceDTO> SmartCVReferenceGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateSmartCVReferenceLogic();

            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int SmartCVReferenceCountGetAll(int candidateId)
        {
            var l = this.CreateSmartCVReferenceLogic();
            return l.CountGetAll(candidateId);
        }

        public CandidateReferenceDTO SmartCVReferenceGetById(String id)
        {
            var l = this.CreateSmartCVReferenceLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// Stores an imported-resume DTO as given. Compare SmartCVImportedResumeImport, which takes
        /// a raw DocumentDTO and returns an int.
        /// </summary>
        public void SmartCVImportedResumeCreate(CandidateImportedResumeDTO resume)
        {
            var l = this.CreateSmartCVImportedResumeLogic();
            l.Create(resume);
        }

        /// <summary>
        /// Unlike ParseFromFile, no server paths are supplied; the document goes to ImportResume
        /// alone.
        /// </summary>
        public int SmartCVImportedResumeImport(DocumentDTO resume)
        {
            var l = this.CreateSmartCVImportedResumeLogic();

            return l.ImportResume(resume);
        }

        public void SmartCVImportedResumeUpdate(String candidateId, CandidateImportedResumeDTO resume)
        {
            var l = this.CreateSmartCVImportedResumeLogic();
            ServiceHelper.ParseIntId(candidateId);
            l.Update(resume);
        }

        public void SmartCVImportedResumeDelete(String candidateId)
        {
            var l = this.CreateSmartCVImportedResumeLogic();

            int idNumber = ServiceHelper.ParseIntId(candidateId);
            l.Delete(idNumber);
        }

        /// <summary>
        /// The record is read by passing the parsed candidateId string to GetById.
        /// </summary>
        public CandidateImportedResumeDTO SmartCVImportedResumeGet(String candidateId)
        {
            var l = this.CreateSmartCVImportedResumeLogic();

            int idNumber = ServiceHelper.ParseIntId(candidateId);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// The certificate section uses the same create, update, delete and paging pattern.
        /// </summary>
        public int SmartCVCertificateCreate(CandidateCertificateDTO certificate)
        {
            var l = this.CreateSmartCVCertificateLogic();

            return l.Create(certificate);
        }

        public void SmartCVCertificateUpdate(String id, CandidateCertificateDTO certificate)
        {
            var l = this.CreateSmartCVCertificateLogic();
            ServiceHelper.ParseIntId(id);
            l.Update(certificate);
        }

        public void SmartCVCertificateDelete(String id)
        {
            var l = this.CreateSmartCVCertificateLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        public List<CandidateCertificateDTO> SmartCVCertificateGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateSmartCVCertificateLogic();

            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int SmartCVCertificateCountGetAll(int candidateId)
        {
            var l = this.CreateSmartCVCertificateLogic();

            return l.CountGetAll(candidateId);
        }

        public CandidateCertificateDTO SmartCVCertificateGetById(String id)
        {
            var l = this.CreateSmartCVCertificateLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// Association operations drop the SmartCV prefix from their names but still use the
        /// isSmartCV business object.
        /// </summary>
        public int CandidateAssociationCreate(CandidateAssociationDTO association)
        {
            var l = this.CreateCandidateAssociationLogic();

            return l.Create(association);
        }

        public void CandidateAssociationUpdate(String id, CandidateAssociationDTO association)
        {
            var l = this.CreateCandidateAssociationLogic();
            ServiceHelper.ParseIntId(id);
            l.Update(association);
        }

        /// <summary>
        /// The parsed id selects the association to delete.
        /// </summary>
        public void CandidateAssociationDelete(String id)
        {
            var l = this.CreateCandidateAssociationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        /// <summary>
        /// Pages through one candidate's associations; CandidateAssociationCountGetAll with the
        /// same candidateId gives the total.
        /// </summary>
        public List<CandidateAssociationDTO> CandidateAssociationGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateCandidateAssociationLogic();

            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int CandidateAssociationCountGetAll(int candidateId)
        {
            var l = this.CreateCandidateAssociationLogic();
            return l.CountGetAll(candidateId);
        }

        public CandidateAssociationDTO CandidateAssociationGetById(String id)
        {
            var l = this.CreateCandidateAssociationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }

        /// <summary>
        /// Publication operations follow the same naming and pattern as associations.
        /// </summary>
        public int CandidatePublicationCreate(CandidatePublicationDTO publication)
        {
            var l = this.CreateCandidatePublicationLogic();

            return l.Create(publication);
        }

        public void CandidatePublicationUpdate(String id, CandidatePublicationDTO publication)
        {
            var l = this.CreateCandidatePublicationLogic();
            ServiceHelper.ParseIntId(id);
            l.Update(publication);
        }

        public void CandidatePublicationDelete(String id)
        {
            var l = this.CreateCandidatePublicationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            l.Delete(idNumber);
        }

        /// <summary>
        /// Paged publications for one candidate, counted by CandidatePublicationCountGetAll.
        /// </summary>
        public List<CandidatePublicationDTO> CandidatePublicationGetAll(int candidateId, string sortField, int pageNumber, int pageSize)
        {
            var l = this.CreateCandidatePublicationLogic();

            return l.GetAll(candidateId, sortField, pageNumber, pageSize);
        }

        public int CandidatePublicationCountGetAll(int candidateId)
        {
            var l = this.CreateCandidatePublicationLogic();

            return l.CountGetAll(candidateId);
        }

        /// <summary>
        /// The parsed id goes to GetById and the result is returned unchanged.
        /// </summary>
        public CandidatePublicationDTO CandidatePublicationGetById(String id)
        {
            var l = this.CreateCandidatePublicationLogic();

            int idNumber = ServiceHelper.ParseIntId(id);
            return l.GetById(idNumber);
        }
    }

    #endregion
}
