using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// Contract interface for candidate service
    /// </summary>
    [ServiceContract]
    public interface ICandidateService
    {
        #region Candidate

        /// <summary>
        /// Creates new candidate in the system
        /// </summary>
        /// <param name="candidate">Candidate entity</param>
        /// <returns>Integer with id of added candidate</returns>
        [Description("Creates new candidate in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "", Method = "POST")]
        int CandidateCreate(CandidateExtendedDTO candidate);

        /// <summary>
        /// Updates candidate in the system
        /// </summary>
        /// <param name="id">Id of updated candidate</param>
        /// <param name="candidate">Candidate entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "PUT")]
        [Description("Updates candidate in the system.")]
        void CandidateUpdate(string id, CandidateExtendedDTO candidate);

        /// <summary>
        /// Deletes candidate from the system
        /// </summary>
        /// <param name="id">Id of deleted candidate</param>
        [Description("Deletes candidate from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "{id}", Method = "DELETE")]
        void CandidateDelete(string id);

        /// <summary>
        /// Gets all candidates with paging and sorting functionality
        /// </summary>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all candidates</returns>
        [Description("Gets all candidates with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateDTO> CandidateGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateGetAll function
        /// </summary>
        /// <returns>NUmber of records</returns>
        [Description("Gets number of records for CandidateGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/count")]
        int CandidateCountGetAll();

        /// <summary>
        /// Gets candidate by its id
        /// </summary>
        /// <param name="id">Candidate id</param>
        /// <returns>Candidate entity</returns>
        [Description("Gets candidate by its id.")]
        [OperationContract]
        [WebGet(UriTemplate = "{id}")]
        CandidateExtendedDTO CandidateGetById(string id);
        #endregion

        /// <summary>
        /// Gets candidates by first name and last name
        /// </summary>
        /// <param name="firstName">First name</param>
        /// <param name="lastName">Last name</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of found candidates</returns>
        [Description("Gets candidates by first name and last name.")]
        [OperationContract]
        [WebGet(UriTemplate = "/name/{lastName}?firstName={firstName}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateDTO> CandidateGetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateGetByName function
        /// </summary>
        /// <param name="firstName">First name</param>
        /// <param name="lastName">Last name</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateGetByName function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/name/{lastName}/count?firstName={firstName}")]
        int CandidateCountGetByName(string firstName, string lastName);

        /// <summary>
        /// Gets candidates by partner
        /// </summary>
        /// <param name="partner">Partner</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of found candidates</returns>
        [Description("Gets candidates by partner.")]
        [OperationContract]
        [WebGet(UriTemplate = "/partner/{partner}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateDTO> CandidateGetByPartner(string partner, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateGetByPartner function
        /// </summary>
        /// <param name="partner">Partner</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateGetByPartner function.")]
        [OperationContract]
        [WebGet(UriTemplate = "/partner/{partner}/count")]
        int CandidateCountGetByPartner(string partner);

        /// <summary>
        /// Gets candidates by company
        /// </summary>
        /// <param name="company">Company</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of found candidates</returns>
        [Description("Gets candidates by company.")]
        [OperationContract]
        [WebGet(UriTemplate = "/company/{company}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateDTO> CandidateGetByCompany(string company, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateGetByCompany function
        /// </summary>
        /// <param name="company">Company</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "/company/{company}/count")]
        [Description("Gets number of records for CandidateGetByCompany function.")]
        int CandidateCountGetByCompany(string company);

        /// <summary>
        /// Gets candidates by custom filtering expression
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of found candidates</returns>
        [Description("Gets candidates by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<CandidateDTO> CandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        /// <summary>
        /// Gets extended candidates by custom filtering expression, returning CandidateExtendedDTO
        /// rows instead of the CandidateDTO rows that CandidateSearch returns. whereClause is not
        /// named in the UriTemplate, so WCF reads it from the POST body as the single bare body
        /// parameter; adding another parameter outside the template would need a wrapped body
        /// style. sortField, pageNumber and pageSize come from the query string, and a query value
        /// that is left out binds as null for sortField and 0 for the two ints, while a non-numeric
        /// page value fails conversion before this method runs. The "/extendedwhere" path must stay
        /// distinct from "/where", "/where/count" and "/wheremini" so each POST still resolves to
        /// one operation.
        /// </summary>
        [Description("Gets extended candidates by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "/extendedwhere?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<CandidateExtendedDTO> ExtendedCandidateSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateSearch function
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/where/count", Method = "POST")]
        [Description("Gets number of records for CandidateSearch function.")]
        int CandidateCountSearch(string whereClause);

        /// <summary>
        /// Gets very ligth candidates by custom filtering expression
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <param name="fields">Fields to be aggregated to result string</param>
        /// <param name="separator">Separator of the fields in result string</param>
        /// <param name="sortField">Sorting field</param>
        /// <returns>List of very light candidates</returns>
        [OperationContract]
        [WebInvoke(UriTemplate= "/wheremini?fields={fields}&separator={separator}&sortField={sortField}", Method="POST")]
        [Description("Gets very ligth candidates by custom filtering expression.")]
        List<MiniDTO<int>> CandidateMiniSearch(string whereClause, string fields, string separator, string sortField);

        /// <summary>
        /// Gets fill percentage of candidate resume
        /// </summary>
        /// <param name="id">Candidate id</param>
        /// <returns>Current percentage</returns>
        [Description("Gets fill percentage of candidate resume.")]
        [OperationContract]
        [WebGet(UriTemplate = "/FillPercentage/{id}")]
        int CandidateCalculateFillPercentage(string id);

        /// <summary>
        /// Tries to parse file and fill appropriate fiels in CandidateDTO
        /// </summary>
        /// <param name="file">Raw data to be parsed</param>
        /// <param name="language">LANGUAGE - XX. I.e. for US - US; for Germany - DE. Check Constants.Languages, currenty those are available:  - US, DE</param>
        /// <returns>Filled data</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "/ParsedFromFile/{language}", Method = "POST")]
        [Description("Tries to parse file and fill appropriate fiels in CandidateDTO. Currenty, available languages: US, DE.")]
        CandidateDTO CandidateParseFromFile(DocumentDTO file, string language);

        #region Education

        /// <summary>
        /// Creates new candidate's education in the system
        /// </summary>
        /// <param name="education">Education entity</param>
        /// <returns>Integer with id of added education</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Education", Method = "POST")]
        [Description("Creates new candidate's education in the system.")]
        int CandidateEducationCreate(CandidateEducationDTO education);

        /// <summary>
        /// Updates candidate's education in the system
        /// </summary>
        /// <param name="id">Id of updated education</param>
        /// <param name="education">Education entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Education/{id}", Method = "PUT")]
        [Description("Updates candidate's education in the system.")]
        void CandidateEducationUpdate(string id, CandidateEducationDTO education);

        /// <summary>
        /// Deletes candidate's education from the system
        /// </summary>
        /// <param name="id">Id of deleted education</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Education/{id}", Method = "DELETE")]
        [Description("Deletes candidate's education from the system.")]
        void CandidateEducationDelete(string id);

        /// <summary>
        /// Gets all education entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all educations</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Education?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all education entities for given candidate with paging and sorting functionality.")]
        List<CandidateEducationDTO> CandidateEducationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateEducationGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateEducationGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Education/count?candidateId={candidateId}")]
        int CandidateEducationCountGetAll(int candidateId);

        /// <summary>
        /// Gets education by id
        /// </summary>
        /// <param name="id">Education id</param>
        /// <returns>Education entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Education/{id}")]
        [Description("Gets education by id.")]
        CandidateEducationDTO CandidateEducationGetById(string id);
        #endregion

        #region Photo

        /// <summary>
        /// Creates new candidate's photo in the system
        /// </summary>
        /// <param name="photo">Photo entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Photo", Method = "POST")]
        [Description("Creates new candidate's photo in the system.")]
        void CandidatePhotoCreate(CandidatePhotoDTO photo);

        /// <summary>
        /// Updates candidate's photo in the system
        /// </summary>
        /// <param name="candidateId">Id of updated photo</param>
        /// <param name="photo">Photo entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Photo/{candidateId}", Method = "PUT")]
        [Description("Updates candidate's photo in the system.")]
        void CandidatePhotoUpdate(string candidateId, CandidatePhotoDTO photo);

        /// <summary>
        /// Deletes candidate's photo from the system
        /// </summary>
        /// <param name="candidateId">Id of deleted photo</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Photo/{candidateId}", Method = "DELETE")]
        [Description("Deletes candidate's photo from the system.")]
        void CandidatePhotoDelete(string candidateId);

        /// <summary>
        /// Gets photo entity for given candidate
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Photo entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Photo/{candidateId}")]
        [Description("Gets photo entity for given candidate.")]
        CandidatePhotoDTO CandidatePhotoGet(string candidateId);
        #endregion

        #region Experience

        /// <summary>
        /// Creates new candidate's experience in the system
        /// </summary>
        /// <param name="experience">Experience entity</param>
        /// <returns>Integer with id of added experience</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Experience", Method = "POST")]
        [Description("Creates new candidate's experience in the system.")]
        int CandidateExperienceCreate(CandidateExperienceDTO experience);

        /// <summary>
        /// Updates candidate's experience in the system
        /// </summary>
        /// <param name="id">Id of updated experience</param>
        /// <param name="experience">Experience entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Experience/{id}", Method = "PUT")]
        [Description("Updates candidate's experience in the system.")]
        void CandidateExperienceUpdate(string id, CandidateExperienceDTO experience);

        /// <summary>
        /// Deletes candidate's experience from the system
        /// </summary>
        /// <param name="id">Id of deleted experience</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Experience/{id}", Method = "DELETE")]
        [Description("Deletes candidate's experience from the system.")]
        void CandidateExperienceDelete(string id);

        /// <summary>
        /// Gets all experience entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all experiences</returns>
        [Description("Gets all experience entities for given candidate with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Experience?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateExperienceDTO> CandidateExperienceGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateExperienceGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Experience/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidateExperienceGetAll function.")]
        int CandidateExperienceCountGetAll(int candidateId);

        /// <summary>
        /// Gets experience by id
        /// </summary>
        /// <param name="id">Experience id</param>
        /// <returns>Experience entity</returns>
        [Description("Gets experience by id.")] 
        [OperationContract]
        [WebGet(UriTemplate = "Experience/{id}")]
        CandidateExperienceDTO CandidateExperienceGetById(string id);
        #endregion

        #region Filter

        /// <summary>
        /// Creates new candidate's filter in the system
        /// </summary>
        /// <param name="filter">Filter entity</param>
        /// <returns>Id of added filter</returns>
        [Description("Creates new candidate's filter in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Filter", Method = "POST")]
        int CandidateFilterCreate(CandidateFilterDTO filter);

        /// <summary>
        /// Updates candidate's filter in the system
        /// </summary>
        /// <param name="id">Id of updated filter</param>
        /// <param name="filter">Filter entity</param>
        [Description("Updates candidate's filter in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Filter/{id}", Method = "PUT")]
        void CandidateFilterUpdate(string id, CandidateFilterDTO filter);

        /// <summary>
        /// Deletes candidate's filter from the system
        /// </summary>
        /// <param name="id">Id of deleted filter</param>
        [Description("Deletes candidate's filter from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Filter/{id}", Method = "DELETE")]
        void CandidateFilterDelete(string id);

        /// <summary>
        /// Gets all filter entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all filters</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Filter?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all filter entities for given candidate with paging and sorting functionality.")]
        List<CandidateFilterDTO> CandidateFilterGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateFilterGetAll function
        /// </summary>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateFilterGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Filter/count")]
        int CandidateFilterCountGetAll();

        /// <summary>
        /// Gets filter by id
        /// </summary>
        /// <param name="id">Filter id</param>
        /// <returns>Filter entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Filter/id={id}")]
        [Description("Gets filter by id.")]
        CandidateFilterDTO CandidateFilterGetById(string id);

        /// <summary>
        /// Gets filter by position
        /// </summary>
        /// <param name="id">Position id.</param>
        /// <returns>Filter entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Filter/positionId={id}")]
        [Description("Gets filter by position.")]
        CandidateFilterDTO CandidateFilterGetByPosition(string id);
        #endregion

        #region Reference

        /// <summary>
        /// Creates new candidate's reference in the system
        /// </summary>
        /// <param name="reference">Reference entity</param>
        /// <returns>Integer with id of added reference</returns>
        [Description("Creates new candidate's reference in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Reference", Method = "POST")]
        int CandidateReferenceCreate(CandidateReferenceDTO reference);

        /// <summary>
        /// Updates candidate's reference in the system
        /// </summary>
        /// <param name="id">Id of updated reference</param>
        /// <param name="reference">Reference entity</param>
        [Description("Updates candidate's reference in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Reference/{id}", Method = "PUT")]
        void CandidateReferenceUpdate(string id, CandidateReferenceDTO reference);

        /// <summary>
        /// Deletes candidate's reference from the system
        /// </summary>
        /// <param name="id">Id of deleted reference</param>
        [Description("Deletes candidate's reference from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Reference/{id}", Method = "DELETE")]
        void CandidateReferenceDelete(string id);

        /// <summary>
        /// Gets all reference entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all references</returns>
        [Description("Gets all reference entities for given candidate with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Reference?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidateReferenceDTO> CandidateReferenceGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateReferenceGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Reference/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidateReferenceGetAll function.")]
        int CandidateReferenceCountGetAll(int candidateId);

        /// <summary>
        /// Gets reference by id
        /// </summary>
        /// <param name="id">Reference id</param>
        /// <returns>Reference entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Reference/{id}")]
        [Description("Gets reference by id.")]
        CandidateReferenceDTO CandidateReferenceGetById(string id);
        #endregion

        #region Resume

        /// <summary>
        /// Creates new candidate's resume in the system
        /// </summary>
        /// <param name="resume">Resume entity</param>
        [Description("Creates new candidate's resume in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Resume", Method = "POST")]
        void CandidateResumeCreate(CandidateResumeDTO resume);

        /// <summary>
        /// Updates candidate's resume in the system
        /// </summary>
        /// <param name="candidateId">Id of updated resume</param>
        /// <param name="resume">Resume entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Resume/{candidateId}", Method = "PUT")]
        [Description("Updates candidate's resume in the system.")]
        void CandidateResumeUpdate(string candidateId, CandidateResumeDTO resume);

        /// <summary>
        /// Deletes candidate's resume from the system
        /// </summary>
        /// <param name="candidateId">Id of deleted resume</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Resume/{candidateId}", Method = "DELETE")]
        [Description("Deletes candidate's resume from the system.")]
        void CandidateResumeDelete(string candidateId);

        /// <summary>
        /// Gets resume entity for given candidate
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Resume entity</returns>
        [Description("Gets resume entity for given candidate.")]
        [OperationContract]
        [WebGet(UriTemplate = "Resume/{candidateId}")]
        CandidateResumeDTO CandidateResumeGet(string candidateId);

        /// <summary>
        /// Gets candidates' resumes by custom filtering expression
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of resumes satisfied filtering expression</returns>
        [Description("Gets candidates' resumes by custom filtering expression.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Resume/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}", Method = "POST")]
        List<CandidateResumeDTO> CandidateResumeSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateResumeSearch function
        /// </summary>
        /// <param name="whereClause">Filtering expression</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidateResumeSearch function.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Resume/where/count", Method = "POST")]
        int CandidateResumeCountSearch(string whereClause);
        #endregion
        #region ImportedResume

        /// <summary>
        /// Creates new candidate's imported resume in the system
        /// </summary>
        /// <param name="resume">Imported resume entity</param>
        [Description("Creates new candidate's imported resume in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "ImportedResume", Method = "POST")]
        void CandidateImportedResumeCreate(CandidateImportedResumeDTO resume);

        /// <summary>
        /// Extracts data from file and then created imported resume (the files is saved too). It returns document id, NOT imported resume
        /// </summary>
        /// <param name="resume">Document entity with content</param>
        /// <returns>Integer with id of added document</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "ImportedResume/FromFile", Method = "POST")]
        [Description("Extracts data from file and then created imported resume (the files is saved too). It returns document id, NOT imported resume.")]
        int CandidateImportedResumeImport(DocumentDTO resume);

        /// <summary>
        /// Updates candidate's imported resume in the system
        /// </summary>
        /// <param name="candidateId">Id of updated imported resume</param>
        /// <param name="resume">Imported resume entity</param>
        [Description("Updates candidate's imported resume in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "ImportedResume/{candidateId}", Method = "PUT")]
        void CandidateImportedResumeUpdate(string candidateId, CandidateImportedResumeDTO resume);

        /// <summary>
        /// Deletes candidate's imported resume from the system
        /// </summary>
        /// <param name="candidateId">Id of deleted imported resume</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "ImportedResume/{candidateId}", Method = "DELETE")]
        [Description("Deletes candidate's imported resume from the system.")]
        void CandidateImportedResumeDelete(string candidateId);

        /// <summary>
        /// Gets imported resume entity for given candidate
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Imported resume entity</returns>
        [OperationContract]
        [WebGet(UriTemplate = "ImportedResume/{candidateId}")]
        [Description("Gets imported resume entity for given candidate.")]
        CandidateImportedResumeDTO CandidateImportedResumeGet(string candidateId);
        #endregion
        #region Certificate

        /// <summary>
        /// Creates new candidate's certificate in the system
        /// </summary>
        /// <param name="certificate">Certificate entity</param>
        /// <returns>Integer with id of added certificate</returns>
        [Description("Creates new candidate's certificate in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Certificate", Method = "POST")]
        int CandidateCertificateCreate(CandidateCertificateDTO certificate);

        /// <summary>
        /// Updates candidate's certificate in the system
        /// </summary>
        /// <param name="id">Id of updated certificate</param>
        /// <param name="certificate">Certificate entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Certificate/{id}", Method = "PUT")]
        [Description("Updates candidate's certificate in the system.")]
        void CandidateCertificateUpdate(string id, CandidateCertificateDTO certificate);

        /// <summary>
        /// Deletes candidate's certificate from the system
        /// </summary>
        /// <param name="id">Id of deleted certificate</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Certificate/{id}", Method = "DELETE")]
        [Description("Deletes candidate's certificate from the system.")]
        void CandidateCertificateDelete(string id);

        /// <summary>
        /// Gets all certificate entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all certificates</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Certificate?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all certificate entities for given candidate with paging and sorting functionality.")]
        List<CandidateCertificateDTO> CandidateCertificateGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateCertificateGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Certificate/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidateCertificateGetAll function.")]
        int CandidateCertificateCountGetAll(int candidateId);

        /// <summary>
        /// Gets certificate by id
        /// </summary>
        /// <param name="id">Certificate id</param>
        /// <returns>Certificate entity</returns>
        [Description("Gets certificate by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Certificate/{id}")]
        CandidateCertificateDTO CandidateCertificateGetById(string id);
        #endregion

        #region Association

        /// <summary>
        /// Creates new candidate's association in the system
        /// </summary>
        /// <param name="association">Association entity</param>
        /// <returns>Integer with id of added association</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Association", Method = "POST")]
        [Description("Creates new candidate's association in the system.")]
        int CandidateAssociationCreate(CandidateAssociationDTO association);

        /// <summary>
        /// Updates candidate's association in the system
        /// </summary>
        /// <param name="id">Id of updated association</param>
        /// <param name="association">Association entity</param>
        [OperationContract]
        [WebInvoke(UriTemplate = "Association/{id}", Method = "PUT")]
        [Description("Updates candidate's association in the system.")]
        void CandidateAssociationUpdate(string id, CandidateAssociationDTO association);

        /// <summary>
        /// Deletes candidate's association from the system
        /// </summary>
        /// <param name="id">Id of deleted association</param>
        [Description("Deletes candidate's association from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Association/{id}", Method = "DELETE")]
        void CandidateAssociationDelete(string id);

        /// <summary>
        /// Gets all association entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all associations</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Association?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all association entities for given candidate with paging and sorting functionality.")]
        List<CandidateAssociationDTO> CandidateAssociationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidateAssociationGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [OperationContract]
        [WebGet(UriTemplate = "Association/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidateAssociationGetAll function.")]
        int CandidateAssociationCountGetAll(int candidateId);

        /// <summary>
        /// Gets association by id
        /// </summary>
        /// <param name="id">Association id</param>
        /// <returns>Association entity</returns>
        [Description("Gets association by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Association/{id}")]
        CandidateAssociationDTO CandidateAssociationGetById(string id);
        #endregion

        #region Publication

        /// <summary>
        /// Creates new candidate's publication in the system
        /// </summary>
        /// <param name="publication">Publication entity</param>
        /// <returns>Integer with id of added publication</returns>
        [OperationContract]
        [WebInvoke(UriTemplate = "Publication", Method = "POST")]
        [Description("Creates new candidate's publication in the system.")]
        int CandidatePublicationCreate(CandidatePublicationDTO publication);

        /// <summary>
        /// Updates candidate's publication in the system
        /// </summary>
        /// <param name="id">Id of updated publication</param>
        /// <param name="publication">Publication entity</param>
        [Description("Updates candidate's publication in the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Publication/{id}", Method = "PUT")]
        void CandidatePublicationUpdate(string id, CandidatePublicationDTO publication);

        /// <summary>
        /// Deletes candidate's publication from the system
        /// </summary>
        /// <param name="id">Id of deleted publication</param>
        [Description("Deletes candidate's publication from the system.")]
        [OperationContract]
        [WebInvoke(UriTemplate = "Publication/{id}", Method = "DELETE")]
        void CandidatePublicationDelete(string id);

        /// <summary>
        /// Gets all publication entities for given candidate with paging and sorting functionality
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <param name="sortField">Name of the field for sorting</param>
        /// <param name="pageNumber">Number of the page for result</param>
        /// <param name="pageSize">Size of the page for result</param>
        /// <returns>List of all publications</returns>
        [Description("Gets all publication entities for given candidate with paging and sorting functionality.")]
        [OperationContract]
        [WebGet(UriTemplate = "Publication?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        List<CandidatePublicationDTO> CandidatePublicationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Gets number of records for CandidatePublicationGetAll function
        /// </summary>
        /// <param name="candidateId">Candidate id</param>
        /// <returns>Number of records</returns>
        [Description("Gets number of records for CandidatePublicationGetAll function.")]
        [OperationContract]
        [WebGet(UriTemplate = "Publication/count?candidateId={candidateId}")]
        int CandidatePublicationCountGetAll(int candidateId);

        /// <summary>
        /// Gets publication by id
        /// </summary>
        /// <param name="id">Publication id</param>
        /// <returns>Publication entity</returns>
        [Description("Gets publication by id.")]
        [OperationContract]
        [WebGet(UriTemplate = "Publication/{id}")]
        CandidatePublicationDTO CandidatePublicationGetById(string id);
        #endregion
    }
}
