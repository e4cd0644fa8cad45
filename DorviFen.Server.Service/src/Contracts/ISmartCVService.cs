/*
 * Declares the REST surface for candidate CVs (SmartCVs) and their child records, hosted through
 * WCF's web programming model. Each operation's HTTP verb and UriTemplate decide which method a
 * request reaches. Path variables bind to string parameters, query variables bind by name with
 * type conversion, and a parameter left out of the template is read from the request body. The
 * candidate root offers create, update, delete, get by id, several filtered paged lists each
 * paired with a count route, a fill percentage and file parsing. Each child record group repeats
 * that shape under its own first path segment and picks rows by a candidateId query value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// ServiceContract and OperationContract make each method a WCF operation, and the Web
    /// attributes add HTTP routing on top. The Description text is what WCF's web help page can
    /// show for each operation.
    /// </summary>
    [ServiceContract]
    public interface ISmartCVService
    {
        /// <summary>
        /// With an empty UriTemplate this POST answers at the service base address. The candidate
        /// is not named in the template, so WCF reads it from the request body. Under the default
        /// bare body style, only one such body parameter is allowed per operation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "")]
        [Description("Creates new SmartCV in the system.")]
        int SmartCVCreate(CandidateExtendedDTO candidate);

        /// <summary>
        /// id is a string because WCF binds path segments only to string parameters. The DELETE and
        /// GET routes on the same {id} path use that same string form, and only the HTTP verb tells
        /// these three apart.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "{id}")]
        [Description("Updates SmartCV in the system.")]
        void SmartCVUpdate(string id, CandidateExtendedDTO candidate);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "{id}")]
        [Description("Deletes SmartCV from the system.")]
        void SmartCVDelete(string id);

        /// <summary>
        /// pageNumber and pageSize are query values converted to int. If a client leaves one out,
        /// WCF passes 0; a missing sortField arrives as null, so implementations receive both
        /// cases. A value that cannot be converted, such as pageSize=ten, fails the request before
        /// the method runs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all SmartCV's with paging and sorting functionality.")]
        List<CandidateDTO> SmartCVGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// Each paged list has a count route that takes the same filters but no sort or paging, so
        /// a client can size its pager: a count of 45 with pageSize 20 means three pages. GET
        /// /count reaches this method rather than SmartCVGetById because WCF's template matching
        /// prefers a literal segment over the {id} variable.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/count")]
        [Description("Gets number of records for SmartCVGetAll function.")]
        int SmartCVCountGetAll();

        [OperationContract]
        [WebGet(UriTemplate = "{id}")]
        [Description("Gets SmartCV by its id.")]
        CandidateExtendedDTO SmartCVGetById(string id);

        /// <summary>
        /// lastName is a required path segment, while firstName is an optional query value. A GET
        /// to /name/Smith therefore filters on last name with firstName null, and there is no route
        /// here that filters on first name alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/name/{lastName}?firstName={firstName}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets SmartCV's by first name and last name.")]
        List<CandidateDTO> SmartCVGetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// To describe the same pages, this must be called with the same firstName and lastName as
        /// SmartCVGetByName. The extra count segment keeps it apart from the list route.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/name/{lastName}/count?firstName={firstName}")]
        [Description("Gets number of records for SmartCVGetByName function.")]
        int SmartCVCountGetByName(string firstName, string lastName);

        /// <summary>
        /// The partner and company filters follow the by-name pattern: the filter value is a string
        /// path segment, sort and paging are in the query, and a count route takes the filter
        /// alone.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/partner/{partner}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets SmartCV's by partner.")]
        List<CandidateDTO> SmartCVGetByPartner(string partner, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "/partner/{partner}/count")]
        [Description("Gets number of records for SmartCVGetByPartner function.")]
        int SmartCVCountGetByPartner(string partner);

        [OperationContract]
        [WebGet(UriTemplate = "/company/{company}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets SmartCV's by company.")]
        List<CandidateDTO> SmartCVGetByCompany(string company, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "/company/{company}/count")]
        [Description("Gets number of records for SmartCVGetByCompany function.")]
        int SmartCVCountGetByCompany(string company);

        /// <summary>
        /// POST is used so that whereClause, which is absent from the template, travels in the
        /// request body rather than in the URL, while sort and paging stay in the query. This
        /// contract passes the expression on as a plain string with no checking.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/where?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets SmartCV's by custom filtering expression.")]
        List<CandidateDTO> SmartCVSearch(string whereClause, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// This is the count counterpart of SmartCVSearch. Its total matches the search pages only
        /// when it gets the same whereClause body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/where/count")]
        [Description("Gets number of records for SmartCVSearch function.")]
        int SmartCVCountSearch(string whereClause);

        /// <summary>
        /// The literal FillPercentage segment keeps this two-segment route apart from the
        /// one-segment {id} routes. The candidate id arrives as a string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "/FillPercentage/{id}")]
        [Description("Gets fill percentage of SmartCV candidate resume.")]
        int SmartCVCalculateFillPercentage(string id);

        /// <summary>
        /// The file comes from the body and the language from the path. Unlike SmartCVCreate, this
        /// returns a CandidateDTO rather than an int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "/ParsedFromFile/{language}")]
        [Description("Tries to parse file and fill appropriate fiels in CandidateDTO. Currenty, available languages: US, DE.")]
        CandidateDTO SmartCVParseFromFile(DocumentDTO file, string language);

#region SmartCV Education Service

        /// <summary>
        /// Each child group starts with a literal segment such as Education. Because a literal wins
        /// over a variable, a GET to /Education goes to the education list and not to
        /// SmartCVGetById.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Education")]
        [Description("Creates new SmartCV's education in the system.")]
        int SmartCVEducationCreate(CandidateEducationDTO education);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Education/{id}")]
        [Description("Updates SmartCV's education in the system.")]
        void SmartCVEducationUpdate(string id, CandidateEducationDTO education);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Education/{id}")]
        [Description("Deletes SmartCV's education from the system.")]
        void SmartCVEducationDelete(string id);

        /// <summary>
        /// candidateId is an int here because it is a query value, unlike the string path ids. If
        /// the client omits it, it binds as 0.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Education?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all education entities for given SmartCV with paging and sorting functionality.")]
        List<CandidateEducationDTO> SmartCVEducationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// This counts the same candidate's education rows that SmartCVEducationGetAll pages
        /// through, so both must be given the same candidateId.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Education/count?candidateId={candidateId}")]
        [Description("Gets number of records for SmartCVEducationGetAll function.")]
        int SmartCVEducationCountGetAll(int candidateId);

        /// <summary>
        /// Education/count and Education/{id} have the same shape. The literal count segment is
        /// matched first, so an id of count never reaches this method.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Education/{id}")]
        [Description("Gets education by id.")]
        CandidateEducationDTO SmartCVEducationGetById(string id);

#endregion

#region SmartCV Photo Service

        /// <summary>
        /// Photo routes are keyed by candidateId rather than by an id of their own, so they address
        /// one photo per candidate. For the same reason, create returns nothing.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Photo")]
        [Description("Creates new SmartCV's photo in the system.")]
        void SmartCVPhotoCreate(CandidatePhotoDTO photo);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Photo/{candidateId}")]
        [Description("Updates SmartCV's photo in the system.")]
        void SmartCVPhotoUpdate(string candidateId, CandidatePhotoDTO photo);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Photo/{candidateId}")]
        [Description("Deletes SmartCV's photo from the system.")]
        void SmartCVPhotoDelete(string candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Photo/{candidateId}")]
        [Description("Gets photo entity for given SmartCV.")]
        CandidatePhotoDTO SmartCVPhotoGet(string candidateId);
#endregion

#region SmartCV Experience Service

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Experience")]
        [Description("Creates new SmartCV's experience in the system.")]
        int SmartCVExperienceCreate(CandidateExperienceDTO experience);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Experience/{id}")]
        [Description("Updates SmartCV's experience in the system.")]
        void SmartCVExperienceUpdate(string id, CandidateExperienceDTO experience);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Experience/{id}")]
        [Description("Deletes SmartCV's experience from the system.")]
        void SmartCVExperienceDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Experience?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all experience entities for given SmartCV with paging and sorting functionality.")]
        List<CandidateExperienceDTO> SmartCVExperienceGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Experience/count?candidateId={candidateId}")]
        [Description("Gets number of records for SmartCVExperienceGetAll function.")]
        int SmartCVExperienceCountGetAll(int candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Experience/{id}")]
        [Description("Gets experience by id.")]
        CandidateExperienceDTO SmartCVExperienceGetById(string id);

#endregion

#region SmartCV Reference Service

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Reference")]
        [Description("Creates new SmartCV's reference in the system.")]
        int SmartCVReferenceCreate(CandidateReferenceDTO reference);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Reference/{id}")]
        [Description("Updates SmartCV's reference in the system.")]
        void SmartCVReferenceUpdate(string id, CandidateReferenceDTO reference);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Reference/{id}")]
        [Description("Deletes SmartCV's reference from the system.")]
        void SmartCVReferenceDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Reference?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all reference entities for given SmartCV with paging and sorting functionality.")]
        List<CandidateReferenceDTO> SmartCVReferenceGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Reference/count?candidateId={candidateId}")]
        [Description("Gets number of records for SmartCVReferenceGetAll function.")]
        int SmartCVReferenceCountGetAll(int candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Reference/{id}")]
        [Description("Gets reference by id.")]
        CandidateReferenceDTO SmartCVReferenceGetById(string id);

#endregion

#region SmartCV Imported Resume Service

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ImportedResume")]
        [Description("Creates new SmartCV's imported resume in the system.")]
        void SmartCVImportedResumeCreate(CandidateImportedResumeDTO resume);

        /// <summary>
        /// The DocumentDTO is read from the body. The returned int is not the candidate id that the
        /// other ImportedResume routes expect. POST to ImportedResume/FromFile and POST to
        /// ImportedResume differ by one segment, so they do not collide.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ImportedResume/FromFile")]
        [Description("Extracts data from file and then created imported resume (the files is saved too). It returns document id, NOT imported resume.")]
        int SmartCVImportedResumeImport(DocumentDTO resume);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "ImportedResume/{candidateId}")]
        [Description("Updates SmartCV's imported resume in the system.")]
        void SmartCVImportedResumeUpdate(string candidateId, CandidateImportedResumeDTO resume);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "ImportedResume/{candidateId}")]
        [Description("Deletes SmartCV's imported resume from the system.")]
        void SmartCVImportedResumeDelete(string candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "ImportedResume/{candidateId}")]
        [Description("Gets imported resume entity for given SmartCV.")]
        CandidateImportedResumeDTO SmartCVImportedResumeGet(string candidateId);

#endregion

#region SmartCV Certificate Service

        /// <summary>
        /// Certificate, Association and Publication repeat the Education layout: POST to create,
        /// PUT, DELETE and GET on {id}, and a candidateId-filtered paged list with its count.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Certificate")]
        [Description("Creates new smartCV's certificate in the system.")]
        int SmartCVCertificateCreate(CandidateCertificateDTO certificate);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Certificate/{id}")]
        [Description("Updates smartCV's certificate in the system.")]
        void SmartCVCertificateUpdate(string id, CandidateCertificateDTO certificate);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Certificate/{id}")]
        [Description("Deletes smartCV's certificate from the system.")]
        void SmartCVCertificateDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Certificate?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all certificate entities for given smartCV with paging and sorting functionality.")]
        List<CandidateCertificateDTO> SmartCVCertificateGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Certificate/count?candidateId={candidateId}")]
        [Description("Gets number of records for SmartCVCertificateGetAll function.")]
        int SmartCVCertificateCountGetAll(int candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Certificate/{id}")]
        [Description("Gets certificate by id.")]
        CandidateCertificateDTO SmartCVCertificateGetById(string id);

#endregion

#region SmartCV Association Service

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Association")]
        [Description("Creates new candidate's association in the system.")]
        int CandidateAssociationCreate(CandidateAssociationDTO association);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Association/{id}")]
        [Description("Updates candidate's association in the system.")]
        void CandidateAssociationUpdate(string id, CandidateAssociationDTO association);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Association/{id}")]
        [Description("Deletes candidate's association from the system.")]
        void CandidateAssociationDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Association?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all association entities for given candidate with paging and sorting functionality.")]
        List<CandidateAssociationDTO> CandidateAssociationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Association/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidateAssociationGetAll function.")]
        int CandidateAssociationCountGetAll(int candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Association/{id}")]
        [Description("Gets association by id.")]
        CandidateAssociationDTO CandidateAssociationGetById(string id);

        #endregion

        #region SmartCV Publication Service

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "Publication")]
        [Description("Creates new candidate's publication in the system.")]
        int CandidatePublicationCreate(CandidatePublicationDTO publication);

        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "Publication/{id}")]
        [Description("Updates candidate's publication in the system.")]
        void CandidatePublicationUpdate(string id, CandidatePublicationDTO publication);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "Publication/{id}")]
        [Description("Deletes candidate's publication from the system.")]
        void CandidatePublicationDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "Publication?candidateId={candidateId}&sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets all publication entities for given candidate with paging and sorting functionality.")]
        List<CandidatePublicationDTO> CandidatePublicationGetAll(int candidateId, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "Publication/count?candidateId={candidateId}")]
        [Description("Gets number of records for CandidatePublicationGetAll function.")]
        int CandidatePublicationCountGetAll(int candidateId);

        [OperationContract]
        [WebGet(UriTemplate = "Publication/{id}")]
        [Description("Gets publication by id.")]
        CandidatePublicationDTO CandidatePublicationGetById(string id);

#endregion
    }
}
