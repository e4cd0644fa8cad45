/*
 * Declares system list lookups filtered by a country string: all lists, or those for a string id,
 * also returned as a list.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface ISysListsBLL
    {
        List<SysListsDTO> GetAll(string country);
        List<SysListsDTO> GetById(string id, string country);
    }
}
