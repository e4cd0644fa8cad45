/*
 * Holds eleven role names as string constants. The class is static and internal, so it cannot be
 * instantiated and is visible only inside this assembly.
 */
namespace DorviFen.Server.BusinessLogic.Security
{
    internal static class Roles
    {
        /// <summary>
        /// Being const, each value is copied at compile time into the code that reads it.
        /// </summary>
        public const string Administrators = "Administrators";
        public const string Tasks = "Tasks";
        public const string Employees = "Employees";
        public const string Customers = "Customers";
        public const string Requests = "Requests";
        public const string Offers = "Offers";
        public const string Projects = "Projects";
        public const string Documets = "Documents";
        public const string Applications = "Applications";
        public const string Newsletters = "Newsletters";
        public const string Archives = "Archives";
    }
}
