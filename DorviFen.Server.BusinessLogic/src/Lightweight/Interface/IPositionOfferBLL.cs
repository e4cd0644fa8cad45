/*
 * Declares lightweight operations on position offers: create, update, delete, lookup by id, and
 * paged lists of the offers of one position or one client. Each list is paired with a Count method
 * taking the same id.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Lightweight;

namespace DorviFen.Server.BusinessLogic.Lightweight.Interface
{
    public interface IPositionOfferBLL
    {
        int Create(PositionOfferLDTO positionOffer);
        void Update(PositionOfferLDTO positionOffer);
        void Delete(int positionOfferId);
        List<PositionOfferLDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionOfferLDTO GetById(int positionOfferId);
        List<PositionOfferLDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize);
        int CountGetByClient(int clientId);
    }
}
