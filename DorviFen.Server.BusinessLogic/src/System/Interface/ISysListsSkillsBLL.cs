/*
 * Declares skill list lookups filtered by a country string: all entries, or those for an id or a
 * name, each returned as a list. GetByName takes country first, unlike GetById.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    public interface ISysListsSkillsBLL
    {
        List<SysListsSkillsDTO> GetAll(string country);
        List<SysListsSkillsDTO> GetById(string id, string country);
        List<SysListsSkillsDTO> GetByName(string country, string name);
    }
}
