using System;
using MySqlConnector;

namespace DorviFen.Tests
{
    /// <summary>
    /// Unique name tags, and rows that no operation of the API makes (system users, user-defined tabs and fields), written with the
    /// application's own database login; values as parameters @p0, @p1, ...
    /// </summary>
    public static class TestData
    {
        private const string ConnectionString = "Server=127.0.0.1;Port=3306;Database=dbo;User ID=dorvifen;Password=dorvifen;NoBackslashEscapes=true";

        /// <summary>
        /// A tag that makes the names of a test's records its own.
        /// </summary>
        public static string Unique()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// Runs the statement and answers the new auto-increment key (0 when none).
        /// </summary>
        public static int Execute(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(ConnectionString))
            using (var command = new MySqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                connection.Open();
                command.ExecuteNonQuery();
                return (int)command.LastInsertedId;
            }
        }

        /// <summary>
        /// A new active user (password = name in lower case) of the test app with every right of one rights
        /// table (e.g. PROJEKTE) and the given data restrictions on records of other owners (e.g. "View,Modify").
        /// </summary>
        public static string RestrictedUser(string rightsTable, string restrictions)
        {
            string name = Unique().ToUpperInvariant();
            Execute("INSERT INTO SYSBEARB (BEARBEITER, PASSWORT, R_ACTIVE, R_ADMIN, R_" + rightsTable + ", RI_" + rightsTable + ", RST_" + rightsTable + ") " +
                    "VALUES (@p0, UPPER(MD5(LOWER(@p0))), 1, 0, 1, @p1, @p2)",
                    name, "Create,Modify,Change,Update,Delete,Manage,READ,ReadAll,ReadSingle", restrictions);
            Execute("INSERT INTO APPSUSER (APPS_ID, APPS_USER) VALUES (1, @p0)", name);
            return name;
        }
    }
}
