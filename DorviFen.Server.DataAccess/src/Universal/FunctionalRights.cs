/*
 * Asks the database about a user's rights on a table by passing user, table and rights to
 * REST_uspUniversalFunctionalRights, returning its single result value untyped for the caller to
 * interpret.
 */
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    public class FunctionalRights: DAOBase, IFunctionalRights
    {
        private string m_connectionString;

        public FunctionalRights(string connectionString)
        {
            m_connectionString = connectionString;
        }

        public object CheckRight(string user, string table, string rights)
        {
            return DAOBase.DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalFunctionalRights", user, table, rights);
        }


    }
}
