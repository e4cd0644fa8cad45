/*
 * Indexer, Add and Remove provide keyed storage of tokens by their Guid id.
 */
using System;

namespace DorviFen.Server.Service.Security.Interface
{
    public interface ITokenRepository
    {
        GarvoVexecurityToken this[Guid id] { get; set; }
        void Add(GarvoVexecurityToken token);
        void Remove(Guid id);
    }

}
