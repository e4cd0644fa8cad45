/*
 * Declares creation of user principals, either from user name, password and database or
 * anonymously. It also declares checks of a functional right on a module, with or without an
 * explicit user name.
 */
using DorviFen.Common.DTO.Enums;

namespace DorviFen.Server.BusinessLogic.Security.Interface
{
    public interface ISecurityBLL
    {
        UserPrincipal CreateUserPrincipal(string userName, string password, string database);
        UserPrincipal CreateAnonymousUserPrincipal();
        bool CheckFunctionalRight(DorviFenModule module, FunctionalRightsEnum right);
        bool CheckFunctionalRight(DorviFenModule module, string user, FunctionalRightsEnum right);
    }
}
