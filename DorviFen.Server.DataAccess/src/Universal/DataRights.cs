/*
 * Runs record-ownership checks and lookups for six logical table names, such as "KUNDEN" or
 * "PROJEKTE". Both methods turn the caller's table name into a database table through static
 * dictionaries, then call a stored procedure on the connection string given at construction.
 * CheckRight hands user, table and id to a rights procedure and returns its scalar. GetUserbyId
 * picks the user and number columns for the table, then asks the generic paging procedure for that
 * one column of the matching row. A table name missing from the dictionaries throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.DataAccess.Universal
{
    /// <summary>
    /// Implementation for DataRights.
    /// </summary>
    public class DataRights : DAOBase, IDataRights
    {
        #region Private Fields

        /// <summary>
        /// The connection string.
        /// </summary>
        private string m_connectionString;

        /// <summary>
        /// Database table names.
        /// </summary>
        private static readonly Dictionary<string, string> TableToDBTable = new Dictionary<string, string>()
        {
            { "SMARTCV", "SCV_MA" },
            { "MITARBEITER", "MA" },
            { "KUNDEN", "KD" },
            { "BEWERBUNGEN", "AP" },
            { "ANFRAGEN", "AF" },
            { "PROJEKTE", "PRVT" }
        };

        /// <summary>
        /// Database table primary keys.
        /// </summary>
        private static readonly Dictionary<string, string> TableToDBPK = new Dictionary<string, string>()
        {
            { "SMARTCV", "NR" },
            { "MITARBEITER", "NR" },
            { "KUNDEN", "NR" },
            { "BEWERBUNGEN", "APNO" },
            { "ANFRAGEN", "NR" },
            { "PROJEKTE", "PRVTNR" }
        };

        /// <summary>
        /// Columns read by GetUserbyId; every call overwrites both, so these starting values matter
        /// only before the first call.
        /// </summary>
        private string UserColumn = "BEARBEITER";
        private string NumberColumn = "NR";

        #endregion

        public DataRights(string connectionString)
        {
            m_connectionString = connectionString;
        }

        /// <summary>
        /// Checks the for user rights.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="table">The table.</param>
        /// <param name="usertochange">The usertochange.</param>
        /// <param name="id">The id.</param>
        /// <returns>
        /// The count.
        /// </returns>
        public object CheckRight(string user, string table, string usertochange, int id)
        {
            var database = DatabaseCustomConnection(m_connectionString);
            var storedProcedureName = "REST_uspUniversalDataRights";
            // Both dictionary lookups throw KeyNotFoundException for an unknown table; "SMARTCV",
            // for example, sends SCV_MA and key NR.
            object[] paramObject = new object[] { user, table, TableToDBTable[table], TableToDBPK[table], usertochange, id };

            return database.ExecuteScalar(storedProcedureName, paramObject);
        }

        /// <summary>
        /// Gets the user by id.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="id">The identifier.</param>
        /// <returns>Returns the BEARBEITER ID.</returns>
        public object GetUserbyId(string table, int id)
        {
            // "PROJEKTE" selects VTPROVEMPFAENGER and PRVTNR; any other name, such as "KUNDEN",
            // falls back to BEARBEITER and NR.
            if (table == "BEWERBUNGEN")
            {
                UserColumn = "APUSER";
                NumberColumn = "APNO";
            }
            else if (table == "PROJEKTE")
            {
                UserColumn = "VTPROVEMPFAENGER";
                NumberColumn = "PRVTNR";
            }
            else
            {
                UserColumn = "BEARBEITER";
                NumberColumn = "NR";
            }

            var database = DatabaseCustomConnection(m_connectionString);
            var storedProcedureName = "REST_uspUniversalPagingGet";
            // Arguments follow the paging call order: table, key column, empty sort, page 1 of
            // size 10, UserColumn as the only field, a filter such as "APNO = 42", empty group, no
            // user or module, and query 0.
            object[] paramObject = new object[]
            {
                TableToDBTable[table],
                NumberColumn,
                string.Empty,
                1,
                10,
                UserColumn,
                string.Format("{0} = {1}", NumberColumn, id),
                string.Empty,
                null,
                null,
                0
            };

            // ExecuteScalar keeps only the first column of the first row, so this yields the user
            // column for the id, or null when no row matches.
            return database.ExecuteScalar(storedProcedureName, paramObject);
        }

    }
}
