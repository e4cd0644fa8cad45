/*
 * Declares lightweight operations on partners assigned to a position. Records are addressed by a
 * pair of ints, so Create returns nothing and Delete and GetById each take two keys. GetAll pages
 * the partners of one position.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
	public interface IPositionAssignedPartnerBLL
    {
        void Create(PositionAssignedPartnerLDTO positionAssignedPartner);
        void Update(PositionAssignedPartnerLDTO positionAssignedPartner);
        void Delete(int partnerId, int clientId);
		List<PositionAssignedPartnerLDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionAssignedPartnerLDTO GetById(int positionId, int clientId);
    }
}
