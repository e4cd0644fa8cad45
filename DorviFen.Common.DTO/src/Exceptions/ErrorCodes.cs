/*
 * Integer error codes kept as constants, grouped by thousands: 1001 for a where-clause character,
 * 3001 to 3004 for a missing principal, identity or rights, and 4001 to 4003 for missing mappings.
 */
namespace DorviFen.Common.DTO.Exceptions
{
    // Each class holds one error code; the number in its name is the code.

    public static class ASE1001
    {
        public const int WhereClauseIllegalCharacter = 1001;
    }

    public static class ASE3001
    {
        public const int NoPrincipal = 3001;
    }

    public static class ASE3002
    {
        public const int NoIdentity = 3002;
    }

    public static class ASE3003
    {
        public const int NoFunctionalRights = 3003;
    }

    public static class ASE3004
    {
        public const int NoDataRights = 3004;
    }

    public static class ASE4001
    {
        /// <summary>
        /// Same number as DorviFenExceptionCode.OrderByWrongArgument. Const values are compiled
        /// into the code that uses them, so changing one needs every caller rebuilt.
        /// </summary>
        public const int NoMapForProperty = 4001;
    }

    public static class ASE4002
    {
        public const int NoMapForWhereClause = 4002;
    }

    public static class ASE4003
    {
        public const int NoMapForTable = 4003;
    }
}
