/*
 * Declares account operations for SmartCV users: create, update, delete, a paged list with count,
 * and lookups by id, email, candidate or SmartCV candidate. It also declares credential checks,
 * reset token generation, and password reset or change. The validation, reset and change methods
 * return bool, and GenerateResetToken returns a string.
 */
using System.Collections.Generic;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System.Interface
{
    /// <summary>
    /// User Business Logic Layer
    /// </summary>
    public interface ISmartCVUserBLL
    {
        int Create(SmartCVUserDTO smartCVUser);
        /// <summary>
        /// PassAlreadyHashed defaults to false. Because it is an optional parameter, that default
        /// is compiled into each call site that omits it.
        /// </summary>
        void Update(SmartCVUserDTO smartCVUser, bool PassAlreadyHashed = false);
        void Delete(int smartCVUserId);
        List<SmartCVUserDTO> GetAll(string sortField, int pageNumber, int pageSize);
        int CountGetAll();
        SmartCVUserDTO GetById(int smartCVUserId);
        SmartCVUserDTO GetByEmail(string email);
        SmartCVUserDTO GetByCandidate(int candidateId);
        SmartCVUserDTO GetBySmartCVCandidate(int smartCVCandidateId);
        /// <summary>
        /// ValidateUserPlain and ValidateUserMD5 have the same shape and differ in the form of
        /// password string named by their parameters.
        /// </summary>
        bool ValidateUserPlain(string email, string plainPassword);
        bool ValidateUserMD5(string email, string md5Password);
        string GenerateResetToken(string email);
        bool ResetPasswordWithAnswer(string email, string newPassword, string securityAnswer);
        bool ResetPasswordWithToken(string email, string newPassword, string resetToken);
        bool ChangePassword(int SmartCVUserId, string oldPassword, string newPassword);
    }
}
