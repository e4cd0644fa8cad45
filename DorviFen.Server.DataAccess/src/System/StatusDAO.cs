using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DorviFen.Common.DTO.Enums;

using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    /// <summary>
    /// Implementation for DAO Status.
    /// </summary>
    public class StatusDAO : DAOBase, IStatusDAO
    {
        #region Private Members

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// The tables.
        /// </summary>
        private static readonly string Tables = "dbo.SYSSTATUSDEF";

        /// <summary>
        /// The fields.
        /// </summary>
        private static readonly string Fields = "*";

        /// <summary>
        /// The group.
        /// </summary>
        private static readonly string Group = string.Empty;

        #endregion

        #region .ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusDAO"/> class.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        public StatusDAO(string connectionString)
        {
            // The connection string is kept as given and used for every call.
            m_connectionString = connectionString;
        }

        #endregion

        #region IStatusDAO Members

        /// <summary>
        /// Gets all listentries.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <returns>
        /// The listentries.
        /// </returns>
        public IDataReader GetByModule(DorviFenModule module)
        {
            // The module is cast to byte, so its numeric value goes into the filter; e.g. a module
            // with value 3 gives "MODUL = 3". Module values must fit in a byte.
            string whereCondition = string.Format("MODUL = {0}", (byte)module);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCompositePKGet");

            // With page 1 and size byte.MaxValue (255), at most 255 entries per module are
            // returned, sorted on "ID".
            object[] paramObject = new object[] { Tables, "ID", 1, byte.MaxValue, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets listentry with the specified id.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="module">The module.</param>
        /// <returns>
        /// The listentry.
        /// </returns>
        public IDataReader GetByModuleAndId(byte id, DorviFenModule module)
        {
            // id is a byte, so this filter only ever holds values from 0 to 255, matching the page
            // size used in GetByModule.
            string whereCondition = string.Format("MODUL = {0} AND ID = {1}", (byte)module, id);
            int query = 0;
            var database = DatabaseCustomConnection(m_connectionString);

            var storedProcedureName = string.Format("REST_uspUniversalPagingCompositePKGet");

            object[] paramObject = new object[] { Tables, "ID", 1, byte.MaxValue, Fields, whereCondition, Group, (object)null, (object)null, query };

            return database.ExecuteReader(storedProcedureName, paramObject);
        }
        #endregion
    }
}
