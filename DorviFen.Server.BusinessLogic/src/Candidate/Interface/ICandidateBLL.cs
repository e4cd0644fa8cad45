/*
 * Declares the candidate operations: CRUD on the extended candidate record, paged lookups by name,
 * partner and company, where-clause searches, a fill percentage, and building a candidate from an
 * uploaded document. Create, Update and GetById use CandidateExtendedDTO. The list methods return
 * the lighter CandidateDTO, except ExtendedSearch.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Candidate.Interface;

using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Candidate.Interface
{
    public interface ICandidateBLL
    {
        // --- Candidate CRUD ---

        int       Create(CandidateExtendedDTO candidate);
        /// <summary>
        /// Takes the extended DTO, the same type that Create accepts and GetById returns.
        /// </summary>
        void      Update(CandidateExtendedDTO candidate);
        void      Delete(int candidateId);

        List<CandidateDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int               CountGetAll();

        CandidateExtendedDTO GetById(int candidateId);
        /// <summary>
        /// Pairs with CountGetByName, which takes the same first and last name without the sort and
        /// paging arguments.
        /// </summary>
        List<CandidateDTO> GetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize);
        int               CountGetByName(string firstName, string lastName);
        List<CandidateDTO> GetByPartner(string partner, string sortField, int pageNumber, int pageSize);
        int               CountGetByPartner(string partner);
        List<CandidateDTO> GetByCompany(string company, string sortField, int pageNumber, int pageSize);
        int               CountGetByCompany(string company);


        // --- Candidate Search

        List<CandidateDTO>        Search(string whereClause, string sortField, int pageNumber, int pageSize);
        /// <summary>
        /// No separate count is declared for the extended form; CountSearch takes the same where
        /// clause.
        /// </summary>
        List<CandidateExtendedDTO> ExtendedSearch(string whereClause, string sortField, int pageNumber, int pageSize);
        int                       CountSearch(string whereClause);
        /// <summary>
        /// Search working only with String fields. Included fields are LastName, FirstName and OtherName. Returns only partner ids.
        /// </summary>
        List<MiniDTO<int>>        MiniSearch(string whereClause, string fields, string separator, string sortField);


        // --- Miscellaneous

        /// <summary>
        /// Calculates candidate fill percentage.
        /// </summary>
        int        CalculateFillPercentage(int candidateId);
        /// <summary>
        /// The parser path, document extractor path and temp directory come from the caller,
        /// together with a language for the parse. The result is a plain CandidateDTO, not the
        /// extended one.
        /// </summary>
        CandidateDTO ParseFromFile(DocumentDTO file, string language, string parserPath, string docExtractorPath, string tempPath);
    }
}
