/*
 * Exposes system reference lists, user and group queries, statuses, SmartCVUser account
 * operations, application sources, functional-right checks and the service version over WCF. Each
 * method builds a fresh business-logic object and passes its arguments through to it. String
 * identifiers arriving as text are first converted with ServiceHelper, so the business layer
 * receives typed int, byte or enum values. Because the instance mode is per call, no state lives
 * between requests, and the private factory methods are where the concrete business class for most
 * regions is chosen.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel;
using System.ServiceModel.Activation;
using DorviFen.Server.Service.Contracts;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Common.DTO.System;
using DorviFen.Server.Service.Helper;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.BusinessLogic.Security.Interface;


namespace DorviFen.Server.Service
{
    /// <summary>
    /// PerCall gives every request its own SystemService, so the factory methods run anew on each
    /// call and no business object is reused across requests; exceptions raised below are turned
    /// into the HTTP response by HttpErrorHandler.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [ServiceErrorBehavior(typeof(HttpErrorHandler))]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class SystemService : ISystemService
    {
        /// <summary>
        /// Route segment under which this service is registered, "System".
        /// </summary>
        public static readonly string Route = "System";

        /// <summary>
        /// Each factory returns the interface type, so changing the concrete class here changes
        /// every method of the matching region that calls it.
        /// </summary>
        private ISysListsBLL CreateSysListsLogic()
        {
            return new SysListsBLL();
        }

        private ISysListsSkillsBLL CreateSysListsSkillsLogic()
        {
            return new SysListsSkillsBLL();
        }

        private IOrganizationProfileBLL CreateOrgProfileLogic()
        {
            return new OrganizationProfileBLL();
        }

        private IUserBLL CreateUserLogic()
        {
            return new UserBLL();
        }

        private IGroupBLL CreateGroupLogic()
        {
            return new GroupBLL();
        }

        private IStatusBLL CreateStatusLogic()
        {
            return new StatusBLL();
        }

        private ISmartCVUserBLL CreateSmartCVUserLogic()
        {
            return new SmartCVUserBLL();
        }

        private IApplicationSourceBLL CreateApplicationSourceLogic()
        {
            return new ApplicationSourceBLL();
        }

        private ISecurityBLL CreateSecurityLogic()
        {
            return new SecurityBLL();
        }

        #region List of SysLists

        /// <summary>
        /// The country goes through unchanged; how the list is filtered by it is decided in the
        /// business layer.
        /// </summary>
        public List<SysListsDTO> SysListsGetAll(string country)
        {
            ISysListsBLL list = CreateSysListsLogic();

            return list.GetAll(country);
        }

        /// <summary>
        /// The business call takes the id first and the country second, the reverse of this
        /// method's own parameter order.
        /// </summary>
        public List<SysListsDTO> SysListsGetById(string country, string id)
        {
            ISysListsBLL list = CreateSysListsLogic();

            return list.GetById(id, country);
        }

        #endregion

        #region List of SysListSkills

        public List<SysListsSkillsDTO> SysListsSkillsGetAll(string country)
        {
            ISysListsSkillsBLL lists = CreateSysListsSkillsLogic();

            return lists.GetAll(country);
        }

        public List<SysListsSkillsDTO> SysListsSkillsGetById(string country, string id)
        {
            ISysListsSkillsBLL lists = CreateSysListsSkillsLogic();

            return lists.GetById(id, country);
        }

        /// <summary>
        /// Unlike the GetById methods, the name lookup passes country first, matching the order of
        /// its business method.
        /// </summary>
        public List<SysListsSkillsDTO> SysListsSkillsGetByName(string country, string name)
        {
            ISysListsSkillsBLL lists = CreateSysListsSkillsLogic();

            return lists.GetByName(country, name);
        }

        #endregion

        #region List of SysOrgProfile

        public List<SysOrgProfileDTO> OrgProfileGetAll()
        {
            IOrganizationProfileBLL list = CreateOrgProfileLogic();

            return list.GetAll();
        }

        #endregion

        #region List of User

        public List<string> UserGetAllUserNames()
        {
            IUserBLL users = CreateUserLogic();

            return users.GetAllUserNames();
        }

        /// <summary>
        /// Sort field and paging values are passed through untouched; UserCountGetAll returns the
        /// matching total that a caller can pair with these pages.
        /// </summary>
        public List<UserDTO> UserGetAll(string sortField, int pageNumber, int pageSize)
        {
            IUserBLL users = CreateUserLogic();

            return users.GetAll(sortField, pageNumber, pageSize);
        }

        public int UserCountGetAll()
        {
            IUserBLL users = CreateUserLogic();

            return users.CountGetAll();
        }

        /// <summary>
        /// The group id arrives as text and is converted to Int32 before the business call.
        /// </summary>
        public List<UserDTO> UserGetByGroup(string id, string sortField, int pageNumber, int pageSize)
        {
            IUserBLL users = CreateUserLogic();
            Int32 n_id = ServiceHelper.ParseIntId(id);
            return users.GetByGroup(n_id, sortField, pageNumber, pageSize);
        }

        public int UserCountGetByGroup(string id)
        {
            IUserBLL users = CreateUserLogic();
            Int32 n_id = ServiceHelper.ParseIntId(id);
            return users.CountGetByGroup(n_id);
        }

        public UserDTO UserGetById(string id)
        {
            IUserBLL users = CreateUserLogic();

            return users.GetById(id);
        }

        #endregion

        #region List of Group

        /// <summary>
        /// The group region creates GroupBLL directly instead of calling CreateGroupLogic, so a
        /// change to that factory does not reach these three methods.
        /// </summary>
        public List<GroupDTO> GroupGetAll()
        {
            IGroupBLL groups = new GroupBLL();

            return groups.GetAll();
        }

        public List<GroupDTO> GroupGetByUser(string user)
        {
            IGroupBLL groups = new GroupBLL();

            return groups.GetByUser(user);
        }

        public GroupDTO GroupGetById(string id)
        {
            IGroupBLL groups = new GroupBLL();
            Int32 n_id = ServiceHelper.ParseIntId(id);

            return groups.GetById(n_id);
        }

        #endregion

        #region List of Status

        /// <summary>
        /// The module text is parsed into the DorviFenModule enum, so only values that parse into
        /// that enum reach the status lookup.
        /// </summary>
        public List<StatusDTO> StatusGetByModule(string country, string module)
        {
            IStatusBLL stats = new StatusBLL();
            DorviFenModule m = ServiceHelper.ParseEnum<DorviFen.Common.DTO.Enums.DorviFenModule>(module);

            return stats.GetByModule(m, country);
        }

        public StatusDTO StatusGetByModuleAndId(string country, string module, string id)
        {
            IStatusBLL stats = new StatusBLL();
            DorviFen.Common.DTO.Enums.DorviFenModule m = ServiceHelper.ParseEnum<DorviFen.Common.DTO.Enums.DorviFenModule>(module);
            // Status ids are converted to Byte rather than Int32, so only values from 0 to 255 can
            // be represented.
            Byte n_id = ServiceHelper.ParseByteId(id);

            return stats.GetByModuleAndId(n_id, m, country);
        }

        #endregion

        #region SmartCVUser

        /// <summary>
        /// Returns whatever integer the business Create produces for the new user.
        /// </summary>
        public int SmartCVUserCreate(SmartCVUserDTO smartCVUser)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.Create(smartCVUser);
        }

        public void SmartCVUserUpdate(string id, SmartCVUserDTO smartCVUser)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            Int32 n_id = ServiceHelper.ParseIntId(id);
            users.Update(smartCVUser, false);
        }

        public void SmartCVUserDelete(string id)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();
            Int32 n_id = ServiceHelper.ParseIntId(id);

            users.Delete(n_id);
        }

        public List<SmartCVUserDTO> SmartCVUserGetAll(string sortField, int pageNumber, int pageSize)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.GetAll(sortField, pageNumber, pageSize);
        }

        public int SmartCVUserCountGetAll()
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.CountGetAll();
        }

        public SmartCVUserDTO SmartCVUserGetById(string id)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();
            Int32 n_id = ServiceHelper.ParseIntId(id);

            return users.GetById(n_id);
        }

        public SmartCVUserDTO SmartCVUserGetByEmail(string email)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.GetByEmail(email);
        }

        /// <summary>
        /// The Plain and MD5 variants differ only in which business method receives the same email
        /// and password pair.
        /// </summary>
        public bool SmartCVUserValidateUserPlain(string email, string password)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.ValidateUserPlain(email, password);
        }

        public bool SmartCVUserValidateUserMD5(string email, string password)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.ValidateUserMD5(email, password);
        }

        public string SmartCVUserGenerateResetToken(string email)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.GenerateResetToken(email);
        }

        public bool SmartCVUserResetPasswordWithAnswer(string email, string newPassword, string securityAnswer)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.ResetPasswordWithAnswer(email, newPassword, securityAnswer);
        }

        public bool SmartCVUserResetPasswordWithToken(string email, string newPassword, string resetToken)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();

            return users.ResetPasswordWithToken(email, newPassword, resetToken);
        }

        /// <summary>
        /// The user id is converted to Int32 before the old and new passwords are handed to the
        /// business change.
        /// </summary>
        public bool SmartCVUserChangePassword(string SmartCVUserId, string oldPassword, string newPassword)
        {
            ISmartCVUserBLL users = CreateSmartCVUserLogic();
            Int32 n_id = ServiceHelper.ParseIntId(SmartCVUserId);

            return users.ChangePassword(n_id, oldPassword, newPassword);
        }

        #endregion

        #region ApplicationSource

        public List<ApplicationSourceDTO> ApplicationSourceGetAll()
        {
            IApplicationSourceBLL list = CreateApplicationSourceLogic();

            return list.GetAll();
        }

        /// <summary>
        /// The incoming string is parsed as an Int32 and used as the application source id for the
        /// lookup.
        /// </summary>
        public ApplicationSourceDTO ApplicationSourceGetById(string positionAssignedCandidateId)
        {
            IApplicationSourceBLL list = CreateApplicationSourceLogic();
            Int32 n_id = ServiceHelper.ParseIntId(positionAssignedCandidateId);

            return list.GetById(n_id);
        }

        #endregion

        #region Security / Access Rights Controling

        /// <summary>
        /// The module goes through ParseModule while the right goes through the generic ParseEnum;
        /// both conversions run before SecurityBLL is asked to check the right.
        /// </summary>
        public bool CheckFunctionalRight(string module, string right)
        {
            ISecurityBLL sec = new SecurityBLL();
            DorviFenModule m = ServiceHelper.ParseModule(module);
            FunctionalRightsEnum r = ServiceHelper.ParseEnum<FunctionalRightsEnum>(right);

            return sec.CheckFunctionalRight(m, r);
        }

        #endregion

        #region Version

        /// <summary>
        /// Reads the assembly version string from the helper; no business object is created for
        /// this call.
        /// </summary>
        public string Version()
        {
            return DorviFen.Server.Service.Helper.AssemblyInfo.AssemblyVersion;
        }

        #endregion
    }
}
