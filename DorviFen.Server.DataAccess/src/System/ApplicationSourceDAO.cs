/*
 * Looks up an application source value by calling the SQL scalar function
 * dbo.getPositionCandidateSource with one id and three text values. It builds its own
 * parameterized command and passes it to the shared connection helper, which returns the single
 * value the SELECT yields.
 */
using System.Data.SqlClient;
using DorviFen.Server.DataAccess.Base;
using DorviFen.Server.DataAccess.System.Interface;

namespace DorviFen.Server.DataAccess.System
{
    public class ApplicationSourceDAO : DAOBase, IApplicationSourceDAO
    {
        private string m_connectionString;
        private static readonly string ApplicationSourceGetFunction = "dbo.getPositionCandidateSource";

        public ApplicationSourceDAO(string connectionString)
        {
            m_connectionString = connectionString;
        }


        public object GetById(int positionAssignedCandidateId, string byEmail, string byMail, string consultant)
        {
            var command = new SqlCommand();
            command.CommandText = string.Format("SELECT {0}(@positionAssignedCandidateId, @byEmail, @byMail, @consultant)", 
                ApplicationSourceGetFunction);
            command.Parameters.AddWithValue("@positionAssignedCandidateId", positionAssignedCandidateId);
            // Null strings become empty strings so every parameter carries a value; a SqlClient
            // parameter whose value is null is not sent at all.
            command.Parameters.AddWithValue("@byEmail", byEmail ?? string.Empty);
            command.Parameters.AddWithValue("@byMail", byMail ?? string.Empty);
            command.Parameters.AddWithValue("@consultant", consultant ?? string.Empty);

            return DatabaseCustomConnection(m_connectionString).ExecuteScalar(command);
        }
    }
}
