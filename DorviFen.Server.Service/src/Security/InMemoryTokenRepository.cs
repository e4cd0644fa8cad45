using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.Service.Security.Interface;
using System.Web;

namespace DorviFen.Server.Service.Security
{
    public class InMemoryTokenRepository: ITokenRepository
    {
        // Works out whether a token is valid or not, based on whether it is in the collection or not
        internal bool ValidateToken(GarvoVexecurityToken token)
        {
            return this[token.Id] != null;
        }

        private string GetCacheKey(Guid id)
        {
            return id.ToString();
        }        
        // Find a token by its id
        public GarvoVexecurityToken this[Guid id]
        {
            get
            {
                string key = GetCacheKey(id);
                GarvoVexecurityToken token = (GarvoVexecurityToken)HttpContext.Current.Cache[key];

                return token;
            }
            set
            {
                string key = GetCacheKey(id);
                HttpContext.Current.Cache[key] = value;
            }
        }

        // Add a new token to the collection
        public void Add(GarvoVexecurityToken token)
        {
            string key = GetCacheKey(token.Id);

            int tokenValidationPeriod = TokenService.GetTokenValidPeriod();

            HttpContext.Current.Cache.Add(
                key,
                token,
                null,
                DateTime.MaxValue,
                TimeSpan.FromSeconds(tokenValidationPeriod),
                System.Web.Caching.CacheItemPriority.Normal, null);
        }

        // Remove the token with the specified id from the collection
        public void Remove(Guid id)
        {
            string key = GetCacheKey(id);
            HttpContext.Current.Cache.Remove(key);
        }
    }
}
