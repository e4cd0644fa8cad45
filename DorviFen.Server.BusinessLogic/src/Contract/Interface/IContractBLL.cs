/*
 * Declares contract operations: CRUD by contract id, paged listing and where-clause search with
 * counts, lookup by project assignment, and a mini search.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

using DorviFen.Server.BusinessLogic.Contract.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Contract.Interface;
using DorviFen.Common.DTO.Contract;

using DorviFen.Common.DTO.Universal;

namespace DorviFen.Server.BusinessLogic.Contract.Interface
{
    public interface IContractBLL
    {
        int       Create(ContractDTO contract);
        void      Update(ContractDTO contract);
        void      Delete(int contractId);

        List<ContractDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int                              CountGetAll();
        ContractDTO                      GetById(int contractId);

        /// <summary>
        /// Where-clause search. CountSearch takes the same clause without sort or paging.
        /// </summary>
        List<ContractDTO>                     Search(string whereClause, string sortField, int pageNumber, int pageSize);
        int                              CountSearch(string whereClause);
        /// <summary>
        /// Contracts are found through a candidate-to-project assignment id, the id used by
        /// ICandidateAssignedToProjectBLL. The count takes that id alone.
        /// </summary>
        List<ContractDTO>                     GetByCandidateAssignedToProject(int candidateAssignedToProjectId, string sortField, int pageNumber, int pageSize);
        int                              CountGetByCandidateAssignedToProject(int candidateAssignedToProjectId);

        /// <summary>
        /// Search working only with String fields. Included fields are FirstName, LastName and OtherName. Returns only partner id.
        /// </summary>
        List<MiniDTO<int>>               MiniSearch(string whereClause, string fields, string separator, string sortField);
    }
}
