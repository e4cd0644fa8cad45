/*
 * Declares operations on position views records: create, update, delete, lookup by id, and a paged
 * list of one position's records with its count.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.Position;

namespace DorviFen.Server.BusinessLogic.Position.Interface
{
    public interface IPositionViewsBLL
    {
        int Create(PositionViewsDTO positionViews);
        void Update(PositionViewsDTO positionViews);
        void Delete(int positionViewsId);
        List<PositionViewsDTO> GetAll(int positionId, string sortField, int pageNumber, int pageSize);
        int CountGetAll(int positionId);
        PositionViewsDTO GetById(int positionViewsId);
    }
}
