using System.ComponentModel;

namespace DorviFen.Common.DTO.Enums
{
    /// <summary>
    /// Data rights. The description of each value is the action's name in the list of refused actions
    /// that the data-rights check returns for a record.
    /// </summary>
    public enum DataRightsEnum
    {
        [Description("ChangeOwner")]
        ChangeOwner,

        [Description("Delete")]
        Delete,

        [Description("Edit")]
        Edit,

        [Description("Modify")]
        Modify,

        [Description("OPTION_AEN")]
        OPTION_AEN,

        [Description("OPTION_LOE")]
        OPTION_LOE,

        [Description("Read")]
        Read,

        [Description("ReadOnly")]
        ReadOnly,

        [Description("Update")]
        Update,

        [Description("View")]
        View
    }
}
