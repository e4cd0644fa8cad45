using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Security.Permissions;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.DataAccess.System;
using System.Data;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.System
{
    /// <summary>
    /// Responsible for managing SmartCV users.
    /// </summary>
    public class SmartCVUserBLL : BLLBase, ISmartCVUserBLL
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartCVUserBLL"/> class.
        /// </summary>
        public SmartCVUserBLL()
        {
            this.m_mapDictionaries = new List<Dictionary<string, string>>();
            this.m_mapDictionaries.Add(SmartCVUserBLL.PropertyToColumnBaseMapping);
            this.m_mapDictionaries.Add(SmartCVUserBLL.PropertyToColumnMapping);
            this.m_tableMappingDictionary = SmartCVUserBLL.DTOToTableMapping;
        }

        /// <summary>
        /// The property to column base mapping
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping =
            new Dictionary<string, string>() 
            { 
                { "Id", "NR" }
            };

        /// <summary>
        /// The property to column mapping
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping =
            new Dictionary<string, string>()
            { 
                { "Email", "EMAIL" }, 
                { "Password", "PASS" }, 
                { "CandidateId", "MANR" }, 
                { "SmartCVCandidateId", "SCV_MANR" }, 
                { "LastLogin", "LAST_LOGIN" }, 
                { "SecurityQuestion", "SEC_QUESTION" }, 
                { "SecurityAnswer", "SEC_ANSWER" }, 
                { "Salutation", "ANREDE" }, 
                { "Lastname", "NACHNAME" }, 
                { "Firstname", "VORNAME" }, 
                { "SpaceUsed", "SPACE_USED" }, 
                { "CountryCode", "LZ" }, 
                { "FillPercent", "FILLPERCENT" }, 
                { "ResetToken", "RESET_TOKEN" }
            };

        /// <summary>
        /// The dto to table mapping.
        /// </summary>
        public static readonly Dictionary<string, string> DTOToTableMapping =
            new Dictionary<string, string>()
            {
                { "SmartCVUserDTO", "SMARTCVUSERS" }
            };

        /// <summary>
        /// The converter.
        /// </summary>
        /// <param name="smartCVUser">The SmartCV user.</param>
        /// <returns>List.</returns>
        private List<object> ConvertDTOToCommonRecord(SmartCVUserDTO smartCVUser)
        {
            return new List<object>()
            { 
                smartCVUser.Email,
                smartCVUser.Password,
                smartCVUser.CandidateId,
                smartCVUser.SmartCVCandidateId,
                smartCVUser.LastLogin,
                smartCVUser.SecurityQuestion,
                smartCVUser.SecurityAnswer,
                smartCVUser.Salutation,
                smartCVUser.Lastname,
                smartCVUser.Firstname,
                smartCVUser.SpaceUsed,
                smartCVUser.CountryCode,
                smartCVUser.FillPercent,
                smartCVUser.ResetToken
            };
        }

        /// <summary>
        /// Converts DTO to array for CreateSmartCVUserDTO.
        /// </summary>
        /// <param name="smartCVUser">The SmartCV user.</param>
        /// <returns>The array.</returns>
        private object[] ConvertDTOToCreateRecord(SmartCVUserDTO smartCVUser)
        {
            List<object> objectList = ConvertDTOToCommonRecord(smartCVUser);
            return objectList.ToArray();
        }

        /// <summary>
        /// Converts DTO to array.
        /// </summary>
        /// <param name="smartCVUser">The SmartCV user.</param>
        /// <returns>The array.</returns>
        private object[] ConvertDTOToUpdateRecord(SmartCVUserDTO smartCVUser)
        {
            List<object> objectList = ConvertDTOToCommonRecord(smartCVUser);
            objectList.Insert(0, smartCVUser.Id);
            return objectList.ToArray();
        }

        /// <summary>
        /// Password MD5 hashing.
        /// </summary>
        /// <param name="password">The password.</param>
        /// <returns>The hash.</returns>
        private string HashPassword(string password)
        {
            MD5 md5Hasher = MD5.Create();
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(password));
            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }

        /// <summary>
        /// Clears the security fields like Password, SecurityAnswer and ResetToken for the given SmartCV users.
        /// </summary>
        /// <param name="smartCVUsers">The SmartCV users.</param>
        private void ClearSecurityFields(List<SmartCVUserDTO> smartCVUsers)
        {
            foreach (SmartCVUserDTO smartCVUser in smartCVUsers)
            {
                ClearSecurityFields(smartCVUser);
            }
        }

        /// <summary>
        /// Clears the security fields like Password, SecurityAnswer and ResetToken.
        /// </summary>
        /// <param name="smartCVUser">The SmartCV user.</param>
        private void ClearSecurityFields(SmartCVUserDTO smartCVUser)
        {
            if (smartCVUser != null)
            {
                smartCVUser.Password = string.Empty;
                smartCVUser.SecurityAnswer = string.Empty;
                smartCVUser.ResetToken = string.Empty;
            }
        }

        /// <summary>
        /// Gets the SmartCV user by id.
        /// </summary>
        /// <param name="smartCVUserId">SmartCV user's id.</param>
        /// <param name="clearFields">If true the security files will be cleared.</param>
        /// <returns>SmartCV user.</returns>
        private SmartCVUserDTO GetById(int smartCVUserId, bool clearFields)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = smartCVUserDAO.GetById(smartCVUserId))
            {
                SmartCVUserDTO smartCVUserDTO = this.ReadDTO<SmartCVUserDTO, int>(reader);

                if (clearFields)
                {
                    ClearSecurityFields(smartCVUserDTO);
                }

                return smartCVUserDTO;
            }
        }

        /// <summary>
        /// Gets the SmartCV user by email.
        /// </summary>
        /// <param name="email">SmartCV user's email.</param>
        /// <param name="clearFields">If true the security files will be cleared.</param>
        /// <returns>SmartCV user.</returns>
        private SmartCVUserDTO GetByEmail(string email, bool clearFields)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = smartCVUserDAO.GetByEmail(email))
            {
                SmartCVUserDTO smartCVUserDTO = this.ReadDTO<SmartCVUserDTO, int>(reader);

                if (clearFields)
                {
                    ClearSecurityFields(smartCVUserDTO);
                }

                return smartCVUserDTO;
            }
        }

        /// <summary>
        /// Gets the SmartCV user by candidate id.
        /// </summary>
        /// <param name="candidateId">Candidate's id.</param>
        /// <param name="clearFields">If true the security files will be cleared.</param>
        /// <returns>SmartCV user.</returns>
        private SmartCVUserDTO GetByCandidate(int candidateId, bool clearFields)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = smartCVUserDAO.GetByCandidate(candidateId))
            {
                SmartCVUserDTO smartCVUserDTO = this.ReadDTO<SmartCVUserDTO, int>(reader);

                if (clearFields)
                {
                    ClearSecurityFields(smartCVUserDTO);
                }

                return smartCVUserDTO;
            }
        }

        /// <summary>
        /// Gets the SmartCV user by SmartCV candidate id.
        /// </summary>
        /// <param name="smartCVCandidateId">SmartCV candidate's id.</param>
        /// <param name="clearFields">If true the security files will be cleared.</param>
        /// <returns>SmartCV user.</returns>
        private SmartCVUserDTO GetBySmartCVCandidate(int smartCVCandidateId, bool clearFields)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = smartCVUserDAO.GetBySmartCVCandidate(smartCVCandidateId))
            {
                SmartCVUserDTO smartCVUserDTO = this.ReadDTO<SmartCVUserDTO, int>(reader);

                if (clearFields)
                {
                    ClearSecurityFields(smartCVUserDTO);
                }

                return smartCVUserDTO;
            }
        }

        /// <summary>
        /// Checks if the email exists.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="smartCVUserId">Optional check for ID, when updating.</param>
        /// <returns>True if it exists, false otherwise.</returns>
        private bool CheckIfEmailExists(string email, int? smartCVUserId = null)
        {
            SmartCVUserDTO smartCVUser = GetByEmail(email, true);
            if (smartCVUser == null || !smartCVUser.IsValidId)
            {
                // user does not exist
                return false;
            }
            else if (smartCVUserId != null && smartCVUser.Id == smartCVUserId.Value)
            {
                // user exists, but that is ok as we are editing him
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Returns if the given user is valid.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="password">The password.</param>
        /// <returns>True if valid, false otherwise.</returns>
        private bool ValidateUser(string email, string password)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            using (IDataReader reader = smartCVUserDAO.GetByEmail(email))
            {
                SmartCVUserDTO smartCVUserDTO = this.ReadDTO<SmartCVUserDTO, int>(reader);

                if (smartCVUserDTO != null && smartCVUserDTO.IsValidId && !string.IsNullOrEmpty(smartCVUserDTO.Password))
                {
                    return smartCVUserDTO.Password.Equals(password);
                }
                return false;
            }
        }

        /// <summary>
        /// Creates the SmartCV user.
        /// </summary>
        /// <param name="smartCVUser">SmartCV user.</param>
        /// <returns>Id of created SmartCV user.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int Create(SmartCVUserDTO smartCVUser)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            if (CheckIfEmailExists(smartCVUser.Email))
            {
                throw new DorviFenAPIApplicationException(1018, string.Format(Messages.SmartCVEmailExistsMessageFormat, smartCVUser.Email));
            }

            // the password is stored hashed
            smartCVUser.Password = HashPassword(smartCVUser.Password);

            object createdId = smartCVUserDAO.Create(this.ConvertDTOToCreateRecord(smartCVUser));

            int id = createdId is DBNull ? -1 : Convert.ToInt32(createdId);
            return id;
        }

        /// <summary>
        /// Updates the SmartCV user.
        /// </summary>
        /// <param name="smartCVUser">SmartCV user.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Update(SmartCVUserDTO smartCVUser, bool PassAlreadyHashed = false)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            if (CheckIfEmailExists(smartCVUser.Email, smartCVUser.Id))
            {
                throw new DorviFenAPIApplicationException(1018, string.Format(Messages.SmartCVEmailExistsMessageFormat, smartCVUser.Email));
            }

            SmartCVUserDTO existingSmartCVUser = GetById(smartCVUser.Id, false);

            if (existingSmartCVUser == null || !existingSmartCVUser.IsValidId)
            {
                throw new DorviFenAPIApplicationException(1019, string.Format(Messages.SmartCVUserDoesNotExistMessageFormat, smartCVUser.Id));
            }

            // we need this to prevent double hashing
            if (string.IsNullOrWhiteSpace(smartCVUser.Password))
            {
                // no password provided, keep the old one
                smartCVUser.Password = existingSmartCVUser.Password;
            }
            else
            {
                // a password has been provided, we hash it
                if(!PassAlreadyHashed)
                    smartCVUser.Password = HashPassword(smartCVUser.Password);
            }

            if (string.IsNullOrWhiteSpace(smartCVUser.SecurityAnswer))
            {
                // no security answer provided, keep the old one
                smartCVUser.SecurityAnswer = existingSmartCVUser.SecurityAnswer;
            }

            if (string.IsNullOrWhiteSpace(smartCVUser.ResetToken))
            {
                // no reset token provided, keep the old one
                smartCVUser.ResetToken = existingSmartCVUser.ResetToken;
            }

            smartCVUserDAO.Update(this.ConvertDTOToUpdateRecord(smartCVUser));
        }

        /// <summary>
        /// Deletes the SmartCV user.
        /// </summary>
        /// <param name="smartCVUserId">SmartCv user's id.</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Delete(int smartCVUserId)
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            smartCVUserDAO.Delete(smartCVUserId);
        }

        /// <summary>
        /// Gets all SmartCV users.
        /// </summary>
        /// <param name="sortField">Sort field.</param>
        /// <param name="pageNumber">Number of page to be shown.</param>
        /// <param name="pageSize">Page size.</param>
        /// <returns>List of SmartCV users.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<SmartCVUserDTO> GetAll(string sortField, int pageNumber, int pageSize)
        {
            string sortFieldName = MapPropertyToColumn(sortField);
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            List<SmartCVUserDTO> users;

            using (IDataReader reader = smartCVUserDAO.GetAll(sortFieldName, pageNumber, pageSize))
            {
                users = this.ReadDTOList<SmartCVUserDTO, int>(reader);
            }

            ClearSecurityFields(users);

            return users;
        }

        /// <summary>
        /// Counts all users.
        /// </summary>
        /// <returns>Number of all users.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountGetAll()
        {
            ISmartCVUserDAO smartCVUserDAO = new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)smartCVUserDAO.CountGetAll();
        }

        /// <summary>
        /// Gets the SmartCV user by id.
        /// </summary>
        /// <param name="smartCVUserId">Id of SmartCV user.</param>
        /// <returns>SmartCV user (security fields are cleared).</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public SmartCVUserDTO GetById(int smartCVUserId)
        {
            return GetById(smartCVUserId, true);
        }

        /// <summary>
        /// Gets the SmartCV user by email.
        /// </summary>
        /// <param name="email">Email of SmartCV user.</param>
        /// <returns>SmartCV user (security fields are cleared).</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public SmartCVUserDTO GetByEmail(string email)
        {
            return GetByEmail(email, true);
        }

        /// <summary>
        /// Gets the SmartCV user by candidate.
        /// </summary>
        /// <param name="candidateId">The candidate id.</param>
        /// <returns>SmartCV user (security fields are cleared).</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public SmartCVUserDTO GetByCandidate(int candidateId)
        {
            return GetByCandidate(candidateId, true);
        }

        /// <summary>
        /// Gets the SmartCV user by candidate.
        /// </summary>
        /// <param name="smartCVCandidateId">The SmartCV candidate id.</param>
        /// <returns>SmartCV user (security fields are cleared).</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public SmartCVUserDTO GetBySmartCVCandidate(int smartCVCandidateId)
        {
            return GetBySmartCVCandidate(smartCVCandidateId, true);
        }

        /// <summary>
        /// Returns if the given user is valid. The password is given in plain format.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="plainPassword">The password in plain format.</param>
        /// <returns>True if valid, false otherwise.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public bool ValidateUserPlain(string email, string plainPassword)
        {
            return ValidateUser(email, HashPassword(plainPassword));
        }

        /// <summary>
        /// Returns if the given user is valid. The password is given in MD5 format.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>True if valid, false otherwise.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public bool ValidateUserMD5(string email, string md5Password)
        {
            return ValidateUser(email, md5Password);
        }

        /// <summary>
        /// Generates a reset token for resetting the password.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <returns>The token.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public string GenerateResetToken(string email)
        {
            SmartCVUserDTO smartCVUser = GetByEmail(email, false);
            if (smartCVUser != null && smartCVUser.IsValidId)
            {
                Guid uuid = Guid.NewGuid();
                string uuidString = Convert.ToBase64String(uuid.ToByteArray());
                uuidString = uuidString.Replace("=", "");
                uuidString = uuidString.Replace("+", "");
                smartCVUser.ResetToken = uuidString;
                Update(smartCVUser, true); // no double hashing
                return uuidString;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Changes the password.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="password">The password.</param>
        /// <param name="securityAnswer">The security answer.</param>
        /// <returns>True if change was successful, false otherwise.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public bool ResetPasswordWithAnswer(string email, string password, string securityAnswer)
        {
            SmartCVUserDTO smartCVUser = GetByEmail(email, false);
            if (smartCVUser != null && smartCVUser.IsValidId && !string.IsNullOrEmpty(smartCVUser.SecurityAnswer) && smartCVUser.SecurityAnswer.Equals(securityAnswer))
            {
                smartCVUser.Password = HashPassword(password);
                Update(smartCVUser, true); // no double hashing
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resets the password with the given token.
        /// </summary>
        /// <param name="email">The email.</param>
        /// <param name="password">The new password.</param>
        /// <param name="resetToken">The token.</param>
        /// <returns>True if change was successful, false otherwise.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public bool ResetPasswordWithToken(string email, string password, string resetToken)
        {
            SmartCVUserDTO smartCVUser = GetByEmail(email, false);
            if (smartCVUser != null && smartCVUser.IsValidId && !string.IsNullOrEmpty(smartCVUser.ResetToken) && smartCVUser.ResetToken.Equals(resetToken))
            {
                smartCVUser.Password = HashPassword(password);
                smartCVUser.ResetToken = null;
                // written as it is: Update would keep the old token in place of a blank one
                new SmartCVUserDAO(CurrentUserIdentity.DatabaseInformation.ToString()).Update(ConvertDTOToUpdateRecord(smartCVUser));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Changes the password of the user with the given id from the old (hashed) one to the new (hashed) one.
        /// </summary>
        /// <param name="SmartCVUserId">The id of the user.</param>
        /// <param name="oldPassword">The old password, already hashed.</param>
        /// <param name="newPassword">The new password, already hashed.</param>
        /// <returns>True if change was successful, false otherwise.</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public bool ChangePassword(int SmartCVUserId, string oldPassword, string newPassword)
        {
            bool success = false;
            SmartCVUserDTO smartCVUser = GetById(SmartCVUserId, false);
            if (smartCVUser != null && smartCVUser.IsValidId && !string.IsNullOrEmpty(oldPassword) && !string.IsNullOrEmpty(newPassword) &&
                smartCVUser.Password.Equals(oldPassword))
            {
                smartCVUser.Password = newPassword;
                Update(smartCVUser, true); // no double hashing
                success = true;
            }
            return success;
        }
    }
}
