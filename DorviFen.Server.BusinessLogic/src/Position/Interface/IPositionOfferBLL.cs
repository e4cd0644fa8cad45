/*
 * Declares position offer operations on PositionOfferDTO, matching the lightweight interface of
 * the same name: create, update, delete, lookup by id, and paged lists per position or per client.
 * Each list has a Count method taking the same id.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionOfferBLL
    {
        int Create(PositionOfferDTO positionOffer);
        void Update(PositionOfferDTO positionOffer);
        void Delete(int positionOfferId);
        List<PositionOfferDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionOfferDTO GetById(int positionOfferId);
        List<PositionOfferDTO> GetByClient(int clientId, string sortField, int pageNumber, int pageSize);
        int CountGetByClient(int clientId);
    }
}
