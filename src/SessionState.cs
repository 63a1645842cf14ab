/*
 * Declares two plain enums whose members take implicit values counting up from zero.
 */
namespace EntryTool
{
    #region SubState
    public enum SUB_STATE
    {
        ADD,
        OPEN,
        DELETE,
        CHANGE_CURRENT
    }
    #endregion
    #region TableStates
    public enum TableReturnCode
    {
        /// <summary>
        /// NoErrors is 0, the default value of any unassigned TableReturnCode.
        /// </summary>
        NoErrors,
        CouldNotOpen,
        NotExists
    }
    #endregion
}
