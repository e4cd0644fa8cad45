/*
 * Reads every partner group joined with its client links, returning one row per link with the
 * group columns plus the linked client NR, so a group appears once for each linked client.
 */
using System.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Client.Interface;

namespace DorviFen.Server.DataAccess.Client
{
    /// <summary>
    /// Class PartnerGroupDAO.
    /// </summary>
    public class PartnerGroupDAO : DAOBase, IPartnerGroupDAO
    {
        #region Private Variables

        private string m_connectionString;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PartnerGroupDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public PartnerGroupDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Read all.
        /// </summary>
        /// <returns>Return all Partner Groups</returns>
        public IDataReader GetAllWithClientIds()
        {
            string fields = "pGrp.*, link.NR";
            string tables = "KDPARTNERGROUPS pGrp INNER JOIN KDPARTNERGRPLINKS link ON pGrp.LNR = link.LNR";
            string primaryKey = "LNR";
            string sortColumn = string.Empty;
            string groupBy = string.Empty;
            int productionMode = 0;

            // Page 1 with size int.MaxValue returns all rows in one page; going by the argument
            // order of the other calls to this procedure, LNR sits in the sort position and the
            // empty string in the filter position, so no rows are filtered out.
            return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet", tables, primaryKey, 1, int.MaxValue,
                fields, sortColumn, groupBy, null, null, productionMode);
        }

        #endregion
    }
}
