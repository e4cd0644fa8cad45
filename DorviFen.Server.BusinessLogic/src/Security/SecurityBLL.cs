using System;
using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Extensions;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.BusinessLogic.Security.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Security
{
    /// <summary>
    /// Builds user principals from the editor table (SYSBEARB) and checks functional rights for
    /// each module.
    /// </summary>
    public class SecurityBLL : BLLBase, ISecurityBLL
    {
        #region Fields

        /// <summary>
        /// Error code for wrong credentials or an inactive user
        /// </summary>
        private const int WrongCredentials = 3006;

        /// <summary>
        /// Mapping from modules to rights table
        /// </summary>
        private static readonly Dictionary<string, string> ModuleToRightsTable = new Dictionary<string, string>
            {
                { DorviFenModule.Application.ToString(), "BEWERBUNGEN" },
                { DorviFenModule.Candidate.ToString(), "MITARBEITER" },
                { DorviFenModule.Client.ToString(), "KUNDEN" },
                { DorviFenModule.Position.ToString(), "ANFRAGEN" },
                { DorviFenModule.Contract.ToString(), "PROJEKTE" },
                { DorviFenModule.SmartCV.ToString(), "SMARTCV" }
            };

        /// <summary>
        /// Mapping from the module flags of the editor table to the roles
        /// </summary>
        private static readonly Dictionary<string, string> ColumnToRole = new Dictionary<string, string>
            {
                { "R_ADMIN", Roles.Administrators },
                { "R_AUFGABEN", Roles.Tasks },
                { "R_MITARBEITER", Roles.Employees },
                { "R_KUNDEN", Roles.Customers },
                { "R_ANFRAGEN", Roles.Requests },
                { "R_OFFERTEN", Roles.Offers },
                { "R_PROJEKTE", Roles.Projects },
                { "R_DOKUMENTE", Roles.Documets },
                { "R_BEWERBUNGEN", Roles.Applications },
                { "R_NEWSLETTER", Roles.Newsletters },
                { "R_ARCHIVE", Roles.Archives }
            };

        #endregion

        #region Private methods

        /// <summary>
        /// Reads a flag column of the editor table
        /// </summary>
        private static bool IsSet(IDataReader reader, string column)
        {
            object value = reader[column];
            return !(value is DBNull) && Convert.ToBoolean(value);
        }

        /// <summary>
        /// Maps a module to its rights table
        /// </summary>
        private static string MapModuleToRightsTable(DorviFenModule module)
        {
            if (!ModuleToRightsTable.ContainsKey(module.ToString()))
            {
                throw new DorviFenAPINotSupportedException(5001,
                    string.Format(Messages.ModuleNotSupportedMessageFormat, module.ToString(), "Security"));
            }

            return ModuleToRightsTable[module.ToString()];
        }

        #endregion

        #region ISecurityBLL

        /// <summary>
        /// Creates the principal of a user whose password matches and who is active
        /// </summary>
        /// <param name="userName">User name</param>
        /// <param name="password">Password</param>
        /// <param name="database">Database name</param>
        /// <returns>The user principal</returns>
        public UserPrincipal CreateUserPrincipal(string userName, string password, string database)
        {
            DatabaseInfo databaseInfo = new DatabaseInfo(database);

            IEditorDAO dao = new EditorDAO(databaseInfo.ToString());
            using (IDataReader reader = dao.GetByName(userName))
            {
                if (!reader.Read()
                    || !SecurityHelper.MD5Encode(password).Equals(reader["PASSWORT"] as string, StringComparison.Ordinal)
                    || !IsSet(reader, "R_ACTIVE"))
                {
                    throw new DorviFenAPISecurityException(WrongCredentials, string.Format(Messages.UnauthorizedAccessMessage, userName));
                }

                List<string> roles = new List<string>();
                foreach (KeyValuePair<string, string> mapping in ColumnToRole)
                {
                    if (IsSet(reader, mapping.Key))
                    {
                        roles.Add(mapping.Value);
                    }
                }

                UserContext userContext = new UserContext((string)reader["BEARBEITER"], databaseInfo, true);
                return new UserPrincipal(userContext, roles.ToArray());
            }
        }

        /// <summary>
        /// Creates the principal of an anonymous user, without database and roles
        /// </summary>
        /// <returns>The user principal</returns>
        public UserPrincipal CreateAnonymousUserPrincipal()
        {
            UserContext userContext = new UserContext(string.Empty, new DatabaseInfo(string.Empty), false);
            return new UserPrincipal(userContext, new string[0]);
        }

        /// <summary>
        /// Checks a functional right of the current user
        /// </summary>
        /// <param name="module">The module</param>
        /// <param name="right">The right</param>
        /// <returns>True when granted</returns>
        public bool CheckFunctionalRight(DorviFenModule module, FunctionalRightsEnum right)
        {
            return CheckFunctionalRight(module, CurrentUserIdentity.Name, right);
        }

        /// <summary>
        /// Checks a functional right of the named user
        /// </summary>
        /// <param name="module">The module</param>
        /// <param name="user">The user name</param>
        /// <param name="right">The right</param>
        /// <returns>True when granted</returns>
        public bool CheckFunctionalRight(DorviFenModule module, string user, FunctionalRightsEnum right)
        {
            IFunctionalRights functionalRights = new FunctionalRights(CurrentUserIdentity.DatabaseInformation.ToString());
            return Convert.ToInt32(functionalRights.CheckRight(user, MapModuleToRightsTable(module), right.ToDescription())) == 1;
        }

        #endregion
    }
}
