/*
 * Declares the HTTP-facing WCF contract for system data: selection lists, skill lists,
 * organisation profiles, users, groups, statuses, SmartCV user accounts, application sources,
 * rights checks and the API version. Each operation pairs an HTTP verb with a UriTemplate, and the
 * WCF web host uses that pair to route a request to the matching method. Template variables in the
 * path and query bind by name to parameters, and any parameter left over is deserialized from the
 * request body. Paged list operations come with a separate count operation, so a client can read
 * the total first and then request pages with sortField, pageNumber and pageSize.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.Service.Contracts
{
    /// <summary>
    /// ServiceContract exposes the interface to WCF; without it the OperationContract attributes
    /// below would not publish any endpoint.
    /// </summary>
    [ServiceContract]
    public interface ISystemService
    {
        /// <summary>
        /// Path variables such as country bind by name to string parameters, and these list
        /// endpoints take no paging arguments, so they return every matching DTO.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SysLists/{country}")]
        [Description("Gets all lists for Selection and Comboboxes for given country.")]
        List<SysListsDTO> SysListsGetAll(string country);

        [OperationContract]
        [WebGet(UriTemplate = "SysLists/{country}/{id}")]
        [Description("Gets a list for Selection or Combobox for given country by id.")]
        List<SysListsDTO> SysListsGetById(string country, string id);


        [OperationContract]
        [WebGet(UriTemplate = "SysListsSkills/{country}")]
        [Description("Gets all lists for skills Selection and Comboboxes for given country.")]
        List<SysListsSkillsDTO> SysListsSkillsGetAll(string country);


        /// <summary>
        /// The literal id segment separates this route from the name lookup below, because both
        /// would otherwise take two variables after the country.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SysListsSkills/{country}/id/{id}")]
        [Description("Gets a list for skills Selection or Combobox for given country by id.")]
        List<SysListsSkillsDTO> SysListsSkillsGetById(string country, string id);

        [OperationContract]
        [WebGet(UriTemplate = "SysListsSkills/{country}/name/{name}")]
        [Description("Gets a list for skills Selection or Combobox for given country by name.")]
        List<SysListsSkillsDTO> SysListsSkillsGetByName(string country, string name);


        [OperationContract]
        [WebGet(UriTemplate = "OrgProfile")]
        [Description("Gets a list of organisation profiles.")]
        List<SysOrgProfileDTO> OrgProfileGetAll();


        [OperationContract]
        [WebGet(UriTemplate = "User/UserNames")]
        [Description("Gets a list of user names.")]
        List<string> UserGetAllUserNames();

        /// <summary>
        /// pageNumber and pageSize come from the query string and are converted to int, which WCF
        /// allows there but not in path segments; that is why every path id in this contract is a
        /// string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "User?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets a list of users.")]
        List<UserDTO> UserGetAll(string sortField, int pageNumber, int pageSize);

        /// <summary>
        /// When templates are matched, literal segments take precedence over variables, so
        /// User/count reaches this method rather than UserGetById with id "count";
        /// SmartCVUser/count resolves the same way.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "User/count")]
        [Description("Gets number of records for function.")]
        int UserCountGetAll();

        [OperationContract]
        [WebGet(UriTemplate = "User/Group/{id}?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets a list of users in a given group.")]
        List<UserDTO> UserGetByGroup(string id, string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "User/Group/{id}/count")]
        [Description("Gets number of records for UserGetByGroup function.")]
        int UserCountGetByGroup(string id);

        [OperationContract]
        [WebGet(UriTemplate = "User/{id}")]
        [Description("Gets user by its login.")]
        UserDTO UserGetById(string id);


        [OperationContract]
        [WebGet(UriTemplate = "Group")]
        [Description("Gets all groups.")]
        List<GroupDTO> GroupGetAll();

        /// <summary>
        /// Group/User/{user} has three segments and Group/{id} has two, so they never compete; a
        /// bare Group/User request, however, reaches GroupGetById with id "User".
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Group/User/{user}")]
        [Description("Gets all groups for given user.")]
        List<GroupDTO> GroupGetByUser(string user);

        [OperationContract]
        [WebGet(UriTemplate = "Group/{id}")]
        [Description("Gets group by id.")]
        GroupDTO GroupGetById(string id);


        /// <summary>
        /// Statuses are scoped by both country and module, and the single-status route below adds
        /// the id as a third variable segment.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "Status/{country}/{module}")]
        [Description("Gets all statuses for given module.")]
        List<StatusDTO> StatusGetByModule(string country, string module);

        [OperationContract]
        [WebGet(UriTemplate = "Status/{country}/{module}/{id}")]
        [Description("Gets status by module and id.")]
        StatusDTO StatusGetByModuleAndId(string country, string module, string id);

#region SmartCV User Service

        /// <summary>
        /// The DTO is the only parameter not named in the template, so WCF deserializes it from the
        /// request body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser")]
        [Description("Creates new smartCV User in the system.")]
        int SmartCVUserCreate(SmartCVUserDTO smartCVUser);

        /// <summary>
        /// id binds from the path and the DTO from the body, so a caller must supply both.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "PUT", UriTemplate = "SmartCVUser/{id}")]
        [Description("Updates smartCV User in the system.")]
        void SmartCVUserUpdate(string id, SmartCVUserDTO smartCVUser);

        [OperationContract]
        [WebInvoke(Method = "DELETE", UriTemplate = "SmartCVUser/{id}")]
        [Description("Deletes smartcvuser from database.")]
        void SmartCVUserDelete(string id);

        [OperationContract]
        [WebGet(UriTemplate = "SmartCVUser?sortField={sortField}&pageNumber={pageNumber}&pageSize={pageSize}")]
        [Description("Gets a list of smartCV Users without sensitive data (like password).")]
        List<SmartCVUserDTO> SmartCVUserGetAll(string sortField, int pageNumber, int pageSize);

        [OperationContract]
        [WebGet(UriTemplate = "SmartCVUser/count")]
        [Description("Gets total number of records for SmartCVUserGetAll function.")]
        int SmartCVUserCountGetAll();

        [OperationContract]
        [WebGet(UriTemplate = "SmartCVUser/{id}")]
        [Description("Gets smartCV User by its id without senstive data (like password).")]
        SmartCVUserDTO SmartCVUserGetById(string id);

        [OperationContract]
        [WebGet(UriTemplate = "SmartCVUser/Email/{email}")]
        [Description("Gets smartCV User by its email without senstive data (like password).")]
        SmartCVUserDTO SmartCVUserGetByEmail(string email);

        /// <summary>
        /// Under the default bare body style only one parameter may come from the body, so email
        /// binds from the path and password is read as the entire body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser/Validation/Plain/{email}")]
        [Description("Validates user by password (sent in plain text in the body).")]
        bool SmartCVUserValidateUserPlain(string email, string password);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser/Validation/MD5/{email}")]
        [Description("Validates user by password (sent MD5 hashed in the body).")]
        bool SmartCVUserValidateUserMD5(string email, string password);

        /// <summary>
        /// Two parameters come from the body here, which the bare style would reject, so
        /// WrappedRequest expects oldPassword and newPassword as named members of one wrapper
        /// object, while SmartCVUserId binds from the path.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser/ChangePassword/{SmartCVUserId}", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [Description("Changes user password (oldPassword and newPassword in the body).")]
        bool SmartCVUserChangePassword(string SmartCVUserId, string oldPassword, string newPassword);

        [OperationContract]
        [WebGet(UriTemplate = "SmartCVUser/ResetToken/{email}")]
        [Description("Generates random security token.")]
        string SmartCVUserGenerateResetToken(string email);

        /// <summary>
        /// email comes from the query string, while newPassword and securityAnswer arrive as
        /// wrapped members of the body; the token variant below follows the same layout.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser/ResetWithAnswer?email={email}", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [Description("Resets password with security answer (newPassword and securityAnswer in the body).")]
        bool SmartCVUserResetPasswordWithAnswer(string email, string newPassword, string securityAnswer);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SmartCVUser/ResetWithToken?email={email}", BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        [Description("Resets password with reset token (newPassword and resetToken in the body).")]
        bool SmartCVUserResetPasswordWithToken(string email, string newPassword, string resetToken);
#endregion

#region Application Source Service

        [OperationContract]
        [WebGet(UriTemplate = "ApplicationSource")]
        [Description("Gets all Application Sources.")]
        List<ApplicationSourceDTO> ApplicationSourceGetAll();

        /// <summary>
        /// The template variable is positionAssignedCandidateId, so the lookup is keyed by that
        /// candidate assignment and not by a source id.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "ApplicationSource/{positionAssignedCandidateId}")]
        [Description("Gets Application Source for given Position Assigned Candidate by id.")]
        ApplicationSourceDTO ApplicationSourceGetById(string positionAssignedCandidateId);

#endregion

        /// <summary>
        /// No user parameter is taken; module and right both bind from the path.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "FunctionalRights/{module}/{right}")]
        [Description("Checks if currently logged in user has given functional right.")]
        bool CheckFunctionalRight(string module, string right);

        [OperationContract]
        [WebGet(UriTemplate = "Version")]
        [Description("Gets the version of the API.")]
        string Version();
    }
}
