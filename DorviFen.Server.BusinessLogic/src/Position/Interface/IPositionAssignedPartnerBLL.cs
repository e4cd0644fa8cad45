/*
 * Declares operations on partners assigned to positions using PositionAssignedPartnerDTO, keyed by
 * two ints so Create returns nothing. Compared with the lightweight interface of the same name, it
 * adds CountGetByClient, a count with no matching list method.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionAssignedPartnerBLL
    {
        void Create(PositionAssignedPartnerDTO positionAssignedPartner);
        void Update(PositionAssignedPartnerDTO positionAssignedPartner);
        void Delete(int partnerId, int clientId);
        List<PositionAssignedPartnerDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionAssignedPartnerDTO GetById(int positionId, int clientId);
        int CountGetByClient(int clientId);
    }
}
