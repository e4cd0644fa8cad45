/*
 * Gives a static entry point to an Enum value's description by delegating to the ToDescription
 * extension.
 */
using System;
using DorviFen.Common.DTO.Extensions;

namespace DorviFen.Common.DTO.Enums
{
    public static class EnumHelper
    {
        public static string ToDescription(Enum value)
        {
            return value.ToDescription();
        }
    }
}
